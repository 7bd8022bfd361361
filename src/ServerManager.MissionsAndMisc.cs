/*
 * Sends requests to the game's web server and stores what it answers. It covers refreshed game
 * settings, mission stages, fuel, offer packages, tutorial progress, language, review rating and a
 * few account values. Each request builds a list of key/value strings with ClearRequest and
 * AddRequest, starting with an "opc" opcode and usually "uid", "spc" and "cat". Some calls send it
 * with HttpRequestAsync, and a matching On-prefixed method later reads the parsed result array.
 * Others block on HttpRequest and check the reply on the spot. The nested WebDownload class
 * carries one asynchronous upload and hands its result to OnResultCompleted together with the
 * opcode set on it.
 */
using UnityEngine;
using System;
using System.IO;
using System.Net;
using System.Xml;
using System.Text;
using System.Threading;
using Nettention.Proud;
using ICSharpCode.SharpZipLib.Zip;
using System.Collections.Generic;
public partial class ServerManager : MonoBehaviour
{
	#region Misc

	/// <summary>
	/// Copies service flags from the flat result into DataTable.Instance.m_Surviceflag, then
	/// rebuilds events, leagues, cross-promotion and random battle data from nested strings.
	/// Records in those strings are split on "|", fields on ",", and each field is a "Key:Value"
	/// pair read with ":" as the separator. It ends by passing the unread mail count to the lobby
	/// and asking OfferPackageUtil for a new offer package without delay.
	/// </summary>
	private void OnRefreshGameInfo(ref string[] arResult)
	{
		//특가상품관련
		DataTable.Instance.m_Surviceflag.bFuelPurchaseEnable = GetResultInt("lifebonus", ref arResult);
		DataTable.Instance.m_Surviceflag.strFuelPurchaseOS = GetResultString("lifebonus_os", ref arResult);
		DataTable.Instance.m_Surviceflag.nFuelPurchaseGroup = GetResultInt("lifebonus_group", ref arResult);
		DataTable.Instance.m_Surviceflag.bGoldPurchaseEnable = GetResultInt("goldbonus", ref arResult);
		DataTable.Instance.m_Surviceflag.strGoldPurchaseOS = GetResultString("goldbonus_os", ref arResult);
		DataTable.Instance.m_Surviceflag.nGoldPurchaseGroup = GetResultInt("goldbonus_group", ref arResult);
		DataTable.Instance.m_Surviceflag.bMedalPurchaseEnable = GetResultInt("medalbonus", ref arResult);
		DataTable.Instance.m_Surviceflag.strMedalPurchaseOS = GetResultString("medalbonus_os", ref arResult);
		DataTable.Instance.m_Surviceflag.nMedalPurchaseGroup = GetResultInt("medalbonus_group", ref arResult);

		int nSellSkin = GetResultInt("sellskin", ref arResult);
		// Any nonzero value turns skin selling on, so 2 gives true. The purchase and ranking flags
		// above are stored as the raw ints.
		DataTable.Instance.m_Surviceflag.bSellSkin = nSellSkin == 0 ? false : true;
		DataTable.Instance.m_Surviceflag.bEnableGlobalRanking = GetResultInt("globalrankswitch", ref arResult);
		//새로운 게임모드 플래그 관련
		DataTable.Instance.m_Surviceflag.strGameModeFlag = GetResultString("isnewgamemode", ref arResult);

		//마이페이지 새로고침
		int nRefreshLevel = GetResultInt("refreshlevel", ref arResult);
		bool brefreshlevel = false;
		// Only exactly 1 sets the refresh flag. A value of 2 leaves it false, unlike sellskin,
		// which treats any nonzero value as true.
		if(nRefreshLevel == 1)
		{
			brefreshlevel = true;
		}
		DataTable.Instance.m_Surviceflag.brefreshlevel = brefreshlevel;



		//이벤트관련
		string strEvent = GetResultString("event", ref arResult);
		string[] strEvents = null;
		// A null strEvents means there is nothing to parse and only the log in the else branch
		// runs.
		Explode("|", strEvent, ref strEvents);

		if (strEvents != null) {
			if (strEvents.Length > 0) {
				// The table is cleared only when at least one record arrived, so a null result
				// keeps the events already loaded.
				DataTable.Instance.m_Event.Clear ();

				for (int i = 0; i < strEvents.Length; i++) {
					string evt = strEvents [i];
					string[] data = null;
					// Text fields are percent-decoded as UTF-8 after lookup, while dates, times,
					// reward types and amounts are stored as received.
					Explode (",", evt, ref data);

					if (data != null) {
						EventData evtData = new EventData ();

						evtData.Event_Type	= GetResultString ("EventType", ref data, ":");
						evtData.Enable 		= GetResultInt ("Enable", ref data, ":");
						evtData.OS 			= GetResultString ("OS", ref data, ":");
						// The decoded name goes through Localize instead of being assigned
						// directly, and NoticeContent below is handled the same way.
						string strEventName = WWW.UnEscapeURL(GetResultString ("EventName", ref data, ":"), System.Text.Encoding.UTF8);
						evtData.EventName.Localize(strEventName);

                        evtData.NoticeType = WWW.UnEscapeURL(GetResultString("NoticeType", ref data, ":"), System.Text.Encoding.UTF8);
                        string strNoticeContent = WWW.UnEscapeURL(GetResultString("NoticeContent", ref data, ":"), System.Text.Encoding.UTF8);
                        evtData.NoticeContent.Localize(strNoticeContent);

                        evtData.TargetURL 	= WWW.UnEscapeURL(GetResultString ("EventGuidePageURL", ref data, ":"), System.Text.Encoding.UTF8);
						evtData.StartDate 	= GetResultString ("StartDate", ref data, ":");
						evtData.EndDate 	= GetResultString ("EndDate", ref data, ":");
						evtData.PeakStartTime_1st 	= GetResultString ("PeakStartTime_1st", ref data, ":");
						evtData.PeakEndTime_1st 	= GetResultString ("PeakEndTime_1st", ref data, ":");
						evtData.RewardItemType_1st 	= GetResultString ("RewardItemType_1st", ref data, ":");
						evtData.RewardItemAmount_1st = GetResultInt ("RewardItemAmount_1st", ref data, ":");
						evtData.PeakStartTime_2nd 	= GetResultString ("PeakStartTime_2nd", ref data, ":");
						evtData.PeakEndTime_2nd 	= GetResultString ("PeakEndTime_2nd", ref data, ":");
						evtData.RewardItemType_2nd 	= GetResultString ("RewardItemType_2nd", ref data, ":");
						evtData.RewardItemAmount_2nd = GetResultInt ("RewardItemAmount_2nd", ref data, ":");

						evtData.StartTime = GetResultString ("StartTime", ref data, ":");
						evtData.EndTime = GetResultString ("EndTime", ref data, ":");
						evtData.PlayCount = GetResultInt ("PlayCount", ref data, ":");
						evtData.RewardType = GetResultString ("RewardType", ref data, ":");
						evtData.RewardAmount  = GetResultInt ("RewardAmount", ref data, ":");
						evtData.StartTime_1st = GetResultString ("StartTime_1st", ref data, ":");
						evtData.EndTime_1st = GetResultString ("EndTime_1st", ref data, ":");
						evtData.StartTime_2nd = GetResultString ("StartTime_2nd", ref data, ":");
						evtData.EndTime_2nd = GetResultString ("EndTime_2nd", ref data, ":");
						evtData.TimeType = GetResultString ("TimeType", ref data, ":");
						evtData.SaleData = GetResultString ("SaleData", ref data, ":");

						// The key is the record's position in the string, so the third record is
						// stored under 2.
						if (!DataTable.Instance.m_Event.ContainsKey(i)){
							DataTable.Instance.m_Event.Add (i, evtData);
						}
					}
				}
			}
		}
		else {
			GameManager.Instance.DisplayLog("No Event");
		}

		//리그관련
		string strLeague = GetResultString("league", ref arResult);
		string[] strLeagues = null;
		Explode("|", strLeague, ref strLeagues);

		if (strLeagues != null) {
			if (strLeagues.Length > 0) {
				// Same rule as events: old leagues are dropped only when the new string yields at
				// least one record.
				DataTable.Instance.m_league.Clear ();

				for (int i = 0; i < strLeagues.Length; i++) {
					string strleg = strLeagues [i];
					string[] data = null;
					Explode (",", strleg, ref data);

					if (data != null) {
						LeagueData legData = new LeagueData ();

						legData.LeagueType = GetResultString ("LeagueType", ref data, ":");
						legData.UniqueId = GetResultInt ("UniqueId", ref data, ":");
						legData.RankSystemEnable = GetResultInt ("RankSystemEnable", ref data, ":");
						legData.NpcAppearEnable = GetResultInt ("NpcAppearEnable", ref data, ":");
						legData.NpcAppearVPL = GetResultInt ("NpcAppearVPL", ref data, ":");
						legData.NpcSpecMin = GetResultInt ("NpcSpecMin", ref data, ":");
						legData.NpcSpecMax = GetResultInt ("NpcSpecMax", ref data, ":");
						legData.NpcAppearVPLMin = GetResultInt ("NpcAppearVPLMin", ref data, ":");
						legData.NpcAppearVPLMax = GetResultInt ("NpcAppearVPLMax", ref data, ":");
						legData.PVPFailNpcSpecMin = GetResultInt ("PVPFailNpcSpecMin", ref data, ":");
						legData.PVPFailNpcSpecMax = GetResultInt ("PVPFailNpcSpecMax", ref data, ":");
						legData.Enable = GetResultInt ("Enable", ref data, ":");
						legData.OS = GetResultString ("OS", ref data, ":");
						legData.Title = WWW.UnEscapeURL(GetResultString ("Title", ref data, ":"), System.Text.Encoding.UTF8);
						legData.GuideType = WWW.UnEscapeURL(GetResultString ("GuideType", ref data, ":"), System.Text.Encoding.UTF8);
						legData.GuideContent = WWW.UnEscapeURL(GetResultString ("GuideContent", ref data, ":"), System.Text.Encoding.UTF8);
						legData.TimeType = GetResultString ("TimeType", ref data, ":");
						legData.RoundOfDay = GetResultInt("RoundOfDay", ref data, ":");
						legData.StartDate = GetResultString ("StartDate", ref data, ":");
						legData.EndDate = GetResultString ("EndDate", ref data, ":");
						legData.OpenCeremonyMsg = WWW.UnEscapeURL(GetResultString ("OpenCeremonyMsg", ref data, ":"), System.Text.Encoding.UTF8);
						legData.CloseCeremonyMsg = WWW.UnEscapeURL(GetResultString ("CloseCeremonyMsg", ref data, ":"), System.Text.Encoding.UTF8);
						legData.CloseSeasonMsg = WWW.UnEscapeURL(GetResultString ("CloseSeasonMsg", ref data, ":"), System.Text.Encoding.UTF8);
						legData.OpenCeremonyTime = GetResultString ("OpenCeremonyTime", ref data, ":");
						legData.CloseCeremonyTime = GetResultString ("CloseCeremonyTime", ref data, ":");
						legData.ContinueStartTime = GetResultString ("ContinueStartTime", ref data, ":");
						legData.ContinueEndTime = GetResultString ("ContinueEndTime", ref data, ":");
						legData.PeakStartTime_1st = GetResultString ("PeakStartTime_1st", ref data, ":");
						legData.PeakEndTime_1st = GetResultString ("PeakEndTime_1st", ref data, ":");
						legData.PeakStartTime_2nd = GetResultString ("PeakStartTime_2nd", ref data, ":");
						legData.PeakEndTime_2nd = GetResultString ("PeakEndTime_2nd", ref data, ":");
						legData.PeakStartTime_3rd = GetResultString ("PeakStartTime_3rd", ref data, ":");
						legData.PeakEndTime_3rd = GetResultString ("PeakEndTime_3rd", ref data, ":");

						// PRE and REGULAR map to their ELeague values, and any other LeagueType
						// keeps the key at 0.
						int numKey = 0;
						switch (legData.LeagueType) {
							case "PRE":
                            numKey = (int)ELeague.PRE;
								break;
							case "REGULAR":
                            numKey = (int)ELeague.REGULAR;
								break;
						}

                        // The first record for a key is kept. A second REGULAR record, or a second
                        // unknown type sharing key 0, is skipped.
                        if (!DataTable.Instance.m_league.ContainsKey(numKey)) {
                            DataTable.Instance.m_league.Add(numKey, legData);
						}
					}
				}
			}
		}
		else {
			GameManager.Instance.DisplayLog("No arLeague Error");
		}

		//크로스프로모션 관련
		string strCrossPromotion = GetResultString("crosspromotion", ref arResult);
		string[] strCrossPromotions = null;
		Explode("|", strCrossPromotion, ref strCrossPromotions);
        if (strCrossPromotions != null) {
			if (strCrossPromotions.Length > 0) {
				// Nothing is cleared here. Each record with a nonzero UniqueId replaces
				// m_CrossPromotionData, so the last such record wins, and if none qualifies the
				// earlier value stays.
				for (int i = 0; i < strCrossPromotions.Length; i++) {
					string strCres = strCrossPromotions [i];
					string[] data = null;
					Explode (",", strCres, ref data);
					if (data != null) {
						CrossPromotionData cssData = new CrossPromotionData ();

						cssData.UniqueId = GetResultInt ("UniqueId", ref data, ":");
						cssData.MinPlayCount = GetResultInt ("MinPlayCount", ref data, ":");
						cssData.MaxPlayCount = GetResultInt ("MaxPlayCount", ref data, ":");
						cssData.RewardType = GetResultString ("RewardType", ref data, ":");
						cssData.RewardAmount = GetResultInt ("RewardAmount", ref data, ":");
						cssData.StartDate = GetResultString ("StartDate", ref data, ":");
						cssData.EndDate = GetResultString ("EndDate", ref data, ":");
						cssData.StartTime = GetResultString ("StartTime", ref data, ":");
						cssData.EndTime = GetResultString ("EndTime", ref data, ":");
						cssData.MsgType = WWW.UnEscapeURL(GetResultString ("MsgType", ref data, ":"), System.Text.Encoding.UTF8);
                        cssData.Msg = WWW.UnEscapeURL(GetResultString("Msg", ref data, ":"), System.Text.Encoding.UTF8);
                        cssData.Title = WWW.UnEscapeURL(GetResultString("Title", ref data, ":"), System.Text.Encoding.UTF8);
                        cssData.AOSURL = WWW.UnEscapeURL(GetResultString("AOSURL", ref data, ":"), System.Text.Encoding.UTF8);
                        cssData.IOSURL = WWW.UnEscapeURL(GetResultString("IOSURL", ref data, ":"), System.Text.Encoding.UTF8);

                        if (cssData.UniqueId != 0) {
							DataTable.Instance.m_CrossPromotionData = cssData;
						}
					}
				}
			}
		}
		else {
			GameManager.Instance.DisplayLog("No CrossPromotion");
		}

		// 아레나 랜덤배틀 
		string strRBattle = GetResultString("rbattle", ref arResult);
		string[] strRBattles = null;
		Explode("|", strRBattle, ref strRBattles);

		if (strRBattles != null) {
			if (strRBattles.Length > 0) {
				for (int i = 0; i < strRBattles.Length; i++) {
					string strCres = strRBattles [i];
					string[] data = null;
					Explode (",", strCres, ref data);
					if (data != null) {
						// The stored value is read, filled and then written back. That keeps the
						// update whether RandomBattleData is a class or a struct. With several
						// records, the last one's fields end up stored.
						RandomBattleData dat = DataTable.Instance.m_RandomBattleData;						
						dat.SKey = GetResultInt ("SKey", ref data, ":");
						string SNameOrigin = GetResultString ("SName", ref data, ":");
						// Name and message fields are passed to Localize, while the window times
						// and reward numbers are stored as received.
						dat.SName.Localize(SNameOrigin);
						string SLName1Origin = GetResultString ("SLName1", ref data, ":");
						dat.SLName1.Localize(SLName1Origin);
						string SLName2Origin = GetResultString ("SLName2", ref data, ":");
						dat.SLName2.Localize(SLName2Origin);
						dat.WSTime = GetResultString ("WSTime", ref data, ":");
						dat.WETime = GetResultString ("WETime", ref data, ":");
						string WOpenMsgOrigin = GetResultString ("WOpenMsg", ref data, ":");
						dat.WOpenMsg.Localize(WOpenMsgOrigin);
						string WCloseMsgOrigin = GetResultString ("WCloseMsg", ref data, ":");
						dat.WCloseMsg.Localize(WCloseMsgOrigin);

						dat.Open0 = GetResultInt ("Open0", ref data, ":");
						dat.Open1 = GetResultInt ("Open1", ref data, ":");
						dat.Open2 = GetResultInt ("Open2", ref data, ":");
						dat.Open3 = GetResultInt ("Open3", ref data, ":");
						dat.Open4 = GetResultInt ("Open4", ref data, ":");
						dat.Open5 = GetResultInt ("Open5", ref data, ":");
						dat.Open6 = GetResultInt ("Open6", ref data, ":");
						dat.RWeek = GetResultInt ("RWeek", ref data, ":");
						dat.RIdxWin = GetResultInt ("RIdxWin", ref data, ":");
						dat.RCntWin = GetResultInt ("RCntWin", ref data, ":");
						dat.RIdxLose = GetResultInt ("RIdxLose", ref data, ":");
						dat.RCntLose = GetResultInt ("RCntLose", ref data, ":");

                        DataTable.Instance.m_RandomBattleData = dat;
                    }
				}
			}
		}
		else {
			GameManager.Instance.DisplayLog("No RandomBattle Info");			
		}
        #region 1015_5우편함 미확인 메일수 체크
        int msgCount = GetResultInt("msgcnt", ref arResult);

        // A negative count skips the lobby call. Zero is still passed on.
        if (msgCount >= 0) {
            GameManager.Instance.MainUI.LobbyUI.SetMailNotify(msgCount);
        }

        #endregion

        // 상점 랜덤 오퍼 정보 요청
        OfferPackageUtil.NoDelayRequestOfferPackage();
	}
	#endregion //Misc
		
