// Stand-in for the Unity engine's PlayerPrefs: keyed ints, floats and strings, kept in a file in
// Application.persistentDataPath (one "type key value" entry a line, escaped).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	/// <summary>
	/// Keeps every pref in one dictionary that is loaded from the file on first use and guarded by
	/// a lock, and rewrites the whole file whenever a value changes.
	/// </summary>
	public static class PlayerPrefs
	{
		static readonly object s_Lock = new object();
		static Dictionary<string, object> s_Values;
		const string FileName = "PlayerPrefs.txt";

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, FileName); } }

		/// <summary>
		/// Reset is not part of Unity's API; it only drops the cache, so the next access reads the
		/// file again.
		/// </summary>
		internal static void Reset()
		{
			lock (s_Lock)
				s_Values = null;
		}

		static Dictionary<string, object> Values
		{
			get
			{
				if (s_Values == null)
					s_Values = Read();
				return s_Values;
			}
		}

		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value ?? ""); }

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue)
		{
			object value = Get(key);
			return value is int ? (int)value : defaultValue;
		}

		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue)
		{
			object value = Get(key);
			return value is float ? (float)value : defaultValue;
		}

		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue)
		{
			object value = Get(key);
			return value is string ? (string)value : defaultValue;
		}

		public static bool HasKey(string key)
		{
			lock (s_Lock)
				return Values.ContainsKey(key);
		}

		public static void DeleteKey(string key)
		{
			lock (s_Lock)
			{
				if (Values.Remove(key))
					Write();
			}
		}

		public static void DeleteAll()
		{
			lock (s_Lock)
			{
				Values.Clear();
				Write();
			}
		}

		public static void Save()
		{
			lock (s_Lock)
				Write();
		}

		static object Get(string key)
		{
			lock (s_Lock)
			{
				object value;
				return Values.TryGetValue(key, out value) ? value : null;
			}
		}

		static void Set(string key, object value)
		{
			lock (s_Lock)
			{
				Values[key] = value;
				// Each set rewrites the file at once, unlike Unity, which keeps changes in memory
				// until Save or application quit.
				Write();
			}
		}

		static Dictionary<string, object> Read()
		{
			Dictionary<string, object> values = new Dictionary<string, object>();
			string path = FilePath;
			if (!File.Exists(path))
				return values;
			foreach (string line in File.ReadAllLines(path, Encoding.UTF8))
			{
				string[] parts = line.Split('\t');
				if (parts.Length != 3)
					continue;
				string key = Unescape(parts[1]);
				string text = Unescape(parts[2]);
				switch (parts[0])
				{
				case "i": values[key] = int.Parse(text, CultureInfo.InvariantCulture); break;
				case "f": values[key] = float.Parse(text, CultureInfo.InvariantCulture); break;
				case "s": values[key] = text; break;
				}
			}
			return values;
		}

		static void Write()
		{
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, object> pair in Values)
			{
				string type;
				string text;
				if (pair.Value is int) { type = "i"; text = ((int)pair.Value).ToString(CultureInfo.InvariantCulture); }
				else if (pair.Value is float) { type = "f"; text = ((float)pair.Value).ToString("R", CultureInfo.InvariantCulture); }
				else { type = "s"; text = (string)pair.Value; }
				sb.Append(type).Append('\t').Append(Escape(pair.Key)).Append('\t').Append(Escape(text)).Append('\n');
			}
			File.WriteAllText(FilePath, sb.ToString(), new UTF8Encoding(false));
		}

		static string Escape(string s)
		{
			return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
		}

		static string Unescape(string s)
		{
			StringBuilder sb = new StringBuilder(s.Length);
			for (int i = 0; i < s.Length; i++)
			{
				char c = s[i];
				if (c == '\\' && i + 1 < s.Length)
				{
					char n = s[++i];
					sb.Append(n == 't' ? '\t' : n == 'n' ? '\n' : n == 'r' ? '\r' : n);
				}
				else
					sb.Append(c);
			}
			return sb.ToString();
		}
	}
}
