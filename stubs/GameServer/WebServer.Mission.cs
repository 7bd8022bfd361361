// The mission stages: the maps and stages open to the player, the stage-entry check, the fighters
// chosen for a stage, the fuel a stage takes, the hidden stage's waiting time bought off with
// medals, and a stage's part of the battle's start and end (WebServer.Battle.cs answers those
// requests): the stage's NPCs, and its result, which adds its reward.
// A stage's progress is kept in the player's record: "StagePlayCount<index>" (the stage's clears)
// and "StageOpenTime<index>" (when a hidden stage may be entered again).
using System;
using System.Collections.Generic;

namespace GameServer
{
	public partial class WebServer
	{
		/// <summary>The stage type of a hidden stage (MissionStageUI.EntryHiddenStage).</summary>
		const int HiddenStageType = 4;

		/// <summary>The waiting time that shows a hidden stage as not yet reached (MissionStageListItem).</summary>
		const long HiddenStageClosed = 999999;

		void RegisterMission()
		{
			On((int)PACKET_RCV_OP_CODE.RCV_OPCODE_QUEST_STG_MAP_PROGRESS, "MissionStageMapProgress", StageMapProgress);
			On((int)PACKET_RCV_OP_CODE.RCV_OPCODE_QUEST_PROGRESS_INFO, "MissionStageProgress", StageProgress);
			On((int)REQUEST.EVENTSCOMMON_ENTERSTAGE, "IsPlayable", EnterStage);
			On((int)PACKET_RCV_OP_CODE.RCV_OPCODE_QUEST_SET_MY_PLANE, "MissionStageEquipFighter", StageFighters);
			On((int)PACKET_RCV_OP_CODE.RCV_OPCODE_QUEST_CALC_LIFE, "MissionStageCalcLife", StageFuel);
			On((int)PACKET_RCV_OP_CODE.RCV_OPCODE_QUEST_SKIPPAY, "ResetStageWaitingTimeByMedal", StageWaitByMedal);
		}

		/// <summary>The stage table's record of a stage index, or null.</summary>
		Dictionary<string, string> Stage(int index)
		{
			foreach (Dictionary<string, string> stage in data.Stages)
			{
				if (GameData.FieldInt(stage, "Index") == index)
					return stage;
			}
			return null;
		}

		static int PlayCount(PlayerRecord record, int index)
		{
			return OtherInt(record, "StagePlayCount" + index);
		}

		/// <summary>Whether a stage was cleared as often as its "CntLimit" asks (the client's own unlock rule).</summary>
		bool StageDone(PlayerRecord record, Dictionary<string, string> stage)
		{
			return PlayCount(record, GameData.FieldInt(stage, "Index")) >= GameData.FieldInt(stage, "CntLimit");
		}

		/// <summary>
		/// The seconds before a hidden stage may be entered: 999999 while the stage named by its
		/// "EntryCondition1" is not done, else what is left of its waiting time.
		/// </summary>
		long HiddenStageWait(PlayerRecord record, Dictionary<string, string> stage)
		{
			Dictionary<string, string> before = Stage(GameData.FieldInt(stage, "EntryCondition1"));
			if (before != null && !StageDone(record, before))
				return HiddenStageClosed;
			long open;
			long.TryParse(record.OtherValue("StageOpenTime" + GameData.FieldInt(stage, "Index")), out open);
			return Math.Max(0, open - Now());
		}

		/// <summary>
		/// MissionStageMapProgress: "mappro", "map group:1" for an open map and ":0" for a closed
		/// one, joined by ','. The first map is open; another opens when every stage of the map
		/// before it is done.
		/// </summary>
		void StageMapProgress(WebRequest request, WebReply reply)
		{
			WithPlayer(request, reply, record =>
			{
				List<int> groups = new List<int>();
				Dictionary<int, bool> done = new Dictionary<int, bool>();
				foreach (Dictionary<string, string> stage in data.Stages)
				{
					int group = GameData.FieldInt(stage, "MapGroup");
					if (!groups.Contains(group))
					{
						groups.Add(group);
						done[group] = true;
					}
					if (GameData.FieldInt(stage, "StageType") != HiddenStageType && !StageDone(record, stage))
						done[group] = false;
				}
				List<string> maps = new List<string>();
				for (int i = 0; i < groups.Count; i++)
				{
					bool open = i == 0 || done[groups[i - 1]];
					maps.Add(groups[i] + ":" + (open ? 1 : 0));
				}
				reply.Add("mappro", string.Join(",", maps));
			});
		}