	#region GameMission
	
	/// <summary>
	/// Asks the server for the stage progress of one area. OnMissionStageProgress handles the
	/// reply.
	/// </summary>
	public void MissionStageProgress(int iAreaIndex)
	{
		GameManager.Instance.DisplayLog("MissionStageProgress");
		List<string> _requestStringList = new List<string>();
		
		ClearRequest(_requestStringList);
		// Each request puts its opcode in "opc" and also gives the same opcode to HttpRequestAsync
		// as its first argument.
		AddRequest("opc", (int)PACKET_RCV_OP_CODE.RCV_OPCODE_QUEST_PROGRESS_INFO, _requestStringList);
		AddRequest("uid", DeviceUniqueId, _requestStringList);
		AddRequest("spc", PlayerInfo.SPCode, _requestStringList);
		AddRequest("cat", PlayerInfo.AccessToken, _requestStringList);
		AddRequest("area_idx", iAreaIndex, _requestStringList);
		
		HttpRequestAsync((int)PACKET_RCV_OP_CODE.RCV_OPCODE_QUEST_PROGRESS_INFO,NetworkManager.Instance.WebServerURL, ConvertPostRequestString(_requestStringList),false,false,99);		
	}
	private void OnMissionStageProgress(ref string[] arResult)
	{
		GameManager.Instance.DisplayLog("OnMissionStageProgress");
		string strClearFlags 	= GetResultString("stgachivinfo",ref arResult);
        string pHiddenFlag = GetResultString("hidstginfo", ref arResult);
        // Both flag strings reach the mission UI unparsed; the hidden-stage string comes first.
        GameManager.Instance.MainUI.MissionStageUI.SetStageInfo(pHiddenFlag, strClearFlags);
	}
	
