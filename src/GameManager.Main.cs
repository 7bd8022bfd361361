/*
 * Keeps the game's shared state and runs each battle from start to result. Awake publishes the
 * instance, fills missing manager references, creates the data folders and loads saved settings.
 * Update then consumes the request flags other code sets, lets an NPC stand in when matching waits
 * too long, and hands each battle frame to UpdateBattleScene. A battle runs GameStart, then
 * ActivatePlayerWeapons when the countdown ends, then GameOver, OnGameOver and
 * ShowBattleResultByServerManager, and BattleFlagClear readies the flags for the next one. Each
 * player action changes the local aircraft and is sent through NetworkManager, while the
 * opponent's actions arrive as the On methods that act on the enemy aircraft.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// The main part of GameManager: the instance, the references a scene sets, the state the other
/// parts and screens read, the frame loop, the battle actions of the player and their network
/// counterparts for the enemy.
/// </summary>
public partial class GameManager : GameEventDelegate
{
	#region Types
	/// <summary>
	/// SaveGameEndInfo stores this as an int and GetGameTypeString turns it into the server's game
	/// type code, so the values 0 to 6 follow the declaration order. Inserting a member shifts the
	/// values of those after it, including ones already stored. Regular, declared last, shares the
	/// value 2 with RegularLeague.
	/// </summary>
	public enum BattleTypeTAG
	{
		Random,
		Topgun,
		RegularLeague,
		MissionStage,
		Mission,
		Tutorial,
		Appoint,
		// The register request sends BattleRequestTAG as an int; Regular names the regular league
		// value of that request.
		Regular = RegularLeague,
	}

	// The order matters: requests below Topgun count as plain random battles.
	public enum BattleRequestTAG
	{
		Random,
		Topgun,
		RegularLeague,
		MissionStage,
	}

	// Player status sent with NotifyChangeStatus. Single game modes send 6 and the lobby 1.
	public enum GameStatusTAG
	{
		CommandLoading = 6,
	}

	/// <summary>
	/// One sky of the battle scene, set up in the inspector.
	/// </summary>
	[Serializable]
	public class EnvironmentSetting
	{
		/// <summary>
		/// Each sky is one entry of EnvironmentSettings. The defaults 1 and 0 match the starting
		/// CurrentSunIntensity and CurrentSkyRotation of the battle state.
		/// </summary>
		public string SkyboxMaterialName;
		public string SkyboxDiffCubeMapName;
		public string SkyboxSpecCubeMapName;
		public float SunIntensity = 1.0f;
		public float SkyRotation = 0.0f;
	}

	/// <summary>
	/// Notices and conversations the player has already confirmed. Kept in PlayerPrefs.
	/// </summary>
	public class ConfirmReferenceInfo
	{
		public bool ConfirmAllNoticecontents = false;
		public bool ConfirmAllEventNoticecontents = false;

		/// <summary>
		/// Clears the flags in memory only; PlayerPrefs keeps the old values until
		/// SaveConfirmReferenceInfo writes them.
		/// </summary>
		public void ConfirmFlagAllClear()
		{
			ConfirmAllNoticecontents = false;
			ConfirmAllEventNoticecontents = false;
		}
	}

	/// <summary>
	/// The boss of the current battle and its conversation scenes.
	/// </summary>
	public class BossState
	{
		/// <summary>
		/// CheckBossAppearance builds a new BossState on every call, so both conversation-done
		/// flags start false again. SceneList holds only the scenes of the boss it found, sorted by
		/// SceneOrder, and stays empty when there is no boss.
		/// </summary>
		public int BossFighterIndex = 0;
		public string BossResource = string.Empty;
		public List<SceneData> SceneList = new List<SceneData>();
		public bool IsStartConversationDone = false;
		public bool IsEndConversationDone = false;
	}

	/// <summary>
	/// The reward for a run of victories, filled from the game end reply.
	/// </summary>
	public class CVCRewardClass
	{
		public string CVCRewardType = string.Empty;
		public int nCVCRewardAmount = 0;
		public int nCVCRewardIsMessage = 0;
		public int nCVCRewardPopupIndex = 0;
	}

	/// <summary>
	/// The player's standing before the battle, to compare with the result.
	/// </summary>
	public class TempPlayerInfo
	{
		/// <summary>
		/// GameStart copies the level and both league ranks here before the fight.
		/// ShowBattleResultByServerManager starts its level-up walk from this Level when it works
		/// out the experience gained.
		/// </summary>
		public int Level = 0;
		public int Rank = 0;
		public int PreLeagueRank = 0;
		public int RegularLeagueRank = 0;
		public int LevelupMailBoxReward = 0;
		public string LevelupRewardItem = string.Empty;
		public string LevelupRewardAmount = string.Empty;
	}
	#endregion

	#region Instance and references
	/// <summary>
	/// Assigned in Awake. Until that Awake runs, Instance returns null, so code in another object's
	/// Awake cannot count on it.
	/// </summary>
	static GameManager StaticInstance = null;
	public static GameManager Instance { get { return StaticInstance; } }

	/// <summary>
	/// Scene references. When left empty, NetworkManager, ServerManager, SocialManager,
	/// SoundManager and PlayerInfomation fall back to each manager's Instance, in Awake and again
	/// in Start. BattleUI is instead created by BuildBattleUI and dropped by DestroyBattleUI.
	/// </summary>
	public MainUI MainUI;
	public BattleUI BattleUI;
	public NetworkManager NetworkManager;
	public ServerManager ServerManager;
	public SocialManager SocialManager;
	public SoundManager SoundManager;
	public PlayerInfomation PlayerInfomation;
	public BulletManager BulletManager;
	public GlobalMsgMgr GlobalMsgMgr;
	public UIFont DynamicFont;

	// The two battle rigs: the Chaser flies behind and the Dodger in front.
	public GameObject Chaser;
	/// <summary>
	/// Start switches both rigs and EngineNoiseSound off, so each begins inactive whatever the
	/// scene saved.
	/// </summary>
	public GameObject Dodger;
	public ChaserController ChaserController;
	public DodgerControl DodgerController;

	public GameObject EngineNoiseSound;
	/// <summary>
	/// CurrentEnvironmentSettingIndex picks an entry of this list; its starting value of -1 picks
	/// none.
	/// </summary>
	public List<EnvironmentSetting> EnvironmentSettings = new List<EnvironmentSetting>();
	#endregion

	#region Developer log menu
	public bool UseLogMenu = true;
	public bool IsDisplayLogMenuButton = false;
	/// <summary>
	/// True only when both flags are. Start clears UseLogMenu when AssetBundleManager asks to hide
	/// the log menu, which hides the button whatever IsDisplayLogMenuButton holds.
	/// </summary>
	public bool DisplayLogMenuButton { get { return UseLogMenu && IsDisplayLogMenuButton; } }

	/// <summary>
	/// Awake replaces this with Screen.width - 200, so the inspector value never survives. On a
	/// 1280-pixel-wide screen the column starts at x = 1080.
	/// </summary>
	public int DevMenuBasePosX = 10;
	public int DevMenuBasePosY = 10;
	public int DevMenuButtonWidth = 85;
	public int DevMenuButtonHeight = 50;
	public int DevMenuButtonSpace = 55;
	public int LogNewLineLimit = 30;

	/// <summary>
	/// DisplayLog appends to GameMessage only while EnableGameMessage is on, and Start turns that
	/// off together with UseLogMenu. DisplayErrorLog appends to ErrorMessage with no such switch.
	/// Both strings grow by one line per call.
	/// </summary>
	public bool EnableGameMessage = true;
	public bool DisplayGameMessage = false;
	public bool DisplayErrorMessage = false;
	public string GameMessage = "\n[Game Message]\n";
	public string ErrorMessage = "\n[Error Message]\n";

	public GUIStyle TextStyle;
	public GUIStyle ShadowTextStyle;
	public GUIStyle ErrorTextStyle;

	public bool ShowBattleStatsInfo = false;
	public bool NPCMenuButton = false;
	public bool TestMatchingNormalflag = false;
	public bool IsTestSkillOfPlayer = true;
	public bool IsSkinEnchantTestMode_ = false;

	// Index 0 means no test resource; a positive index replaces the table resource name.
	public string[] TestFighterResourceName_ = new string[] { "none" };
	/// <summary>
	/// With the index at 0 the single entry "none" is selected; a test name is used only when the
	/// index points past it.
	/// </summary>
	public int TestFighterResourceNameIndex_ = 0;
	public string[] TestTurretResourceName_ = new string[] { "none" };
	public int TestTurretResourceNameIndex_ = 0;
	public string[] TestFighterResourceName { get { return TestFighterResourceName_; } }
	public int TestFighterResourceNameIndex { get { return TestFighterResourceNameIndex_; } }
	public string[] TestTurretResourceName { get { return TestTurretResourceName_; } }
	public int TestTurretResourceNameIndex { get { return TestTurretResourceNameIndex_; } }

	// Gear cost test panel.
	public bool bShowGearCostTextField = false;
	/// <summary>
	/// CalcGearCost appends its result to GearCostMessage_ only while this is not GC_NONE, so the
	/// panel's log stays as it is until a gear cost option is picked.
	/// </summary>
	public int SelectGearCost = (int)EGearCost.GC_NONE;
	public string GearCostMessage_ = "\n[GearCostMessage Message]\n";
	public string GearCostMessage { get { return GearCostMessage_; } }
	public string strInputDefeatGearLow = string.Empty;
	public string strInputDefeatGearHigh = string.Empty;
	public string strInputProtectionGearLow = string.Empty;
	public string strInputProtectionGearHigh = string.Empty;
	public string strInputMatchingGearLow = string.Empty;
	public string strInputMatchingGearHigh = string.Empty;
	public int DefeatGearCostLow_ = 0;
	public int DefeatGearCostHigh_ = 0;
	public int ProtectionGearCostLow_ = 0;
	public int ProtectionGearCostHigh_ = 0;
	public int MatchingGearCostLow_ = 0;
	public int MatchingGearCostHigh_ = 0;
	#endregion

	#region Settings, paths and login
	/// <summary>
	/// LoadSettings fills these from PlayerPrefs in Awake, and SaveSettings writes them back. A
	/// change made here without SaveSettings is gone after a restart.
	/// </summary>
	public bool EnableBGMSound = true;
	public bool EnableEffectSound = true;
	public bool IsEnableVibration = true;
	public bool InvertLeftRight = false;
	public bool InvertUpDown = false;
	public bool EnableShowMyInfo = true;
	public string VictoryMessage = string.Empty;

	/// <summary>
	/// Awake points these at the Table and UserInfo subfolders of Application.persistentDataPath
	/// and creates any that are missing. Before Awake both are empty strings.
	/// </summary>
	private string TableDataPath_ = string.Empty;
	private string UserInfoDataPath_ = string.Empty;
	public string TableDataPath { get { return TableDataPath_; } }
	public string UserInfoDataPath { get { return UserInfoDataPath_; } }

	/// <summary>
	/// Request flags set by other code and served by the next Update. Update clears each flag
	/// before acting, so setting it once gives one action.
	/// </summary>
	public bool bLoginAsGuestAccount = false;
	public bool bShowServerCommunicationUI = false;
	public bool bHideServerCommunicationUI = false;
	public string ShowServerCommunicationUIText = string.Empty;
	public bool IsKaKao = false;
	public bool NewPlayer = false;
	public bool LongtimeNoSeePlayer = false;

	/// <summary>
	/// Start loads Confirm and lstConfirmMSConversation through LoadConfirmReferenceInfo, and
	/// SaveConfirmReferenceInfo writes both back.
	/// </summary>
	public ConfirmReferenceInfo Confirm = new ConfirmReferenceInfo();
	public List<int> lstConfirmMSConversation = new List<int>();
	public TempPlayerInfo TempPlayerInfomation = new TempPlayerInfo();
	public List<RankUserInfo> m_RankListViewItemList = new List<RankUserInfo>();

	public bool CVCPromotionEventPopupSwitch = false;
	public string CVCPromotionEventString = string.Empty;
	public string CVCPromotionEventURL = string.Empty;

	public bool IsTopgunPlayable = false;
	public bool IsRegularPlayable = false;
	public bool WarOpen = false;

	/// <summary>
	/// DecryptForTable uses this cipher with AssetBundleManager's table key token. Encrypt and
	/// Decrypt hand the text to AssetBundleManager itself.
	/// </summary>
	private AES256Cipher Cipher = new AES256Cipher();
	#endregion

	#region Battle state
	/// <summary>
	/// BattleType decides the game type code sent to the server, how CheckBossAppearance looks for
	/// a boss and which matching CheckBossBattle starts next. BattleFlagClear leaves it alone, so
	/// it carries over into the next battle.
	/// </summary>
	public BattleTypeTAG BattleType = BattleTypeTAG.Random;
	public BattleRequestTAG BattleRequest = BattleRequestTAG.Random;
	public MatchingRule BattleMatchingRule = null;
	public LeagueData CurrLeague = null;
	public int NotifyChageStatusIndex = 1;

	/// <summary>
	/// Marks a battle against an NPC run on this device. In that case ActivatePlayerWeapons and
	/// DeactivatePlayerWeapons also drive the enemy guns, GameOver reports at once, and
	/// GetGameTypeString answers "NP" instead of "RB" for a random battle.
	/// </summary>
	public bool IsSingleGameMode = false;
	public bool IsCurrentSingleGameMode { get { return IsSingleGameMode; } }
	public bool IsTutorial = false;
	public bool IsAlternativeNPCGamemode = false;
	public bool IsNeedAlternativeNPCmode = false;
	public bool IsAlternativeNPCReady = false;
	public bool IsBossNPCBattle = false;
	public bool AppointBattleFlag = false;
	public int AppointBattleFriendShipnAmount = 0;
	public bool IsStayInMatchingUI = false;
	public bool OnResponseBattleResult = false;

	public bool IsGameStart = false;
	/// <summary>
	/// Private, so only this class's code can set it. GameOver and OnGameOver set it, GameStart and
	/// BattleFlagClear clear it, and other code reads it through IsGameOver().
	/// </summary>
	private bool IsGameOver_ = false;
	public bool IsPlayerWinOnBattle = false;
	public bool IsWinByEnemyRetreat = false;
	public bool IsPlayingBattleScene = false;
	public bool IsFightingOnBattle = false;
	public bool IsPlayingMovingScene = false;
	public float ElapsedMovingSceneTime = 0.0f;
	public bool IsActivatingWeapons = false;
	public bool IsTurretFiring = false;
	public int GamePlayCount = 0;

	public bool IsPlayerReadyForBattle = false;
	public bool IsEnemyReadyForBattle = false;
	public bool IsEnemyReadyInBattleScene = false;
	public bool ReadyCountdownStarted = false;
	/// <summary>
	/// BattleFlagClear puts this back to 10. Update lowers it only while an NPC stands in on the
	/// matching screen. There, 10 minus the remainder gives the seconds already counted, which
	/// Update compares with the NPC's wait time.
	/// </summary>
	public float ReadyCountdownTime = 10.0f;
	/// <summary>
	/// WaitEnemyTime grows while the matching screen is up and no battle scene plays. Once it
	/// passes WaitEnemyTimeLimit, Update may switch to an NPC. BattleFlagClear resets it to 0.
	/// </summary>
	public float WaitEnemyTime = 0.0f;
	public float WaitEnemyTimeLimit = 0.0f;

	// The countdown before the fight: 4 s, shown as 3, 2, 1 and the start label.
	public float CountdownTime = -1.0f;
	/// <summary>
	/// StartBossConversation resets this to 0 whenever it restarts the countdown at 4.
	/// </summary>
	public int PrevCount = 0;
	/// <summary>
	/// Counted only once CountdownTime has dropped to -1 or below and while the game is not over.
	/// OnGameOver sends whole seconds, so 83.7 s goes out as "83".
	/// </summary>
	public float BattleElapsedTime = 0.0f;

	public int iStageIndex = 0;
	public int iPlayCount = 0;
	public List<int> lstNPCIndex = new List<int>();
	public int CurrentNpcID = 0;
	/// <summary>
	/// CalcGearCostForMissionStage reads at most this many fighter slots, and still reads one when
	/// this is 0 or less.
	/// </summary>
	public int PlayerLifeCount = 1;
	public int EnemyLifeCount = 1;
	public int CurPlayerFighterSlotIndex = 0;
	public int CurEnemyFighterSlotIndex = 0;
	public float SumEnemyFighterHP = 0.0f;
	public DateTime UnlimiteStartTime1 = DateTime.MinValue;
	public DateTime UnlimiteEndTime1 = DateTime.MinValue;
	public DateTime UnlimiteStartTime2 = DateTime.MinValue;
	public DateTime UnlimiteEndTime2 = DateTime.MinValue;

	/// <summary>
	/// -1 means no sky has been chosen yet. The Current fields hold the chosen sky's cube maps, sun
	/// intensity and rotation, and other code reads them through the properties below, which have
	/// no setters.
	/// </summary>
	public int CurrentEnvironmentSettingIndex = -1;
	public Cubemap CurrentSkyboxDiffuseCubeMap = null;
	public Cubemap CurrentSkyboxSpecularCubeMap = null;
	public float CurrentSunIntensity = 1.0f;
	public float CurrentSkyRotation = 0.0f;
	public Cubemap SkyboxDiffuseCubeMap { get { return CurrentSkyboxDiffuseCubeMap; } }
	public Cubemap SkyboxSpecularCubeMap { get { return CurrentSkyboxSpecularCubeMap; } }
	public float SunIntensity { get { return CurrentSunIntensity; } }
	public float SkyRotation { get { return CurrentSkyRotation; } }

	/// <summary>
	/// SendToServerEquipItemList rebuilds EquipItemList just before GameStart sends it.
	/// UsedItemList is joined with commas for the game end request and for SaveGameEndInfo.
	/// </summary>
	public string EquipItemList = string.Empty;
	public List<string> UsedItemList = new List<string>();
	public bool PassiveGoldx2Item = false;
	public bool VicRewardItem = false;

	// Player side
	public GameObject PlayerAircraft;
	public AirCraft PlayerAircraftScript;
	public GameObject PlayerMachinegun;
	public Machinegun PlayerTurretScript;
	public UserAimController PlayerAimControllerScript;
	public GameObject PlayerLockOnBox;
	public LockOnBox PlayerLockOnBoxScript;
	public GameObject PlayerMissileLauncher;
	public MissileLauncher PlayerMissileLauncherScript;
	public FighterSkinLevelData PlayerEquipSkinLevelData = null;
	public float PlayerMovement = 0.0f;
	public float PlayerPilotage = 0.0f;
	public float CurrentPlayerMovement { get { return PlayerMovement; } }
	public float DefaultDodgePossibility = 0.0f;
	public float HeatGaugeBarUIMaxHeatValue = 1.0f;
	public float HeatGaugeBarUICoolSpeed = 1.0f;
	public int CurrentTurretBulletMaxCount_ = 0;
	public int CurrentTurretBulletMaxCount { get { return CurrentTurretBulletMaxCount_; } }
	public bool HasBulletItem_ = false;
	public bool HasFighterEnchantItem_ = false;
	public bool HasTurretEnchantItem_ = false;
	public bool HasPlayerTurretEnchantItemByContributionPoint_ = false;
	public bool HasBulletItem { get { return HasBulletItem_; } set { HasBulletItem_ = value; } }
	public bool HasFighterEnchantItem { get { return HasFighterEnchantItem_; } }
	public bool HasTurretEnchantItem { get { return HasTurretEnchantItem_; } }
	public bool HasPlayerTurretEnchantItemByContributionPoint { get { return HasPlayerTurretEnchantItemByContributionPoint_; } }

	/// <summary>
	/// UseBoost sets these, and UpdateBattleScene counts BoostTime down and puts BoostRatio back to
	/// 1.0 when it reaches 0. The enemy's three fields further down work the same way, set from
	/// OnUseBoost.
	/// </summary>
	public bool IsUsingBoost = false;
	public float BoostTime = 0.0f;
	public float BoostRatio = 1.0f;

	// Enemy side, as set up here for an NPC
	public GameObject EnemyAircraft;
	public AirCraft EnemyAircraftScript;
	public Machinegun EnemyLeftTurretScript;
	public Machinegun EnemyRightTurretScript;
	public GunFire EnemyLeftGunFireScript;
	public GunFire EnemyRightGunFireScript;
	/// <summary>
	/// OnStartMachinegunFire and OnEndMachinegunFire drive every GunFire in this list along with
	/// the left and right guns.
	/// </summary>
	public List<Machinegun> EnemyExtraTurretScriptList_ = new List<Machinegun>();
	public List<GunFire> EnemyExtraGunFireScriptList_ = new List<GunFire>();
	public List<GunFire> EnemyExtraGunFireScriptList { get { return EnemyExtraGunFireScriptList_; } }
	public MissileLauncher EnemyMissileLauncherScript;

	/// <summary>
	/// Starting values for the enemy side. The CurrentEnemy properties further down read and write
	/// several of these same fields.
	/// </summary>
	public int EnemyAircraftID = 1000000;
	public int EnemyAircraftLevel = 2;
	public int EnemyAircraftSkin_ = 0;
	public int EnemyAircraftSkin { get { return EnemyAircraftSkin_; } }
	public int EnemyMachinegunID = 2000000;
	public int EnemyTurretLevel = 0;
	public int EnemyBulletLevel = 0;
	public int EnemyMissileID = 5000000;
	public int EnemyMissileCount = 0;
	public float EnemyMissileDamage = 0.0f;
	public float EnemyMissileFireCycle = 10.0f;
	public float EnemyMissileFireCycleAfterFail = 5.0f;
	public float EnemyMissileFirePossibility = 0.0f;
	public int EnemyLevel = 1;
	public float EnemyMaxHP = 1.0f;
	public float EnemyOriginalMaxHP = 1.0f;
	public int EnemyMovement = 0;
	public int EnemyPilotage = 0;
	public float EnemyTurretDamage = 0.0f;
	public float EnemyTurnCycle = 3.0f;
	public float EnemyTurnSpeed = 40.0f;
	public float EnemyTurretTurnSpeed = 60.0f;
	public float EnemyTurretFireSpeed = 5.0f;
	public string EnemyUserNickName = string.Empty;
	public string EnemyVictoryMessage = string.Empty;
	/// <summary>
	/// Null rather than empty at start; BattleFlagClear puts it and EnemyProfileImage back to null.
	/// </summary>
	public string EnemyUserProfileImageURL = null;
	public Texture EnemyProfileImage = null;
	public string EnemyOSType_ = string.Empty;
	public string EnemyPilotCardSprite = string.Empty;
	public int EnemyPilotIndex = 0;
	public int EnemyRank = 0;
	public int EnemyUserEquipPilotIndex = 0;
	public int EnemyUserEquipTurretIndex = 0;
	public int EnemyWeeklyTotalBattleCount = 0;
	public int EnemyWeeklyWinCount = 0;
	public int EnemyWeeklyLoseCount = 0;
	public int EnemyContinousVictoryCount = 0;
	public bool HasEnemyTurretEnchantItemByContributionPoint = false;
	/// <summary>
	/// Sent with the game end next to the player's own UserGearCoast.
	/// </summary>
	public int MatchingGearCoast = 0;

	public bool EnemyBossRepairEnable_ = true;
	public bool EnemyBossHasBerserkMode_ = false;
	public bool EnemyBossAddMissileRaidType_ = false;
	public bool EnmeyBossRepairEnable { get { return EnemyBossRepairEnable_; } }
	public bool EnemyBossHasBerserkMode { get { return EnemyBossHasBerserkMode_; } }
	public bool EnemyBossAddMissileRaidType { get { return EnemyBossAddMissileRaidType_; } }
	public BossState mBossState = new BossState();

	public bool IsEnemyUsingBoost = false;
	public float EnemyBoostTime = 0.0f;
	public float EnemyBoostRatio = 1.0f;

	/// <summary>
	/// After this is set, UpdateBattleScene swaps the enemy aircraft for ReservedEnemyAircraftID on
	/// its next run, clearing the flag first. The player's pair below is private and is set through
	/// ReserveChangePlayerAircraft.
	/// </summary>
	public bool IsNeedToChangeEnemyAircraft = false;
	public int ReservedEnemyAircraftID = 0;
	private bool IsNeedToChangePlayerAircraft = false;
	private int ReservedPlayerAircraftID = 0;
	private int ReservedPlayerTurretID = 0;
	public bool IsNeedToShowDodgeFailMessage = false;

	// The opponent as the network reports it (PvP), read by the matching and battle screens
	public string CurrentEnemyUserID = string.Empty;
	public int CurrentEnemyUserState = 0;
	public int CurrentEnemyLevel = 1;
	/// <summary>
	/// These properties have no storage of their own; they forward to the Enemy fields above.
	/// Setting CurrentEnemyAircraftID to 1000005 therefore also makes EnemyAircraftID 1000005. The
	/// plain int fields beside them, such as CurrentEnemyMaxHP, are separate from EnemyMaxHP.
	/// </summary>
	public int CurrentEnemyAircraftID { get { return EnemyAircraftID; } set { EnemyAircraftID = value; } }
	public int CurrentEnemyAircraftLevel { get { return EnemyAircraftLevel; } set { EnemyAircraftLevel = value; } }
	public int CurrentEnemyMachinegunID { get { return EnemyMachinegunID; } set { EnemyMachinegunID = value; } }
	public int CurrentEnemyTurretLevel { get { return EnemyTurretLevel; } set { EnemyTurretLevel = value; } }
	public int CurrentEnemyMissileID { get { return EnemyMissileID; } set { EnemyMissileID = value; } }
	public int CurrentEnemyMaxHP = 0;
	public int CurrentEnemyOriginalMaxHP = 0;
	public int CurrentEnemyMovement = 0;
	public int CurrentEnemyPilotage = 0;
	public float CurrentEnemyTurretDamage { get { return EnemyTurretDamage; } set { EnemyTurretDamage = value; } }

	// Counters of the current battle
	public int PlayerFireCount = 0;
	/// <summary>
	/// OnGameOver turns PlayerHitCount over PlayerFireCount into a whole-number percentage: 30 hits
	/// of 60 shots give 50, and no shots give 0.
	/// </summary>
	public int PlayerHitCount = 0;
	public int PlayerMissCount = 0;
	public int PlayerMissileFireCount = 0;
	public int PlayerMissileHitCount = 0;
	/// <summary>
	/// MissileHitResult adds one here for every result except 0, so both a plain miss and a dodge
	/// count.
	/// </summary>
	public int PlayerMissileMissCount = 0;
	public int EnemyFireCount = 0;
	public int EnemyHitCount = 0;
	public int EnemyDamagedTrunkByBulletCount = 0;
	public bool EnemyDamagedTrunkByMissile = false;
	public int EnemyDamagedWingsByBulletCount = 0;
	public bool EnemyDamagedWingsByMissile = false;
	public bool EnemyFinalDamagedByBullet = false;
	public bool EnemyFinalDamagedByMissile = false;
	/// <summary>
	/// The four Sum...ACCDamage totals go to the game end request as they stand; OnGameOver itself
	/// does not add to them.
	/// </summary>
	public int SumPlayerTurretACCDamage = 0;
	public int SumPlayerMissileACCDamage = 0;
	public int SumEnemyTurretACCDamage = 0;
	public int SumEnemyMissileACCDamage = 0;
	public bool IsRenewalOfBestScore = false;

	// Results, filled from the game end reply
	public int GoldGain = 0;
	public int ExpGain = 0;
	public int MissionGoldGain = 0;
	public int MissionExpGain = 0;
	public int TutorialGoldGain = 0;
	// The player's gold and experience as the game end went to the web server.
	private int GameEndMoney = 0;
	private int GameEndExp = 0;
	/// <summary>
	/// Holds the letter CalcBattleRank picks in OnGameOver, which is sent with the game end.
	/// </summary>
	public string BattleRank = string.Empty;
	public int BattleRankScore = 0;
	public int LevelScore = 0;
	public int ContinousVictoryScore = 0;
	public int TotalScore = 0;
	public int TotalRating = 0;
	public int GainRating = 0;
	public int OriginCVCCount = 0;
	public int RandomBattleContiributionPoint = 0;
	public CVCRewardClass m_CVCRewardClass = new CVCRewardClass();
	public List<EventResult> m_EventResult = new List<EventResult>();
	public ReceviedPilotCardInfo recvPCardAniInfo = null;
	#endregion

	#region Unity callbacks
	void Awake()
	{
		// Set first, so anything the rest of Awake triggers already finds the instance.
		StaticInstance = this;

		// The menu column starts at the right edge and grows to the left, as the logo scene's does.
		DevMenuBasePosX = Screen.width - 50 - 150;

		// Both folders are created when missing, so they exist from the very first run.
		TableDataPath_ = Application.persistentDataPath + "/Table";
		UserInfoDataPath_ = Application.persistentDataPath + "/UserInfo";
		if (!Directory.Exists(TableDataPath_))
		{
			Directory.CreateDirectory(TableDataPath_);
		}
		if (!Directory.Exists(UserInfoDataPath_))
		{
			Directory.CreateDirectory(UserInfoDataPath_);
		}

		// The references a scene did not set are found from the managers' own instances.
		if (NetworkManager == null) NetworkManager = global::NetworkManager.Instance;
		if (ServerManager == null) ServerManager = global::ServerManager.Instance;
		if (SocialManager == null) SocialManager = global::SocialManager.Instance;
		if (SoundManager == null) SoundManager = global::SoundManager.Instance;
		if (PlayerInfomation == null) PlayerInfomation = global::PlayerInfomation.Instance;

		// Styles not assigned in the inspector get plain defaults, so code drawing with them does
		// not meet null.
		if (TextStyle == null) TextStyle = new GUIStyle();
		if (ShadowTextStyle == null) ShadowTextStyle = new GUIStyle();
		if (ErrorTextStyle == null) ErrorTextStyle = new GUIStyle();

		// Saved settings are in place by the end of Awake, before any Start runs.
		LoadSettings();
	}

	void Start()
	{
		// Repeated from Awake because the order of Awake calls between objects is not fixed. A
		// manager whose Instance was still null then may have set it by the time Start runs.
		if (NetworkManager == null) NetworkManager = global::NetworkManager.Instance;
		if (ServerManager == null) ServerManager = global::ServerManager.Instance;
		if (SocialManager == null) SocialManager = global::SocialManager.Instance;
		if (SoundManager == null) SoundManager = global::SoundManager.Instance;
		if (PlayerInfomation == null) PlayerInfomation = global::PlayerInfomation.Instance;

		// The log menu follows the debug switch of the logo scene.
		if (AssetBundleManager.Instance != null && AssetBundleManager.Instance.HideLogMenuForDebug)
		{
			UseLogMenu = false;
			EnableGameMessage = false;
		}

		if (Dodger) Dodger.SetActive(false);
		if (Chaser) Chaser.SetActive(false);
		if (EngineNoiseSound) EngineNoiseSound.SetActive(false);

		LoadConfirmReferenceInfo();
	}

	void Update()
	{
		// The device's back key closes the window that registered last.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			BackButtonManager.OnBackButton();
		}

		// The guest login result comes from the server reply; the login steps run from here.
		if (bLoginAsGuestAccount)
		{
			// Cleared before the coroutine starts, so a later frame does not start a second login
			// process.
			bLoginAsGuestAccount = false;
			StartCoroutine(OnLoginAsKakaoGuestAccountProcess());
		}

		if (bShowServerCommunicationUI)
		{
			bShowServerCommunicationUI = false;
			OnShowServerCommunicationUI(ShowServerCommunicationUIText);
		}
		if (bHideServerCommunicationUI)
		{
			bHideServerCommunicationUI = false;
			OnHideServerCommunicationUI();
		}

		if (MainUI != null && MainUI.CurrentActiveUI == "MatchingUI" && IsPlayingBattleScene == false)
		{
			WaitEnemyTime += Time.deltaTime;
		}

		// Matching: when no opponent comes in time, an NPC takes its place.
		if (IsNeedAlternativeNPCmode && !IsGameStart && !AppointBattleFlag && !IsPlayingBattleScene
			&& MainUI != null && MainUI.CurrentActiveUI == "MatchingUI" && WaitEnemyTime > WaitEnemyTimeLimit)
		{
			// Cleared first, so the switch to an NPC happens only once. NetworkManager is marked
			// for an NPC battle and the random battle request is cancelled before
			// AlternativeNPCBattle starts. The NPC battle starts even when NetworkManager is
			// missing.
			IsNeedAlternativeNPCmode = false;
			if (NetworkManager)
			{
				NetworkManager.IsAlternativeNPCBattle = true;
				NetworkManager.RequestRandomBattleCancel();
			}
			AlternativeNPCBattle();
		}

		// The matching screen counts down from the opponent's arrival. The NPC in an opponent's
		// place gets ready after its wait; with both ready the aircraft move out, as the server's
		// battle start has them do in a battle of two.
		if (ReadyCountdownStarted && IsAlternativeNPCGamemode && !IsPlayingMovingScene && !IsPlayingBattleScene && MainUI != null && MainUI.CurrentActiveUI == "MatchingUI")
		{
			ReadyCountdownTime -= Time.deltaTime;
			// Ceil rounds whole seconds up: 6.2 s left shows 7.
			MainUI.MatchingUI.SetCountdown((int)Mathf.Ceil(ReadyCountdownTime));
			// 10 minus the remaining time is the seconds since the countdown began. With a wait
			// time of 3, the NPC becomes ready once fewer than 7 s remain, and the flag keeps that
			// to a single call.
			if (!IsAlternativeNPCReady && 10.0f - ReadyCountdownTime > MainUI.MatchingUI.IsAlternativeNPCWaitTime)
			{
				IsAlternativeNPCReady = true;
				OnEnemyReadyCompleteForBattle();
			}
			// Checked on every frame this block runs, so StartMovingScene is called again on later
			// frames until one of the block's conditions stops holding.
			if (IsAlternativeNPCReady && IsPlayerReadyForBattle)
			{
				StartMovingScene();
			}
		}

		// Runs every frame whatever the screen; UpdateBattleScene runs only while a battle scene
		// plays.
		UpdateMovingScene();

		if (IsPlayingBattleScene)
		{
			UpdateBattleScene();
		}
	}

	private void UpdateBattleScene()
	{
		// A value above -1 means a countdown is running. Started at 4, the weapons turn on when it
		// reaches 0, and it keeps falling until it passes -1. BattleElapsedTime therefore starts
		// about a second after the weapons come on.
		if (CountdownTime > -1.0f)
		{
			CountdownTime -= Time.deltaTime;
			// The scripted first tutorial (TutorialUI) turns the weapons on by itself.
			bool isScriptedTutorial = IsTutorial && InGameTutorialSceneFrame.Instance == null;
			// The IsActivatingWeapons check stops ActivatePlayerWeapons from repeating on the
			// frames between 0 and -1. A game already over, or the scripted tutorial, leaves the
			// weapons off.
			if (CountdownTime <= 0.0f && IsActivatingWeapons == false && !IsGameOver_ && !isScriptedTutorial)
			{
				ActivatePlayerWeapons();
			}
		}
		else if (!IsGameOver_)
		{
			BattleElapsedTime += Time.deltaTime;
		}

		// Ends the player's boost once BoostTime runs out. The ratio goes back to 1.0 before
		// UpdateTurnSpeed runs, the same order UseBoost keeps when it starts a boost.
		if (IsUsingBoost)
		{
			BoostTime -= Time.deltaTime;
			if (BoostTime <= 0.0f)
			{
				BoostTime = 0.0f;
				BoostRatio = 1.0f;
				IsUsingBoost = false;
				UpdateTurnSpeed();
			}
		}

		if (IsEnemyUsingBoost)
		{
			EnemyBoostTime -= Time.deltaTime;
			if (EnemyBoostTime <= 0.0f)
			{
				EnemyBoostTime = 0.0f;
				EnemyBoostRatio = 1.0f;
				IsEnemyUsingBoost = false;
				UpdateTurnSpeed();
			}
		}

		// Reserved changes are carried out here, each flag cleared before the call. Each
		// reservation overwrites the reserved ids, so only the last one made before this frame
		// counts.
		if (IsNeedToChangeEnemyAircraft)
		{
			IsNeedToChangeEnemyAircraft = false;
			ChangeEnemyAircraft(ReservedEnemyAircraftID);
		}

		if (IsNeedToChangePlayerAircraft)
		{
			IsNeedToChangePlayerAircraft = false;
			ChangePlayerAircraft(ReservedPlayerAircraftID, ReservedPlayerTurretID);
		}
	}
	#endregion

	#region Logs
	/// <summary>
	/// Every message goes to LogManager; GameMessage gets it only while EnableGameMessage is on.
	/// </summary>
	public void DisplayLog(string message)
	{
		LogManager.ShowLog(message);
		if (EnableGameMessage)
		{
			GameMessage += message + "\n";
		}
	}

	public void DisplayErrorLog(string message)
	{
		LogManager.ShowLogError(message);
		ErrorMessage += message + "\n";
	}
	#endregion

	#region Encryption
	// The cipher and its key tokens are AssetBundleManager's. With its encryption switch off, text
	// passes through unchanged.
	private bool IsUsingEncrypt
	{
		// Also false when AssetBundleManager has no instance, so Encrypt, Decrypt and
		// DecryptForTable then return their input unchanged.
		get { return AssetBundleManager.Instance != null && AssetBundleManager.Instance.IsUsingEncrypt; }
	}

	public string Encrypt(string originalText)
	{
		if (!IsUsingEncrypt)
		{
			return originalText;
		}
		return AssetBundleManager.Instance.Encrypt(originalText);
	}

	public string Decrypt(string encryptedText)
	{
		if (!IsUsingEncrypt)
		{
			return encryptedText;
		}
		return AssetBundleManager.Instance.Decrypt(encryptedText);
	}

	public string DecryptForTable(string encryptedText)
	{
		if (!IsUsingEncrypt)
		{
			return encryptedText;
		}
		// Unlike Decrypt, this goes through the local Cipher, reading the key token from
		// AssetBundleManager on each call.
		return Cipher.DecryptForTable(encryptedText, AssetBundleManager.Instance.DecryptForTableKeyToken);
	}
	#endregion

	#region Settings and saved info
	private void LoadSettings()
	{
		// Each flag is stored as 1 or 0, and any other stored number reads as false. Missing keys
		// give the defaults: sounds, vibration and show-my-info on, both inversions off.
		EnableBGMSound = PlayerPrefs.GetInt("EnableBGMSound", 1) == 1;
		EnableEffectSound = PlayerPrefs.GetInt("EnableEffectSound", 1) == 1;
		IsEnableVibration = PlayerPrefs.GetInt("IsEnableVibration", 1) == 1;
		InvertLeftRight = PlayerPrefs.GetInt("InvertLeftRight", 0) == 1;
		InvertUpDown = PlayerPrefs.GetInt("InvertUpDown", 0) == 1;
		EnableShowMyInfo = PlayerPrefs.GetInt("EnableShowMyInfo", 1) == 1;
		VictoryMessage = PlayerPrefs.GetString("VictoryMessage", string.Empty);
	}

	public void SaveSettings()
	{
		PlayerPrefs.SetInt("EnableBGMSound", EnableBGMSound ? 1 : 0);
		PlayerPrefs.SetInt("EnableEffectSound", EnableEffectSound ? 1 : 0);
		PlayerPrefs.SetInt("IsEnableVibration", IsEnableVibration ? 1 : 0);
		PlayerPrefs.SetInt("InvertLeftRight", InvertLeftRight ? 1 : 0);
		PlayerPrefs.SetInt("InvertUpDown", InvertUpDown ? 1 : 0);
		PlayerPrefs.SetInt("EnableShowMyInfo", EnableShowMyInfo ? 1 : 0);
		// A null message is stored as an empty string. Save writes the changes out at once rather
		// than waiting for the app to quit.
		PlayerPrefs.SetString("VictoryMessage", VictoryMessage == null ? string.Empty : VictoryMessage);
		PlayerPrefs.Save();
	}

	public void LoadConfirmReferenceInfo()
	{
		Confirm.ConfirmAllNoticecontents = PlayerPrefs.GetInt("ConfirmAllNoticecontents", 0) == 1;
		Confirm.ConfirmAllEventNoticecontents = PlayerPrefs.GetInt("ConfirmAllEventNoticecontents", 0) == 1;

		// The list is emptied first, so repeated loads do not pile up entries.
		lstConfirmMSConversation.Clear();
		string stages = PlayerPrefs.GetString("ConfirmMSConversation", string.Empty);
		// The stored value is a comma-separated list of stage numbers. Parts that are not integers
		// are skipped, including the single empty part an empty string gives, and repeats are
		// dropped: "3,5,3,x" loads as 3 and 5.
		foreach (string stage in stages.Split(','))
		{
			int index;
			if (int.TryParse(stage, out index) && !lstConfirmMSConversation.Contains(index))
			{
				lstConfirmMSConversation.Add(index);
			}
		}
	}

	public void SaveConfirmReferenceInfo()
	{
		PlayerPrefs.SetInt("ConfirmAllNoticecontents", Confirm.ConfirmAllNoticecontents ? 1 : 0);
		PlayerPrefs.SetInt("ConfirmAllEventNoticecontents", Confirm.ConfirmAllEventNoticecontents ? 1 : 0);
		// Written back in the same comma form LoadConfirmReferenceInfo reads, so a list of 3 and 5
		// is stored as "3,5".
		PlayerPrefs.SetString("ConfirmMSConversation", string.Join(",", lstConfirmMSConversation.ConvertAll(i => i.ToString()).ToArray()));
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Remembers a battle that has started, so a battle cut off by leaving the app can be told
	/// apart. isStartedOnServer marks the server's confirmation of the start.
	/// </summary>
	public void SaveGameEndInfo(bool isStartedOnServer)
	{
		// DeleteGameEndInfo removes exactly these six keys, so the two lists have to change
		// together.
		PlayerPrefs.SetInt("GameEndInfo_Exist", 1);
		PlayerPrefs.SetInt("GameEndInfo_Started", isStartedOnServer ? 1 : 0);
		PlayerPrefs.SetInt("GameEndInfo_BattleType", (int)BattleType);
		PlayerPrefs.SetString("GameEndInfo_EnemyUserID", CurrentEnemyUserID == null ? string.Empty : CurrentEnemyUserID);
		PlayerPrefs.SetString("GameEndInfo_UsedItems", string.Join(",", UsedItemList.ToArray()));
		PlayerPrefs.SetInt("GameEndInfo_StageIndex", iStageIndex);
		PlayerPrefs.Save();
	}

	public void DeleteGameEndInfo()
	{
		PlayerPrefs.DeleteKey("GameEndInfo_Exist");
		PlayerPrefs.DeleteKey("GameEndInfo_Started");
		PlayerPrefs.DeleteKey("GameEndInfo_BattleType");
		PlayerPrefs.DeleteKey("GameEndInfo_EnemyUserID");
		PlayerPrefs.DeleteKey("GameEndInfo_UsedItems");
		PlayerPrefs.DeleteKey("GameEndInfo_StageIndex");
		PlayerPrefs.Save();
	}
	#endregion

	#region Popups and small helpers
	public void ShowCheckPopup(string message)
	{
		// The communication indicator is hidden before the popup opens; with no MainUI, nothing is
		// shown.
		HideServerCommunicationUI();
		if (MainUI != null)
		{
			MainUI.StartSmallopupUI(string.Empty, message, false, null, null, string.Empty);
		}
	}

	public void ShowServerAccessDiablePopupMessage()
	{
		HideServerCommunicationUI();
		// During a battle the battle popup carries the message; otherwise the main UI's small
		// popup does. With neither available, nothing appears.
		if (IsPlayingBattleScene && BattleUI != null && BattleUI.BattlePopupUI != null)
		{
			BattleUI.BattlePopupUI.gameObject.SetActive(true);
			BattleUI.BattlePopupUI.SetSmallSizePopup("ServerAccessDisable", "Network condition is not stable", true);
		}
		else if (MainUI != null)
		{
			MainUI.StartSmallopupUI(string.Empty, "Network condition is not stable", false, null, null, string.Empty);
		}
	}

	public void ShowServerAccessDiablePopupMessagebyServerManager()
	{
		ShowServerAccessDiablePopupMessage();
	}

	/// <summary>
	/// The level prefix shown before a nickname, e.g. "Lv.12 ".
	/// </summary>
	public string GetDenominationString(int level)
	{
		return "Lv." + level.ToString() + " ";
	}

	public string GetRegularLeagueName(string leagueName)
	{
		if (string.IsNullOrEmpty(leagueName))
		{
			return string.Empty;
		}
		// The league name is treated as a string table key when the table has it; otherwise it is
		// shown as it is.
		if (StringDictionary.IsContain(leagueName))
		{
			return StringDictionary.GetString(leagueName);
		}
		return leagueName;
	}

	/// <summary>
	/// The contribution grade whose value range holds the points; 0 when none does.
	/// </summary>
	public int GetContributionIndex(int contribution)
	{
		// Returns the first grade, in the dictionary's enumeration order, whose inclusive range
		// holds the value. With grade 1 at 0–99 and grade 2 at 100–199, both 100 and 150 give 2.
		// Overlapping ranges would make the answer depend on that order.
		foreach (KeyValuePair<int, REWARD_CONTRIBUTION> kvp in DataTable.Instance.m_mapRewardContribution)
		{
			if (kvp.Value.MinContributionValue <= contribution && contribution <= kvp.Value.MaxContributionValue)
			{
				return kvp.Key;
			}
		}
		return 0;
	}

	public void SetLevelMarkSprite(UISprite sprite, int level)
	{
		if (sprite == null)
		{
			return;
		}
		// One mark per ten levels: 1-9 gives mark 1, 10-19 mark 2.
		int mark = Mathf.Max(1, level / 10 + 1);
		// Levels 25 and 29 both give mark 3, named "level_mark_03". Levels below 10, including 0
		// and negative levels, give mark 1 through the Max.
		sprite.spriteName = "level_mark_" + mark.ToString("00");
	}

	/// <summary>
	/// The sale price of the item as text, or empty when the item is not on sale.
	/// </summary>
	public string CheckSaleCost(int itemIndex)
	{
		if (DataTable.Instance.m_SaleData.ContainsKey(itemIndex))
		{
			return DataTable.Instance.m_SaleData[itemIndex].ToString();
		}
		return string.Empty;
	}

	/// <summary>
	/// Table colours are "R,G,B" or "R,G,B,A" in 0..255; anything else is white.
	/// </summary>
	public Color ParseTableColor(string tableColor)
	{
		Color color = Color.white;
		if (string.IsNullOrEmpty(tableColor))
		{
			return color;
		}
		// Commas, bars and colons all separate values. Channels not given stay at 255, so
		// "255,128,0" gives red 1, green about 0.5, blue 0 and alpha 1.
		string[] parts = tableColor.Split(new char[] { ',', '|', ':' });
		float[] values = new float[] { 255f, 255f, 255f, 255f };
		// Only the first four parts are read. A part that is not a number ends the parse with
		// white, even when later parts are fine.
		for (int i = 0; i < parts.Length && i < 4; i++)
		{
			float v;
			if (!float.TryParse(parts[i].Trim(), out v))
			{
				return color;
			}
			values[i] = v;
		}
		// Fewer than three parts gives white even when those parts parsed, so "255,0" is white.
		if (parts.Length < 3)
		{
			return color;
		}
		return new Color(values[0] / 255f, values[1] / 255f, values[2] / 255f, values[3] / 255f);
	}

	/// <summary>
	/// A generated nickname for an NPC opponent: a string-table name and a number.
	/// </summary>
	public string MakeName()
	{
		// Next(1, 50) yields 1 to 49, so the name comes from string ids 12101 to 12149. Next(10,
		// 100) then appends a number from 10 to 99, and a missing string falls back to "Pilot".
		System.Random random = new System.Random();
		string name = StringDictionary.GetString(12100 + random.Next(1, 50));
		if (string.IsNullOrEmpty(name))
		{
			name = "Pilot";
		}
		return name + random.Next(10, 100).ToString();
	}

	/// <summary>
	/// The delay is 24 * 60 * 60 = 86400 seconds. Nothing is scheduled when SocialManager has no
	/// instance.
	/// </summary>
	public void SetupLocalNotification()
	{
		if (global::SocialManager.Instance)
		{
			// The fuel recharge reminder, one day after leaving the game.
			global::SocialManager.Instance.SetupLocalNotification(24 * 60 * 60, 1, 1, StringDictionary.GetString(2905), StringDictionary.GetString(2905), StringDictionary.GetString(2905));
		}
	}

	/// <summary>
	/// MainUI.Reset runs only when the lobby's user info display exists.
	/// </summary>
	public void RefreshPilotCardByServerManager()
	{
		if (MainUI != null && MainUI.LobbyUI != null && MainUI.LobbyUI.UserInfoDisplyUI != null)
		{
			MainUI.Reset();
		}
	}

	/// <summary>
	/// Called when the server sends my info while no battle is running.
	/// </summary>
	public void UpdateGameInfo()
	{
		if (global::ServerManager.Instance)
		{
			global::ServerManager.Instance.RefreshMyInfo();
		}
	}

	public void RebirthVictoryCount()
	{
		global::ServerManager.Instance.RebirthVictoryCount();
	}

	public void SuccessRebirthVictoryCount()
	{
		if (MainUI != null)
		{
			MainUI.Reset();
		}
	}
	#endregion

	#region Gear cost
	/// <summary>
	/// The player's gear cost for matching: the level's base plus the battle stats of the
	/// equipped fighter and turret.
	/// </summary>
	public void CalcGearCost(int aircraftID)
	{
		// Nothing changes when the fighter is not in the table or not owned; UserGearCoast then
		// keeps its previous value.
		if (!DataTable.Instance.m_mapItemFighter.ContainsKey(aircraftID) || !PlayerInfomation.Instance.Inven.ContainsKey(aircraftID))
		{
			return;
		}

		// The player's level row supplies the base gear cost, plus the HP and turret damage added
		// on top of the equipment's stats.
		CGunman cGunman = DataTable.Instance.m_mapGunman[PlayerInfomation.Instance.Level];
		CItemFighter cItemFighter = DataTable.Instance.m_mapItemFighter[aircraftID];
		Invenitem fighterItem = PlayerInfomation.Instance.Inven[aircraftID];

		// With a level GearCoast of 100 and Hp of 50, take a fighter with HP 500, HpLvupAdd 10 at
		// HPLevel 3, Movement 20 and MLvupAdd 2 at MOVLevel 5. It comes to 100 + 50 + 500 + 30 +
		// 20 + 10 = 710 before the turret part.
		float gearCost = cGunman.GearCoast;
		gearCost += cGunman.Hp + (float)cItemFighter.HP + (float)cItemFighter.HpLvupAdd * fighterItem.HPLevel;
		gearCost += (float)cItemFighter.Movement + (float)cItemFighter.MLvupAdd * fighterItem.MOVLevel;

		// The turret part is added only when the equipped turret is in the table and owned. It
		// adds the turret's damage, its per-level damage times TDDMGLevel, and the level's turret
		// damage.
		if (DataTable.Instance.m_mapTurretData.ContainsKey(PlayerInfomation.Instance.EquipTurret) && PlayerInfomation.Instance.Inven.ContainsKey(PlayerInfomation.Instance.EquipTurret))
		{
			CItemTurret cItemTurret = DataTable.Instance.m_mapTurretData[PlayerInfomation.Instance.EquipTurret];
			Invenitem turretItem = PlayerInfomation.Instance.Inven[PlayerInfomation.Instance.EquipTurret];
			gearCost += (float)cItemTurret.TurretDmg + (float)cItemTurret.TDLvUpAdd * turretItem.TDDMGLevel + cGunman.TurretDmg;
		}

		PlayerInfomation.Instance.UserGearCoast = gearCost;

		if (SelectGearCost != (int)EGearCost.GC_NONE)
		{
			GearCostMessage_ += "CalcGearCost( " + aircraftID + " ) : " + gearCost + "\n";
		}
	}

	/// <summary>
	/// Sums and averages of the player's fighter slots and of the stage's NPCs, which
	/// SetupNPCBattleStatsByIndex scales from.
	/// </summary>
	public void CalcGearCostForMissionStage()
	{
		float sumHP = 0.0f;
		float sumMovement = 0.0f;
		float sumGearCost = 0.0f;
		int count = 0;

		CGunman cGunman = DataTable.Instance.m_mapGunman[PlayerInfomation.Instance.Level];
		int[] slots = PlayerInfomation.Instance.arEquipAircraft;
		// Reads the equipped slots in order, up to the life count and at least one. Slots whose
		// fighter is unknown or not owned are skipped and left out of the averages.
		for (int i = 0; slots != null && i < slots.Length && i < Mathf.Max(1, PlayerLifeCount); i++)
		{
			int aircraftID = slots[i];
			if (!DataTable.Instance.m_mapItemFighter.ContainsKey(aircraftID) || !PlayerInfomation.Instance.Inven.ContainsKey(aircraftID))
			{
				continue;
			}
			CItemFighter cItemFighter = DataTable.Instance.m_mapItemFighter[aircraftID];
			Invenitem fighterItem = PlayerInfomation.Instance.Inven[aircraftID];

			float hp = cGunman.Hp + (float)cItemFighter.HP + (float)cItemFighter.HpLvupAdd * fighterItem.HPLevel;
			float movement = (float)cItemFighter.Movement + (float)cItemFighter.MLvupAdd * fighterItem.MOVLevel;
			sumHP += hp;
			sumMovement += movement;
			// Each counted fighter adds the level's gear cost plus its own HP and movement.
			// Fighters with HP 600 and 800, movement 30 and 50 and a GearCoast of 100 give an
			// average gear cost of (730 + 950) / 2 = 840 and an average movement of 40.
			sumGearCost += cGunman.GearCoast + hp + movement;
			count++;
		}

		PlayerInfomation.Instance.fSumUserFighterHP = sumHP;
		// With no fighter counted, both averages are 0 instead of a division by zero.
		PlayerInfomation.Instance.fAverageUserMovement = count > 0 ? sumMovement / count : 0.0f;
		PlayerInfomation.Instance.fAverageUserGearCoast = count > 0 ? sumGearCost / count : 0.0f;

		float sumNPCGearCost = 0.0f;
		int npcCount = 0;
		if (DataTable.Instance.m_dicMissionStageData.ContainsKey(iStageIndex))
		{
			foreach (int npcIndex in DataTable.Instance.m_dicMissionStageData[iStageIndex].lstNPCIndex)
			{
				if (DataTable.Instance.m_mapNpcData.ContainsKey(npcIndex))
				{
					NPCData npc = DataTable.Instance.m_mapNpcData[npcIndex];
					// NPCs are costed with the player's level gear cost plus their own HP and
					// movement, with no turret part, the same way as the fighters above. An
					// unknown stage leaves the NPC average at 0.
					sumNPCGearCost += cGunman.GearCoast + npc.Hp + npc.Movement;
					npcCount++;
				}
			}
		}
		PlayerInfomation.Instance.fAverageNPCGearCoast = npcCount > 0 ? sumNPCGearCost / npcCount : 0.0f;
	}

	public void CheckWarOpen()
	{
		// Legion battles are on while the player belongs to a legion.
		WarOpen = PlayerInfomation.Instance.RBattleLegion > 0;
	}
	#endregion

	#region Boss
	/// <summary>
	/// A random battle meets a boss when the win streak has a boss entry; a mission stage when
	/// its first NPC is a raid NPC. The boss's conversation scenes are collected here.
	/// </summary>
	public bool CheckBossAppearance()
	{
		bool isBoss = false;
		int bossNpcIndex = 0;

		if (BattleType == BattleTypeTAG.Random)
		{
			// In a random battle the boss table is keyed by the player's current consecutive
			// victory count; no entry means no boss.
			if (DataTable.Instance.BossFighter.ContainsKey(PlayerInfomation.Instance.PVP_ConsecutiveVictory))
			{
				isBoss = true;
				bossNpcIndex = DataTable.Instance.BossFighter[PlayerInfomation.Instance.PVP_ConsecutiveVictory].NpcIndex;
			}
		}
		else if (BattleType == BattleTypeTAG.MissionStage)
		{
			if (DataTable.Instance.m_dicMissionStageData.ContainsKey(iStageIndex))
			{
				List<int> npcs = DataTable.Instance.m_dicMissionStageData[iStageIndex].lstNPCIndex;
				// In a mission stage only the stage's first NPC is checked, and only the subtype
				// "RAID" counts.
				if (npcs.Count > 0 && DataTable.Instance.m_mapNpcData.ContainsKey(npcs[0]) && DataTable.Instance.m_mapNpcData[npcs[0]].NPCSubType == "RAID")
				{
					isBoss = true;
					bossNpcIndex = npcs[0];
				}
			}
		}

		// Replaced even when no boss is found, which also resets the conversation-done flags.
		mBossState = new BossState();
		if (isBoss && DataTable.Instance.m_mapNpcData.ContainsKey(bossNpcIndex))
		{
			NPCData npc = DataTable.Instance.m_mapNpcData[bossNpcIndex];
			mBossState.BossFighterIndex = npc.FighterSkinIndex;
			mBossState.BossResource = npc.FaceslotResource;

			// A scene belongs to the boss when its character index matches either the NPC's index
			// or its fighter skin index. List.Sort is not stable, so scenes with the same
			// SceneOrder may come out in either order.
			foreach (SceneData scene in DataTable.Instance.m_SceneData.Values)
			{
				if (scene.CharacterIndex == npc.Index || scene.CharacterIndex == npc.FighterSkinIndex)
				{
					mBossState.SceneList.Add(scene);
				}
			}
			mBossState.SceneList.Sort((a, b) => a.SceneOrder.CompareTo(b.SceneOrder));
		}

		return isBoss;
	}

	/// <summary>
	/// Whether the boss has a conversation still to show at the start (or end) of the battle.
	/// </summary>
	public bool GetBossconversationState(bool isStart)
	{
		if (mBossState == null || mBossState.SceneList.Count == 0)
		{
			return false;
		}
		// A conversation already shown gives false. Otherwise the result is true when any
		// collected scene has the type "START" or "END", whichever was asked for.
		if (isStart ? mBossState.IsStartConversationDone : mBossState.IsEndConversationDone)
		{
			return false;
		}
		string sceneType = isStart ? "START" : "END";
		foreach (SceneData scene in mBossState.SceneList)
		{
			if (scene.SceneType == sceneType)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Shows the boss conversation and holds the weapons until it closes.
	/// </summary>
	public IEnumerator StartBossConversation(bool isStart)
	{
		// The done flag is set before anything else, so the conversation is not offered again even
		// when the boss UI is missing.
		if (isStart)
		{
			mBossState.IsStartConversationDone = true;
		}
		else
		{
			mBossState.IsEndConversationDone = true;
		}

		if (BattleUI == null || BattleUI.BossUI == null)
		{
			yield break;
		}

		// Whether the weapons were on before a start conversation decides what happens after it.
		bool wasActivating = IsActivatingWeapons;
		if (isStart)
		{
			DeactivatePlayerWeapons();
		}

		BattleUI.BossUI.Show(mBossState.SceneList, isStart);
		// Waits one frame at a time until the boss UI turns itself off, or until BattleUI or its
		// BossUI is gone.
		while (BattleUI != null && BattleUI.BossUI != null && BattleUI.BossUI.GameObjectActivity)
		{
			yield return null;
		}

		// After a start conversation the countdown restarts at 4. Weapons that were on come back
		// at once, which keeps UpdateBattleScene from activating them again at 0; weapons that
		// were off wait for the countdown. Nothing restarts after an end conversation or once the
		// game is over.
		if (isStart && !IsGameOver_)
		{
			CountdownTime = 4f;
			PrevCount = 0;
			if (wasActivating)
			{
				ActivatePlayerWeapons();
			}
		}
	}

	/// <summary>
	/// From the battle result: a random battle's win streak that meets a boss shows the boss's
	/// popup (BattleUI.ShowBossPopUp), whose buttons fight it or leave; else back to the matching
	/// of the same battle type.
	/// </summary>
	public void CheckBossBattle(bool isStart)
	{
		// Random is the only type that can show the boss popup. Types without their own case, such
		// as Mission, Tutorial and Appoint, return to random battle matching.
		if (BattleType == BattleTypeTAG.Random && BattleUI != null && BattleUI.ShowBossPopUp())
		{
			return;
		}
		EndBattleScene();
		BattleFlagClear();

		switch (BattleType)
		{
			case BattleTypeTAG.Topgun:
				StartTopGunLeague();
				break;
			case BattleTypeTAG.RegularLeague:
				StartRegularLeague();
				break;
			case BattleTypeTAG.MissionStage:
				StartMissionStage(iStageIndex);
				break;
			default:
				StartRandomBattle();
				break;
		}
	}
	#endregion

	#region Battle flow
	public bool IsGameOver()
	{
		return IsGameOver_;
	}

	/// <summary>
	/// Clears the flags of a battle so the next matching starts fresh.
	/// </summary>
	public void BattleFlagClear()
	{
		// Only battle flags, the wait timer and the enemy's identity are reset; BattleType, the
		// results and the boss state keep their values.
		IsGameStart = false;
		IsGameOver_ = false;
		IsPlayerWinOnBattle = false;
		IsWinByEnemyRetreat = false;
		IsPlayerReadyForBattle = false;
		IsEnemyReadyForBattle = false;
		IsEnemyReadyInBattleScene = false;
		ReadyCountdownStarted = false;
		ReadyCountdownTime = 10.0f;
		IsAlternativeNPCGamemode = false;
		IsAlternativeNPCReady = false;
		IsBossNPCBattle = false;
		IsTutorial = false;
		OnResponseBattleResult = false;
		WaitEnemyTime = 0.0f;
		CurrentEnemyUserID = string.Empty;
		EnemyUserProfileImageURL = null;
		EnemyProfileImage = null;
	}

	/// <summary>
	/// Both sides are known: the result snapshot is taken and the matching screen shows the
	/// opponent.
	/// </summary>
	public void GameStart()
	{
		DisplayLog("GameStart()");

		// IsGameOver_ and the win flag are cleared again here, so GameStart also works without a
		// BattleFlagClear before it.
		IsGameStart = true;
		IsGameOver_ = false;
		IsPlayerWinOnBattle = false;

		TempPlayerInfomation.Level = PlayerInfomation.Instance.Level;
		TempPlayerInfomation.PreLeagueRank = PlayerInfomation.Instance.PreLeagueMyRank;
		TempPlayerInfomation.RegularLeagueRank = PlayerInfomation.Instance.RegularLeagueMyRank;

		// The previous battle's gains are cleared before the new request; OnGameOver and
		// ShowBattleResultByServerManager fill them again.
		GoldGain = 0;
		ExpGain = 0;
		MissionGoldGain = 0;
		MissionExpGain = 0;
		m_EventResult.Clear();
		recvPCardAniInfo = null;

		// The web server's reply (OnGameStart) shows the opponent on the matching screen. A mission
		// stage's request is sent, and resent, by the matching screen.
		if (BattleType == BattleTypeTAG.MissionStage)
		{
			if (MainUI != null && MainUI.MatchingUI != null)
			{
				MainUI.MatchingUI.bSendMSGameStart = true;
			}
		}
		else
		{
			// Must run first: it rebuilds EquipItemList, which the game start request sends. A
			// null enemy id goes out as an empty string.
			SendToServerEquipItemList();
			global::ServerManager.Instance.GameStart(GetGameTypeString(), EquipItemList,
				CurrentEnemyUserID == null ? string.Empty : CurrentEnemyUserID, iStageIndex);
		}
	}

	/// <summary>
	/// The battle type as the web server's game start and game end requests name it.
	/// </summary>
	private string GetGameTypeString()
	{
		switch (BattleType)
		{
			case BattleTypeTAG.Topgun: return "TG";
			case BattleTypeTAG.RegularLeague: return "RL";
			case BattleTypeTAG.MissionStage: return "MS";
			case BattleTypeTAG.Mission: return "MI";
			case BattleTypeTAG.Tutorial: return "TU";
			case BattleTypeTAG.Appoint: return "AB";
			// Random, and any other type not listed, gives "NP" against an NPC and "RB" otherwise.
			// Regular has RegularLeague's value and so also gives "RL".
			default: return IsSingleGameMode ? "NP" : "RB";
		}
	}

	public void ActivatePlayerWeapons()
	{
		// Set first, so UpdateBattleScene's countdown check does not call this again.
		IsActivatingWeapons = true;
		if (PlayerTurretScript)
		{
			PlayerTurretScript.ActivateGunFires();
		}
		if (PlayerLockOnBoxScript)
		{
			PlayerLockOnBoxScript.gameObject.SetActive(true);
		}
		// An NPC opens fire with the player; a PvP opponent's fire comes from the network.
		if (IsSingleGameMode)
		{
			OnStartMachinegunFire();
		}
	}

	public void DeactivatePlayerWeapons()
	{
		IsActivatingWeapons = false;
		if (PlayerTurretScript)
		{
			PlayerTurretScript.DeactivateGurFires();
		}
		// EndMachinegunFire sends the fire end only when the player was firing; in an NPC battle
		// the enemy guns stop as well.
		EndMachinegunFire();
		if (IsSingleGameMode)
		{
			OnEndMachinegunFire();
		}
	}

	/// <summary>
	/// The battle is decided here. In PvP the damage this side dealt goes to the opponent and
	/// the result to the server; the result is reported when the opponent's damage arrives
	/// (OnGameOver). Single games report at once.
	/// </summary>
	public void GameOver(bool isPlayerWin, bool playerNormalEnd, bool enemyNormalEnd)
	{
		// Only the first call of a battle counts, and only while the battle scene plays; later
		// calls do nothing.
		if (IsGameOver_ || IsPlayingBattleScene == false)
		{
			return;
		}

		DisplayLog("GameOver(" + isPlayerWin + "," + playerNormalEnd + "," + enemyNormalEnd + ")");

		IsGameOver_ = true;
		IsPlayerWinOnBattle = isPlayerWin;
		IsFightingOnBattle = false;
		// -1 stops the countdown, and with IsGameOver_ set, UpdateBattleScene stops adding to
		// BattleElapsedTime.
		CountdownTime = -1.0f;

		DeactivatePlayerWeapons();
		OnEndMachinegunFire();

		// A battle on this device reports at once. In PvP, the damage this side dealt to the enemy
		// aircraft is sent first, then the result request.
		if (IsSingleGameMode || IsTutorial)
		{
			OnGameOver(isPlayerWin, playerNormalEnd, enemyNormalEnd);
		}
		else
		{
			int turretDamage = EnemyAircraftScript ? EnemyAircraftScript.TurretACCDamage : 0;
			int missileDamage = EnemyAircraftScript ? EnemyAircraftScript.MissileACCDamage : 0;
			NetworkManager.NotifyDamageInfo(turretDamage, missileDamage);
			NetworkManager.RequestBattleResult(isPlayerWin, playerNormalEnd, enemyNormalEnd);

			// The opponent is gone: its damage will not come.
			if (!enemyNormalEnd || IsWinByEnemyRetreat)
			{
				OnGameOver(isPlayerWin, playerNormalEnd, enemyNormalEnd);
			}
		}
	}

	/// <summary>
	/// Reports the battle to the web server; its reply shows the result
	/// (ShowBattleResultByServerManager).
	/// </summary>
	public void OnGameOver(bool isPlayerWin, bool playerNormalEnd, bool enemyNormalEnd)
	{
		// Lets the report go out once per battle, whichever call reaches here first;
		// BattleFlagClear clears the flag.
		if (OnResponseBattleResult)
		{
			return;
		}
		OnResponseBattleResult = true;

		IsGameOver_ = true;
		IsPlayerWinOnBattle = isPlayerWin;
		IsFightingOnBattle = false;

		// The battle's mission is judged at its end; a success reports its achievement.
		if (BattleUI && BattleUI.MissionUI)
		{
			BattleUI.MissionUI.FinalUpdate();
		}

		// A tutorial shows its result at once and sends nothing to the server.
		if (IsTutorial)
		{
			if (BattleUI)
			{
				StartCoroutine(BattleUI.ShowBattleResult());
			}
			return;
		}

		string gameType = GetGameTypeString();

		int playerHP = PlayerAircraftScript ? PlayerAircraftScript.AirCraftHP : 0;
		int enemyHP = EnemyAircraftScript ? EnemyAircraftScript.AirCraftHP : 0;
		int playerMaxHP = PlayerAircraftScript ? PlayerAircraftScript.AirCraftMaxHP : 0;
		int enemyMaxHP = EnemyAircraftScript ? EnemyAircraftScript.AirCraftMaxHP : 0;
		int turretDamage = EnemyAircraftScript ? EnemyAircraftScript.TurretACCDamage : 0;
		int missileDamage = EnemyAircraftScript ? EnemyAircraftScript.MissileACCDamage : 0;
		int receivedTurretDamage = PlayerAircraftScript ? PlayerAircraftScript.TurretACCDamage : 0;
		int receivedMissileDamage = PlayerAircraftScript ? PlayerAircraftScript.MissileACCDamage : 0;
		// A whole-number percentage: 30 hits of 60 shots give 50, and no shots give 0 instead of a
		// division by zero.
		int turretAccuracy = PlayerFireCount > 0 ? (int)(100f * PlayerHitCount / PlayerFireCount) : 0;
		// Without a launcher script, the launches counted here are sent instead.
		int missileLaunchCount = PlayerMissileLauncherScript ? PlayerMissileLauncherScript.MissileLaunchCount : PlayerMissileFireCount;
		int missile2Level = PlayerMissileLauncherScript ? PlayerMissileLauncherScript.Missile2LevelLaunchCount : 0;
		int missile3Level = PlayerMissileLauncherScript ? PlayerMissileLauncherScript.Missile3LevelLaunchCount : 0;

		BattleRank = CalcBattleRank(isPlayerWin, playerHP, playerMaxHP, turretAccuracy);

		// The battle's mission pays its reward with the game end.
		MissionGoldGain = (BattleUI && BattleUI.MissionUI) ? BattleUI.MissionUI.GetMissionGoldReward(IsBossNPCBattle) : 0;
		MissionExpGain = (BattleUI && BattleUI.MissionUI) ? BattleUI.MissionUI.GetMissionExpReward(IsBossNPCBattle) : 0;
		// Money and experience as they stand when the request goes out.
		// ShowBattleResultByServerManager subtracts these from the reply's values to find what the
		// battle paid.
		GameEndMoney = PlayerInfomation.Instance.Money;
		GameEndExp = PlayerInfomation.Instance.Exp;

		// A missing inventory entry sends level 0 for the turret damage or fighter HP level.
		Invenitem turretItem = PlayerInfomation.Instance.Inven.ContainsKey(PlayerInfomation.Instance.EquipTurret) ? PlayerInfomation.Instance.Inven[PlayerInfomation.Instance.EquipTurret] : null;
		Invenitem fighterItem = PlayerInfomation.Instance.Inven.ContainsKey(PlayerInfomation.Instance.EquipAircraft) ? PlayerInfomation.Instance.Inven[PlayerInfomation.Instance.EquipAircraft] : null;

		// The NPC id is sent only in single games and "0" otherwise. The win flag goes as "1" or
		// "0" and the elapsed time in whole seconds. playerMaxHP appears twice, in the middle and
		// again at the end.
		global::ServerManager.Instance.GameEnd(playerNormalEnd, enemyNormalEnd, gameType,
			string.Join(",", UsedItemList.ToArray()),
			string.Empty,
			CurrentEnemyUserID == null ? string.Empty : CurrentEnemyUserID,
			EnemyUserNickName == null ? string.Empty : EnemyUserNickName,
			IsSingleGameMode ? CurrentNpcID.ToString() : "0",
			isPlayerWin ? "1" : "0",
			"0", MissionGoldGain.ToString(), MissionExpGain.ToString(),
			((int)BattleElapsedTime).ToString(),
			(int)PlayerInfomation.Instance.UserGearCoast, MatchingGearCoast,
			turretDamage, turretAccuracy, 0, EnemyDamagedTrunkByBulletCount, EnemyDamagedWingsByBulletCount,
			missileDamage, missileLaunchCount, 0, missile2Level, missile3Level,
			playerHP, enemyHP, receivedTurretDamage, receivedMissileDamage, BattleRank,
			PlayerInfomation.Instance.Money, PlayerInfomation.Instance.Medal, PlayerInfomation.Instance.Level, PlayerInfomation.Instance.Exp, playerMaxHP,
			turretItem != null ? turretItem.TDDMGLevel : 0, fighterItem != null ? fighterItem.HPLevel : 0, iStageIndex,
			SumEnemyTurretACCDamage, 0, SumEnemyMissileACCDamage, 0, SumPlayerTurretACCDamage, 0, SumPlayerMissileACCDamage, 0,
			playerMaxHP, enemyMaxHP);
	}

	private string CalcBattleRank(bool isPlayerWin, int playerHP, int playerMaxHP, int turretAccuracy)
	{
		if (!isPlayerWin)
		{
			return "F";
		}
		// A loss is always F; a win ranks by the share of HP left. With 850 of 1000 HP, 50%
		// accuracy gives S and 40% gives A; 300 of 1000 gives B and 100 of 1000 gives C. A max HP
		// of 0 counts as no HP left.
		float hpRatio = playerMaxHP > 0 ? (float)playerHP / playerMaxHP : 0.0f;
		if (hpRatio >= 0.8f && turretAccuracy >= 50) return "S";
		if (hpRatio >= 0.5f) return "A";
		if (hpRatio >= 0.2f) return "B";
		return "C";
	}

	/// <summary>
	/// The web server's game end reply is in: the result screen runs.
	/// </summary>
	public void ShowBattleResultByServerManager()
	{
		// The reply's player record holds what the game end added: the battle's part is the rest
		// beside the mission's reward. Experience past a level-up counts the levels' requirements.
		int expBefore = GameEndExp;
		// Example: the player has 900 exp at the game end and goes from level 5 to level 6, with
		// 1000 needed at level 5. The start becomes 900 - 1000 = -100, so 150 exp after the reply,
		// minus -100 and minus a mission reward of 50, gives an ExpGain of 200. The walk stops at
		// a level missing from the table.
		for (int level = TempPlayerInfomation.Level; level < PlayerInfomation.Instance.Level && DataTable.Instance.m_mapGunman.ContainsKey(level); level++)
		{
			expBefore -= DataTable.Instance.m_mapGunman[level].XpRequired;
		}
		// Gold works the same way without a level walk: 1500 after the reply, minus 1200 at the
		// game end and 100 of mission gold, gives 200.
		GoldGain = PlayerInfomation.Instance.Money - GameEndMoney - MissionGoldGain;
		ExpGain = PlayerInfomation.Instance.Exp - expBefore - MissionExpGain;

		if (BattleUI == null)
		{
			return;
		}
		StartCoroutine(BattleUI.ShowBattleResult());
	}

	/// <summary>
	/// A timeScale of 0 makes Time.deltaTime 0, so every timer here stands still until Unpause sets
	/// the scale back to 1.
	/// </summary>
	public void Pause()
	{
		Time.timeScale = 0.0f;
	}

	public void Unpause()
	{
		Time.timeScale = 1.0f;
	}

	/// <summary>
	/// The player leaves the battle scene. A fight still going counts as lost and the opponent
	/// is told.
	/// </summary>
	public void RetreatBattle()
	{
		if (IsPlayingBattleScene == false)
		{
			return;
		}
		// Time runs again before leaving, so a retreat from a paused battle does not leave the
		// game frozen.
		Unpause();
		if (!IsGameOver_)
		{
			// In PvP the opponent hears of the retreat before GameOver sends the result. The
			// retreat counts as a loss, with both sides ending normally.
			if (!IsSingleGameMode)
			{
				NetworkManager.NotifyRetreatBattle();
			}
			GameOver(false, true, true);
		}
		EndBattleScene();
	}

	/// <summary>
	/// The developer menu's forced win: the opponent counts as retreated.
	/// </summary>
	public void Walkover()
	{
		if (IsPlayingBattleScene == false)
		{
			return;
		}
		// Set before GameOver, so its PvP branch reports at once instead of waiting for the
		// opponent's damage.
		IsWinByEnemyRetreat = true;
		GameOver(true, true, false);
	}

	private void RetreatAndLeaveBattle()
	{
		// Each RetreatAndStart method leaves the battle and clears the flags before opening its
		// screen.
		RetreatBattle();
		BattleFlagClear();
	}

	public void RetreatAndStartShopUI()
	{
		RetreatAndLeaveBattle();
		MainUI.StartShopUI();
	}

	public void RetreatAndStartHangarAircraftUpgradeUI()
	{
		RetreatAndLeaveBattle();
		MainUI.StartFighterHangarUI(true);
	}

	public void RetreatAndStartHangarTurretUpgradeUI()
	{
		RetreatAndLeaveBattle();
		MainUI.StartTurretHangarUI();
	}

	public void RetreatAndStartMissionStageUI()
	{
		RetreatAndLeaveBattle();
		MainUI.StartMissionStageUI();
	}

	public void RetreatAndStartRankingUI()
	{
		RetreatAndLeaveBattle();
		MainUI.StartLobbyUI();
	}

	public void RetreatAndStartBossPlay()
	{
		RetreatAndLeaveBattle();
		StartRandomBattle();
	}

	/// <summary>
	/// Leaves the tutorial battle. With restart the same tutorial begins again, else the lobby
	/// (or the tutorial track) comes back.
	/// </summary>
	public void RetreatAndStartTutorialUI(bool restart = false)
	{
		// Tutorial 1 unless the in-game tutorial frame names another; the index is read before the
		// scene ends.
		int tutorialIndex = 1;
		if (InGameTutorialSceneFrame.Instance != null && InGameTutorialSceneFrame.Instance.InGameEvent != null)
		{
			tutorialIndex = InGameTutorialSceneFrame.Instance.InGameEvent.InGameTutorialIndex;
		}

		Unpause();
		EndBattleScene();
		BattleFlagClear();

		// With TutorialFlag 0 the tutorial manager takes over; any other value returns to the
		// lobby.
		if (restart)
		{
			StartTutorial(tutorialIndex);
		}
		else if (PlayerInfomation.Instance.TutorialFlag == 0)
		{
			MainUI.StartTutorialManager();
			MainUI.TutorialManager.DoAction();
		}
		else
		{
			MainUI.StartLobbyUI();
		}
	}

	/// <summary>
	/// The aircraft of the next fighter slot is swapped in on the next frame.
	/// </summary>
	public void ReserveChangePlayerAircraft(int aircraftID, int turretID)
	{
		// UpdateBattleScene carries the change out on its next run; a second reservation made
		// before then replaces the first.
		IsNeedToChangePlayerAircraft = true;
		ReservedPlayerAircraftID = aircraftID;
		ReservedPlayerTurretID = turretID;
	}

	public void BuildBattleUI()
	{
		// Builds the battle UI once; later calls keep the existing one until DestroyBattleUI drops
		// it.
		if (BattleUI != null)
		{
			return;
		}
		UnityEngine.Object battleUIResource = Resources.Load("BattleUI");
		if (battleUIResource == null)
		{
			DisplayErrorLog("BuildBattleUI() - There is No Resource[ BattleUI ]");
			return;
		}
		GameObject battleUIObject = (GameObject)Instantiate(battleUIResource);
		if (MainUI != null)
		{
			// Placed beside MainUI under the same parent and named "BattleUI"; with no MainUI it
			// stays at the scene root.
			battleUIObject.transform.parent = MainUI.gameObject.transform.parent;
		}
		battleUIObject.name = "BattleUI";
		BattleUI = battleUIObject.GetComponent<BattleUI>();
	}

	public void DestroyBattleUI()
	{
		if (BattleUI != null)
		{
			Destroy(BattleUI.gameObject);
			BattleUI = null;
		}
	}
	#endregion

	#region Matching screen
	/// <summary>
	/// Checks the equipped consumables against the inventory; empty slots are cleared.
	/// </summary>
	public void EquipItemCheck()
	{
		PlayerInfomation info = PlayerInfomation.Instance;
		// EquipItem1 and EquipItem2 use -1 for an empty slot, and an item no longer in the
		// inventory or with no amount left is cleared. EquipItem4 falls back to 5000000 in the
		// same way.
		if (info.EquipItem1 > 0 && (!info.Inven.ContainsKey(info.EquipItem1) || info.Inven[info.EquipItem1].Amount <= 0))
		{
			info.EquipItem1 = -1;
		}
		if (info.EquipItem2 > 0 && (!info.Inven.ContainsKey(info.EquipItem2) || info.Inven[info.EquipItem2].Amount <= 0))
		{
			info.EquipItem2 = -1;
		}
		if (info.EquipItem4 > 5000000 && (!info.Inven.ContainsKey(info.EquipItem4) || info.Inven[info.EquipItem4].Amount <= 0))
		{
			info.EquipItem4 = 5000000;
		}
	}

	/// <summary>
	/// Builds the equipped item list that GameStart sends ("item,item,missile").
	/// </summary>
	public void SendToServerEquipItemList()
	{
		EquipItemCheck();

		// The list follows slot order. With an owned EquipItem1 of 101, EquipItem2 -1, EquipItem3
		// 0 and EquipItem4 4000, item 4 is raised to 5000000 and the list is "101,5000000". Item 4
		// is always present and always last.
		List<string> items = new List<string>();
		if (PlayerInfomation.Instance.EquipItem1 > 0)
		{
			items.Add(PlayerInfomation.Instance.EquipItem1.ToString());
		}
		if (PlayerInfomation.Instance.EquipItem2 > 0)
		{
			items.Add(PlayerInfomation.Instance.EquipItem2.ToString());
		}
		if (PlayerInfomation.Instance.EquipItem3 > 5000000)
		{
			items.Add(PlayerInfomation.Instance.EquipItem3.ToString());
		}
		if (PlayerInfomation.Instance.EquipItem4 < 5000000)
		{
			PlayerInfomation.Instance.EquipItem4 = 5000000;
		}
		items.Add(PlayerInfomation.Instance.EquipItem4.ToString());
		EquipItemList = string.Join(",", items.ToArray());

		// The same slots also go to the server's equip request, with 5000000 for the last two
		// values.
		global::ServerManager.Instance.EquipItem(PlayerInfomation.Instance.EquipItem1, PlayerInfomation.Instance.EquipItem2, PlayerInfomation.Instance.EquipItem3,
			PlayerInfomation.Instance.EquipItem4, 5000000, 5000000);
	}
	#endregion

	#region Player actions (sent to the opponent)
	public void StartMachinegunFire()
	{
		// IsTurretFiring means one start notice per burst: repeated calls while firing are
		// ignored, and EndMachinegunFire clears the flag.
		if (IsTurretFiring)
		{
			return;
		}
		IsTurretFiring = true;
		NetworkManager.NotifyMachineGunFireStart();
	}

	public void EndMachinegunFire()
	{
		if (!IsTurretFiring)
		{
			return;
		}
		IsTurretFiring = false;
		// The null check covers calls made through DeactivatePlayerWeapons during GameOver; the
		// flag is cleared either way.
		if (NetworkManager)
		{
			NetworkManager.NotifyMachineGunFireEnd();
		}
	}

	/// <summary>
	/// Both missile kinds add to PlayerMissileFireCount, which OnGameOver sends when there is no
	/// launcher script.
	/// </summary>
	public void LaunchSpecialMissile()
	{
		PlayerMissileFireCount++;
		NetworkManager.NotifyLaunchSpecialMissile();
	}

	public void LaunchDefaultMissile()
	{
		PlayerMissileFireCount++;
		NetworkManager.NotifyLaunchDefaultMissile();
	}

	/// <summary>
	/// The end of a missile: 0 hit, 1 ended without a hit, 2 dodged.
	/// </summary>
	public void MissileHitResult(int hitResult)
	{
		if (hitResult != 0)
		{
			PlayerMissileMissCount++;
		}
		NetworkManager.NotifyMissileHitResult(hitResult);
	}

	public void NotifySpecialMissileEmpty()
	{
		if (BattleUI && BattleUI.SpecialMissileButtonUI)
		{
			// Disabling the button's UIButtonMessage stops the special missile button from sending
			// its message once the missiles run out.
			UIButtonMessage msg = BattleUI.SpecialMissileButtonUI.GetComponent<UIButtonMessage>();
			if (msg)
			{
				msg.enabled = false;
			}
		}
	}

	/// <summary>
	/// The enemy's HP as this side computed it after a hit; the opponent applies it to itself.
	/// </summary>
	public void SetCurrentEnemyHP(int hp)
	{
		// Only sends the value; nothing on this side changes here.
		NetworkManager.NotifyCurrentHP(hp);
	}

	public void RepairPlayerHP(int hp)
	{
		if (PlayerAircraftScript == null)
		{
			return;
		}
		// Repair adds to the current HP but sends the amount, not the new total, so the opponent's
		// OnRepairEnemyHP also adds the same amount, say 200, to its copy.
		PlayerAircraftScript.SetAirCraftHP(PlayerAircraftScript.AirCraftHP + hp);
		NetworkManager.NotifyRepairHP(hp);
	}

	public void CheckPilotCardBuffAtHPCheck()
	{
		if (PlayerAircraftScript == null)
		{
			return;
		}
		// The aircraft calls this once when its HP drops below the pilot card's check value; the
		// card's repair of that amount runs while the aircraft is still alive.
		if (PlayerAircraftScript.AirCraftHP > 0)
		{
			SetHealingEffect("Weapon_Strength");
			StartHealingEffect();
			RepairPlayerHP(PlayerAircraftScript.PilotCardBuffHPCheckValue);
		}
	}

	private void SetItemSlotUI(int itemSlotIndex, out UILabel remainTimeLabel, out UISprite itemSprite)
	{
		// Both outputs start null, so slot 0, or any slot other than 1 and 2, hands null labels
		// and sprites to the aircraft.
		remainTimeLabel = null;
		itemSprite = null;
		if (BattleUI == null)
		{
			return;
		}
		if (itemSlotIndex == 1)
		{
			remainTimeLabel = BattleUI.Item1RemainTimeLabel;
			itemSprite = BattleUI.Item1Sprite;
		}
		else if (itemSlotIndex == 2)
		{
			remainTimeLabel = BattleUI.Item2RemainTimeLabel;
			itemSprite = BattleUI.Item2Sprite;
		}
	}

	public void UseBoost(float boostRatio, float boostTime, int itemSlotIndex = 0)
	{
		// The state is set before UpdateTurnSpeed, so the new ratio is in place when it runs.
		// UpdateBattleScene ends the boost when BoostTime reaches 0.
		BoostRatio = boostRatio;
		BoostTime = boostTime;
		IsUsingBoost = true;
		UpdateTurnSpeed();

		if (PlayerAircraftScript)
		{
			UILabel label;
			UISprite sprite;
			SetItemSlotUI(itemSlotIndex, out label, out sprite);
			PlayerAircraftScript.BoostRemainTimeLabel = label;
			PlayerAircraftScript.BoostItemSprite = sprite;
			PlayerAircraftScript.UseBoost(boostTime);
		}

		// The opponent copies this into its enemy boost fields through OnUseBoost.
		NetworkManager.NotifyUseBoost(boostRatio, boostTime);
	}

	public void UseDodging(float dodgingTime, int itemSlotIndex = 0)
	{
		if (PlayerAircraftScript)
		{
			UILabel label;
			UISprite sprite;
			SetItemSlotUI(itemSlotIndex, out label, out sprite);
			PlayerAircraftScript.DodgingRemainTimeLabel = label;
			PlayerAircraftScript.DodgingItemSprite = sprite;
			PlayerAircraftScript.UseDodging(dodgingTime);
		}

		NetworkManager.NotifyUseDodging(dodgingTime);
	}

	public void UseMissileShield(float damageRatio, float shieldTime, int itemSlotIndex = 0)
	{
		if (PlayerAircraftScript)
		{
			UILabel label;
			UISprite sprite;
			SetItemSlotUI(itemSlotIndex, out label, out sprite);
			// Labels are replaced only for a real item slot. Slot 0 leaves the shield's current
			// labels in place, whereas boost and dodging set theirs to null.
			if (itemSlotIndex > 0)
			{
				PlayerAircraftScript.ShieldRemainTimeLabel = label;
				PlayerAircraftScript.ShieldItemSprite = sprite;
			}
			PlayerAircraftScript.UseMissileShield(damageRatio, shieldTime);
		}

		NetworkManager.NotifyUseMissileShield(damageRatio, shieldTime);
	}

	public void UseTurretShield(float damageRatio, float shieldTime)
	{
		if (PlayerAircraftScript)
		{
			PlayerAircraftScript.UseTurretShield(damageRatio, shieldTime);
		}
		NetworkManager.NotifyUseTurretShield(damageRatio, shieldTime);
	}

	// The enchants raise what the enemy aircraft takes; the player's aircraft shows the effect.
	public void UseTurretDamageEnchant(float damageRatio, float enchantTime)
	{
		// Only the time goes over the network, so the ratio is applied to this side's enemy
		// aircraft alone. The opponent's matching On...Enchant method shows the effect without a
		// ratio.
		if (PlayerAircraftScript) PlayerAircraftScript.UseTurretDamageEnchant(enchantTime);
		if (EnemyAircraftScript) EnemyAircraftScript.SetTurretDamageIncByEnchant(damageRatio, enchantTime);
		NetworkManager.NotifyUseTurretDamageEnchant(enchantTime);
	}

	public void UseMissileDamageEnchant(float damageRatio, float enchantTime)
	{
		if (PlayerAircraftScript) PlayerAircraftScript.UseMissileDamageEnchant(enchantTime);
		if (EnemyAircraftScript) EnemyAircraftScript.SetMissileDamageIncByEnchant(damageRatio, enchantTime);
		NetworkManager.NotifyUseMissileDamageEnchant(enchantTime);
	}

	public void UseTurretCriticalPossibilityEnchant(float criPossInc, float enchantTime)
	{
		if (PlayerAircraftScript) PlayerAircraftScript.UseTurretCriticalPossibilityEnchant(enchantTime);
		if (EnemyAircraftScript) EnemyAircraftScript.SetTurretCriPossIncByEnchant(criPossInc, enchantTime);
		NetworkManager.NotifyUseTurretCriticalPossibilityEnchant(enchantTime);
	}

	public void UseMissileCriticalPossibilityEnchant(float criPossInc, float enchantTime)
	{
		if (PlayerAircraftScript) PlayerAircraftScript.UseMissileCriticalPossibilityEnchant(enchantTime);
		if (EnemyAircraftScript) EnemyAircraftScript.SetMissileCriPossIncByEnchant(criPossInc, enchantTime);
		NetworkManager.NotifyUseMissileCriticalPossibilityEnchant(enchantTime);
	}

	public void SetHealingEffect(string healingEffectResource)
	{
		if (PlayerTurretScript)
		{
			PlayerTurretScript.SetHealingEffect(healingEffectResource);
		}
	}

	public void StartHealingEffect()
	{
		if (PlayerTurretScript)
		{
			PlayerTurretScript.StartHealingEffect();
		}
	}

	public void StartCoolingEffect()
	{
		if (PlayerTurretScript)
		{
			PlayerTurretScript.StartCoolingEffect();
		}
	}

	public void ShowPlayerTurret()
	{
		if (PlayerTurretScript)
		{
			PlayerTurretScript.ShowGunBody();
		}
	}

	public void HidePlayerTurret()
	{
		if (PlayerTurretScript)
		{
			PlayerTurretScript.HideGunBody();
		}
	}

	public void ShowPlayerTurretCamera()
	{
		if (PlayerMachinegun)
		{
			// Turns on the first camera found on the machine gun or its active children.
			Camera turretCamera = PlayerMachinegun.GetComponentInChildren<Camera>();
			if (turretCamera)
			{
				turretCamera.enabled = true;
			}
		}
	}

	public void HidePlayerTurretCamera()
	{
		if (PlayerMachinegun)
		{
			Camera turretCamera = PlayerMachinegun.GetComponentInChildren<Camera>();
			if (turretCamera)
			{
				turretCamera.enabled = false;
			}
		}
	}
	#endregion

	#region Opponent actions (from the network, applied to the enemy)
	public void OnStartMachinegunFire()
	{
		if (EnemyLeftGunFireScript) EnemyLeftGunFireScript.StartEnemyFiring();
		if (EnemyRightGunFireScript) EnemyRightGunFireScript.StartEnemyFiring();
		// Drives both named guns and every extra gun. In an NPC battle, ActivatePlayerWeapons also
		// opens the enemy's fire through this method.
		foreach (GunFire gunFire in EnemyExtraGunFireScriptList_)
		{
			gunFire.StartEnemyFiring();
		}
	}

	public void OnEndMachinegunFire()
	{
		if (EnemyLeftGunFireScript) EnemyLeftGunFireScript.EndEnemyFiring();
		if (EnemyRightGunFireScript) EnemyRightGunFireScript.EndEnemyFiring();
		foreach (GunFire gunFire in EnemyExtraGunFireScriptList_)
		{
			gunFire.EndEnemyFiring();
		}
	}

	public void OnLaunchSpecialMissile()
	{
		if (EnemyMissileLauncherScript)
		{
			EnemyMissileLauncherScript.OnLaunchEnemySpecialMissile();
		}
	}

	public void OnLaunchDefaultMissile()
	{
		if (EnemyMissileLauncherScript)
		{
			EnemyMissileLauncherScript.OnLaunchEnemyDefaultMissile();
		}
	}

	public void OnMissileHitResult(int hitResult)
	{
		if (EnemyMissileLauncherScript)
		{
			// Hit result 0 means a hit, so results 1 and 2 arrive here as false.
			EnemyMissileLauncherScript.OnEnemyMissileHitResult(hitResult == 0);
		}
	}

	public void OnRepairEnemyHP(int hp)
	{
		if (EnemyAircraftScript)
		{
			// Adds the repaired amount to the enemy's HP; the repair alarm shows even when there
			// is no enemy aircraft.
			EnemyAircraftScript.SetAirCraftHP(EnemyAircraftScript.AirCraftHP + hp);
		}
		if (BattleUI)
		{
			BattleUI.ShowEnemyRepairAlram();
		}
	}

	/// <summary>
	/// The opponent computed this side's HP after its hit.
	/// </summary>
	public void OnSetCurrentPlayerHP(int hp)
	{
		if (PlayerAircraftScript)
		{
			// Sets the value outright, unlike repairs, which add to the current HP.
			PlayerAircraftScript.SetAirCraftHP(hp);
		}
	}

	public void OnUseBoost(float boostRatio, float boostTime)
	{
		EnemyBoostRatio = boostRatio;
		EnemyBoostTime = boostTime;
		IsEnemyUsingBoost = true;
		UpdateTurnSpeed();

		if (EnemyAircraftScript)
		{
			EnemyAircraftScript.UseBoost(boostTime);
		}
	}

	public void OnUseDodging(float dodgingTime)
	{
		if (EnemyAircraftScript)
		{
			EnemyAircraftScript.UseDodging(dodgingTime);
		}
	}

	public void OnUseMissileShield(float damageRatio, float shieldTime)
	{
		if (EnemyAircraftScript)
		{
			EnemyAircraftScript.UseMissileShield(damageRatio, shieldTime);
		}
	}

	public void OnUseTurretShield(float damageRatio, float shieldTime)
	{
		if (EnemyAircraftScript)
		{
			EnemyAircraftScript.UseTurretShield(damageRatio, shieldTime);
		}
	}

	public void OnUseTurretDamageEnchant(float enchantTime)
	{
		if (EnemyAircraftScript) EnemyAircraftScript.UseTurretDamageEnchant(enchantTime);
	}

	public void OnUseMissileDamageEnchant(float enchantTime)
	{
		if (EnemyAircraftScript) EnemyAircraftScript.UseMissileDamageEnchant(enchantTime);
	}

	public void OnUseTurretCriticalPossibilityEnchant(float enchantTime)
	{
		if (EnemyAircraftScript) EnemyAircraftScript.UseTurretCriticalPossibilityEnchant(enchantTime);
	}

	public void OnUseMissileCriticalPossibilityEnchant(float enchantTime)
	{
		if (EnemyAircraftScript) EnemyAircraftScript.UseMissileCriticalPossibilityEnchant(enchantTime);
	}

	public void OnNotifyEnemyBuffState(bool useTurretEnchant, bool useFighterEnchant, bool useBulletItem)
	{
		if (BattleUI)
		{
			BattleUI.ShowEnemyTurretEnchantBuffIcon(useTurretEnchant);
			BattleUI.ShowEnemyFighterEnchantBuffIcon(useFighterEnchant);
			BattleUI.ShowEnemyBulletBuffIcon(useBulletItem);
		}
	}

	/// <summary>
	/// The opponent's lock-on gauge on this side's aircraft: 0 clears the warning.
	/// </summary>
	public void OnNotifyLockOnChargeWarning(int lockOnChargeLevel)
	{
		if (BattleUI)
		{
			BattleUI.ShowEnemyLockOnChargeMessage(lockOnChargeLevel);
		}
	}
	#endregion
}
