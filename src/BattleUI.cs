/*
 * Drives the battle HUD and the post-battle result screens of a Unity and NGUI game, reading live
 * state from the GameManager, PlayerInfomation and DataTable singletons. Each Update polls turret,
 * launcher and aircraft state and refreshes the crosshair position, HP gauges, blinking alarms,
 * the bullet counter and floating damage numbers. The Show*Alram and Add* methods only set timers
 * or queue entries, which Update then animates and expires. A battle is set up by Show, ResetUI
 * and ResetEnemyTurretHPBarList, and it ends through ShowBattleResult, then
 * PushShowFinalResultButon, then ShowFinalBattleResult, whose coroutine opens a chain of popups
 * and waits on each one's active flag before starting the next. Hide and some other switches only
 * raise flags, and the next Update carries them out.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class BattleUI : MonoBehaviour
{
	/// <summary>
	/// Inspector debug switch: when set, the next Update opens the low-fuel popup once and clears
	/// the switch again.
	/// </summary>
	public bool Test;
	public GameObject BattleControlUI;
	public GameObject BattelResultUI;
	public GameObject FinalBattleResultUI;
	public PilotCardAnimationPopUpUI PilotCardAniUI;

	//PlayerHPInfo
	public UISlider PlayerHPBarUI;
	public UISlider EnemyHPBarUI;
	public UISlider PlayerHPSubBarUI;
	public UISlider EnemyHPSubBarUI;
	public UISlider PlayerHPSubUpBarUI;
	public UISlider EnemyHPSubUpBarUI;
	public UIScrollBar PlayerHPThumbScrollBarUI;
	public UIScrollBar EnemyHPThumbScrollBarUI;
	public GameObject EnemyCenterHPBarUISet;
	public UISlider EnemyCenterHPBarUI;
	public UIScrollBar EnemyCenterHPThumbScrollBarUI;
	/// <summary>
	/// Catch-up rate per second for the trailing HP bars. Each frame UpdateHPGauges closes min(1,
	/// speed × deltaTime) of the remaining gap, so at 60 fps about 1.7% of the gap closes per
	/// frame.
	/// </summary>
	private float HPSubGaugeUpdateSpeed = 1f;

	//HPAlram
	public UISprite PlayerShieldAlramSpriteUI;
	public UISprite PlayerDamageAlramSpriteUI;
	public UISprite PlayerRepairAlramSpriteUI;
	public UISprite EnemyDamageAlramSpriteUI;
	public UISprite EnemyRepairAlramSpriteUI;

	//PlayerImage
	public UILabel PlayerHPLabelUI;
	public UILabel EnemyHPLabelUI;
	public UISprite PlayerImageSpriteUI;
	public UISprite PlayerImageBgSpriteUI;

	public UILabel PlayerNormalEnchantLabel;
	public GameObject goPlayerNormalStarObject;
	public UILabel PlayerRareEnchantLabel;
	public GameObject goPlayerRareStarObject;

	public UITexture PlayerImageUI;
	public UISprite EnemyImageSpriteUI;
	public UISprite EnemyImageBgSpriteUI;

	public UILabel EnemyNormalEnchantLabel;
	public GameObject goEnemyNormalStarObject;
	public UILabel EnemyRareEnchantLabel;
	public GameObject goEnemyRareStarObject;

	public UITexture EnemyImageUI;
	
	//Pilot Card
	public UISprite EnemyPilotCardBgSprite;
	public UISprite EnemyPilotCardSprite;

	//Buff 
	public GameObject PlayerTurretEnchantBuff;
	public GameObject PlayerFighterEnchantBuff;
	public GameObject PlayerBulletBuff;
	public UILabel PlayerBulletItemCountLabelUI;
	public GameObject EnemyTurretEnchantBuff;
	public GameObject EnemyFighterEnchantBuff;
	public GameObject EnemyBulletBuff;

	//MissileButton
	public UILabel MissileDamageRatioLabelUI;
	public UIImageButton SpecialMissileButtonUI;
	public UIImageButton DefaultMissileButtonUI;
	public GameObject goDefaultReadyMissileLockPanel;
	public GameObject goSpecialReadyMissileLockPanel;

	public GameObject goDefaultReadyMissileChargeEffect;
	public GameObject goSpecialReadyMissileChargeEffect;


	public UISprite SpecialMissileSprite;
	public UISprite DefaultMissileSprite;
	public UILabel SpecialMissileCountLabelUI;
	
	//Item
	public GameObject ItemRemainTimePanel;
	public GameObject Item1ButtonUI;
	public GameObject Item2ButtonUI;
	public UISprite Item1Sprite;
	public UISprite Item2Sprite;
	public UILabel Item1RemainTimeLabel;
	public UILabel Item2RemainTimeLabel;
	public UISprite Item1DisableSpriteUI;
	public UISprite Item2DisableSpriteUI;
	
	//BattleMessage
	public GameObject DodgeSuccessMessageUI;
	public GameObject DodgeFailMessageUI;
	public UILabel DodgeSuccessMessageLabel;
	public UILabel DodgeFailMessageLabel;
	public GameObject EnemyDodgeMoveMessageUI;
	public GameObject EnemyLockOnCharge1LevelMessageUI;
	public GameObject EnemyLockOnCharge2LevelMessageUI;
	public GameObject EnemyLockOnCharge3LevelMessageUI;
	public GameObject PilotCardBuffActivationMessageUI;
	public UILabel PilotCardBuffActivationMessageLabelUI;

	//DodgeButton
	public UISprite DodgeButtonActivationAlramUI;
	public UISprite DodgeButtonSpriteUI;
	public UIButton DodgeButtonUI;
	public UILabel DodgePossibilityLabelUI;
	public UISprite DodgeDisableSpriteUI;
	/// <summary>
	/// Counts the dodges won with the dodge button in OnDodgeButton; ResetUI sets it back to zero
	/// for each battle.
	/// </summary>
	private int DefaultDodgeSuccessCount_ = 0;
	public int DefaultDodgeSuccessCount { get { return DefaultDodgeSuccessCount_;} }
	
	//Crosshair & LockOnBox
	public GameObject CrosshairSet;				// 조준원
	public UISprite CrosshairRing;				// 조준원
	public UISprite CrosshairPoint;				// 조준원
	public UISlider LockOnGaugeBarUI;			// 조준원
	
	/// <summary>
	/// Scale that the crosshair point eases toward: 128 while locked on and 256 otherwise, chosen
	/// in UpdateCrosshairAndLockOnGauge.
	/// </summary>
	private Vector3 CrosshairPointScaleTarget = Vector3.one;
	/// <summary>
	/// Easing rate for the crosshair point; with a 0.02 s frame the point closes min(1, 10 × 0.02)
	/// = 20% of the gap to its target.
	/// </summary>
	private float CrosshairPointScaleSpeed = 10f;
	
	public UISlider SpecialMissileLockOnGaugeBarUI;
	public UISlider DefaultMissileLockOnGaugeBarUI;
	
	public UISprite SpecialMissileFireSprite;
	public UISprite DefaultMissileFireSprite;
	
	//HeatGaugeBar
	public GameObject HeatGaugeSet;
	public GameObject BulletCountGaugeSet;
	public GameObject OverheatWarningUI;
	public HeatGaugeBar HeatGaugeBarUI;
	public UISprite HeatGaugeBarFullAlertUI;
	public UISprite HeatGaugeBarCoolEffectUI;
	/// <summary>
	/// Fractions of the cooling time that shape the cool-effect flash in UpdateCoolGaugeMode: alpha
	/// ramps from 0 to 1 over the first 30% of the time and falls back to 0 by 60%.
	/// </summary>
	private float CoolGaugeEffectHighligetTimeRatio = 0.3f;
	private float CoolGaugeEffectEndTimeRatio = 0.6f;
	public UISlider CoolGaugeBarUI;
		
	//MissileSignInBattle
	public UISprite MissileAlertUI;
	public UISprite EnemyMissileSpriteUI;
	public UILabel EnemyWaitingInfoLabelUI;
	
	public UILabel CountdownLabelUI;
	public UILabel BattleStartLabel;
	public UISprite SurvivalStartSpriteUI;
	
	//Effect
	public InjuryEffect InjuryEffect;
	public ShieldEffect ShieldEffect;
	public MissileDamageEffect MissileDamageEffect;
	public OilHitEffect OilHitEffect;
	
	//EnterGameScreen
	public UIButton PauseButtonUI;
	public UISprite VSSpriteUI;
	
	public UILabel BulletCount_1_LabelUI;
	public UILabel BulletCount_10_LabelUI;
	public UILabel BulletCount_100_LabelUI;
	public UILabel BulletCount_1000_LabelUI;
	
	/// <summary>
	/// Last total bullet count shown. UpdateBulletCount rewrites the digit labels, and runs the
	/// refill check, only when the summed gun counts differ from this value.
	/// </summary>
	private int BulletCount_;
	public int BulletCount { get { return BulletCount_;} }
	
	//ItemMessage
	private UIButtonMessage Item1ButtonMessage;
	private UIButtonMessage Item2ButtonMessage;
	/// <summary>
	/// Sprite shown in an item slot that holds no item or whose item has been used up.
	/// </summary>
	private string EmptyItemSpriteName_ = "empty_noitem_box";
	public string EmptyItemSpriteName { get { return EmptyItemSpriteName_; } }
	
	/// <summary>
	/// Counts down from one second in Update and is clamped at zero there.
	/// </summary>
	private float RemainTimeForAvoidNGUIFontError = 1;
	//End
	
	public InGameTutorialSceneFrame InGameTutorialFrame;
	
	
	//FinalResultUI
	private bool bShowUserControlUI;
	
	public UILabel FinalResultLeagueTitle;
	public UILabel ResultTitleUI;
	public UISprite FinalResultTitleUI;
	public UILabel GoldLabelUI;
	public UILabel XPLabelUI;
	public GameObject LeaguePopupUI;
	
	//Toast
	public ToastUI ToastUI;

	/// <summary>
	/// Modes for the streak label sets. UpdateBattleResult indexes FinalBattleResultVicLabelSet by
	/// (int)CurrVicLabelState, while SetVicLabelSet activates the set whose VicType matches. The
	/// list must therefore hold its sets in this enum's order for both to reach the same set.
	/// </summary>
	public enum VicType
	{
		nVic,
		InitVic,
		NotifyRevivalAble,
		League,
		MissionStage,
	}

	/// <summary>
	/// Streak label mode chosen by SetVicLabelSet near the end of StartFinalResultProcess.
	/// </summary>
	VicType CurrVicLabelState = VicType.nVic;
	
	public List<VicLabelSet> FinalBattleResultVicLabelSet = new List<VicLabelSet>();
	
	/// <summary>
	/// Layouts of the final score board; FinalResultScoreList is indexed by (int)CurrFinalResult,
	/// so its entries must follow this order.
	/// </summary>
	public enum FinalResultType
	{
		CVC,
		League,
		MissionStage,
	}
	
	/// <summary>
	/// Score board layout chosen by SetFinalResultScoreObject and read by ScoreCountingAnimation
	/// and StartFinalResultProcess.
	/// </summary>
	FinalResultType CurrFinalResult = FinalResultType.CVC;
	
	public List<FinalResultScore> FinalResultScoreList = new List<FinalResultScore>();
	
	public UILabel FinalResultUserGold;
	public GameObject FinalResultNewBestScoreTexture;
	
	public GameObject DisplyGainResultObject;
	public UIButton FinalOKButton;
	
	public UILabel MissionResultGetGold;
	public UILabel MissionResultGetXp;
	
	public GameObject GameEndProcessingObject;
	public UISprite GameEndProcessingsprite;
	public UILabel GameEndProcessingLabel;
	
	public UIButton RevengeButton;
	//HowtoStrong
	public bool ShowHowtoStrongPopup;

	public GameObject Wintexture;
	public GameObject LoseTexture;
	
	
	public UIButton BossBattleConfirmBattle;
	public GameObject EnemyVictoryMessage;
	public UILabel EnemyVictoryMessageNickName;
	public UITexture EnemyVictoryMessageProfileImage;
	public UILabel EnemyVictoryMessageLabel;

	public GameObject MS_StageBtnPosion;
	public GameObject MS_RematchBtnPosion;    
	public LevelUpPopupUI LevelUpPopupUI;
	
	public GameObject DefeatPopUpObject;
	public UILabel f_DefeatPopUpTitle;
	public UILabel f_DefeatPopUpLabel;  
	public UILabel i_DefeatPopUpTitle;
	public UILabel i_DefeatPopUpLabel;
	public UILabel w_DefeatPopUpTitle;
	public UILabel w_DefeatPopUpLabel; 
	     	
	public UILabel PlayerNickLabel;
	public UILabel EnemyNickLabel;

	public Camera BattleUICamera;
	
	//BossPopUp
	public GameObject BossPopUpUI;
	public UITexture BossTextureImage;
	public UITexture BossChracterImageTexture;
	public UILabel BossNameLabel;
	public UILabel BossDecriptionLabel;
	public UILabel BossPopupGoldLabel;

	public BossUI BossUI;

	public GameObject BragButton;
	public UILabel BragButtonLabel;
	
	public MissionUI MissionUI;
	private TutorialUI TutorialUI_;
	

	/// <summary>
	/// Tutorial UI assigned from outside; UpdateBattleResult calls SetTutorialEnd on it only when
	/// it is set.
	/// </summary>
	public TutorialUI TutorialUI{
		get{
			return TutorialUI_;
		}
		set{
			TutorialUI_ = value;
		}
	}
	//UI NEW
	public GameObject StageResultUI;
	public UILabel AccumulationMissileDamageLabel;
	public UILabel AccumulationTurretDamageLabel;
	public UILabel StageResultBestScoreLabel;
	public UILabel StageResultLevelPointLabel;
	public UILabel StageResultPlayerLevelLabel;
	public UILabel StageResultPlayerNameLabel;
	public UITexture StageResultUserProfileImage;
	public UILabel StageResultTotalPointLabel;
	public UILabel StageResultStagePointLabel;
	public UIButton StageResultConfirmButton;
	public UIButton ShopButton;
	public UIButton MissionStageButton;
	//// End

	private Camera CameraForProjectionFrom3DTo2D_;
	/// <summary>
	/// Camera that turns world positions into screen pixels for the crosshair, the enemy centre HP
	/// bar and damage numbers. Update finds it lazily as the parent of the player turret's hit
	/// effect, and ResetUI clears it so that each battle finds it again. While it is null,
	/// AddDamageDisplay shows nothing.
	/// </summary>
	public Camera CameraForProjectionFrom3DTo2D {get {return CameraForProjectionFrom3DTo2D_;}}

	/// <summary>
	/// Prefab loaded once in Start from Resources under DamageLabel and instantiated once for each
	/// damage number.
	/// </summary>
	private UnityEngine.Object DamageLabelUIResource;
	public UIPanel CenterAnchorPanel;

	public GUIStyle BulletDamageTextStyle;
	public GUIStyle BulletCriticalDamageTextStyle;
	public GUIStyle MissileDamageTextStyle;
	public GUIStyle MissileCriticalDamageTextStyle;

	/// <summary>
	/// Damage text colours; AddDamageDisplay picks critical first, then missile, then bullet.
	/// </summary>
	private Color BulletDamageColor = new Color(217f/255f, 191f/255f, 134f/255f);
	private Color MissileDamageColor = new Color(255f/255f, 161f/255f, 12f/255f);
	private Color CriticalDamageColor = new Color(255f/255f, 47f/255f, 19f/255f);

	/// <summary>
	/// Clamp rectangle for damage numbers, in screen pixels. Start narrows it to the middle 40% of
	/// the screen, so on a 1280×720 screen x is kept within 384..896 and y within 216..504.
	/// </summary>
	private float DamageDisplayMinPosX = 0f;
	private float DamageDisplayMaxPosX = Screen.width;
	private float DamageDisplayMinPosY = 0f;
	private float DamageDisplayMaxPosY = Screen.height;
	
	/// <summary>
	/// Angular speed, in radians per second, of the alarm blink. The pulse 0.5 + 0.5·sin(10t − π/2)
	/// starts at 0 and repeats about every 0.63 s.
	/// </summary>
	private float AlramCycleSpeed = 10f;
	/// <summary>
	/// Durations in seconds that the Show*Alram methods and the heat, overheat and missile checks
	/// load into their timers.
	/// </summary>
	private float DamageAlramBaseTime = 0.5f;
	private float RepairAlramBaseTime = 2f;
	private float HeatGaugeFullAlramBaseTime = 1f;
	private float OverheatWarningTime = 2f;
	private float MissileAlramBaseTime = 0.5f;
	
	/// <summary>
	/// Remaining time of each alarm; while it is positive, UpdateDamageRepairAlram shows and pulses
	/// the matching sprite.
	/// </summary>
	private float PlayerDamageAlramTime;
	private float PlayerRepairAlramTime;
	private float EnemyDamageAlramTime;
	private float EnemyRepairAlramTime;
	
	/// <summary>
	/// Time since each alarm started. It is used as the phase of the pulse and reset to zero when
	/// the alarm ends, so the next alarm starts dark.
	/// </summary>
	private float PlayerDamageAlramElapsedTime;
	private float PlayerRepairAlramElapsedTime;
	private float EnemyDamageAlramElapsedTime;
	private float EnemyRepairAlramElapsedTime;
	
	/// <summary>
	/// Remaining heat-full blink time, refilled on every frame in which the heat slider is above
	/// 0.8.
	/// </summary>
	private float HeatGaugeFullAlramTime;

	private float HeatGuageFullAlramElapsedTime;

	/// <summary>
	/// Latch that lets ShowOverheatWarningUI show the warning once, until ResetOverheatWarningUI
	/// clears it.
	/// </summary>
	private bool HasShowOverheatWarning;
	private float OverheatWarningElapsedTime;
	
	/// <summary>
	/// Remaining missile alert time. It starts at 0, which already passes the 0 &lt;= test in
	/// UpdateMissileAlram. When MissileAlertUI is assigned, the first Update therefore runs one
	/// pass that drops the value below zero, hides the alert sprites and disables the dodge button.
	/// </summary>
	private float MissileAlramTime;
	private float MissileAlramElapsedTime = 0;

	public CommunicationUI ServerCommunicationUI;
	public PopupUI BattlePopupUI;
	public RebirthPopup BattleRebirthPopup;
	public RewardUI RewardPopupUI;

	public UILabel MissileReadyLabelUI;

	/// <summary>
	/// Phase flags. IsShowBattleResult is set while the win/lose screen is up, and
	/// IsShowFinalBattleResult once the final board has been requested; UpdateBattleResult reads
	/// both.
	/// </summary>
	public bool IsShowBattleResult = false;
	public bool IsShowFinalBattleResult = false;
	private float ResultConfirmButtonActiveTime = 2;
	
	/// <summary>
	/// Seconds after the win/lose screen appears before the gain panel is shown (3) and before a
	/// single-mode tutorial is told it has ended (6).
	/// </summary>
	private float ShowGainDisplayTime = 3;
	private float ShowFinalBattleResultTime = 6;
	/// <summary>
	/// Whether the gain panel should appear after the delay. It is set from ShowBattleResult's
	/// argument and cleared by ShowGainDisplay in tutorials and appointed battles.
	/// </summary>
	private bool IsNeedShowGainDisplay = true;
	/// <summary>
	/// Seconds the win/lose screen has been shown; ShowBattleResult resets it.
	/// </summary>
	private float ShowResultTime = 0;
	/// <summary>
	/// Deferred hides carried out by the next Update: the whole UI object for Hide, and
	/// BattleControlUI for ShowBattleResult.
	/// </summary>
	private bool IsNeedDelayedHideUI = false;
	private bool IsNeedDelayedHideBattleControlUI = false;
	
	/// <summary>
	/// Cool gauge animation state: the drain lasts 0.3 s and runs while IsCoolingTime is set, and
	/// ElapsedCoolingTime measures its progress.
	/// </summary>
	private float CoolingTimeLimit = 0.3f;
	private bool IsCoolingTime = false;
	private float ElapsedCoolingTime = 0;
	
	/// <summary>
	/// Special missile count last written to its label. UpdateSpecialMissileCount compares it with
	/// the launcher's count so the label is rewritten only when the count changes.
	/// </summary>
	private int SpecialMissileDisplayCount = 0;
	
	public GameObject RevengeProposalBanner;
	public UILabel RevengeProposalLabel;
	public UIButton AcceptRevengeButton;
	public UIButton DeniedRevengeButton;
	public UISprite WaitingRevengesprite;

	/// <summary>
	/// Set from outside when the opponent proposes a rematch; CheckRevengeMessage polls it and then
	/// shows the accept and deny buttons.
	/// </summary>
	public bool RevengeProposalApplication = false;

	/// <summary>
	/// Keeps WaitingRevengeProposal looping; it is cleared when the wait ends in a refusal or a
	/// timeout.
	/// </summary>
	public bool RevengeTry = false;
	private int EquipPilotCardID = -1;
	private bool HasBirdMissile;

	#region MSInfo
	/// <summary>
	/// Inspector references for the mission-stage lineup: the player's three fighter slots with
	/// their line and curtain overlays, the NPC list panel and the missile countdown label. The
	/// arrays hold three entries, so stage entry limits and slot indexes passed in must stay within
	/// 0..2.
	/// </summary>
	[System.Serializable]
	public class MSPlayer
	{
		public GameObject Player;
		public GameObject NPC;

		public UIPanel NPCPanel;
		public UIGrid NPCGrid;
		public UIScrollBar NPCScrollBar;

		public UILabel MissileCountdown;

		public UISprite[] PlayerFighter = new UISprite[ 3 ];
		public UISprite[] PlayerFighterLine = new UISprite[ 3 ];
		public GameObject[] PlayerCurtain = new GameObject[ 3 ];
	}
	/// <summary>
	/// Mission-stage widgets shared by ShowFighterList, the NPC list coroutine and the countdown
	/// methods.
	/// </summary>
	public MSPlayer kMSPlayer = new MSPlayer();

	/// <summary>
	/// NPC list items created by AddNPCFighterListItem in the order of GameManager.lstNPCIndex. The
	/// index-based Enable and Hide methods address items by that position, and ClearNPCListItem
	/// destroys them.
	/// </summary>
	List<BattleFighterItem> lstCurNPCFighter = new List<BattleFighterItem>();
	
	/// <summary>
	/// Inspector references for the banner through which ShowEventResultBannerProcess cycles the
	/// event rewards.
	/// </summary>
	[System.Serializable]
	public class EventResultBanner
	{
		public GameObject EventResultBannerObject;
		public UISprite EventResultItemSprite;
		public UILabel EventResultnAmount;
		public UILabel EventResultTitle;
	}
	public EventResultBanner m_EventResultBanner = new EventResultBanner();


	/// <summary>
	/// Popup for a league rank change. GameActivity records whether Show or Hide ran last, and
	/// StartFinalResultProcess waits on IsActivity until the confirm handler hides the popup.
	/// </summary>
	[System.Serializable]
	public class LeagueRankChgPopup
	{
		public GameObject PopupObject;
		public UITexture ProfileTexture;
		public UILabel Score;
		public UILabel Nickname;
		public UILabel Rank;
		public UILabel Ment;
		public UILabel Title;
		public UITexture Background;

		public bool GameActivity;

		/// <summary>
		/// Show and Hide change GameActivity only when PopupObject is assigned. Without it,
		/// IsActivity stays false and nothing waits on the popup.
		/// </summary>
		public void Show()
		{
			if( PopupObject ) 
			{
				GameActivity = true;
				PopupObject.SetActive( true );
			}
		}

		public void Hide()
		{
			if( PopupObject )
			{
				GameActivity = false;
				PopupObject.SetActive( false );
			}
		}

		public GameObject GetGameObject()
		{
			return PopupObject;
		}

		public bool IsActivity()
		{
			return GameActivity;
		}

		/// <summary>
		/// Fills whichever popup labels are assigned. The rank uses the n0 format for group
		/// separators, for example 12345 as 12,345 under an English culture, after the raise or
		/// drop caption chosen by rankraise. A null profile texture, or one named
		/// common_faceslot_big, hides the profile image instead of showing it.
		/// </summary>
		public void SetUserinfo(string title , string nick , Texture profile,int score , int rank , bool rankraise = true )
		{
			if( Title )
			{
				Title.text = title;
			}
			if( Nickname)
			{
				Nickname.text = nick;
			}
			if( Score )
			{
				Score.text = string.Format(StringDictionary.GetString("스코어_몇점"), score);
			}
			if( Rank )
			{
				if( rankraise )
				{
					Rank.text = StringDictionary.GetString("순위로상승") + " " + string.Format("{0:n0}", rank);
				}
				else
				{
					Rank.text = StringDictionary.GetString("순위로하락") + " " + string.Format("{0:n0}", rank);
				}
			}
			if( ProfileTexture )
			{
				if( profile != null )
				{
					if( (profile).name == "common_faceslot_big" )
					{
						ProfileTexture.gameObject.SetActive(false);
					}
					else
					{
						ProfileTexture.gameObject.SetActive(true);
						ProfileTexture.mainTexture = profile;
					}
				}
				else
				{
					ProfileTexture.gameObject.SetActive(false);
				}
			}
		}
		
		public void SetMent( string strment )
		{
			if( Ment )
			{
				Ment.text = strment;
			}
		}
	}
	public LeagueRankChgPopup RankChgPopup = new LeagueRankChgPopup();
	#endregion

	#region Start/Update/UI figure
	/// <summary>
	/// Runs once before the first Update. It hides the popups and alarm sprites, caches the item
	/// button messages, loads the damage label prefab and sets the slider step counts.
	/// </summary>
	void Start()
	{
		if(ServerCommunicationUI)
		{
			ServerCommunicationUI.Hide();
		}
		
		if(BattlePopupUI) 
		{
			BattlePopupUI.gameObject.SetActive(false);
		}
		
		TurnoffBattleResultTexture();
		
		// Damage numbers are later clamped to this middle 40% band of the screen.
		DamageDisplayMinPosX = 0.3f * Screen.width;
		DamageDisplayMaxPosX = 0.7f * Screen.width;
		DamageDisplayMinPosY = 0.3f * Screen.height;
		DamageDisplayMaxPosY = 0.7f * Screen.height;
		
		// numberOfSteps makes an NGUI slider snap to fixed positions. With 100 steps the main HP
		// bars move in 1% increments, while 0 keeps the trailing sub bars continuous so their
		// easing in UpdateHPGauges looks smooth.
		if(PlayerHPBarUI)
		{
			PlayerHPBarUI.numberOfSteps = 100;
		}
		
		if(EnemyHPBarUI)
		{
			EnemyHPBarUI.numberOfSteps = 100;
		}
		
		if(PlayerHPSubBarUI)
		{
			PlayerHPSubBarUI.numberOfSteps = 0;
		}
		
		if(EnemyHPSubBarUI)
		{
			EnemyHPSubBarUI.numberOfSteps = 0;
		}
		if(PlayerHPSubUpBarUI)
		{
			PlayerHPSubUpBarUI.numberOfSteps = 0;
		}
		
		if(EnemyHPSubUpBarUI)
		{
			EnemyHPSubUpBarUI.numberOfSteps = 0;
		}
		// The lock-on gauge snaps to 13 positions.
		if(LockOnGaugeBarUI)
		{
			LockOnGaugeBarUI.numberOfSteps = 13;
		}
		
		if(SpecialMissileLockOnGaugeBarUI)
		{
			SpecialMissileLockOnGaugeBarUI.numberOfSteps = 100;
		}
		if(DefaultMissileLockOnGaugeBarUI)
		{
			DefaultMissileLockOnGaugeBarUI.numberOfSteps = 100;
		}
		if(HeatGaugeBarUI)
		{
			HeatGaugeBarUI.HeatGaugeSlider.numberOfSteps = 0;
		}
		
		// Button message components are cached here and fetched again in ShowUserControlUI; the
		// item methods enable and disable them to control whether taps work.
		if(Item1ButtonUI)
		{
			Item1ButtonMessage = Item1ButtonUI.GetComponent<UIButtonMessage>();
		}
		if(Item2ButtonUI)
		{
			Item2ButtonMessage = Item2ButtonUI.GetComponent<UIButtonMessage>();
			
		}

		if(Item1RemainTimeLabel)
		{
			Item1RemainTimeLabel.gameObject.SetActive(false);
		}
		
		if(Item2RemainTimeLabel)
		{
			Item2RemainTimeLabel.gameObject.SetActive(false);
		}
		
		if(PlayerDamageAlramSpriteUI)
		{
			PlayerDamageAlramSpriteUI.gameObject.SetActive(false);
		}
		if(PlayerRepairAlramSpriteUI)
		{
			PlayerRepairAlramSpriteUI.gameObject.SetActive(false);
		}
		if(EnemyDamageAlramSpriteUI)
		{
			EnemyDamageAlramSpriteUI.gameObject.SetActive(false);
		}
		if(EnemyRepairAlramSpriteUI)
		{
			EnemyRepairAlramSpriteUI.gameObject.SetActive(false);
		}
		if(PlayerShieldAlramSpriteUI)
		{
			PlayerShieldAlramSpriteUI.gameObject.SetActive(false);
		}
		
		DamageLabelUIResource = Resources.Load("DamageLabel");


		// Depth 1 draws this UI camera after cameras at depth 0.
		if(BattleUICamera)
		{
			BattleUICamera.depth = 1;
		}
	}
	
	

	/// <summary>
	/// Sets only the missile-ready label's localized text; ShowUserControlUI calls it last.
	/// </summary>
	public void UpdatePilotImage()
	{
		
		if(MissileReadyLabelUI)
		{
			MissileReadyLabelUI.text = StringDictionary.GetString("미사일발사준비완료");
		}
	}

	/// <summary>
	/// Per-frame driver, and the order matters. The cool gauge runs first, then the deferred hides,
	/// then the result timers, then the lazy camera lookup that the crosshair and centre HP bar
	/// updates below use.
	/// </summary>
	void Update()
	{
		if( Test )
		{
			BattlePopupUI.gameObject.SetActive(true);
			BattlePopupUI.SetSmallSizePopup("LowFuel", StringDictionary.GetString(2907), true);
			Test = false;
		}
		if(IsCoolingTime)
		{
			UpdateCoolGaugeMode();
		}
		//Invoke Delayed
		if(IsNeedDelayedHideUI)
		{
			// Hide only raises this flag; the object is deactivated here on the next frame. That
			// also stops Update and every coroutine running on this component until the object is
			// activated again. Show clears the flag, so a Show in the same frame cancels a pending
			// Hide.
			IsNeedDelayedHideUI = false;
			gameObject.SetActive(false);
		}
		if(IsNeedDelayedHideBattleControlUI)
		{
			// ShowBattleResult asks for this, so the battle controls disappear one frame after the
			// result screen turns on.
			IsNeedDelayedHideBattleControlUI = false;
			if(BattleControlUI)
			{
				BattleControlUI.SetActive(false);
			}
		}
		
		UpdateBattleResult();

		// The turret's hit effect is expected to sit under the projection camera. The lookup
		// repeats every frame until a camera is found.
		if(CameraForProjectionFrom3DTo2D_ == null)
		{
			if(GameManager.Instance.PlayerTurretScript)
			{
				GameObject HitEffect = GameManager.Instance.PlayerTurretScript.HitEffect;
				if(HitEffect)
				{
					CameraForProjectionFrom3DTo2D_ = HitEffect.transform.parent.gameObject.GetComponent<Camera>();
				}
			}
		}
		
		UpdateSpecialMissileCount();
		UpdateCrosshairAndLockOnGauge();
		UpdateHPGauges();
		UpdateMissileAlram();
		UpdateHeatGaugeFullAlram();
		UpdateDamageRepairAlram();
		UpdateBulletCount();
		RemainTimeForAvoidNGUIFontError -= Time.deltaTime;
		if(RemainTimeForAvoidNGUIFontError < 0)
		{
			RemainTimeForAvoidNGUIFontError = 0;
		}
		
		UpdateDamageDisplay();
		UpdateMSNPCFighter();
	}
	#endregion
	
	#region UpdateBattleResult
	/// <summary>
	/// Controls the global message manager's possible flag. If the flag is set while neither result
	/// screen is shown, it is cleared and the method returns, so the flag is raised, at the end of
	/// the blocks below, only while a result screen is up. StartGlobalToastUI shows toasts only
	/// while that flag is set.
	/// </summary>
	private void UpdateBattleResult()
	{
		// 보여줄 메시지가 없어서 버튼을 잡을 수 있는 상태 && Result결과창이 보이지않을 때 버튼을 사용가능하도록 한다.
		if(GameManager.Instance.GlobalMsgMgr.IsPossible && (false == IsShowBattleResult) && (false == IsShowFinalBattleResult))
		{
			GameManager.Instance.GlobalMsgMgr.SetPossibleFlag(false);
			return;
		}
		
		// 전투결과창
		if(IsShowBattleResult)
		{
			ShowResultTime += Time.deltaTime;
			// After six seconds of the win/lose screen in single mode, outside the alternative NPC
			// mode, the tutorial end call repeats every frame for as long as this screen stays up.
			if(ShowResultTime > ShowFinalBattleResultTime && GameManager.Instance.IsCurrentSingleGameMode && !GameManager.Instance.IsAlternativeNPCGamemode)
			{
				if(this.TutorialUI != null)
					this.TutorialUI.SetTutorialEnd();
			}
			// From three seconds on, ShowGainDisplay runs every frame with the stored flag. Once a
			// tutorial or an appointed battle clears the flag, later frames call it with false.
			if( ShowResultTime > ShowGainDisplayTime )
			{
				ShowGainDisplay( IsNeedShowGainDisplay );
			}
			
			GameManager.Instance.GlobalMsgMgr.SetPossibleFlag(true);
		}
		
		// 연승현황판
		if(IsShowFinalBattleResult)
		{
			// Builds the next-streak caption. The streak count wraps to 0 when it reaches the size
			// of the victory reward table, and then 1 is added. With 10 rows, a count of 4 reads 5
			// and a count of 10 reads 1.
			int nReference = GameManager.Instance.OriginCVCCount;
			int LastCVCcnt = PlayerInfomation.Instance.PVP_LastConsecutiveVictory;
			
			string strNextConsecutiveVictory = string.Empty;
			if(nReference >= DataTable.Instance.m_mapRewardVictory.Count)
				nReference = 0;

			strNextConsecutiveVictory = StringDictionary.GetString("연승도전") + " " + (nReference+1);
			
			string strRevivalVictory = String.Format(StringDictionary.GetString("연승부활"),LastCVCcnt);
			// The reset-time label receives an empty string here; the label set is chosen by enum
			// index, as noted at VicType.
			FinalBattleResultVicLabelSet[(int)CurrVicLabelState].SetVicLabel(strNextConsecutiveVictory,string.Empty,strRevivalVictory);
			
			GameManager.Instance.GlobalMsgMgr.SetPossibleFlag(true);
		}	
	}

	/// <summary>
	/// Moves from the win/lose screen to the next result view. In single mode outside the
	/// alternative NPC mode, a mission stage goes to the final board and any other battle type goes
	/// to the stage result screen. Every other mode goes to the final board.
	/// IsShowFinalBattleResult is set after the call, and UpdateBattleResult reads it on the next
	/// frame.
	/// </summary>
	void PushShowFinalResultButon()
	{
		if(GameManager.Instance.IsCurrentSingleGameMode && !GameManager.Instance.IsAlternativeNPCGamemode) // 튜토리얼
		{
			IsShowBattleResult = false;
			
			if(BattelResultUI)
			{
				BattelResultUI.SetActive(false);
			}
			if(GameManager.Instance.BattleType != GameManager.BattleTypeTAG.MissionStage)
			{
				ShowStageBattleResult();
			}
			else{
				ShowFinalBattleResult();
			}
			
			IsShowFinalBattleResult = true;
		}
		else
		{
			IsShowBattleResult = false;
			
			if(BattelResultUI)
			{
				BattelResultUI.SetActive(false);
			}
			
			ShowFinalBattleResult();
			
			IsShowFinalBattleResult = true;
		}
	}
	#endregion
	
	#region UpdateGaugeAndCount
	/// <summary>
	/// Reads the launcher's special missile count and, when it changes, shows it as x followed by
	/// the count, for example x3. When the count is zero or less, the label is hidden instead.
	/// </summary>
	void UpdateSpecialMissileCount()
	{
		if(GameManager.Instance.PlayerMissileLauncherScript && SpecialMissileDisplayCount != GameManager.Instance.PlayerMissileLauncherScript.SpecialMissileCount)
		{
			SpecialMissileDisplayCount = GameManager.Instance.PlayerMissileLauncherScript.SpecialMissileCount;
			if(SpecialMissileCountLabelUI)
			{
				if(SpecialMissileDisplayCount > 0)
				{
					SpecialMissileCountLabelUI.gameObject.SetActive(true);
					
					string str = "x";
					str += SpecialMissileDisplayCount.ToString();
					SpecialMissileCountLabelUI.text = str;
				}
				else
				{
					SpecialMissileCountLabelUI.gameObject.SetActive(false);
				}
			}
		}
	}
	
	/// <summary>
	/// Keeps the crosshair and lock-on gauge over the turret's aim body. WorldToScreenPoint returns
	/// pixels with the origin at the bottom left, and subtracting half the screen moves the origin
	/// to the centre, which matches the local space of centre-anchored widgets. On a 1280×720
	/// screen, an aim point at (800, 500) becomes (160, 140). The camera used is the one found in
	/// Update.
	/// </summary>
	void UpdateCrosshairAndLockOnGauge()
	{
		if(GameManager.Instance.PlayerTurretScript && GameManager.Instance.PlayerTurretScript.AimBody)
		{
			float ScreenWidth = Screen.width;
			float ScreenHeight = Screen.height;
			Vector3 AimBodyPosition = CameraForProjectionFrom3DTo2D_.WorldToScreenPoint(GameManager.Instance.PlayerTurretScript.AimBody.transform.position);
			AimBodyPosition.x -= 0.5f * ScreenWidth;
			AimBodyPosition.y -= 0.5f * ScreenHeight;
			AimBodyPosition.z = 0;
			
			if(LockOnGaugeBarUI)
			{
				LockOnGaugeBarUI.transform.localPosition = AimBodyPosition;
			}
			if(CrosshairSet)
			{
				CrosshairSet.transform.localPosition = AimBodyPosition;
				if(GameManager.Instance.PlayerLockOnBoxScript && CrosshairPoint && CrosshairRing)
				{
					if(GameManager.Instance.PlayerLockOnBoxScript.IsLockOn)
					{
						// When locked on, the point shrinks to 128 and both parts turn red;
						// otherwise the point grows to 256 and both stay white.
						CrosshairPointScaleTarget = Vector3.one * 128;
						CrosshairPoint.color = Color.red;
						CrosshairRing.color = Color.red;
					}
					else
					{
						CrosshairPointScaleTarget = Vector3.one * 128 * 2;
						CrosshairPoint.color = Color.white;
						CrosshairRing.color = Color.white;
					}
					
					// Exponential easing toward the target scale; Ratio is capped at 1, so a long
					// frame snaps to the target instead of overshooting it.
					float Ratio = Mathf.Min(1, CrosshairPointScaleSpeed * Time.deltaTime);
					CrosshairPoint.transform.localScale = CrosshairPoint.transform.localScale * (1 - Ratio) + CrosshairPointScaleTarget * Ratio;
				}
			}
		}
	}
	
	/// <summary>
	/// Animates three layers of each HP bar. The main bar is set from outside. The sub bar trails
	/// it in both directions to show recent loss. The sub-up bar climbs slowly when HP rises and
	/// drops at once when HP falls, so a heal is drawn as a growing band. ResetUI sets the sub-up
	/// bars to 0 while the main bars are at 1, so each battle opens with them filling up.
	/// </summary>
	void UpdateHPGauges()
	{
		float Ratio = Mathf.Min(1, HPSubGaugeUpdateSpeed * Time.deltaTime);
		
		if(PlayerHPBarUI)
		{
			if(PlayerHPSubBarUI)
			{
				if(PlayerHPBarUI.sliderValue != PlayerHPSubBarUI.sliderValue)
				{
					// Moves Ratio of the gap each frame: from 0.8 toward 0.5 with Ratio 0.02, the
					// sub bar becomes 0.794.
					PlayerHPSubBarUI.sliderValue = PlayerHPSubBarUI.sliderValue * (1 - Ratio) + PlayerHPBarUI.sliderValue * Ratio;
				}
			}
			if(PlayerHPSubUpBarUI)
			{
				if(PlayerHPBarUI.sliderValue != PlayerHPSubUpBarUI.sliderValue)
				{
					// Only increases are eased; a decrease snaps at once, so the heal band never
					// hides lost HP.
					if(PlayerHPBarUI.sliderValue > PlayerHPSubUpBarUI.sliderValue)
					{
						PlayerHPSubUpBarUI.sliderValue = PlayerHPSubUpBarUI.sliderValue * (1 - Ratio) + PlayerHPBarUI.sliderValue * Ratio;
					}
					else
					{
						PlayerHPSubUpBarUI.sliderValue = PlayerHPBarUI.sliderValue;
					}
					if(PlayerHPThumbScrollBarUI)
					{
						// Maps the sub-up value v onto the thumb scroll range as (1 − v − 0.03) /
						// 0.90; for v = 0.5 the thumb sits at 0.522. Its alpha is 10 times that
						// value clamped to 0..1, so the thumb fades out as v approaches 0.97: v =
						// 0.95 gives 0.022 and alpha 0.22.
						const float ThumbSizeWhenSubUpValueIsMin = 0.03f;
						const float ThumbSizeWhenSubUpValueIsMax = 0.93f;
						float ThumbScrollValue = (1 - PlayerHPSubUpBarUI.sliderValue - ThumbSizeWhenSubUpValueIsMin) / (ThumbSizeWhenSubUpValueIsMax - ThumbSizeWhenSubUpValueIsMin);
						PlayerHPThumbScrollBarUI.scrollValue = ThumbScrollValue;	
						PlayerHPThumbScrollBarUI.alpha = Mathf.Max(0, Mathf.Min(10 * ThumbScrollValue, 1));
					}
				}
			}
		}
		
		if(EnemyHPBarUI)
		{
			if(EnemyHPSubBarUI)
			{
				if(EnemyHPBarUI.sliderValue != EnemyHPSubBarUI.sliderValue)
				{
					EnemyHPSubBarUI.sliderValue = EnemyHPSubBarUI.sliderValue * (1 - Ratio) + EnemyHPBarUI.sliderValue * Ratio;
				}
			}
			if(EnemyHPSubUpBarUI)
			{
				if(EnemyHPBarUI.sliderValue != EnemyHPSubUpBarUI.sliderValue)
				{
					if(EnemyHPBarUI.sliderValue > EnemyHPSubUpBarUI.sliderValue)
					{
						EnemyHPSubUpBarUI.sliderValue = EnemyHPSubUpBarUI.sliderValue * (1 - Ratio) + EnemyHPBarUI.sliderValue * Ratio;
					}
					else
					{
						EnemyHPSubUpBarUI.sliderValue = EnemyHPBarUI.sliderValue;
					}
					if(EnemyHPThumbScrollBarUI)
					{
						// Same mapping as the player thumb but with an upper bound of 0.926, so
						// the divisor is 0.896.
						const float ThumbSizeWhenSubUpValueIsMin = 0.03f;
						const float ThumbSizeWhenSubUpValueIsMax = 0.926f;
						float ThumbScrollValue = (1 - EnemyHPSubUpBarUI.sliderValue - ThumbSizeWhenSubUpValueIsMin) / (ThumbSizeWhenSubUpValueIsMax - ThumbSizeWhenSubUpValueIsMin);
						EnemyHPThumbScrollBarUI.scrollValue = ThumbScrollValue;		
						EnemyHPThumbScrollBarUI.alpha = Mathf.Max(0, Mathf.Min(10 * ThumbScrollValue, 1));
					}
				}
			}
		}
		
		// Places the floating enemy HP bar above the enemy craft (Dodger). The projected point is
		// centred, then scaled from screen pixels to a 1280×720 layout; on 1920×1080 both axes
		// shrink by 2/3. It is then lifted by 2400 / distance, so at 60 units away the bar sits 40
		// units higher, and closer craft get a larger lift.
		if(EnemyCenterHPBarUISet)
		{
			if(CameraForProjectionFrom3DTo2D_)
			{
				float ScreenWidth = Screen.width;
				float ScreenHeight = Screen.height;
				Vector3 AimBodyPosition = CameraForProjectionFrom3DTo2D_.WorldToScreenPoint(GameManager.Instance.Dodger.transform.position);
				AimBodyPosition.x -= 0.5f * ScreenWidth;
				AimBodyPosition.y -= 0.5f * ScreenHeight;
				AimBodyPosition.z = 10;
				
				float HPBarOffsetY = 30;
				float DistanceFromPlayerToEnemy = (CameraForProjectionFrom3DTo2D_.transform.position - GameManager.Instance.Dodger.transform.position).magnitude;
				
				AimBodyPosition.x *= 1280 / ScreenWidth;
				AimBodyPosition.y *= 720 / ScreenHeight;
				
				float HPBarDistanceOffset = 80 / (DistanceFromPlayerToEnemy / HPBarOffsetY);
				AimBodyPosition.y += HPBarDistanceOffset;
				
				EnemyCenterHPBarUISet.transform.localPosition = AimBodyPosition;
			}
			
			// While the sub-up bar matches the main bar, meaning no heal is under way, the thumb
			// follows the trailing sub bar; during a heal it follows the main bar. The value is
			// mapped by (v − 0.03) / 0.97, so v = 0.5 gives 0.485. The bar itself shows the sub-up
			// value.
			if(EnemyCenterHPBarUI && EnemyCenterHPThumbScrollBarUI && EnemyHPBarUI && EnemyHPSubBarUI && EnemyHPSubUpBarUI)
			{
				float SliderMinValue = 0.03f;
				float SliderMaxValue = 1f;
				
				float ScrollValue = 0;
				if(EnemyHPSubUpBarUI.sliderValue == EnemyHPBarUI.sliderValue)
				{
					ScrollValue = (EnemyHPSubBarUI.sliderValue - SliderMinValue) / (SliderMaxValue - SliderMinValue);
				}
				else
				{
					ScrollValue = (EnemyHPBarUI.sliderValue - SliderMinValue) / (SliderMaxValue - SliderMinValue);
				}

				EnemyCenterHPThumbScrollBarUI.scrollValue = ScrollValue;
				EnemyCenterHPBarUI.sliderValue = EnemyHPSubUpBarUI.sliderValue;
			}
		}
	}
	
	/// <summary>
	/// Runs while MissileAlramTime is not negative, and ShowMissileAlram refills it. Each frame the
	/// alert and enemy missile sprites blink with a hard on/off pulse. When the time runs out, the
	/// dodge button is disabled and the sprites hidden, so the dodge window closes 0.5 s after the
	/// last alarm call.
	/// </summary>
	void UpdateMissileAlram()
	{
		if((MissileAlertUI) && (0 <= MissileAlramTime))
		{
			Color MissileAlertColor = new Color();
			MissileAlertColor.r = MissileAlertColor.g = MissileAlertColor.b = 1;
			
			if(EnemyMissileSpriteUI)
			{
				EnemyMissileSpriteUI.gameObject.SetActive(true);
			}
			
			MissileAlramTime -= Time.deltaTime;
			MissileAlramElapsedTime += Time.deltaTime;
			if(MissileAlramTime < 0)
			{
				DisableDodgeButton();
				
				MissileAlertUI.gameObject.SetActive(false);
				if(EnemyMissileSpriteUI)
				{
					EnemyMissileSpriteUI.gameObject.SetActive(false);
				}
				
				MissileAlramElapsedTime = 0;
			}
			
			// The pulse value is thresholded: the sprite is fully visible whenever the smooth
			// pulse exceeds 0.3 and invisible otherwise.
			MissileAlertColor.a =  0.5f + 0.5f * Mathf.Sin(AlramCycleSpeed * MissileAlramElapsedTime - Mathf.PI * 0.5f);
			if(MissileAlertColor.a > 0.3f)
				MissileAlertColor.a = 1.0f;
			else
				MissileAlertColor.a = 0.0f;

			MissileAlertUI.color = MissileAlertColor;
			
			if(EnemyMissileSpriteUI)
			{
				EnemyMissileSpriteUI.color = MissileAlertColor;
			}
			
			// The dodge button glow reuses the same alpha, but in red.
			if(DodgeButtonActivationAlramUI)
			{
				MissileAlertColor.r = 1;
				MissileAlertColor.g = MissileAlertColor.b = 0;
				
				DodgeButtonActivationAlramUI.color = MissileAlertColor;
			}
		}
	}
	
	/// <summary>
	/// Also advances the overheat warning timer. While the heat slider is above 0.8 the blink timer
	/// is refilled every frame, so the alert blinks continuously and for one more second after heat
	/// drops below that level. Unlike the missile alert, its alpha pulses smoothly.
	/// </summary>
	void UpdateHeatGaugeFullAlram()
	{
		UpdateOverheatWarningUI();
		
		if(HeatGaugeBarUI && HeatGaugeBarUI.HeatGaugeSlider && 0.8f < HeatGaugeBarUI.HeatGaugeSlider.sliderValue)
		{
			HeatGaugeFullAlramTime = HeatGaugeFullAlramBaseTime;
		}
		
		if(HeatGaugeBarFullAlertUI && 0 < HeatGaugeFullAlramTime)
		{
			Color HeatGaugeWasFullColor = new Color();
			
			HeatGaugeWasFullColor.r = HeatGaugeWasFullColor.g = HeatGaugeWasFullColor.b = 1;
			
			HeatGaugeBarFullAlertUI.gameObject.SetActive(true);
			HeatGaugeFullAlramTime -= Time.deltaTime;
			HeatGuageFullAlramElapsedTime += Time.deltaTime;
			if(HeatGaugeFullAlramTime < 0)
			{
				HeatGaugeBarFullAlertUI.gameObject.SetActive(false);
				
				HeatGuageFullAlramElapsedTime = 0;
			}
			
			HeatGaugeWasFullColor.a =  0.5f + 0.5f * Mathf.Sin(AlramCycleSpeed * HeatGuageFullAlramElapsedTime - Mathf.PI * 0.5f);
			HeatGaugeBarFullAlertUI.color = HeatGaugeWasFullColor;
		}
	}
	
	/// <summary>
	/// Drives four independent alarms with one pattern. A Show*Alram call loads the timer; while
	/// the timer is positive the sprite is shown and pulses with the elapsed time. When the timer
	/// crosses zero the sprite is hidden and the elapsed time reset, so the next alarm starts dark.
	/// The shared colour only carries alpha from one branch to the next, and each branch overwrites
	/// it.
	/// </summary>
	void UpdateDamageRepairAlram()
	{
		Color SpriteColor = new Color();
		SpriteColor.r = SpriteColor.g = SpriteColor.b = 1;
		
		if(PlayerDamageAlramSpriteUI)
		{
			if(0 < PlayerDamageAlramTime)
			{
				PlayerDamageAlramSpriteUI.gameObject.SetActive(true);
				PlayerDamageAlramTime -= Time.deltaTime;
				PlayerDamageAlramElapsedTime += Time.deltaTime;
				if(PlayerDamageAlramTime < 0)
				{
					PlayerDamageAlramSpriteUI.gameObject.SetActive(false);
					PlayerDamageAlramElapsedTime = 0;
				}
				
				SpriteColor.a =  0.5f + 0.5f * Mathf.Sin(AlramCycleSpeed * PlayerDamageAlramElapsedTime - Mathf.PI * 0.5f);
				PlayerDamageAlramSpriteUI.color = SpriteColor;
			}
		}
		if(PlayerRepairAlramSpriteUI)
		{
			if(0 < PlayerRepairAlramTime)
			{
				PlayerRepairAlramSpriteUI.gameObject.SetActive(true);
				PlayerRepairAlramTime -= Time.deltaTime;
				PlayerRepairAlramElapsedTime += Time.deltaTime;
				if(PlayerRepairAlramTime < 0)
				{
					PlayerRepairAlramSpriteUI.gameObject.SetActive(false);
					
					PlayerRepairAlramElapsedTime = 0;
				}
				
				SpriteColor.a = 0.5f + 0.5f * Mathf.Sin(AlramCycleSpeed * PlayerRepairAlramElapsedTime - Mathf.PI * 0.5f);
				PlayerRepairAlramSpriteUI.color = SpriteColor;
			}
		}
		if(EnemyDamageAlramSpriteUI)
		{
			if(0 < EnemyDamageAlramTime)
			{
				EnemyDamageAlramSpriteUI.gameObject.SetActive(true);
				EnemyDamageAlramTime -= Time.deltaTime;
				EnemyDamageAlramElapsedTime += Time.deltaTime;
				if(EnemyDamageAlramTime < 0)
				{
					EnemyDamageAlramSpriteUI.gameObject.SetActive(false);
					
					EnemyDamageAlramElapsedTime = 0;
				}
				
				SpriteColor.a = 0.5f + 0.5f * Mathf.Sin(AlramCycleSpeed * EnemyDamageAlramElapsedTime - Mathf.PI * 0.5f);
				EnemyDamageAlramSpriteUI.color = SpriteColor;
			}
		}
		if(EnemyRepairAlramSpriteUI)
		{
			if(0 < EnemyRepairAlramTime)
			{
				EnemyRepairAlramSpriteUI.gameObject.SetActive(true);
				EnemyRepairAlramTime -= Time.deltaTime;
				EnemyRepairAlramElapsedTime += Time.deltaTime;
				if(EnemyRepairAlramTime < 0)
				{
					EnemyRepairAlramSpriteUI.gameObject.SetActive(false);
					
					EnemyRepairAlramElapsedTime = 0;
				}
				
				SpriteColor.a = 0.5f + 0.5f * Mathf.Sin(AlramCycleSpeed * EnemyRepairAlramElapsedTime - Mathf.PI * 0.5f);
				EnemyRepairAlramSpriteUI.color = SpriteColor;
			}
		}
	}
	
	/// <summary>
	/// Sums the bullets in the left, right and extra guns and acts only when the total changes. An
	/// empty turret is refilled from the bullet item when one is held, and the four digit labels
	/// are rewritten.
	/// </summary>
	void UpdateBulletCount()
	{
		int TempBulletCount = 0;
		
		if(GameManager.Instance.PlayerTurretScript)
		{
			TempBulletCount += GameManager.Instance.PlayerTurretScript.LeftGunFire.BulletCount;
			TempBulletCount += GameManager.Instance.PlayerTurretScript.RightGunFire.BulletCount;
			foreach(GunFire ExtraGun in GameManager.Instance.PlayerTurretScript.ExtraGunFireList)
			{
				TempBulletCount += ExtraGun.BulletCount;
			}
		}
		
		if(BulletCount_ != TempBulletCount)
		{
			BulletCount_ = TempBulletCount;
			if((BulletCount_ == 0) && GameManager.Instance.HasBulletItem)
			{
				if(GameManager.Instance.PlayerTurretScript)
				{
					// The refill splits the turret maximum evenly using integer division. A
					// maximum of 1000 over two guns plus one extra gives 333 each, and the
					// remainder of 1 is dropped. BulletCount_ stays 0 for this frame; the next
					// Update sees the new sum and updates the labels.
					int PartCount = 2 + GameManager.Instance.PlayerTurretScript.ExtraGunFireList.Count;
					int BulletCount = GameManager.Instance.CurrentTurretBulletMaxCount / PartCount;
					
					GameManager.Instance.PlayerTurretScript.LeftGunFire.BulletCount = BulletCount;
					GameManager.Instance.PlayerTurretScript.RightGunFire.BulletCount = BulletCount;
					foreach(GunFire ExtraGun in GameManager.Instance.PlayerTurretScript.ExtraGunFireList)
					{
						ExtraGun.BulletCount = BulletCount;
					}
				}
				
				// Inventory key this refill is taken from; it is also recorded in the used-item
				// list.
				int ItemKeyIndex = 4000800;
				GameManager.Instance.UsedItemList.Add(ItemKeyIndex.ToString());
				if(PlayerInfomation.Instance.Inven.ContainsKey(ItemKeyIndex))
				{
					PlayerInfomation.Instance.Inven[ItemKeyIndex].Amount--;
					int ItemAmount = PlayerInfomation.Instance.Inven[ItemKeyIndex].Amount;
					// If items remain, the buff icon shows the remaining count. At zero, or when
					// the key is not in the inventory, the bullet item flag is cleared, the icon
					// is hidden and the new buff state is sent through the network manager.
					if(ItemAmount > 0)
					{
						ShowPlayerBulletBuffIcon(true, ItemAmount);
					}
					else
					{
						GameManager.Instance.HasBulletItem = false;
						ShowPlayerBulletBuffIcon(false, 0);
						NetworkManager.Instance.NotifyBuffState(GameManager.Instance.HasTurretEnchantItem, GameManager.Instance.HasFighterEnchantItem, GameManager.Instance.HasBulletItem);
					}
				}
				else
				{
					GameManager.Instance.HasBulletItem = false;
					ShowPlayerBulletBuffIcon(false, 0);
					NetworkManager.Instance.NotifyBuffState(GameManager.Instance.HasTurretEnchantItem, GameManager.Instance.HasFighterEnchantItem, GameManager.Instance.HasBulletItem);
				}
			}
			
			// Splits the count into decimal digits from the ones place up, so 1234 fills 4, 3, 2
			// and 1. Only the last four digits are shown, so 12345 appears as 2345.
			if(BulletCount_1000_LabelUI && BulletCount_100_LabelUI && BulletCount_10_LabelUI && BulletCount_1_LabelUI)
			{
				int TotalValue = BulletCount_;
				
				int UpperValue = 0;
				int LowerValue = 0;
				
				UpperValue = TotalValue / 10;
				LowerValue = TotalValue % 10;
				
				BulletCount_1_LabelUI.text = LowerValue.ToString();
				TotalValue = UpperValue;
				
				UpperValue = TotalValue / 10;
				LowerValue = TotalValue % 10;
				
				BulletCount_10_LabelUI.text = LowerValue.ToString();
				TotalValue = UpperValue;
				
				UpperValue = TotalValue / 10;
				LowerValue = TotalValue % 10;
				
				BulletCount_100_LabelUI.text = LowerValue.ToString();
				TotalValue = UpperValue;
				
				UpperValue = TotalValue / 10;
				LowerValue = TotalValue % 10;
				
				BulletCount_1000_LabelUI.text = LowerValue.ToString();
			}
		}
	}
	
	#endregion
	
	#region UpdateDamageDisplay
	/// <summary>
	/// Speed, in units per second, at which each damage number's stored y is reduced every frame.
	/// </summary>
	private float DamageDisplayUpAniSpeed = 30;
	
	/// <summary>
	/// Ages every floating damage number. Alpha falls linearly to zero over the number's life, and
	/// scale shrinks to half: at half of a 0.5 s life alpha is 0.5 and a base scale of 30 becomes
	/// 22.5. Expired entries are collected into a second list and removed afterwards, because
	/// removing from a List inside its own foreach throws.
	/// </summary>
	void UpdateDamageDisplay()
	{
		Vector3 UpdateDamagePosition = Vector3.zero;
		string DamageAmountText = string.Empty;
		foreach(DamageDisplay ADamageDisplay in DamageDisplayList)
		{
			ADamageDisplay.Age += Time.deltaTime;
			
			if(ADamageDisplay.Age < ADamageDisplay.LifeTime)
			{
				if(ADamageDisplay.DamageLabelUI)
				{
					ADamageDisplay.DamageLabelUI.alpha = ((ADamageDisplay.LifeTime - ADamageDisplay.Age) / ADamageDisplay.LifeTime);
					
					UpdateDamagePosition = ADamageDisplay.DamagePosition;
					
					// Stored positions are in screen pixels, so half the screen is subtracted to
					// get a position in the centre panel's space.
					UpdateDamagePosition.x -= 0.5f * Screen.width;
					UpdateDamagePosition.y -= 0.5f * Screen.height;
					
					ADamageDisplay.DamageLabelUI.gameObject.transform.localPosition = UpdateDamagePosition;
					float Alpha = ADamageDisplay.DamageLabelUI.alpha * 0.5f + 0.5f;
					
					UpdateDamagePosition.x = UpdateDamagePosition.y = ADamageDisplay.BaseScale * Alpha;
					
					UpdateDamagePosition.z = 1;
					ADamageDisplay.DamageLabelUI.gameObject.transform.localScale = UpdateDamagePosition;
					
					// The critical-hit sprite fades with the label, floats 60 × Alpha above it,
					// and scales from 203×64 down to half that size.
					if(ADamageDisplay.CriticalHitSpriteUI)
					{
						ADamageDisplay.CriticalHitSpriteUI.alpha = ADamageDisplay.DamageLabelUI.alpha;
						ADamageDisplay.CriticalHitSpriteUI.gameObject.transform.localPosition = ADamageDisplay.DamageLabelUI.gameObject.transform.localPosition + Vector3.up * 60 * Alpha;
						
						UpdateDamagePosition.x = 203 * Alpha;
						UpdateDamagePosition.y = 64 * Alpha;
						UpdateDamagePosition.z = 1;
						
						ADamageDisplay.CriticalHitSpriteUI.gameObject.transform.localScale = UpdateDamagePosition;
					}
				}
				
				ADamageDisplay.DamagePosition.y -= DamageDisplayUpAniSpeed * Time.deltaTime;
			}
			else
			{
				DeleteDamageDisplayList.Add(ADamageDisplay);
			}
		}
		
		// Destroys the label and critical sprite objects before each entry is dropped.
		foreach(DamageDisplay ADamageDisplay in DeleteDamageDisplayList)
		{
			if(ADamageDisplay.DamageLabelUI)
			{
				Destroy(ADamageDisplay.DamageLabelUI.gameObject);
				ADamageDisplay.DamageLabelUI = null;
			}
			if(ADamageDisplay.CriticalHitSpriteUI)
			{
				Destroy(ADamageDisplay.CriticalHitSpriteUI.gameObject);
				ADamageDisplay.CriticalHitSpriteUI = null;
			}
			
			DamageDisplayList.Remove(ADamageDisplay);
		}
		DeleteDamageDisplayList.Clear();
	}
	
	/// <summary>
	/// Chooses look and lifetime from the hit type, then calls the detailed overload. Life is 0.5 s
	/// for bullets and 3 s for missiles, doubled for criticals. Scale is 30, doubled for missiles
	/// and multiplied by 1.5 for criticals, so a critical missile hit lasts 6 s at scale 90. The z
	/// scale is zeroed before the multiply and set back to 1 afterwards. isBodyDamage is not passed
	/// on.
	/// </summary>
	public void AddDamageDisplay(Vector3 damagePosition, int damageAmount, bool isBodyDamage, bool isCriticalDamage, bool isMissileDamage, float scatteringScale = 1.0f)
	{
		float LifeTime = (isMissileDamage ? 3f : 0.5f) * (isCriticalDamage ? 2f : 1f);
		
		Vector3 Scale = Vector3.one;
		Scale.x = 30;
		Scale.y = 30;
		Scale.z = 0;
		Scale *= (isMissileDamage ? 2f : 1f) * (isCriticalDamage ? 1.5f : 1f);
		Scale.z = 1;
		
		Color DamageColor = Color.white;
		if(isCriticalDamage)
			DamageColor = CriticalDamageColor;
		else if(isMissileDamage)
			DamageColor = MissileDamageColor;
		else
			DamageColor = BulletDamageColor;
		
		AddDamageDisplay(damagePosition, damageAmount, LifeTime, Scale, DamageColor, isCriticalDamage, scatteringScale);
	}
	
	
	/// <summary>
	/// Live damage numbers, newest first, and a scratch list reused each frame for the entries to
	/// remove.
	/// </summary>
	List<DamageDisplay> DamageDisplayList = new List<DamageDisplay>();
	List<DamageDisplay> DeleteDamageDisplayList = new List<DamageDisplay>();
	/// <summary>
	/// State of one floating damage number: its position in top-down screen pixels, its age and
	/// life in seconds, its base scale and the widgets created for it.
	/// </summary>
	public class DamageDisplay
	{
		public Vector3 DamagePosition;
		public int DamageAmount = 1;
		
		public float Age = 0;
		public float LifeTime = 1;
		public float BaseScale = 30.0f;
		
		public bool IsBodyDamage = false;
		public bool IsCriticalDamage = false;
		public bool IsMissileDamage = false;
		
		public UILabel DamageLabelUI = null;
		public UISprite CriticalHitSpriteUI = null;
	}
	
	/// <summary>
	/// Creates a damage number only when the projection camera is known. The world point is
	/// projected, flipped so y counts down from the top, spread away from the screen centre by
	/// scatteringScale, and clamped to the band set in Start. With scale 2 on a 1280-wide screen, x
	/// = 768 becomes 2 × 768 − 0.5 × 1280 = 896, doubling its distance from the centre while the
	/// centre itself stays in place. Without the prefab the entry is still queued, but it has no
	/// label.
	/// </summary>
	public void AddDamageDisplay(Vector3 damagePosition, int damageAmount, float displayLifeTime, Vector3 displayScale, Color displayColor, bool isCritical, float scatteringScale)
	{
		if(CameraForProjectionFrom3DTo2D_)
		{
			DamageDisplay NewDamageDisplay = new DamageDisplay();
			
			NewDamageDisplay.DamagePosition = CameraForProjectionFrom3DTo2D_.WorldToScreenPoint(damagePosition);
			NewDamageDisplay.DamagePosition.y = Screen.height - NewDamageDisplay.DamagePosition.y;
			
			NewDamageDisplay.DamagePosition *= scatteringScale;
			NewDamageDisplay.DamagePosition.x -= (scatteringScale * 0.5f - 0.5f) * Screen.width;
			NewDamageDisplay.DamagePosition.y -= (scatteringScale * 0.5f - 0.5f) * Screen.height;
			
			NewDamageDisplay.DamagePosition.x = Mathf.Max(DamageDisplayMinPosX, Mathf.Min(NewDamageDisplay.DamagePosition.x, DamageDisplayMaxPosX));
			NewDamageDisplay.DamagePosition.y = Mathf.Max(DamageDisplayMinPosY, Mathf.Min(NewDamageDisplay.DamagePosition.y, DamageDisplayMaxPosY));
						
			NewDamageDisplay.DamageAmount = damageAmount;
			
			NewDamageDisplay.Age = 0;
			NewDamageDisplay.LifeTime = displayLifeTime;
			
			if(DamageLabelUIResource)
			{
				GameObject ADamageLabelUI = (GameObject)Instantiate(DamageLabelUIResource);
				if(ADamageLabelUI)
				{
					NewDamageDisplay.DamageLabelUI = ADamageLabelUI.GetComponent<UILabel>();
					
					// Parented under the centre anchor panel, which is why positions are shifted
					// by half the screen.
					ADamageLabelUI.transform.parent = CenterAnchorPanel.transform;
					
					Vector3 NewPosition = NewDamageDisplay.DamagePosition;
					
					NewPosition.x -= 0.5f * Screen.width;
					NewPosition.y -= 0.5f * Screen.height;
					
					ADamageLabelUI.transform.localPosition = NewPosition;
					ADamageLabelUI.transform.localScale = displayScale;
					
					NewDamageDisplay.BaseScale = displayScale.x;
					
					NewDamageDisplay.DamageLabelUI.text = NewDamageDisplay.DamageAmount.ToString();
					
					NewDamageDisplay.DamageLabelUI.color = displayColor;
				}
			}
			
			// Inserted at the front, so the newest entry comes first.
			DamageDisplayList.Insert(0, NewDamageDisplay);
		}
	}
	#endregion

	#region Update MSNPCFighter
	/// <summary>
	/// Keeps the NPC list scroll bar's thumb size at 0.1 every frame, assigning it only when
	/// something else has changed it.
	/// </summary>
	void UpdateMSNPCFighter()
	{
		if( kMSPlayer.NPCScrollBar )
		{
			if( kMSPlayer.NPCScrollBar.barSize != 0.1f )
			{
				kMSPlayer.NPCScrollBar.barSize = 0.1f;
			}
		}
	}
	#endregion

	#region Show
	/// <summary>
	/// Starts a battle view. It activates both aircraft, cancels any pending deferred hide and the
	/// final result phase, clears the victory reward flag and activates the UI. The boss
	/// conversation coroutine runs on this component, so Hide or deactivation stops it.
	/// HideBossPopUp uses BossPopUpUI without a check, so that field must be assigned.
	/// </summary>
	public void Show()
	{
		GameManager.Instance.Dodger.SetActive( true );
		GameManager.Instance.Chaser.SetActive( true );

		GameManager.Instance.DisplayLog(  " BattleUI.Show();");
		IsNeedDelayedHideUI = false;
		IsShowFinalBattleResult = false;
		
		GameManager.Instance.VicRewardItem = false;
		gameObject.SetActive(true);
		ToastUI.gameObject.SetActive(false);
		
		if (GameManager.Instance.IsSingleGameMode && GameManager.Instance.GetBossconversationState(true))  
		{
			StartCoroutine(GameManager.Instance.StartBossConversation(true));
		}
		HideBossPopUp();
	}
	#endregion
	#region Show and Hide multiple objects
	/// <summary>
	/// Stops every coroutine on this component, including the result, revenge and NPC list loops,
	/// destroys the NPC list items, and defers deactivation to the next Update.
	/// </summary>
	public void Hide()
	{
		StopAllCoroutines();
		ClearNPCListItem();

		IsNeedDelayedHideUI = true;

		
	}

	/// <summary>
	/// Shows all battle controls and the enemy turret HP bars, and resets the special missile
	/// counter so that UpdateSpecialMissileCount rewrites its label.
	/// </summary>
	public void ShowUserControlUI()
	{
		bool ShowSet = true;
		
		if(null != ItemRemainTimePanel)
		{
			ItemRemainTimePanel.SetActive(ShowSet);
		}
		if(null != Item1ButtonUI)
		{
			Item1ButtonUI.SetActive(ShowSet);
			Item1ButtonMessage = Item1ButtonUI.GetComponent<UIButtonMessage>();
			
			// When the enemy boss raid flag is set and this slot holds item 4000700, the slot
			// stays visible but taps are blocked and its disable overlay is shown. ResetUI and
			// ResetMissileAndItem also leave such a slot disabled.
			if(null != Item1ButtonMessage
			   && GameManager.Instance.EnemyBossAddMissileRaidType
			   && PlayerInfomation.Instance.EquipItem1 == 4000700)
			{
				Item1ButtonMessage.enabled = false;
				
				if(null != Item1DisableSpriteUI)
				{
					Item1DisableSpriteUI.gameObject.SetActive(ShowSet);
				}
			}
		}
		if(null != Item2ButtonUI)
		{
			Item2ButtonUI.SetActive(ShowSet);
			Item2ButtonMessage = Item2ButtonUI.GetComponent<UIButtonMessage>();
			
			if(null != Item2ButtonMessage
			   && GameManager.Instance.EnemyBossAddMissileRaidType
			   && PlayerInfomation.Instance.EquipItem2 == 4000700)
			{
				Item2ButtonMessage.enabled = false;
				
				if(null != Item2DisableSpriteUI)
				{
					Item2DisableSpriteUI.gameObject.SetActive(ShowSet);
				}
			}
		}
		
		if(null != SpecialMissileButtonUI)
		{
			SpecialMissileButtonUI.gameObject.SetActive(ShowSet);
		}
		if(null != DefaultMissileButtonUI)
		{
			DefaultMissileButtonUI.gameObject.SetActive(ShowSet);
		}
		
		if(null != goSpecialReadyMissileLockPanel) goSpecialReadyMissileLockPanel.gameObject.SetActive(ShowSet);
		if(null != goDefaultReadyMissileLockPanel) goDefaultReadyMissileLockPanel.gameObject.SetActive(ShowSet);
		
		if(null != SpecialMissileLockOnGaugeBarUI)
		{
			SpecialMissileLockOnGaugeBarUI.gameObject.SetActive(ShowSet);
		}
		if(null != DefaultMissileLockOnGaugeBarUI)
		{
			DefaultMissileLockOnGaugeBarUI.gameObject.SetActive(ShowSet);
		}
		
		if(null != CrosshairSet)
		{
			CrosshairSet.SetActive(ShowSet);
		}
		
		if(null != LockOnGaugeBarUI)
		{
			LockOnGaugeBarUI.gameObject.SetActive(ShowSet);
		}
		
		if(null != EnemyCenterHPBarUISet)
		{			
			EnemyCenterHPBarUISet.SetActive(ShowSet);
		}
		
		foreach(GameObject ATurretHPBarSet in EnemyTurretHPBarList)
		{
			ATurretHPBarSet.SetActive(ShowSet);
		}
		
		if(null != HeatGaugeSet)
		{
			HeatGaugeSet.SetActive(ShowSet);
		}
		if(null != BulletCountGaugeSet)
		{
			BulletCountGaugeSet.SetActive(ShowSet);
		}
		
		if(DodgeButtonUI)
		{
			DodgeButtonUI.gameObject.SetActive(ShowSet);
		}
		if(DodgePossibilityLabelUI)
		{
			DodgePossibilityLabelUI.gameObject.SetActive(ShowSet);
		}
		// The dodge overlay covers the button when the boss raid flag is set and is hidden
		// otherwise.
		if(DodgeDisableSpriteUI)
		{
			if(GameManager.Instance.EnemyBossAddMissileRaidType)
			{
				DodgeDisableSpriteUI.gameObject.SetActive(ShowSet);
			}
			else
			{
				DodgeDisableSpriteUI.gameObject.SetActive(!ShowSet);
			}
		}
		
		SpecialMissileDisplayCount = 0;
		
		// The guns are reactivated only if the game is not over.
		if(!GameManager.Instance.IsGameOver())
		{
			if(GameManager.Instance.PlayerTurretScript)
			{
				GameManager.Instance.PlayerTurretScript.ActivateGunFires();
			}
		}
		
		// The countdown label comes back only while a countdown is running, that is, after
		// SetMissileCountdown has set a value and before EnableMissileCountdown(false) resets it
		// to −1.
		if(iMissileCountdown > -1)
		{
			if( kMSPlayer.MissileCountdown) kMSPlayer.MissileCountdown.gameObject.SetActive( ShowSet );
		}

		// Remembered so that EnableMissileCountdown(true) does not reveal the countdown while the
		// controls are hidden.
		bShowUserControlUI = ShowSet;
		UpdatePilotImage();
	}
	
	#region MSshowFighterInfo
	/// <summary>
	/// Applies to mission stages only. It fills the player's slots up to the stage entry limit,
	/// showing the base fighter sprite when the skin id is 0 and the skin sprite otherwise; an id
	/// missing from its table leaves the slot untouched. The limit must not exceed the three slots
	/// or the lengths of the equip arrays. The NPC list is then built over several frames.
	/// </summary>
	void ShowFighterList()
	{
		if( GameManager.Instance.BattleType == GameManager.BattleTypeTAG.MissionStage )
		{
			int iEntryLimit = DataTable.Instance.m_dicMissionStageData[ GameManager.Instance.iStageIndex ].iEntryLimit;
			int[] arAircraft = PlayerInfomation.Instance.arEquipAircraft;
			int[] arSkin = PlayerInfomation.Instance.arEquipSkin;
			// 해당 스테이지에 사용 가능한 풉라이어 표시
			for( int i = 0; i < iEntryLimit; ++i )
			{
				// 원본이 사용된 경우
				if( arSkin[ i ] == 0 )
				{
					if( DataTable.Instance.m_mapItemFighter.ContainsKey( arAircraft[ i ] ) )
					{
						kMSPlayer.PlayerFighter[ i ].spriteName = DataTable.Instance.m_mapItemFighter[ arAircraft[ i ] ].Sresource;
						kMSPlayer.PlayerFighter[ i ].gameObject.SetActive( true );
					}
				}
				// 스킨이 사용된 경우
				else
				{
					if( DataTable.Instance.m_AllSkinData.ContainsKey( arSkin[ i ] ) )
					{
						kMSPlayer.PlayerFighter[ i ].spriteName = DataTable.Instance.m_AllSkinData[ arSkin[ i ] ].Sresource;
						kMSPlayer.PlayerFighter[ i ].gameObject.SetActive( true );
					}
				}
			}
			// Marks the first slot with its line overlay.
			kMSPlayer.PlayerFighterLine[ 0 ].gameObject.SetActive( true );

			kMSPlayer.Player.gameObject.SetActive( true );
			kMSPlayer.NPC.gameObject.SetActive( true );

			// NPC 리스트 1.0에 맞춰 쌓기
			StartCoroutine( AddNPCFighterListItem() );
		}
	}

	/// <summary>
	/// Adds one NPC list item per frame. widgetsAreStatic is turned off while items move and
	/// restored afterwards, and each item is added, laid out and refreshed before the coroutine
	/// yields. At least one NPC index is needed, because the first item's line is enabled at the
	/// end.
	/// </summary>
	IEnumerator AddNPCFighterListItem()
	{
		bool bWidgetsAreStatic = kMSPlayer.NPCPanel.widgetsAreStatic;
		kMSPlayer.NPCPanel.widgetsAreStatic = false;

		List<int> lstNPC = GameManager.Instance.lstNPCIndex;
		for( int i = 0; i < lstNPC.Count; ++i )
		{
			Vector3 kUnitScale = new Vector3( 0.8f, 0.8f, 0.8f );
			// The prefab is loaded inside the loop, and each item is scaled to 0.8 under the grid.
			UnityEngine.Object kResource = Resources.Load( "BattleFighterItem" );
			GameObject kItem = (GameObject)Instantiate( kResource, Vector3.zero, Quaternion.identity );
			
			kItem.transform.parent = kMSPlayer.NPCGrid.gameObject.transform;
			kItem.transform.localScale = kUnitScale;
			kItem.transform.localPosition = Vector3.zero;
									
			BattleFighterItem kScript = kItem.GetComponent<BattleFighterItem>();
			if( kScript )
			{	
				kScript.SetSprite( lstNPC[i] );
				lstCurNPCFighter.Add( kScript );
			}
			kMSPlayer.NPCGrid.Reposition();
			
			kMSPlayer.NPCPanel.Refresh();
			
			yield return null;
		}
		
		lstCurNPCFighter[0].EnableLine( true );
		kMSPlayer.NPCPanel.widgetsAreStatic = bWidgetsAreStatic;
	}

	/// <summary>
	/// Destroys the NPC list items and empties the list; Hide calls this.
	/// </summary>
	public void ClearNPCListItem()
	{
		int a_nCnt = lstCurNPCFighter.Count;
		for( int i = 0; i < a_nCnt; ++i )
		{
			UnityEngine.Object.DestroyObject( lstCurNPCFighter[i].gameObject );
		}
		lstCurNPCFighter.Clear();
	}
	
	/// <summary>
	/// Index must be 0..2, the size of the slot arrays.
	/// </summary>
	public void EnableFighterLineListItem( int iIndex, bool bEnable )
	{
		kMSPlayer.PlayerFighterLine[ iIndex ].gameObject.SetActive( bEnable );
	}

	public void EnableFighterCurtainListItem( int iIndex, bool bEnable )
	{
		kMSPlayer.PlayerCurtain[ iIndex ].gameObject.SetActive( bEnable );
	}
	
	/// <summary>
	/// Index follows the order of GameManager.lstNPCIndex at the time the list was built.
	/// </summary>
	public void EnableNPCLineListItem( int iIndex, bool bEnable )
	{
		lstCurNPCFighter[ iIndex ].EnableLine( bEnable );
	}

	/// <summary>
	/// Hides one NPC item by its list position and asks the grid to lay its children out again.
	/// </summary>
	public void HideNPCListItem( int iIndex )
	{
		lstCurNPCFighter[ iIndex ].SetGameObjectActivity( false );
		kMSPlayer.NPCGrid.Reposition();
	}

	/// <summary>
	/// Enabling takes effect only while the controls are shown. Disabling hides the label and marks
	/// that no countdown is running.
	/// </summary>
	public void EnableMissileCountdown( bool bEnable )
	{
		if( true == bEnable )
		{
			if( bShowUserControlUI == true )
			{
				kMSPlayer.MissileCountdown.gameObject.SetActive( bEnable );
			}
		}
		else
		{
			kMSPlayer.MissileCountdown.gameObject.SetActive( bEnable );
			iMissileCountdown = -1;
		}
	}

	/// <summary>
	/// Last countdown value, or −1 while no countdown is running; ShowUserControlUI checks it.
	/// </summary>
	int iMissileCountdown = -1;
	/// <summary>
	/// Writes the number without activating the label; activation is left to EnableMissileCountdown
	/// and ShowUserControlUI.
	/// </summary>
	public void SetMissileCountdown( int iCountdown )
	{
		kMSPlayer.MissileCountdown.text = iCountdown.ToString();
		iMissileCountdown = iCountdown;
	}
	#endregion

	#region HideUserControlUI
	/// <summary>
	/// Mirror of ShowUserControlUI. It also hides the dodge glow, both item overlays and the
	/// special missile count, stops the guns, and ends the turret's cooling and healing effects.
	/// </summary>
	public void HideUserControlUI()
	{
		bool ShowSet = false;
		
		if(null != ItemRemainTimePanel)
		{
			ItemRemainTimePanel.SetActive(ShowSet);
		}
		if(null != Item1ButtonUI)
		{
			Item1ButtonUI.SetActive(ShowSet);
		}
		if(null != Item2ButtonUI)
		{
			Item2ButtonUI.SetActive(ShowSet);
		}		
		if(Item1DisableSpriteUI)
		{
			Item1DisableSpriteUI.gameObject.SetActive(ShowSet);
		}
		if(Item2DisableSpriteUI)
		{
			Item2DisableSpriteUI.gameObject.SetActive(ShowSet);
		}
		if(null != SpecialMissileButtonUI)
		{
			SpecialMissileButtonUI.gameObject.SetActive(ShowSet);
		}
		if(null != DefaultMissileButtonUI)
		{
			DefaultMissileButtonUI.gameObject.SetActive(ShowSet);
		}
		
		if(null != goSpecialReadyMissileLockPanel) goSpecialReadyMissileLockPanel.gameObject.SetActive(ShowSet);
		if(null != goDefaultReadyMissileLockPanel) goDefaultReadyMissileLockPanel.gameObject.SetActive(ShowSet);
		
		if(null != SpecialMissileLockOnGaugeBarUI)
		{
			SpecialMissileLockOnGaugeBarUI.gameObject.SetActive(ShowSet);
		}
		if(null != DefaultMissileLockOnGaugeBarUI)
		{
			DefaultMissileLockOnGaugeBarUI.gameObject.SetActive(ShowSet);
		}
		
		if(null != CrosshairSet)
		{
			CrosshairSet.SetActive(ShowSet);
		}
		
		if(null != LockOnGaugeBarUI)
		{
			LockOnGaugeBarUI.gameObject.SetActive(ShowSet);
		}
		if(null != EnemyCenterHPBarUISet)
		{			
			EnemyCenterHPBarUISet.SetActive(ShowSet);
		}
		
		foreach(GameObject ATurretHPBarSet in EnemyTurretHPBarList)
		{
			ATurretHPBarSet.SetActive(ShowSet);
		}
		if(null != HeatGaugeSet)
		{
			HeatGaugeSet.SetActive(ShowSet);
		}
		if(null != BulletCountGaugeSet)
		{
			BulletCountGaugeSet.SetActive(ShowSet);
		}
		
		if(DodgeButtonUI)
		{
			DodgeButtonUI.gameObject.SetActive(ShowSet);
		}
		if(DodgePossibilityLabelUI)
		{
			DodgePossibilityLabelUI.gameObject.SetActive(ShowSet);
		}
		if(DodgeButtonActivationAlramUI)
		{
			DodgeButtonActivationAlramUI.gameObject.SetActive(ShowSet);
		}
		if(DodgeDisableSpriteUI)
		{
			DodgeDisableSpriteUI.gameObject.SetActive(ShowSet);
		}
		if(SpecialMissileCountLabelUI)
		{
			SpecialMissileCountLabelUI.gameObject.SetActive(ShowSet);
		}
		if(GameManager.Instance.PlayerTurretScript)
		{
			GameManager.Instance.PlayerTurretScript.DeactivateGurFires();
		}
		if(GameManager.Instance.PlayerTurretScript)
		{
			GameManager.Instance.PlayerTurretScript.EndCoolingEffect();
			GameManager.Instance.PlayerTurretScript.EndHealingEffect();
		}									
								
		if(kMSPlayer.MissileCountdown)
		{
			kMSPlayer.MissileCountdown.gameObject.SetActive( ShowSet );
		}
		bShowUserControlUI = ShowSet;
	}
	#endregion
	#endregion

	#region ResetUI
	/// <summary>
	/// Prepares the HUD for a new battle; isTutorial only hides the pause button. It shows the
	/// controls, refills the HP bars, reloads the dodge chance and heat settings from GameManager,
	/// rebuilds the item, missile and portrait widgets from PlayerInfomation and DataTable, hides
	/// messages and popups, and lowers the global message possible flag.
	/// </summary>
	public void ResetUI(bool isTutorial) 
	{
		GameManager.Instance.DisplayLog(" BattleUI.ResetUI();");		
		DefaultDodgeSuccessCount_ = 0;
		
		IsNeedDelayedHideBattleControlUI = false;
		IsShowBattleResult = false;
		if(BattleControlUI)
		{
			BattleControlUI.SetActive(true);
		}
		
		if(BattelResultUI)
		{
			BattelResultUI.SetActive(false);
		}
		
		if(StageResultUI)
		{
			StageResultUI.SetActive(false);
		}
		
		if(FinalBattleResultUI)
		{
			FinalBattleResultUI.SetActive(false);
		}
		if(PlayerHPBarUI)
		{
			PlayerHPBarUI.sliderValue = 1;
		}
		
		if(EnemyHPBarUI)
		{
			EnemyHPBarUI.sliderValue = 1;
		}
		
		if(PlayerHPSubBarUI)
		{
			PlayerHPSubBarUI.sliderValue = 1;
		}
		
		if(EnemyHPSubBarUI)
		{
			EnemyHPSubBarUI.sliderValue = 1;
		}
		// The sub-up bars start empty under full main bars, so UpdateHPGauges eases them up at the
		// start of the battle.
		if(PlayerHPSubUpBarUI)
		{
			PlayerHPSubUpBarUI.sliderValue = 0;
		}
		
		if(EnemyHPSubUpBarUI)
		{
			EnemyHPSubUpBarUI.sliderValue = 0;
		}
		
		// The controls come first, then the mission-stage lineup, which builds the NPC list as a
		// coroutine.
		ShowUserControlUI();
		
		ShowFighterList();
				
		// Makes Update find the projection camera again for this battle.
		CameraForProjectionFrom3DTo2D_ = null;
		
		BulletCount_ = 0;
		
		Invenitem UseInvenItem = new Invenitem();
		// The equipped pilot must be present in the inventory; its evade level selects the base
		// dodge chance.
		UseInvenItem = PlayerInfomation.Instance.Inven[PlayerInfomation.Instance.EquipPilot];
		
		// The dodge chance is a percentage compared against Random.Range(0, 100) in OnDodgeButton.
		// A skin level with DodgePct 50 adds 5 points.
		GameManager.Instance.DefaultDodgePossibility = DataTable.Instance.m_Evasion[UseInvenItem.EvadeLevel].DodgePct;
		if(GameManager.Instance.PlayerEquipSkinLevelData != null)
		{
			if(GameManager.Instance.PlayerEquipSkinLevelData.DodgePct > 0)
			{		
				GameManager.Instance.DefaultDodgePossibility += 0.1f * GameManager.Instance.PlayerEquipSkinLevelData.DodgePct;
			}
		}
		
		HeatGaugeBarUI.MaxHeatValue = GameManager.Instance.HeatGaugeBarUIMaxHeatValue;
		HeatGaugeBarUI.CoolSpeed = GameManager.Instance.HeatGaugeBarUICoolSpeed;
		
		// The cool-gauge material mode and the overheat latch are cleared before the heat gauge is
		// reset.
		MaterialApplier.GlobalCoolGaugeMode = false;
		ResetOverheatWarningUI();
		if(HeatGaugeBarUI)
		{
			HeatGaugeBarUI.ResetHeatGauge();
		}
		if(HeatGaugeBarCoolEffectUI)
		{
			HeatGaugeBarCoolEffectUI.gameObject.SetActive(false);
			HeatGaugeBarCoolEffectUI.alpha = 0;
		}
		if(CoolGaugeBarUI)
		{
			CoolGaugeBarUI.gameObject.SetActive(false);
		}
		if(MissileAlertUI)
		{
			MissileAlertUI.gameObject.SetActive(false);
		}
		if(EnemyMissileSpriteUI)
		{
			// The enemy missile alert uses the sprite of missile entry 5000000, the same index
			// that rules out the special missile sprite below.
			int SDMissileItemKeyIndex = 5000000;
			if(DataTable.Instance.m_mapItemMissile.ContainsKey(SDMissileItemKeyIndex))
			{
				EnemyMissileSpriteUI.spriteName = DataTable.Instance.m_mapItemMissile[SDMissileItemKeyIndex].Sresource;
			}
			EnemyMissileSpriteUI.gameObject.SetActive(false);
		}
		if(EnemyWaitingInfoLabelUI)
		{
			// The waiting label is shown in every battle type except mission stages.
			if( GameManager.Instance.BattleType != GameManager.BattleTypeTAG.MissionStage )
			{
				EnemyWaitingInfoLabelUI.gameObject.SetActive( true );
			}
			else
			{
				EnemyWaitingInfoLabelUI.gameObject.SetActive( false );
			}
		}
		
		if(CountdownLabelUI)
		{
			CountdownLabelUI.gameObject.SetActive(false);
		}
		if(BattleStartLabel)
		{
			BattleStartLabel.gameObject.SetActive(false);
		}
		if(SurvivalStartSpriteUI)
		{
			SurvivalStartSpriteUI.gameObject.SetActive(false);
		}
		if(LockOnGaugeBarUI)
		{
			LockOnGaugeBarUI.sliderValue = 0;
		}
		if(SpecialMissileLockOnGaugeBarUI)
		{
			SpecialMissileLockOnGaugeBarUI.sliderValue = 0;
		}
		if(DefaultMissileLockOnGaugeBarUI)
		{
			DefaultMissileLockOnGaugeBarUI.sliderValue = 0;
		}
		
		if(SpecialMissileFireSprite)
		{
			SpecialMissileFireSprite.gameObject.SetActive(false);
		}
		if(DefaultMissileFireSprite)
		{
			DefaultMissileFireSprite.gameObject.SetActive(false);
		}
		if(InjuryEffect)
		{
			InjuryEffect.EndEffect();
		}
		if(MissileDamageEffect)
		{
			MissileDamageEffect.EndEffect();
		}
		if(MissileDamageRatioLabelUI)
		{
			MissileDamageRatioLabelUI.gameObject.SetActive(false);
		}
		
		if(SpecialMissileCountLabelUI)
		{
			SpecialMissileCountLabelUI.gameObject.SetActive(false);
		}
		if(SpecialMissileSprite)
		{
			// The special missile icon and its xN count are shown only when the fourth equip slot
			// holds a missile table entry whose index is not 5000000.
			if(DataTable.Instance.m_mapItemMissile.ContainsKey(PlayerInfomation.Instance.EquipItem4)
			   && DataTable.Instance.m_mapItemMissile[PlayerInfomation.Instance.EquipItem4].Index != 5000000)
			{
				SpecialMissileSprite.gameObject.SetActive(true);
				SpecialMissileSprite.spriteName = DataTable.Instance.m_mapItemMissile[PlayerInfomation.Instance.EquipItem4].Sresource;
				if(SpecialMissileCountLabelUI && GameManager.Instance.PlayerMissileLauncherScript)
				{
					SpecialMissileCountLabelUI.gameObject.SetActive(true);
					SpecialMissileDisplayCount = GameManager.Instance.PlayerMissileLauncherScript.SpecialMissileCount;
					
					string str = "x";
					str += SpecialMissileDisplayCount.ToString();
					SpecialMissileCountLabelUI.text = str;
				}
			}
			else
			{
				SpecialMissileSprite.gameObject.SetActive(false);
			}
		}
		// Item slots with an id above 0 get their shop sprite and, outside the boss raid case
		// above, an enabled button. Empty slots get the empty sprite and a disabled button.
		if(PlayerInfomation.Instance.EquipItem1 > 0)
		{
			if(Item1ButtonMessage)
			{
				if(GameManager.Instance.EnemyBossAddMissileRaidType && PlayerInfomation.Instance.EquipItem1 == 4000700)
				{
				}else{
					Item1ButtonMessage.enabled = true;
				}
			}
			if(Item1Sprite)
			{
				Item1Sprite.gameObject.SetActive(true);
				
				if(DataTable.Instance.m_mapItemInnerShop.ContainsKey(PlayerInfomation.Instance.EquipItem1))
				{
					Item1Sprite.spriteName = DataTable.Instance.m_mapItemInnerShop[PlayerInfomation.Instance.EquipItem1].Sresource;
				}
			}
		}
		else
		{
			if(Item1ButtonMessage)
			{
				Item1ButtonMessage.enabled = false;
			}
			if(Item1Sprite)
			{
				Item1Sprite.spriteName  = EmptyItemSpriteName;
			}
		}
		if(Item2ButtonUI)
		{
			Item2ButtonUI.SetActive(true);
		}
		if(PlayerInfomation.Instance.EquipItem2 > 0)
		{
			if(Item2ButtonMessage)
			{
				if(GameManager.Instance.EnemyBossAddMissileRaidType && PlayerInfomation.Instance.EquipItem2 == 4000700)
				{
					
				}else{
					Item2ButtonMessage.enabled = true;
				}
			}
			if(Item2Sprite)
			{
				Item2Sprite.gameObject.SetActive(true);
				
				if(DataTable.Instance.m_mapItemInnerShop.ContainsKey(PlayerInfomation.Instance.EquipItem2))
				{
					Item2Sprite.spriteName = DataTable.Instance.m_mapItemInnerShop[PlayerInfomation.Instance.EquipItem2].Sresource;
				}
			}
		}
		else
		{
			if(Item2ButtonMessage)
			{
				Item2ButtonMessage.enabled = false;
			}
			if(Item2Sprite)
			{
				Item2Sprite.spriteName = EmptyItemSpriteName;
			}
		}
		// The dodge button starts disabled; ShowMissileAlram enables it.
		DisableDodgeButton();
		
		if(DodgePossibilityLabelUI)
		{
			// String 28929 is used as a format with one argument. F0 drops the decimals, so a
			// chance of 35 prints as 35.
			DodgePossibilityLabelUI.text = String.Format(StringDictionary.GetString(28929), GameManager.Instance.DefaultDodgePossibility.ToString("F0"));
		}
		if(DodgeSuccessMessageUI)
		{
			DodgeSuccessMessageUI.SetActive(false);
		}
		if(DodgeFailMessageUI)
		{
			DodgeFailMessageUI.SetActive(false);
		}
		if(EnemyDodgeMoveMessageUI)
		{
			EnemyDodgeMoveMessageUI.SetActive(false);
		}
		if(EnemyLockOnCharge1LevelMessageUI)
		{
			EnemyLockOnCharge1LevelMessageUI.SetActive(false);
		}
		if(EnemyLockOnCharge2LevelMessageUI)
		{
			EnemyLockOnCharge2LevelMessageUI.SetActive(false);
		}
		if(EnemyLockOnCharge3LevelMessageUI)
		{
			EnemyLockOnCharge3LevelMessageUI.SetActive(false);
		}
		if(PilotCardBuffActivationMessageUI)
		{
			PilotCardBuffActivationMessageUI.SetActive(false);
		}

		LogManager.ShowLog(string.Format("isTutorial :{0}", isTutorial));

		if(PauseButtonUI)
		{
			PauseButtonUI.gameObject.SetActive(!isTutorial);
		}
		
		if(VSSpriteUI)
		{
			VSSpriteUI.gameObject.SetActive(true);
		}
		
		if(PlayerNickLabel)
		{
			// Both nicknames are prefixed with the denomination text for the player's or enemy's
			// level.
			PlayerNickLabel.text = GameManager.Instance.GetDenominationString(PlayerInfomation.Instance.Level) + PlayerInfomation.Instance.Nickname;
		}
		
		if(EnemyNickLabel)
		{
			EnemyNickLabel.text = GameManager.Instance.GetDenominationString(GameManager.Instance.CurrentEnemyLevel) + GameManager.Instance.EnemyUserNickName;
		}

		PilotCardItemInfo PlayerPilotCard;
		// PlayerPilotCard is null when the equipped card cannot be converted; in that case the
		// portrait and stars are hidden.
		PilotCard.ConvertForPilotCard(PlayerInfomation.Instance.EquipPCard, out PlayerPilotCard);
	

		if(PlayerImageSpriteUI)
		{
			PlayerImageUI.gameObject.SetActive(false);
			if(PlayerPilotCard != null)
			{
				// Ranks above 5 use the rare star set and label, and all others the normal set:
				// rank 6 shows 6 on the rare stars, and rank 3 shows on the normal stars.
				bool rare = PlayerPilotCard.PcardRank > 5? true : false;
				PlayerImageSpriteUI.gameObject.SetActive(true);
				PlayerImageSpriteUI.spriteName = PlayerPilotCard.strFaceResourceName;
				if(!rare)
				{
					goPlayerRareStarObject.SetActive(rare);
					goPlayerNormalStarObject.SetActive(!rare);
					PlayerNormalEnchantLabel.text = PlayerPilotCard.PcardRank.ToString();
				}
				else
				{
					goPlayerRareStarObject.SetActive(rare);
					goPlayerNormalStarObject.SetActive(!rare);
					PlayerRareEnchantLabel.text = PlayerPilotCard.PcardRank.ToString();
				}
			}
			else
			{
				bool show = false;
				PlayerImageSpriteUI.gameObject.SetActive(show);
				goPlayerNormalStarObject.SetActive(show);
				goPlayerRareStarObject.SetActive(show);
			}
			// Background colour by rank, using 0 when no card is equipped.
			PlayerImageBgSpriteUI.color = PilotCard.GetBackgroundColor(PlayerPilotCard != null ? PlayerPilotCard.PcardRank : 0);
		}
		
		if(EnemyImageSpriteUI)
		{
			PlayerImageUI.gameObject.SetActive(false);
			if(!string.IsNullOrEmpty(GameManager.Instance.EnemyPilotCardSprite))
			{
				EnemyImageSpriteUI.spriteName = GameManager.Instance.EnemyPilotCardSprite;
				// An enemy rank of 0 or less hides both star sets.
				if(GameManager.Instance.EnemyRank > 0)
				{
					bool rare = GameManager.Instance.EnemyRank > 5? true : false;
					if(!rare)
					{
						goEnemyRareStarObject.SetActive(rare);
						goEnemyNormalStarObject.SetActive(!rare);
						EnemyNormalEnchantLabel.text = GameManager.Instance.EnemyRank.ToString();
					}
					else
					{
						goEnemyRareStarObject.SetActive(rare);
						goEnemyNormalStarObject.SetActive(!rare);
						EnemyRareEnchantLabel.text = GameManager.Instance.EnemyRank.ToString();
					}
				}
				else
				{
					goEnemyRareStarObject.SetActive(false);
					goEnemyNormalStarObject.SetActive(false);
				}
			}
			else
			{
				bool show = false;
				EnemyImageSpriteUI.gameObject.SetActive(show);
				goEnemyRareStarObject.SetActive(show);
				goEnemyNormalStarObject.SetActive(show);
			}
			EnemyImageBgSpriteUI.color = PilotCard.GetBackgroundColor(GameManager.Instance.EnemyRank);
		}
		if(PlayerImageUI)
		{
			PlayerImageUI.mainTexture = SocialManager.Instance.LocalUserInfo.UserProfileImage;
		}
		if(EnemyImageUI)
		{
			// Outside mission stages, the enemy is shown with a profile texture, loaded from its
			// URL when none is cached, and the pilot card sprites are hidden. In mission stages,
			// the pilot card sprite is shown with a rank colour.
			if( GameManager.Instance.BattleType != GameManager.BattleTypeTAG.MissionStage )
			{
				EnemyPilotCardSprite.gameObject.SetActive(false);
				EnemyPilotCardBgSprite.gameObject.SetActive(false);
				
				EnemyImageUI.gameObject.SetActive(false);
				if(GameManager.Instance.EnemyProfileImage != null)
				{
					EnemyImageUI.mainTexture = GameManager.Instance.EnemyProfileImage;
				}
				else
				{
					GameManager.Instance.LoadUITextureFromURL(GameManager.Instance.EnemyUserProfileImageURL, EnemyImageUI, false, false);
				}
			}else{
				EnemyPilotCardSprite.gameObject.SetActive(true);
				EnemyPilotCardBgSprite.gameObject.SetActive(true);
				
				EnemyImageUI.gameObject.SetActive(false);
				
				EnemyPilotCardBgSprite.color = PilotCard.GetBackgroundColor(GameManager.Instance.EnemyRank);
				EnemyPilotCardSprite.spriteName = GameManager.Instance.EnemyPilotCardSprite;
			}
		}
		
		if(BattlePopupUI)
		{
			BattlePopupUI.gameObject.SetActive(false);
		}
		
		if(RewardPopupUI){
			RewardPopupUI.Hide();	
		}
		
		if (EnemyCenterHPBarUISet){
			EnemyCenterHPBarUISet.SetActive(true);
		}
		
		if(MissileReadyLabelUI)
		{
			MissileReadyLabelUI.gameObject.SetActive(false);
		}
		
		if(EnemyVictoryMessage)
		{
			EnemyVictoryMessage.SetActive(false);
		}
		
		// Any non-zero enemy state lets the rematch flow start; WaitingRevengeProposal and
		// RevengeBattleTry treat 0 as the end of that flow.
		GameManager.Instance.CurrentEnemyUserState = 2;
		if (GameManager.Instance.BattleUI.RevengeButton) {
			GameManager.Instance.BattleUI.RevengeButton.gameObject.SetActive (true);
		}
		
		if(RevengeProposalBanner)
		{
			RevengeProposalBanner.gameObject.SetActive(false);
		}
		// The rematch flags start cleared for each battle.
		RevengeProposalApplication = false;
		RevengeTry =false;
		
		if(LevelUpPopupUI) LevelUpPopupUI.gameObject.SetActive(false);
		if(DefeatPopUpObject) DefeatPopUpObject.SetActive(false);  
		
		if(this.BossUI) this.BossUI.gameObject.SetActive(false);
		
		if(GameEndProcessingObject)
		{
			GameEndProcessingObject.SetActive(false);
		}
		
		if(GameEndProcessingLabel)
		{
			StringDictionary.SetLabel(GameEndProcessingLabel, 13203, false);
		}
		
		// Hides the appointed battle panel and lowers the global message flag until a result
		// screen raises it again.
		HideAppointBattleResult();
		
		GameManager.Instance.GlobalMsgMgr.SetPossibleFlag(false);
	}
	
	/// <summary>
	/// Rewrites the enemy nickname label from GameManager's current enemy level and name.
	/// </summary>
	public void ResetEnemyNickName()
	{
		if(EnemyNickLabel)
		{
			EnemyNickLabel.text = GameManager.Instance.GetDenominationString(GameManager.Instance.CurrentEnemyLevel) + GameManager.Instance.EnemyUserNickName;
		}
	}
	
	/// <summary>
	/// Copies GameManager's enemy pilot card sprite name onto the portrait.
	/// </summary>
	public void ResetEnemySprite()
	{
		if(EnemyImageSpriteUI)
		{
			EnemyImageSpriteUI.spriteName = GameManager.Instance.EnemyPilotCardSprite;
		}
	}
	
	/// <summary>
	/// Rebuilds the special missile and item slots in the same way as ResetUI, and also hides both
	/// remaining-time labels. Unlike ResetUI, it switches the disable overlays directly, so those
	/// overlays must be assigned whenever the button messages exist.
	/// </summary>
	public void ResetMissileAndItem()
	{		
		if(SpecialMissileCountLabelUI)
		{
			SpecialMissileCountLabelUI.gameObject.SetActive(false);
		}
		if(SpecialMissileSprite)
		{
			if(DataTable.Instance.m_mapItemMissile.ContainsKey(PlayerInfomation.Instance.EquipItem4)
			   && DataTable.Instance.m_mapItemMissile[PlayerInfomation.Instance.EquipItem4].Index != 5000000)
			{
				SpecialMissileSprite.gameObject.SetActive(true);
				SpecialMissileSprite.spriteName = DataTable.Instance.m_mapItemMissile[PlayerInfomation.Instance.EquipItem4].Sresource;
				if(SpecialMissileCountLabelUI && GameManager.Instance.PlayerMissileLauncherScript)
				{
					SpecialMissileCountLabelUI.gameObject.SetActive(true);
					SpecialMissileDisplayCount = GameManager.Instance.PlayerMissileLauncherScript.SpecialMissileCount;
					
					string str = "x";
					str += SpecialMissileDisplayCount.ToString();
					SpecialMissileCountLabelUI.text = str;
				}
			}
			else
			{
				SpecialMissileSprite.gameObject.SetActive(false);
			}
		}
		
		if(PlayerInfomation.Instance.EquipItem1 > 0)
		{
			if(Item1ButtonMessage)
			{
				if(GameManager.Instance.EnemyBossAddMissileRaidType && PlayerInfomation.Instance.EquipItem1 == 4000700)
				{
					Item1ButtonMessage.enabled = false;
					Item1DisableSpriteUI.gameObject.SetActive(true);
				}else{
					Item1ButtonMessage.enabled = true;
					Item1DisableSpriteUI.gameObject.SetActive(false);
				}
			}
			if(Item1Sprite)
			{
				Item1Sprite.gameObject.SetActive(true);
				
				if(DataTable.Instance.m_mapItemInnerShop.ContainsKey(PlayerInfomation.Instance.EquipItem1))
				{
					Item1Sprite.spriteName = DataTable.Instance.m_mapItemInnerShop[PlayerInfomation.Instance.EquipItem1].Sresource;
				}
			}
		}
		else
		{
			if(Item1ButtonMessage)
			{
				Item1ButtonMessage.enabled = false;
			}
			if(Item1Sprite)
			{
				Item1Sprite.spriteName  = EmptyItemSpriteName;
			}
		}
		
		if(Item2ButtonUI)
		{
			Item2ButtonUI.SetActive(true);
		}
		
		if(PlayerInfomation.Instance.EquipItem2 > 0)
		{
			if(Item2ButtonMessage)
			{
				if(GameManager.Instance.EnemyBossAddMissileRaidType && PlayerInfomation.Instance.EquipItem2 == 4000700)
				{
					Item2ButtonMessage.enabled = false;
					Item2DisableSpriteUI.gameObject.SetActive(true);
				}else{
					Item2ButtonMessage.enabled = true;
					Item2DisableSpriteUI.gameObject.SetActive(false);
				}
			}
			if(Item2Sprite)
			{
				Item2Sprite.gameObject.SetActive(true);
				
				if(DataTable.Instance.m_mapItemInnerShop.ContainsKey(PlayerInfomation.Instance.EquipItem2))
				{
					Item2Sprite.spriteName = DataTable.Instance.m_mapItemInnerShop[PlayerInfomation.Instance.EquipItem2].Sresource;
				}
			}
		}
		else
		{
			if(Item2ButtonMessage)
			{
				Item2ButtonMessage.enabled = false;
			}
			if(Item2Sprite)
			{
				Item2Sprite.spriteName = EmptyItemSpriteName;
			}
		}

		if(Item1RemainTimeLabel)
		{
		Item1RemainTimeLabel.gameObject.SetActive(false);
		}
		
		if(Item2RemainTimeLabel)
		{
			Item2RemainTimeLabel.gameObject.SetActive(false);
		}
	}
	#endregion
	
	
	#region Enemy HP Bar
	/// <summary>
	/// Enemy turret HP bars created by ResetEnemyTurretHPBarList; the show and hide methods toggle
	/// them along with the other controls.
	/// </summary>
	private List<GameObject> EnemyTurretHPBarList = new List<GameObject>();
	/// <summary>
	/// Destroys every turret HP bar and empties the list.
	/// </summary>
	public void ClearEnemyTurretHPBarList()
	{
		foreach(GameObject ATurretHPBarSet in EnemyTurretHPBarList)
		{
			Destroy(ATurretHPBarSet);
		}
		EnemyTurretHPBarList.Clear();
	}
	
	/// <summary>
	/// Rebuilds the turret HP bars for a boss fighter: one bar for each child collider that has a
	/// linked turret, parented beside the enemy centre HP bar at half scale. Each turret's HP is
	/// set to the computed maximum. Nothing is created for other enemies, when the prefab is
	/// missing, or when the centre bar is not assigned.
	/// </summary>
	public void ResetEnemyTurretHPBarList()
	{
		foreach(GameObject ATurretHPBarSet in EnemyTurretHPBarList)
		{
			Destroy(ATurretHPBarSet);
		}
		EnemyTurretHPBarList.Clear();
		
		if(GameManager.Instance.EnemyAircraftScript != null)
		{
			if(true == GameManager.Instance.EnemyAircraftScript.IsBossFighter)
			{
				int MaxHP = 100;
				int HPRecoverPerCycle = 5;
				
				// The defaults are 100 HP and 5 HP per cycle. In a mission stage, an NPC of type
				// UBNPC takes a share of the enemy's max HP that depends on the raid type: 42000
				// gives 5250 for BERSERK, 3000 for REINCAR and 7000 otherwise. Other NPCs use
				// SubHp. The casts truncate.
				if(GameManager.Instance.BattleType == GameManager.BattleTypeTAG.MissionStage)
				{
					NPCData npcData = DataTable.Instance.m_mapNpcData[GameManager.Instance.CurrentNpcID];
					
					if("UBNPC" == npcData.NPCType)
					{
						if("BERSERK" == npcData.RaidType)
						{
							MaxHP = (int)(GameManager.Instance.CurrentEnemyMaxHP / 8.0f);
						}
						else if("REINCAR" == npcData.RaidType)
						{
							MaxHP = (int)(GameManager.Instance.CurrentEnemyMaxHP / 14.0f);
						}
						else
						{
							MaxHP = (int)(GameManager.Instance.CurrentEnemyMaxHP / 6.0f);							
						}
					}
					else
					{
						MaxHP = npcData.SubHp;
					}

					// For ADDMISSILE, the repair rate is MaxHP / (0.001 × FMCycle), so MaxHP 7000
					// with FMCycle 5000 gives 1400.
					if("ADDMISSILE" == npcData.RaidType)
					{
						HPRecoverPerCycle = (int)(MaxHP / (0.001f * npcData.FMCycle));
					}
				}
				
				UnityEngine.Object TurretHPBarSetResource = Resources.Load("EnemyTurretHPBarSet");
				if(TurretHPBarSetResource != null)
				{
					if(EnemyCenterHPBarUISet != null)
					{
						AirCraftCollider[] AirCraftColliderArray = GameManager.Instance.EnemyAircraftScript.GetComponentsInChildren<AirCraftCollider>();
						foreach(AirCraftCollider AColliderItem in AirCraftColliderArray)
						{
							if(AColliderItem.LinkedTurret != null)
							{								
								GameObject NewTurretHPBarSet = (GameObject)Instantiate(TurretHPBarSetResource);
								
								NewTurretHPBarSet.transform.parent = EnemyCenterHPBarUISet.transform.parent;
								NewTurretHPBarSet.transform.localPosition = Vector3.zero;
								NewTurretHPBarSet.transform.localRotation = Quaternion.identity;
								NewTurretHPBarSet.transform.localScale = new Vector3(0.5f, 0.5f, 1);
								
								AColliderItem.SetTurretHPBarSet(NewTurretHPBarSet);
								
								EnemyTurretHPBarList.Add(NewTurretHPBarSet);
								
								// Turrets start at full HP.
								AColliderItem.LinkedTurret.TurretMaxHP = AColliderItem.LinkedTurret.TurretHP = MaxHP;
								AColliderItem.LinkedTurret.RepairHPPerCycle = HPRecoverPerCycle;
							}
						}
					}
				}
			}
		}
	}
	#endregion

	#region Heat Gauge
	/// <summary>
	/// Starts the 0.3 s cool-gauge drain, which Update advances through UpdateCoolGaugeMode.
	/// </summary>
	public void StartCoolGaugeMode()
	{
		IsCoolingTime = true;
		ElapsedCoolingTime = 0;
		
		MaterialApplier.GlobalCoolGaugeMode = true;
		if(CoolGaugeBarUI)
		{
			CoolGaugeBarUI.gameObject.SetActive(true);
		}
		
		if(HeatGaugeBarCoolEffectUI)
		{
			HeatGaugeBarCoolEffectUI.alpha = 0;
		}
	}
	
	/// <summary>
	/// Drains the heat gauge linearly from MaxHeatValue to zero over CoolingTimeLimit; the drain
	/// does not start from the heat held when the item was used. At 0.15 s of 0.3 the ratio is 0.5,
	/// the cool bar reads 0.5 and heat is half the maximum. When the time runs out the mode ends,
	/// the bar and effect are hidden, and heat is set to 0.
	/// </summary>
	public void UpdateCoolGaugeMode()
	{
		if(IsCoolingTime)
		{
			ElapsedCoolingTime += Time.deltaTime;
			if(ElapsedCoolingTime > CoolingTimeLimit)
			{
				ElapsedCoolingTime = CoolingTimeLimit;
				
				IsCoolingTime = false;
				ElapsedCoolingTime = 0;
				
				MaterialApplier.GlobalCoolGaugeMode = false;
				if(CoolGaugeBarUI)
				{
					CoolGaugeBarUI.gameObject.SetActive(false);
				}
				
				if(HeatGaugeBarCoolEffectUI)
				{
					HeatGaugeBarCoolEffectUI.alpha = 0;
				}
				
				HeatGaugeBarUI.SetHeatValue(0);
			}
			else
			{
				float CoolTimeRatio = ElapsedCoolingTime / CoolingTimeLimit;
				float CoolGaugeRatio = 1 - CoolTimeRatio;
				
				if (CoolGaugeBarUI) { CoolGaugeBarUI.sliderValue = CoolGaugeRatio; }
				HeatGaugeBarUI.SetHeatValue(CoolGaugeRatio * HeatGaugeBarUI.MaxHeatValue);
				
				// The flash rises over the first 30% of the time and fades out by 60%. At a ratio
				// of 0.15 alpha is 0.5, at 0.45 it is 1 − 0.15/0.3 = 0.5, and from 0.6 on it is 0.
				if(HeatGaugeBarCoolEffectUI)
				{
					if(CoolTimeRatio < CoolGaugeEffectHighligetTimeRatio)
					{
						HeatGaugeBarCoolEffectUI.alpha = CoolTimeRatio / CoolGaugeEffectHighligetTimeRatio;
					}
					else if(CoolTimeRatio < CoolGaugeEffectEndTimeRatio)
					{
						HeatGaugeBarCoolEffectUI.alpha = 1 - (CoolTimeRatio - CoolGaugeEffectHighligetTimeRatio) / (CoolGaugeEffectEndTimeRatio - CoolGaugeEffectHighligetTimeRatio);
					}
					else
					{
						HeatGaugeBarCoolEffectUI.alpha = 0;
					}
				}
			}
		}
	}
	#endregion	
	
	#region Item
	/// <summary>
	/// Shows a copy of the toast only when no simple or global message is running and the possible
	/// flag is set; UpdateBattleResult sets that flag only while a result screen is up. Otherwise
	/// the toast is dropped, and the reasons are logged when game messages are enabled.
	/// </summary>
	public void StartGlobalToastUI(ToastData input)
	{
		if(GameManager.Instance.EnableGameMessage) { GameManager.Instance.GameMessage += " StartGlobalToastUI() \n"; }

		ToastData stTempToastData = new ToastData(input);

		
		if(GameManager.Instance.GlobalMsgMgr != null)
		{
			if(!GameManager.Instance.GlobalMsgMgr.IsSimpleMessageRun 
               && !GameManager.Instance.GlobalMsgMgr.IsGlobalMessageRun
               && GameManager.Instance.GlobalMsgMgr.IsPossible)
			{
				ToastUI.Show(stTempToastData, false);	
			}						
			else
			{
				if(GameManager.Instance.EnableGameMessage) 
				{ 
					LogManager.ShowLogWarning(" GameManager.Instance.GlobalMsgMgr.IsSimpleMessageRun :: "+ GameManager.Instance.GlobalMsgMgr.IsSimpleMessageRun);
					LogManager.ShowLogWarning(" GameManager.Instance.GlobalMsgMgr.IsGlobalMessageRun :: "+ GameManager.Instance.GlobalMsgMgr.IsGlobalMessageRun);
					LogManager.ShowLogWarning(" GameManager.Instance.GlobalMsgMgr.IsPossible :: "+ GameManager.Instance.GlobalMsgMgr.IsPossible);
				}
			}	
		}	
		else			
		{
			LogManager.ShowLogWarning(" GlobalManager is null");
		}
	}
	
	/// <summary>
	/// Uses the item in slot 1 once. The button is disabled afterwards whatever the item was, and
	/// the slot sprite is emptied when UseItem returns true. ResetUI or ResetMissileAndItem enable
	/// the button again.
	/// </summary>
	public void UseItem1()
	{
		bool TempIsNeedSpriteClear = UseItem(PlayerInfomation.Instance.EquipItem1,1);
		GameManager.Instance.UsedItemList.Add(PlayerInfomation.Instance.EquipItem1.ToString());
		if(Item1ButtonMessage)
		{
			Item1ButtonMessage.enabled = false;
		}
		if(TempIsNeedSpriteClear && Item1Sprite)
		{
			Item1Sprite.spriteName = EmptyItemSpriteName;
		}
	}
	
	/// <summary>
	/// Works the same way as UseItem1, for slot 2.
	/// </summary>
	public void UseItem2()
	{
		bool TempIsNeedSpriteClear = UseItem(PlayerInfomation.Instance.EquipItem2,2);
		GameManager.Instance.UsedItemList.Add(PlayerInfomation.Instance.EquipItem2.ToString());
		if(Item2ButtonMessage)
		{
			Item2ButtonMessage.enabled = false;
		}
		if(TempIsNeedSpriteClear && Item2Sprite)
		{
			Item2Sprite.spriteName = EmptyItemSpriteName;
		}
	}
	
	/// <summary>
	/// Applies an item by key, after leaving a breadcrumb entry. It returns whether the slot's
	/// sprite should be emptied: true for the healing items, cooling and unknown keys, and false
	/// for the items handed to GameManager together with the slot index.
	/// </summary>
	private bool UseItem(int itemKeyIndex, int itemSlotIndex)
	{
		CrittercismInit.SetLeaveBreadcrumb("Using consumable Item :" + itemKeyIndex + " , ItemSlot :" + itemSlotIndex);
		switch(itemKeyIndex)				 
		{
		case 4000000: //Enums.Items.Repair:
		case 4000900:
			// Healing happens only when the key is in the inner shop table. It heals by that
			// entry's HPRecover truncated to int and ends the injury effect. The result is true
			// even when the key is missing.
			if(DataTable.Instance.m_mapItemInnerShop.ContainsKey(itemKeyIndex))
			{
				GameManager.Instance.SetHealingEffect("Weapon_Strength");
				GameManager.Instance.StartHealingEffect();
				GameManager.Instance.RepairPlayerHP((int)DataTable.Instance.m_mapItemInnerShop[itemKeyIndex].HPRecover);
				if(SoundManager.Instance){
					SoundManager.Instance.Play("Repair");
				}
				if(this.InjuryEffect)
				{
					this.InjuryEffect.EndEffect();
				}
			}
			return true;
		case 4200002: 
			if(DataTable.Instance.m_mapItemInnerShop.ContainsKey(itemKeyIndex))
			{
				GameManager.Instance.SetHealingEffect("FX_p_highestrheal_001");
				GameManager.Instance.StartHealingEffect();
				GameManager.Instance.RepairPlayerHP((int)DataTable.Instance.m_mapItemInnerShop[itemKeyIndex].HPRecover);
				if(SoundManager.Instance){
					SoundManager.Instance.Play("Repair");
				}
				if(this.InjuryEffect)
				{
					this.InjuryEffect.EndEffect();
				}
			}
			return true;

		// Cooling starts the turret effect and the cool-gauge drain.
		case 4000200: //Enums.Items.Cooling:
			LogManager.ShowLog(string.Format("StartCoolGaugeMode"));
			GameManager.Instance.StartCoolingEffect();
			StartCoolGaugeMode();
			
			if(SoundManager.Instance){
				SoundManager.Instance.Play("CoolingWater");
			}
			return true;
		case 4000300: //Enums.Items.Boosting:
			LogManager.ShowLog(string.Format("UseBoost"));
			GameManager.Instance.UseBoost(1.5f, 5.0f, itemSlotIndex);
			if(SoundManager.Instance){
				SoundManager.Instance.Play("Boost");
			}
			return false;
		case 4000600: //Enums.Items.Shielding:
			LogManager.ShowLog(string.Format("UseMissileShield"));
			GameManager.Instance.UseMissileShield(0.0f, 5.0f, itemSlotIndex);
			return false;
		case 4000700: //Enums.Items.Dodging:
			LogManager.ShowLog(string.Format("UseDodging"));
			GameManager.Instance.UseDodging(5.0f, itemSlotIndex);

			if(SoundManager.Instance)
			{
				SoundManager.Instance.Play("Dodge");
			}
			return false;
		}
		
		return true;
	}
	#endregion
	
	#region Status Info
	/// <summary>
	/// Shows or hides the turret buff. When shown, the first child sprite not named
	/// small_item_base1 gets the power variant if the buff came from contribution points, and the
	/// normal variant otherwise.
	/// </summary>
	public void ShowPlayerTurretEnchantBuffIcon(bool show)
	{
		if(PlayerTurretEnchantBuff)
		{
			PlayerTurretEnchantBuff.SetActive(show);
			
			if(show)
			{
				UISprite[] SpriteArray = PlayerTurretEnchantBuff.GetComponentsInChildren<UISprite>();
				foreach(UISprite ASprite in SpriteArray)
				{
					if(ASprite.spriteName != "small_item_base1")
					{
						if(GameManager.Instance.HasPlayerTurretEnchantItemByContributionPoint)
						{
							ASprite.spriteName = "shop_item_turretup_power";
						}
						else
						{ 
							ASprite.spriteName = "shop_item_turretup";
						}
						break;
					}
				}
			}
		}
	}
	
	public void ShowPlayerFighterEnchantBuffIcon(bool show)
	{
		if(PlayerFighterEnchantBuff)
		{
			PlayerFighterEnchantBuff.SetActive(show);
		}
	}
	
	/// <summary>
	/// The count label is written even when the icon is hidden, for example as x0 when the buff is
	/// cleared.
	/// </summary>
	public void ShowPlayerBulletBuffIcon(bool show, int bulletItemCount = 0)
	{
		if(PlayerBulletBuff)
		{
			PlayerBulletBuff.SetActive(show);
		}
		if(PlayerBulletItemCountLabelUI)
		{
			PlayerBulletItemCountLabelUI.text = "x" + bulletItemCount.ToString();
		}
	}
	
	/// <summary>
	/// Same as the player version, but the sprite search runs outside the null check, so
	/// EnemyTurretEnchantBuff must be assigned whenever show is true.
	/// </summary>
	public void ShowEnemyTurretEnchantBuffIcon(bool show)
	{
		if(EnemyTurretEnchantBuff)
		{
			EnemyTurretEnchantBuff.SetActive(show);
		}
		if(show)
		{
			UISprite[] SpriteArray = EnemyTurretEnchantBuff.GetComponentsInChildren<UISprite>();
			foreach(UISprite ASprite in SpriteArray)
			{
				if(ASprite.spriteName != "small_item_base1")
				{
					if(GameManager.Instance.HasEnemyTurretEnchantItemByContributionPoint)
					{
						ASprite.spriteName = "shop_item_turretup_power";
					}
					else
					{
						ASprite.spriteName = "shop_item_turretup";
					}
					break;
				}
			}
		}
	}
	
	public void ShowEnemyFighterEnchantBuffIcon(bool show)
	{
		if(EnemyFighterEnchantBuff)
		{
			EnemyFighterEnchantBuff.SetActive(show);
		}
	}
	
	public void ShowEnemyBulletBuffIcon(bool show)
	{
		if(EnemyBulletBuff)
		{
			EnemyBulletBuff.SetActive(show);
		}
	}
	#endregion
	
	#region Show/Hide MissileAlert
	public void OnNotifySpecialMissileEmpty()
	{
		if(SpecialMissileSprite)
		{
			SpecialMissileSprite.gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Only a new alarm, with the timer at or below zero, enables the dodge button (except when the
	/// boss raid flag is set) and shows the alert. Every call restarts the 0.5 s timer, so repeated
	/// calls keep one alarm alive without triggering it again.
	/// </summary>
	public void ShowMissileAlram()
	{
		if(MissileAlramTime <= 0)
		{
			if(!GameManager.Instance.EnemyBossAddMissileRaidType)
			{
				EnableDodgeButton();
			}
			if(MissileAlertUI)
			{
				MissileAlertUI.gameObject.SetActive(true);
				MissileAlertUI.spriteName = "SD";
			}			
		}
		
		MissileAlramTime = MissileAlramBaseTime;
	}
	#endregion
	
	#region Show/Hide DmgAlert
	/// <summary>
	/// Each call reloads the alarm timer without resetting its elapsed time, so a repeated hit
	/// extends the blink without restarting its phase.
	/// </summary>
	public void ShowPlayerDamageAlram()
	{
		PlayerDamageAlramTime = DamageAlramBaseTime;
	}
	
	public void ShowPlayerRepairAlram()
	{
		PlayerRepairAlramTime = RepairAlramBaseTime;
	}
	
	public void ShowEnemyDamageAlram()
	{
		EnemyDamageAlramTime = DamageAlramBaseTime;
	}
	
	public void ShowEnemyRepairAlram()
	{
		EnemyRepairAlramTime = RepairAlramBaseTime;
	}
	#endregion
	
	#region Battle Result UI
	
	/// <summary>
	/// In a tutorial, this clears the flag, hides the enemy message and the gain panel, and
	/// returns. Otherwise, true shows either the appointed battle panel, clearing the flag so later
	/// frames stop, or the gain panel with the win/lose title and n0-formatted gains, such as 12500
	/// shown as 12,500. False hides the gain panel.
	/// </summary>
	public void ShowGainDisplay( bool show ) 
	{	
		if(GameManager.Instance.IsTutorial)
		{
			IsNeedShowGainDisplay = false;
			ShowVictoryMessage(false);
			if(DisplyGainResultObject)
			{
				DisplyGainResultObject.SetActive(false);
			}	
			return;
		}
		
		if(show)
		{
			ShowVictoryMessage(false);	
			if(GameManager.Instance.AppointBattleFlag)
			{ // 지정 대전일 경우 새로운 화면 표시.
				DisplayAppointBattleResult();
				IsNeedShowGainDisplay = false;
			}
			else
			{
				
				if(DisplyGainResultObject) DisplyGainResultObject.SetActive(true);
				// 승리시 / 패배시 타이틀 표시
				if(ResultTitleUI){
					StringDictionary.SetLabel(ResultTitleUI, GameManager.Instance.IsPlayerWinOnBattle ? 13020 : 13021, false);
				}

				if(GoldLabelUI) GoldLabelUI.text = String.Format("{0:n0}", GameManager.Instance.GoldGain);
				if(XPLabelUI) XPLabelUI.text = String.Format("{0:n0}", GameManager.Instance.ExpGain);
				if(MissionResultGetGold) MissionResultGetGold.text = String.Format("{0:n0}", GameManager.Instance.MissionGoldGain);
				if(MissionResultGetXp) MissionResultGetXp.text = String.Format("{0:n0}", GameManager.Instance.MissionExpGain);
			}
		}
		else
		{
			if(DisplyGainResultObject) DisplyGainResultObject.SetActive(false);	
		}
	}
	
	/// <summary>
	/// Shows the enemy's victory message using the enemy nickname label's text and portrait
	/// texture, or a fixed fallback line when the message is empty. Outside tutorials
	/// ShowGainDisplay(false) only hides the gain panel, so the two methods do not call each other
	/// in a loop.
	/// </summary>
	public void ShowVictoryMessage(bool show)
	{
		if(show)
		{
			ShowGainDisplay(false);
			if(EnemyVictoryMessage)
			{
				if(EnemyVictoryMessageNickName)
				{
					EnemyVictoryMessageNickName.text = EnemyNickLabel.text;
				}
				if(EnemyVictoryMessageProfileImage)
				{
					EnemyVictoryMessageProfileImage.mainTexture = EnemyImageUI.mainTexture;
				}
				if(EnemyVictoryMessageLabel)
				{
					if (GameManager.Instance.EnemyVictoryMessage != string.Empty) {
						EnemyVictoryMessageLabel.text = GameManager.Instance.EnemyVictoryMessage;
					}
					else
					{
						EnemyVictoryMessageLabel.text = "You Need More Training!!";
					}
				}
				EnemyVictoryMessage.SetActive(true);
			}
		}
		else
		{
			if(EnemyVictoryMessage)
			{
				EnemyVictoryMessage.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Coroutine that opens the win/lose screen. It waits while the boss UI is active, then starts
	/// the result timer, asks Update to hide the battle controls on the next frame, and stops all
	/// guns. It then shows the win or lose texture and hides the gain panel until
	/// UpdateBattleResult brings it back after 3 s. Finally it starts the event banner and, when
	/// flagged, the promotion popup.
	/// </summary>
	public IEnumerator ShowBattleResult( bool showGainDisplay = true )
	{
		GameManager.Instance.ShowPlayerTurretCamera();

		if(GameManager.Instance.IsSingleGameMode && GameManager.Instance.GetBossconversationState(false)) 
		{
			StartCoroutine(GameManager.Instance.StartBossConversation(false));
		}
		if(BossUI.GameObjectActivity)
		{
			while(BossUI.GameObjectActivity)
			{
				yield return null;
			}
		}
		
		IsShowBattleResult = true;
		ShowResultTime = 0;
		IsNeedDelayedHideBattleControlUI = true;
		if(StageResultUI)
		{
			StageResultUI.SetActive(false);
		}
		if(BattelResultUI)
		{
			BattelResultUI.SetActive(true);
		}
		
		if(BossBattleConfirmBattle)
		{
			BossBattleConfirmBattle.gameObject.SetActive(false);
		}

		if(GameManager.Instance.PlayerTurretScript)
		{
			GameManager.Instance.PlayerTurretScript.LeftGunFire.IsFiring = false;
			GameManager.Instance.PlayerTurretScript.RightGunFire.IsFiring = false;
			foreach(GunFire AGunFire in GameManager.Instance.PlayerTurretScript.ExtraGunFireList)
			{
				AGunFire.IsFiring = false;
			}
		}
		
		// A tutorial frame overrides the win flag for the texture. The enemy message appears only
		// when there is no tutorial frame and the player lost. The delayed sounds still follow
		// GameManager's flag.
		bool TempIsPlayerWinOnBattle = GameManager.Instance.IsPlayerWinOnBattle;
		// 튜토리얼 버젼에서 승패
		if(InGameTutorialFrame != null)
		{
		   TempIsPlayerWinOnBattle = InGameTutorialFrame.IsPlayerWin;
		}


		if(TempIsPlayerWinOnBattle)
		{
			ShowBattleResultWintexture();
		}
		else
		{
			ShowBattleResultLoseTexture();
		}

		ShowGainDisplay(false);
		IsNeedShowGainDisplay = showGainDisplay;
		
		if(SoundManager.Instance){
			SoundManager.Instance.Play("GameOver");
			if(GameManager.Instance.IsPlayerWinOnBattle){
				SoundManager.Instance.PlayDelayed("YouWin", 1.0f);
			}else{
				SoundManager.Instance.PlayDelayed("YouLose", 1.0f);
			}
		}
		
		if(InGameTutorialFrame == null)
		{
			if(!TempIsPlayerWinOnBattle)
			{
				ShowVictoryMessage(true);
			}
			else
			{
				ShowVictoryMessage(false);
			}
		}
		// The banner is shown and cycled only when there are event results.
		if(GameManager.Instance.m_EventResult.Count > 0)
		{
			if(m_EventResultBanner.EventResultBannerObject)
			{
				m_EventResultBanner.EventResultBannerObject.SetActive(true);
				StartCoroutine(ShowEventResultBannerProcess());
			}
		}
		else
		{
			if(m_EventResultBanner.EventResultBannerObject)
			{
				m_EventResultBanner.EventResultBannerObject.SetActive(false);
			}
		}
		if(GameManager.Instance.CVCPromotionEventPopupSwitch)
		{
			BattlePopupUI.SetBigSizePopup("CVCPromotionPopup", GameManager.Instance.CVCPromotionEventString, true);
		}
	}
	
	/// <summary>
	/// Cycles through the event results, showing each for 1.5 s. Reward types G, M, X and S pick
	/// fixed sprites. Any other value is parsed as an item index and uses that item's sprite; an
	/// unparsable value uses the empty sprite, and a parsed index missing from the table keeps the
	/// previous sprite. Each entry restarts a scale tween from 1.3 to 1 over 0.3 s.
	/// </summary>
	private IEnumerator ShowEventResultBannerProcess()
	{
		int eventcnt = 0;
		while( eventcnt != GameManager.Instance.m_EventResult.Count )
		{
			// The item sprite and the amount label are turned off for each entry and are not
			// turned back on here.
			m_EventResultBanner.EventResultItemSprite.gameObject.SetActive(false);
			if(GameManager.Instance.m_EventResult[eventcnt].EventRewardType == "G")
			{
				m_EventResultBanner.EventResultItemSprite.spriteName = "shop_item_money";
			}
			else if(GameManager.Instance.m_EventResult[eventcnt].EventRewardType == "M")
			{
				m_EventResultBanner.EventResultItemSprite.spriteName = "shop_item_medal";
			}
			else if(GameManager.Instance.m_EventResult[eventcnt].EventRewardType == "X")
			{
				m_EventResultBanner.EventResultItemSprite.spriteName = "shop_item_xp";
			}
			else if(GameManager.Instance.m_EventResult[eventcnt].EventRewardType == "S")
			{
				m_EventResultBanner.EventResultItemSprite.spriteName = "shop_item_score";
			}
			else
			{
				int Itemindex=0;
				if(!int.TryParse(GameManager.Instance.m_EventResult[eventcnt].EventRewardType, out Itemindex))
				{
					m_EventResultBanner.EventResultItemSprite.spriteName = "shop_button_equip_empty";
				}
				else if(DataTable.Instance.m_mapItemBase.ContainsKey(Itemindex))
				{
					m_EventResultBanner.EventResultItemSprite.spriteName = DataTable.Instance.m_mapItemBase[Itemindex].Sresource;
				}
			}
		
			m_EventResultBanner.EventResultnAmount.gameObject.SetActive(false);
			m_EventResultBanner.EventResultnAmount.text = string.Format("{0:n0}",GameManager.Instance.m_EventResult[eventcnt].nEventRewardAmount);
			m_EventResultBanner.EventResultTitle.text = GameManager.Instance.m_EventResult[eventcnt].EventTitle;

			TweenScale tweenscale = m_EventResultBanner.EventResultBannerObject.GetComponent(typeof(TweenScale)) as TweenScale;
			if(tweenscale)
			{
				LogManager.ShowLogWarning("tweenscale");
				tweenscale.gameObject.SetActive(true);
				tweenscale.scale = new Vector3(1.3f,1.3f,1.3f);
				TweenScale.Begin(m_EventResultBanner.EventResultBannerObject, 0.3f, new Vector3(1.0f,1.0f,1.0f));
			}
			else
			{
				LogManager.ShowLogWarning("!tweenscale");
			}
			
			eventcnt++;
			
			yield return new WaitForSeconds(1.5f);
		}
	}
	


	/// 전투 결과 UI new
	public void ShowStageBattleResult()
	{
		// Opens the stage result screen in place of the win/lose screen and fills in the player's
		// level, name and profile image, using the default face texture when no profile URL is
		// known. It then starts the score count-up.
		GameManager.Instance.ShowPlayerTurretCamera();
		if(BattelResultUI)
		{
			BattelResultUI.SetActive(false);
		}
		
		if(StageResultUI)
		{
			StageResultUI.SetActive(true);
		}
		
		if(StageResultPlayerLevelLabel)
		{
			StageResultPlayerLevelLabel.text = "Lv." + PlayerInfomation.Instance.Level.ToString();
		}
		
		if(StageResultPlayerNameLabel)
		{
			StageResultPlayerNameLabel.text = PlayerInfomation.Instance.Nickname;
		}
		
		if(SocialManager.Instance.LocalUserInfo.ProfileImageURL != null)
		{
			if(StageResultUserProfileImage)
			{
				StageResultUserProfileImage.mainTexture = SocialManager.Instance.LocalUserInfo.UserProfileImage;
			}
		}
		else
		{
			if(StageResultUserProfileImage)
			{
				StageResultUserProfileImage.mainTexture = (Texture)UnityEngine.Resources.Load("common_faceslot_big");
			}
		}
		
		StartCoroutine(StageResultScoreCountingAnimation());
	}
	
	/// <summary>
	/// Slot-machine count-up: each label shows random numbers from 0 to 9999 until its settle time,
	/// then its final value. The settle times are 0.5 s for damages, 1.5 s for stage and level
	/// points, 2 s for the total and 2.5 s for the best score, and the point labels settle at 0.
	/// Timer grows before the checks, so the pass that ends the loop already writes every final
	/// value.
	/// </summary>
	private IEnumerator StageResultScoreCountingAnimation()
	{
		float Timer = 0;
		while(Timer < 2.5f)
		{
			Timer += Time.deltaTime;
			
			if(AccumulationMissileDamageLabel)
			{
				if(Timer < 0.5f)
				{
					AccumulationMissileDamageLabel.text = String.Format("{0:n0}", UnityEngine.Random.Range(0, 10000));
				}
				else
				{
					AccumulationMissileDamageLabel.text = String.Format("{0:n0}", GameManager.Instance.EnemyAircraftScript.MissileACCDamage);
				}
			}
			
			if(AccumulationTurretDamageLabel)
			{
				if(Timer < 0.5f)
				{
					AccumulationTurretDamageLabel.text = String.Format("{0:n0}", UnityEngine.Random.Range(0, 10000));
				}
				else
				{
					AccumulationTurretDamageLabel.text = String.Format("{0:n0}", GameManager.Instance.EnemyAircraftScript.TurretACCDamage);
				}
			}
			
			if(StageResultStagePointLabel)
			{
				if(Timer < 1.5f)
				{
					StageResultStagePointLabel.text = UnityEngine.Random.Range(0, 10000).ToString();
				}
				else
				{
					StageResultStagePointLabel.text = String.Format("{0:n0}", 0);
				}
			}
			
			if(StageResultLevelPointLabel)
			{
				if(Timer < 1.5f)
				{
					StageResultLevelPointLabel.text = UnityEngine.Random.Range(0, 10000).ToString();
				}
				else
				{
					StageResultLevelPointLabel.text = String.Format("{0:n0}", 0);
				}
			}
			
			if(StageResultTotalPointLabel)
			{
				if(Timer < 2.0f)
				{
					StageResultTotalPointLabel.text = UnityEngine.Random.Range(0, 10000).ToString();
				}
				else
				{
					StageResultTotalPointLabel.text = String.Format("{0:n0}", 0);
				}
			}
			
			if(StageResultBestScoreLabel)
			{
				if(Timer < 2.5f)
				{
					StageResultBestScoreLabel.text = UnityEngine.Random.Range(0, 10000).ToString();
				}
				else
				{
					StageResultBestScoreLabel.text = String.Format("{0:n0}", 0);
				}
			}
			
			yield return null;
		}
	}
	//// end 전투 결과 UI new

	#region BossPopUp

	public bool ShowBossPopUp()
	{
		// Returns true, shows the boss popup and hides the final board when the boss table has an
		// entry for the current streak count. The NPC, its fighter and their texture resources are
		// looked up by table keys that must exist.
		int ncvc  = GameManager.Instance.OriginCVCCount;
		
		if( DataTable.Instance.BossFighter.ContainsKey(ncvc) )
		{
			if(FinalBattleResultUI) FinalBattleResultUI.SetActive(false);	
			
			if(BossPopUpUI) BossPopUpUI.gameObject.SetActive(true);
			
			
			NPCData npcdata = new NPCData();
			int NpcIndex = DataTable.Instance.BossFighter[ncvc].NpcIndex;
			npcdata = DataTable.Instance.m_mapNpcData[NpcIndex];
			
			CItemFighter itemfighter = new CItemFighter();	
			itemfighter = DataTable.Instance.m_mapItemFighter[npcdata.FighterSkinIndex];
			if(BossTextureImage)
			{
				string BossResource = itemfighter.Tresource;
				LogManager.ShowLog("(BossTextureImage :" + BossResource);
				UnityEngine.Object texture = Resources.Load(BossResource);
				BossTextureImage.mainTexture = (Texture)texture;
			}
			
			if (BossChracterImageTexture)
			{
				string BossChracterresource = itemfighter.Cresource;
				
				GameManager.Instance.DisplayLog("(BossChracterImage :" + BossChracterresource);
				UnityEngine.Object texture = Resources.Load(BossChracterresource);
				if(BossChracterImageTexture)
				{
					BossChracterImageTexture.mainTexture = (Texture)texture;
				}
			}
		
			if(BossNameLabel)
			{
				StringDictionary.SetLabel(BossNameLabel, itemfighter.NameID,false);
			}
			
			if(BossDecriptionLabel)
			{
				StringDictionary.SetLabel(BossDecriptionLabel, itemfighter.Description,false);
			}
			
			if(BossPopupGoldLabel)
			{
				StringDictionary.SetLabel(BossPopupGoldLabel, PlayerInfomation.Instance.Money, true);
			}
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// BossPopUpUI must be assigned.
	/// </summary>
	public void HideBossPopUp()
	{
		BossPopUpUI.gameObject.SetActive(false);	
	}
	#endregion
	
	#region 연승 현황판 UI
	/// <summary>
	/// Hides the popup, the win/lose screen and its textures, then runs StartFinalResultProcess.
	/// </summary>
	public void ShowFinalBattleResult()
	{	
		GameManager.Instance.ShowPlayerTurretCamera();
		
		BattlePopupUI.gameObject.SetActive(false);
		if(BattelResultUI) BattelResultUI.SetActive(false);
		
		TurnoffBattleResultTexture();
		
		StartCoroutine(StartFinalResultProcess());
	}

	/// <summary>
	/// Runs the post-battle sequence one popup at a time, polling every 0.5 s while each popup is
	/// active. The popups are the streak reward, the boss or mission reward, the level-up and its
	/// guide, the rating prompt, the defeat help popup and the league rank change. Tutorial players
	/// in the listed steps leave early. The sequence ends by filling the final board, choosing the
	/// score and streak layouts, the rematch button and the count-up, and starting the pilot card
	/// animation when one is pending.
	/// </summary>
	private IEnumerator StartFinalResultProcess()
	{
		GameManager.Instance.DisplayLog("StartFinalResultProcess()");
		if(GameManager.Instance.VicRewardItem)
		{
			RewardPopupUI.Show(GameManager.Instance.m_CVCRewardClass.CVCRewardType, GameManager.Instance.m_CVCRewardClass.nCVCRewardAmount, StringDictionary.GetString(1045), false);
			GameManager.Instance.DisplayLog("StartFinalResultProcess() -> GameManager.Instance.VicRewardItem");
		}
		while(RewardPopupUI.GameObjectActive)
		{
			yield return new WaitForSeconds(0.5f);
		}

		// Random battles may show a boss reward when the streak row names a reward item.
		if(GameManager.Instance.BattleType == GameManager.BattleTypeTAG.Random)
		{
			int ncvc = GameManager.Instance.OriginCVCCount;
			if(DataTable.Instance.m_mapRewardVictory.ContainsKey(ncvc))
			{
				REWARD_VICTORY victory = DataTable.Instance.m_mapRewardVictory[ncvc];
				if(victory.BossRewardItem != 0)
				{
					string strBossRewardItem = StringDictionary.GetString(DataTable.Instance.m_mapItemBase[victory.BossRewardItem].NameID);
					BattlePopupUI.SetSmallSizePopup("BossReward", String.Format(StringDictionary.GetString(victory.BossRewardPopupString), GameManager.Instance.EnemyUserNickName, strBossRewardItem), false);
				}
			}
			while(BattlePopupUI.GameObjectActivity)
			{
				yield return new WaitForSeconds(0.5f);
			}
		}
		else if(GameManager.Instance.BattleType == GameManager.BattleTypeTAG.MissionStage)
		{
			if(0 < GameManager.Instance.m_CVCRewardClass.nCVCRewardIsMessage)
			{
				// Reward types G, M and L map to name strings. Any other value must parse as an
				// item index, since int.Parse throws otherwise.
				string strItemName = null;
				switch(GameManager.Instance.m_CVCRewardClass.CVCRewardType)
				{
				case "G":
					strItemName = StringDictionary.GetString("골드");
					break;
				case "M":
					strItemName = StringDictionary.GetString("훈장");
					break;
				case "L":
					strItemName = StringDictionary.GetString("연료");
					break;
				default:
					int Itemindex = int.Parse(GameManager.Instance.m_CVCRewardClass.CVCRewardType);
					strItemName = StringDictionary.GetString(DataTable.Instance.m_mapItemBase[Itemindex].NameID);
					break;
				}
				BattlePopupUI.SetSmallSizePopup("BossReward", String.Format(StringDictionary.GetString(GameManager.Instance.m_CVCRewardClass.nCVCRewardPopupIndex), GameManager.Instance.EnemyUserNickName, strItemName), false);
			}
			while(BattlePopupUI.GameObjectActivity)
			{
				yield return new WaitForSeconds(0.5f);
			}
		}

		bool ShownLevelUpPopup = false;
		if(LevelUpPopupUI)
		{
			LevelUpPopupUI.Hide();
		}
		// TempPlayerInfomation.Level holds the level from before the battle. A value of 0 means
		// none was stored, so it is filled in without showing a popup.
		if(GameManager.Instance.TempPlayerInfomation.Level != 0 && GameManager.Instance.TempPlayerInfomation.Level != PlayerInfomation.Instance.Level)
		{
			CrittercismInit.SetLeaveBreadcrumb("Levelup");
			if(LevelUpPopupUI)
			{
				// The brag text names the new level with string 13046 + level, so level 5 uses
				// string 13051.
				strBragMsg = String.Format(StringDictionary.GetString("BragLevelmsg"), StringDictionary.GetString(13046 + PlayerInfomation.Instance.Level));
				LevelUpPopupUI.Show();
				// Only a level-up whose mailbox reward is 1 leads to the reward guide and rating
				// popups below.
				if(GameManager.Instance.TempPlayerInfomation.LevelupMailBoxReward == 1)
				{
					ShownLevelUpPopup = true;
				}
				else
				{
					ShownLevelUpPopup = false;
				}
			}
			GameManager.Instance.TempPlayerInfomation.Level = PlayerInfomation.Instance.Level;

			// Requests the level-based global message when one is defined for the new level.
			if(AssetBundleManager.CheckTypeGlobalValue(EGlobalMessageType.LEVEL, PlayerInfomation.Instance.Level))
			{
				GlobalMessageData globalMessage = DataTable.Instance.m_GlobalMessageData[0][PlayerInfomation.Instance.Level];
				NetworkManager.Instance.RequestTypeGlobalMessage_New((int)globalMessage.eType, PlayerInfomation.Instance.Level, (int)globalMessage.eOutputType);
			}
		}
		else if(GameManager.Instance.TempPlayerInfomation.Level == 0)
		{
			GameManager.Instance.TempPlayerInfomation.Level = PlayerInfomation.Instance.Level;
		}

		if(ShownLevelUpPopup && DataTable.Instance.m_mapRewardLevel.ContainsKey(PlayerInfomation.Instance.Level))
		{
			REWARD_LEVEL level = DataTable.Instance.m_mapRewardLevel[PlayerInfomation.Instance.Level];
			if(level.NewRewardTextIndex != 0 && StringDictionary.IsContain(level.NewRewardTextIndex))
			{
				BattlePopupUI.SetSmallSizePopup("LevelupGuide", StringDictionary.GetString(level.NewRewardTextIndex), false);
			}
		}
		while(BattlePopupUI.GameObjectActivity)
		{
			yield return new WaitForSeconds(0.5f);
		}
		while(LevelUpPopupUI.GameObjectActive)
		{
			yield return new WaitForSeconds(0.5f);
		}

		// The rating prompt levels are stored as strings; entries that fail to parse count as 0.
		if(ShownLevelUpPopup && DataTable.Instance.m_Surviceflag.ApprateLvs != null)
		{
			foreach(string element in DataTable.Instance.m_Surviceflag.ApprateLvs)
			{
				int nreqlev = 0;
				int.TryParse(element, out nreqlev);
				if(nreqlev == PlayerInfomation.Instance.Level)
				{
					BattlePopupUI.SetBigSizePopup("apprate", StringDictionary.GetString("apprate"), true);
					LogManager.ShowLog("apprate Level Collect");
					break;
				}
			}
		}
		while(BattlePopupUI.GameObjectActivity)
		{
			yield return new WaitForSeconds(0.5f);
		}

		LogManager.ShowLog("----------------------------------tutorial====================================");
		// Players in tutorial category 200 up to step 11, or in category 201 up to step 16, are
		// sent back to the tutorial, and the rest of the sequence is skipped.
		if(PlayerInfomation.Instance.nTutorialCategory == 200 && PlayerInfomation.Instance.nTutorialSequence <= 11)
		{
			GameManager.Instance.RetreatAndStartTutorialUI(false);
			yield break;
		}
		if(PlayerInfomation.Instance.nTutorialCategory == 201 && PlayerInfomation.Instance.nTutorialSequence <= 16)
		{
			GameManager.Instance.RetreatAndStartTutorialUI(false);
			yield break;
		}

		if(FinalResultNewBestScoreTexture)
		{
			FinalResultNewBestScoreTexture.gameObject.SetActive(false);
		}

		// After a loss, the help popup keeps the sequence waiting until
		// PushHowtoStrongCancelButton clears ShowHowtoStrongPopup.
		if(!GameManager.Instance.IsPlayerWinOnBattle)
		{
			ShowHowtoStrongPopup = true;
			if(DefeatPopUpObject)
			{
				DefeatPopUpObject.gameObject.SetActive(true);
				if(f_DefeatPopUpTitle) f_DefeatPopUpTitle.text = StringDictionary.GetString("기체강화");
				if(f_DefeatPopUpLabel) f_DefeatPopUpLabel.text = StringDictionary.GetString("기동력/내구도강화");
				if(i_DefeatPopUpTitle) i_DefeatPopUpTitle.text = StringDictionary.GetString("아이템구입");
				if(i_DefeatPopUpLabel) i_DefeatPopUpLabel.text = StringDictionary.GetString("기동력/내구도강화");
				if(w_DefeatPopUpTitle) w_DefeatPopUpTitle.text = StringDictionary.GetString("무기강화");
				if(w_DefeatPopUpLabel) w_DefeatPopUpLabel.text = StringDictionary.GetString("공격력/예열속도강화");
			}
		}
		else
		{
			ShowHowtoStrongPopup = false;
		}
		while(ShowHowtoStrongPopup)
		{
			yield return new WaitForSeconds(0.5f);
		}

		if(GameManager.Instance.BattleType == GameManager.BattleTypeTAG.Topgun
		   || GameManager.Instance.BattleType == GameManager.BattleTypeTAG.RegularLeague)
		{
			// Topgun battles compare the previous and current league ranks, and regular leagues
			// compare their own ranks; a changed, non-zero current rank opens the popup. A lower
			// number counts as a raise, as does a previous rank of 0: 120 to 95 is a raise, and 95
			// to 120 is a drop.
			int PrevLeagueRank = GameManager.Instance.TempPlayerInfomation.PreLeagueRank;
			int CurrLeagueRank = PlayerInfomation.Instance.PreLeagueMyRank;
			if(GameManager.Instance.BattleType == GameManager.BattleTypeTAG.RegularLeague)
			{
				PrevLeagueRank = GameManager.Instance.TempPlayerInfomation.RegularLeagueRank;
				CurrLeagueRank = PlayerInfomation.Instance.RegularLeagueMyRank;
			}

			if(CurrLeagueRank != 0 && PrevLeagueRank != CurrLeagueRank && RankChgPopup.GetGameObject())
			{
				RankChgPopup.Show();
				string title = StringDictionary.GetString("리그랭킹순위변경");
				string nick = PlayerInfomation.Instance.Nickname;
				Texture texture = SocialManager.Instance.LocalUserInfo.UserProfileImage;
				int rank = CurrLeagueRank;
				int score = PlayerInfomation.Instance.PreLeagueAccumulateScore;

				if(GameManager.Instance.BattleType == GameManager.BattleTypeTAG.RegularLeague)
				{
					string leagueName = GameManager.Instance.GetRegularLeagueName(PlayerInfomation.Instance.RegularLeagueName);
					if(leagueName.Length == 0)
					{
						leagueName = StringDictionary.GetString("리그");
					}
					title = leagueName + " " + StringDictionary.GetString("랭킹순위변경");
					score = PlayerInfomation.Instance.RegularLeagueMyRating;
				}

				bool Israise = true;
				if(PrevLeagueRank > 0)
				{
					Israise = CurrLeagueRank - PrevLeagueRank > 0 ? false : true;
				}
				else
				{
					Israise = true;
				}
				RankChgPopup.SetUserinfo(title, nick, texture, score, rank, Israise);

				// Picks one of strings 20001..20100 for the comment line, falling back to 20001
				// when the picked id is missing.
				System.Random rand = new System.Random();
				int stringindex = 20000 + rand.Next(1, 101);
				string ment;
				if(StringDictionary.IsContain(stringindex))
				{
					ment = StringDictionary.GetString(stringindex);
				}
				else
				{
					ment = StringDictionary.GetString(20001);
				}
				RankChgPopup.SetMent(nick + StringDictionary.GetString(":") + ment);
			}
			while(RankChgPopup.IsActivity())
			{
				yield return new WaitForSeconds(0.5f);
			}
		}

		if(FinalBattleResultUI)
		{
			if(BragButton)
			{
				BragButton.gameObject.SetActive(false);
			}
			FinalBattleResultUI.SetActive(true);

			string title = string.Empty;
			switch(GameManager.Instance.BattleType)
			{
			case GameManager.BattleTypeTAG.Topgun:
				title = StringDictionary.GetString("탑건리그전적");
				break;
			case GameManager.BattleTypeTAG.RegularLeague:
				string leagueName = GameManager.Instance.GetRegularLeagueName(PlayerInfomation.Instance.RegularLeagueName);
				// When the localized template holds a brace placeholder, the league name is
				// formatted into it; otherwise the name is prepended to it.
				if(StringDictionary.GetString("전적").Contains("{"))
				{
					title = String.Format(StringDictionary.GetString("전적"), leagueName);
				}
				else
				{
					title = leagueName + " " + StringDictionary.GetString("전적");
				}
				break;
			}
			// Battle types without a case get an empty title.
			FinalResultLeagueTitle.text = title;
		}

		int LastCVCcnt = PlayerInfomation.Instance.PVP_LastConsecutiveVictory;
		int CurrCVCcnt = GameManager.Instance.OriginCVCCount;

		if(GameManager.Instance.BattleType == GameManager.BattleTypeTAG.Topgun
		   || GameManager.Instance.BattleType == GameManager.BattleTypeTAG.RegularLeague)
		{
			SetFinalResultScoreObject(FinalResultType.League);
			SetVicLabelSet(VicType.League);
		}
		else if(GameManager.Instance.BattleType == GameManager.BattleTypeTAG.MissionStage)
		{
			SetFinalResultScoreObject(FinalResultType.MissionStage);
			SetVicLabelSet(VicType.MissionStage);

			ShopButton.gameObject.SetActive(false);
			MissionStageButton.gameObject.SetActive(true);

			MissionStageData kData = DataTable.Instance.m_dicMissionStageData[GameManager.Instance.iStageIndex];
			// Once the play count reaches the stage limit, except for stage type 4, the OK button
			// appears only if some stage lists this one as its iEntryCondition2 and shares its map
			// group. Otherwise the stage and rematch buttons move to their alternate anchors and
			// OK is hidden.
			if(GameManager.Instance.iPlayCount >= kData.iCntLimit && kData.iStageType != 4)
			{
				bool bEnable = true;
				MissionStageData kFindData = null;
				Dictionary< int, MissionStageData > dicStageData = DataTable.Instance.m_dicMissionStageData;
				foreach( KeyValuePair< int, MissionStageData > data in dicStageData )
				{
					if( GameManager.Instance.iStageIndex == data.Value.iEntryCondition2 )
					{
						kFindData = data.Value;
						break;
					}
				}
				if(kFindData == null || kData.iMapGroup != kFindData.iMapGroup)
				{
					bEnable = false;
				}
				FinalOKButton.gameObject.SetActive(bEnable);

				// The brag button needs a non-empty social account id and is shown only while the
				// social login is active; in this stage branch it also requires the OK button to
				// be shown.
				if(BragButton && SocialManager.Instance.LocalUserInfo.UserFacebookID != null && SocialManager.Instance.LocalUserInfo.UserFacebookID != string.Empty)
				{
					if(bEnable)
					{
						BragButton.gameObject.SetActive(SocialManager.Instance.FacebookLogin);
					}
					BragButtonLabel.text = StringDictionary.GetString("자랑하기");
					strBragMsg = String.Format(StringDictionary.GetString("Bragstagemsg"), StringDictionary.GetString(kData.strStageNameID));
				}
				else
				{
					BragButton.gameObject.SetActive(false);
				}
			}
			else
			{
				if(MS_StageBtnPosion)
				{
					MissionStageButton.gameObject.transform.localPosition = MS_StageBtnPosion.transform.localPosition;
				}
				if(MS_RematchBtnPosion)
				{
					RevengeButton.gameObject.transform.localPosition = MS_RematchBtnPosion.transform.localPosition;
				}
				FinalOKButton.gameObject.SetActive(false);
			}
		}
		else
		{
			SetFinalResultScoreObject(FinalResultType.CVC);
			// Streak layout: a win shows the next streak, and a loss shows the revival notice when
			// the last streak can be revived and the reset notice otherwise.
			if(GameManager.Instance.IsPlayerWinOnBattle)
			{
				SetVicLabelSet(VicType.nVic);
			}
			else if(IsPossibleVicRebirth(LastCVCcnt))
			{
				SetVicLabelSet(VicType.NotifyRevivalAble);
			}
			else
			{
				SetVicLabelSet(VicType.InitVic);
			}

			// Every tenth streak, such as 10 or 20, offers a brag message.
			if(CurrCVCcnt != 0 && CurrCVCcnt % 10 == 0)
			{
				if(BragButton && SocialManager.Instance.LocalUserInfo.UserFacebookID != null && SocialManager.Instance.LocalUserInfo.UserFacebookID != string.Empty)
				{
					BragButton.gameObject.SetActive(SocialManager.Instance.FacebookLogin);
					BragButtonLabel.text = StringDictionary.GetString("자랑하기");
					strBragMsg = String.Format(StringDictionary.GetString("BragCvcmsg"), CurrCVCcnt);
				}
				else
				{
					BragButton.gameObject.SetActive(false);
				}
			}
		}

		FinalResultScoreList[(int)CurrFinalResult].SetTitle(GameManager.Instance.IsPlayerWinOnBattle, GameManager.Instance.BattleRank, CurrCVCcnt);

		if(FinalResultUserGold)
		{
			FinalResultUserGold.text = String.Format("{0:n0}", PlayerInfomation.Instance.Money);
		}

		// No rematch is offered for boss NPC battles, leagues or stage type 4 mission stages.
		if(GameManager.Instance.IsBossNPCBattle)
		{
			if(GameManager.Instance.BattleUI.RevengeButton) GameManager.Instance.BattleUI.RevengeButton.gameObject.SetActive(false);
		}
		else if(GameManager.Instance.BattleType == GameManager.BattleTypeTAG.Topgun
		        || GameManager.Instance.BattleType == GameManager.BattleTypeTAG.RegularLeague)
		{
			if(GameManager.Instance.BattleUI.RevengeButton) GameManager.Instance.BattleUI.RevengeButton.gameObject.SetActive(false);
		}
		else if(GameManager.Instance.BattleType == GameManager.BattleTypeTAG.MissionStage
		        && DataTable.Instance.m_dicMissionStageData[GameManager.Instance.iStageIndex].iStageType == 4)
		{
			if(GameManager.Instance.BattleUI.RevengeButton) GameManager.Instance.BattleUI.RevengeButton.gameObject.SetActive(false);
		}
		else
		{
			if(GameManager.Instance.BattleUI.RevengeButton) GameManager.Instance.BattleUI.RevengeButton.gameObject.SetActive(true);
		}

		// Both coroutines run on this component; CheckRevengeMessage keeps polling while the
		// battle scene plays.
		StartCoroutine(ScoreCountingAnimation());
		StartCoroutine(CheckRevengeMessage());

		// A pending pilot card level-up hides the final board behind its animation popup; the
		// animation order is computed between the lock and unlock calls.
		if(GameManager.Instance.recvPCardAniInfo != null)
		{
			GameManager.Instance.DisplayLog("Pilotcard Level Up Info : " + GameManager.Instance.recvPCardAniInfo.ToString() + " / " + GameManager.Instance.recvPCardAniInfo.LvUpEnd.ToString());
			FinalBattleResultUI.gameObject.SetActive(false);
			PilotCardAniUI.Show(GameManager.Instance.recvPCardAniInfo, true);
			PilotCardAnimationPopUpUI.LockForCollection();
			PilotCardAnimationPopUpUI.CaculateAnimationOrder(GameManager.Instance.recvPCardAniInfo);
			PilotCardAnimationPopUpUI.UnLockForCollection();
		}
	}
	
	#region Result Table

	/// <summary>
	/// Asks the server to revive the last streak after checking the player's gold against that
	/// streak's price. The reward table must contain a row for the last streak.
	/// </summary>
	public void RebirthVicCount()
	{
		GameManager.Instance.DisplayLog("RebirthVicCount()");
		
		int LastCVCcnt = PlayerInfomation.Instance.PVP_LastConsecutiveVictory;
		int nReference = GameManager.Instance.OriginCVCCount;
		
		// Medal Check
		if(PlayerInfomation.Instance.Money < DataTable.Instance.m_mapRewardVictory[LastCVCcnt].VicGPrice)
		{
			GameManager.Instance.BattleUI.BattlePopupUI.SetSmallSizePopup("Low_Gold", String.Format(StringDictionary.GetString(2909)), true);
			return;
		}
		
		ServerManager.Instance.RebirthVictoryCount(true);
	}
    #endregion
	
	/// <summary>
	/// Both textures must be assigned; Start calls this method.
	/// </summary>
	private void TurnoffBattleResultTexture()
	{
		Wintexture.gameObject.SetActive(false);
		LoseTexture.gameObject.SetActive(false);
	}
	
	private void ShowBattleResultWintexture()
	{
		Wintexture.gameObject.SetActive(true);
		LoseTexture.gameObject.SetActive(false);
	}
	
	private void ShowBattleResultLoseTexture()
	{
		Wintexture.gameObject.SetActive(false);
		LoseTexture.gameObject.SetActive(true);
	}


	/// <summary>
	/// Sends the last brag text set in StartFinalResultProcess, which is empty when none was set.
	/// </summary>
	public void PushBragButton()
	{	
		SocialManager.Instance.RequestBragMessage(strBragMsg);
	}
	
	/// <summary>
	/// True only when the reward table has a non-null row for the count whose VicOnOff equals 1.
	/// </summary>
	private bool IsPossibleVicRebirth(int LastCVCcnt)
	{
		bool Is = false;
		if(DataTable.Instance.m_mapRewardVictory.ContainsKey(LastCVCcnt))
		{
			REWARD_VICTORY rebirth = DataTable.Instance.m_mapRewardVictory[LastCVCcnt];
			if(rebirth != null)
			{
				if(rebirth.VicOnOff == 1)
				{
					Is = true;
				}
			}
		}
		return Is;
	}
		
	/// <summary>
	/// Returns the VicCount of the first row, in the table's enumeration order, that is above
	/// CVCcnt and revivable, or 0 when there is none.
	/// </summary>
	private int CheckNextPossibleVicRebirth(int CVCcnt)
	{
		foreach(REWARD_VICTORY rewardRow in DataTable.Instance.m_mapRewardVictory.Values)
    	{
    		if(rewardRow.VicCount > CVCcnt && rewardRow.VicOnOff == 1)
    		{
    			return rewardRow.VicCount;
    		}
    	}
		return 0;
	}
	
	#endregion
	
	
	/// <summary>
	/// Rematch button handler, which hides the button first. In multiplayer with fuel, a non-zero
	/// enemy state sends a rematch request and waits, while state 0 shows the refusal popup.
	/// Mission stages restart the same stage when it is playable. Other single and alternative NPC
	/// games run a simulated wait. Without fuel, the low-fuel popup appears.
	/// </summary>
	public void RevengeBattleTry()
	{
		// 연승리셋 화면에서는 다시 대전하기 버튼을 사용할 수 없음.
		
		if( RevengeButton )
		{
			RevengeButton.gameObject.SetActive(false);
		}

		if( !GameManager.Instance.IsSingleGameMode && !GameManager.Instance.IsAlternativeNPCGamemode )
		{
			// 다시 대전하기 처리.
			int iMoney = PlayerInfomation.Instance.Money;
			int iMedal = PlayerInfomation.Instance.Medal;
			int iLevel = PlayerInfomation.Instance.Level;
			int iExp = PlayerInfomation.Instance.Exp;
			int iHP = PlayerInfomation.Instance.HP;
			int iEquipTurret = PlayerInfomation.Instance.EquipTurret;
			int iEquipAircraft = PlayerInfomation.Instance.EquipAircraft;
			
			if(PlayerInfomation.Instance.Life > 0)
			{
				if(GameManager.Instance.CurrentEnemyUserState != 0) // UserState 0이 Revenge가능 상태
				{	//상대에게 제안요청.

					// The argument is 1 where a rematch is requested or accepted, and 0 where one
					// is declined.
					NetworkManager.Instance.RequestBattleLeaveOrRevenge( 1 );
					StartCoroutine(WaitingRevengeProposal());
				}
				else if(GameManager.Instance.CurrentEnemyUserState == 0)
				{
					BattlePopupUI.SetBigSizePopup(String.Empty,StringDictionary.GetString(13006), false);
					if(GameManager.Instance.BattleUI.RevengeButton)
					{
						GameManager.Instance.BattleUI.RevengeButton.gameObject.SetActive(false);
					}
				}
			}
			else
			{
				//입장 불가 팝업 처리
				BattlePopupUI.gameObject.SetActive(true);
				BattlePopupUI.SetSmallSizePopup("LowFuel", String.Format(StringDictionary.GetString(2907)), true);
			}
		}
		else
		{
			if(GameManager.Instance.BattleType == GameManager.BattleTypeTAG.MissionStage)
			{
				if(ServerManager.Instance.IsPlayable(false, 1, GameManager.Instance.iStageIndex))
				{
					GameManager.Instance.RetreatBattle();
				
					GameManager.Instance.BattleFlagClear();	

					GameManager.Instance.StartMissionStage(GameManager.Instance.iStageIndex);
				}
				else
				{
					//입장 불가 팝업 처리
					BattlePopupUI.gameObject.SetActive(true);
					BattlePopupUI.SetSmallSizePopup("LowFuel", String.Format(StringDictionary.GetString(2907)), true);
				}
			}
			else
			{
				if(PlayerInfomation.Instance.Life > 0)
				{
					StartCoroutine( WaitingRevengeProposal(true) );
				}
				else
				{
					//입장 불가 팝업 처리
					BattlePopupUI.gameObject.SetActive(true);
					BattlePopupUI.SetSmallSizePopup("LowFuel", String.Format(StringDictionary.GetString(2907)), true);
				}
			}
		}
	}	
	
	/// <summary>
	/// Polls every 0.5 s while the battle scene plays. Once the proposal flag is set, it shows the
	/// banner with the accept and deny buttons and hides the rematch button.
	/// </summary>
	IEnumerator CheckRevengeMessage()
	{
		while( GameManager.Instance.IsPlayingBattleScene )
		{
			if(RevengeProposalApplication)
			{
				if(RevengeProposalBanner) RevengeProposalBanner.gameObject.SetActive(true);
				if(AcceptRevengeButton)	AcceptRevengeButton.gameObject.SetActive(true);
				if(DeniedRevengeButton)	DeniedRevengeButton.gameObject.SetActive(true);
				
				if(WaitingRevengesprite) WaitingRevengesprite.gameObject.SetActive(false);
                if(RevengeProposalLabel) RevengeProposalLabel.gameObject.SetActive(true);
                
                if (RevengeButton) RevengeButton.gameObject.SetActive(false);
			}
			yield return new WaitForSeconds(0.5f);
		}
	}

	/// <summary>
	/// Shows the waiting spinner while the enemy state stays non-zero and closes with the refusal
	/// popup when the state becomes 0. In the alternative NPC mode the wait instead ends after a
	/// random 1 or 2 s with the same refusal; Next(1, 3) excludes 3.
	/// </summary>
	IEnumerator WaitingRevengeProposal( bool IsAlternativeNPCGamemode = false)
	{
		RevengeTry = true;
		float WaitingRevengeProposaltime = 0;
		System.Random random = new System.Random();
		int WaitingRevengeTime = random.Next(1,3);

		while(GameManager.Instance.IsPlayingBattleScene && RevengeTry)
		{
			//NPC는 1~2초간 대기 후 거절함. 상대 NPC가 Revenge요청을 수락할 필요가 없음.
			WaitingRevengeProposaltime += Time.deltaTime;
			if(IsAlternativeNPCGamemode && WaitingRevengeProposaltime > WaitingRevengeTime) 
			{
				RevengeProposalApplication = false;
				RevengeTry = false;
				if(RevengeButton)
				{
					RevengeButton.gameObject.SetActive(false);
				}
				if(RevengeProposalBanner)
				{
					RevengeProposalBanner.gameObject.SetActive(false);
				}
				BattlePopupUI.SetBigSizePopup(String.Empty,StringDictionary.GetString(13006), false);
				break;
			}
			
			
			if(GameManager.Instance.CurrentEnemyUserState != 0) // UserState 0이 Revenge가능 상태
			{	//상대에게 제안요청.
				RevengeTry = true;
				if(RevengeProposalBanner) RevengeProposalBanner.gameObject.SetActive(true);
				if(AcceptRevengeButton)	AcceptRevengeButton.gameObject.SetActive(false);
				if(DeniedRevengeButton)	DeniedRevengeButton.gameObject.SetActive(false);
		
				if(WaitingRevengesprite) WaitingRevengesprite.gameObject.SetActive(true);
                if(RevengeProposalLabel) { RevengeProposalLabel.gameObject.SetActive(true); RevengeProposalLabel.text = StringDictionary.GetString("상대를기다리는중입니다");}
				// Spins the waiting sprite at 200 degrees per second.
				Quaternion DeltaRotation = Quaternion.AngleAxis(200 * Time.deltaTime,Vector3.back);
				WaitingRevengesprite.gameObject.transform.localRotation = WaitingRevengesprite.gameObject.transform.localRotation * DeltaRotation ;
			}
			else if(GameManager.Instance.CurrentEnemyUserState == 0)
			{
				RevengeTry = false;
				if(RevengeProposalBanner)
				{
					RevengeProposalBanner.gameObject.SetActive(false);
				}
				BattlePopupUI.SetBigSizePopup(String.Empty,StringDictionary.GetString(13006), false);
				if(GameManager.Instance.BattleUI.RevengeButton) GameManager.Instance.BattleUI.RevengeButton.gameObject.SetActive(false);
			}		
			yield return null;
		}
	}
	
	
	/// <summary>
	/// One-second count-up for the final board. Attack and damage values are random until 0.5 s and
	/// battle scores until 0.8 s, after which the real values are shown. Mission stages use the
	/// summed damages.
	/// </summary>
	private IEnumerator ScoreCountingAnimation()
	{
		float Timer = 0;
		while(Timer < 1.0f)
		{
			Timer += Time.deltaTime;
			
			if(Timer < 0.5f)
			{
				FinalResultScoreList[(int)CurrFinalResult].SetAttackScore(	UnityEngine.Random.Range(0,10000),
										 							  		UnityEngine.Random.Range(0,10000),
										 							  		UnityEngine.Random.Range(0,10000));
            	
            	FinalResultScoreList[(int)CurrFinalResult].SetDamageScore(	UnityEngine.Random.Range(0,10000),
            															  	UnityEngine.Random.Range(0,10000));
			}
			else
			{
				// Attack scores come from the damage recorded on the enemy aircraft, and damage
				// scores from the damage recorded on the player aircraft.
				int missiledmg = GameManager.Instance.EnemyAircraftScript.MissileACCDamage;
				int Turretdmg = GameManager.Instance.EnemyAircraftScript.TurretACCDamage;
				int TurretHitrate = 0;
				
				int Dmgbymissile =  GameManager.Instance.PlayerAircraftScript.MissileACCDamage;
				int DmgbyTurret =GameManager.Instance.PlayerAircraftScript.TurretACCDamage;
				if(GameManager.Instance.BattleType == GameManager.BattleTypeTAG.MissionStage)
				{
					missiledmg = GameManager.Instance.SumEnemyMissileACCDamage;
					Turretdmg = GameManager.Instance.SumEnemyTurretACCDamage;
					
					Dmgbymissile =  GameManager.Instance.SumPlayerMissileACCDamage;
					DmgbyTurret =GameManager.Instance.SumPlayerTurretACCDamage;
				}
				
				// The hit rate is 100 × hits / shots truncated to a whole percent, so 37 hits from
				// 120 shots give 30; a result that is not positive shows 0.
				if(((int)(100f * GameManager.Instance.PlayerHitCount / GameManager.Instance.PlayerFireCount)) > 0)
				{
					TurretHitrate = (int)(100f * GameManager.Instance.PlayerHitCount / GameManager.Instance.PlayerFireCount);
				}else{
					TurretHitrate = 0;
				}
				
				FinalResultScoreList[(int)CurrFinalResult].SetAttackScore(	missiledmg,
													 					  	Turretdmg,
													 					  	TurretHitrate);
				FinalResultScoreList[(int)CurrFinalResult].SetDamageScore(	Dmgbymissile,
													 					  	DmgbyTurret);
            	
			}
			
			if(Timer < 0.8f)
			{
				string BattleRank = GameManager.Instance.BattleRank;
				FinalResultScoreList[(int)CurrFinalResult].SetBattleScore(	UnityEngine.Random. Range(0,10000),
													 					 	UnityEngine.Random. Range(0,10000),
													 					  	UnityEngine.Random. Range(0,10000),
													 					  	UnityEngine.Random. Range(0,10000),
													 					  	UnityEngine.Random. Range(0,10000),
															 			  	UnityEngine.Random. Range(0,10000));
			}
			else
			{
				int battlerankscore = GameManager.Instance.BattleRankScore;
				int CVCscore = GameManager.Instance.ContinousVictoryScore;
				int levelscore = GameManager.Instance.LevelScore;
				int totalscore = GameManager.Instance.TotalScore;
				int topscore = PlayerInfomation.Instance.TopScore;
				string BattleRank = GameManager.Instance.BattleRank;
				int Contributionscore = GameManager.Instance.RandomBattleContiributionPoint;
				FinalResultScoreList[(int)CurrFinalResult].SetBattleScore(	battlerankscore,
													 					  	levelscore,
													 					  	CVCscore,
													 					  	topscore,
													 					  	totalscore,
													 					  	Contributionscore);
				if(GameManager.Instance.IsRenewalOfBestScore)
				{
					if(FinalResultNewBestScoreTexture){FinalResultNewBestScoreTexture.gameObject.SetActive(false);}
				}
			}
			yield return null;
		}
	}
	

	//2012.11.12 Boss전
	public void PushBossBattleConfirmBattle()
	{
		// The boss, stage, retreat and appointed battle confirm handlers all leave through the
		// same ranking screen call.
		GameManager.Instance.RetreatAndStartRankingUI();
	}
	
	public void PushConfirmStageButton()
	{
		GameManager.Instance.RetreatAndStartRankingUI();
	}

	public void PushBossRetreatButton()
	{
		GameManager.Instance.RetreatAndStartRankingUI();
	}

	public void PushAppointBattleConfirmButton()
	{
		GameManager.Instance.RetreatAndStartRankingUI();
	}

	public void PushVSBossButton()
	{
		GameManager.Instance.RetreatAndStartBossPlay();
	}
	
	/// <summary>
	/// Starts another battle through the boss battle check, unless the player has no fuel, in which
	/// case the low-fuel popup opens instead.
	/// </summary>
	public void PushBattle()
	{
		if( PlayerInfomation.Instance.Life <= 0 && null != BattlePopupUI )
		{
			{
				BattlePopupUI.gameObject.SetActive(true);
			}
			
			BattlePopupUI.SetSmallSizePopup("LowFuel", String.Format( StringDictionary.GetString( 2907 ) ), true );
			return;
		}
		
		GameManager.Instance.CheckBossBattle(false);
	}
	
	/// <summary>
	/// Leagues start another battle, and mission stages go to the next stage. For streak battles,
	/// when a previous streak exists, the current count is 0 and that streak is revivable, the
	/// revival popup opens instead.
	/// </summary>
	public void PushContinueBattle()
	{
		if( GameManager.Instance.BattleType == GameManager.BattleTypeTAG.Topgun
			|| GameManager.Instance.BattleType == GameManager.BattleTypeTAG.RegularLeague )
		{
			PushBattle();
		}
		else if( GameManager.Instance.BattleType == GameManager.BattleTypeTAG.MissionStage )
		{
			PushMissionStageBattle();
		}
		else
		{
			int LastCVCcnt = PlayerInfomation.Instance.PVP_LastConsecutiveVictory;
			int Refvalue = GameManager.Instance.OriginCVCCount;
			bool isdisposition = true;
			if( 0 < LastCVCcnt )
			{
				if( 0 == Refvalue )
				{
					if(IsPossibleVicRebirth(LastCVCcnt))
					{
						StartRebirthPopup();
						isdisposition = false;
					}
				}
			}
			
			if( isdisposition )
			{
				PushBattle();
			}
		}
	}
	
	/// <summary>
	/// The next stage is the one whose iEntryCondition2 equals the current stage. When none is
	/// found, or it is not playable, the same low-fuel popup is shown.
	/// </summary>
	public void PushMissionStageBattle()
	{
		// 현재 진행중인 스테이지 이어하기가 가능한 경우
		
		int iNextStageIndex = 0;
    	
		Dictionary< int, MissionStageData > dicStageData = DataTable.Instance.m_dicMissionStageData;
    	
		foreach( KeyValuePair< int, MissionStageData > MissionItem in dicStageData )
		{
			if( GameManager.Instance.iStageIndex == MissionItem.Value.iEntryCondition2 )
			{
				iNextStageIndex = MissionItem.Value.iIndex;
				break;
			}
		}
		
		if( iNextStageIndex > 0 && ServerManager.Instance.IsPlayable( false, 1, iNextStageIndex ) )
		{
			GameManager.Instance.RetreatBattle();
			GameManager.Instance.BattleFlagClear();
			GameManager.Instance.StartMissionStage(iNextStageIndex);
		}
		else
		{
			if( null != BattlePopupUI )
			{
				{
					BattlePopupUI.gameObject.SetActive(true);
				}
				
				BattlePopupUI.SetSmallSizePopup("LowFuel", String.Format( StringDictionary.GetString( 2907 ) ), true );
			}
		}
	}
		
	
	public void PushShopButtonButton()
	{
		GameManager.Instance.RetreatAndStartShopUI();
	}
	
	public void PushMissionStageButton()
	{
		GameManager.Instance.RetreatAndStartMissionStageUI();
	}
	#endregion
	
	#region Dodge Button
	/// <summary>
	/// DodgeButtonUI must carry a UIButtonMessage. Enabling restores the white tints and shows the
	/// glow.
	/// </summary>
	public void EnableDodgeButton()
	{
		if(DodgeButtonUI)
		{
			UIButtonMessage TempUIButtonMessage = DodgeButtonUI.GetComponent<UIButtonMessage>();
			TempUIButtonMessage.enabled = true;
			
			DodgeButtonUI.pressed = Color.white;
			DodgeButtonUI.hover = Color.white;
		}
		if(DodgeButtonSpriteUI)
		{
			DodgeButtonSpriteUI.color = Color.white;
		}
		if(DodgePossibilityLabelUI)
		{
			DodgePossibilityLabelUI.color = Color.white;
		}
		if(DodgeButtonActivationAlramUI)
		{
			DodgeButtonActivationAlramUI.gameObject.SetActive(true);
		}
	}
	
	/// <summary>
	/// Greys the button parts at 0.3 and disables the button message, so taps do nothing.
	/// </summary>
	public void DisableDodgeButton()
	{
		Color TempColor = new Color(0.3f, 0.3f, 0.3f, 1.0f);
		if(DodgeButtonUI)
		{
			UIButtonMessage TempUIButtonMessage = DodgeButtonUI.GetComponent<UIButtonMessage>();
			TempUIButtonMessage.enabled = false;
			
			DodgeButtonUI.pressed = TempColor;
			DodgeButtonUI.hover = TempColor;
		}
		if(DodgeButtonSpriteUI)
		{
			DodgeButtonSpriteUI.color = TempColor;
		}
		if(DodgePossibilityLabelUI)
		{
			DodgePossibilityLabelUI.color = TempColor;
		}
		if(DodgeButtonActivationAlramUI)
		{
			DodgeButtonActivationAlramUI.gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Rolls Random.Range(0, 100) against the dodge chance: with a chance of 35, a roll of 34.9
	/// succeeds and 35.0 fails. A success dodges for 5 s with slot −1 and is counted, while a
	/// failure asks GameManager to show the fail message. In both cases the button is disabled and
	/// the alert hidden.
	/// </summary>
	public void OnDodgeButton()
	{
		CrittercismInit.SetLeaveBreadcrumb("Tab Evade Button");
		
		DisableDodgeButton();
		
		if(SoundManager.Instance){
			SoundManager.Instance.Play("Dodge");
		}
		
		if(UnityEngine.Random.Range(0.0f, 100.0f) < GameManager.Instance.DefaultDodgePossibility)
		{
			GameManager.Instance.UseDodging(5.0f, -1);
			DefaultDodgeSuccessCount_++;
		}
		else
		{
			GameManager.Instance.IsNeedToShowDodgeFailMessage = true;
		}
		
		if(MissileAlertUI)
		{
			MissileAlertUI.gameObject.SetActive(false);
		}
	}
	#endregion
	
	#region DodgeMessage
	/// <summary>
	/// Turning the object off and then on again makes its OnEnable handlers run even when it was
	/// already visible; the other message methods below use the same toggle.
	/// </summary>
	public void ShowDodgeSuccessMessage()
	{
		if(DodgeSuccessMessageUI)
		{
			DodgeSuccessMessageUI.SetActive(false);
			DodgeSuccessMessageUI.SetActive(true);
			
			if(DodgeSuccessMessageLabel)
			{
				DodgeSuccessMessageLabel.text = StringDictionary.GetString("회피성공");
			}
		}
	}
	
	public void ShowDodgeFailMessage()
	{
		if(DodgeFailMessageUI)
		{
			DodgeFailMessageUI.SetActive(false);
			DodgeFailMessageUI.SetActive(true);
			
			if(DodgeFailMessageLabel)
			{
				DodgeFailMessageLabel.text = StringDictionary.GetString("회피실패");
			}
		}
	}
	
	public void ShowEnemyDodgeMoveMessage()
	{
		if(EnemyDodgeMoveMessageUI)
		{
			EnemyDodgeMoveMessageUI.SetActive(false);
			EnemyDodgeMoveMessageUI.SetActive(true);
		}
	}
	
	/// <summary>
	/// Levels 1 to 3 replay their message; all other values are ignored.
	/// </summary>
	public void ShowEnemyLockOnChargeMessage(int nLockOnChargeLevel)
	{
		switch(nLockOnChargeLevel)
		{
		case 0:
		default:
			break;
		case 1:
			if(EnemyLockOnCharge1LevelMessageUI)
			{
				EnemyLockOnCharge1LevelMessageUI.SetActive(false);
				EnemyLockOnCharge1LevelMessageUI.SetActive(true);
			}
			break;
		case 2:
			if(EnemyLockOnCharge2LevelMessageUI)
			{
				EnemyLockOnCharge2LevelMessageUI.SetActive(false);
				EnemyLockOnCharge2LevelMessageUI.SetActive(true);
			}
			break;
		case 3:
			if(EnemyLockOnCharge3LevelMessageUI)
			{
				EnemyLockOnCharge3LevelMessageUI.SetActive(false);
				EnemyLockOnCharge3LevelMessageUI.SetActive(true);
			}
			break;
		}
	}
	
	/// <summary>
	/// The label text is set while the object is off, before the object is turned back on.
	/// </summary>
	public void ShowPilotCardBuffActivationMessage(string message)
	{
		if(PilotCardBuffActivationMessageUI)
		{
			PilotCardBuffActivationMessageUI.SetActive(false);
			
			if(PilotCardBuffActivationMessageLabelUI)
			{
				PilotCardBuffActivationMessageLabelUI.text = message;
			}
			
			PilotCardBuffActivationMessageUI.SetActive(true);
		}
	}
	#endregion
		
	#region MissileReady
	public void ShowMissileReady()
	{
		if(MissileReadyLabelUI)
		{
			MissileReadyLabelUI.gameObject.SetActive(false);
			MissileReadyLabelUI.gameObject.SetActive(true);
		}
	}
	
	public void HideMissileReady()
	{
		if(MissileReadyLabelUI)
		{
			MissileReadyLabelUI.gameObject.SetActive(false);
		}
	}
	#endregion
	
	#region MissileDamageRatio
	/// <summary>
	/// Shows the ratio as a whole percent through string 28929, so 0.756 becomes 75.
	/// </summary>
	public void ShowMissileDamageRatio(float damageRatio)
	{
		if(MissileDamageRatioLabelUI)
		{

			MissileDamageRatioLabelUI.gameObject.SetActive(false);
			int damagePercentage = (int)(damageRatio * 100);	
			MissileDamageRatioLabelUI.text = String.Format(StringDictionary.GetString(28929), damagePercentage);
			MissileDamageRatioLabelUI.gameObject.SetActive(true);
		}
	}
	
	public void HideMissileDamageRatio()
	{
		if(MissileDamageRatioLabelUI)
		{
			MissileDamageRatioLabelUI.gameObject.SetActive(false);
		}
	}
	#endregion
	
	#region  Overheat Warning
	/// <summary>
	/// Shown once per latch; UpdateOverheatWarningUI hides it 2 s later.
	/// </summary>
	public void ShowOverheatWarningUI()
	{
		if(!HasShowOverheatWarning)
		{
			if(OverheatWarningUI)
			{
				OverheatWarningUI.gameObject.SetActive(true);
			}
			OverheatWarningElapsedTime = 0;			
			HasShowOverheatWarning = true;
		}
	}
	
	public void HideOverheatWarningUI()
	{
		if(OverheatWarningUI)
		{
			OverheatWarningUI.gameObject.SetActive(false);
		}
	}
	
	public void ResetOverheatWarningUI()
	{
		HasShowOverheatWarning = false;
		OverheatWarningElapsedTime = 0;
		HideOverheatWarningUI();
	}
	
	/// <summary>
	/// Called every frame from UpdateHeatGaugeFullAlram. It hides the warning once, when the
	/// elapsed time reaches 2 s, and then stops counting.
	/// </summary>
	private void UpdateOverheatWarningUI()
	{
		if(OverheatWarningElapsedTime < OverheatWarningTime)
		{
			OverheatWarningElapsedTime += Time.deltaTime;
			if(OverheatWarningElapsedTime >= OverheatWarningTime)
			{
				HideOverheatWarningUI();
			}
		}
	}
	#endregion
	
	/// <summary>
	/// Hiding the popup clears its activity flag, which lets StartFinalResultProcess continue.
	/// </summary>
	void PushConfirmLeagueRankChange()
	{
		if( null != RankChgPopup.GetGameObject() )
		{
			RankChgPopup.Hide();
		}
	}
	
	#region In-BattleControlUI
	
	/// <summary>
	/// Opens the retreat confirmation popup.
	/// </summary>
	public void PauseInBattle()
	{
		BattlePopupUI.gameObject.SetActive(true);
		BattlePopupUI.SetSmallSizePopup("GameEndTry", StringDictionary.GetString("홈으로후퇴"), true );
	}
	
	public void PauseInBattleOff()
	{
		BattlePopupUI.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Declines a rematch proposal and hides the banner and the rematch button.
	/// </summary>
	void PushDeniedRevengeButton()
	{
		NetworkManager.Instance.RequestBattleLeaveOrRevenge( 0 );
		RevengeProposalApplication = false;
		
		if(GameManager.Instance.BattleUI.RevengeButton)
		{
			GameManager.Instance.BattleUI.RevengeButton.gameObject.SetActive(false);
		}
		if(RevengeProposalBanner) RevengeProposalBanner.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Accepts a rematch proposal when the player has fuel. Otherwise it shows the low-fuel popup,
	/// declines, and hides the rematch button.
	/// </summary>
	void PushAcceptRevengeButton()
	{
		RevengeProposalApplication = false;
		if(RevengeProposalBanner) RevengeProposalBanner.gameObject.SetActive(false);

		int iMoney = PlayerInfomation.Instance.Money;
		int iMedal = PlayerInfomation.Instance.Medal;
		int iLevel = PlayerInfomation.Instance.Level;
		int iExp = PlayerInfomation.Instance.Exp;
		int iHP = PlayerInfomation.Instance.HP;
		int iEquipTurret = PlayerInfomation.Instance.EquipTurret;
		int iEquipAircraft = PlayerInfomation.Instance.EquipAircraft;
		
		if(PlayerInfomation.Instance.Life > 0)
		{
			NetworkManager.Instance.RequestBattleLeaveOrRevenge( 1 );
		}
		else
		{
			BattlePopupUI.gameObject.SetActive(true);
			BattlePopupUI.SetSmallSizePopup("LowFuel", String.Format( StringDictionary.GetString( 2907 ) ), true );
			NetworkManager.Instance.RequestBattleLeaveOrRevenge( 0 );
			
			if(GameManager.Instance.BattleUI.RevengeButton)
			{
				GameManager.Instance.BattleUI.RevengeButton.gameObject.SetActive(false);
			}
		}
	}
	
	void PushLinkHangarAircraftUI()
	{
		GameManager.Instance.RetreatAndStartHangarAircraftUpgradeUI();
	}
	
	void PushLinkHangarTurretUI()
	{
		GameManager.Instance.RetreatAndStartHangarTurretUpgradeUI();
	}
	
	/// <summary>
	/// Closes the defeat help popup and releases the wait in StartFinalResultProcess.
	/// </summary>
	void PushHowtoStrongCancelButton()
	{
		ShowHowtoStrongPopup = false;
		if(DefeatPopUpObject) DefeatPopUpObject.gameObject.SetActive(false);
	}
	
	
	#endregion
	
	#region 지정대전 결과
	// 지정대전 리자르드
	[System.Serializable]
	public class AppointBattleResultClass
	{
		/// <summary>
		/// Inspector references for the appointed battle result panel.
		/// </summary>
		public GameObject AppointBattleObject;
		public UILabel AppointBattleNameLabel;
		public UILabel AppointBattleTextLabel;
		public UILabel AppointBattleFriendshipLabel;
	}
	
	public AppointBattleResultClass AppointBattleResult = new AppointBattleResultClass();
	
	/// <summary>
	/// Brag text set by StartFinalResultProcess and sent by PushBragButton.
	/// </summary>
	public string strBragMsg = string.Empty;
	
	/// <summary>
	/// Fills the appointed battle panel. The opponent's nickname is wrapped in an NGUI colour tag
	/// inside the win or loss string. The friendship line shows the gained amount when it is above
	/// 0, and a fixed string otherwise.
	/// </summary>
	private void DisplayAppointBattleResult()
	{
		if(null != AppointBattleResult.AppointBattleObject)
		{
			AppointBattleResult.AppointBattleObject.SetActive(true);
			
			if(null != AppointBattleResult.AppointBattleNameLabel)
			{
				AppointBattleResult.AppointBattleNameLabel.gameObject.SetActive(false);
			}
			
			if (GameManager.Instance.IsPlayerWinOnBattle)
			{
				AppointBattleResult.AppointBattleTextLabel.text = String.Format(StringDictionary.GetString(13151), "[FEBA37]" + NetworkManager.Instance.AppointBattleMachingPlayerNick + "[-]");
			}
			else
			{
				AppointBattleResult.AppointBattleTextLabel.text = String.Format(StringDictionary.GetString(13152), "[FEBA37]" + NetworkManager.Instance.AppointBattleMachingPlayerNick + "[-]");
			}
			
			string strResult = string.Empty;
			if(GameManager.Instance.AppointBattleFriendShipnAmount > 0)
			{
				strResult = String.Format(StringDictionary.GetString(13153), GameManager.Instance.AppointBattleFriendShipnAmount);
			}
			else
			{
				strResult = StringDictionary.GetString(13195);
			}
			AppointBattleResult.AppointBattleFriendshipLabel.text = strResult;
		}
	}
	
	private void HideAppointBattleResult()
	{
		if(null != AppointBattleResult.AppointBattleObject)
		{
			AppointBattleResult.AppointBattleObject.SetActive(false);
		}
	}
	#endregion 지정대전 끝.
	
	/// <summary>
	/// Leaves the battle for the ranking screen first, then opens the fuel purchase popup when the
	/// main UI has a purchase UI.
	/// </summary>
	public void StartFuelPurchasePopupUI()
	{
		GameManager.Instance.RetreatAndStartRankingUI();
		if(GameManager.Instance.MainUI.PurchaseUI)
		{
			GameManager.Instance.MainUI.PurchaseUI.StartFuelPurchasePopupUI();
		}
	}
	
	public void StartGoldPurchasePopupUI()
	{
		GameManager.Instance.RetreatAndStartRankingUI();
		if(GameManager.Instance.MainUI.PurchaseUI)
		{
			GameManager.Instance.MainUI.PurchaseUI.StartGoldPurchasePopupUI();
		}
	}
	
	/// <summary>
	/// One streak label set on the final board; only the set matching the chosen VicType is active.
	/// </summary>
	[System.Serializable]
	public class VicLabelSet
	{
		public GameObject VicLabelSetObject;
		public UILabel NextCVCLabel;
		public UILabel RevivalAbleLabel;
		public UILabel VictoryResetTimeLabel;
		
		public VicType VicType;

		
		/// <summary>
		/// Fills whichever labels are assigned.
		/// </summary>
		public void SetVicLabel(string strNextConsecutiveVictory,string strVictoryResetTime, string strRevivalVictory)
		{
			if(NextCVCLabel)
			{
				NextCVCLabel.text = strNextConsecutiveVictory;
			}
			
			if(VictoryResetTimeLabel)
			{
				VictoryResetTimeLabel.text = strVictoryResetTime;
			}
			
			if(RevivalAbleLabel)
			{
				RevivalAbleLabel.text = strRevivalVictory;
			}
		}
	}
	
	/// <summary>
	/// One score board layout on the final board. ScoreCountingAnimation drives its Set* methods
	/// every frame, and SetTitle picks the grade texture.
	/// </summary>
	[System.Serializable]
	public class FinalResultScore
	{
		public GameObject FinalResultScoreObject;
		public UILabel UserBestScoreLabelUI;
		public UILabel BattleRankScoreLabelUI;
		public UILabel ContinousVictoryScoreLabelUI;
		public UILabel LevelScoreLabelUI;
		public UILabel TotalScoreLabelUI;
		public UILabel ContributionScoreLabelUI;
		
		
		public UITexture ResultCharScoreTextureUI;
		
		public UILabel FinalResultTitleLableUI;
		
		public UILabel FinalResultCVCCount;

		public UILabel FinalResultTurretDamageLabel;
		public UILabel FinalResultTurretHitrateLabel;
		public UILabel FinalResultMissleDamageLabel;

		public UILabel FinalResultTurretPlayerDamageLabel;
		public UILabel FinalResultMissilePlayerDamageLabel;

		public void SetAttackScore( int MissileDmg, int TurretDmg , int Hitrate)
		{
			if(FinalResultMissleDamageLabel)
			{
				FinalResultMissleDamageLabel.text = String.Format("{0:n0}", MissileDmg);
			}
			
			if(FinalResultTurretDamageLabel)
			{
				FinalResultTurretDamageLabel.text = String.Format("{0:n0}", TurretDmg);
			}
			
			if(FinalResultTurretHitrateLabel)
			{
				// Builds the hit rate text in two steps. String 28929 is first formatted with
				// {0:n0} as its argument, giving a template that contains that placeholder, and
				// the template is then formatted with the hit rate.
				FinalResultTurretHitrateLabel.text = String.Format( String.Format( StringDictionary.GetString(28929), "{0:n0}" ), Hitrate);
			}
		}
		
		public void SetDamageScore( int MissileDmg, int TurretDmg )
		{
			if(FinalResultMissilePlayerDamageLabel)
			{
				FinalResultMissilePlayerDamageLabel.text  = String.Format("{0:n0}", MissileDmg );
			}
			
			if(FinalResultTurretPlayerDamageLabel)
			{
				FinalResultTurretPlayerDamageLabel.text  = String.Format("{0:n0}", TurretDmg );
			}
		}
		
		public FinalResultType FinalResultType;
		
		
		/// <summary>
		/// Title strings differ for mission stages. Ranks S, A, B, C and D load their grade
		/// textures, with S using the a+ texture, and any other rank loads F. The streak count
		/// label is hidden for both outcomes, and its text is set only on a win.
		/// </summary>
		public void SetTitle( bool Iswin , string strRank , int cvc)
		{
			LogManager.ShowLog("set Title");
			if(FinalResultTitleLableUI)
			{
				LogManager.ShowLog("cvc.ToString() :"+cvc.ToString());
				
				if( GameManager.Instance.BattleType != GameManager.BattleTypeTAG.MissionStage )
				{
					FinalResultTitleLableUI.text = ( Iswin ?  StringDictionary.GetString("연승성공") :  StringDictionary.GetString("연승실패") );
				}
				else
				{
					FinalResultTitleLableUI.text = ( Iswin ?  StringDictionary.GetString("성공") :  StringDictionary.GetString("실패") );
				}
			}
			if(ResultCharScoreTextureUI)
			{

				ResultCharScoreTextureUI.gameObject.SetActive(true);
				if(strRank =="S")
				{
					ResultCharScoreTextureUI.mainTexture = (Texture) UnityEngine.Resources.Load("reward_text_grade_a+");
				}
				else if(strRank == "A")
				{
					ResultCharScoreTextureUI.mainTexture = (Texture) UnityEngine.Resources.Load("reward_text_grade_a");
				}
				else if(strRank == "B")
				{
					ResultCharScoreTextureUI.mainTexture = (Texture) UnityEngine.Resources.Load("reward_text_grade_b");
				}
				else if(strRank == "C")
				{
					ResultCharScoreTextureUI.mainTexture = (Texture) UnityEngine.Resources.Load("reward_text_grade_C");
				}
				else if(strRank == "D")
				{
					ResultCharScoreTextureUI.mainTexture = (Texture) UnityEngine.Resources.Load("reward_text_grade_D");
				}
				else
				{
					ResultCharScoreTextureUI.mainTexture = (Texture) UnityEngine.Resources.Load("reward_text_grade_F");
				}
			
			
			}
			if(FinalResultCVCCount)
			{
				if(Iswin)
				{
					FinalResultCVCCount.gameObject.SetActive(false);
					FinalResultCVCCount.text = String.Format("{0:n0}",cvc);
						
				}
				else
				{
					FinalResultCVCCount.gameObject.SetActive(false);
				}
				
			}
		}
			
		/// <summary>
		/// The streak score label is shown only for values above 0.
		/// </summary>
		public void SetBattleScore(int Rank, int Level, int CVC, int BestScore, int totalscore,int contributionscore)
		{
			if(BattleRankScoreLabelUI)
			{
				BattleRankScoreLabelUI.text = String.Format("{0:n0}", Rank);
			}
			if(LevelScoreLabelUI)
			{
				LevelScoreLabelUI.text =String.Format("{0:n0}", Level);
			}
			if(ContinousVictoryScoreLabelUI)
			{
				if(CVC > 0)
				{
					ContinousVictoryScoreLabelUI.gameObject.SetActive(true);
					ContinousVictoryScoreLabelUI.text = String.Format("{0:n0}", CVC);
				}else{
					ContinousVictoryScoreLabelUI.gameObject.SetActive(false);
				}
			}
			if(UserBestScoreLabelUI)
			{
				UserBestScoreLabelUI.text = String.Format("{0:n0}", BestScore);
			}
			if(TotalScoreLabelUI)
			{
				TotalScoreLabelUI.text = String.Format("{0:n0}", totalscore);
			}
			if(ContributionScoreLabelUI)
			{
				ContributionScoreLabelUI.text = String.Format("{0:n0}", contributionscore);
			}
		}
	}

	
	/// <summary>
	/// Activates the layout whose type matches and hides the rest; every entry needs its object
	/// assigned.
	/// </summary>
	private void SetFinalResultScoreObject(FinalResultType type)
	{
		CurrFinalResult = type;
		
		foreach(FinalResultScore item in FinalResultScoreList)
		{
			if(item.FinalResultType == type){
				item.FinalResultScoreObject.SetActive(true);}
			else{
				item.FinalResultScoreObject.SetActive(false);}
		}
		
	}
	
	/// <summary>
	/// Activates the matching label set and hides the others.
	/// </summary>
	public void SetVicLabelSet(VicType type)
	{
		CurrVicLabelState = type;
		foreach(VicLabelSet ALabelSet in FinalBattleResultVicLabelSet)
		{
			if(ALabelSet.VicType == type){
				ALabelSet.VicLabelSetObject.SetActive(true);}
			else{
				ALabelSet.VicLabelSetObject.SetActive(false);}
		}
	}

	/// <summary>
	/// Shows the revival popup and then resets it.
	/// </summary>
	private void StartRebirthPopup()
	{
		if(BattleRebirthPopup)
		{
			BattleRebirthPopup.Show();
			BattleRebirthPopup.Reset();
		}
		
	}
}
