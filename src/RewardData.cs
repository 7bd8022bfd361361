using System;

// Rows of the reward table, one class per "Type" column value, as ServerManager.OnGetInfo reads
// them into DataTable's m_mapReward* maps.


/// <summary>
/// "VICTORY": rewards for a count of consecutive victories (keyed by VicCount).
/// </summary>
[System.Serializable]
public class REWARD_VICTORY
{
	public int			Index;
	public string		Name;
	public string		Type;
	public int			VicCount;
	public int			VicOnOff;
	public int			VicGPrice;
	public int			VicMPrice;
	public int			VicAddScore;
	public string		VicRewardItem1;
	public int			VicRewardAmount1;
	public string		VicRewardItem2;
	public int			VicRewardAmount2;
	public string		VicRewardItem3;
	public int			VicRewardAmount3;
	public int			BossRewardItem;
	public int			BossRewardItemValue;
	public int			BossRewardMailBoxString;
	public int			BossRewardPopupString;
}


/// <summary>
/// "WEEKLY": weekly ranking reward (keyed by WRRank).
/// </summary>
[System.Serializable]
public class REWARD_WEEKLY
{
	public int			Index;
	public int			WRRank;
	public string		WRReward;
	public string		WRRewardTitle;
	public int			WRRewardAmount;
}


/// <summary>
/// "LEVEL": score added for a level (keyed by Level).
/// </summary>
[System.Serializable]
public class REWARD_LEVEL
{
	public int			Index;
	public string		Name;
	public string		Type;
	public int			Level;
	public int			LevelAddScore;
	public int			NewRewardTextIndex;
}


/// <summary>
/// "INVITEEVENT": reward for a count of invitations.
/// </summary>
[System.Serializable]
public class REWARD_INVITE
{
	public int			Index;
	public string		Name;
	public string		Type;
	public int			InviteCount;
	public string		InviteRewardItem;
	public int			InviteRewardAmount;
}


/// <summary>
/// "MISSION": gold and experience of a mission.
/// </summary>
[System.Serializable]
public class REWARD_MISSION
{
	public int			Index;
	public string		Name;
	public string		Type;
	public int			MissionGoldReward;
	public int			MissionExpReward;
}


/// <summary>
/// "RANK": battle rank by remaining hp.
/// </summary>
[System.Serializable]
public class REWARD_RANK
{
	public int			Index;
	public string		Name;
	public string		Type;
	public string		HPRange;
	public string		RankText;
	public string		RankAddScoreRage;
}


/// <summary>
/// "SURVIVAL": survival reward (keyed by load order from 1).
/// </summary>
[System.Serializable]
public class REWARD_SURVIVAL
{
	public int			Index;
	public string		Name;
	public string		Type;
	public string		SurvivalRewardItem;
	public int			SurvivalRewardAmount;
	public int			SurvivalAddScore;
}


/// <summary>
/// "Contribution": contribution grade and its reward.
/// </summary>
[System.Serializable]
public class REWARD_CONTRIBUTION
{
	public int			Index;
	public string		Name;
	public int			ContributionOrder;
	public int			MinContributionValue;
	public int			MaxContributionValue;
	public string		ContributionTitle;
	public int			ContributionTitleID;
	public int			ContributionRewardIndex;
}
