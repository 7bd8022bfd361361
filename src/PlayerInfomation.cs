using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// Singleton holding the local player's profile, scores, currencies, equipment and tutorial
/// progress. Instance is null until Awake runs.
/// </summary>
public class PlayerInfomation : MonoBehaviour {
	
	
	string Nickname_ = string.Empty;

	public int SPCode;

	public string UserId;
	public string NationCode;
	
	public ulong RegDateTime;
	public ulong LoginDateTime;
	public ulong LastLoginDateTime;
	
	public int Life;
	public ulong LifeUseDateTime;

	public int MsgRecvSwitch;	//! 이벤트 메시지 수신 스위치 (0:꺼짐, 1:켜짐)
	public int GiftRecvSwitch;	//! 이벤트 선물 수신 스위치 (0:꺼짐, 1:켜짐)

	public bool PPISwitch;		//! 데이터 공유 스위치

	public ulong LastWeekRankConfirm;
	public int TopScore;
	public ulong TopScoreDateTime;
	public int WeeklyAccumulateScore;
	public ulong WeeklyAccumulateScoreDateTime;
	public int WeeklyTopScore;
	public ulong WeeklyTopScoreDateTime;
	public int RecentScore;
	public ulong RecentScoreDateTime;
	
	public int TotalPlayCount;
	public int TotalVictoryCount;
	public int TotalDefeatCount;

	public int WeeklyPlayCount;
	public ulong WeeklyPlayCountDateTime;
	public int WeeklyVictoryCount;
	public ulong WeeklyVictoryCountDateTime;
	public int WeeklyDefeatCount;
	public ulong WeeklyDefeatCountDateTime;

	public int TotalPlayTime;
	public ulong TotalPlayTimeDateTime;

	public int WeeklyPlayTime;
	public ulong WeeklyPlayTimeDateTime;
	
	public ulong TutorialFlag;
	public ulong TutorialFlag_fightSelect;	//! FightSelectUI 튜토리얼 노티

	public ulong SkipNoticeAlarm;//! 노티스 미보기 체크하기 => Notice번호(클라)에 있는 긴값 이벤트 서버 번호에 긴값(SkipNoticeAlarm+Notice번호)이면 안보여준다.
	public ulong SkipEventAlarm;	//! skip하기 누른 이벤트 다시 보지 않기위한 변수

	public int Money;
	public int Medal;
	
	public int Level;
	public int Exp;
	
	public int HP ;
	
	public int EquipAircraft;
	public int EquipTurret;
	public int EquipPilot;
	public int EquipPCard;
	public int EquipSkin;

	public ulong PCardDayReward;
	public int CanIUsePCardReward;

	public int EquipItem1;
	public int EquipItem2;
	public int EquipItem3;
	public int EquipItem4;
	public int EquipItem5;
	public int EquipItem6;

	public int PVP_TopConsecutiveVictory;
	public ulong PVP_TopConsecutiveVictoryDateTime;
	public int PVP_ConsecutiveVictory;
	public int PVP_LastConsecutiveVictory;
	public ulong PVP_LastConsecutiveVictoryDateTime;

	public int Friendship;
	public int Attendance;
	public int InvitedCount;
	public int TodayInvitedCount;

	public int TosRead;
	public Dictionary<int, Invenitem> Inven = new Dictionary<int, Invenitem>();

	public string AccessToken;
	public string FriendList;

	public int RBattleSeasonKey;
	public int RBattleSeasonPoint;
	public int RBattleWarKey;
	public int RBattleWarPoint;
	public int RBattleLegion;


	public int PreLeagueUniqueId;
	public int PreLeagueMyRank;
	public int PreLeagueAccumulateScore;
	public int PreLeagueAccumulateExp;
	public int PreLeagueAccumulateGold;
	public int PreLeaguePlayCount;
	public int PreLeaguePlayTime;
	public int PreLeagueLastPlayDateTime;
	public int PreLeagueVictoryCount;
	public int PreLeagueLastVictoryDateTime;
	public int PreLeagueDefeatCount;
	public int PreLeagueLastDefeatDateTime;
	public string PreLeagueLastTargetUID;
	public string PreLeagueLastTargetNickname;

	public int RegularLeagueUniqueId;
	public int RegularLeagueMyRank;
	public int RegularLeagueMyRating;
	public int RegularLeagueAccumulateScore;
	public int RegularLeaguePlayCount;
	public int RegularLeagueVictoryCount;
	public int RegularLeagueDefeatCount;
	public int RegularLeagueGrade;
	public int RegularLeagueState;
	public string RegularLeagueName;
	public string RegularLeagueRewardData;

	public string GlobalRank;
	public string GlobalLastRank;

	// Debug
	public float UserGearCoast;

	public int CrossPromotionUniqueId;
	public int CrossPromotionReward;
	public int CrossPromotionRewardTime;


	public string Nickname{
		get { return Nickname_; }
		set { Nickname_ = value; }
	}

	/// <summary>
	/// Awake allocates both arrays with three elements each, so they are null before Awake.
	/// </summary>
	public int [] arEquipAircraft;
	public int [] arEquipSkin;

	//! NPC 전투 공중전 방지, 몇 이상이면 교전한 것으로 평가할 것인가? 기준점
	public float fSumUserFighterHP;
	//! NPC 전투 공중전 방지, 몇 이상이면 회피한 비행기로 평가할 것인가? 기준점
	public float fAverageUserMovement;
	//! NPC 전투 공중전 방지, 이하면 교전이 방지가 안 되고 있는 것으로 평가할 것인가? 기준점
	public float fAverageUserGearCoast;
	public float fAverageNPCGearCoast;
	public int HashCode;


