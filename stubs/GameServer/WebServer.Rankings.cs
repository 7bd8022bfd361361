// Rankings and rewards: the global ranking, the league rankings and rewards, last week's ranking,
// the rebirth of a lost win streak and the victory message. The rankings list every registered
// player.
using System;
using System.Collections.Generic;

namespace GameServer
{
	public partial class WebServer
	{
		void RegisterRankings()
		{
			On((int)EOpCode.OPCode_SET_GLOBAL_RANK_LIST, "SetGlobalRankList", GlobalRanking);
			On((int)EOpCode.OPCode_SET_PRELEAGUE_RANK_LIST, "SetPreLeagueRankList", PreLeagueRanking);
			On((int)Protocol.SetRegularLeagueRankList, "SetRegularLeagueRankList", RegularLeagueRanking);
			On((int)Protocol.SetRegularLeagueRewardList, "SetRegularLeagueRewardList", LeagueRewardList);
			On(205, "ConfirmLastWeekScoreList", LastWeekConfirm);
			On((int)EOpCode.OPCode_REBIRTH_VICTORY_COUNT, "RebirthVictoryCount", RebirthVictory);
			On((int)REQUEST.EVENTSCOMMON_REGISTERCAPTURE, "RegisterVictoryMessage", VictoryMessageSet);
			On((int)REQUEST.EVENTSCOMMON_GETCAPTUREMESSAGE, "RequestVictoryMessage", VictoryMessageGet);
		}

		/// <summary>Every player, best score first (then the earlier registered).</summary>
		List<PlayerRecord> Ranked(string scoreField)
		{
			List<PlayerRecord> all = players.All();
			all.Sort((a, b) =>
			{
				int byScore = OtherInt(b, scoreField).CompareTo(OtherInt(a, scoreField));
				return byScore != 0 ? byScore : a.RegTime.CompareTo(b.RegTime);
			});
			return all;
		}

		/// <summary>The ranks start..end (from 1; 0 for either: all) of a ranking, each entry made by entry.</summary>
		static List<string> Page(List<PlayerRecord> ranked, int start, int end, Func<PlayerRecord, int, string> entry)
		{
			if (start <= 0)
				start = 1;
			if (end <= 0 || end > ranked.Count)
				end = ranked.Count;
			List<string> entries = new List<string>();
			for (int rank = start; rank <= end; rank++)
				entries.Add(entry(ranked[rank - 1], rank));
			return entries;
		}

		static int RankOf(List<PlayerRecord> ranked, PlayerRecord record)
		{
			return ranked.IndexOf(record) + 1;
		}

		/// <summary>A rank list entry: the friend ranking's fields, with the rank, score and name.</summary>
		string RankListEntry(PlayerRecord viewer, PlayerRecord player, string rankKey, int rank, string scoreKey, int score, int globalRank)
		{
			return RankEntry(viewer, player)
				+ ",UID:" + player.Uid
				+ ",GRANK:" + globalRank
				+ ",GSCORE:" + OtherInt(player, "TopScore")
				+ (rankKey == "GRANK" ? string.Empty : "," + rankKey + ":" + rank + "," + scoreKey + ":" + score)
				+ ",PPISWITCH:" + (player.OtherValue("PPISwitch") == "0" ? 0 : 1)
				+ ",NICK:" + player.Nickname;
		}

		/// <summary>
		/// SetGlobalRankList ("grankstart", "grankend"): OnSetGlobalRankList reads "rankcnt" (the
		/// entries sent), "ranklist" (entries joined by '|'), "myrank" and "lastmyrank".
		/// </summary>
		void GlobalRanking(WebRequest request, WebReply reply)
		{
			WithPlayer(request, reply, record =>
			{
				List<PlayerRecord> ranked = Ranked("TopScore");
				List<string> entries = Page(ranked, request.Int("grankstart"), request.Int("grankend"),
					(player, rank) => RankListEntry(record, player, "GRANK", rank, null, 0, rank));
				reply.Add("rankcnt", entries.Count);
				reply.Add("ranklist", string.Join("|", entries));
				reply.Add("myrank", RankOf(ranked, record));
				reply.Add("lastmyrank", OtherInt(record, "LastWeekRank"));
			});
		}

		/// <summary>
		/// SetPreLeagueRankList ("plrankstart", "plrankend"): "preleague_rankcnt",
		/// "preleague_ranklist" (with "PRELEAGUERANK" and "SCORE", the accumulated score) and
		/// "preleague_myrank".
		/// </summary>
		void PreLeagueRanking(WebRequest request, WebReply reply)
		{
			WithPlayer(request, reply, record =>
			{
				List<PlayerRecord> global = Ranked("TopScore");
				List<PlayerRecord> ranked = Ranked("PreLeagueAccumulateScore");
				List<string> entries = Page(ranked, request.Int("plrankstart"), request.Int("plrankend"),
					(player, rank) => RankListEntry(record, player, "PRELEAGUERANK", rank, "SCORE", OtherInt(player, "PreLeagueAccumulateScore"), RankOf(global, player)));
				reply.Add("preleague_rankcnt", entries.Count);
				reply.Add("preleague_ranklist", string.Join("|", entries));
				reply.Add("preleague_myrank", RankOf(ranked, record));
			});
		}

