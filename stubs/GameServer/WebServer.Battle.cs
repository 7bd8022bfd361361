// Battles on the web server: the game start (opc 400, GameManager.GameStart through
// ServerManager.GameStart) and the game end (opc 401, GameManager.OnGameOver through
// ServerManager.GameEnd) that each battle sends, whatever its opponent (a player in a random or
// appointed battle, the NPC alternative, a league). The start takes a unit of fuel, as the client's
// matching screen does; the end counts the battle in the player's record and gives its reward:
// a win the gold and medals of the player's level (the item table's GunMan rows, GReward and
// MReward), a loss the setting BattleLoseGold, each the experience of the settings BattleWinExp or
// BattleLoseExp, with the level going up as the GunMan rows' XpRequired is reached. A win streak
// that reaches a VICTORY row of the reward table gives that row's first reward and its boss reward
// item (BossRewardItemValue of it), which the final board's popup names. A level reached puts the
// new level's reward in the mailbox, which the level-up's popups tell of. The battle's
// mission reward that the client tells ("fgd", "fep") is given whatever the battle. A league
// battle's score is WebServer.League.cs's.
// A mission stage ("MS") has its own parts, MissionGameStart and MissionGameEnd, which the missions'
// file may give; without them the common answer is all it gets.
using System;
using System.Collections.Generic;

namespace GameServer
{
	public partial class WebServer
	{
		void RegisterBattle()
		{
			On((int)Protocol.GameStart, "GameStart", GameStart);
			On((int)Protocol.GameEnd, "GameEnd", GameEnd);
		}

		/// <summary>The mission stage's part of the game start answer ("npclv", "npcs").</summary>
		partial void MissionGameStart(WebRequest request, WebReply reply, PlayerRecord record);

		/// <summary>The mission stage's part of the game end: its record and reward keys.</summary>
		partial void MissionGameEnd(WebRequest request, WebReply reply, PlayerRecord record);

		/// <summary>Battle types that count as battles of the player's record (not a mission stage or the tutorial).</summary>
		static bool IsRecordedBattle(string gameType)
		{
			return gameType != "MS" && gameType != "TU";
		}

		/// <summary>
		/// GameStart ("gst" the battle type, "gse" the equipped items, "tid" the opponent,
		/// "stage_idx"): OnGameStart shows the matching screen's opponent and reads "servertime" and
		/// "serverweek" (a mission stage also "npclv" and "npcs").
		/// </summary>
		void GameStart(WebRequest request, WebReply reply)
		{
			WithPlayer(request, reply, record =>
			{
				string gameType = request.Get("gst");
				if (gameType == "MS")
				{
					MissionGameStart(request, reply, record);
				}
				else if (IsRecordedBattle(gameType) && record.Fuel > 0)
				{
					UseFuel(record, 1);
				}
				reply.Add("servertime", Now());
				reply.Add("serverweek", Week());
			});
		}

