using System;
using System.Collections.Generic;

// Data the web server sends besides the item table: stages, matching rules, scenes, global
// messages, mail, notices, events, leagues, friends and offers.


/// <summary>
/// Row of the stage table: one mission stage.
/// </summary>
[System.Serializable]
public class MissionStageData
{
	public int			iIndex;
	public int			iMapGroup;
	public int			iAreaGroup;
	public int			iStageNo;
	public string		strStageName;
	public int			strStageNameID;
	public int			iStageType;

	public int			iEntryCondition1;
	public int			iEntryCondition2;
	public int			iEntryLimit;
	public int			iCntLimit;
	public int			iEntryWating;
	public int			iMedalReduceTime;
	public int			iEntryOil;

	// First clear (F) and repeat clear (R) rewards: item and value per column 1..NUM.
	public string[]		strFReward	= new string[(int)EMissionClearReward.NUM];
	public int[]		iFRValue	= new int[(int)EMissionClearReward.NUM];
	public string[]		strRReward	= new string[(int)EMissionClearReward.NUM];
	public int[]		iRRValue	= new int[(int)EMissionClearReward.NUM];

	public string		strPilotResource;
	public string		strPilotName;
	public int			PilotNameID;
	public int			iStageDesc;
	public int			iNPCLv;
	public List<int>	lstNPCIndex = new List<int>();
}


/// <summary>
/// One map (group of stages) of the stage table.
/// </summary>
[System.Serializable]
public class MissionStageMapData
{
	public int			iIndex;					// first stage of the map
	public int			iMapGroup;
	public int			iBMapGroup;				// the map before this one
	public int			iMapDisplay;
	public string		strAreaName;
	public int			strAreaNameID;
	public string		strAreaResource;
	public string		strBAreaResource;
	public string		strAAreaResource;
}


/// <summary>
/// Row of the matching control table (Type 2 rows are boss fights, DataTable.BossFighter).
/// </summary>
[System.Serializable]
public class MatchingRule
{
	public int			Index;
	public int			Type;
	public int			MinWinCnt;
	public int			MaxWinCnt;
	public int			NpcIndex;
	public int			LevelWidth;
	public int			SkinDisplayType;
	public string		PilotResource;
	public int			UserIncountPct;
	public int			AOSMatchingGearCoastMin;
	public int			AOSMatchingGearCoastMax;
}


/// <summary>
/// The random battle (arena) season from the game info, and the player's legion.
/// </summary>
[System.Serializable]
public class RandomBattleData
{
	public int			SKey;
	public StringAdmin	SName		= new StringAdmin();
	public StringAdmin	SLName1		= new StringAdmin();
	public StringAdmin	SLName2		= new StringAdmin();
	public string		WSTime;
	public string		WETime;
	public StringAdmin	WOpenMsg	= new StringAdmin();
	public StringAdmin	WCloseMsg	= new StringAdmin();

	public int			Open0;					// open flag per day of week
	public int			Open1;
	public int			Open2;
	public int			Open3;
	public int			Open4;
	public int			Open5;
	public int			Open6;

	public int			RWeek;
	public int			RIdxWin;
	public int			RCntWin;
	public int			RIdxLose;
	public int			RCntLose;

	public int			rbattle_joinlegion;
	public int			rbattle_legionscore1;
	public int			rbattle_legionscore2;
}


/// <summary>
/// One league of the game info (DataTable.m_league, keyed by ELeague).
/// </summary>
[System.Serializable]
public class LeagueData
{
	public string		LeagueType;
	public int			UniqueId;
	public int			RankSystemEnable;
	public int			NpcAppearEnable;
	public int			NpcAppearVPL;
	public int			NpcSpecMin;
	public int			NpcSpecMax;
	public int			NpcAppearVPLMin;
	public int			NpcAppearVPLMax;
	public int			PVPFailNpcSpecMin;
	public int			PVPFailNpcSpecMax;
	public int			Enable;
	public string		OS;
	public string		Title;
	public string		GuideType;
	public string		GuideContent;
	public string		TimeType;
	public int			RoundOfDay;
	public string		StartDate;
	public string		EndDate;
	public string		OpenCeremonyMsg;
	public string		CloseCeremonyMsg;
	public string		CloseSeasonMsg;
	public string		OpenCeremonyTime;
	public string		CloseCeremonyTime;
	public string		ContinueStartTime;
	public string		ContinueEndTime;
	public string		PeakStartTime_1st;
	public string		PeakEndTime_1st;
	public string		PeakStartTime_2nd;
	public string		PeakEndTime_2nd;
	public string		PeakStartTime_3rd;
	public string		PeakEndTime_3rd;
}


/// <summary>
/// One event of the login or game info.
/// </summary>
[System.Serializable]
public class EventData
{
	public string		Event_Type;
	public int			Enable;
	public string		OS;
	public StringAdmin	EventName		= new StringAdmin();
	public string		NoticeType;
	public StringAdmin	NoticeContent	= new StringAdmin();
	public string		TargetURL;
	public string		StartDate;
	public string		EndDate;
	public string		PeakStartTime_1st;
	public string		PeakEndTime_1st;
	public string		RewardItemType_1st;
	public int			RewardItemAmount_1st;
	public string		PeakStartTime_2nd;
	public string		PeakEndTime_2nd;
	public string		RewardItemType_2nd;
	public int			RewardItemAmount_2nd;
	public string		StartTime;
	public string		EndTime;
	public int			PlayCount;
	public string		RewardType;
	public int			RewardAmount;
	public string		StartTime_1st;
	public string		EndTime_1st;
	public string		StartTime_2nd;
	public string		EndTime_2nd;
	public string		TimeType;
	public string		SaleData;
}


