/*
 * Gives the language as the parent of the current UI culture, e.g. fr-FR yields fr.
 */
using System.Globalization;

namespace WP8Library
{
	public class Localisation
	{
		public static string GetCurrentLanguageCode()
		{
			return CultureInfo.CurrentUICulture.Parent.Name;
		}
	}
}
