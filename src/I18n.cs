using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The display strings in the player's language, "en" until another is chosen. "ru" reads the
/// Russian table; any other language reads English.
/// </summary>
public class I18n
{
	public static string GetCurrentLang()
	{
		return PlayerPrefs.GetString("lang", "en");
	}

	public static void SetLang(string lang)
	{
		PlayerPrefs.SetString("lang", lang);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// The entry for key, formatted with args: "level" with 3 gives "Level 3".
	/// </summary>
	public static string Get(string key, params object[] args)
	{
		Dictionary<string, string> lang = GetCurrentLang() == "ru" ? Russian.lang : English.lang;
		return string.Format(lang[key], args);
	}
}
