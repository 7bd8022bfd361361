// The sign-in: platform id, guest id, login (player info and login info with the game tables),
// terms of service, nickname, tutorial steps and the refresh of the player info.
using System;
using System.Collections.Generic;
using System.Net;

namespace GameServer
{
	public partial class WebServer
	{
		void RegisterSignIn()
		{
			On((int)OPC.IPBI, "SetFaceBookID", PlatformId);
			On((int)REQUEST.EVENTSCOMMON_GUESTLOGIN, "RequestGuestUserID", GuestId);
			On((int)Protocol.GetPlayerInfo, "GetPlayerInfo", PlayerInfoLogin);
			On((int)Protocol.LogInFail, "LogInFail", LoginFail);
			On((int)Protocol.GetInfo, "GetInfo", LoginInfo);
			On((int)OPC.GPG_TOS, "Confirm_Tos", TermsOfService);
			On(314, "SetPlayerNickName", Nickname);
			On((int)PACKET_RCV_OP_CODE.RCV_OPCODE_TUTORIAL_INFO, "SendTutorialNum", TutorialStep);
			On((int)PACKET_RCV_OP_CODE.RCV_OPCODE_TUTORIAL_CHECK_INFO, "SendTutorialCheck", TutorialCheck);
			On((int)EOpCode.OPCode_REFRESH_MY_INFO, "RefreshMyInfo", RefreshMyInfo);
		}

		/// <summary>
		/// ServerManager.SetFaceBookID links the platform id ("fbid ", with its space) to the device's
		/// uid; the client only checks that an answer came.
		/// </summary>
		void PlatformId(WebRequest request, WebReply reply)
		{
			lock (players.Sync)
			{
				PlayerRecord record = players.Find(request.Get("uid"));
				if (record != null)
					record.SetOther("PlatformId", request.Get("fbid "));
			}
		}

		/// <summary>ServerManager.RequestGuestUserID reads "uuid", a new guest id.</summary>
		void GuestId(WebRequest request, WebReply reply)
		{
			reply.Add("uuid", Guid.NewGuid().ToString("N").Substring(0, 16));
		}

		/// <summary>
		/// ServerManager.OnGetPlayerInfo: "cptaos" must equal the client's web protocol version,
		/// "BlockDate" above 0 bans; GetInfo then reads "gameserverurl" (where it sends the login
		/// info request), "serveraccesstoken" and "spc". A uid seen for the first time registers a
		/// new player.
		/// </summary>
		void PlayerInfoLogin(WebRequest request, WebReply reply)
		{
			string uid = request.Get("uid");
			if (uid.Length == 0)
			{
				reply.Error(400, "no uid");
				return;
			}
			long now = Now();
			lock (players.Sync)
			{
				PlayerRecord record = players.Find(uid);
				if (record == null)
				{
					record = players.Register(uid, now);
					Log.Line("web", "registered player " + uid);
				}
				record.LastLoginTime = record.LoginTime == 0 ? now : record.LoginTime;
				record.LoginTime = now;
				record.AccessToken = Guid.NewGuid().ToString("N");

				reply.Add("cptaos", data.WebProtocolVersion);
				reply.Add("BlockDate", 0);
				reply.Add("gameserverurl", request.BaseUrl);
				reply.Add("serveraccesstoken", record.AccessToken);
				reply.Add("spc", request.Int("spc"));
			}
		}

		/// <summary>The client's report of a login it could not start; nothing reads the answer.</summary>
		void LoginFail(WebRequest request, WebReply reply)
		{
			Log.Line("web", "client login failure: " + request.Get("LoginFail"));
		}

		/// <summary>
		/// ServerManager.OnGetInfo: times and intervals, account state, attendance, the mail list
		/// ("lmcnt", "lmsg"), the notices ("noticecnt", "notice"), the events, the names and hashes
		/// of the game tables (the string table in the request's language "ntc"), and the player
		/// info "pinf" with its inventory.
		/// </summary>
		void LoginInfo(WebRequest request, WebReply reply)
		{
			WithPlayer(request, reply, record =>
			{
				long now = Now();
				reply.Add("servertime", now);
				reply.Add("serverweek", Week());
				reply.Add("atwd", 0);
				reply.Add("inp", record.IsNew ? 1 : 0);
				record.IsNew = false;
				reply.Add("salmon", 0);
				reply.Add("atd", 0);
				reply.Add("atdrewardtype", "G");
				reply.Add("atdrewardamount", 0);
				reply.Add("rli", data.SettingInt("LifeRechargeSeconds"));
				reply.Add("switchinterval", data.SettingInt("SwitchIntervalMs"));
				reply.Add("gifti", data.SettingInt("GiftFuelIntervalSeconds"));
				reply.Add("rrs", NextWeekStart());
				reply.Add("cvt", NextDayStart());
				AddFuelTimes(reply, record);
				reply.Add("pcardre", 0);

				reply.Add("lmcnt", record.Mails.Count);
				reply.Add("lmsg", record.MailList());

				List<string> notices = NoticeList();
				reply.Add("noticecnt", notices.Count);
				reply.Add("notice", string.Join(",", notices));
				reply.Add("event", EventList());

				foreach (TableFile table in data.TablesFor(request.Get("ntc")))
				{
					reply.Add(table.NameKey, table.FileName);
					reply.Add(table.HashKey, table.Hash);
				}

				reply.Add("pinf", record.PlayerInfo());
			});
		}

