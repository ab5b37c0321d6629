using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// The game's language, from the system's, and its texts: Resources/Localisation.txt holds one key
/// a line, then its English and its Chinese text, separated by tabs.
/// </summary>
public class Localisation
{
	static Dictionary<string, string[]> texts;

	public static SystemLanguage GetLanguage()
	{
		string code = WP8Library.Localisation.GetCurrentLanguageCode();
		if ( code.StartsWith("zh", StringComparison.Ordinal) ) {
			return SystemLanguage.Chinese;
		}
		return code == "en" ? SystemLanguage.English : SystemLanguage.Unknown;
	}

	/// <summary>
	/// Chinese text in Chinese, English otherwise; a key with no entry is its own text.
	/// </summary>
	public static string GetText( string key )
	{
		if ( texts == null ) {
			texts = new Dictionary<string, string[]>();
			foreach ( string line in Resources.Load<TextAsset>("Localisation").text.Split('\n') ) {
				string[] columns = line.TrimEnd('\r').Split('\t');
				if ( columns.Length == 3 ) {
					texts[columns[0]] = columns;
				}
			}
		}
		string[] entry;
		if ( !texts.TryGetValue(key, out entry) ) {
			return key;
		}
		return GetLanguage() == SystemLanguage.Chinese ? entry[2] : entry[1];
	}
}
