/*
 * Maps a language name to three strings: a wait label, an ad prompt and a number held as text. Any
 * language not listed gets the English array.
 */
using UnityEngine;
using System.Collections.Generic;

public static class LocalizedAdsDic
{
    /// <summary>
    /// Keys are SystemLanguage enum names from ToString.
    /// </summary>
    private static Dictionary<string,string[]> adsDictionary = new Dictionary<string, string[]>();
	private static string[] defaultText = {"WAIT","WATCH AN AD", "0"};

	static LocalizedAdsDic() {
		adsDictionary.Add (SystemLanguage.English.ToString (), defaultText);
		adsDictionary.Add (SystemLanguage.Spanish.ToString (), new string[]{"ESPERA", "VER UN ANUNCIO", "20"});
		adsDictionary.Add(SystemLanguage.Portuguese.ToString(), new string[]{"ESPERA", "VER UM ANÚNCIO", "20"});
	}

	public static string[] GetAdsLocalizedMock(string lang) {
		return GetAdsLocalized (lang);
	}
		
	/// <summary>
	/// Returns the shared stored arrays, so a caller that edits an element changes it for every
	/// later lookup.
	/// </summary>
	public static string[] GetAdsLocalized(string lang) {
		string[] result = null;
		if (adsDictionary.TryGetValue (lang, out result))
			return result;
		return defaultText;
	}
}
