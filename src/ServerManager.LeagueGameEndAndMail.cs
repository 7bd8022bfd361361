/*
 * Builds and sends the server requests for league rank lists, the league reward list, the message
 * switch, battle end, mail refresh, fuel gifts and gift receipt, and parses key/value replies into
 * DataTable, PlayerInfo and GameManager state before refreshing the UI. Each request starts from
 * an empty list holding the opcode, device ID, SP code and access token, adds call-specific fields
 * and posts them to the web server URL, with the same opcode as the first HttpRequestAsync
 * argument. Handlers search the reply array by key with GetResultInt and GetResultString,
 * splitting nested lists with Explode on '|', ',' and ':'. IsRegularLeagueSeasonEnd is set when
 * the regular-league rank request goes out, then read and cleared by OnSetRegularLeagueRankList,
 * so that request must come before its handler. MsgRefresh instead takes the reply string straight
 * from HttpRequest and parses it in place.
 */
using UnityEngine;
using System;
using System.Text;
using System.Collections.Generic;

public partial class ServerManager : MonoBehaviour
{
    /// <summary>
    /// Rebuilds m_LeagueRankList from a pre-league rank reply and records the player's own
    /// pre-league rank before showing the Topgun league rank UI. The rank list is '|'-separated
    /// entries, each a ','-separated set of KEY:value pairs. The rank count key, not the number of
    /// entries, bounds the loop, so that count must not exceed the number of entries.
    /// </summary>
    private void OnSetPreLeagueRankList(ref string[] arResult)
	{
		GameManager.Instance.DisplayLog("OnSetPreLeagueRankList()");

		// init all contents
		DataTable.Instance.m_LeagueRankList.Clear();
		
		int nLeagurRankCount = GetResultInt("preleague_rankcnt", ref arResult);
		GameManager.Instance.DisplayLog("OnSetPreLeagueRankList()->nLeagurRankCount : " + nLeagurRankCount);
		
		string[] strRankList = null;
		
		// If Explode leaves the array null, the list stays empty, but the player's rank is still
		// read and the UI still refreshed.
		Explode("|", GetResultString("preleague_ranklist", ref arResult), ref strRankList);
		if(strRankList != null) 
		{
			for( int i = 0; i < nLeagurRankCount; ++i )
			{
				string strRank = strRankList[i];
				
				string[] strUserRankData = null;
				
				Explode(",", strRank, ref strUserRankData);
				if(strUserRankData != null) 
				{
					FriendData friendinfo;
					
					// Entries whose ID equals the reserved admin ID are skipped, so they never
					// reach the rank list.
					string strID = GetResultString("ID", ref strUserRankData, ":");
					if( strID != "valvoto_admin" )
					{
						friendinfo = new FriendData();
						
						// League rank and score come from PRELEAGUERANK and SCORE here and from
						// RLRANK and RATING in the regular-league parse, so one set of FriendData
						// fields serves both lists.
						friendinfo.GScore = GetResultInt("GSCORE", ref strUserRankData, ":");
						friendinfo.GRank = GetResultInt("GRANK", ref strUserRankData, ":");
						friendinfo.LeagueRank = GetResultInt("PRELEAGUERANK", ref strUserRankData, ":");
						friendinfo.LeagueScore = GetResultInt("SCORE", ref strUserRankData, ":");
						
						friendinfo.UID     		 		= GetResultString("UID", ref strUserRankData, ":");
						friendinfo.UserUniqueID 		= GetResultString("ID", ref strUserRankData, ":");
						friendinfo.Level	 			= GetResultInt("LV", ref strUserRankData, ":");
						friendinfo.TopScore 			= GetResultInt("HS", ref strUserRankData, ":");
						friendinfo.RecentScore 			= GetResultInt("RS", ref strUserRankData, ":");
						friendinfo.LastWeekTopScore 	= GetResultInt("LWRS", ref strUserRankData, ":");
						friendinfo.ConsecutiveVictoryCount	= GetResultInt("CVC", ref strUserRankData, ":");
						friendinfo.FighterIdx 			= GetResultInt("FIDX", ref strUserRankData, ":");
						friendinfo.TurretIdx 			= GetResultInt("TIDX", ref strUserRankData, ":");
						friendinfo.PilotIdx 			= GetResultInt("PIDX", ref strUserRankData, ":");
						friendinfo.SkinIdx 				= GetResultInt("SIDX", ref strUserRankData, ":");
						// The message, gift and PPI switches are not in the reply and are fixed at
						// 1 for every rank entry.
						friendinfo.MsgSwitch			= 1;
						friendinfo.GiftSwitch			= 1;
						friendinfo.RecordWeek			= GetResultInt("WK", ref strUserRankData, ":");
						friendinfo.ThisWeek				= GetResultInt("TW", ref strUserRankData, ":");
						friendinfo.PPISwitch			= 1;
						friendinfo.UserNickname = GetResultString("NICK", ref strUserRankData, ":");
						friendinfo.NextSendLifeLeftSec	= GetResultInt("NM", ref strUserRankData, ":");
						
						// Keeps out an entry that the list's Contains already reports as present.
						if(DataTable.Instance.m_LeagueRankList.Contains(friendinfo) == false)
						{
							DataTable.Instance.m_LeagueRankList.Add(friendinfo);
						}
					}
				}			
			}
		}
		
		int nLeagueMyRank = 0;
		// TryParse sets the out value to 0 when the key is missing or not a number, so a bad reply
		// records rank 0.
		int.TryParse(GetResultString("preleague_myrank", ref arResult), out nLeagueMyRank);
		PlayerInfo.PreLeagueMyRank = nLeagueMyRank;
		GameManager.Instance.DisplayLog("PlayerInfo.PreLeagueMyRank: " + PlayerInfo.PreLeagueMyRank.ToString());
		
		GameManager.Instance.MainUI.SetLeagueRankUI(GameMode.GameMode_TopgunLeagueBattle);
	}