	//micro_map_pro.php
	public void MissionStageMapProgress()
	{
		GameManager.Instance.DisplayLog("MissionStageMapProgress");
		List<string> _requestStringList = new List<string>();
		
		ClearRequest(_requestStringList);
		AddRequest("opc", (int)PACKET_RCV_OP_CODE.RCV_OPCODE_QUEST_STG_MAP_PROGRESS, _requestStringList);
		AddRequest("uid", DeviceUniqueId, _requestStringList);
		AddRequest("spc", PlayerInfo.SPCode, _requestStringList);
		AddRequest("cat", PlayerInfo.AccessToken, _requestStringList);
		
		HttpRequestAsync((int)PACKET_RCV_OP_CODE.RCV_OPCODE_QUEST_STG_MAP_PROGRESS,NetworkManager.Instance.WebServerURL, ConvertPostRequestString(_requestStringList),false,false,99);		
	}
	//micro_map_pro.php
	private void OnMissionStageMapProgress(ref string[] arResult)
	{
		GameManager.Instance.DisplayLog("OnMissionStageMapProgress");
		string 	strAreaSkipInfo	= GetResultString("mappro",ref arResult);
		// The map progress string goes to the mission UI unparsed.
		GameManager.Instance.MainUI.MissionStageUI.SetMapInfo(strAreaSkipInfo);
	}
	
