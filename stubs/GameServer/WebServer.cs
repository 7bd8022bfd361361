// The web server of the servers stand-in: an HttpListener on 127.0.0.1 that answers
//  - POST with the form field "req" = "opc=N&key=value&..." (ServerManager.ConvertPostRequestString,
//    AssetBundleManager.ConvertRequestString; plain text, the host turns IsUsingEncrypt off). The
//    answer is the text "opc=N&errcode=200&key=value..." that ServerManager.ConvertResultString
//    splits and OnResultCompleted routes by its "opc";
//  - GET /automake/NAME: a game table (ServerManager.OnGetInfo's downloads; see WebServer.Tables);
//  - GET /assetbundle/NAME: the asset bundle info text (AssetBundleManager.DownloadAssetBundleInfoText);
//  - GET /platform/ID/me, /platform/ID/friends: the platform's account and friend list (see WebServer.Friends).
// The answers of each job's requests are in the other parts of this class, one file per job; each
// registers its handlers by opc in its Register* method.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace GameServer
{
	/// <summary>A request's fields, from its "req" text; the first of a repeated key wins.</summary>
	public class WebRequest
	{
		public readonly Dictionary<string, string> Fields = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
		public string Text = string.Empty;
		/// <summary>"http://host:port" as the client reached this server.</summary>
		public string BaseUrl = string.Empty;

		public int Opc
		{
			get { return Int("opc"); }
		}

		public string Get(string key)
		{
			string value;
			return Fields.TryGetValue(key, out value) ? value : string.Empty;
		}

		public int Int(string key)
		{
			int value;
			return int.TryParse(Get(key), out value) ? value : 0;
		}

		public static WebRequest Parse(string text)
		{
			WebRequest request = new WebRequest();
			request.Text = text;
			foreach (string pair in text.Split('&'))
			{
				if (pair.Length == 0)
					continue;
				int eq = pair.IndexOf('=');
				string key = eq < 0 ? pair : pair.Substring(0, eq);
				string value = eq < 0 ? string.Empty : pair.Substring(eq + 1);
				if (!request.Fields.ContainsKey(key))
					request.Fields.Add(key, value);
			}
			return request;
		}
	}

	/// <summary>
	/// An answer: "key=value" pairs joined by '&amp;', opc and errcode first. Values must hold
	/// neither '&amp;' nor '=', which the client's split cannot carry; text that may is escaped with
	/// Escape (the client unescapes those fields).
	/// </summary>
	public class WebReply
	{
		readonly List<string> pairs = new List<string>();

		public WebReply(int opc)
		{
			Add("opc", opc);
			Add("errcode", 200);
		}

		public WebReply Add(string key, string value)
		{
			value = value ?? string.Empty;
			if (value.IndexOf('&') >= 0 || value.IndexOf('=') >= 0)
				Log.Line("web", "warning: the value of " + key + " holds '&' or '=' and will not parse: " + value);
			pairs.Add(key + "=" + value);
			return this;
		}

		public WebReply Add(string key, long value)
		{
			return Add(key, value.ToString());
		}

		/// <summary>Replaces errcode 200 with an error code and message.</summary>
		public WebReply Error(int code, string message)
		{
			pairs[1] = "errcode=" + code;
			return Add("errmsg", Escape(message));
		}

		public static string Escape(string text)
		{
			return Uri.EscapeDataString(text ?? string.Empty);
		}

		public override string ToString()
		{
			return string.Join("&", pairs);
		}
	}

	public partial class WebServer
	{
		delegate void Handler(WebRequest request, WebReply reply);

		readonly int port;
		readonly GameData data;
		readonly PlayerStore players;
		readonly HttpListener listener = new HttpListener();
		readonly Dictionary<int, Handler> handlers = new Dictionary<int, Handler>();
		readonly Dictionary<int, string> names = new Dictionary<int, string>();
		Thread thread;

		public WebServer(int port, GameData data, PlayerStore players)
		{
			this.port = port;
			this.data = data;
			this.players = players;
			RegisterStart();
			RegisterSignIn();
			RegisterLobby();
			RegisterShop();
			RegisterHangar();
			RegisterLanguage();
			RegisterMail();
			RegisterFriends();
			RegisterRankings();
			RegisterNotices();
			RegisterBattle();
			RegisterMission();
		}

		void On(int opc, string name, Handler handler)
		{
			handlers[opc] = handler;
			names[opc] = name;
		}

		public void Start()
		{
			listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
			listener.Start();
			thread = new Thread(Loop);
			thread.IsBackground = true;
			thread.Name = "web";
			thread.Start();
		}

		public void Stop()
		{
			listener.Close();
		}

		void Loop()
		{
			while (listener.IsListening)
			{
				HttpListenerContext context;
				try
				{
					context = listener.GetContext();
				}
				catch (Exception)
				{
					return;
				}
				ThreadPool.QueueUserWorkItem(_ => Serve(context));
			}
		}

		void Serve(HttpListenerContext context)
		{
			try
			{
				HttpListenerRequest http = context.Request;
				string path = http.Url.AbsolutePath;
				if (http.HttpMethod == "GET" && path.StartsWith("/automake/", StringComparison.Ordinal))
				{
					ServeTable(context, path.Substring("/automake/".Length));
					return;
				}
				if (http.HttpMethod == "GET" && path.StartsWith("/assetbundle/", StringComparison.Ordinal))
				{
					ServeAssetBundleInfo(context, path.Substring("/assetbundle/".Length));
					return;
				}

				if (http.HttpMethod == "GET" && path.StartsWith("/platform/", StringComparison.Ordinal))
				{
					Send(context, 200, "application/json", Encoding.UTF8.GetBytes(PlatformAnswer(path.Substring("/platform/".Length))));
					return;
				}

				string req = RequestText(http);
				if (req == null)
				{
					Log.Line("web", "<- " + http.HttpMethod + " " + http.Url.PathAndQuery + " (no req field)");
					Send(context, 404, "text/plain", Encoding.UTF8.GetBytes("not found"));
					return;
				}

				// With ServerManager's encryption switch on, the client sends the whole request as one
				// escaped text (its cipher's output: the text itself while AssetBundleManager's switch
				// is off) and unescapes the whole answer.
				bool wrapped = req.IndexOf('=') < 0 && req.IndexOf('%') >= 0;
				if (wrapped)
					req = WebUtility.UrlDecode(req);

				WebRequest request = WebRequest.Parse(req);
				request.BaseUrl = "http://" + http.Url.Authority;
				int opc = request.Opc;
				Handler handler;
				string name;
				handlers.TryGetValue(opc, out handler);
				names.TryGetValue(opc, out name);
				Log.Line("web", "<- " + opc + " " + (name ?? "?") + ": " + req);

				WebReply reply = new WebReply(opc);
				if (handler == null)
				{
					reply.Error(404, "request " + opc + " is not answered by this server");
				}
				else
				{
					try
					{
						handler(request, reply);
					}
					catch (Exception ex)
					{
						Log.Line("web", "error in " + name + ": " + ex);
						reply = new WebReply(opc).Error(500, ex.Message);
					}
				}

				string answer = reply.ToString();
				Log.Line("web", "-> " + opc + " " + (name ?? "?") + ": " + answer);
				Send(context, 200, "text/plain; charset=utf-8", Encoding.UTF8.GetBytes(wrapped ? Uri.EscapeDataString(answer) : answer));
			}
			catch (Exception ex)
			{
				Log.Line("web", "error: " + ex.Message);
				try
				{
					context.Response.Abort();
				}
				catch (Exception)
				{
				}
			}
		}

		/// <summary>The "req" field of a form POST (or of a GET's query), decoded; null if none.</summary>
		static string RequestText(HttpListenerRequest http)
		{
			string form = http.Url.Query.TrimStart('?');
			if (http.HasEntityBody)
			{
				using (StreamReader reader = new StreamReader(http.InputStream, Encoding.UTF8))
					form = reader.ReadToEnd();
			}
			foreach (string pair in form.Split('&'))
			{
				if (pair.StartsWith("req=", StringComparison.Ordinal))
					return WebUtility.UrlDecode(pair.Substring(4));
			}
			return null;
		}

		static void Send(HttpListenerContext context, int status, string type, byte[] body)
		{
			HttpListenerResponse response = context.Response;
			response.StatusCode = status;
			response.ContentType = type;
			response.ContentLength64 = body.Length;
			response.OutputStream.Write(body, 0, body.Length);
			response.OutputStream.Close();
		}

		/// <summary>Seconds since 1970-01-01 UTC.</summary>
		static long Now()
		{
			return DateTimeOffset.UtcNow.ToUnixTimeSeconds();
		}

		/// <summary>The number of the current week (ISO 8601), the "serverweek" of the replies.</summary>
		static int Week()
		{
			return System.Globalization.ISOWeek.GetWeekOfYear(DateTime.UtcNow);
		}

		/// <summary>The time of the next Monday 00:00 UTC, when the weekly ranking resets.</summary>
		static long NextWeekStart()
		{
			DateTime today = DateTime.UtcNow.Date;
			int days = ((int)DayOfWeek.Monday - (int)today.DayOfWeek + 7) % 7;
			if (days == 0)
				days = 7;
			return new DateTimeOffset(today.AddDays(days), TimeSpan.Zero).ToUnixTimeSeconds();
		}

		/// <summary>The time of the next midnight UTC.</summary>
		static long NextDayStart()
		{
			return new DateTimeOffset(DateTime.UtcNow.Date.AddDays(1), TimeSpan.Zero).ToUnixTimeSeconds();
		}

		/// <summary>
		/// Runs body with the record of the request's uid, under the store's lock. Without a known
		/// player the reply is an error.
		/// </summary>
		void WithPlayer(WebRequest request, WebReply reply, Action<PlayerRecord> body)
		{
			lock (players.Sync)
			{
				PlayerRecord record = players.Find(request.Get("uid"));
				if (record == null)
				{
					reply.Error(401, "unknown player " + request.Get("uid"));
					return;
				}
				RechargeFuel(record);
				body(record);
			}
		}
	}
}
