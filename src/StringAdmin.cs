/*
 * Parses one string of alternating language codes and texts separated by '#', such as
 * "en#Hello#fr#Bonjour", into a lowercase-keyed table and picks a fallback text. Get looks up the
 * current or a given code and falls back to that default. A string with no '#' becomes the default
 * for every language.
 */
using System;
using System.Collections.Generic;


public class StringAdmin
{
	string m_originalString = string.Empty;
	string m_defaultString = string.Empty;
	Dictionary<string, string> m_localStrings = new Dictionary<string, string>();

	public void Localize(string original)
	{
		// Null or empty input returns early and keeps the earlier table, so Copy from an empty
		// admin changes nothing.
		if (original == string.Empty || original == null)
		{
			return;
		}

		m_originalString = original;
		m_defaultString = string.Empty;
		m_localStrings.Clear();

		string tokenString = "#";
		if (!original.Contains(tokenString))
		{
			m_defaultString = m_originalString;
			return;
		}

		string[] localizedArray = original.Split(tokenString.ToCharArray());
		// Pieces are read two at a time, so a trailing odd piece, as in "en#Hi#fr", is dropped.
		int length = localizedArray.Length / 2;
		for (int i = 0; i < length; ++i)
		{
			string lang = localizedArray[i * 2].ToLower();
			string localized = localizedArray[i * 2 + 1];
			if (!string.IsNullOrEmpty(localized))
			{
				m_localStrings[lang] = localized;
				if (string.IsNullOrEmpty(m_defaultString))
				{
					m_defaultString = localized;
				}
			}
		}
		string english_string;
		if (m_localStrings.TryGetValue("en", out english_string))
		{
			m_defaultString = english_string;
		}
	}

	public string GetOriginalString()
	{
		return m_originalString;
	}

	public string Get()
	{
		string local_string = string.Empty;
		if (m_localStrings.TryGetValue(StringDictionary.LanguageCode.ToLower(), out local_string))
		{
			return local_string;
		}

		return m_defaultString;
	}

	public string Get(string languageCode)
	{
		string local_string = string.Empty;
		if (m_localStrings.TryGetValue(languageCode.ToLower(), out local_string))
		{
			return local_string;
		}

		return m_defaultString;
	}

	public void Copy(StringAdmin sa)
	{
		Localize(sa.GetOriginalString());
	}

	public void Clear()
	{
		m_originalString = string.Empty;
		m_defaultString = string.Empty;
		m_localStrings.Clear();
	}
}