		/// <summary>
		/// MissionStageProgress ("area_idx", the map group): "stgachivinfo", "stage index:clears" for
		/// the map's stages joined by ','; "hidstginfo", "stage index:seconds to wait" of the map's
		/// hidden stage ("0:0" when it has none, as the client reads nothing without it).
		/// </summary>
		void StageProgress(WebRequest request, WebReply reply)
		{
			WithPlayer(request, reply, record =>
			{
				int group = request.Int("area_idx");
				List<string> stages = new List<string>();
				string hidden = "0:0";
				foreach (Dictionary<string, string> stage in data.Stages)
				{
					if (GameData.FieldInt(stage, "MapGroup") != group)
						continue;
					int index = GameData.FieldInt(stage, "Index");
					if (GameData.FieldInt(stage, "StageType") == HiddenStageType)
						hidden = index + ":" + HiddenStageWait(record, stage);
					else
						stages.Add(index + ":" + PlayCount(record, index));
				}
				reply.Add("stgachivinfo", string.Join(",", stages));
				reply.Add("hidstginfo", hidden);
			});
		}

		/// <summary>
		/// IsPlayable, the check before a battle ("is_stage" 1 and "stage_idx" for a mission stage):
		/// "isplayable" 1 when the fuel covers the stage's "EntryOil" (any fuel for the other
		/// battles) and the stage is not waiting; with it the fuel, the legion and the league
		/// state that OnPlayable copies into the player info (the player's ranks, and whether each
		/// league may be played: LeaguePlayable).
		/// </summary>
		void EnterStage(WebRequest request, WebReply reply)
		{
			WithPlayer(request, reply, record =>
			{
				bool playable;
				int index = request.Int("stage_idx");
				if (index > 0)
				{
					Dictionary<string, string> stage = Stage(index);
					playable = stage != null && record.Fuel >= GameData.FieldInt(stage, "EntryOil");
					if (playable && GameData.FieldInt(stage, "StageType") == HiddenStageType)
						playable = HiddenStageWait(record, stage) == 0;
				}
				else
				{
					playable = record.Fuel > 0;
				}
				reply.Add("isplayable", playable ? 1 : 0);
				reply.Add("life", record.Fuel);
				AddFuelTimes(reply, record);
				reply.Add("rbattle_joinlegion", 0);
				reply.Add("rbattle_legionscore1", 0);
				reply.Add("rbattle_legionscore2", 0);
				reply.Add("preleague_myrank", RankOf(Ranked("PreLeagueAccumulateScore"), record));
				reply.Add("preleague_myscore", OtherInt(record, "PreLeagueAccumulateScore"));
				reply.Add("regularleague_id", LeagueValue("REGULAR", "UniqueId"));
				reply.Add("regularleague_myrating", OtherInt(record, "RegularLeagueRating"));
				reply.Add("regularleague_myrank", RankOf(Ranked("RegularLeagueRating"), record));
				reply.Add("regularleague_grade", OtherInt(record, "RegularLeagueGrade"));
				reply.Add("preleague_isplayable", LeaguePlayable(record, "PRE", "lvlimit_preleague"));
				reply.Add("regularleague_isplayable", LeaguePlayable(record, "REGULAR", "lvlimit_regularleague"));
			});
		}

		/// <summary>A field of the league of this type in Leagues.txt ("Name:Value" fields joined by ','), or 0.</summary>
		int LeagueValue(string type, string name)
		{
			foreach (string line in data.Leagues)
			{
				Dictionary<string, string> fields = GameData.Fields(line, ',');
				if (GameData.Field(fields, "LeagueType") == type)
					return GameData.FieldInt(fields, name);
			}
			return 0;
		}

		/// <summary>
		/// MissionStageEquipFighter: the stage's three fighters and their skins ("eqmf", "eqms",
		/// "eqsf1", "eqss1", "eqsf2", "eqss2") become the player's; the answer names them as
		/// OnMissionStageEquipFighter reads them.
		/// </summary>
		void StageFighters(WebRequest request, WebReply reply)
		{
			WithPlayer(request, reply, record =>
			{
				record.Equip["MainAircraft"] = request.Int("eqmf");
				record.Equip["MainSkin"] = request.Int("eqms");
				record.Equip["SubAircraft1st"] = request.Int("eqsf1");
				record.Equip["SubSkin1st"] = request.Int("eqss1");
				record.Equip["SubAircraft2nd"] = request.Int("eqsf2");
				record.Equip["SubSkin2nd"] = request.Int("eqss2");
				reply.Add("EquipMainFighter", record.EquipOf("MainAircraft"));
				reply.Add("EquipMainSkin", record.EquipOf("MainSkin"));
				reply.Add("EquipSubFighter_1st", record.EquipOf("SubAircraft1st"));
				reply.Add("EquipSubSkin_1st", record.EquipOf("SubSkin1st"));
				reply.Add("EquipSubFighter_2nd", record.EquipOf("SubAircraft2nd"));
				reply.Add("EquipSubSkin_2nd", record.EquipOf("SubSkin2nd"));
			});
		}