	/// <summary>
	/// Asks the server, with opcode 212, for the regular-league rank list. With both bounds
	/// non-zero, e.g. (1, 50), it adds rlrankstart and rlrankend and sets IsRegularLeagueSeasonEnd,
	/// which makes the reply open the season-end reward UI. If either bound is 0, e.g. (0, 50), no
	/// range is sent and the flag stays false.
	/// </summary>
	public void SetRegularLeagueRankList(int RankStart = 0, int RankEnd = 0)
	{
		GameManager.Instance.DisplayLog("SetRegularLeagueRankList()");
		
		List<string> reqList = new List<string>();
		ClearRequest(reqList);
		AddRequest("opc", 212, reqList);
		AddRequest("uid", this.DeviceUniqueId, reqList);
		AddRequest("spc", PlayerInfo.SPCode, reqList);
		AddRequest("cat", PlayerInfo.AccessToken, reqList);

		// Cleared first so a flag left over from an earlier ranged request does not carry into
		// this one.
		IsRegularLeagueSeasonEnd = false;

		if(RankStart != 0 && RankEnd != 0)
		{
			AddRequest("rlrankstart", RankStart, reqList);
			AddRequest("rlrankend", RankEnd, reqList);
			IsRegularLeagueSeasonEnd = true;
		}

		HttpRequestAsync(212, NetworkManager.Instance.WebServerURL, ConvertPostRequestString(reqList), false, false);
	}
	
	/// <summary>
	/// Rebuilds m_LeagueRankList from a regular-league reply in the same entry format as the
	/// pre-league one. It then stores the player's grade, grade name, rank, rating and state, and
	/// chooses between a popup, the rank UI and the season-end reward UI using
	/// IsRegularLeagueSeasonEnd and the batch key.
	/// </summary>
	private void OnSetRegularLeagueRankList(ref string[] arResult)
	{
		GameManager.Instance.DisplayLog("OnSetRegularLeagueRankList()");
		
		// init all contents
		DataTable.Instance.m_LeagueRankList.Clear();
		
		int nLeagurRankCount = GetResultInt("regularleague_rankcnt", ref arResult);
		GameManager.Instance.DisplayLog("OnSetPreLeagueRankList()->nLeagurRankCount : " + nLeagurRankCount);
		
		string[] strRankList = null;
		
		Explode("|", GetResultString("regularleague_ranklist", ref arResult), ref strRankList);
		if(strRankList != null) 
		{
			for( int i = 0; i < nLeagurRankCount; ++i )
			{
				string strRank = strRankList[i];
				
				string[] strUserRankData = null;
				
				Explode(",", strRank, ref strUserRankData);
				if(strUserRankData != null) 
				{
					FriendData friendinfo;
					
					string strID = GetResultString("ID", ref strUserRankData, ":");
					if( strID != "valvoto_admin" )
					{
						friendinfo = new FriendData();
						
						friendinfo.GScore = GetResultInt("GSCORE", ref strUserRankData, ":");
						friendinfo.GRank = GetResultInt("GRANK", ref strUserRankData, ":");
						friendinfo.LeagueRank = GetResultInt("RLRANK", ref strUserRankData, ":");
						friendinfo.LeagueScore = GetResultInt("RATING", ref strUserRankData, ":");
						
						friendinfo.UID     		 		= GetResultString("UID", ref strUserRankData, ":");
						friendinfo.UserUniqueID 		= GetResultString("ID", ref strUserRankData, ":");
						friendinfo.Level	 			= GetResultInt("LV", ref strUserRankData, ":");
						friendinfo.TopScore 			= GetResultInt("HS", ref strUserRankData, ":");
						friendinfo.RecentScore 			= GetResultInt("RS", ref strUserRankData, ":");
						friendinfo.LastWeekTopScore 	= GetResultInt("LWRS", ref strUserRankData, ":");
						friendinfo.ConsecutiveVictoryCount	= GetResultInt("CVC", ref strUserRankData, ":");
						friendinfo.FighterIdx 			= GetResultInt("FIDX", ref strUserRankData, ":");
						friendinfo.TurretIdx 			= GetResultInt("TIDX", ref strUserRankData, ":");
						friendinfo.PilotIdx 			= GetResultInt("PIDX", ref strUserRankData, ":");
						friendinfo.SkinIdx 				= GetResultInt("SIDX", ref strUserRankData, ":");
						friendinfo.MsgSwitch			= 1;
						friendinfo.GiftSwitch			= 1;
						friendinfo.RecordWeek			= GetResultInt("WK", ref strUserRankData, ":");
						friendinfo.ThisWeek				= GetResultInt("TW", ref strUserRankData, ":");
						friendinfo.PPISwitch			= 1;
						friendinfo.UserNickname = GetResultString("NICK", ref strUserRankData, ":");
						friendinfo.NextSendLifeLeftSec	= GetResultInt("NM", ref strUserRankData, ":");
						
						if(DataTable.Instance.m_LeagueRankList.Contains(friendinfo) == false)
						{
							DataTable.Instance.m_LeagueRankList.Add(friendinfo);
						}
					}
				}			
			}
		}
		
		int nLeagueGrade = 0;
		// An unparsable or missing grade becomes 0 and is therefore named Rookie below.
		int.TryParse(GetResultString("regularleague_mygrade", ref arResult), out nLeagueGrade);
		PlayerInfo.RegularLeagueGrade = nLeagueGrade;
		
		// Grades 0 to 4 map to names, e.g. grade 3 gives Veteran; any other grade leaves
		// RegularLeagueName as it was.
		switch(PlayerInfo.RegularLeagueGrade)
		{
		case 0:
			PlayerInfo.RegularLeagueName = "Rookie";
			break;
		case 1:
			PlayerInfo.RegularLeagueName = "Junior";
			break;
		case 2:
			PlayerInfo.RegularLeagueName = "Senior";
			break;
		case 3:
			PlayerInfo.RegularLeagueName = "Veteran";
			break;
		case 4:
			PlayerInfo.RegularLeagueName = "Ace";
			break;
		}
		
		int nLeagueMyRank = 0;
		int.TryParse(GetResultString("regularleague_myrank", ref arResult), out nLeagueMyRank);
		PlayerInfo.RegularLeagueMyRank = nLeagueMyRank;

		int nLeagueMyRating = 0;
		int.TryParse(GetResultString("regularleague_myrating", ref arResult), out nLeagueMyRating);
		PlayerInfo.RegularLeagueMyRating = nLeagueMyRating;
		
		int nLeagueMyState = 0;
		int.TryParse(GetResultString("regularleague_mystate", ref arResult), out nLeagueMyState);
		PlayerInfo.RegularLeagueState = nLeagueMyState;

		GameManager.Instance.DisplayLog("RegularLeague: Rank <" + PlayerInfo.RegularLeagueMyRank.ToString() + "> State <" + PlayerInfo.RegularLeagueState.ToString()  + "> Rating <" + PlayerInfo.RegularLeagueMyRating.ToString()  + "> LeagueName <" + PlayerInfo.RegularLeagueName + ">");
		  
		// A batch value of 1 outside the season-end flow shows a popup with the string looked up
		// by that key and returns before any rank UI is set. The rank list and player fields above
		// are already updated by then, and since the flag is false on this path, skipping the
		// reset below leaves nothing stale.
		if(!IsRegularLeagueSeasonEnd)
		{
			int nLeagueBatch = GetResultInt("regularleague_batch", ref arResult);
			if(nLeagueBatch == 1)
			{
				GameManager.Instance.MainUI.StartSmallopupUI(string.Empty, StringDictionary.GetString("격추왕리그정산중입니다") ,false);
				return;
			}
		}

		// The season-end flag set by SetRegularLeagueRankList picks the reward screen over the
		// rank screen.
		if(!IsRegularLeagueSeasonEnd)
		{
			GameManager.Instance.MainUI.SetLeagueRankUI(GameMode.GameMode_RegularLeagueBattle);
		}
		else
		{
			GameManager.Instance.MainUI.SetLeagueSeasonEndWithRewardUI();
		}

		// Cleared after use so a reply handled later opens the normal rank UI unless a new ranged
		// request sets it again.
		IsRegularLeagueSeasonEnd = false;
	}
	