	//! 튜토리얼 본 ID (비행기/포탑) : 1 = 비행기 튜토리얼 진행중, 2 = 비행기 튜토리얼 완료, 3 = 포탑튜토리얼 진행중, 4 = 포탑튜토리얼 완료.
	//! 출격 편성 단계부터는 NGUI로 넘어가서 SPCode가 0부터 시작해서 관리하면 됨.
	public int nTutorialCategory;	//!< 튜토리얼 본 ID (비행기/포탑) : 1 = 비행기 튜토리얼 진행중, 2 = 비행기 튜토리얼 완료, 3 = 포탑튜토리얼 진행중, 4 = 포탑튜토리얼 완료.
	public int nTutorialSequence;	//!< 튜토리얼 본 ID (비행기/포탑) 진행 단계. (튜토리얼 MessageStep 테이블 참고)


	public int TutorialPilotCheck;	//!< 조종사 튜토리얼 여부.
	public int TutorialFighterCheck;	//!< 전투기 튜토리얼 여부.
	public int TutorialIntroCheck;		//!< 인트로 튜토리얼 통과 여부.

	public int TutorialCampaignStep;	//!< 캠페인 튜토리얼 지점 ID
	public int TutorialArenaStep;		//!< 경쟁 튜토리얼 지점 ID
	public int TutorialPlaneStep;		//!< 비행기 튜토리얼 지점 ID
	public int TutorialTurretStep;	//!< 포탑 튜토리얼 지점 ID


	//! 일일 집계용 업적
	public int AccumulateDestroyPlane;
	public int AccumulateBulletHit;
	public int AccumulateMissileHit;
	public int AccumulateDamage;
	public int AccumulateEvasion;


	/// <summary>
	/// Returns the profile to its logged-out defaults. Awake must have run first, because the two
	/// equipment arrays are used at the end. Fields not assigned here, such as GiftRecvSwitch,
	/// PPISwitch, the tutorial fields and the league fields, keep their values across a reset.
	/// </summary>
	public void Reset()
	{
		GameManager.Instance.DisplayLog("PlayerInformation Reset()");
		LogManager.ShowLog("PlayerInformation Reset()");
		UserId = string.Empty;
		AccessToken = string.Empty;
		SPCode = 0;
		
		UserId = string.Empty;
		NationCode = string.Empty;

		RegDateTime = 0UL;
		LoginDateTime = 0UL;
		LastLoginDateTime = 0UL;
		
		Life = 0;
		LifeUseDateTime = 0UL;

		MsgRecvSwitch = 0;

		LastWeekRankConfirm = 0UL;
		TopScore = 0;
		TopScoreDateTime = 0UL;
		WeeklyAccumulateScore = 0;
		WeeklyAccumulateScoreDateTime = 0UL;
		WeeklyTopScore = 0;
		WeeklyTopScoreDateTime = 0UL;
		RecentScore = 0;
		RecentScoreDateTime = 0UL;

		TotalPlayCount = 0;
		TotalVictoryCount = 0;
		TotalDefeatCount = 0;

		WeeklyPlayCount = 0;
		WeeklyPlayCountDateTime = 0UL;

		WeeklyVictoryCount = 0;
		WeeklyVictoryCountDateTime = 0UL;

		WeeklyDefeatCount = 0;
		WeeklyDefeatCountDateTime = 0UL;

		TotalPlayTime = 0;
		TotalPlayTimeDateTime = 0UL;

		WeeklyPlayTime = 0;
		WeeklyPlayTimeDateTime = 0UL;

		Money = 0;
		Medal = 0;
		
		Level = 0;
		Exp = 0;
		
		HP = 0;
		
		EquipAircraft = 0;
		EquipTurret = 0;
		EquipPilot = 0;
		EquipPCard = 0;

		PCardDayReward = 0UL;
		CanIUsePCardReward = 0;

		// This slot is reset to this fixed value rather than to zero, while the other EquipItem
		// slots are not assigned at all.
		EquipItem4 = 5000000;

		PVP_TopConsecutiveVictory = 0;
		PVP_TopConsecutiveVictoryDateTime =0UL;
		PVP_ConsecutiveVictory = 0;
		PVP_LastConsecutiveVictory = 0;
		PVP_LastConsecutiveVictoryDateTime = 0UL;

		Friendship = 0;
		Attendance = 0;

		InvitedCount = 0;
		TodayInvitedCount = 0;

		TosRead = 0;

		AccessToken = string.Empty;

		FriendList = string.Empty;

		// The dictionary is emptied in place rather than replaced, so any code holding a reference
		// to Inven sees the empty inventory.
		Inven.Clear();

		System.Array.Clear(arEquipAircraft, 0, arEquipAircraft.Length);
		System.Array.Clear(arEquipSkin, 0, arEquipSkin.Length);
	}
	
	
	private static PlayerInfomation StaticInstance = null;
	
	public static PlayerInfomation Instance
	{
		get {return StaticInstance;}
	}
	
	/// <summary>
	/// Whichever instance wakes last becomes Instance. A second PlayerInfomation in a scene would
	/// replace the first without warning.
	/// </summary>
	void Awake()
	{
		StaticInstance = this;;
		
		Inven.Clear();

		// The arrays are allocated here rather than at declaration, and Reset depends on them
		// already existing.
		arEquipAircraft = new int[3];
		arEquipSkin = new int[3];
	}
	
	void Start ()
	{
	}


	void Update()
	{

	}

}
