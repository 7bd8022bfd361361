using System;
using System.Collections.Generic;


/// <summary>
/// The game data the client holds: the tables the web server sends (filled by ServerManager's
/// parsers), the lists of friends and ranks, mail, notices, events and the service flags.
/// </summary>
public class DataTable
{
	private static DataTable s_Instance = new DataTable();

	public static DataTable Instance
	{
		get { return s_Instance; }
	}

	#region item table

	// Every item of the item table by Index, whatever its kind.
	public Dictionary<int, CItemBase>			m_mapItemBase				= new Dictionary<int, CItemBase>();

	public Dictionary<int, CItemFighter>		m_mapItemFighter			= new Dictionary<int, CItemFighter>();
	public Dictionary<int, CItemFighter>		m_mapItemFighterLevelSeq	= new Dictionary<int, CItemFighter>();	// by Level
	public Dictionary<int, CItemTurret>			m_mapTurretData				= new Dictionary<int, CItemTurret>();
	public Dictionary<int, CItemTurret>			m_mapTurretDataSeq			= new Dictionary<int, CItemTurret>();	// by load order
	public Dictionary<int, CItemMissile>		m_mapItemMissile			= new Dictionary<int, CItemMissile>();
	public Dictionary<int, CItemPilot>			m_mapPilotData				= new Dictionary<int, CItemPilot>();
	public Dictionary<int, CItemPilot>			m_mapPilotDataSeq			= new Dictionary<int, CItemPilot>();	// by load order
	public Dictionary<int, CItemPilotCard>		m_mapItemPilotCardData		= new Dictionary<int, CItemPilotCard>();
	public Dictionary<int, CItemInnerShop>		m_mapItemInnerShop			= new Dictionary<int, CItemInnerShop>();
	public Dictionary<int, CItemOutterShop>		m_mapItemOutterShop			= new Dictionary<int, CItemOutterShop>();
	public Dictionary<int, CItemBase>			m_mapItemContributionShop	= new Dictionary<int, CItemBase>();
	public Dictionary<int, CItemInnerShop>		m_mapRandomBoxItemInnerShop	= new Dictionary<int, CItemInnerShop>();
	public Dictionary<int, FighterSkinData>		m_AllSkinData				= new Dictionary<int, FighterSkinData>();

	// Purchase popup lists by EPATternItemType, each by DisplayGroup.
	public Dictionary<int, PurchaseItemClass>[]	m_mapPurchaseShop			= NewBuckets<PurchaseItemClass>(Enum.GetValues(typeof(EPATternItemType)).Length);

	public CItemBase							m_Beginneroffer				= new CItemBase();

	public Dictionary<int, CGunman>				m_mapGunman					= new Dictionary<int, CGunman>();		// by Level
	public Dictionary<int, CNPC>[]				m_mapNpc_Old				= NewBuckets<CNPC>(Enum.GetValues(typeof(EItemType)).Length);
	public Dictionary<int, EVASION>				m_Evasion					= new Dictionary<int, EVASION>();		// by Level

	#endregion

	#region other tables

	public Dictionary<int, NPCData>				m_mapNpcData				= new Dictionary<int, NPCData>();

	public Dictionary<int, REWARD_VICTORY>		m_mapRewardVictory			= new Dictionary<int, REWARD_VICTORY>();	// by VicCount
	public Dictionary<int, REWARD_WEEKLY>		m_mapRewardWeekly			= new Dictionary<int, REWARD_WEEKLY>();		// by WRRank
	public Dictionary<int, REWARD_LEVEL>		m_mapRewardLevel			= new Dictionary<int, REWARD_LEVEL>();		// by Level
	public Dictionary<int, REWARD_INVITE>		m_mapRewardInvite			= new Dictionary<int, REWARD_INVITE>();
	public Dictionary<int, REWARD_MISSION>		m_mapRewardMission			= new Dictionary<int, REWARD_MISSION>();
	public Dictionary<int, REWARD_RANK>			m_mapRewardRank				= new Dictionary<int, REWARD_RANK>();
	public Dictionary<int, REWARD_SURVIVAL>		m_mapRewardSurvival			= new Dictionary<int, REWARD_SURVIVAL>();
	public Dictionary<int, REWARD_CONTRIBUTION>	m_mapRewardContribution		= new Dictionary<int, REWARD_CONTRIBUTION>();