	/// <summary>
	/// Requests the regular-league reward list with opcode 213, sending only the common identity
	/// fields.
	/// </summary>
	public void SetRegularLeagueRewardList()
	{
		GameManager.Instance.DisplayLog("SetRegularLeagueRewardList()");
		
		List<string> reqList = new List<string>();
		ClearRequest(reqList);
		AddRequest("opc", 213, reqList);
		AddRequest("uid", this.DeviceUniqueId, reqList);
		AddRequest("spc", PlayerInfo.SPCode, reqList);
		AddRequest("cat", PlayerInfo.AccessToken, reqList);
		
		HttpRequestAsync(213, NetworkManager.Instance.WebServerURL, ConvertPostRequestString(reqList), false, false);
	}
	
	public void OnSetRegularLeagueRewardList(ref string[] arResult)
	{
		GameManager.Instance.DisplayLog("OnSetRegularLeagueRewardList()");
		
		// The reward data is kept unparsed as the raw rlrd string before the reward UI is opened.
		PlayerInfo.RegularLeagueRewardData = GetResultString("rlrd", ref arResult);
		
		GameManager.Instance.MainUI.SetLeagueRewardUI();
	}

	/// <summary>
	/// Sends opcode 316 with the given state string as arg1, passed through without any local
	/// check.
	/// </summary>
	public void MsgSwitch(string state)
	{
		List<string> reqList = new List<string>();

		ClearRequest(reqList);

		AddRequest("opc", 316, reqList);
		AddRequest("uid", this.DeviceUniqueId, reqList);
		AddRequest("spc", PlayerInfo.SPCode, reqList);
		AddRequest("cat", PlayerInfo.AccessToken, reqList);
		AddRequest("arg1", state, reqList);

		HttpRequestAsync(316, NetworkManager.Instance.WebServerURL, ConvertPostRequestString(reqList), true, false);
	}

