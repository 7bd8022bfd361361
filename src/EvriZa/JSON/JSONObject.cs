using System;
using System.Collections.Generic;
using LitJson;

namespace EvriZa.JSON
{
	/// <summary>
	/// A JSON object: named values that are built up with Add and written out with ToString, or
	/// read back from JSON text with Parse. The text itself is read and written by LitJson.
	/// </summary>
	public class JSONObject
	{
		private readonly JsonData data;

		public JSONObject()
		{
			data = new JsonData();
			data.SetJsonType(JsonType.Object);
		}

		private JSONObject(JsonData objectData)
		{
			data = objectData;
		}

		/// <summary>
		/// Reads JSON text whose top level is an object. Text with another top level gives null;
		/// malformed text throws LitJson's JsonException.
		/// </summary>
		public static JSONObject Parse(string jsonString)
		{
			JsonData parsed = JsonMapper.ToObject(jsonString);
			if (parsed == null || !parsed.IsObject)
			{
				return null;
			}

			return new JSONObject(parsed);
		}

		/// <summary>
		/// Reads JSON text into plain values: an object becomes a Dictionary&lt;string, object&gt;, an
		/// array a List&lt;object&gt;, and a string, number or boolean its own value (string, int, long,
		/// double, bool). Nested objects are nested dictionaries, so callers can cast them.
		/// </summary>
		public static Dictionary<string, object> JsonStringToDictionary(string jsonString)
		{
			JsonData parsed = JsonMapper.ToObject(jsonString);
			return ToPlainValue(parsed) as Dictionary<string, object>;
		}

		private static object ToPlainValue(JsonData value)
		{
			if (value == null)
			{
				return null;
			}

			switch (value.GetJsonType())
			{
				case JsonType.Object:
					Dictionary<string, object> map = new Dictionary<string, object>();
					foreach (string key in value.Keys)
					{
						map[key] = ToPlainValue(value[key]);
					}
					return map;

				case JsonType.Array:
					List<object> list = new List<object>();
					for (int i = 0; i < value.Count; i++)
					{
						list.Add(ToPlainValue(value[i]));
					}
					return list;

				case JsonType.String:
					return (string)value;

				case JsonType.Int:
					return (int)value;

				case JsonType.Long:
					return (long)value;

				case JsonType.Double:
					return (double)value;

				case JsonType.Boolean:
					return (bool)value;

				default:
					return null;
			}
		}

		public bool ContainsKey(string key)
		{
			return data.ContainsKey(key);
		}

		/// <summary>
		/// Sets the named value; a second Add under the same name replaces the first.
		/// </summary>
		public void Add(string key, string value)
		{
			data[key] = new JsonData(value);
		}

		public void Add(string key, int value)
		{
			data[key] = new JsonData(value);
		}

		public void Add(string key, JSONObject value)
		{
			data[key] = (value != null) ? value.data : null;
		}

		/// <summary>
		/// The value's text: a string as it is, a number or boolean as its JSON text. Null when the
		/// name is absent or the value is null or an object or array.
		/// </summary>
		public string GetString(string key)
		{
			JsonData value = Get(key);
			if (value == null || value.IsObject || value.IsArray)
			{
				return null;
			}

			if (value.IsString)
			{
				return (string)value;
			}

			return value.ToJson();
		}

		/// <summary>
		/// The value as a number; 0 when the name is absent or the value is not a number.
		/// </summary>
		public double GetNumber(string key)
		{
			JsonData value = Get(key);
			if (value == null)
			{
				return 0;
			}

			if (value.IsInt)
			{
				return (int)value;
			}

			if (value.IsLong)
			{
				return (long)value;
			}

			if (value.IsDouble)
			{
				return (double)value;
			}

			return 0;
		}

		/// <summary>
		/// The nested object, sharing its data with this one; null when the name is absent or the
		/// value is not an object.
		/// </summary>
		public JSONObject GetObject(string key)
		{
			JsonData value = Get(key);
			if (value == null || !value.IsObject)
			{
				return null;
			}

			return new JSONObject(value);
		}

		private JsonData Get(string key)
		{
			if (!data.ContainsKey(key))
			{
				return null;
			}

			return data[key];
		}

		/// <summary>
		/// The object as JSON text.
		/// </summary>
		public override string ToString()
		{
			return data.ToJson();
		}
	}
}
