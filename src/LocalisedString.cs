/// <summary>
/// A text key; it converts to the text for exactly that key in the current language.
/// </summary>
public class LocalisedString
{
	string key;

	public LocalisedString( string key )
	{
		this.key = key;
	}

	public static implicit operator string( LocalisedString localised )
	{
		return Localisation.GetText(localised.key);
	}

	public override string ToString()
	{
		return this;
	}
}