    /// <summary>
    /// Reports a finished battle with opcode 401. The f keys carry the result strings as given, the
    /// log keys carry combat statistics, the two network status keys carry alive or dead from the
    /// end flags, and xcv carries a '|'-joined set of adjusted player values. Parameters with
    /// defaults send 0 when the caller omits them.
    /// </summary>
    public void GameEnd(bool PlayerNormalEnd, bool EnemyNormalEnd, string strGameType, string strUsedItems, string strTargetSPC, string strTargetUserID, string strTargetUserNick, string strBotID, string strVictory, string strScore, string strGold, string strExp, string strPlayTime,
        int userGearScore, int enemyGearScore, int turretDamage, int turretAccuracy, int turretOverheatCount, int turretBodyHitCount, int turretWingHitCount, int missileDamage, int missileLaunchCount, int missileDodgeCount, int missile2LevelLaunchCount, int missile3LevelLaunchCount, int PlayerRemainHP, int EnemyRemainHP, int PlayerTurretDamage, int PlayerMissileDamage, string BattleRank, int pmoney, int pmedal, int plevel, int pexp, int php, int pturret, int pfighter, int iStageIndex,
        int PlayerTurretACCDamage = 0, int PlayerTurretMaxDamage = 0, int PlayerMissileACCDamage = 0, int PlayerMissileMaxDamage = 0, int EnemyTurretACCDamage = 0, int EnemyTurretMaxDamage = 0, int EnemyMissileACCDamage = 0, int EnemyMissileMaxDamage = 0, int PlayerTotalHp = 0, int EnemyTotalHp = 0,
        int AccumulateDestroyPlane = 0, int AccumulateBulletHit = 0, int AccumulateMissileHit = 0, int AccumulateDamage = 0, int AccumulateEvasion = 0)
    {
        GameManager.Instance.DisplayLog("GameEnd(" + strGameType + "," + strUsedItems + "........)");

		List<string> reqList = new List<string>();
		ClearRequest(reqList);
		AddRequest("opc", 401, reqList);
		AddRequest("uid", this.DeviceUniqueId, reqList);
		AddRequest("spc", PlayerInfo.SPCode, reqList);
		AddRequest("cat", PlayerInfo.AccessToken, reqList);

		AddRequest("fst",		strGameType, reqList);
		AddRequest("fui",		strUsedItems, reqList);
		AddRequest("fts",		strTargetSPC, reqList);
		AddRequest("fti",		strTargetUserID, reqList);
		AddRequest("ftn",		strTargetUserNick, reqList);
		AddRequest("fbi",		strBotID, reqList);
		AddRequest("fvd",		strVictory, reqList);
		AddRequest("fsc",		strScore, reqList);
		AddRequest("fgd",		strGold, reqList);
		AddRequest("fep",		strExp, reqList);
		AddRequest("fpt",		strPlayTime, reqList);

		AddRequest("logmgs", userGearScore, reqList);
		AddRequest("logtgs", enemyGearScore, reqList);
		AddRequest("logtd", turretDamage, reqList);
		AddRequest("logthp", turretAccuracy, reqList);
        AddRequest("logtoc", turretOverheatCount, reqList);
        AddRequest("logtbhc", turretBodyHitCount, reqList);
        AddRequest("logtwhc", turretWingHitCount, reqList);

		AddRequest("logmfc", missileLaunchCount, reqList);
		AddRequest("logmec", missileDodgeCount, reqList);

        AddRequest("logmtsc", missile2LevelLaunchCount, reqList);
        AddRequest("logmhsc", missile3LevelLaunchCount, reqList);

		AddRequest("logmd", missileDamage, reqList);

		AddRequest("fmh", PlayerRemainHP, reqList);
		AddRequest("fth", EnemyRemainHP, reqList);

        AddRequest("logrecvtd", PlayerTurretACCDamage, reqList);
		AddRequest("logrecvmd", PlayerMissileMaxDamage, reqList);

		AddRequest("frank", BattleRank, reqList);

		AddRequest("logrecvacctd", PlayerTurretACCDamage, reqList);
		AddRequest("logrecvtoptd", PlayerTurretMaxDamage, reqList);
		AddRequest("logrecvtopmd", PlayerMissileMaxDamage, reqList);
		AddRequest("logrecvaccmd", PlayerMissileACCDamage, reqList);
		AddRequest("logsendacctd", EnemyTurretACCDamage, reqList);
		AddRequest("logsendtoptd", EnemyTurretMaxDamage, reqList);
		AddRequest("logsendaccmd", EnemyMissileACCDamage, reqList);
		AddRequest("logsendtopmd", EnemyMissileMaxDamage, reqList);
		AddRequest("logmytotalhp", PlayerTotalHp, reqList);
		AddRequest("logtargettotalhp", EnemyTotalHp, reqList);

		AddRequest("fcd", AccumulateDestroyPlane, reqList);
		AddRequest("fcbh", AccumulateBulletHit, reqList);
		AddRequest("fcmh", AccumulateMissileHit, reqList);
		AddRequest("fcd", AccumulateDamage, reqList);
		AddRequest("fce", AccumulateEvasion, reqList);

		// True becomes alive and false becomes dead, e.g. PlayerNormalEnd false sends
		// mynetstatus=dead.
		string strstatus = PlayerNormalEnd ? "alive" : "dead";
		AddRequest("mynetstatus", strstatus, reqList);
		string strstatustarget = EnemyNormalEnd ? "alive" : "dead";
		AddRequest("targetnetstatus", strstatustarget, reqList);
		GameManager.Instance.DisplayLog("IsPlayerNomalEnd:" + strstatus);
		GameManager.Instance.DisplayLog("IsEnemyNormalEnd:" + strstatustarget);

		string strostype = "P";
		
		strostype = "A";

		// logostype is sent as A, the value assigned last.
		AddRequest("logostype", strostype, reqList);

		// Each value is offset by its matching XmanKey field: money, medal, level, exp and hp add
		// it, while turret and fighter subtract it. For example, pmoney 100 with XmanKeypmoney 7
		// gives 107, and pturret 20 with XmanKeyptur 3 gives 17.
		int nmoney = pmoney + XmanKeypmoney;
		int nmedal = pmedal + XmanKeypmedal;
		int nlevel = plevel + XmanKeyplevel;
		int nexp = pexp + XmanKeypexp;
		int nhp = php + XmanKeyphp;
		int nturret = pturret - XmanKeyptur;
		int nair = pfighter - XmanKeypair;

		// Joined in the order money|medal|level|exp|turret|fighter, e.g. 107|5|12|300|17|4.
		string strxcv = nmoney + "|" + nmedal + "|" + nlevel + "|"+ nexp  + "|" + nturret + "|" + nair;
		AddRequest("xcv", strxcv, reqList);

		AddRequest("stage_idx", iStageIndex, reqList);


		// HttpRequest
		HttpRequestAsync(401, NetworkManager.Instance.WebServerURL, ConvertPostRequestString(reqList),false,false);
    }