	//micro_stage_fighter.php
	public void MissionStageEquipFighter(int[] arAircraft,int[] arSkin)
	{
		// Both arrays need at least three entries. Index 0 is sent as the main fighter and skin,
		// and indexes 1 and 2 as the two sub slots; shorter arrays throw before anything is sent.
		GameManager.Instance.DisplayLog("MissionStageEquipFighter");
		List<string> _requestStringList = new List<string>();
		
		ClearRequest(_requestStringList);
		AddRequest("opc", (int)PACKET_RCV_OP_CODE.RCV_OPCODE_QUEST_SET_MY_PLANE, _requestStringList);
		AddRequest("uid", DeviceUniqueId, _requestStringList);
		AddRequest("eqmf", arAircraft[0], _requestStringList);
		AddRequest("eqms", arSkin[0], _requestStringList);
		AddRequest("eqsf1", arAircraft[1], _requestStringList);
		AddRequest("eqss1", arSkin[1], _requestStringList);
		AddRequest("eqsf2", arAircraft[2], _requestStringList);
		AddRequest("eqss2", arSkin[2], _requestStringList);

		HttpRequestAsync((int)PACKET_RCV_OP_CODE.RCV_OPCODE_QUEST_SET_MY_PLANE,NetworkManager.Instance.WebServerURL, ConvertPostRequestString(_requestStringList),false,false,99);		
	}
	