	public Dictionary<int, MissionStageData>	m_dicMissionStageData		= new Dictionary<int, MissionStageData>();
	public Dictionary<int, MissionStageMapData>	m_dicMissionStageMapData	= new Dictionary<int, MissionStageMapData>();	// by map group

	// One bucket per EGlobalMessageType, each by TypeCount.
	public Dictionary<int, GlobalMessageData>[]	m_GlobalMessageData			= NewBuckets<GlobalMessageData>((int)EGlobalMessageType.MAX);

	public Dictionary<int, MatchingRule>		m_MatchinRuleData			= new Dictionary<int, MatchingRule>();
	public Dictionary<int, MatchingRule>		BossFighter					= new Dictionary<int, MatchingRule>();		// by MaxWinCnt
	public Dictionary<int, SceneData>			m_SceneData					= new Dictionary<int, SceneData>();

	#endregion

	#region from the replies

	public List<Msgdata>						m_MsgData					= new List<Msgdata>();
	public Dictionary<int, NoticeData>			m_NoticeData				= new Dictionary<int, NoticeData>();
	public Dictionary<int, EventData>			m_Event						= new Dictionary<int, EventData>();
	public Dictionary<int, LeagueData>			m_league					= new Dictionary<int, LeagueData>();		// by ELeague
	public Dictionary<int, int>					m_SaleData					= new Dictionary<int, int>();				// items on sale by Index
	public Dictionary<int, RandomBoxEventInfo>	m_mapRandomBoxEventInfo		= new Dictionary<int, RandomBoxEventInfo>();

	public Dictionary<string, FriendData>		m_FriendsData				= new Dictionary<string, FriendData>();		// by UserUniqueID
	public List<FriendData>						m_GlobalRankList			= new List<FriendData>();
	public List<FriendData>						m_LeagueRankList			= new List<FriendData>();
	public Dictionary<string, DateTime>			m_SendVsMsgTime				= new Dictionary<string, DateTime>();		// last challenge sent, by user

	public RandomBattleData						m_RandomBattleData			= new RandomBattleData();
	public CrossPromotionData					m_CrossPromotionData		= null;

	// Set by the service flag request, which comes before login; DataTableAllClear keeps it.
	public SurviceFlag							m_Surviceflag				= new SurviceFlag();

	#endregion

	private static Dictionary<int, T>[] NewBuckets<T>(int count)
	{
		Dictionary<int, T>[] buckets = new Dictionary<int, T>[count];
		for (int i = 0; i < count; ++i)
		{
			buckets[i] = new Dictionary<int, T>();
		}
		return buckets;
	}

	/// <summary>
	/// Empties everything a login fills, so nothing of an earlier login is left. The service
	/// flags stay: they come before login.
	/// </summary>
	public void DataTableAllClear()
	{
		m_mapItemBase.Clear();
		m_mapItemFighter.Clear();
		m_mapItemFighterLevelSeq.Clear();
		m_mapTurretData.Clear();
		m_mapTurretDataSeq.Clear();
		m_mapItemMissile.Clear();
		m_mapPilotData.Clear();
		m_mapPilotDataSeq.Clear();
		m_mapItemPilotCardData.Clear();
		m_mapItemInnerShop.Clear();
		m_mapItemOutterShop.Clear();
		m_mapItemContributionShop.Clear();
		m_mapRandomBoxItemInnerShop.Clear();
		m_AllSkinData.Clear();
		for (int i = 0; i < m_mapPurchaseShop.Length; ++i)
		{
			m_mapPurchaseShop[i].Clear();
		}
		m_Beginneroffer = new CItemBase();
		m_mapGunman.Clear();
		for (int i = 0; i < m_mapNpc_Old.Length; ++i)
		{
			m_mapNpc_Old[i].Clear();
		}
		m_Evasion.Clear();

		m_mapNpcData.Clear();
		m_mapRewardVictory.Clear();
		m_mapRewardWeekly.Clear();
		m_mapRewardLevel.Clear();
		m_mapRewardInvite.Clear();
		m_mapRewardMission.Clear();
		m_mapRewardRank.Clear();
		m_mapRewardSurvival.Clear();
		m_mapRewardContribution.Clear();
		m_dicMissionStageData.Clear();
		m_dicMissionStageMapData.Clear();
		for (int i = 0; i < m_GlobalMessageData.Length; ++i)
		{
			m_GlobalMessageData[i].Clear();
		}
		m_MatchinRuleData.Clear();
		BossFighter.Clear();
		m_SceneData.Clear();

		m_MsgData.Clear();
		m_NoticeData.Clear();
		m_Event.Clear();
		m_league.Clear();
		m_SaleData.Clear();
		m_mapRandomBoxEventInfo.Clear();
		m_FriendsData.Clear();
		m_GlobalRankList.Clear();
		m_LeagueRankList.Clear();
		m_SendVsMsgTime.Clear();
		m_RandomBattleData = new RandomBattleData();
		m_CrossPromotionData = null;
	}