	/// <summary>
	/// Applies a battle-end reply: player info and inventory, life and server timing, league scores
	/// for Topgun or regular-league battles, event rewards queued into m_EventResult, the victory
	/// reward, the win flag, random battle, level-up and friendship data, and a pilot card
	/// level-up. It then shows the battle result and deletes the stored game-end info, and both of
	/// those calls come after every field is set.
	/// </summary>
	private void OnGameEnd(ref string[] arResult)
	{
		string[] strPInfo = null;
		Explode("|", GetResultString("pinf", ref arResult), ref strPInfo);
		if (strPInfo != null) SetPlayerInfo(ref strPInfo); // 물론 디폴트 처리 실패해도 상관 없음.

		string[] strInven = null;
		// Inventory is read from the Inven key inside the '|'-split player info, with ':' between
		// key and value, then split on ','.
		Explode(",", GetResultString("Inven", ref strPInfo, ":"), ref strInven);
		if (strInven != null) SetInven(ref strInven); // 물론 디폴트 처리 실패해도 상관 없음.


		PlayerInfo.LifeUseDateTime = (ulong)GetResultInt("lifeusetime", ref arResult);

		m_tmChargeLifeTime = GetResultInt("lifechargelefttime", ref arResult);
        m_tmVicResetTime = (ulong)GetResultInt("cvt", ref arResult);
        m_tmCurrentTime = (ulong)GetResultInt("servertime", ref arResult);
		m_tmCurrentWeek = GetResultInt("serverweek", ref arResult);
		RefreshServerTime(m_tmCurrentTime);

		// Each event flag equals 1 when that event paid a reward, and its detail keys are read
		// only inside the matching branch below. The branches run in the order vc, cvc, pt, pc and
		// add EventType 2, 3, 0 and 1 to m_EventResult.
		int nevtptreward = GetResultInt("evt_ptreward", ref arResult);
		int nevtpcreward = GetResultInt("evt_pcreward", ref arResult);
		int nevtvcreward = GetResultInt("evt_vcreward", ref arResult);
		int nevtcvcreward = GetResultInt("evt_cvcreward", ref arResult);

		string sVictory = GetResultString("victorytype", ref arResult);

		// At most one league branch runs, chosen by BattleType; other battle types leave the
		// league and score fields untouched here.
		if(GameManager.Instance.BattleType == GameManager.BattleTypeTAG.Topgun)
		{
			int nLeagueRank = 0;
			string strPreLeagueMyRank = GetResultString("preleague_myrank", ref arResult);
			// A missing or non-numeric rank is logged and stored as 0, since TryParse sets the out
			// value to 0 on failure.
			if (!int.TryParse(strPreLeagueMyRank, out nLeagueRank))
			{
				GameManager.Instance.DisplayLog("preleague MyLeagueRank : nodata :" + strPreLeagueMyRank);
			}
			PlayerInfo.PreLeagueMyRank = nLeagueRank;

			GameManager.Instance.LevelScore = GetResultInt("preleague_level_score", ref arResult);
			GameManager.Instance.BattleRankScore = GetResultInt("preleague_rank_score", ref arResult);
			GameManager.Instance.TotalScore = GetResultInt("preleague_sum_score", ref arResult);

			PlayerInfo.PreLeagueAccumulateScore = GetResultInt("preleague_total_score", ref arResult);
		}
		else if(GameManager.Instance.BattleType == GameManager.BattleTypeTAG.RegularLeague)
		{
			int nLeagueRank = 0;
			string strRegularLeagueMyRank = GetResultString("regularleague_myrank", ref arResult);
			if (!int.TryParse(strRegularLeagueMyRank, out nLeagueRank))
			{
				GameManager.Instance.DisplayLog("regularleague MyLeagueRank : nodata :" + strRegularLeagueMyRank);
			}
			PlayerInfo.RegularLeagueMyRank = nLeagueRank;

			PlayerInfo.RegularLeagueGrade = GetResultInt("regularleague_mygrade", ref arResult);
			PlayerInfo.RegularLeagueMyRating = GetResultInt("regularleague_myrating", ref arResult);
			PlayerInfo.RegularLeagueUniqueId = GetResultInt("regularleague_id", ref arResult);

			// Regular-league battles use the rating as the accumulated score, and TotalScore below
			// takes TotalRating, so TotalScore holds the rating rather than a summed score.
			PlayerInfo.RegularLeagueAccumulateScore = PlayerInfo.RegularLeagueMyRating;

			GameManager.Instance.LevelScore = GetResultInt("regularleague_level_score", ref arResult);
			GameManager.Instance.BattleRankScore = GetResultInt("regularleague_rank_score", ref arResult);

			GameManager.Instance.TotalRating = GetResultInt("regularleague_total_rating", ref arResult);			
			GameManager.Instance.GainRating = GetResultInt("regularleague_rating", ref arResult);

			GameManager.Instance.TotalScore = GameManager.Instance.TotalRating;
		}


		if (nevtvcreward == 1)
		{
			string sevtvcrewardtype = GetResultString("evt_vcrewardtype", ref arResult);
			int nevtvcrewardamount = GetResultInt("evt_vcrewardamount", ref arResult);
			string sevttitle = GetResultString("evt_vctitle", ref arResult);

			EventResult ei = new EventResult();
			StringAdmin temptitle2 = new StringAdmin();	
			// Titles arrive URL-escaped and are unescaped as UTF-8 before localization.
			temptitle2.Localize(WWW.UnEscapeURL(sevttitle, Encoding.UTF8));
			ei.EventTitle = temptitle2.Get();	

			ei.EventType = 2;
			ei.EventRewardType = sevtvcrewardtype;
			ei.nEventRewardAmount = nevtvcrewardamount;

			GameManager.Instance.m_EventResult.Add(ei);
		}

		if (nevtcvcreward == 1)
		{
			string sevtcvcrewardtype = GetResultString("evt_cvcrewardtype", ref arResult);
			int nevtcvcrewardamount = GetResultInt("evt_cvcrewardamount", ref arResult);
			string sevttitle = GetResultString("evt_cvctitle", ref arResult);
			string sevtsubtitle = GetResultString("evt_cvcsubtitle", ref arResult);
			int nevtispopup = GetResultInt("evt_cvcispopup", ref arResult);
			string fevtpopupurl = GetResultString("evt_cvcpopupurl", ref arResult);
			string fevtpopupmsg = GetResultString("evt_cvcpopupmsg", ref arResult);

			// Popup URLs arrive with _AND_ and _EQUAL_ in place of & and =, e.g.
			// page_EQUAL_1_AND_x_EQUAL_2 becomes page=1&x=2. Null or empty URLs are left as they
			// are.
			if(fevtpopupurl != null && fevtpopupurl != string.Empty) 
			{
				if(fevtpopupurl.Contains("_AND_")) {
					fevtpopupurl = fevtpopupurl.Replace("_AND_","&");
				}
				if(fevtpopupurl.Contains("_EQUAL_")) {
					fevtpopupurl = fevtpopupurl.Replace("_EQUAL_","=");
				}
			}

			// evt_cvcispopup 0 queues an EventType 3 result titled by the unescaped subtitle, and
			// 1 stores a popup message and URL on GameManager. Any other value does neither and
			// leaves CVCPromotionEventPopupSwitch unchanged.
			if (nevtispopup == 0)
			{
				EventResult ei = new EventResult();
				StringAdmin temptitle2 = new StringAdmin();	
				
				temptitle2.Localize(WWW.UnEscapeURL(sevtsubtitle, Encoding.UTF8));
				ei.EventTitle = temptitle2.Get();

				ei.EventType = 3;
				ei.EventRewardType = sevtcvcrewardtype;
				ei.nEventRewardAmount = nevtcvcrewardamount;

				GameManager.Instance.CVCPromotionEventPopupSwitch = false;
				GameManager.Instance.m_EventResult.Add(ei);
			}
			else if(nevtispopup == 1)
			{
				GameManager.Instance.CVCPromotionEventPopupSwitch = true;
				StringAdmin temptitle2 = new StringAdmin();	
				
				// The popup message is read from the reply again and localized without URL
				// unescaping.
				temptitle2.Localize(GetResultString("evt_cvcpopupmsg", ref arResult));
				GameManager.Instance.CVCPromotionEventString = temptitle2.Get();
				GameManager.Instance.CVCPromotionEventURL	 = fevtpopupurl;
			}
		}

		if (nevtptreward == 1)
		{
			string sevtptrewardtype = GetResultString("evt_ptrewardtype", ref arResult);
			int nevtptrewardamount = GetResultInt("evt_ptrewardamount", ref arResult);
			string sevttitle = GetResultString("evt_pttitle", ref arResult);

			EventResult ei = new EventResult();
			StringAdmin temptitle2 = new StringAdmin();
			
			temptitle2.Localize(WWW.UnEscapeURL(sevttitle, Encoding.UTF8));
			ei.EventTitle =temptitle2.Get();

			ei.EventType = 0;
			ei.EventRewardType = sevtptrewardtype;
			ei.nEventRewardAmount = nevtptrewardamount;
			GameManager.Instance.m_EventResult.Add(ei);
		}

		if (nevtpcreward == 1)
		{
			string sevtpcrewardtype = GetResultString("evt_pcrewardtype", ref arResult);
			int nevtpcrewardamount = GetResultInt("evt_pcrewardamount", ref arResult);
			string sevttitle = GetResultString("evt_pctitle", ref arResult);

			EventResult ei = new EventResult();
			StringAdmin temptitle2 = new StringAdmin();
			
			temptitle2.Localize(WWW.UnEscapeURL(sevttitle, Encoding.UTF8));
			ei.EventTitle = temptitle2.Get();

			ei.EventType = 1;
			ei.EventRewardType = sevtpcrewardtype;
			ei.nEventRewardAmount = nevtpcrewardamount;
			GameManager.Instance.m_EventResult.Add(ei);
		}

		// OriginCVCCount is set before the victory check below, which uses it to index the global
		// message data.
		GameManager.Instance.OriginCVCCount = GetResultInt("cvc", ref arResult);

		string strCVCItemType = null;
		int nCVCItemcnt = 0;
		
		// Mission stages take their reward from reward_item and reward_count, along with message,
		// popup and play-count settings; other battles take it from cvcrewardtype and
		// cvcrewardamount.
		if (GameManager.Instance.BattleType == GameManager.BattleTypeTAG.MissionStage)
		{
			strCVCItemType = GetResultString("reward_item", ref arResult);
			nCVCItemcnt = GetResultInt("reward_count", ref arResult);

			GameManager.Instance.m_CVCRewardClass.nCVCRewardIsMessage = GetResultInt("reward_is_message", ref arResult);
			GameManager.Instance.m_CVCRewardClass.nCVCRewardPopupIndex = GetResultInt("reward_popup_idx", ref arResult);

            GameManager.Instance.iPlayCount = GetResultInt("play_count", ref arResult);
		}
		else
		{
			strCVCItemType = GetResultString("cvcrewardtype", ref arResult);
			nCVCItemcnt = GetResultInt("cvcrewardamount", ref arResult);
		}

		// A null type or the string 0 means no reward and clears VicRewardItem; in that case the
		// reward class keeps its previous type and amount.
		if (strCVCItemType != null && strCVCItemType != "0")
		{
			GameManager.Instance.m_CVCRewardClass.CVCRewardType = strCVCItemType;
			GameManager.Instance.m_CVCRewardClass.nCVCRewardAmount = nCVCItemcnt;
			GameManager.Instance.VicRewardItem = true;
		}
		else GameManager.Instance.VicRewardItem = false;
		
		// Only the exact string VIC counts as a win; any other or missing victorytype sets the
		// loss state.
		if (sVictory == "VIC")
		{
			GameManager.Instance.IsPlayerWinOnBattle = true;
		
			// The check runs before m_GlobalMessageData is indexed by VICTORY and the victory
			// count, so the lookup happens only for counts that CheckTypeGlobalValue accepts.
			if(AssetBundleManager.CheckTypeGlobalValue(EGlobalMessageType.VICTORY, GameManager.Instance.OriginCVCCount))
			{
				GlobalMessageData _tempData = DataTable.Instance.m_GlobalMessageData[(int)EGlobalMessageType.VICTORY][GameManager.Instance.OriginCVCCount];
				NetworkManager.Instance.RequestTypeGlobalMessage_New((int)_tempData.eType, GameManager.Instance.OriginCVCCount, (int)_tempData.eOutputType);
			}		
		}
		else
		{
			GameManager.Instance.IsPlayerWinOnBattle = false;
		}
		
		// 랜덤배틀 기여도 점수
		GameManager.Instance.RandomBattleContiributionPoint = GetResultInt("rbattle_point", ref arResult);
		DataTable.Instance.m_RandomBattleData.rbattle_legionscore1 = GetResultInt("rbattle_legionscore1", ref arResult);
		DataTable.Instance.m_RandomBattleData.rbattle_legionscore2 = GetResultInt("rbattle_legionscore2", ref arResult);

		GameManager.Instance.TempPlayerInfomation.LevelupMailBoxReward = GetResultInt("lvuppostboxreward", ref arResult);

		GameManager.Instance.TempPlayerInfomation.LevelupRewardItem = GetResultString("lvupRewardType", ref arResult);
		GameManager.Instance.TempPlayerInfomation.LevelupRewardAmount = GetResultString("lvupRewardAmount", ref arResult);

		//우정 포인트
		GameManager.Instance.AppointBattleFriendShipnAmount = GetResultInt("fspt", ref arResult);

		// Reset first so pilot card animation info from an earlier battle does not remain when
		// this reply has no card or no level gain.
		GameManager.Instance.recvPCardAniInfo = null;
		string[] strRecvPCard = null;
		Explode("|", GetResultString("pcardgetdata", ref arResult), ref strRecvPCard);
		// Only the first '|' entry is used, and its ',' parts are KEY:value pairs.
		if (strRecvPCard != null && strRecvPCard.Length > 0)
		{
			string[] strRecvPCardData = null;
			Explode(",", strRecvPCard[0], ref strRecvPCardData);
			if (strRecvPCardData != null)
			{
				int nPilotcardIndex = GetResultInt("IDX", ref strRecvPCardData, ":");
				int nTargetIndex = GetResultInt("TIDX", ref strRecvPCardData, ":");
				int nLvupExpBegin = GetResultInt("LUPXPB", ref strRecvPCardData, ":");
				int nLvupExpEnd = GetResultInt("LUPXPE", ref strRecvPCardData, ":");
				int nLvupBegin = GetResultInt("LUPLVB", ref strRecvPCardData, ":");
				int nLvupEnd = GetResultInt("LUPLVE", ref strRecvPCardData, ":");

				// Animation info is created only when the level rose, e.g. LUPLVB 3 and LUPLVE 5;
				// equal levels such as 4 and 4 leave it null.
				if (nLvupBegin < nLvupEnd)
				{
					GameManager.Instance.DisplayLog("Pilotcard Level Up Info : " + nLvupBegin.ToString() + " / " + nLvupEnd.ToString());
					GameManager.Instance.recvPCardAniInfo = new ReceviedPilotCardInfo();
					GameManager.Instance.recvPCardAniInfo.Index = nPilotcardIndex;
					GameManager.Instance.recvPCardAniInfo.TargetIndex = nTargetIndex;
					GameManager.Instance.recvPCardAniInfo.LvUpBegin = nLvupBegin;
					GameManager.Instance.recvPCardAniInfo.LvUpEnd = nLvupEnd;
					GameManager.Instance.recvPCardAniInfo.LvUpExpBegin = nLvupExpBegin;
					GameManager.Instance.recvPCardAniInfo.LvUpExpEnd = nLvupExpEnd;
				}
			}
		}
		
		// The stored game-end info is deleted only after the result display call, once every field
		// above is set.
		GameManager.Instance.ShowBattleResultByServerManager();
		GameManager.Instance.DeleteGameEndInfo();
	}

