// The start: the asset bundle info request of the logo scene, the asset bundle info text, the
// service flags and the polling of the game info.
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;

namespace GameServer
{
	public partial class WebServer
	{
		/// <summary>AssetBundleManager.RequestAssetBundleInfoTextURL sends this literal opc.</summary>
		const int OpcAssetBundleInfo = 90070175;

		void RegisterStart()
		{
			On(OpcAssetBundleInfo, "AssetBundleInfo", AssetBundleInfoUrl);
			On((int)REQUEST.EVENTSCOMMON_GETSERVICEFLAG, "CheckServiceFlag", ServiceFlag);
			On((int)REQUEST.RUNPOLLING, "RefreshGameInfo", Polling);
		}

		/// <summary>
		/// AssetBundleManager.OnResponseAssetBundleInfoTextURL unescapes the whole reply, then reads
		/// "resurl" (the info text's URL, unescaped again), "ismpl" (1: login limited) and "mpl" (the
		/// limit message).
		/// </summary>
		void AssetBundleInfoUrl(WebRequest request, WebReply reply)
		{
			reply.Add("resurl", request.BaseUrl + "/assetbundle/AssetBundleInfo.txt");
			int limited = data.SettingInt("LoginLimited");
			reply.Add("ismpl", limited);
			if (limited == 1)
				reply.Add("mpl", WebReply.Escape(data.Setting("LoginLimitedMessage")));
		}

		/// <summary>
		/// The info text: a comment line, then four lines per asset bundle (name, URL, a line the
		/// client skips, version); StartDownloadAssetBundles reads it.
		/// </summary>
		void ServeAssetBundleInfo(HttpListenerContext context, string name)
		{
			Log.Line("web", "<- GET /assetbundle/" + name);
			if (name != "AssetBundleInfo.txt")
			{
				Send(context, 404, "text/plain", Encoding.UTF8.GetBytes("not found"));
				return;
			}
			byte[] body = Encoding.UTF8.GetBytes(data.AssetBundleInfo);
			Log.Line("web", "-> asset bundle info, " + body.Length + " bytes");
			Send(context, 200, "text/plain; charset=utf-8", body);
		}

		/// <summary>ServerManager.CheckServiceFlag / OnCheckServiceFlag: the flags of ServiceFlag.txt.</summary>
		void ServiceFlag(WebRequest request, WebReply reply)
		{
			foreach (KeyValuePair<string, string> flag in data.ServiceFlags)
				reply.Add(flag.Key, flag.Value);
		}

		/// <summary>
		/// ServerManager.OnRefreshGameInfo: the service flags, the events, the leagues, the
		/// cross promotion, the arena's random battle and the player's mail count.
		/// </summary>
		void Polling(WebRequest request, WebReply reply)
		{
			ServiceFlag(request, reply);
			reply.Add("event", EventList());
			reply.Add("league", LeagueList());
			reply.Add("rbattle", string.Join("|", data.RandomBattle));
			lock (players.Sync)
			{
				PlayerRecord record = players.Find(request.Get("uid"));
				reply.Add("msgcnt", record == null ? 0 : record.Mails.Count);
			}
		}

		/// <summary>
		/// Events.txt: one event a line, ','-separated "Name:Value" fields. Text fields (names,
		/// notices, URLs) are escaped here, as the client unescapes them. Events are joined by '|'.
		/// </summary>
		string EventList()
		{
			return FieldList(data.Events, new[] { "EventName", "NoticeType", "NoticeContent", "EventGuidePageURL" });
		}

		/// <summary>Leagues.txt: one league a line, as Events.txt.</summary>
		string LeagueList()
		{
			return FieldList(data.Leagues, new[] { "Title", "GuideType", "GuideContent", "OpenCeremonyMsg", "CloseCeremonyMsg", "CloseSeasonMsg" });
		}

		static string FieldList(List<string> lines, string[] escaped)
		{
			List<string> records = new List<string>();
			foreach (string line in lines)
			{
				List<string> fields = new List<string>();
				foreach (string field in line.Split(','))
				{
					int colon = field.IndexOf(':');
					if (colon <= 0)
						continue;
					string name = field.Substring(0, colon);
					string value = field.Substring(colon + 1);
					// An empty value would leave "Name" alone, which the client reads as a missing field.
					if (value.Length == 0)
						continue;
					if (Array.IndexOf(escaped, name) >= 0)
						value = WebReply.Escape(value);
					fields.Add(name + ":" + value);
				}
				records.Add(string.Join(",", fields));
			}
			return string.Join("|", records);
		}
	}
}
