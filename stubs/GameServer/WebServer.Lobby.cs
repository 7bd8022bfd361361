// The lobby's arrival: the mail count, the friends' ranking, the fuel sent list and the offer
// package.
using System.Collections.Generic;

namespace GameServer
{
	public partial class WebServer
	{
		void RegisterLobby()
		{
			On((int)Protocol.GetMsgCount, "GetMsgCount", MailCount);
			On((int)EOpCode.OPCode_REFRESH_FRIEND_RANK_LIST, "RefreshRankList", FriendRanking);
			On(RECV_PROTOCOL.SEARCH_LIST, "RefreshSentListTry", SentFuelList);
			On((int)PACKET_RCV_OP_CODE.RCV_OPCODE_SELECTED_RANDOMOFFER, "RequestOfferPackage", OfferPackage);
		}

		/// <summary>ServerManager.OnGetMsgCount reads "msgcnt", the mails waiting.</summary>
		void MailCount(WebRequest request, WebReply reply)
		{
			WithPlayer(request, reply, record => reply.Add("msgcnt", record.Mails.Count));
		}

		/// <summary>
		/// ServerManager.OnRefreshRankList reads "rlst": the player and the friends, joined by '|',
		/// each a ','-list of "ID", "LV", "HS" (top score), "RS" (recent score), "LWRS" (last week's),
		/// "NM" (seconds until fuel may be sent again), "CVC" (consecutive victories), the equipped
		/// "FIDX", "SIDX", "TIDX", "PIDX", "WK" (the week of the record) and "TW" (this week).
		/// </summary>
		void FriendRanking(WebRequest request, WebReply reply)
		{
			WithPlayer(request, reply, record =>
			{
				AddPlatformFriends(record);
				List<string> entries = new List<string>();
				entries.Add(RankEntry(record, record));
				foreach (string uid in record.Friends)
				{
					PlayerRecord friend = players.Find(uid);
					if (friend != null)
						entries.Add(RankEntry(record, friend));
				}
				reply.Add("rlst", string.Join("|", entries));
			});
		}

		string RankEntry(PlayerRecord viewer, PlayerRecord player)
		{
			long wait = 0;
			long sent;
			if (viewer.SentFuel.TryGetValue(player.Uid, out sent))
			{
				wait = sent + data.SettingInt("GiftFuelIntervalSeconds") - Now();
				if (wait < 0)
					wait = 0;
			}
			int week = Week();
			return "ID:" + player.Uid
				+ ",LV:" + player.Level
				+ ",HS:" + OtherInt(player, "TopScore")
				+ ",RS:" + OtherInt(player, "RecentScore")
				+ ",LWRS:" + OtherInt(player, "WeeklyTopScore")
				+ ",NM:" + wait
				+ ",CVC:" + OtherInt(player, "PVPConsecutiveVictory")
				+ ",FIDX:" + player.EquipOf("Aircraft")
				+ ",SIDX:" + player.EquipOf("Skin")
				+ ",TIDX:" + player.EquipOf("Turret")
				+ ",PIDX:" + player.EquipOf("Pilot")
				+ ",WK:" + week
				+ ",TW:" + week;
		}

		static int OtherInt(PlayerRecord record, string name)
		{
			int value;
			return int.TryParse(record.OtherValue(name), out value) ? value : 0;
		}

		/// <summary>
		/// ServerManager.OnRefreshSentListTry reads "sentlist": "uid:seconds since sent" for the
		/// friends the player sent fuel to, joined by ','.
		/// </summary>
		void SentFuelList(WebRequest request, WebReply reply)
		{
			WithPlayer(request, reply, record =>
			{
				List<string> entries = new List<string>();
				long now = Now();
				foreach (KeyValuePair<string, long> sent in record.SentFuel)
					entries.Add(sent.Key + ":" + (now - sent.Value));
				reply.Add("sentlist", string.Join(",", entries));
			});
		}

		/// <summary>
		/// ServerManager.OnRequestOfferPackage reads "servertime", "serverweek", "CanDP" (1 shows
		/// the offer), "OfferID", "Title", "DCRate", "RemainTm" (seconds) and "Items" ("type:amount"
		/// joined by ','): the key=value lines of Offers.txt.
		/// </summary>
		void OfferPackage(WebRequest request, WebReply reply)
		{
			reply.Add("servertime", Now());
			reply.Add("serverweek", Week());
			bool any = false;
			foreach (string line in data.Offers)
			{
				int eq = line.IndexOf('=');
				if (eq <= 0)
					continue;
				reply.Add(line.Substring(0, eq).Trim(), line.Substring(eq + 1).Trim());
				any = true;
			}
			if (!any)
				reply.Add("CanDP", 0);
		}
	}
}
