/*
 * Sends player-account requests to the web server and copies the replies into the shared
 * PlayerInfo state. Each request is built the same way: a fresh string list is reset with
 * ClearRequest, then filled through AddRequest with an opcode, the session fields uid, spc and
 * cat, and any call-specific fields, and ConvertPostRequestString turns it into the POST body. The
 * nickname and last-week-score calls block on HttpRequest and check the reply themselves with
 * ConvertResultString and DefaultErrorProcess. The other senders pass their opcode to
 * HttpRequestAsync and return at once. The setters take reply arrays that are already split and
 * overwrite PlayerInfo fields, the Inven dictionary and the equipped slots in place.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;
using System.Timers;
using System;
using System.Net.Sockets;

public partial class ServerManager : MonoBehaviour {

	/// <summary>
	/// Returns either the nickname the server accepted or one of the sentinel strings "ERROR",
	/// "SPCHAR", "SLANG" or "DUPLICATE", so callers must compare against those sentinels before
	/// treating the result as a name.
	/// </summary>
	public string SetPlayerNickName(string NickName)
	{
		string wNickname = null;
        // Every '?' and '&' is removed before the name is sent, so "Ace?&Pilot" goes out as
        // "AcePilot"; a null NickName would throw here, before any request is made.
        wNickname = NickName.Replace("?", string.Empty);
        wNickname = wNickname.Replace("&", string.Empty);
		
	    List<string> list = new List<string>();
		string strResult = null;
		
		ClearRequest(list);
		AddRequest("opc", 314, list);
		AddRequest("uid", DeviceUniqueId, list);
		AddRequest("spc", PlayerInfo.SPCode, list);
		AddRequest("cat", PlayerInfo.AccessToken, list);
		// The cleaned name is sent, not the caller's original string, so the reply's nick can
		// differ from the argument.
		AddRequest("nick", wNickname, list);

		// This call is synchronous: the method does not return until the web server answers or the
		// request fails.
		strResult = HttpRequest(NetworkManager.Instance.WebServerURL, ConvertPostRequestString(list));
		// A null or empty reply, or one containing ".php", counts as a failed request. The null
		// test comes first, so Contains is never called on null.
		if( strResult == null || strResult.Contains( ".php" ) || strResult == string.Empty )
		{
            phperror = true;
            // Records the opcode and the raw reply in the shared error fields; an empty reply
            // gives "opc:314|strResult:".
            strphperrorResult = "opc:" + 314 + "|strResult:" + strResult;
            GameManager.Instance.DisplayLog("ChoosePilot Error =" + strResult);
			return "ERROR";
		}
		else
		{
			string[] ResultMessage = null;
			// Splits the raw reply into key/value entries so the GetResult helpers can look fields
			// up by name.
			ConvertResultString(strResult, ref ResultMessage);
			// When DefaultErrorProcess rejects the reply, the method returns "ERROR" without
			// touching PlayerInfo.
			if (!DefaultErrorProcess(ref ResultMessage, 314))
			{
				GameManager.Instance.DisplayLog("SetPlayerNickName Error");
				return "ERROR";
			}
			
			string ResultNickname = GetResultString("nick", ref ResultMessage);
			int ResultSlang = GetResultInt("slang", ref ResultMessage);
			int ResultSpchar = GetResultInt("spchar", ref ResultMessage);
			int ResultDuplication = GetResultInt("duplicate", ref ResultMessage);

			// PlayerInfo.Nickname is overwritten with the server's nick before any flag is
			// checked, so it changes even when a sentinel is returned below.
			PlayerInfo.Nickname = ResultNickname;

			// The flags are checked in a fixed order, and the first one set to 1 wins. With
			// slang=1 and duplicate=1 the result is "SLANG"; with all three at 0 the nickname
			// itself is returned.
			if (ResultSpchar == 1)
				return "SPCHAR";
			if (ResultSlang == 1)
				return "SLANG";
			if (ResultDuplication == 1)			
				return "DUPLICATE";
		
			return ResultNickname;
		}
	}


    /// <summary>
    /// Queues an opcode 303 request for the item index nItemIndex, with a fixed item type "M",
    /// amount 1 and pay type 1; nothing in this method reads the reply.
    /// </summary>
    public void ChoosePilot(int nItemIndex)
    {
		string itemtype; 
		
        string itemindex = nItemIndex.ToString();
        string amount = 1.ToString();

		itemtype = "M";
		
		string paytype = 1.ToString();

        List<string> list = new List<string>();

        ClearRequest(list);
		AddRequest("opc", 303, list);
		AddRequest("uid", DeviceUniqueId, list);
		AddRequest("spc", PlayerInfo.SPCode, list);
		AddRequest("cat", PlayerInfo.AccessToken, list);
		AddRequest("bim", itemtype, list);
        AddRequest("bii", itemindex, list);
        AddRequest("bia", amount, list);
        AddRequest("bip", paytype, list);

		// nItemIndex is sent both as the "bii" field and as the last argument to HttpRequestAsync,
		// so keep the two in step if either changes.
		HttpRequestAsync(303, NetworkManager.Instance.WebServerURL, ConvertPostRequestString(list), true, false, 4, nItemIndex);
        
	}
	
	
	/// <summary>
	/// Reads each PlayerInfo field from arPlayerInfo by key, with ":" as the key separator, and
	/// assigns the fields one after another in this order; the ulong casts apply the C# unchecked
	/// int conversion, so a negative value such as -1 becomes 18446744073709551615.
	/// </summary>
	void SetPlayerInfo(ref string[] arPlayerInfo)
	{
		int prevWeeklyDefeatCount = PlayerInfo.WeeklyDefeatCount;
	
		PlayerInfo.NationCode = (GetResultString("NationCode", ref arPlayerInfo, ":"));
		PlayerInfo.RegDateTime = (ulong)(GetResultInt("RegDateTime", ref arPlayerInfo, ":"));
		PlayerInfo.LoginDateTime = (ulong)(GetResultInt("LoginDateTime", ref arPlayerInfo, ":"));
		PlayerInfo.LastLoginDateTime = (ulong)(GetResultInt("LastLoginDateTime", ref arPlayerInfo, ":"));
		PlayerInfo.Nickname = (GetResultString("Nickname", ref arPlayerInfo, ":"));
		PlayerInfo.Life = (GetResultInt("Life", ref arPlayerInfo, ":"));
		PlayerInfo.LifeUseDateTime = (ulong)(GetResultInt("LifeUseDateTime", ref arPlayerInfo, ":"));
		PlayerInfo.MsgRecvSwitch = (GetResultInt("MsgRecvSwitch", ref arPlayerInfo, ":"));
		PlayerInfo.GiftRecvSwitch = (GetResultInt("GiftRecvSwitch", ref arPlayerInfo, ":"));
		PlayerInfo.LastWeekRankConfirm = (ulong)(GetResultInt("LastWeekRankConfirm", ref arPlayerInfo, ":"));
		PlayerInfo.TopScore = (GetResultInt("TopScore", ref arPlayerInfo, ":"));
		PlayerInfo.TopScoreDateTime = (ulong)(GetResultInt("TopScoreDateTime", ref arPlayerInfo, ":"));
		PlayerInfo.WeeklyAccumulateScore = GetResultInt("WeeklyAccumulateScore", ref arPlayerInfo, ":");
		PlayerInfo.WeeklyAccumulateScoreDateTime = (ulong)GetResultInt("WeeklyAccumulateScoreDateTime", ref arPlayerInfo, ":");
		PlayerInfo.WeeklyTopScore = (GetResultInt("WeeklyTopScore", ref arPlayerInfo, ":"));
		PlayerInfo.WeeklyTopScoreDateTime = (ulong)(GetResultInt("WeeklyTopScoreDateTime", ref arPlayerInfo, ":"));
		PlayerInfo.RecentScore = (GetResultInt("RecentScore", ref arPlayerInfo, ":"));
		PlayerInfo.RecentScoreDateTime = (ulong)(GetResultInt("RecentScoreDateTime", ref arPlayerInfo, ":"));
		PlayerInfo.TotalPlayCount = (GetResultInt("TotalPlayCount", ref arPlayerInfo, ":"));
		PlayerInfo.TotalVictoryCount = (GetResultInt("TotalVictoryCount", ref arPlayerInfo, ":"));
		PlayerInfo.TotalDefeatCount = (GetResultInt("TotalDefeatCount", ref arPlayerInfo, ":"));
		PlayerInfo.TutorialFlag = (ulong)(GetResultInt("TutorialFlag", ref arPlayerInfo, ":"));
		PlayerInfo.WeeklyPlayCount = (GetResultInt("WeeklyPlayCount", ref arPlayerInfo, ":"));
		PlayerInfo.WeeklyPlayCountDateTime = (ulong)(GetResultInt("WeeklyPlayCountDateTime", ref arPlayerInfo, ":"));
		PlayerInfo.WeeklyVictoryCount = (GetResultInt("WeeklyVictoryCount", ref arPlayerInfo, ":"));
		PlayerInfo.WeeklyVictoryCountDateTime = (ulong)(GetResultInt("WeeklyVictoryCountDateTime", ref arPlayerInfo, ":"));
		PlayerInfo.WeeklyDefeatCount = (GetResultInt("WeeklyDefeatCount", ref arPlayerInfo, ":"));
		PlayerInfo.WeeklyDefeatCountDateTime = (ulong)GetResultInt("WeeklyDefeatCountDateTime", ref arPlayerInfo, ":");
		PlayerInfo.TotalPlayTime = (GetResultInt("TotalPlayTime", ref arPlayerInfo, ":"));
		PlayerInfo.TotalPlayTimeDateTime = (ulong)(GetResultInt("TotalPlayTimeDateTime", ref arPlayerInfo, ":"));
		PlayerInfo.WeeklyPlayTime = (GetResultInt("WeeklyPlayTime", ref arPlayerInfo, ":"));
		PlayerInfo.WeeklyPlayTimeDateTime = (ulong)(GetResultInt("WeeklyPlayTimeDateTime", ref arPlayerInfo, ":"));
		PlayerInfo.Medal = (GetResultInt("Medal", ref arPlayerInfo, ":"));
		// The server key "Gold" fills PlayerInfo.Money; the names differ on each side.
		PlayerInfo.Money = (GetResultInt("Gold", ref arPlayerInfo, ":"));
		PlayerInfo.Level = (GetResultInt("Level", ref arPlayerInfo, ":"));
		PlayerInfo.Exp = (GetResultInt("Exp", ref arPlayerInfo, ":"));
		
		PlayerInfo.HP = (GetResultInt("HP", ref arPlayerInfo, ":"));
		
		PlayerInfo.Friendship = (GetResultInt("Friendship", ref arPlayerInfo, ":"));
		
		PlayerInfo.EquipPilot = (GetResultInt("EquipPilot", ref arPlayerInfo, ":"));	
		PlayerInfo.EquipAircraft = (GetResultInt("EquipAircraft", ref arPlayerInfo, ":"));
		PlayerInfo.EquipTurret = (GetResultInt("EquipTurret", ref arPlayerInfo, ":"));
		PlayerInfo.EquipSkin = (GetResultInt("EquipSkin", ref arPlayerInfo, ":"));
		PlayerInfo.EquipPCard = (GetResultInt("EquipPCard", ref arPlayerInfo, ":"));
		PlayerInfo.PCardDayReward = (ulong)GetResultInt("PCardDayReward", ref arPlayerInfo, ":");
		
		// Index 0 of arEquipAircraft and arEquipSkin holds the main slot, and indexes 1 and 2 hold
		// the two sub slots, so both arrays need at least three elements.
		PlayerInfo.arEquipAircraft[0] = (GetResultInt("EquipMainAircraft", ref arPlayerInfo, ":"));
		PlayerInfo.arEquipSkin[0] = (GetResultInt("EquipMainSkin", ref arPlayerInfo, ":"));
		PlayerInfo.arEquipAircraft[1] = (GetResultInt("EquipSubAircraft1st", ref arPlayerInfo, ":"));
		PlayerInfo.arEquipSkin[1] = (GetResultInt("EquipSubSkin1st", ref arPlayerInfo, ":"));
		PlayerInfo.arEquipAircraft[2] = (GetResultInt("EquipSubAircraft2nd", ref arPlayerInfo, ":"));
		PlayerInfo.arEquipSkin[2] = (GetResultInt("EquipSubSkin2nd", ref arPlayerInfo, ":"));
		
		PlayerInfo.EquipItem1 = (GetResultInt("EquipItem1", ref arPlayerInfo, ":"));
		PlayerInfo.EquipItem2 = (GetResultInt("EquipItem2", ref arPlayerInfo, ":"));
		PlayerInfo.EquipItem3 = (GetResultInt("EquipItem3", ref arPlayerInfo, ":"));
		
		PlayerInfo.EquipItem4 = (GetResultInt("EquipItem4", ref arPlayerInfo, ":"));
		// EquipItem4 is raised to at least 5000000; for example, 0 becomes 5000000 and 5000123 is
		// kept. SetEquip applies the same floor to the Item4 slot.
		if(PlayerInfo.EquipItem4 < 5000000)
			PlayerInfo.EquipItem4 =  5000000;
		
		PlayerInfo.EquipItem5 = (GetResultInt("EquipItem5", ref arPlayerInfo, ":"));
		PlayerInfo.EquipItem6 = (GetResultInt("EquipItem6", ref arPlayerInfo, ":"));

		
		
		PlayerInfo.PVP_TopConsecutiveVictory = (GetResultInt("PVPTopConsecutiveVictory", ref arPlayerInfo, ":"));
		PlayerInfo.PVP_TopConsecutiveVictoryDateTime = (ulong)(GetResultInt("PVPTopConsecutiveVictoryDateTime", ref arPlayerInfo, ":"));
		PlayerInfo.PVP_ConsecutiveVictory = (GetResultInt("PVPConsecutiveVictory", ref arPlayerInfo, ":"));
		PlayerInfo.PVP_LastConsecutiveVictory = (GetResultInt("PVPLastConsecutiveVictory", ref arPlayerInfo, ":"));
		PlayerInfo.PVP_LastConsecutiveVictoryDateTime = (ulong)(GetResultInt("PVPLastConsecutiveVictoryDateTime", ref arPlayerInfo, ":"));
		PlayerInfo.Attendance = (GetResultInt("Attendance", ref arPlayerInfo, ":"));
		PlayerInfo.TosRead = (GetResultInt("TosRead", ref arPlayerInfo, ":"));
		PlayerInfo.InvitedCount = (GetResultInt("InvitedCount", ref arPlayerInfo, ":"));
		PlayerInfo.TodayInvitedCount = (GetResultInt("TodayInvitedCount", ref arPlayerInfo, ":"));
		
		// This later read uses the lowercase key "lifeusetime" with the helper's default
		// separator, and it replaces the LifeUseDateTime value assigned from "LifeUseDateTime"
		// above.
		PlayerInfo.LifeUseDateTime = (ulong)GetResultInt("lifeusetime", ref arPlayerInfo);
		
		PlayerInfo.SkipNoticeAlarm = (ulong)(GetResultInt("SkipNoticeAlarm", ref arPlayerInfo, ":"));
		PlayerInfo.SkipEventAlarm = (ulong)(GetResultInt("SkipEventAlarm", ref arPlayerInfo, ":"));
		
		PlayerInfo.RBattleSeasonKey = GetResultInt("RBattleSeasonKey", ref arPlayerInfo, ":");
		PlayerInfo.RBattleSeasonPoint = GetResultInt("RBattleSeasonPoint", ref arPlayerInfo, ":");
		PlayerInfo.RBattleWarKey = GetResultInt("RBattleWarKey", ref arPlayerInfo, ":");
		PlayerInfo.RBattleWarPoint = GetResultInt("RBattleWarPoint", ref arPlayerInfo, ":");
		PlayerInfo.RBattleLegion = GetResultInt("RBattleLegion", ref arPlayerInfo, ":");		
		
		PlayerInfo.PreLeagueUniqueId = GetResultInt("PreLeagueUniqueId", ref arPlayerInfo, ":");
		PlayerInfo.PreLeagueAccumulateScore = GetResultInt("PreLeagueAccumulateScore", ref arPlayerInfo, ":");
		PlayerInfo.PreLeagueAccumulateExp = GetResultInt("PreLeagueAccumulateExp", ref arPlayerInfo, ":");
		PlayerInfo.PreLeagueAccumulateGold = GetResultInt("PreLeagueAccumulateGold", ref arPlayerInfo, ":");
		PlayerInfo.PreLeaguePlayCount = GetResultInt("PreLeaguePlayCount", ref arPlayerInfo, ":");
		PlayerInfo.PreLeaguePlayTime = GetResultInt("PreLeaguePlayTime", ref arPlayerInfo, ":");
		PlayerInfo.PreLeagueLastPlayDateTime = GetResultInt("PreLeagueLastPlayDateTime", ref arPlayerInfo, ":");
		PlayerInfo.PreLeagueVictoryCount = GetResultInt("PreLeagueVictoryCount", ref arPlayerInfo, ":");
		PlayerInfo.PreLeagueLastVictoryDateTime = GetResultInt("PreLeagueLastVictoryDateTime", ref arPlayerInfo, ":");
		PlayerInfo.PreLeagueDefeatCount = GetResultInt("PreLeagueDefeatCount", ref arPlayerInfo, ":");
		PlayerInfo.PreLeagueLastDefeatDateTime = GetResultInt("PreLeagueLastDefeatDateTime", ref arPlayerInfo, ":");
		PlayerInfo.PreLeagueLastTargetUID = GetResultString("PreLeagueLastTargetUID", ref arPlayerInfo, ":");
		PlayerInfo.PreLeagueLastTargetNickname = GetResultString("PreLeagueLastTargetNickname", ref arPlayerInfo, ":");
		
		PlayerInfo.RegularLeagueUniqueId = GetResultInt("RegularLeagueUniqueId", ref arPlayerInfo, ":");
		PlayerInfo.RegularLeagueMyRating = GetResultInt("RegularLeagueRating", ref arPlayerInfo, ":");
		// The accumulate score is set equal to the rating just read, not taken from a separate
		// reply field.
		PlayerInfo.RegularLeagueAccumulateScore = PlayerInfo.RegularLeagueMyRating;
		PlayerInfo.RegularLeaguePlayCount = GetResultInt("RegularLeaguePlayCount", ref arPlayerInfo, ":");
		PlayerInfo.RegularLeagueVictoryCount = GetResultInt("RegularLeagueVictoryCount", ref arPlayerInfo, ":");
		PlayerInfo.RegularLeagueDefeatCount = GetResultInt("RegularLeagueDefeatCount", ref arPlayerInfo, ":");
		PlayerInfo.RegularLeagueGrade = GetResultInt("RegularLeagueGrade", ref arPlayerInfo, ":");
		// Grades 0 to 4 map to the five league names; any other grade leaves RegularLeagueName at
		// whatever it held before this call.
		switch(PlayerInfo.RegularLeagueGrade ){
			case 0: PlayerInfo.RegularLeagueName = "Rookie"; break;
			case 1: PlayerInfo.RegularLeagueName = "Junior"; break;
			case 2: PlayerInfo.RegularLeagueName = "Senior"; break;
			case 3: PlayerInfo.RegularLeagueName = "Veteran"; break;
			case 4: PlayerInfo.RegularLeagueName = "Ace"; break;
		}
		
		PlayerInfo.CrossPromotionUniqueId = GetResultInt("CrossPromotionUniqueId", ref arPlayerInfo, ":");
		PlayerInfo.CrossPromotionReward = GetResultInt("CrossPromotionReward", ref arPlayerInfo, ":");
		PlayerInfo.CrossPromotionRewardTime = GetResultInt("CrossPromotionRewardTime", ref arPlayerInfo, ":");
		
		PlayerInfo.nTutorialCategory = GetResultInt("TutorialStepCategory", ref arPlayerInfo, ":");
		PlayerInfo.nTutorialSequence = GetResultInt("TutorialStepIndex", ref arPlayerInfo, ":");
		PlayerInfo.TutorialFighterCheck = GetResultInt("TutorialFighterCheck", ref arPlayerInfo, ":");
		PlayerInfo.TutorialPilotCheck = GetResultInt("TutorialPilotCheck", ref arPlayerInfo, ":");
		PlayerInfo.TutorialIntroCheck = GetResultInt("TutorialIntroCheck", ref arPlayerInfo, ":");
		
		PlayerInfo.TutorialCampaignStep = GetResultInt("TutorialCampaignStep", ref arPlayerInfo, ":");
		PlayerInfo.TutorialArenaStep = GetResultInt("TutorialArenaStep", ref arPlayerInfo, ":");
		PlayerInfo.TutorialPlaneStep = GetResultInt("TutorialPlaneStep", ref arPlayerInfo, ":");
		PlayerInfo.TutorialTurretStep = GetResultInt("TutorialTurretStep", ref arPlayerInfo, ":");
		
		PlayerInfo.AccumulateDestroyPlane = GetResultInt("AccumulateDestroyPlane", ref arPlayerInfo, ":");
		PlayerInfo.AccumulateBulletHit = GetResultInt("AccumulateBulletHit", ref arPlayerInfo, ":");
		PlayerInfo.AccumulateMissileHit = GetResultInt("AccumulateMissileHit", ref arPlayerInfo, ":");
		PlayerInfo.AccumulateDamage = GetResultInt("AccumulateDamage", ref arPlayerInfo, ":");
		PlayerInfo.AccumulateEvasion = GetResultInt("AccumulateEvasion", ref arPlayerInfo, ":");
		

		// Appends a marker to the shared GameMessage text each time the method finishes.
		GameManager.Instance.GameMessage += "SetPlayerInfo End\n";
	}

    /// <summary>
    /// Sends opcode 205 synchronously and blocks until the server answers.
    /// </summary>
    public void ConfirmLastWeekScoreList()
    {
        List<string> list = new List<string>();
        string strResult;

        ClearRequest(list);
		AddRequest("opc", 205, list);
		AddRequest("uid", DeviceUniqueId, list);
		AddRequest("spc", PlayerInfo.SPCode, list);
		AddRequest("cat", PlayerInfo.AccessToken, list);

		strResult = HttpRequest(NetworkManager.Instance.WebServerURL, ConvertPostRequestString(list));
		// The reply counts as failed under the same rule as the nickname call. On failure the
		// shared error fields are set and the method returns without logging.
		if( strResult == null || strResult.Contains( ".php" ) || strResult == string.Empty )
		{
            phperror = true;
            strphperrorResult = "opc:" + 205 + "|strResult:" + strResult;
            return;
		}
		
		string[] ResultMessage = null;
		ConvertResultString(strResult, ref ResultMessage);
		if (!DefaultErrorProcess(ref ResultMessage, 205))
		{
			return;
		}

        ulong ResultDateTime = (ulong)GetResultInt("response", ref ResultMessage);
        // Only a value of exactly 1 becomes true; 0, 2 or any other value gives false.
        bool ResultReward = (GetResultInt("weeklyrankreward", ref ResultMessage)==1) ? true : false;
    }

	/// <summary>
	/// Queues opcode 300 with state passed through unchanged as "arg1"; it is sent asynchronously
	/// and returns before the server answers.
	/// </summary>
	public void GiftSwitchTry(string state)
	{
		List<string> list = new List<string>();

		ClearRequest(list);
	 	AddRequest("opc", 300, list);
		AddRequest("uid", DeviceUniqueId, list);
		AddRequest("spc", PlayerInfo.SPCode, list);
		AddRequest("cat", PlayerInfo.AccessToken, list);
		AddRequest("arg1", state, list);

		HttpRequestAsync(300, NetworkManager.Instance.WebServerURL, ConvertPostRequestString(list));
	}	

	/// <summary>
	/// Rebuilds PlayerInfo.Inven from reply entries of the form "Type_index_value". Several entries
	/// for one index merge into one Invenitem: "Item_1001_5" then "HPLevel_1001_3" give a single
	/// entry at key 1001 with Amount 5 and HPLevel 3.
	/// </summary>
	void SetInven(ref string[] arInven)
	{
		// The dictionary is emptied first, so any item missing from arInven is gone afterwards; an
		// empty arInven leaves the inventory empty.
		PlayerInfo.Inven.Clear();
		
		for (int i = 0; i < arInven.Length; i++)
		{
			string strInventoryItem = arInven[i];
			string[] arInventoryItem = null;
			
			// Explode splits the entry on "_". Part 0 is the type tag, part 1 the item index and
			// part 2 the value that the tag's field receives.
			Explode("_", strInventoryItem, ref arInventoryItem);

			if (arInventoryItem != null)
			{
				string itemtype = arInventoryItem[0];
				bool isvalid = true;
				int itemindex = 0;
				int tmp = 0;
				
				// The && chain stops at the first failed parse. An entry such as "Item_abc_5" is
				// skipped entirely, and it adds nothing to the inventory.
				isvalid = isvalid && int.TryParse(arInventoryItem[1], out itemindex);
				isvalid = isvalid && int.TryParse(arInventoryItem[2], out tmp);
				if (isvalid)
				{
					// The type tag picks which Invenitem field receives the value. A tag not
					// matched by any branch below is ignored.
					if (itemtype == "Item")
					{
						// When the index already has an entry, only the tagged field is assigned,
						// and Type and SubType keep the values set when the entry was created.
						if (PlayerInfo.Inven.ContainsKey(itemindex))
						{
							Invenitem find = PlayerInfo.Inven[itemindex];
							find.Amount = tmp;
						}		
						else
						{
							// A new entry is created only when the item table knows the index, and
							// it takes Type and SubType from the table. An unknown index is
							// dropped here, and every later entry with that index is dropped the
							// same way.
							CItemBase item = DataTable.Instance.FindItem((int)itemindex);
							if (item != null)
							{
								Invenitem newitem = new Invenitem();
	
								// Reset runs before the fields are filled, so every field other
								// than Index, Type, SubType and the tagged one starts from its
								// reset value.
								newitem.Reset();
								
								newitem.Index = (int)itemindex;
								newitem.Amount = tmp;
								newitem.Type = item.Type;
								newitem.SubType = item.SubType;
								
								if (!PlayerInfo.Inven.ContainsKey(itemindex))								
									PlayerInfo.Inven.Add(itemindex, newitem);
							}
						}
					}
                    else if (itemtype == "MOVLevel")
					{						
						if (PlayerInfo.Inven.ContainsKey(itemindex))
						{
							Invenitem find = PlayerInfo.Inven[itemindex];
							find.MOVLevel = tmp;
						}
						else
						{
							CItemBase item = DataTable.Instance.FindItem((int)itemindex);
							if (item != null)
							{
								Invenitem newitem = new Invenitem();
	
								newitem.Reset();
								
								newitem.Index = (int)itemindex;
								newitem.MOVLevel = tmp;
								newitem.Type = item.Type;
								newitem.SubType = item.SubType;
								
								if (!PlayerInfo.Inven.ContainsKey(itemindex))								
									PlayerInfo.Inven.Add(itemindex, newitem);
							}
						}	
					}
					else if (itemtype == "HPLevel")
					{					
						if (PlayerInfo.Inven.ContainsKey(itemindex))
						{
							Invenitem find = PlayerInfo.Inven[itemindex];
							find.HPLevel = tmp;
						}
						else
						{
							CItemBase item = DataTable.Instance.FindItem((int)itemindex);
							if (item != null)
							{
								Invenitem newitem = new Invenitem();
	
								newitem.Reset();
								
								newitem.Index = (int)itemindex;
								newitem.HPLevel = tmp;
								newitem.Type = item.Type;
								newitem.SubType = item.SubType;
								
								if (!PlayerInfo.Inven.ContainsKey(itemindex))								
									PlayerInfo.Inven.Add(itemindex, newitem);
							}
						}	
					}
					else if (itemtype == "TDDMGLevel")
					{					
						if (PlayerInfo.Inven.ContainsKey(itemindex))
						{
							Invenitem find = PlayerInfo.Inven[itemindex];
                            find.TDDMGLevel = tmp;
						}
						else
						{
							CItemBase item = DataTable.Instance.FindItem((int)itemindex);
							if (item != null)
							{
								Invenitem newitem = new Invenitem();
	
								newitem.Reset();
								
								newitem.Index = (int)itemindex;
								newitem.TDDMGLevel = tmp;
								newitem.Type = item.Type;
								newitem.SubType = item.SubType;
								
								if (!PlayerInfo.Inven.ContainsKey(itemindex))								
									PlayerInfo.Inven.Add(itemindex, newitem);
							}
						}	
					}
					else if (itemtype == "CDGLevel")
					{					
						if (PlayerInfo.Inven.ContainsKey(itemindex))
						{
							Invenitem find = PlayerInfo.Inven[itemindex];
							find.CDGLevel = tmp;
						}
						else
						{
							CItemBase item = DataTable.Instance.FindItem((int)itemindex);
							if (item != null)
							{
								Invenitem newitem = new Invenitem();
	
								newitem.Reset();
								
								newitem.Index = (int)itemindex;
								newitem.CDGLevel = tmp;
								newitem.Type = item.Type;
								newitem.SubType = item.SubType;
								
								if (!PlayerInfo.Inven.ContainsKey(itemindex))								
									PlayerInfo.Inven.Add(itemindex, newitem);
							}
						}
					}
					else if (itemtype == "PilotageLevel")
					{					
						if (PlayerInfo.Inven.ContainsKey(itemindex))
						{
							Invenitem find = PlayerInfo.Inven[itemindex];
							find.PilotageLevel = tmp;
						}
						else
						{
							CItemBase item = DataTable.Instance.FindItem((int)itemindex);
							if (item != null)
							{
								Invenitem newitem = new Invenitem();
	
								newitem.Reset();
								
								newitem.Index = (int)itemindex;
								newitem.PilotageLevel = tmp;
								newitem.Type = item.Type;
								newitem.SubType = item.SubType;
								
								if (!PlayerInfo.Inven.ContainsKey(itemindex))								
									PlayerInfo.Inven.Add(itemindex, newitem);
							}
						}	
					}
					else if (itemtype == "EvadeLevel")
					{						
						if (PlayerInfo.Inven.ContainsKey(itemindex))
						{
							Invenitem find = PlayerInfo.Inven[itemindex];
							find.EvadeLevel = tmp;
						}
						else
						{
							CItemBase item = DataTable.Instance.FindItem((int)itemindex);
							if (item != null)
							{
								Invenitem newitem = new Invenitem();
	
								newitem.Reset();
								
								newitem.Index = (int)itemindex;
								newitem.EvadeLevel = tmp;
								newitem.Type = item.Type;
								newitem.SubType = item.SubType;
								
								if (!PlayerInfo.Inven.ContainsKey(itemindex))								
									PlayerInfo.Inven.Add(itemindex, newitem);
							}
						}	
					}
					else if (itemtype == "ExpireTime")
					{						
						if (PlayerInfo.Inven.ContainsKey(itemindex))
						{
							Invenitem find = PlayerInfo.Inven[itemindex];
							// The time value is parsed as an int and then cast to ulong, so it is
							// limited to the int range before the cast.
							find.ExpireTime = (ulong)tmp;
						}
						else
						{
							CItemBase item = DataTable.Instance.FindItem((int)itemindex);
							if (item != null)
							{
								Invenitem newitem = new Invenitem();
	
								newitem.Reset();
								
								newitem.Index = (int)itemindex;
								newitem.ExpireTime = (ulong)tmp;
								newitem.Type = item.Type;
								newitem.SubType = item.SubType;
								
								if (!PlayerInfo.Inven.ContainsKey(itemindex))								
									PlayerInfo.Inven.Add(itemindex, newitem);
							}
						}	
					}
					else if (itemtype == "Skin")
					{						
						if (PlayerInfo.Inven.ContainsKey(itemindex))
						{
							Invenitem find = PlayerInfo.Inven[itemindex];
							find.Skin = tmp;
						}
						else
						{
							CItemBase item = DataTable.Instance.FindItem((int)itemindex);
							if (item != null)
							{
								Invenitem newitem = new Invenitem();
	
								newitem.Reset();
								
								newitem.Index = (int)itemindex;
								newitem.Skin = tmp;
								newitem.Type = item.Type;
								newitem.SubType = item.SubType;
								
								if (!PlayerInfo.Inven.ContainsKey(itemindex))								
									PlayerInfo.Inven.Add(itemindex, newitem);
							}
						}	
					}
					else if (itemtype == "SkinExp")
					{						
						if (PlayerInfo.Inven.ContainsKey(itemindex))
						{
							Invenitem find = PlayerInfo.Inven[itemindex];
							find.SkinExp = tmp;
						}
						else
						{
							CItemBase item = DataTable.Instance.FindItem((int)itemindex);
							if (item != null)
							{
								Invenitem newitem = new Invenitem();
	
								newitem.Reset();
								
								newitem.Index = (int)itemindex;
								newitem.SkinExp = tmp;
								newitem.Type = item.Type;
								newitem.SubType = item.SubType;
								
								if (!PlayerInfo.Inven.ContainsKey(itemindex))								
									PlayerInfo.Inven.Add(itemindex, newitem);
							}
						}	
					}
					else if (itemtype == "PCard")
					{						
						if (PlayerInfo.Inven.ContainsKey(itemindex))
						{
							Invenitem find = PlayerInfo.Inven[itemindex];
							find.PCardUpgrade = tmp;
						}
						else
						{
							// Pilot cards are looked up in m_mapItemPilotCardData instead of
							// FindItem, and only Type is copied; SubType keeps its reset value.
							CItemPilotCard item = null;
							
							if(DataTable.Instance.m_mapItemPilotCardData.ContainsKey(itemindex)){
								item = DataTable.Instance.m_mapItemPilotCardData[itemindex];
							}
							
							if (item != null)
							{
								Invenitem newitem = new Invenitem();
	
								newitem.Reset();
								
								newitem.Index = (int)itemindex;
								newitem.Type = item.Type;
								newitem.PCardUpgrade = tmp;
								
								if (!PlayerInfo.Inven.ContainsKey(itemindex))								
									PlayerInfo.Inven.Add(itemindex, newitem);
							}
						}	
					}
					else if (itemtype == "PCardExp")
					{						
						if (PlayerInfo.Inven.ContainsKey(itemindex))
						{
							Invenitem find = PlayerInfo.Inven[itemindex];
							find.PCardExp = tmp;
						}
						else
						{
							// Uses the same pilot-card lookup as the "PCard" branch, so a card
							// index missing from that table is dropped for both tags.
							CItemPilotCard item= null;
							if(DataTable.Instance.m_mapItemPilotCardData.ContainsKey(itemindex)){
								item = DataTable.Instance.m_mapItemPilotCardData[itemindex];
							}
							if (item != null)
							{
								Invenitem newitem = new Invenitem();
	
								newitem.Reset();
								
								newitem.Index = (int)itemindex;
								newitem.Type = item.Type;
								newitem.PCardExp = tmp;
								
								if (!PlayerInfo.Inven.ContainsKey(itemindex))								
									PlayerInfo.Inven.Add(itemindex, newitem);
							}
						}	
					}
				}

			}		
		}
	}
	
	/// <summary>
	/// Applies "Type_index" entries to the equipped slots in order. It returns false at the first
	/// index that fails to parse, and the slots already assigned before that entry keep their new
	/// values. An empty array returns true with nothing changed.
	/// </summary>
	bool SetEquip(ref string[] arEquip)
	{
		for(int i = 0 ; i < arEquip.Length; i++)
		{
			string strEquipItem = arEquip[i];
			string[] arEquipItem = null;
			
			Explode("_", strEquipItem, ref arEquipItem);
			
			if (arEquipItem != null)
			{
				string itemtype = arEquipItem[0];
				int itemindex = 0;
				
				// Only part 1 is parsed; any parts after it are not read.
				if (!int.TryParse(arEquipItem[1], out itemindex))
					return false;
				
				// Type tags outside the listed ones are ignored without affecting the return
				// value.
				if (itemtype == "Aircraft")
					PlayerInfo.EquipAircraft = (int)itemindex;
				else if (itemtype == "Skin")
					PlayerInfo.EquipSkin = (int)itemindex;
				else if (itemtype == "Turret")
					PlayerInfo.EquipTurret = (int)itemindex;
				else if (itemtype == "Pilot")
					PlayerInfo.EquipPilot = (int)itemindex;
				else if (itemtype == "PCard")
				{
					PlayerInfo.EquipPCard = (int)itemindex;
					// The pilot-card refresh runs once for each "PCard" entry, straight after the
					// slot is assigned.
					GameManager.Instance.RefreshPilotCardByServerManager();
				}
				else if (itemtype == "Item1")
					PlayerInfo.EquipItem1 = (int)itemindex;
				else if (itemtype == "Item2")
					PlayerInfo.EquipItem2 = (int)itemindex;
				else if (itemtype == "Item3")
					PlayerInfo.EquipItem3 = (int)itemindex;
				else if (itemtype == "Item4")
				{    
					PlayerInfo.EquipItem4 = (int)itemindex;
					// The same floor of 5000000 that SetPlayerInfo applies to EquipItem4.
					if(PlayerInfo.EquipItem4 < 5000000)
						PlayerInfo.EquipItem4 =  5000000;
				}
				else if (itemtype == "Item5")
					PlayerInfo.EquipItem5 = (int)itemindex;
				else if (itemtype == "Item6")
					PlayerInfo.EquipItem6 = (int)itemindex;
			}
		}

		return true;
	}
	
	/// <summary>
	/// Itemindex must already be a key in PlayerInfo.Inven, because the dictionary indexer throws
	/// KeyNotFoundException for a missing key before any request is built.
	/// </summary>
	public void EquipBaseItem(int Itemindex, int Skinindex = 0, bool bIsPcard = false)
	{
		GameManager.Instance.DisplayLog("EquipBaseItem(" + Itemindex + "," + Skinindex + ")");
		
		Invenitem item = PlayerInfo.Inven[Itemindex];
		
		List<string> list = new List<string>();

		ClearRequest(list);
		AddRequest("opc", 305, list);
		AddRequest("uid", DeviceUniqueId, list);
		AddRequest("spc", PlayerInfo.SPCode, list);
		AddRequest("cat", PlayerInfo.AccessToken, list);
		// The equip type and index come from the inventory entry, not from the arguments, so they
		// are the values SetInven stored.
		AddRequest("eqt", item.Type, list);
		AddRequest("eqi", item.Index, list);
		
		// The skin field is added only when all four checks pass: the item is not a pilot card,
		// the index is in the fighter table, and Skinindex is both in the skin table and not 0.
		// With the default Skinindex of 0 no "eqi1" field is sent.
		if(!bIsPcard && DataTable.Instance.m_mapItemFighter.ContainsKey(Itemindex) && DataTable.Instance.m_AllSkinData.ContainsKey(Skinindex) && Skinindex != 0)
		{
			AddRequest("eqi1", Skinindex, list);	
		}
						
		HttpRequestAsync(305, NetworkManager.Instance.WebServerURL, ConvertPostRequestString(list), false);		
	}
	
	/// <summary>
	/// Queues opcode 306 using only the session fields; nothing in this method reads the reply.
	/// </summary>
	public void GetFriendShipReward()
	{
		List<string> list = new List<string>();

		ClearRequest(list);
		AddRequest("opc", 306, list);
		AddRequest("uid", DeviceUniqueId, list);
		AddRequest("spc", PlayerInfo.SPCode, list);
		AddRequest("cat", PlayerInfo.AccessToken, list);

		HttpRequestAsync(306, NetworkManager.Instance.WebServerURL, ConvertPostRequestString(list));
	}
	
	/// <summary>
	/// Reads the reward type and amount from the reply and starts the reward UI. "G" and "M" go
	/// straight to the UI with the same message text.
	/// </summary>
	public void OnGetFriendShipReward(ref string[] arResult)
	{
		string ItemType = GetResultString("ItemType", ref arResult);
        int ItemAmount = GetResultInt("ItemAmount", ref arResult);

        int RemainFriendship = GetResultInt("RemainFriendship", ref arResult);
        int RemanGold = GetResultInt("RemainGold", ref arResult);
        int RemanMedal = GetResultInt("RemainMedal", ref arResult);

        string Inven = GetResultString("Inven", ref arResult);

        if (ItemType == "G")
        {
			GameManager.Instance.MainUI.StartRewardUI(ItemType, ItemAmount, StringDictionary.GetString(13039), true);
        }
        else if (ItemType == "M")
        {
			GameManager.Instance.MainUI.StartRewardUI(ItemType, ItemAmount, StringDictionary.GetString(13039), true);
        }        
        else
        {
            int ItemIndex = 0;

            // Any other type must parse as a numeric item index. When the parse fails, the method
            // logs and returns early, and the friendship update at the end is skipped.
            if (!int.TryParse(ItemType, out ItemIndex))
            {
                GameManager.Instance.DisplayLog(" Error");
                return;
            }

            // A numeric index not found in m_mapItemBase shows no UI, but the method still goes on
            // to update the friendship total.
            if (DataTable.Instance.m_mapItemBase.ContainsKey(ItemIndex))
            {          
				GameManager.Instance.MainUI.StartRewardUI(ItemType, ItemAmount, StringDictionary.GetString(13039), true);
            }

        }

        // RemainFriendship is assigned as the new total friendship. The remaining gold, medal and
        // inventory values are parsed but not applied here.
        PlayerInfo.Friendship = RemainFriendship;
	}
}