		/// <summary>
		/// SetRegularLeagueRankList ("rlrankstart", "rlrankend" at the season's end):
		/// "regularleague_rankcnt", "regularleague_ranklist" (with "RLRANK" and "RATING"), the
		/// player's "regularleague_mygrade", "_myrank", "_myrating", "_mystate" and "_batch" (0:
		/// no settling running).
		/// </summary>
		void RegularLeagueRanking(WebRequest request, WebReply reply)
		{
			WithPlayer(request, reply, record =>
			{
				List<PlayerRecord> global = Ranked("TopScore");
				List<PlayerRecord> ranked = Ranked("RegularLeagueRating");
				List<string> entries = Page(ranked, request.Int("rlrankstart"), request.Int("rlrankend"),
					(player, rank) => RankListEntry(record, player, "RLRANK", rank, "RATING", OtherInt(player, "RegularLeagueRating"), RankOf(global, player)));
				reply.Add("regularleague_rankcnt", entries.Count);
				reply.Add("regularleague_ranklist", string.Join("|", entries));
				reply.Add("regularleague_mygrade", OtherInt(record, "RegularLeagueGrade"));
				reply.Add("regularleague_myrank", RankOf(ranked, record));
				reply.Add("regularleague_myrating", OtherInt(record, "RegularLeagueRating"));
				reply.Add("regularleague_mystate", OtherInt(record, "RegularLeagueState"));
				reply.Add("regularleague_batch", 0);
			});
		}

		/// <summary>SetRegularLeagueRewardList: "rlrd", the lines of LeagueRewards.txt joined by '|'.</summary>
		void LeagueRewardList(WebRequest request, WebReply reply)
		{
			reply.Add("rlrd", string.Join("|", data.LeagueRewards));
		}

		/// <summary>
		/// ConfirmLastWeekScoreList: last week's ranking was seen this week ("LastWeekRankConfirm" of
		/// the player info, which the login compares with "serverweek"). The answer's "response"
		/// (the time) and "weeklyrankreward" are not kept.
		/// </summary>
		void LastWeekConfirm(WebRequest request, WebReply reply)
		{
			WithPlayer(request, reply, record =>
			{
				record.SetOther("LastWeekRankConfirm", Week());
				reply.Add("response", Now());
				reply.Add("weeklyrankreward", 0);
			});
		}

		/// <summary>
		/// RebirthVictoryCount ("rebirthtype" G or M): the lost win streak
		/// ("PVPLastConsecutiveVictory") comes back for the reward table's VicGPrice or VicMPrice
		/// of that streak. OnRebirthVictoryCount reads "response" (1 done, 0 not: no such streak
		/// or too little money), then "pinf", "lifeusetime", "lifechargelefttime" and "cvt".
		/// </summary>
		void RebirthVictory(WebRequest request, WebReply reply)
		{
			WithPlayer(request, reply, record =>
			{
				int lost = OtherInt(record, "PVPLastConsecutiveVictory");
				Dictionary<string, string> row = null;
				foreach (Dictionary<string, string> reward in data.Rewards)
				{
					if (GameData.Field(reward, "Type") == "VICTORY" && GameData.FieldInt(reward, "VicCount") == lost)
						row = reward;
				}
				bool gold = request.Get("rebirthtype") != "M";
				int price = row == null ? 0 : GameData.FieldInt(row, gold ? "VicGPrice" : "VicMPrice");
				if (row == null || GameData.FieldInt(row, "VicOnOff") != 1 || !record.Pay(gold, price))
				{
					reply.Add("response", 0);
					return;
				}
				record.SetOther("PVPConsecutiveVictory", lost);
				record.SetOther("PVPLastConsecutiveVictory", 0);
				reply.Add("response", 1);
				reply.Add("pinf", record.PlayerInfo());
				AddFuelTimes(reply, record);
				reply.Add("cvt", NextDayStart());
			});
		}

		/// <summary>
		/// RegisterVictoryMessage ("capid", "capmsg"): kept per capture id; the answer's "capmsg"
		/// (escaped) is the message kept.
		/// </summary>
		void VictoryMessageSet(WebRequest request, WebReply reply)
		{
			WithPlayer(request, reply, record =>
			{
				string message = request.Get("capmsg");
				record.SetOther("VictoryMessage" + request.Int("capid"), WebReply.Escape(message));
				reply.Add("capmsg", WebReply.Escape(message));
			});
		}

		/// <summary>RequestVictoryMessage: "capmsg", the escaped "id|message" pairs joined by ','.</summary>
		void VictoryMessageGet(WebRequest request, WebReply reply)
		{
			WithPlayer(request, reply, record =>
			{
				List<string> captures = new List<string>();
				foreach (KeyValuePair<string, string> pair in record.Other)
				{
					if (pair.Key.StartsWith("VictoryMessage", StringComparison.Ordinal))
						captures.Add(pair.Key.Substring("VictoryMessage".Length) + "|" + Uri.UnescapeDataString(pair.Value));
				}
				reply.Add("capmsg", WebReply.Escape(string.Join(",", captures)));
			});
		}
	}
}