	public void GetMsgCount()
	{
	}

	/// <summary>
	/// Passes the msgcnt value from the reply to the lobby's mail notification.
	/// </summary>
	private void OnGetMsgCount(ref string[] arResult)
	{
		int nCount = GetResultInt("msgcnt", ref arResult);		
		GameManager.Instance.MainUI.LobbyUI.SetMailNotify(nCount);
	}

	/// <summary>
	/// Fetches the mail list with opcode 202 and parses the reply here instead of in a handler. A
	/// null or empty reply, or one containing .php, sets phperror and a strphperrorResult naming
	/// opcode 202 and the raw reply, then returns. A reply that DefaultErrorProcess rejects also
	/// returns, and in both cases m_MsgData keeps its old messages.
	/// </summary>
	public void MsgRefresh()
	{
		List<string> reqList = new List<string>();

		ClearRequest(reqList);
		
		AddRequest("opc", 202, reqList);
		AddRequest("uid", this.DeviceUniqueId, reqList);
		AddRequest("spc", PlayerInfo.SPCode, reqList);
		AddRequest("cat", PlayerInfo.AccessToken, reqList);

		string strResult = HttpRequest(NetworkManager.Instance.WebServerURL, ConvertPostRequestString(reqList), false);

		if (strResult == null || strResult.Contains(".php") || strResult == string.Empty)
		{
			this.phperror = true;
			this.strphperrorResult = "opc:202|strResult:" + strResult;
			return;
		}

		string[] arResult = null;

		ConvertResultString(strResult, ref arResult);

		if (DefaultErrorProcess(ref arResult, 202) == false) return; // 리턴값이 잘못되었다.

        DataTable.Instance.m_MsgData.Clear();

		// lmsg holds ','-separated messages, each split on ':' into sender, send time, type,
		// amount, message type and custom text. Entries with fewer than six parts, or whose time
		// or amount does not parse, are skipped; e.g. s1:100:T:5:M:text yields send time 100 and
		// amount 5. A count of 0 or less leaves the list empty.
		int nMsgCount = GetResultInt("lmcnt", ref arResult);
		if (nMsgCount > 0)
		{
			string[] strMsgList = null;
			Explode(",", GetResultString("lmsg", ref arResult), ref strMsgList);
			if (strMsgList != null)
			{
				for (int i = 0; i < strMsgList.Length; ++i)
				{
					string strMsg = strMsgList[i];

					string[] strMsgData = null;
					Explode(":", strMsg, ref strMsgData);
					if (strMsgData != null)
					{
						if(strMsgData.Length < 6) continue;
						
						Msgdata mi = new Msgdata();

						mi.senderId = strMsgData[0];

                        mi.sendDateTime = 0;
                        if (!UInt64.TryParse(strMsgData[1], out mi.sendDateTime)) continue;

                        mi.type = strMsgData[2];

						mi.amount = 0;
                        if (!Int32.TryParse(strMsgData[3], out mi.amount)) continue;

						mi.msgtype = strMsgData[4];
						mi.customMsg.Localize(strMsgData[5]);

                        DataTable.Instance.m_MsgData.Add(mi);
					}
				}
			}
		}

		// The mail UI is refreshed only when it exists.
		if(GameManager.Instance.MainUI.MailUI)
		{
			GameManager.Instance.MainUI.MailUI.SetupMailList();
		}
	}

