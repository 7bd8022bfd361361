// Stand-in for the Unity engine's WWWForm: form fields sent by WWW as a url-encoded POST body.
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
	public sealed class WWWForm
	{
		readonly List<KeyValuePair<string, string>> m_Fields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value)
		{
			// A null value becomes an empty field in this stub, unlike Unity, where encoding a
			// null value throws.
			m_Fields.Add(new KeyValuePair<string, string>(fieldName, value ?? ""));
		}

		public void AddField(string fieldName, int i)
		{
			AddField(fieldName, i.ToString());
		}

		public Dictionary<string, string> headers
		{
			get
			{
				Dictionary<string, string> headers = new Dictionary<string, string>();
				headers["Content-Type"] = "application/x-www-form-urlencoded";
				return headers;
			}
		}

		public byte[] data
		{
			get
			{
				StringBuilder sb = new StringBuilder();
				foreach (KeyValuePair<string, string> entry in m_Fields)
				{
					if (sb.Length > 0)
						sb.Append('&');
					sb.Append(WWW.EscapeURL(entry.Key)).Append('=').Append(WWW.EscapeURL(entry.Value));
				}
				return Encoding.UTF8.GetBytes(sb.ToString());
			}
		}
	}
}
