/*
 * Holds the static language code and three static string tables: integer-keyed, string-keyed, and
 * per-key StringAdmin entries. The Set methods add or overwrite entries. GetString turns each '/'
 * into a line break and falls back to StringLocalizeDefault for missing keys. SetLabel writes to a
 * UILabel but falls back to the key itself. ClearDictionary empties the first two tables only,
 * leaving admin strings in place.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class StringDictionary : ScriptableObject
{
	public static string LanguageCode = "en";
	public static float Languegesize = 1f;

	public static void SetDicDictionary(int key, string value)
	{
		if (!DB_stringTable.ContainsKey(key))
		{
			DB_stringTable.Add(key, value);
		}
		else
		{
			DB_stringTable[key] = value;
		}
	}

	public static void SetDicDictionary(string key, string value)
	{
		if (!Pack_stringTable.ContainsKey(key))
		{
			Pack_stringTable.Add(key, value);
		}
		else
		{
			Pack_stringTable[key] = value;
		}
	}

	public static void ClearDictionary()
	{
		DB_stringTable.Clear();
		Pack_stringTable.Clear();
	}

	public static bool IsContain(int index)
	{
		return DB_stringTable.ContainsKey(index);
	}

	public static bool IsContain(string key)
	{
		return Pack_stringTable.ContainsKey(key);
	}

	public static string GetString(int key)
	{
		if (DB_stringTable.ContainsKey(key))
		{
			// For example, "Line1/Line2" comes back as two lines.
			return DB_stringTable[key].Replace("/", "\n");
		}

		return StringLocalizeDefault.Get(key);
	}

	public static string GetString(string  key)
	{
		if (Pack_stringTable.ContainsKey(key))
		{
			return Pack_stringTable[key].Replace("/", "\n");
		}
		
		return StringLocalizeDefault.Get(key);
	}

	public static void SetLabel(UILabel labelobject, string key)
	{
		if (Pack_stringTable.ContainsKey(key))
		{
			labelobject.text = Pack_stringTable[key].Replace("/", "\n");
		}
		else
		{
			labelobject.text = key;
		}
	}

	public static void SetLabel(UILabel labelobject, int key, bool Intval = false)
	{
		if(Intval)
		{
			// With Intval set, the key itself is the number shown, grouped by the current culture,
			// so 12345 shows as "12,345" under an English culture.
			labelobject.text = string.Format("{0:n0}",key);
			return;
		}

		if (DB_stringTable.ContainsKey(key))
		{
			labelobject.text = DB_stringTable[key].Replace("/", "\n");
		}
		else
		{
			labelobject.text = key.ToString();
		}
	}
	
	static Dictionary<int, string> DB_stringTable = new Dictionary<int, string>();
	static Dictionary<string, string> Pack_stringTable = new Dictionary<string, string>();
    


    static Dictionary<string, StringAdmin> Admin_stringTable = new Dictionary<string, StringAdmin>();
    public static void AddAdminString(string key, string value)
    {
        StringAdmin admin = null;
        if (!Admin_stringTable.TryGetValue(key, out admin))
        {
            admin = new StringAdmin();
            Admin_stringTable.Add(key, admin);
        }
        // Re-adding a key relocalizes the same StringAdmin, replacing all of its languages.
        admin.Localize(value);
    }
    
    public static string GetAdminString(string key)
    {
        StringAdmin admin = null; 
        if (Admin_stringTable.TryGetValue(key, out admin))
        {
            return admin.Get(LanguageCode);
        }
        
        // Unknown keys give an empty string, unlike GetString's fallback.
        return string.Empty;
    }
}