	/// <summary>
	/// Parses a mail-list reply the same way as MsgRefresh, but calls SetupMailList without
	/// checking MailUI first, so the mail UI must exist when this runs.
	/// </summary>
	private void OnMsgRefresh(ref string[] arResult)
	{        
        DataTable.Instance.m_MsgData.Clear();

		int nMsgCount = GetResultInt("lmcnt", ref arResult);
		if (nMsgCount > 0)
		{
			string[] strMsgList = null;
			Explode(",", GetResultString("lmsg", ref arResult), ref strMsgList);
			if (strMsgList != null)
			{
				for (int i = 0; i < strMsgList.Length; ++i)
				{
					string strMsg = strMsgList[i];

					string[] strMsgData = null;
					Explode(":", strMsg, ref strMsgData);
					if (strMsgData != null)
					{
						if(strMsgData.Length < 6) continue;

						Msgdata mi = new Msgdata();

						mi.senderId = strMsgData[0];

                        mi.sendDateTime = 0;
                        if (!UInt64.TryParse(strMsgData[1], out mi.sendDateTime)) continue;

                        mi.type = strMsgData[2];

						mi.amount = 0;
                        if (!Int32.TryParse(strMsgData[3], out mi.amount)) continue;

						mi.msgtype = strMsgData[4];
						mi.customMsg.Localize(strMsgData[5]);

                        DataTable.Instance.m_MsgData.Add(mi);
					}
				}
			}
		}        

		GameManager.Instance.MainUI.MailUI.SetupMailList();

	}