		/// <summary>
		/// MissionStageCalcLife ("stage_idx"), when the stage's battle starts: takes the stage's
		/// "EntryOil" from the fuel and answers "life", "lifeusetime" and "lifechargelefttime". A
		/// hidden stage starts its waiting time ("EntryWating" seconds). Without the fuel the answer
		/// is an error and nothing is taken.
		/// </summary>
		void StageFuel(WebRequest request, WebReply reply)
		{
			WithPlayer(request, reply, record =>
			{
				int index = request.Int("stage_idx");
				Dictionary<string, string> stage = Stage(index);
				if (stage == null)
				{
					reply.Error(404, "no stage " + index);
					return;
				}
				int fuel = GameData.FieldInt(stage, "EntryOil");
				if (record.Fuel < fuel)
				{
					reply.Error(402, "not enough fuel for stage " + index);
					return;
				}
				UseFuel(record, fuel);
				long now = Now();
				if (GameData.FieldInt(stage, "StageType") == HiddenStageType)
					record.SetOther("StageOpenTime" + index, (now + GameData.FieldInt(stage, "EntryWating")).ToString());
				reply.Add("life", record.Fuel);
				AddFuelTimes(reply, record);
			});
		}

		/// <summary>
		/// ResetStageWaitingTimeByMedal ("stage_idx"): a hidden stage's waiting
		/// time ends for one medal per "MedalReduceTime" seconds left (as OpenPurchaseAskPopup
		/// counts them). "is_reset" 1 and "medal_left" when the medals cover it, else "is_reset" 0.
		/// </summary>
		void StageWaitByMedal(WebRequest request, WebReply reply)
		{
			WithPlayer(request, reply, record =>
			{
				int index = request.Int("stage_idx");
				Dictionary<string, string> stage = Stage(index);
				long wait = stage == null ? HiddenStageClosed : HiddenStageWait(record, stage);
				int perMedal = Math.Max(1, GameData.FieldInt(stage, "MedalReduceTime"));
				int medals = (int)((wait + perMedal - 1) / perMedal);
				if (wait == HiddenStageClosed || record.Medal < medals)
				{
					reply.Add("is_reset", 0);
					return;
				}
				record.Medal -= medals;
				record.SetOther("StageOpenTime" + index, Now().ToString());
				reply.Add("is_reset", 1);
				reply.Add("medal_left", record.Medal);
			});
		}

		/// <summary>
		/// The game start of a mission stage ("stage_idx"): its NPCs' level ("npclv") and the NPCs
		/// ("npcs", joined by ',') from the stage table, which OnGameStart reads.
		/// </summary>
		partial void MissionGameStart(WebRequest request, WebReply reply, PlayerRecord record)
		{
			Dictionary<string, string> stage = Stage(request.Int("stage_idx"));
			if (stage == null)
			{
				reply.Error(404, "no stage " + request.Get("stage_idx"));
				return;
			}
			List<string> npcs = new List<string>();
			for (int i = 1; i <= 6; i++)
			{
				int npc = GameData.FieldInt(stage, "NpcIndex" + i);
				if (npc > 0)
					npcs.Add(npc.ToString());
			}
			reply.Add("npclv", GameData.FieldInt(stage, "NpcLv"));
			reply.Add("npcs", string.Join(",", npcs));
		}

		/// <summary>
		/// The game end of a mission stage ("stage_idx", "fvd" 1 for a win). A win adds the stage's
		/// first reward ("FReward1", "FRValue1") on its first clear, else its repeat reward
		/// ("RReward1", "RRValue1"), and counts its clears up to "CntLimit". The answer: "reward_item" and "reward_count" ("0" when nothing was
		/// given), "reward_is_message", "reward_popup_idx" and "play_count" (the clears, which
		/// RewardUI reads as 1 for the first).
		/// </summary>
		partial void MissionGameEnd(WebRequest request, WebReply reply, PlayerRecord record)
		{
			bool won = request.Get("fvd") == "1";
			int index = request.Int("stage_idx");
			Dictionary<string, string> stage = Stage(index);
			int plays = PlayCount(record, index);
			string item = "0";
			int amount = 0;
			if (won && stage != null)
			{
				string prefix = plays == 0 ? "F" : "R";
				item = GameData.Field(stage, prefix + "Reward1");
				amount = GameData.FieldInt(stage, prefix + "RValue1");
				if (item.Length == 0)
					item = "0";
				else
					GiveStageReward(record, item, amount);
				if (plays < GameData.FieldInt(stage, "CntLimit"))
					plays++;
				record.SetOther("StagePlayCount" + index, plays);
			}
			reply.Add("reward_item", item);
			reply.Add("reward_count", amount);
			reply.Add("reward_is_message", 0);
			reply.Add("reward_popup_idx", 0);
			reply.Add("play_count", plays);
		}

		/// <summary>
		/// Adds a stage reward by the stage table's reward kinds (MissionStageListItem's icons):
		/// "G"/"Gold" gold, "M"/"Medal" medals, "X" experience, "O" fuel, "S" score (the top
		/// score), or an item index.
		/// </summary>
		void GiveStageReward(PlayerRecord record, string item, int amount)
		{
			switch (item)
			{
				case "Gold": GiveReward(record, "G", amount); return;
				case "Medal": GiveReward(record, "M", amount); return;
				case "O": record.Fuel += amount; return;
				case "X": GainExp(record, amount); return;
				case "S": record.SetOther("TopScore", OtherInt(record, "TopScore") + amount); return;
			}
			GiveReward(record, item, amount);
		}
	}
}