/// <summary>
/// An event reward given with a battle result.
/// </summary>
[System.Serializable]
public class EventResult
{
	public string		EventTitle;
	public int			EventType;
	public string		EventRewardType;
	public int			nEventRewardAmount;
}


/// <summary>
/// One notice of the login info.
/// </summary>
[System.Serializable]
public class NoticeData
{
	public int			Number;
	public string		platform;
	public int			Enable;
	public StringAdmin	Title		= new StringAdmin();
	public string		Type;					// "text" or "url"
	public StringAdmin	Contents	= new StringAdmin();
	public string		Link;
}


/// <summary>
/// One mail of the mailbox.
/// </summary>
[System.Serializable]
public class Msgdata
{
	public string		senderId;
	public ulong		sendDateTime;
	public string		type;
	public int			amount;
	public string		msgtype;
	public StringAdmin	customMsg	= new StringAdmin();
}


/// <summary>
/// A friend or an entry of a rank list.
/// </summary>
[System.Serializable]
public class FriendData
{
	public string		UID;
	public string		UserUniqueID;
	public string		UserFaceBookID;
	public string		UserNickname;
	public int			Level;
	public int			TopScore;
	public int			RecentScore;
	public int			LastWeekTopScore;
	public int			NextSendLifeLeftSec;
	public int			ConsecutiveVictoryCount;
	public int			FighterIdx;
	public int			SkinIdx;
	public int			TurretIdx;
	public int			PilotIdx;
	public int			MsgSwitch;
	public int			GiftSwitch;
	public int			PPISwitch;
	public int			RecordWeek;
	public int			ThisWeek;
	public int			GRank;
	public int			GScore;
	public int			LeagueRank;
	public int			LeagueScore;
	public DateTime		LatestPushVsFlagTime;	// last challenge push sent to this friend
}


/// <summary>
/// Row of the global message table.
/// </summary>
[System.Serializable]
public class GlobalMessageData
{
	public string					Messagetype;	// L, V, F, W, S or P
	public int						Index;
	public int						TypeCount;
	public int						StringNum;
	public EGlobalMessageOutputType	eOutputType;
	public EGlobalMessageType		eType;
}


/// <summary>
/// Row of the scene (boss conversation) table.
/// </summary>
[System.Serializable]
public class SceneData
{
	public int			Index;
	public string		Name;
	public int			PilotType;
	public int			ConversationState;		// ConversationState.Enemy or .Player
	public string		Condition;
	public int			CharacterIndex;
	public string		SceneType;
	public int			SceneOrder;
	public string		BResource;
	public string		Sresource;
	public int			Speech;
}


/// <summary>
/// A cross promotion of the game info.
/// </summary>
[System.Serializable]
public class CrossPromotionData
{
	public int			UniqueId;
	public int			MinPlayCount;
	public int			MaxPlayCount;
	public string		RewardType;
	public int			RewardAmount;
	public string		StartDate;
	public string		EndDate;
	public string		StartTime;
	public string		EndTime;
	public string		MsgType;
	public string		Msg;
	public string		Title;
	public string		AOSURL;
	public string		IOSURL;
}


/// <summary>
/// One item of an offer package: "type:amount".
/// </summary>
[System.Serializable]
public class OfferPackageContents
{
	public string		strItemType;
	public int			nAmount;
}


/// <summary>
/// The offer package from the offer reply, with the price that OfferPackageUtil adds.
/// </summary>
[System.Serializable]
public class OfferPackageInfo
{
	public int			nCanDisplay;
	public int			nOfferId;
	public StringAdmin	strTitle		= new StringAdmin();
	public int			nDcRate;				// discount in percent
	public int			nRemainTime;			// seconds left when the reply came
	public DateTime		expireDt;
	public List<OfferPackageContents> ContentsList = new List<OfferPackageContents>();

	public string		strPriceType;			// "C" cash, "M" medals, "G" gold
	public int			nPrice;
	public string		strCashPrice;
	public CItemBase	PackagePriceInfo;

	public void Initialize()
	{
		nCanDisplay		= 0;
		nOfferId		= 0;
		strTitle.Clear();
		nDcRate			= 0;
		nRemainTime		= 0;
		expireDt		= DateTime.MinValue;
		ContentsList.Clear();

		strPriceType	= string.Empty;
		nPrice			= 0;
		strCashPrice	= string.Empty;
		PackagePriceInfo = null;
	}

	/// <summary>
	/// Makes this a copy of src with its own title and contents list; the contents entries and
	/// the price item are shared.
	/// </summary>
	public void Copy(ref OfferPackageInfo src)
	{
		nCanDisplay		= src.nCanDisplay;
		nOfferId		= src.nOfferId;
		strTitle.Copy(src.strTitle);
		nDcRate			= src.nDcRate;
		nRemainTime		= src.nRemainTime;
		expireDt		= src.expireDt;
		ContentsList	= new List<OfferPackageContents>(src.ContentsList);

		strPriceType	= src.strPriceType;
		nPrice			= src.nPrice;
		strCashPrice	= src.strCashPrice;
		PackagePriceInfo = src.PackagePriceInfo;
	}
}


/// <summary>
/// The opponent of a mail's battle history.
/// </summary>
[System.Serializable]
public class HISTORYDATA
{
	public string		TargetUID;
	public string		TargetNick;
}
