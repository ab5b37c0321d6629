/// <summary>
/// Per-build settings: the text keys for the store's cannot-connect dialog.
/// </summary>
public class GameConfiguration
{
	public static string GetCannotConnectToStoreHeadingStringKey()
	{
		return "}Cannot Connect Title{";
	}

	public static string GetCannotConnectToStoreMessageStringKey()
	{
		return "}Cannot Connect Message{";
	}
}