	//micro_stage_fighter.php
	private void OnMissionStageEquipFighter(ref string[] arResult)
	{
		GameManager.Instance.DisplayLog("OnMissionStageEquipFighter");
		// The server's answer overwrites the local loadout in the same slot order as the request.
		// The stage starts only after this reply is handled.
		PlayerInfo.arEquipAircraft[0] = GetResultInt("EquipMainFighter",ref arResult);
		PlayerInfo.arEquipSkin[0] = GetResultInt("EquipMainSkin",ref arResult);
		PlayerInfo.arEquipAircraft[1] = GetResultInt("EquipSubFighter_1st",ref arResult);
		PlayerInfo.arEquipSkin[1] = GetResultInt("EquipSubSkin_1st",ref arResult);
		PlayerInfo.arEquipAircraft[2] = GetResultInt("EquipSubFighter_2nd",ref arResult);
		PlayerInfo.arEquipSkin[2] = GetResultInt("EquipSubSkin_2nd",ref arResult);
		GameManager.Instance.MainUI.MissionStageUI.StartMissionStage();
	}

	
	/// <summary>
	/// Blocks on a fuel check for GameManager's current stage and returns its result. On failure it
	/// zeroes DogPlayerCnt and shows a popup. If fuel is still above zero, the failure is shown as
	/// a server access problem; otherwise a low-fuel popup appears in the battle UI when one
	/// exists, or in the main UI.
	/// </summary>
	public bool MissionStageCalcLife()
	{
		int iStageIndex = GameManager.Instance.iStageIndex;

		bool checkLife = OnMissionStageCalcLife(iStageIndex);

		if (checkLife == false) {
			DogPlayerCnt = 0;
			// Life is only updated by a successful check, so after a failure this tests the value
			// held from before the call.
			if (PlayerInfo.Life > 0) {
				GameManager.Instance.ShowServerAccessDiablePopupMessage ();
			} else {
				if(GameManager.Instance.BattleUI != null)
				{
					GameManager.Instance.BattleUI.BattlePopupUI.gameObject.SetActive(true);
					GameManager.Instance.BattleUI.BattlePopupUI.SetSmallSizePopup ("LowFuel", StringDictionary.GetString(2907), true);
				}
				else
				{
					GameManager.Instance.MainUI.StartSmallopupUI("LowFuel", StringDictionary.GetString(2907), true);
				}
			}
		}
		return checkLife;
	}
	
	/// <summary>
	/// Sends the request itself with the blocking HttpRequest and parses the reply at once. It
	/// returns true only when the reply passes both the raw-text check and DefaultErrorProcess;
	/// only then are fuel, last-use time and charge time updated.
	/// </summary>
	private bool OnMissionStageCalcLife(int iStageIndex)
	{
		List<string> _requestStringList = new List<string>();
		
		
		ClearRequest(_requestStringList);
		AddRequest("opc", (int)PACKET_RCV_OP_CODE.RCV_OPCODE_QUEST_CALC_LIFE, _requestStringList);
		AddRequest("uid", DeviceUniqueId, _requestStringList);
		AddRequest("spc", PlayerInfo.SPCode, _requestStringList);
		AddRequest("cat", PlayerInfo.AccessToken, _requestStringList);
		AddRequest("stage_idx", iStageIndex, _requestStringList);
		
		// A null or empty reply, or one containing ".php", counts as a failure. It sets phperror
		// and records the opcode and raw reply in strphperrorResult as
		// "opc:<code>|strResult:<reply>".
		string strResult = HttpRequest(NetworkManager.Instance.WebServerURL, ConvertPostRequestString(_requestStringList), false);
		//PhP에러 불러오기 문제 알리기.
		if(strResult == null || strResult.Contains(".php") || strResult == System.String.Empty)
		{
			phperror = true;
			strphperrorResult = "opc:" + (int)PACKET_RCV_OP_CODE.RCV_OPCODE_QUEST_CALC_LIFE + "|strResult:"+strResult;
			return false;
		}
		///PhP문제 없으면.--
		
		string[] arResult = null;
		ConvertResultString(strResult, ref arResult);
		
		// When DefaultErrorProcess rejects the reply, false comes back with player state
		// unchanged.
		if(DefaultErrorProcess(ref arResult,(int)PACKET_RCV_OP_CODE.RCV_OPCODE_QUEST_CALC_LIFE) == false)
		{
			return false;
		}
		
		int iRemainLife = GetResultInt("life",ref arResult);
		PlayerInfo.Life = iRemainLife;
		
		// 마지막 연료 소모 시간을 리턴
		int tmLastUse = GetResultInt("lifeusetime",ref arResult);
		PlayerInfo.LifeUseDateTime = (ulong)tmLastUse;
				
		int tmResult = GetResultInt("lifechargelefttime",ref arResult);
		// The charge time is stored exactly as received.
		m_tmChargeLifeTime = tmResult;

		return true;

	}	
	
	/// <summary>
	/// Asks the server to clear a stage's waiting time in exchange for medals.
	/// OnResetStageWaitingTimeByMedal handles the reply.
	/// </summary>
	public void ResetStageWaitingTimeByMedal(int iStageIndex)
	{
		GameManager.Instance.DisplayLog("ResetStageWaitingTimeByMedal");
		List<string> _requestStringList = new List<string>();
		
		ClearRequest(_requestStringList);
		AddRequest("opc", (int)PACKET_RCV_OP_CODE.RCV_OPCODE_QUEST_SKIPPAY, _requestStringList);
		AddRequest("uid", DeviceUniqueId, _requestStringList);
		AddRequest("spc", PlayerInfo.SPCode, _requestStringList);
		AddRequest("cat", PlayerInfo.AccessToken, _requestStringList);
		AddRequest("stage_idx", iStageIndex, _requestStringList);
		
		HttpRequestAsync((int)PACKET_RCV_OP_CODE.RCV_OPCODE_QUEST_SKIPPAY, NetworkManager.Instance.WebServerURL, ConvertPostRequestString(_requestStringList),false,false,99);		
	}
	private void OnResetStageWaitingTimeByMedal(ref string[] arResult)
	{
		GameManager.Instance.DisplayLog("OnResetStageWaitingTimeByMedal");

		int iIsReset = GetResultInt("is_reset",ref arResult);
		// The medal count changes only when is_reset is 1, but the UI receives the flag in every
		// case, so it hears about a refused reset too.
		if(iIsReset == 1)
		{
			int iMedal = GetResultInt("medal_left",ref arResult);
			PlayerInfo.Medal = iMedal;
		}
		GameManager.Instance.MainUI.MissionStageUI.ResetHiddenStageTime(iIsReset);
	}
#endregion
	
