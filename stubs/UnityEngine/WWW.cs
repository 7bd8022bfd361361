// Stand-in for the Unity engine's WWW: a real HTTP GET (or POST with data) run on a background
// task with the framework's HttpClient; a coroutine that yields it waits until isDone.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public sealed class WWW : IDisposable
	{
		static readonly HttpClient s_Client = new HttpClient();

		readonly string m_Url;
		readonly bool m_IsBundle;
		volatile bool m_IsDone;
		byte[] m_Bytes;
		string m_Error;
		AssetBundle m_AssetBundle;
		Texture2D m_Texture;

		public WWW(string url) : this(url, null, null, false) { }

		public WWW(string url, WWWForm form) : this(url, form.data, form.headers, false) { }

		public WWW(string url, byte[] postData) : this(url, postData, null, false) { }

		public WWW(string url, byte[] postData, Dictionary<string, string> headers) : this(url, postData, headers, false) { }

		WWW(string url, byte[] postData, Dictionary<string, string> headers, bool isBundle)
		{
			m_Url = url;
			m_IsBundle = isBundle;
			Task.Run(() => Fetch(url, postData, headers));
		}

		/// <summary>
		/// The version is ignored and nothing is cached in this stub, unlike Unity, which keeps
		/// downloaded asset bundles in its cache by version and reuses them.
		/// </summary>
		public static WWW LoadFromCacheOrDownload(string url, int version)
		{
			return new WWW(url, null, null, true);
		}

		/// <summary>
		/// The crc is ignored here as well, while Unity checks a non-zero CRC against the
		/// downloaded bundle and reports an error when they differ.
		/// </summary>
		public static WWW LoadFromCacheOrDownload(string url, int version, uint crc)
		{
			return new WWW(url, null, null, true);
		}

		async Task Fetch(string url, byte[] postData, Dictionary<string, string> headers)
		{
			try
			{
				if (url != null && url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
				{
					m_Bytes = File.ReadAllBytes(new Uri(url).LocalPath);
					return;
				}

				// Only this machine is reached (the servers stand-in listens on loopback).
				Uri uri = new Uri(url);
				// Any host other than loopback ends with an error instead of a request in this
				// stub, unlike Unity, which reaches any host the machine can resolve.
				if (!uri.IsLoopback)
				{
					m_Error = "Couldn't resolve host '" + uri.Host + "' (only loopback is reachable)";
					return;
				}

				using (HttpRequestMessage request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url))
				{
					string contentType = null;
					if (headers != null)
					{
						foreach (KeyValuePair<string, string> header in headers)
						{
							if (string.Equals(header.Key, "Content-Type", StringComparison.OrdinalIgnoreCase))
								contentType = header.Value;
							else
								request.Headers.TryAddWithoutValidation(header.Key, header.Value);
						}
					}
					if (postData != null)
					{
						request.Content = new ByteArrayContent(postData);
						request.Content.Headers.TryAddWithoutValidation("Content-Type", contentType ?? "application/x-www-form-urlencoded");
					}
					using (HttpResponseMessage response = await s_Client.SendAsync(request).ConfigureAwait(false))
					{
						byte[] body = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
						if (response.IsSuccessStatusCode)
							m_Bytes = body;
						else
							m_Error = (int)response.StatusCode + " " + response.ReasonPhrase;
					}
				}
			}
			catch (Exception e)
			{
				Exception inner = e.InnerException ?? e;
				m_Error = inner.Message;
			}
			finally
			{
				m_IsDone = true;
			}
		}

		public string url { get { return m_Url; } }

		public bool isDone { get { return m_IsDone; } }

		/// <summary>
		/// Jumps straight from 0 to 1 when the fetch ends in this stub, unlike Unity, whose
		/// progress rises step by step during the download.
		/// </summary>
		public float progress { get { return m_IsDone ? 1f : 0f; } }

		public string error { get { return m_IsDone ? m_Error : null; } }

		public byte[] bytes { get { return m_IsDone ? m_Bytes : null; } }

		public string text
		{
			get
			{
				byte[] data = bytes;
				if (data == null)
					return null;
				int start = data.Length >= 3 && data[0] == 0xEF && data[1] == 0xBB && data[2] == 0xBF ? 3 : 0;
				return Encoding.UTF8.GetString(data, start, data.Length - start);
			}
		}

		public Texture2D texture
		{
			get
			{
				if (m_Texture == null && bytes != null)
				{
					m_Texture = new Texture2D(2, 2);
					m_Texture.LoadImage(m_Bytes);
				}
				return m_Texture;
			}
		}

		public AssetBundle assetBundle
		{
			get
			{
				if (m_AssetBundle == null && bytes != null)
					m_AssetBundle = new AssetBundle(Path.GetFileNameWithoutExtension(new Uri(m_Url).AbsolutePath));
				return m_AssetBundle;
			}
		}

		/// <summary>
		/// Empty in this stub, unlike Unity, whose Dispose stops a download that is still running
		/// and frees its data.
		/// </summary>
		public void Dispose()
		{
		}

		public static string EscapeURL(string s)
		{
			return EscapeURL(s, Encoding.UTF8);
		}

		public static string EscapeURL(string s, Encoding e)
		{
			if (s == null)
				return null;
			// Form-style escaping, as the engine does it: spaces become '+'.
			StringBuilder sb = new StringBuilder();
			foreach (byte b in e.GetBytes(s))
			{
				char c = (char)b;
				if ((c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9') || c == '-' || c == '_' || c == '.' || c == '*')
					sb.Append(c);
				else if (c == ' ')
					sb.Append('+');
				else
					sb.Append('%').Append(((int)b).ToString("x2"));
			}
			return sb.ToString();
		}

		public static string UnEscapeURL(string s)
		{
			return UnEscapeURL(s, Encoding.UTF8);
		}

		public static string UnEscapeURL(string s, Encoding e)
		{
			if (s == null)
				return null;
			if (s.IndexOf('%') < 0 && s.IndexOf('+') < 0)
				return s;
			List<byte> bytes = new List<byte>();
			for (int i = 0; i < s.Length; i++)
			{
				char c = s[i];
				if (c == '+')
					bytes.Add((byte)' ');
				else if (c == '%' && i + 2 < s.Length && IsHex(s[i + 1]) && IsHex(s[i + 2]))
				{
					bytes.Add(Convert.ToByte(s.Substring(i + 1, 2), 16));
					i += 2;
				}
				else if (char.IsHighSurrogate(c) && i + 1 < s.Length)
				{
					bytes.AddRange(e.GetBytes(s.Substring(i, 2)));
					i++;
				}
				else
					bytes.AddRange(e.GetBytes(c.ToString()));
			}
			return e.GetString(bytes.ToArray());
		}

		static bool IsHex(char c)
		{
			return (c >= '0' && c <= '9') || (c >= 'a' && c <= 'f') || (c >= 'A' && c <= 'F');
		}
	}
}