		/// <summary>Fuel's times: when it was last used and the seconds left to the next unit.</summary>
		void AddFuelTimes(WebReply reply, PlayerRecord record)
		{
			long used;
			long.TryParse(record.OtherValue("LifeUseDateTime"), out used);
			reply.Add("lifeusetime", used);
			reply.Add("lifechargelefttime", record.Fuel < MaxFuel() && used > 0 ? used + data.SettingInt("LifeRechargeSeconds") - Now() : 0);
		}

		/// <summary>
		/// Below maxfuel a unit comes back every LifeRechargeSeconds from the use that started the
		/// count, as the client counts it (ServerManager.ClacClientTime); done as each request takes
		/// the player's record.
		/// </summary>
		void RechargeFuel(PlayerRecord record)
		{
			long used;
			long.TryParse(record.OtherValue("LifeUseDateTime"), out used);
			long interval = data.SettingInt("LifeRechargeSeconds");
			if (used > 0 && interval > 0 && record.Fuel < MaxFuel())
			{
				long units = (Now() - used) / interval;
				record.Fuel = (int)Math.Min(MaxFuel(), record.Fuel + units);
				record.SetOther("LifeUseDateTime", (used + units * interval).ToString());
			}
		}

		/// <summary>Takes fuel; the count to the next unit starts when it leaves maxfuel.</summary>
		void UseFuel(PlayerRecord record, int amount)
		{
			if (record.Fuel >= MaxFuel())
				record.SetOther("LifeUseDateTime", Now().ToString());
			record.Fuel -= amount;
		}

		int MaxFuel()
		{
			return data.ServiceFlagInt("maxfuel");
		}

		/// <summary>
		/// Notices.txt: one notice a line, "number:platform:enable:title:type:contents:link". The text
		/// fields are escaped here, as OnGetInfo unescapes them. The reply joins them by ','.
		/// </summary>
		List<string> NoticeList()
		{
			List<string> records = new List<string>();
			foreach (string line in data.Notices)
			{
				string[] fields = line.Split(new[] { ':' }, 7);
				// The client drops empty fields before it indexes them, so every field must have text.
				if (fields.Length != 7 || Array.IndexOf(fields, string.Empty) >= 0)
				{
					Log.Line("web", "warning: Notices.txt: a notice needs seven non-empty fields: " + line);
					continue;
				}
				for (int i = 1; i < fields.Length; i++)
				{
					if (i != 2)
						fields[i] = WebReply.Escape(fields[i]);
				}
				records.Add(string.Join(":", fields));
			}
			return records;
		}

		/// <summary>Confirm_Tos: the terms are read ("TosRead" of the player info). The answer is not read.</summary>
		void TermsOfService(WebRequest request, WebReply reply)
		{
			WithPlayer(request, reply, record => record.SetOther("TosRead", 1));
		}

		/// <summary>
		/// SetPlayerNickName reads "nick" (stored as the player's name), then "spchar", "slang" and
		/// "duplicate" (1 refuses the name, in that order). Characters that would break the replies'
		/// separators count as special; Slang.txt lists the refused words.
		/// </summary>
		void Nickname(WebRequest request, WebReply reply)
		{
			string nick = request.Get("nick").Trim();
			WithPlayer(request, reply, record =>
			{
				bool spchar = nick.Length == 0 || nick.IndexOfAny(":|,=&*@#".ToCharArray()) >= 0;
				bool slang = false;
				foreach (string word in data.Slang)
				{
					if (nick.IndexOf(word, StringComparison.OrdinalIgnoreCase) >= 0)
						slang = true;
				}
				bool duplicate = players.NicknameTaken(nick, record.Uid);
				if (!spchar && !slang && !duplicate)
					record.Nickname = nick;

				reply.Add("nick", spchar ? WebReply.Escape(nick) : nick);
				reply.Add("slang", slang ? 1 : 0);
				reply.Add("spchar", spchar ? 1 : 0);
				reply.Add("duplicate", duplicate ? 1 : 0);
			});
		}

		/// <summary>SendTutorialNum: the tutorial's steps, kept in the player info; the first-time tutorial's end
		/// (122, 7) sets TutorialFlag, so the next login goes to the lobby. The answer is not read.</summary>
		void TutorialStep(WebRequest request, WebReply reply)
		{
			WithPlayer(request, reply, record =>
			{
				if (request.Int("tutn1") == 122 && request.Int("tutn2") == 7)
					record.SetOther("TutorialFlag", 1);
				record.SetOther("TutorialStepCategory", request.Int("tutn1"));
				record.SetOther("TutorialStepIndex", request.Int("tutn2"));
				record.SetOther("TutorialCampaignStep", request.Int("tucs"));
				record.SetOther("TutorialArenaStep", request.Int("tuas"));
				record.SetOther("TutorialPlaneStep", request.Int("tups"));
				record.SetOther("TutorialTurretStep", request.Int("tuts"));
			});
		}

		/// <summary>SendTutorialCheck: the tutorial's gift flags, kept in the player info. The answer is not read.</summary>
		void TutorialCheck(WebRequest request, WebReply reply)
		{
			WithPlayer(request, reply, record =>
			{
				record.SetOther("TutorialFighterCheck", request.Int("tutf"));
				record.SetOther("TutorialPilotCheck", request.Int("tutp"));
				record.SetOther("TutorialIntroCheck", request.Int("tuti"));
			});
		}

		/// <summary>ServerManager.OnRefreshMyInfoTry: the player info, fuel times and server time.</summary>
		void RefreshMyInfo(WebRequest request, WebReply reply)
		{
			WithPlayer(request, reply, record =>
			{
				reply.Add("pinf", record.PlayerInfo());
				reply.Add("cvt", NextDayStart());
				AddFuelTimes(reply, record);
				reply.Add("servertime", Now());
				reply.Add("serverweek", Week());
			});
		}
	}
}