		/// <summary>
		/// GameEnd ("fst" the battle type, "fvd" 1 for a win, "fti"/"ftn" the opponent, "fbi" the
		/// NPC, and the battle's statistics): OnGameEnd reads "pinf", the fuel times, "cvt",
		/// "servertime", "serverweek", "victorytype" (VIC for a win), "cvc" (the win streak), the
		/// streak's reward "cvcrewardtype"/"cvcrewardamount" (0: none), "rbattle_point", the legion
		/// scores, the level-up reward, "fspt" (friendship points) and "pcardgetdata"; the event
		/// rewards ("evt_*") are off.
		/// </summary>
		void GameEnd(WebRequest request, WebReply reply)
		{
			WithPlayer(request, reply, record =>
			{
				string gameType = request.Get("fst");
				bool win = request.Get("fvd") == "1";
				string streakRewardType = "0";
				int streakRewardAmount = 0;
				int levelBefore = record.Level;

				LeagueGameEnd(request, reply, record, gameType);
				if (gameType == "MS")
				{
					MissionGameEnd(request, reply, record);
				}
				else if (IsRecordedBattle(gameType))
				{
					record.SetOther("TotalPlayCount", OtherInt(record, "TotalPlayCount") + 1);
					int streak = OtherInt(record, "PVPConsecutiveVictory");
					if (win)
					{
						streak++;
						record.SetOther("TotalVictoryCount", OtherInt(record, "TotalVictoryCount") + 1);
						record.SetOther("PVPConsecutiveVictory", streak);
						if (streak > OtherInt(record, "PVPTopConsecutiveVictory"))
							record.SetOther("PVPTopConsecutiveVictory", streak);

						Dictionary<string, string> level = GunmanOf(record.Level);
						record.Gold += GameData.FieldInt(level, "GReward");
						record.Medal += GameData.FieldInt(level, "MReward");
						GainExp(record, data.SettingInt("BattleWinExp"));

						Dictionary<string, string> streakRow = StreakReward(streak);
						if (streakRow != null)
						{
							streakRewardType = GameData.Field(streakRow, "VicRewardItem1");
							streakRewardAmount = GameData.FieldInt(streakRow, "VicRewardAmount1");
							GiveReward(record, streakRewardType, streakRewardAmount);
							GiveReward(record, GameData.Field(streakRow, "BossRewardItem"), GameData.FieldInt(streakRow, "BossRewardItemValue"));
						}
					}
					else
					{
						record.SetOther("TotalDefeatCount", OtherInt(record, "TotalDefeatCount") + 1);
						if (streak > 0)
							record.SetOther("PVPLastConsecutiveVictory", streak);
						record.SetOther("PVPConsecutiveVictory", 0);
						record.Gold += data.SettingInt("BattleLoseGold");
						GainExp(record, data.SettingInt("BattleLoseExp"));
					}
				}

				// The items the battle used ("fui", their indexes joined by commas) are used up.
				foreach (string used in request.Get("fui").Split(','))
				{
					int index, amount;
					InvenItem entry;
					if (int.TryParse(used, out index) && record.Inven.TryGetValue(index, out entry) && entry.Values.TryGetValue("Item", out amount) && amount > 0)
						entry.Values["Item"] = amount - 1;
				}

				// The battle's mission reward, as the client tells it ("fgd" gold, "fep" experience).
				record.Gold += request.Int("fgd");
				GainExp(record, request.Int("fep"));

				// A level reached: the new level's reward, as the level-up popup shows it (its GunMan row's
				// GReward in gold, else its MReward in medals), waits in the mailbox.
				string levelRewardType = string.Empty;
				int levelRewardAmount = 0;
				if (record.Level > levelBefore)
				{
					Dictionary<string, string> reached = GunmanOf(record.Level);
					levelRewardType = GameData.FieldInt(reached, "GReward") != 0 ? "G" : "M";
					levelRewardAmount = GameData.FieldInt(reached, levelRewardType + "Reward");
					AddMail(record, "GM", levelRewardType == "G" ? "Gold" : "Medal", levelRewardAmount);
				}

				reply.Add("pinf", record.PlayerInfo());
				AddFuelTimes(reply, record);
				reply.Add("cvt", NextDayStart());
				reply.Add("servertime", Now());
				reply.Add("serverweek", Week());
				reply.Add("victorytype", win ? "VIC" : "LOSE");
				reply.Add("cvc", OtherInt(record, "PVPConsecutiveVictory"));
				if (gameType != "MS")
				{
					reply.Add("cvcrewardtype", streakRewardType.Length > 0 ? streakRewardType : "0");
					reply.Add("cvcrewardamount", streakRewardAmount);
				}
				reply.Add("evt_ptreward", 0);
				reply.Add("evt_pcreward", 0);
				reply.Add("evt_vcreward", 0);
				reply.Add("evt_cvcreward", 0);
				reply.Add("rbattle_point", 0);
				reply.Add("rbattle_legionscore1", 0);
				reply.Add("rbattle_legionscore2", 0);
				reply.Add("lvuppostboxreward", levelRewardType.Length > 0 ? 1 : 0);
				reply.Add("lvupRewardType", levelRewardType);
				reply.Add("lvupRewardAmount", levelRewardType.Length > 0 ? levelRewardAmount.ToString() : string.Empty);
				reply.Add("fspt", 0);
				reply.Add("pcardgetdata", string.Empty);
			});
		}

		/// <summary>The item table's GunMan row of a level, or null.</summary>
		Dictionary<string, string> GunmanOf(int level)
		{
			foreach (Dictionary<string, string> item in data.Items.Values)
			{
				if (GameData.Field(item, "Type") == "GunMan" && GameData.FieldInt(item, "Level") == level)
					return item;
			}
			return null;
		}

		/// <summary>
		/// Adds experience; while it reaches the level's XpRequired and the next level has a row,
		/// the level goes up and the rest carries over.
		/// </summary>
		void GainExp(PlayerRecord record, int exp)
		{
			record.Exp += exp;
			while (true)
			{
				int required = GameData.FieldInt(GunmanOf(record.Level), "XpRequired");
				if (required <= 0 || record.Exp < required || GunmanOf(record.Level + 1) == null)
					break;
				record.Exp -= required;
				record.Level++;
			}
		}

		/// <summary>The reward table's VICTORY row, switched on, for a win streak; or null.</summary>
		Dictionary<string, string> StreakReward(int streak)
		{
			foreach (Dictionary<string, string> row in data.Rewards)
			{
				if (GameData.Field(row, "Type") == "VICTORY" && GameData.FieldInt(row, "VicCount") == streak
					&& GameData.FieldInt(row, "VicOnOff") == 1)
					return row;
			}
			return null;
		}

		/// <summary>A reward of the reward table: G gold, M medals, L fuel, or an item index.</summary>
		static void GiveReward(PlayerRecord record, string type, int amount)
		{
			int index;
			switch (type)
			{
				case "G": record.Gold += amount; break;
				case "M": record.Medal += amount; break;
				case "L": record.Fuel += amount; break;
				default:
					if (int.TryParse(type, out index) && index > 0)
					{
						InvenItem item = record.InvenOf(index);
						int had;
						item.Values.TryGetValue("Item", out had);
						item.Values["Item"] = had + amount;
					}
					break;
			}
		}
	}
}