	/// <summary>
	/// The item of the given index from the item maps, or null when no map holds it.
	/// </summary>
	public CItemBase FindItem(int index)
	{
		if (m_mapItemFighter.ContainsKey(index))
			return m_mapItemFighter[index];
		if (m_mapTurretData.ContainsKey(index))
			return m_mapTurretData[index];
		if (m_mapItemMissile.ContainsKey(index))
			return m_mapItemMissile[index];
		if (m_mapPilotData.ContainsKey(index))
			return m_mapPilotData[index];
		if (m_mapItemPilotCardData.ContainsKey(index))
			return m_mapItemPilotCardData[index];
		if (m_mapItemInnerShop.ContainsKey(index))
			return m_mapItemInnerShop[index];
		if (m_mapItemOutterShop.ContainsKey(index))
			return m_mapItemOutterShop[index];
		if (m_AllSkinData.ContainsKey(index))
			return m_AllSkinData[index];
		if (m_mapItemBase.ContainsKey(index))
			return m_mapItemBase[index];

		return null;
	}

	#region gunman checksum

	// The gunman rows give the player's hp and damage per level. Each row carries a checksum of
	// all its values, made when the table is read, so a value changed in memory afterwards no
	// longer matches and the battle is reported as invalid.
	private static int CalcCheckSumForGunman(CGunman gunman)
	{
		unchecked
		{
			uint sum = 2166136261;
			int[] values = new int[] {
				gunman.Index, gunman.Level, gunman.Hp, gunman.TurretDmg, gunman.MissileDmg,
				gunman.XpRequired, gunman.GReward, gunman.MReward, gunman.GearCoast
			};
			for (int i = 0; i < values.Length; ++i)
			{
				sum = (sum ^ (uint)values[i]) * 16777619;
				sum = (sum << 7) | (sum >> 25);
			}
			return (int)sum;
		}
	}

	public void MakeCheckSumForGunman(CGunman gunman)
	{
		gunman.CheckSum = CalcCheckSumForGunman(gunman);
	}

	public bool IsValidCheckSumForGunman(CGunman gunman)
	{
		if (gunman == null)
			return false;

		return gunman.CheckSum == CalcCheckSumForGunman(gunman);
	}

	#endregion
}


/// <summary>
/// The service flags of the service flag and game info replies (DataTable.m_Surviceflag).
/// </summary>
[System.Serializable]
public class SurviceFlag
{
	public int			bFuelPurchaseEnable;	// bonus shop lists: raw ints from the server
	public string		strFuelPurchaseOS;
	public int			nFuelPurchaseGroup;
	public int			bGoldPurchaseEnable;
	public string		strGoldPurchaseOS;
	public int			nGoldPurchaseGroup;
	public int			bMedalPurchaseEnable;
	public string		strMedalPurchaseOS;
	public int			nMedalPurchaseGroup;

	public bool			bSellSkin;
	public int			bEnableGlobalRanking;
	public string		strGameModeFlag;
	public bool			brefreshlevel;

	public int			tos;					// 1: terms of service must be read
	public int			maxfuel;

	public int			MissionLvlimit;			// level needed for each game mode
	public int			TopgunLvlimit;
	public int			RegularLvlimit;
	public int			CvcLvlimit;

	public string[]		ApprateLvs;				// levels at which the rating popup shows
}