	#region OfferPackage
	
	/// <summary>
	/// Requests the current random offer; this call leaves out the trailing 99 that the mission
	/// requests pass.
	/// </summary>
	public void RequestOfferPackage()
	{
		GameManager.Instance.DisplayLog("RequestOfferPackage");
		List<string> _requestStringList = new List<string>();
		ClearRequest(_requestStringList);
		
		int iOpcode = (int)PACKET_RCV_OP_CODE.RCV_OPCODE_SELECTED_RANDOMOFFER;
		AddRequest("opc", iOpcode, _requestStringList);
		AddRequest("uid", DeviceUniqueId, _requestStringList);
		AddRequest("spc", PlayerInfo.SPCode, _requestStringList);
		AddRequest("cat", PlayerInfo.AccessToken, _requestStringList);
		
		HttpRequestAsync((int)PACKET_RCV_OP_CODE.RCV_OPCODE_SELECTED_RANDOMOFFER, NetworkManager.Instance.WebServerURL, ConvertPostRequestString(_requestStringList),false,false);
	}
	/// <summary>
	/// Builds a fresh OfferPackageInfo and hands it to OfferPackageUtil. Expiry is server time plus
	/// RemainTm seconds, so RemainTm 3600 expires one hour after the current server time. Items are
	/// parsed only when CanDP equals CAN_DISPLAY. They come as comma-separated "type:amount" pairs,
	/// so "A:500,B:3" gives two contents.
	/// </summary>
	public void OnRequestOfferPackage(ref string[] arResult)
	{
		GameManager.Instance.DisplayLog("OnRequestOfferPackage");
		int iOpcode = GetResultInt("opc", ref arResult);
		OfferPackageInfo newOfferInfo = new OfferPackageInfo();

		newOfferInfo.Initialize ();

		m_tmCurrentTime = (ulong)GetResultInt("servertime", ref arResult);
		m_tmCurrentWeek = (int)GetResultInt("serverweek", ref arResult);
		// The server clock is refreshed before GetServerTime is read below, so the expiry builds
		// on the time just received.
		RefreshServerTime( m_tmCurrentTime );
		
		newOfferInfo.nCanDisplay =GetResultInt("CanDP", ref arResult);
		newOfferInfo.nOfferId = GetResultInt("OfferID", ref arResult);
		string strTitle = GetResultString("Title", ref arResult);
		newOfferInfo.strTitle.Localize(strTitle);
		newOfferInfo.nDcRate = GetResultInt("DCRate", ref arResult);
		
		newOfferInfo.nRemainTime = GetResultInt("RemainTm", ref arResult); // 남은 시간
		DateTime now = Instance.GetServerTime();
		TimeSpan addTime = TimeSpan.FromSeconds(newOfferInfo.nRemainTime);
		newOfferInfo.expireDt = now + addTime;
		GameManager.Instance.DisplayLog ("OfferPack Resopns By ServerMgr : Currnet Date" + now.Date);
		GameManager.Instance.DisplayLog ("OfferPack Resopns By ServerMgr : Expire Date" + newOfferInfo.expireDt.Date);
		TimeSpan tsRemain = newOfferInfo.expireDt - Instance.GetServerTime();
		string strItems = GetResultString("Items", ref arResult);
		string[] stritems = null;
		Explode(",",strItems, ref stritems);
		if(newOfferInfo.nCanDisplay == (int)eCanDisplayType.CAN_DISPLAY)
		{
			if(stritems != null){
				for(int i = 0; i< stritems.Length; i++)
				{
					string[] stritem = null;
					Explode(":",stritems[i], ref stritem);
					if(stritem != null)
					{
						OfferPackageContents content = new OfferPackageContents();

						content.strItemType = stritem[0];
						// A non-numeric amount shows an invalid-response popup. The content is
						// still added, with nAmount left at 0 by TryParse.
						if (!int.TryParse(stritem[1], out content.nAmount))
						{
							GameManager.Instance.MainUI.StartSmallpopupUIByServerManager(string.Empty, StringDictionary.GetString("유효하지않은응답입니다"), false);	
						}
						newOfferInfo.ContentsList.Add(content);
					}
				}
			}
			else{
				GameManager.Instance.DisplayLog ("OfferPack Resopns By ServerMgr : Items List == null");
			}
		}
		else{
			GameManager.Instance.DisplayLog ("OfferPack Resopns By ServerMgr : Can Display == false");
		}
		// The package is handed on even when it may not be shown or has no contents, so the util
		// always receives the latest state.
		OfferPackageUtil.RefreshOfferPackageByServerManager(ref newOfferInfo);
	}
		
	#endregion
	
	#region tutorial
	/// <summary>
	/// Sends tutorial progress with the blocking HttpRequest. The category, sequence and four step
	/// values are also copied into PlayerInfomation; _tfst defaults to "NR".
	/// </summary>
	public void SendTutorialNum(int _nCat, int _nSeq, int _tucs, int _tuas, int _tups, int _tuts, string _tfst = "NR")
	{
		List<string> _requestStringList = new List<string>();
		
		ClearRequest(_requestStringList);
		AddRequest("opc", (int)PACKET_RCV_OP_CODE.RCV_OPCODE_TUTORIAL_INFO, _requestStringList);
		AddRequest("uid", DeviceUniqueId, _requestStringList);
		AddRequest("spc", PlayerInfo.SPCode, _requestStringList);
		AddRequest("cat", PlayerInfo.AccessToken, _requestStringList);
		AddRequest("tutn1", _nCat, _requestStringList);
		AddRequest("tutn2", _nSeq, _requestStringList);
		AddRequest("tfst", _tfst, _requestStringList);
		AddRequest("tucs", _tucs, _requestStringList);
		AddRequest("tuas", _tuas, _requestStringList);
		AddRequest("tups", _tups, _requestStringList);
		AddRequest("tuts", _tuts, _requestStringList);
		// Local tutorial state is set before the request goes out, so it holds the new values
		// whatever the server answers.
		PlayerInfomation.Instance.nTutorialCategory = _nCat;
		PlayerInfomation.Instance.nTutorialSequence = _nSeq;

		PlayerInfomation.Instance.TutorialCampaignStep = _tucs;
		PlayerInfomation.Instance.TutorialArenaStep = _tuas;
		PlayerInfomation.Instance.TutorialPlaneStep = _tups;
		PlayerInfomation.Instance.TutorialTurretStep = _tuts;

		
		string strResult = HttpRequest(NetworkManager.Instance.WebServerURL, ConvertPostRequestString(_requestStringList),false);
	}
	
	
	#endregion
	