	/// <summary>
	/// Sends a fuel gift with opcode 301 and the friend ID as arg1, but only when that ID is a key
	/// of m_FriendsData; any other ID sends nothing.
	/// </summary>
	public void GiftsFuel(string FriendId)
	{
		if (DataTable.Instance.m_FriendsData.ContainsKey(FriendId))
		{
	        List<string> reqList = new List<string>();
	        ClearRequest(reqList);
	        AddRequest("opc", 301, reqList);
	        AddRequest("uid", this.DeviceUniqueId, reqList);
	        AddRequest("spc", PlayerInfo.SPCode, reqList);
	        AddRequest("cat", PlayerInfo.AccessToken, reqList);
	        AddRequest("arg1", FriendId, reqList);

			HttpRequestAsync(301, NetworkManager.Instance.WebServerURL, ConvertPostRequestString(reqList), true, false);
		}
	}

    /// <summary>
    /// Handles the gift reply by its response code. Code 1 applies the gift; 0, values from 2 to
    /// 99999 and negative values do nothing; 100000 and above are passed to the rank item as a
    /// failure code. PopupUI.mRankItem must be set whenever a reply with code 1 or 100000 and above
    /// arrives.
    /// </summary>
    private void OnGiftsFuel(ref string[] arResult)
    {

        int nResult = GetResultInt("response", ref arResult);

		if (nResult == 1)
		{
			/*
			* 1 : 정상 (실제 수량이 증가)
			* 
			* param : Friendship, rwdtype, rwdamount
			*/
			int nfriendship = GetResultInt("Friendship", ref arResult);
			PlayerInfo.Friendship = nfriendship;

			string strrwdtype = GetResultString("rwdtype", ref arResult);
			int nrwdamount = GetResultInt("rwdamount", ref arResult);

			// The rank item's send timer is set to GiftFuelInterval before sendFuel runs.
			PopupUI.mRankItem.fSentTime = GiftFuelInterval;

			PopupUI.mRankItem.sendFuel(strrwdtype, nrwdamount);

            PlayerInfo.Life++;
		}
		else if (nResult == 0)
		{
			/*
			* 0 : 중복(실제 수량은 증가하지 않음, 해당 친구에게 오늘 이미 물품을 선물함)
			*/
			return;
		}
		else if (nResult >= 100000)
		{
			/*
			* nResult >= 100000 : 물품 선물하기 불가능 
			*/

			PopupUI.mRankItem.sendFuelNotPossible(nResult);

		}


	
	}

	/// <summary>
	/// Sends opcode 326 with the sender ID as arg1; nothing is checked locally before sending.
	/// </summary>
	public void ReceiveGift(string SenderID)
	{
		List<string> reqList = new List<string>();
		ClearRequest(reqList);
		AddRequest("opc", 326, reqList);
		AddRequest("uid", this.DeviceUniqueId, reqList);
		AddRequest("spc", PlayerInfo.SPCode, reqList);
		AddRequest("cat", PlayerInfo.AccessToken, reqList);
		AddRequest("arg1", SenderID, reqList);
				
		
		HttpRequestAsync(326, NetworkManager.Instance.WebServerURL, ConvertPostRequestString(reqList), true, false);

	}

	public void OnReceiveGift(ref string[] arResult)
	{
		
	}


}