	#region Change Language
	
	/// <summary>
	/// Sends the chosen language code as "ntc". OnChangeLanguage then reloads the string table.
	/// </summary>
	public void ChangeLanguage(string lancode)
	{
		List<string> _requestStringList = new List<string>();
		
		ClearRequest(_requestStringList);
		AddRequest("opc", (int)PACKET_RCV_OP_CODE.RCV_OPCODE_LANGUAGE_CHANGE, _requestStringList);
		AddRequest("uid", DeviceUniqueId, _requestStringList);
		AddRequest("spc", PlayerInfo.SPCode, _requestStringList);
		AddRequest("cat", PlayerInfo.AccessToken, _requestStringList);
		AddRequest("ntc", lancode, _requestStringList);
		
		HttpRequestAsync((int)PACKET_RCV_OP_CODE.RCV_OPCODE_LANGUAGE_CHANGE, NetworkManager.Instance.WebServerURL, ConvertPostRequestString(_requestStringList),true,false,99);
	}
	
	/// <summary>
	/// Clears the string dictionary, then loads the table from StringTable.cache if
	/// ReadDataTableFromFile accepts it for the hash in "sthf". If not, it downloads the file named
	/// by "sth" from the server's automake folder, reads it back from TempTable.cache with the same
	/// hash, and saves it as StringTable.cache. If that still yields nothing, PlayerInfo is reset
	/// and the method returns with the dictionary empty and the UI not told.
	/// </summary>
	private void OnChangeLanguage(ref string[] arResult)
	{
		// Cache String Table File Path
		string stringDataPath = GameManager.Instance.TableDataPath;
		
		StringDictionary.ClearDictionary();
		
		m_strStringDataFileHash = GetResultString("sthf",ref arResult);		
		string DBString = ReadDataTableFromFile(stringDataPath + "/StringTable.cache", m_strStringDataFileHash);		
		
		// Table File이 없거나 다를 경우.
		if(string.IsNullOrEmpty(DBString))
		{			
			string _strFileName = GetResultString("sth",ref arResult);
			_strFileName = _strFileName.Trim();
			string strGetURL = m_strServerURL  + "/automake/" + _strFileName;
			// Encryption is switched off only around this plain file download and switched back on
			// right after.
			IsEncryptedPart = false;
			DBString = HttpRequest(strGetURL,null,true );
			IsEncryptedPart = true;
			
			// Cache String Table File Path
			DBString = ReadDataTableFromFile(stringDataPath + "/TempTable.cache", m_strStringDataFileHash);				
			
			if(string.IsNullOrEmpty(DBString))
			{
				GameManager.Instance.GameMessage += "stringData is Empty";
				
				// Clear PlayerInfo
				PlayerInfo.Reset();

				return;
			}
			
			WriteDataTable(stringDataPath + "/StringTable.cache");
		}
		
		string[] arString = null;
		// Entries are separated by "*" and each is "index@text". "1203@Hello" goes under the int
		// key 1203, while "OK@Okay" and "0@x" go under the string keys "OK" and "0".
		Explode("*",DBString, ref arString);
		
		if(arString != null)
		{
			for(int i=0;i<arString.Length;++i)
			{
				string[] arData = null;
				Explode("@",arString[i], ref arData);
				
				if(arData != null)
				{
					int intIndex = 0;
					int.TryParse(arData[0], out intIndex);
					if (intIndex != 0)
					{
						// Each entry needs text after its "@", because arData[1] is read in both
						// branches.
						StringDictionary.SetDicDictionary(intIndex, arData[1]);
					}
					else if (!string.IsNullOrEmpty(arData[0]))
					{
						//index값이 0이나 파싱 불가능한 값(글자)일때
						StringDictionary.SetDicDictionary(arData[0], arData[1]);
					}
				}
			}
		}
		
		//메인UI마다 업데이트 호출하기
		GameManager.Instance.MainUI.ChangeLanCode();		
	}	
	
	#endregion
	
	#region tutChk

    // 1227_1 이미 지급 받지 않은 비행기,파일럿 Tutoral Bool값 메모리에 있는 것을 DB 지급받는 순간 바로 1로 전환한다 
    public void SendTutorialCheck( int _tutf , int _tutp , int _tuti)
    {
        // Sends the three tutorial check flags with the blocking HttpRequest and copies them into
        // PlayerInfomation before sending, whatever the reply.
        List<string> _requestStringList = new List<string>();

        ClearRequest(_requestStringList);
        AddRequest("opc", (int)PACKET_RCV_OP_CODE.RCV_OPCODE_TUTORIAL_CHECK_INFO, _requestStringList);
        AddRequest("uid", DeviceUniqueId, _requestStringList);
        AddRequest("spc", PlayerInfo.SPCode, _requestStringList);
        AddRequest("cat", PlayerInfo.AccessToken, _requestStringList);

        AddRequest("tutf", _tutf, _requestStringList);
        AddRequest("tutp", _tutp, _requestStringList);
        AddRequest("tuti", _tuti, _requestStringList);


        PlayerInfomation.Instance.TutorialFighterCheck = _tutf;
        PlayerInfomation.Instance.TutorialPilotCheck = _tutp;
        PlayerInfomation.Instance.TutorialIntroCheck = _tuti;

        string strResult = HttpRequest(NetworkManager.Instance.WebServerURL, ConvertPostRequestString(_requestStringList), false);
    }
    #endregion

    #region PrivetorSalesforce
    /// <summary>
    /// Blocks on a request that carries only the opcode and uid. It uses the same raw-text and
    /// DefaultErrorProcess checks as the fuel check. On success the "shard" and "lscents" strings
    /// are stored as received in AssetBundleManager.PrivetorInfo; on any failure they keep their
    /// old values.
    /// </summary>
    public void GetSalesforceInfo()
	{
		List<string> _requestStringList = new List<string>();
		
		ClearRequest(_requestStringList);
		AddRequest("opc", (int)PACKET_RCV_OP_CODE.RCV_OPCODE_GET_SFINFO, _requestStringList);
		AddRequest("uid", DeviceUniqueId, _requestStringList);
	
		
		string strResult = HttpRequest(NetworkManager.Instance.WebServerURL, ConvertPostRequestString(_requestStringList),false);
		//PhP에러 불러오기 문제 알리기.
		if(strResult == null || strResult.Contains(".php") || strResult == System.String.Empty)
		{
			phperror = true;
			strphperrorResult = "opc:" + (int)PACKET_RCV_OP_CODE.RCV_OPCODE_GET_SFINFO + "|strResult:"+strResult;
			GameManager.Instance.DisplayLog("ChoosePilot Error =" + strResult);
			return;
		}
		///PhP문제 없으면.--
		
		string[] arResult = null;
		ConvertResultString(strResult, ref arResult);
		
		if(DefaultErrorProcess(ref arResult,(int)PACKET_RCV_OP_CODE.RCV_OPCODE_GET_SFINFO) == false)
		{
			GameManager.Instance.DisplayLog("GetSalesforceInfo Error");
			return;
		}

		string strShardInfo = GetResultString("shard",ref arResult);
		string strLifetimeSpend = GetResultString("lscents",ref arResult);
		
		AssetBundleManager.PrivetorInfo.Shard = strShardInfo;
		AssetBundleManager.PrivetorInfo.LifetimeSpend = strLifetimeSpend;
	}

#endregion

	#region Rate
	/// <summary>
	/// Reports the rating action, sending PlayerInfo.UserId as "uid" where most other requests here
	/// send DeviceUniqueId. OnWhiteReview then reloads the player's info through RefreshMyInfo.
	/// </summary>
	public void WhiteReview()
	{
		List<string> _requestStringList = new List<string>();
		
		ClearRequest(_requestStringList);
		AddRequest("opc", (int)PACKET_RCV_OP_CODE.RCV_OPCODE_USER_RATE_P, _requestStringList);
		AddRequest("uid", PlayerInfo.UserId, _requestStringList);
		AddRequest("spc", PlayerInfo.SPCode, _requestStringList);
		AddRequest("cat", PlayerInfo.AccessToken, _requestStringList);
		
		HttpRequestAsync((int)PACKET_RCV_OP_CODE.RCV_OPCODE_USER_RATE_P, NetworkManager.Instance.WebServerURL, ConvertPostRequestString(_requestStringList),true,false);
	}
	private void OnWhiteReview ()
	{
		RefreshMyInfo ();
	}
	#endregion

	#region Server Revision

	/// <summary>
	/// A WebClient that carries the context of one asynchronous upload. When the upload finishes it
	/// logs any error and hides the communication UI, or passes the result bytes and stored context
	/// to ServerManager.Instance.OnResultCompleted. It then disposes itself, so each instance
	/// serves a single request.
	/// </summary>
	public class WebDownload : WebClient
	{
		/// <summary>
		/// These fields hold the values given to SetOPC and go unchanged to OnResultCompleted.
		/// </summary>
		int opc;
		bool IsgZip;
		int State;
		int ItemIndex;
		string UPgradestate;
		/// <summary>
		/// From SetOPC until the answer has been handed on: the client is no longer busy while its
		/// completion waits to run, and SetOPC's values belong to that answer until then.
		/// </summary>
		public volatile bool IsAnswerDue;

		public WebDownload() : this(1000)
		{}

		public WebDownload(int timeout)
		{
			this.Timeout = 1000;
		}
		public int Timeout { get;set;}

		/// <summary>
		/// Must run before the upload starts so the completion handler has the opcode. It also
		/// raises IsAnswerDue. The defaults are no gzip, state 99, item index 0 and no upgrade
		/// state.
		/// </summary>
		public void SetOPC(int _opc, bool _IsgZip = false, int _State = 99, int _ItemIndex = 0, string _UPgradestate = null)
		{
			opc = _opc;
			IsgZip = _IsgZip;
			State = _State;
			ItemIndex = _ItemIndex;
			UPgradestate = _UPgradestate;
			IsAnswerDue = true;
		}

		/// <summary>
		/// The base method is not called, so handlers attached to UploadValuesCompleted do not run.
		/// The result goes straight to ServerManager.
		/// </summary>
		protected override void OnUploadValuesCompleted(UploadValuesCompletedEventArgs e)
		{
			if(e.Error != null)
			{
				LogManager.ShowLog("e.Error : " + e.Error.ToString());
				
				ServerManager.Instance.HideCommunicationUI(false);
			}
			
			else
			{
				ServerManager.Instance.OnResultCompleted(e.Result, opc, IsgZip, State, ItemIndex, UPgradestate);
			}
			// Cleared on both the error and success paths, after the answer has been handed on.
			IsAnswerDue = false;
			// The client disposes itself after its one answer.
			this.Dispose();
		}
		protected override void OnDownloadDataCompleted(DownloadDataCompletedEventArgs e)
		{
			// Download completions keep WebClient's standard behaviour.
			base.OnDownloadDataCompleted(e);
		}
		
	}
#endregion
}
