/*
 * Runs a scripted in-battle tutorial as a per-frame state machine. Update picks one of six stage
 * handlers by CurrentStage, and each handler walks its own step counter. Most steps alternate
 * between showing a popup and waiting for a Fire1 press or a game condition before moving on.
 * Showing a popup sets Time.timeScale to 0 and hiding it sets it back to 1, so DelayTime waits,
 * which subtract Time.deltaTime, only count down while no popup pauses the game. The handlers
 * reconfigure shared battle objects reached through GameManager.Instance (HP, ammo, heat, lock-on
 * timing, launchers, item buttons) for each drill, and END reports progress, hands control back to
 * GameManager and destroys this object.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Dereferences GameManager.Instance throughout without a null check, so a GameManager must exist
/// for as long as this component runs; only its BattleUI is tested before use, in Start and in
/// Update.
/// </summary>
public class TutorialUI : MonoBehaviour
{
    /// <summary>
    /// Shown for half a second of scaled time by SuccessMessagePopupImplement after each completed
    /// aiming drill and after each missile hit confirmed in the shooting stage.
    /// </summary>
    public UILabel          SuccessLabel;

    /// <summary>
    /// BackgroundCurtain, PopupBackground, PopupPilot and PopupLabel together form the popup window
    /// toggled by ShowPopupWindow and HidePopupWindow; each piece is optional and is skipped when
    /// left unassigned in the inspector.
    /// </summary>
    public GameObject       BackgroundCurtain;
    public GameObject       PopupBackground;
    public GameObject       PopupPilot;
    public UILabel          PopupLabel;

    /// <summary>
    /// Illustrations of the aim controls, shown while an aiming explanation is on screen and hidden
    /// again when the matching drill starts.
    /// </summary>
    public GameObject       UpControlSprite;
    public GameObject       DownControlSprite;
    public GameObject       LeftControlSprite;
    public GameObject       RightControlSprite;

    /// <summary>
    /// Arrow indicators shown one at a time, one per aiming drill, each hidden again as soon as
    /// that drill's lock-on succeeds.
    /// </summary>
    public GameObject       UpControlIndicator;
    public GameObject       DownControlIndicator;
    public GameObject       LeftControlIndicator;
    public GameObject       RightControlIndicator;

    /// <summary>
    /// Highlight objects that point at parts of the battle HUD while the related explanation popup
    /// is open; every one of them is switched off in Start.
    /// </summary>
    public GameObject       LockOnGaugeIndicator;
    public GameObject       HPGaugeIndicator;
    public GameObject       HeatGaugeIndicator;

    public GameObject       SpecialMissileButtonIndicator;
    public GameObject       DefaultMissileButtonIndicator;
    public GameObject       ItemButtonIndicator;
    public GameObject       DodgeButtonIndicator;

    public GameObject       BulletCountIndicator;
    public GameObject       BulletItemBuffIndicator;

    /// <summary>
    /// Camera used to project the enemy aircraft into screen space for the part indicators. It is
    /// taken from a MissileMove found on a Missile-tagged object, cached once found, and cleared
    /// whenever part tracking is off so it is looked up again later.
    /// </summary>
    private Camera          CameraForProjectionFrom3DTo2D;

    /// <summary>
    /// Repositioned every frame by UpdateEnemyAircraftPartTargets over the body and wing tips of
    /// GameManager.Instance.Dodger, whether or not they are active, so they are already in place
    /// when a step turns them on.
    /// </summary>
    public GameObject       EnemyAircraftBodyIndicator;
    public GameObject       EnemyAircraftLeftWingIndicator;
    public GameObject       EnemyAircraftRightWingIndicator;

    /// <summary>
    /// Copied into the popup label font's vertical spacing in Start, after the UI anchors are set
    /// up.
    /// </summary>
    public int              FontVerticalSpace;

    /// <summary>
    /// The declaration order is relied on: SetTutorialEnd compares stages with the &lt; operator,
    /// so only stages declared before REWARD can be skipped forward to it.
    /// </summary>
    enum TrainingStage
    {
        ENTER,
        AIMING,
        SHOOTING,
        SIMULATION,
        REWARD,
        END
    }


    /// <summary>
    /// Starts at ENTER, the first enum member and so the field's default value, which means the
    /// greeting sequence begins on the first Update without any setup call.
    /// </summary>
    private TrainingStage   CurrentStage;

    /// <summary>
    /// One step counter per stage, each starting at 0 and read only by its own handler. Counters
    /// only grow, except in the retry steps that jump back to an earlier step of the same stage.
    /// </summary>
    private int EnterStageSequence;
    private int AimingStageSequence;
    private int ShootingStageSequence;
    private int SimulationStageSequence;
    private int RewardStageSequence;
    private int EndStageSequence;
    
    /// <summary>
    /// Shared countdown in seconds for the timed steps. A step sets it just before advancing, and
    /// the next step subtracts Time.deltaTime until the value is 0 or below. The countdown stalls
    /// while Time.timeScale is 0.
    /// </summary>
    private float           DelayTime;

    /// <summary>
    /// Gates UpdateEnemyAircraftPartTargets; while it is false that method also drops the cached
    /// projection camera.
    /// </summary>
    private bool            IsUpdatingEnemyAircraftPartTargets = true;

    /// <summary>
    /// Written to GameManager.Instance.TutorialGoldGain in the first ENTER step and formatted into
    /// the reward popup, so both places use the same amount.
    /// </summary>
    private int             RewardGoldForTutorial = 2000; // 보상이 리스트에 등록된 값과 맞지 않을 수 있으므로 여기에 보상 값을 미리 등록시킨다.
 

    /// <summary>
    /// Puts every optional UI piece into its hidden state, skipping fields left unassigned, so
    /// nothing is shown until the first ENTER step calls ShowPopupWindow. It then binds the anchors
    /// to the battle camera and registers this component with BattleUI.
    /// </summary>
    void Start ()
    {
        if(SuccessLabel)
            SuccessLabel.gameObject.SetActive(false);

        if(BackgroundCurtain)
            BackgroundCurtain.SetActive(false);
        if(PopupBackground)
            PopupBackground.SetActive(false);

        if(UpControlSprite)
            UpControlSprite.SetActive(false);
        if(DownControlSprite)
            DownControlSprite.SetActive(false);
        if(LeftControlSprite)
            LeftControlSprite.SetActive(false);
        if(RightControlSprite)
            RightControlSprite.SetActive(false);

        if(UpControlIndicator)
            UpControlIndicator.SetActive(false);
        if(DownControlIndicator)
            DownControlIndicator.SetActive(false);
        if(LeftControlIndicator)
            LeftControlIndicator.SetActive(false);
        if(RightControlIndicator)
            RightControlIndicator.SetActive(false);

        if(LockOnGaugeIndicator)
            LockOnGaugeIndicator.SetActive(false);
        if(HPGaugeIndicator)
            HPGaugeIndicator.SetActive(false);
        if(HeatGaugeIndicator)
            HeatGaugeIndicator.SetActive(false);

        if(SpecialMissileButtonIndicator)
            SpecialMissileButtonIndicator.SetActive(false);
        if(DefaultMissileButtonIndicator)
            DefaultMissileButtonIndicator.SetActive(false);
        if(ItemButtonIndicator)
            ItemButtonIndicator.SetActive(false);
        if(DodgeButtonIndicator)
            DodgeButtonIndicator.SetActive(false);

        if(BulletCountIndicator)
            BulletCountIndicator.SetActive(false);
        if(BulletItemBuffIndicator)
            BulletItemBuffIndicator.SetActive(false);

        if(EnemyAircraftBodyIndicator)
            EnemyAircraftBodyIndicator.SetActive(false);
        if(EnemyAircraftLeftWingIndicator)
            EnemyAircraftLeftWingIndicator.SetActive(false);
        if(EnemyAircraftRightWingIndicator)
            EnemyAircraftRightWingIndicator.SetActive(false);

        // TutorialUI 하위 UIAnchor의 Camera들을 BattleUICamera에 일괄적으로 맞춰준다.
        if(GameManager.Instance.BattleUI)
        {
            UIAnchor[] tutorialUIAnchors = GetComponentsInChildren<UIAnchor>();
            foreach(UIAnchor anchor in tutorialUIAnchors)
            {
                // Each anchor found under this object is pointed at the battle UI camera, so the
                // tutorial widgets are laid out against the same camera as the battle HUD.
                anchor.uiCamera = GameManager.Instance.BattleUI.BattleUICamera;
            }

            GameManager.Instance.BattleUI.TutorialUI = this; // GameManager.Instance.BattleUI에 넣어둔 이유는, 게임 중에 TutorialUI가 파괴되었을 때 참조하는 값들을 미리 널로 만들어내기 위함
        }

        if(PopupLabel)
            PopupLabel.font.verticalSpacing = FontVerticalSpace;
    }

    /// <summary>
    /// Plays the Success sound when a SoundManager instance exists and then starts the timed label
    /// display. Both parts are independent, so a missing SoundManager only skips the sound.
    /// </summary>
    public void SuccessMessagePopup()
    {
        if(SoundManager.Instance)
            SoundManager.Instance.Play("Success");
        
        StartCoroutine(SuccessMessagePopupImplement());
    }

    /// <summary>
    /// WaitForSeconds runs on scaled time, so if a popup sets Time.timeScale to 0 within the half
    /// second, the label stays visible until time resumes.
    /// </summary>
    private IEnumerator SuccessMessagePopupImplement()
    {
        SuccessLabel.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        SuccessLabel.gameObject.SetActive(false);
    }

    /// <summary>
    /// Shows the popup pieces, replaces the label text and pauses the game. Update keeps running
    /// while time is stopped, which lets the waiting steps keep polling Fire1 while the battle
    /// stands still.
    /// </summary>
    private void ShowPopupWindow(string popupString)
    {
        if(BackgroundCurtain)
            BackgroundCurtain.SetActive(true);
        if(PopupBackground)
            PopupBackground.SetActive(true);
        if(PopupPilot)
            PopupPilot.SetActive(true);
        if(PopupLabel)
        {
            PopupLabel.gameObject.SetActive(true);
            PopupLabel.text = popupString;
        }

        // With time stopped, Time.deltaTime is 0, so any DelayTime countdown makes no progress
        // until HidePopupWindow runs.
        Time.timeScale = 0.0f;
    }

    /// <summary>
    /// With hideUI false the window stays on screen and only time resumes. Callers use this between
    /// back-to-back popups, where the next ShowPopupWindow in the same or the following frame swaps
    /// the text without the window blinking off.
    /// </summary>
    private void HidePopupWindow(bool hideUI = true)
    {
        if(hideUI)
        {
            if(BackgroundCurtain)
                BackgroundCurtain.SetActive(false);
            if(PopupBackground)
                PopupBackground.SetActive(false);
            if(PopupPilot)
                PopupPilot.SetActive(false);
            if(PopupLabel)
                PopupLabel.gameObject.SetActive(false);
        }
        // Time resumes in both branches, so a window kept on screen no longer pauses the game.
        Time.timeScale = 1.0f;
    }

    /// <summary>
    /// Places the three part indicators over the enemy aircraft while tracking is on. A projection
    /// camera must first be found through a missile in flight; until one is found, no indicator is
    /// moved.
    /// </summary>
    private void UpdateEnemyAircraftPartTargets()
    {
        if(IsUpdatingEnemyAircraftPartTargets)
        {
            if(CameraForProjectionFrom3DTo2D == null)
            {
                // FindGameObjectWithTag returns one matching object or null, so the search repeats
                // every frame until a Missile-tagged object with a MissileMove appears; after that
                // the camera is cached.
                GameObject missileObject = GameObject.FindGameObjectWithTag("Missile");
                if(missileObject)
                {
                    MissileMove missileMove = missileObject.GetComponent<MissileMove>();
                    if(missileMove)
                    {
                        CameraForProjectionFrom3DTo2D = missileMove.MissileCamera.GetComponent<Camera>();
                    }
                }
            }

            if(CameraForProjectionFrom3DTo2D)
            {
                // Read every frame, so a change of resolution is still mapped correctly.
                float dynamicScreenWidth = (float)Screen.width;
                float dynamicScreenHeight = (float)Screen.height;

                if(EnemyAircraftBodyIndicator)
                {
                    // WorldToScreenPoint gives pixels measured from the bottom-left corner; the
                    // next two lines move the origin to the screen centre and rescale the result
                    // to a 1280 by 720 layout.
                    Vector3 screenPos = CameraForProjectionFrom3DTo2D.WorldToScreenPoint(GameManager.Instance.Dodger.transform.position);
                    // Example: on a 1920x1080 screen a point at pixel (1440, 810) becomes ((1440 -
                    // 960) * 1280/1920, (810 - 540) * 720/1080) = (320, 180), half way from the
                    // centre toward the top-right corner of the layout.
                    screenPos.x = (screenPos.x - 0.5f * dynamicScreenWidth) * (1280.0f / dynamicScreenWidth);
                    screenPos.y = (screenPos.y - 0.5f * dynamicScreenHeight) * (720.0f / dynamicScreenHeight);
                    // The projected depth is discarded; every indicator sits at a fixed local z of
                    // 10.
                    screenPos.z = 10.0f;
                    EnemyAircraftBodyIndicator.transform.localPosition = screenPos;
                }

                if(EnemyAircraftLeftWingIndicator)
                {
                    // The left wing point is 3 units along the aircraft's negative right axis and
                    // 0.5 units along its up axis, so the marker follows the aircraft's heading
                    // and roll.
                    Vector3 screenPos = CameraForProjectionFrom3DTo2D.WorldToScreenPoint(GameManager.Instance.Dodger.transform.position + GameManager.Instance.Dodger.transform.right * -3.0f + GameManager.Instance.Dodger.transform.up * 0.5f);
                    screenPos.x = (screenPos.x - 0.5f * dynamicScreenWidth) * (1280.0f / dynamicScreenWidth);
                    screenPos.y = (screenPos.y - 0.5f * dynamicScreenHeight) * (720.0f / dynamicScreenHeight);
                    screenPos.z = 10.0f;
                    EnemyAircraftLeftWingIndicator.transform.localPosition = screenPos;
                }

                if(EnemyAircraftRightWingIndicator)
                {
                    // Mirror of the left wing: +3 along the right axis with the same 0.5 lift.
                    Vector3 screenPos = CameraForProjectionFrom3DTo2D.WorldToScreenPoint(GameManager.Instance.Dodger.transform.position + GameManager.Instance.Dodger.transform.right * 3.0f + GameManager.Instance.Dodger.transform.up * 0.5f);
                    screenPos.x = (screenPos.x - 0.5f * dynamicScreenWidth) * (1280.0f / dynamicScreenWidth);
                    screenPos.y = (screenPos.y - 0.5f * dynamicScreenHeight) * (720.0f / dynamicScreenHeight);
                    screenPos.z = 10.0f;
                    EnemyAircraftRightWingIndicator.transform.localPosition = screenPos;
                }
            }
        }
        else
        {
            CameraForProjectionFrom3DTo2D = null; // UI 컨트롤 소실시 발생하는 에러 방지
        }
    }

    /// <summary>
    /// Runs every frame, including while a popup has stopped time. Part tracking is updated before
    /// the stage handler, so the indicators are already placed when a step turns them on.
    /// </summary>
    void Update()
    {
        if(GameManager.Instance.BattleUI) // 특정 상황에 다이얼로그 띄우기
        {
            UpdateEnemyAircraftPartTargets();

            // Only one stage handler runs per frame; when a handler changes CurrentStage, the new
            // stage's handler starts on the next frame.
            switch(CurrentStage)
            {
            case TrainingStage.ENTER:
                UpdateEnterStage();
                break;

            case TrainingStage.AIMING:
                UpdateAimingStage();
                break;

            case TrainingStage.SHOOTING:
                UpdateShootingStage();
                break;

            case TrainingStage.SIMULATION:
                UpdateSimulationStage();
                break;

            case TrainingStage.REWARD:
                UpdatgeRewardStage();
                break;

            case TrainingStage.END:
                UpdateEndStage();
                break;

            }
        }
        else // BattleUI 객체가 파괴가 되었으면 TutorialUI 객체도 파괴해줘야 에러 발생을 방지할 수 있다. (게임 오버, 챔피언 도전시 1:1 결투 진입 때만 해당, 씬 전환 없이 패배를 했을 때 그렇다.)
        {
            Destroy(this.gameObject);
        }
    }

    //===============================================================
    private void UpdateEnterStage()
    {
        // Nothing advances while the game is over. The four training handlers start with this
        // check; the reward and end handlers do not.
        if(GameManager.Instance.IsGameOver())
            return;

        // Steps come in pairs: an even step shows a popup once and advances at once, and the odd
        // step after it waits for Fire1. Because GetButtonDown is true only on the frame of the
        // press, one press cannot both close a popup and dismiss the next.
        switch(EnterStageSequence)
        {
        case 0:
            // Step 0 runs once and sets up the solo drill: no countdown, slow enemy turning,
            // player guns off, reduced ammo, missiles and lock-on off, enemy aircraft hidden and
            // both HP pools reset.
            GameManager.Instance.TutorialGoldGain = RewardGoldForTutorial;

            GameManager.Instance.CountdownTime = -1.0f; // 카운트다운 없음

            GameManager.Instance.DodgerController.TurnSpeed = 5.0f;
            GameManager.Instance.PlayerTurretScript.DeactivateGurFires(); // 미사일 획득과 사격 게이지 축적을 유도하려면 플레이어의 기관총 사격을 막아야 한다.

            // 주의할 점 : 터렛 업그레이드에 따라 변경되는 값들(탄약 수, 탄약 최대 수, 소비되는 열량, 발사 주기)들이 있다.
            int GunFireCount = 2 + GameManager.Instance.PlayerTurretScript.ExtraGunFireList.Count; // 기본 2개 + 급수 업그레이드에 의한 개수
            // Integer division shares about 100 rounds among all guns. With one extra gun, 3 guns
            // get 33 each, 99 in total, and the remainder is dropped.
            int BulletCount = 100 / GunFireCount;
            GameManager.Instance.PlayerTurretScript.LeftGunFire.BulletCount = BulletCount;
            // Setting the maximum to the same value makes each gun start full; the same pattern
            // repeats for the right gun and the extra guns.
            GameManager.Instance.PlayerTurretScript.LeftGunFire.BulletMaxCount = BulletCount;
            GameManager.Instance.PlayerTurretScript.RightGunFire.BulletCount = BulletCount;
            GameManager.Instance.PlayerTurretScript.RightGunFire.BulletMaxCount = BulletCount;
            foreach(GunFire extraGunFire in GameManager.Instance.PlayerTurretScript.ExtraGunFireList)
            {
                extraGunFire.BulletCount = BulletCount;
                extraGunFire.BulletMaxCount = BulletCount;
            }

            GameManager.Instance.PlayerMissileLauncherScript.gameObject.SetActive(false); // 미사일을 사용하지 않고 기관총으로 잡는 미션을 수행하려면 먼저 미사일을 발사할 수 없게 만들어야 한다.
            GameManager.Instance.PlayerLockOnBoxScript.gameObject.SetActive(false); // 마찬가지로 락온도 막는다.
            GameManager.Instance.EnemyAircraftScript.gameObject.SetActive(false); // 튜토리얼 솔로플레이라서 상대방 비행기를 꺼줘야 한다.
            // Both the current and the original maximum are set, giving 10000 HP to the player and
            // 5000 to the enemy; the SetAirCraftHP calls then fill each side to its new maximum.
            GameManager.Instance.PlayerAircraftScript.AirCraftMaxHP = GameManager.Instance.PlayerAircraftScript.AirCraftOriginalMaxHP = 10000;
            GameManager.Instance.EnemyAircraftScript.AirCraftMaxHP = GameManager.Instance.EnemyAircraftScript.AirCraftOriginalMaxHP = 5000;
            GameManager.Instance.PlayerAircraftScript.SetAirCraftHP(GameManager.Instance.PlayerAircraftScript.AirCraftMaxHP);
            GameManager.Instance.EnemyAircraftScript.SetAirCraftHP(GameManager.Instance.EnemyAircraftScript.AirCraftMaxHP);
            GameManager.Instance.HasBulletItem = false;
            if(GameManager.Instance.BattleUI)
                GameManager.Instance.BattleUI.ShowPlayerBulletBuffIcon(false, 1);
            if(GameManager.Instance.BattleUI.EnemyCenterHPBarUISet)
                GameManager.Instance.BattleUI.EnemyCenterHPBarUISet.SetActive(false); // 상대방 체력바 숨김

            // The localized greeting receives the player's nickname as its first format argument.
            ShowPopupWindow(string.Format(StringDictionary.GetString("FTE_Tutorial_102_000"), PlayerInfomation.Instance.Nickname)); // 전장 진입 인사

            ++EnterStageSequence;
            break;

        case 1:
            if(Input.GetButtonDown("Fire1")) // 진행
            {
                // The window stays up; step 2 puts the next text into it on the following frame.
                HidePopupWindow(false);
                ++EnterStageSequence;
            }
            break;
        
        case 2:
            ShowPopupWindow(StringDictionary.GetString("FTE_Tutorial_102_001")); // 기관총 연습 안내
            ++EnterStageSequence;
            break;

        case 3:
            if(Input.GetButtonDown("Fire1")) // 진행
            {
                HidePopupWindow(false);
                ++EnterStageSequence;
            }
            break;

        case 4:
            ShowPopupWindow(string.Format(StringDictionary.GetString("FTE_Tutorial_102_002"))); // 기관총 사격 버튼 조작 설명
            ++EnterStageSequence;
            break;

        case 5:
            if(Input.GetButtonDown("Fire1")) // 진행
            {
                // A full hide closes the window before the aiming stage starts with its own popup
                // on the next frame.
                HidePopupWindow(true);
                CurrentStage = TrainingStage.AIMING;
            }
            break;
        
        }
    }

    private void UpdateAimingStage()
    {
        if(GameManager.Instance.IsGameOver())
            return;

        // Four lock-on drills follow, in the order up, down, left, right. Each one offsets the
        // aim, restarts the lock-on box from a released state with zero time, and succeeds once
        // AccumulatedLockOnTime exceeds 1 second.
        switch(AimingStageSequence)
        {
        case 0:
            // The up and down sprites stay visible through the explanation popups of steps 0 to 4
            // and are hidden when the first drill starts in step 5.
            if(UpControlSprite)
                UpControlSprite.SetActive(true);
            if(DownControlSprite)
                DownControlSprite.SetActive(true);

            ShowPopupWindow(string.Format(StringDictionary.GetString("FTE_Tutorial_102_003"))); // 적기 조준을 위한 조작법 설명
            ++AimingStageSequence;
            break;

        case 1:
            if(Input.GetButtonDown("Fire1")) // 진행
            {
                HidePopupWindow(false);
                ++AimingStageSequence;
            }
            break;

        case 2:
            ShowPopupWindow(string.Format(StringDictionary.GetString("FTE_Tutorial_102_004"))); // 이제 적기를 겨냥해 봅시다. 일단 위쪽을 조준해 봅시다!
            ++AimingStageSequence;
            break;

        case 3:
            if(Input.GetButtonDown("Fire1")) // 진행
            {
                HidePopupWindow(false);
                ++AimingStageSequence;
            }
            break;

        case 4:
            ShowPopupWindow(string.Format(StringDictionary.GetString("FTE_Tutorial_102_005"))); // 화살표 그림을 보고 누르고 있으면서 반응을 체험해 보라는 식의 설명
            ++AimingStageSequence;
            break;

        case 5:
            if(Input.GetButtonDown("Fire1")) // 진행
            {
                HidePopupWindow(true);
                
                // 위 조작 가이드 화살표 표시, 조작 그림 숨김
                if(UpControlIndicator)
                    UpControlIndicator.SetActive(true);
                if(UpControlSprite)
                    UpControlSprite.SetActive(false);
                if(DownControlSprite)
                    DownControlSprite.SetActive(false);

                // The enemy aircraft hidden in ENTER reappears for the drills, with IsEnableFire
                // cleared on all its guns and its missile launcher inactive.
                GameManager.Instance.EnemyAircraftScript.gameObject.SetActive(true); // 상대방 비행기 활성화
                GameManager.Instance.EnemyLeftGunFireScript.IsEnableFire = false; // 상대방 사격 금지
                GameManager.Instance.EnemyRightGunFireScript.IsEnableFire = false;
                foreach(GunFire extraGunFire in GameManager.Instance.EnemyExtraGunFireScriptList)
                {
                    extraGunFire.IsEnableFire = false;
                }
                GameManager.Instance.EnemyMissileLauncherScript.gameObject.SetActive(false);

                // Target and current offsets are written with the same value in every drill, so
                // the two agree from the first frame of the drill.
                GameManager.Instance.PlayerAimControllerScript.TargetUpDownAngleOffset = 25.0f; // 조금 위쪽에서 표적이 사각박스 안에 들어올 수 있도록 이동...
                GameManager.Instance.PlayerAimControllerScript.UpDownAngleOffset = 25.0f;
                GameManager.Instance.PlayerAimControllerScript.TargetLeftRightAngleOffset = 0.0f;
                GameManager.Instance.PlayerAimControllerScript.LeftRightAngleOffset = 0.0f;

                // The lock-on box switched off in ENTER is reactivated here; clearing its time and
                // releasing any lock makes the drill start from zero.
                GameManager.Instance.PlayerLockOnBoxScript.gameObject.SetActive(true);
                GameManager.Instance.PlayerLockOnBoxScript.AccumulatedLockOnTime = 0.0f; // 혹시 남아 있을 지 모르니 요거
                GameManager.Instance.PlayerLockOnBoxScript.ForceLockOnRelease(); // 일단 강제로 릴리즈

                if(GameManager.Instance.BattleUI.EnemyCenterHPBarUISet)
                    GameManager.Instance.BattleUI.EnemyCenterHPBarUISet.SetActive(true); // 상대방 체력바 다시 보이게 설정

                ++AimingStageSequence;
            }
            break;

        case 6:
            // Strictly greater than 1.0: more than one second of accumulated lock-on completes the
            // drill.
            if(GameManager.Instance.PlayerLockOnBoxScript.AccumulatedLockOnTime > 1.0f)
            {
                SuccessMessagePopup(); // 중앙에 SUCCESS 띄우기

                // 위 조작 가이드 숨김
                if(UpControlIndicator)
                    UpControlIndicator.SetActive(false);

                GameManager.Instance.PlayerLockOnBoxScript.ForceLockOnRelease(); // 락해제 메소드를 호출하지 않으면 잘못된 위치에서 락이 온되었다가 해제되었다가 하는 버그 발생...
                
                GameManager.Instance.PlayerLockOnBoxScript.AccumulatedLockOnTime = 0.0f; // 조준 성공 후에는 연습을 위해 쌓인 락온값을 초기화
                // Turning the box off between drills keeps lock-on time from building up while the
                // next offset is applied.
                GameManager.Instance.PlayerLockOnBoxScript.gameObject.SetActive(false); // 락온은 다음 단계 진입 시 다시 설정됨

                ++AimingStageSequence;
            }
            break;


        case 7:
            
            // 아래 조작 가이드 그림 보이게 함
            if(DownControlIndicator)
                DownControlIndicator.SetActive(true);

            // A negative offset mirrors the up drill on the other side.
            GameManager.Instance.PlayerAimControllerScript.TargetUpDownAngleOffset = -25.0f; // 아래쪽에서 표적이 나타나도록 보정
            GameManager.Instance.PlayerAimControllerScript.UpDownAngleOffset = -25.0f;
            GameManager.Instance.PlayerAimControllerScript.TargetLeftRightAngleOffset = 0.0f;
            GameManager.Instance.PlayerAimControllerScript.LeftRightAngleOffset = 0.0f;

            GameManager.Instance.PlayerLockOnBoxScript.gameObject.SetActive(true);
            GameManager.Instance.PlayerLockOnBoxScript.AccumulatedLockOnTime = 0.0f; // 혹시 남아 있을 지 모르니 요거
            GameManager.Instance.PlayerLockOnBoxScript.ForceLockOnRelease(); // 새로 표적을 잡을 테니 강제로 릴리즈

            ++AimingStageSequence;
            break;

        case 8:
            if(GameManager.Instance.PlayerLockOnBoxScript.AccumulatedLockOnTime > 1.0f)
            {
                SuccessMessagePopup(); // 중앙에 SUCCESS 띄우기

                // 아래 조작 가이드 숨김
                if(DownControlIndicator)
                    DownControlIndicator.SetActive(false);

                GameManager.Instance.PlayerLockOnBoxScript.ForceLockOnRelease(); // 락해제 메소드를 호출하지 않으면 잘못된 위치에서 락이 온되었다가 해제되었다가 하는 버그 발생...
                
                GameManager.Instance.PlayerLockOnBoxScript.AccumulatedLockOnTime = 0.0f; // 조준 성공 후에는 연습을 위해 쌓인 락온값을 초기화
                GameManager.Instance.PlayerLockOnBoxScript.gameObject.SetActive(false); // 락온은 다음 단계 진입 시 다시 설정됨

                ++AimingStageSequence;
                // The one-second pause lets the success label play before the left-right
                // explanation appears.
                DelayTime = 1.0f; // 다음 설명 전에 살짝 시간 지연을...
            }
            break;
        
        case 9:

            // At 60 frames a second and a DelayTime of 1.0, this branch runs about 60 times before
            // the sprites and popup appear.
            if(DelayTime > 0.0f)
            {
                DelayTime -= Time.deltaTime;
            }
            else
            {
                // 좌우 조작 가이드 그림 보이게 함
                if(LeftControlSprite)
                    LeftControlSprite.SetActive(true);
                if(RightControlSprite)
                    RightControlSprite.SetActive(true);

                ShowPopupWindow(string.Format(StringDictionary.GetString("FTE_Tutorial_102_006"))); // 좌우 조준 해 보라는 메시지 출력
                
                ++AimingStageSequence;
            }
            break;

        case 10:
            if(Input.GetButtonDown("Fire1")) // 진행
            {
                HidePopupWindow(false);
                ++AimingStageSequence;
            }
            break;

        case 11:
            ShowPopupWindow(string.Format(StringDictionary.GetString("FTE_Tutorial_102_007"))); // 화살표 그림을 보고 누르고 있으면서 반응을 체험해 보라는 식의 설명
            ++AimingStageSequence;
            break;

        case 12:
            if(Input.GetButtonDown("Fire1")) // 진행
            {
                HidePopupWindow(true);
                
                // 왼쪽 조작 가이드 화살표 표시, 조작 그림 숨김
                if(LeftControlIndicator)
                    LeftControlIndicator.SetActive(true);
                if(LeftControlSprite)
                    LeftControlSprite.SetActive(false);
                if(RightControlSprite)
                    RightControlSprite.SetActive(false);

                GameManager.Instance.PlayerAimControllerScript.TargetUpDownAngleOffset = 0.0f;
                GameManager.Instance.PlayerAimControllerScript.UpDownAngleOffset = 0.0f;
                // Sideways drill: the offset is 40 here and -40 in step 14, with the vertical
                // offset held at 0.
                GameManager.Instance.PlayerAimControllerScript.TargetLeftRightAngleOffset = 40.0f; // 좌우 40도 보정
                GameManager.Instance.PlayerAimControllerScript.LeftRightAngleOffset = 40.0f;

                GameManager.Instance.PlayerLockOnBoxScript.gameObject.SetActive(true);
                GameManager.Instance.PlayerLockOnBoxScript.AccumulatedLockOnTime = 0.0f; // 혹시 남아 있을 지 모르니 요거
                GameManager.Instance.PlayerLockOnBoxScript.ForceLockOnRelease(); // 일단 강제로 릴리즈

                ++AimingStageSequence;
            }
            break;

        case 13:
            if(GameManager.Instance.PlayerLockOnBoxScript.AccumulatedLockOnTime > 1.0f)
            {
                SuccessMessagePopup(); // 중앙에 다시 SUCCESS

                // 왼쪽 조작 가이드 숨김
                if(LeftControlIndicator)
                    LeftControlIndicator.SetActive(false);

                GameManager.Instance.PlayerLockOnBoxScript.ForceLockOnRelease(); // 락해제 메소드를 호출하지 않으면 잘못된 위치에서 락이 온되었다가 해제되었다가 하는 버그 발생...
                
                GameManager.Instance.PlayerLockOnBoxScript.AccumulatedLockOnTime = 0.0f; // 조준 성공 후에는 연습을 위해 쌓인 락온값을 초기화
                GameManager.Instance.PlayerLockOnBoxScript.gameObject.SetActive(false); // 락온은 다음 단계 진입 시 다시 설정됨

                ++AimingStageSequence;
            }
            break;


        case 14:
            
            // 조작 가이드 화살표 보이게 함
            if(RightControlIndicator)
                RightControlIndicator.SetActive(true); // 반대편도 보여준다.

            GameManager.Instance.PlayerAimControllerScript.TargetUpDownAngleOffset = 0.0f;
            GameManager.Instance.PlayerAimControllerScript.UpDownAngleOffset = 0.0f;
            GameManager.Instance.PlayerAimControllerScript.TargetLeftRightAngleOffset = -40.0f; // 반대 방향 40도 보정
            GameManager.Instance.PlayerAimControllerScript.LeftRightAngleOffset = -40.0f;

            GameManager.Instance.PlayerLockOnBoxScript.gameObject.SetActive(true);
            GameManager.Instance.PlayerLockOnBoxScript.AccumulatedLockOnTime = 0.0f; // 혹시 남아 있을 지 모르니 요거
            GameManager.Instance.PlayerLockOnBoxScript.ForceLockOnRelease(); // 새로 표적을 잡을 테니 강제로 릴리즈

            ++AimingStageSequence;
            break;

        case 15:
            if(GameManager.Instance.PlayerLockOnBoxScript.AccumulatedLockOnTime > 1.0f)
            {
                SuccessMessagePopup(); // 중앙에 SUCCESS

                // 조작 가이드 숨김
                if(RightControlIndicator)
                    RightControlIndicator.SetActive(false);

                // After the last drill all offsets return to 0; unlike the earlier drills, the
                // lock-on box is left active from here on.
                GameManager.Instance.PlayerAimControllerScript.TargetUpDownAngleOffset = 0.0f;
                GameManager.Instance.PlayerAimControllerScript.UpDownAngleOffset = 0.0f;
                GameManager.Instance.PlayerAimControllerScript.TargetLeftRightAngleOffset = 0.0f; // 정면 보정값 해제
                GameManager.Instance.PlayerAimControllerScript.LeftRightAngleOffset = 0.0f;

                GameManager.Instance.PlayerLockOnBoxScript.AccumulatedLockOnTime = 0.0f; // 조준 성공 후에는 연습을 위해 쌓인 락온값을 초기화

                ++AimingStageSequence;
                DelayTime = 1.0f; // 다음 설명 전에 살짝 시간 지연을...
            }
            break;

        case 16:
            GameManager.Instance.PlayerLockOnBoxScript.AccumulatedLockOnTime = 0.0f; // 설명 중에는 락온이 쌓이지 않도록 함

            if(DelayTime > 0.0f)
            {
                DelayTime -= Time.deltaTime;
            }
            else
            {
                ShowPopupWindow(string.Format(StringDictionary.GetString("FTE_Tutorial_102_008"))); // 조준과 각종 설명
                ++AimingStageSequence;
            }
            break;

        case 17:
            // As in step 16, lock-on time is zeroed on every frame of these explanation steps, so
            // none carries over into the shooting stage, which keeps doing the same through its
            // step 12.
            GameManager.Instance.PlayerLockOnBoxScript.AccumulatedLockOnTime = 0.0f; 

            if(Input.GetButtonDown("Fire1")) // 진행
            {
                HidePopupWindow(false);
                ++AimingStageSequence;
            }
            break;

        case 18:
            GameManager.Instance.PlayerLockOnBoxScript.AccumulatedLockOnTime = 0.0f; 
            ShowPopupWindow(string.Format(StringDictionary.GetString("FTE_Tutorial_102_009"))); // 조준 시전 설명
            ++AimingStageSequence;
            break;

        case 19:
            GameManager.Instance.PlayerLockOnBoxScript.AccumulatedLockOnTime = 0.0f;
            if(Input.GetButtonDown("Fire1")) // 진행
            {
                HidePopupWindow(false);
                // Only the time pause is lifted; the window stays up, and the first SHOOTING step
                // writes new text into it on the next frame.
                CurrentStage = TrainingStage.SHOOTING;
            }
            break;

        }
    }

    private void UpdateShootingStage()
    {
        if(GameManager.Instance.IsGameOver())
            return;

        // Runs every frame of the stage, before the current step, so the missile-ready label stays
        // hidden throughout shooting practice.
        if(GameManager.Instance.BattleUI.MissileReadyLabelUI)
            GameManager.Instance.BattleUI.MissileReadyLabelUI.gameObject.SetActive(false); // 미사일 발사 신호 강제로 가리기...

        // Steps 0 to 12 cover machine guns, heat and ammo, and zero AccumulatedLockOnTime every
        // frame; steps 13 to 35 cover missiles. Many waiting steps refill the enemy's HP on each
        // frame, so practice hits do not wear it down.
        switch(ShootingStageSequence)
        {
        case 0:
            GameManager.Instance.PlayerLockOnBoxScript.AccumulatedLockOnTime = 0.0f;
            ShowPopupWindow(string.Format(StringDictionary.GetString("FTE_Tutorial_102_010"))); // 교전할 준비가 다 됐다 축하 메시지
            ++ShootingStageSequence;
            break;

        case 1:
            GameManager.Instance.PlayerLockOnBoxScript.AccumulatedLockOnTime = 0.0f;
            if(Input.GetButtonDown("Fire1")) // 진행
            {
                HidePopupWindow(false);
                ++ShootingStageSequence;
            }
            break;

        case 2:
            GameManager.Instance.PlayerLockOnBoxScript.AccumulatedLockOnTime = 0.0f;
            ShowPopupWindow(string.Format(StringDictionary.GetString("FTE_Tutorial_102_011"))); // 열기 게이지 설명
            ++ShootingStageSequence;
            break;

        case 3:
            GameManager.Instance.PlayerLockOnBoxScript.AccumulatedLockOnTime = 0.0f;
            if(Input.GetButtonDown("Fire1")) // 진행
            {
                HidePopupWindow(true);

                // 사격 연습을 위해 적기 선회 속도 설정 & 기관총 사격 허용
                GameManager.Instance.DodgerController.TurnSpeed = 5.0f;
                // The player's guns, switched off in the first ENTER step, are turned back on
                // here.
                GameManager.Instance.PlayerTurretScript.ActivateGunFires();

                // 과열을 빨리 경험하도록 최대 열량을 낮추고, 방열하지 않도록 조치...
                GameManager.Instance.BattleUI.HeatGaugeBarUI.SetMaxHeatValue(3.0f);
                // A max heat of 3 with a CoolSpeed of 0 means continued firing can only raise the
                // heat, which is what step 6 waits for.
                GameManager.Instance.BattleUI.HeatGaugeBarUI.CoolSpeed = 0.0f;
                
                GameManager.Instance.PlayerLockOnBoxScript.LaunchCostTime = 3.0f; // 미사일 락온 요구 시간도 짧게 함 (3초)
                GameManager.Instance.PlayerLockOnBoxScript.AccumulatedLockOnTime = 0.0f;

                ++ShootingStageSequence;
            }
            break;

        case 4:
            GameManager.Instance.PlayerLockOnBoxScript.AccumulatedLockOnTime = 0.0f;
            ShowPopupWindow(string.Format(StringDictionary.GetString("FTE_Tutorial_102_012"))); // 사격 설명
            ++ShootingStageSequence;
            break;

        case 5:
            GameManager.Instance.PlayerLockOnBoxScript.AccumulatedLockOnTime = 0.0f;
            if(Input.GetButtonDown("Fire1")) // 진행
            {
                HidePopupWindow(true);
                ++ShootingStageSequence;
            }
            break;

        // Step 6 refills the enemy and waits until the heat gauge reports overheating; no popup
        // appears before that.
        case 6:
            GameManager.Instance.PlayerLockOnBoxScript.AccumulatedLockOnTime = 0.0f;

            // 이 타이밍에 상대방 비행기 체력 다시 충만시키도록...
            GameManager.Instance.EnemyAircraftScript.SetAirCraftHP(GameManager.Instance.EnemyAircraftScript.AirCraftMaxHP);

            // 열량 게이지가 과열되면
            if(GameManager.Instance.BattleUI.HeatGaugeBarUI.IsOverheating())
            {
                if(HeatGaugeIndicator)
                    HeatGaugeIndicator.SetActive(true); // 열량 게이지에 주의를 환기시킨다

                ShowPopupWindow(string.Format(StringDictionary.GetString("FTE_Tutorial_102_013"))); // 화살표 그림을 보고 몇 마디 하자
                ++ShootingStageSequence;
            }
            break;

        case 7:
            GameManager.Instance.PlayerLockOnBoxScript.AccumulatedLockOnTime = 0.0f;
            if(Input.GetButtonDown("Fire1")) // 진행
            {
                HidePopupWindow(true);
                // EquipItem1 must be set first, because the sprite lookup below and the item-name
                // lookup in step 8 are both keyed by it.
                PlayerInfomation.Instance.EquipItem1 = 4000200; // 아이템 사용을 위해 먼저 세팅해준다.

                
                UIButtonMessage itemButton = GameManager.Instance.BattleUI.Item1ButtonUI.GetComponent<UIButtonMessage>();
                // Enabling the UIButtonMessage makes the item button respond; step 9 treats the
                // button being disabled again as the sign that the item was used.
                itemButton.enabled = true;

                GameManager.Instance.BattleUI.Item1Sprite.gameObject.SetActive(true);
                GameManager.Instance.BattleUI.Item1Sprite.spriteName = DataTable.Instance.m_mapItemInnerShop[PlayerInfomation.Instance.EquipItem1].Sresource;

                ++ShootingStageSequence;
            }
            break;

        case 8:
            GameManager.Instance.PlayerLockOnBoxScript.AccumulatedLockOnTime = 0.0f;
            if(HeatGaugeIndicator)
                HeatGaugeIndicator.SetActive(false);
            if(ItemButtonIndicator) // 아이템 사용하는 그림 보여줌.
                ItemButtonIndicator.SetActive(true);

            string itemName = StringDictionary.GetString(DataTable.Instance.m_mapItemBase[PlayerInfomation.Instance.EquipItem1].NameID);

            ShowPopupWindow(string.Format(StringDictionary.GetString("FTE_Tutorial_102_014"), itemName)); // 아이템 사용 안내
            ++ShootingStageSequence;
            break;

        case 9:
            GameManager.Instance.PlayerLockOnBoxScript.AccumulatedLockOnTime = 0.0f;

            GameManager.Instance.BattleUI.ShowUserControlUI();

            UIButtonMessage tempItemButton = GameManager.Instance.BattleUI.Item1ButtonUI.GetComponent<UIButtonMessage>(); // 아이템을 사용하면 다음 대사로 넘어가기
            // The popup from step 8 is still open with time paused, so this check keeps polling
            // until the item button is used and disabled.
            if(!tempItemButton.enabled) // 버튼이 비활성화됨, 즉 아이템을 사용했음
            {
                HidePopupWindow(true);

                if(ItemButtonIndicator) // 아이템 사용하는 그림 감춤.
                    ItemButtonIndicator.SetActive(false);

                // 방열량 복구
                GameManager.Instance.BattleUI.HeatGaugeBarUI.SetMaxHeatValue(5.0f);
                // With the max heat of 5 set just above, cooling at 2 is restored for the rest of
                // the shooting stage.
                GameManager.Instance.BattleUI.HeatGaugeBarUI.CoolSpeed = 2.0f;

                
                ++ShootingStageSequence;
            }
            break;

        case 10:
            GameManager.Instance.PlayerLockOnBoxScript.AccumulatedLockOnTime = 0.0f;

            // 또 체력 채우기
            GameManager.Instance.EnemyAircraftScript.SetAirCraftHP(GameManager.Instance.EnemyAircraftScript.AirCraftMaxHP);

            // Waits until BattleUI.BulletCount reaches 0; with the 100-round split from ENTER,
            // this comes after roughly 100 rounds across all guns.
            if(GameManager.Instance.BattleUI.BulletCount <= 0) // 총알 다 떨어지면
            {
                if(BulletCountIndicator) // 총알이 없어요 메시지 보여줌.
                    BulletCountIndicator.SetActive(true);

                string BulletOutOfStringContent = StringDictionary.GetString("FTE_Tutorial_102_015");

                ShowPopupWindow(string.Format(BulletOutOfStringContent)); // 탄약 소진 설명
                ++ShootingStageSequence;
            }
            break;

        case 11:
            GameManager.Instance.PlayerLockOnBoxScript.AccumulatedLockOnTime = 0.0f;
            if(Input.GetButtonDown("Fire1")) // 진행
            {
                // The bullet buff icon is turned on only to illustrate the message; the ammo
                // itself is refilled in step 12, which also turns the icon off again.
                HidePopupWindow(false);

                // 총알 아이템 사용 조치...
                GameManager.Instance.BattleUI.ShowPlayerBulletBuffIcon(true, 1);
                if(BulletCountIndicator) // 방금 전 총알이 없어요 메시지 지우기.
                    BulletCountIndicator.SetActive(false);
                if(BulletItemBuffIndicator) // 총알 보충할 수 있는 총알 박스 그림 아이콘 출력
                    BulletItemBuffIndicator.SetActive(true);

                string BulletOutOfStringContent = StringDictionary.GetString("FTE_Tutorial_102_016");

                ShowPopupWindow(string.Format(BulletOutOfStringContent));
                ++ShootingStageSequence;
            }
            break;

        case 12:
            GameManager.Instance.PlayerLockOnBoxScript.AccumulatedLockOnTime = 0.0f;
            if(Input.GetButtonDown("Fire1")) // 진행
            {
                if(BulletItemBuffIndicator) // 방금 전 총알이 획득 가능함을 의미하는 아이콘 지우기.
                    BulletItemBuffIndicator.SetActive(false);

                HidePopupWindow(false);

                // 총알 아이템 사용 버프 종료 조치...
                GameManager.Instance.BattleUI.ShowPlayerBulletBuffIcon(false, 1);

                // 기관총 총알 보충(보유 갯수와 최대값 똑같이 설정함)
                int GunFireCount = 2 + GameManager.Instance.PlayerTurretScript.ExtraGunFireList.Count; // 기본 2개 + 급수 업그레이드에 의한 개수
                // Same 100-round split as in the ENTER setup, which refills every gun to full.
                int BulletCount = 100 / GunFireCount;
                GameManager.Instance.PlayerTurretScript.LeftGunFire.BulletCount = BulletCount;
                GameManager.Instance.PlayerTurretScript.LeftGunFire.BulletMaxCount = BulletCount;
                GameManager.Instance.PlayerTurretScript.RightGunFire.BulletCount = BulletCount;
                GameManager.Instance.PlayerTurretScript.RightGunFire.BulletMaxCount = BulletCount;
                foreach(GunFire extraGunFire in GameManager.Instance.PlayerTurretScript.ExtraGunFireList)
                {
                    extraGunFire.BulletCount = BulletCount;
                    extraGunFire.BulletMaxCount = BulletCount;
                }

                string BulletOutOfStringContent = StringDictionary.GetString("FTE_Tutorial_102_017");

                ShowPopupWindow(string.Format(BulletOutOfStringContent));
                ++ShootingStageSequence;
            }
            break;

        case 13:
            if(Input.GetButtonDown("Fire1")) // 진행
            {
                HidePopupWindow(true);
                // The enemy now turns four times faster than during gunnery, 20 against 5.
                GameManager.Instance.DodgerController.TurnSpeed = 20.0f;

                // 미사일 활성화, 적기의 미사일 회피 확률 0
                GameManager.Instance.PlayerMissileLauncherScript.gameObject.SetActive(true);
                // Dodge chance stays 0 through the missile drills and is raised to 10 only in the
                // simulation setup.
                GameManager.Instance.PlayerMissileLauncherScript.EnemyMissileDodgePossibility = 0;

                // 락온 시간을 짧게 조정...
                GameManager.Instance.PlayerLockOnBoxScript.gameObject.SetActive(true);
                GameManager.Instance.PlayerLockOnBoxScript.LaunchCostTime = 3.0f; // 미사일 락온 요구 시간도 짧게 함 (3초)
                GameManager.Instance.PlayerLockOnBoxScript.AccumulatedLockOnTime = 0.0f;
                ++ShootingStageSequence;
            }
            break;

        case 14:
            // 또 체력 채우기
            GameManager.Instance.EnemyAircraftScript.SetAirCraftHP(GameManager.Instance.EnemyAircraftScript.AirCraftMaxHP);

            // Once more than a second of lock-on builds up, the lock-on gauge highlight and its
            // explanation appear.
            if(GameManager.Instance.PlayerLockOnBoxScript.AccumulatedLockOnTime > 1.0f)
            {
                if(LockOnGaugeIndicator)
                    LockOnGaugeIndicator.SetActive(true); // 락온 게이지 봐봐

                ShowPopupWindow(string.Format(StringDictionary.GetString("FTE_Tutorial_102_018"))); // 화살표 그림을 보고 몇 마디 하자
                ++ShootingStageSequence;
            }
            break;

        case 15:
            if(Input.GetButtonDown("Fire1")) // 진행
            {
                HidePopupWindow(false);

                // Hiding with false and showing again swaps the text within the same frame while
                // the window stays open.
                ShowPopupWindow(string.Format(StringDictionary.GetString("FTE_Tutorial_102_019")));
                ++ShootingStageSequence;
            }
            break;

        case 16:
            if(Input.GetButtonDown("Fire1")) // 진행
            {
                HidePopupWindow(true);
                if(LockOnGaugeIndicator) // 락온 게이지 화살표 감춤...
                    LockOnGaugeIndicator.SetActive(false);

                // Tracking resumes for the part markers shown in steps 19 and 20; the markers move
                // only after a projection camera has been found through a missile.
                IsUpdatingEnemyAircraftPartTargets = true; // 적기 부위별 명중 타겟 업데이트 재개...
                ++ShootingStageSequence;
            }
            break;

        case 17:
            // 또 체력 채우기
            GameManager.Instance.EnemyAircraftScript.SetAirCraftHP(GameManager.Instance.EnemyAircraftScript.AirCraftMaxHP);

            // Waits for the full LaunchCostTime, 3 seconds as set in step 13, using >= rather than
            // the > 1.0 check used before.
            if(GameManager.Instance.PlayerLockOnBoxScript.AccumulatedLockOnTime >= GameManager.Instance.PlayerLockOnBoxScript.LaunchCostTime)
            {
                if(DefaultMissileButtonIndicator) // 미사일 발사 버튼 그림 보여줌.
                    DefaultMissileButtonIndicator.SetActive(true);
                
                // 락온 게이지 충전 완료... 이제 발사 가능한 사실 알려줌~
                ShowPopupWindow(StringDictionary.GetString("FTE_Tutorial_102_020")); // 화살표 그림을 보고 몇 마디 하자
                ++ShootingStageSequence;
            }
            break;

        case 18:
            // Moves on once AccumulatedLockOnTime falls back below LaunchCostTime. Until then the
            // popup from step 17 stays open.
            if(GameManager.Instance.PlayerLockOnBoxScript.AccumulatedLockOnTime < GameManager.Instance.PlayerLockOnBoxScript.LaunchCostTime)
            {
                HidePopupWindow(false); // 마지막 화살표 그림 잠시 숨김

                if(DefaultMissileButtonIndicator) // 방금 전 미사일 발사 버튼 그림 잠시 숨김.
                    DefaultMissileButtonIndicator.SetActive(false);

                string MissileTutorial = StringDictionary.GetString("FTE_Tutorial_102_021");

                ShowPopupWindow(string.Format(MissileTutorial));
                ++ShootingStageSequence;
            }
            break;

        case 19:
            if(Input.GetButtonDown("Fire1")) // 진행
            {
                HidePopupWindow(false);

                // 적기 날개 부위 표시
                if(EnemyAircraftBodyIndicator)
                    EnemyAircraftBodyIndicator.SetActive(false);
                if(EnemyAircraftLeftWingIndicator)
                    EnemyAircraftLeftWingIndicator.SetActive(true);
                if(EnemyAircraftRightWingIndicator)
                    EnemyAircraftRightWingIndicator.SetActive(true);

                string MissileTutorial = StringDictionary.GetString("FTE_Tutorial_102_022");

                ShowPopupWindow(string.Format(MissileTutorial));
                ++ShootingStageSequence;
                DelayTime = 0.5f; // 조준 위치 적응 시간...
            }
            break;

        case 20:
            if(Input.GetButtonDown("Fire1")) // 진행
            {
                HidePopupWindow(false);

                // 적기 몸체 부위 표시
                if(EnemyAircraftBodyIndicator)
                    EnemyAircraftBodyIndicator.SetActive(true);
                if(EnemyAircraftLeftWingIndicator)
                    EnemyAircraftLeftWingIndicator.SetActive(false);
                if(EnemyAircraftRightWingIndicator)
                    EnemyAircraftRightWingIndicator.SetActive(false);

                string MissileTutorial = StringDictionary.GetString("FTE_Tutorial_102_023");

                ShowPopupWindow(string.Format(MissileTutorial));
                ++ShootingStageSequence;
            }
            break;

        case 21:
            if(Input.GetButtonDown("Fire1")) // 진행
            {
                HidePopupWindow(false);

                // 적기 부위 표시 모두 숨김
                if(EnemyAircraftBodyIndicator)
                    EnemyAircraftBodyIndicator.SetActive(false);
                if(EnemyAircraftLeftWingIndicator)
                    EnemyAircraftLeftWingIndicator.SetActive(false);
                if(EnemyAircraftRightWingIndicator)
                    EnemyAircraftRightWingIndicator.SetActive(false);

                ShowPopupWindow(StringDictionary.GetString("FTE_Tutorial_102_024"));

                // Turning tracking off also clears the cached camera on the next frame, so
                // tracking that is switched on later needs a missile again.
                IsUpdatingEnemyAircraftPartTargets = false; // 적기 부위별 명중 타겟 업데이트 중지...
                ++ShootingStageSequence;
            }
            break;

        case 22:
            if(Input.GetButtonDown("Fire1")) // 진행
            {
                HidePopupWindow(true);
                ++ShootingStageSequence;
            }
            break;

        case 23:

            // 또 체력 채우기
            GameManager.Instance.EnemyAircraftScript.SetAirCraftHP(GameManager.Instance.EnemyAircraftScript.AirCraftMaxHP);

            // Waits until no Missile-tagged object remains in the scene before the shot is judged
            // by the enemy's MissileHitCount.
            GameObject[] missileGameObjects = GameObject.FindGameObjectsWithTag("Missile"); // 미사일 카운터
            if(missileGameObjects.Length == 0) // 날아가는 미사일이 없으면
            {
                // The counter is cleared after it is read, so a later judgement starts from 0.
                if(GameManager.Instance.EnemyAircraftScript.MissileHitCount > 0)
                {
                    GameManager.Instance.EnemyAircraftScript.MissileHitCount = 0;
                    
                    SuccessMessagePopup(); // 적기를 명중시켰으니 중앙에 SUCCESS
                    ++ShootingStageSequence;
                    // Three seconds before the special missile lesson, counted only while no popup
                    // is open.
                    DelayTime = 3.0f; // 다음 설명 전에 3초 지연
                }
                else
                {
                    // A miss, including the case where the player never fired, makes the tutorial
                    // launch a default missile itself and return to step 21. The player then
                    // confirms the same message again, and step 23 judges the new missile.
                    GameManager.Instance.PlayerMissileLauncherScript.LaunchDefaultMissile(); // 명중 실패... 다시 발사
                    ShootingStageSequence = 21;
                }
            }

            break;

        case 24:
            // 또 체력 채우기
            GameManager.Instance.EnemyAircraftScript.SetAirCraftHP(GameManager.Instance.EnemyAircraftScript.AirCraftMaxHP);

            if(DelayTime > 0.0f)
            {
                DelayTime -= Time.deltaTime;
            }
            else
            {
                // All three charge levels get the same 3-second cost for the special missile
                // drill.
                GameManager.Instance.PlayerLockOnBoxScript.LaunchCostTime = 3.0f;
                GameManager.Instance.PlayerLockOnBoxScript.LaunchCostTime2Level = 3.0f;
                GameManager.Instance.PlayerLockOnBoxScript.LaunchCostTime3Level = 3.0f;

                // 락온 카운트를 초기화
                GameManager.Instance.PlayerLockOnBoxScript.AccumulatedLockOnTime = 0.0f;
                GameManager.Instance.PlayerLockOnBoxScript.ForceLockOnRelease();

                // The same missile code is used again in the simulation setup; its table row
                // supplies every value set below.
                int specialMissileCode = 5000200;

                CItemMissile specialMissileResource = DataTable.Instance.m_mapItemMissile[specialMissileCode];
                MissileLauncher specialMissileLauncher = GameManager.Instance.PlayerMissileLauncherScript;
                specialMissileLauncher.SetSpecialMissileResource(specialMissileResource.PResource, specialMissileResource.EResource);
                specialMissileLauncher.SpecialMissileCount = 1;
                // Percent fields are scaled by 0.01, so a stored 150 gives a ratio of 1.5.
                specialMissileLauncher.SpecialMissileDamageRatio = 0.01f * (float)specialMissileResource.MDPct;
                specialMissileLauncher.SpecialMissileAdditionalDamage = (int)specialMissileResource.MDAdd;
                specialMissileLauncher.SpecialMissileDotDamage = 0.01f * (float)specialMissileResource.DotDmg;
                // Duration fields are scaled by 0.001, so a stored 2500 becomes 2.5.
                specialMissileLauncher.SpecialMissileDotDuration = 0.001f * ((float)specialMissileResource.DotDuration);
                specialMissileLauncher.SpecialMissileMovementDown = 0.01f * (float)specialMissileResource.MDown;
                specialMissileLauncher.SpecialMissileMovementDownDuration = 0.001f * (float)specialMissileResource.MDownD;
                specialMissileLauncher.SpecialMissileHasOilEffect = (specialMissileCode == 5000700);
                specialMissileLauncher.SpecialMissileIsAutoMissile = false;
                specialMissileLauncher.DamageRatioFor2ndLevel = 0.01f * (float)specialMissileResource.SecondChargePct;
                specialMissileLauncher.DamageRatioFor3rdLevel = 0.01f * (float)specialMissileResource.ThirdChargePct;

                GameManager.Instance.BattleUI.SpecialMissileSprite.gameObject.SetActive(true);
                GameManager.Instance.BattleUI.SpecialMissileSprite.spriteName = DataTable.Instance.m_mapItemMissile[specialMissileCode].Sresource;
                // The count label is written directly so that it matches the SpecialMissileCount
                // of 1 set above.
                GameManager.Instance.BattleUI.SpecialMissileCountLabelUI.text = "x1";

                if(SpecialMissileButtonIndicator) // 특수 미사일 버튼 그림 보여줌.
                    SpecialMissileButtonIndicator.SetActive(true);
                string MissileTutorial = StringDictionary.GetString("FTE_Tutorial_102_025");

                ShowPopupWindow(string.Format(MissileTutorial)); // 특수 미사일 발사 해 봐
                ++ShootingStageSequence;
            }
            break;

        case 25:
            if(Input.GetButtonDown("Fire1")) // 진행
            {
                HidePopupWindow(false);
                string MissileTutorial = StringDictionary.GetString("FTE_Tutorial_102_026");

                ShowPopupWindow(string.Format(MissileTutorial)); // 락온하세요
                ++ShootingStageSequence;
            }
            break;

        case 26:
            if(Input.GetButtonDown("Fire1")) // 진행
            {
                if(SpecialMissileButtonIndicator) // 방금 전 특수 미사일 버튼 그림 잠시 숨김.
                    SpecialMissileButtonIndicator.SetActive(false);

                HidePopupWindow(true);
                ++ShootingStageSequence;
            }
            break;

        case 27:
            // 체력 채우기
            GameManager.Instance.EnemyAircraftScript.SetAirCraftHP(GameManager.Instance.EnemyAircraftScript.AirCraftMaxHP);

            UIButtonMessage specialMissileButtonTempX = GameManager.Instance.BattleUI.SpecialMissileButtonUI.GetComponent<UIButtonMessage>();
            UIButtonMessage defaultMissileButtonTempX = GameManager.Instance.BattleUI.DefaultMissileButtonUI.GetComponent<UIButtonMessage>();

            // Evaluated on every frame: the special button is enabled only while LockOnGaugeState
            // is exactly 3, and the default missile button is disabled each time.
            if(GameManager.Instance.PlayerLockOnBoxScript.LockOnGaugeState == 3) // 특수 미사일 준비 완료 상태
                specialMissileButtonTempX.enabled = true;
            else
                specialMissileButtonTempX.enabled = false; // 예열 중

            defaultMissileButtonTempX.enabled = false; // 기본 미사일 버튼 비활성화

            // The explanation appears as soon as the state goes past 1, before the state reaches
            // 3.
            if(GameManager.Instance.PlayerLockOnBoxScript.LockOnGaugeState > 1) // 예열 단계를 넘어선 상태
            {
                if(SpecialMissileButtonIndicator) // 특수 미사일 버튼 그림 보여줌.
                    SpecialMissileButtonIndicator.SetActive(true);

                string MissileTutorial = StringDictionary.GetString("FTE_Tutorial_102_027");

                ShowPopupWindow(string.Format(MissileTutorial));
                ++ShootingStageSequence;
            }
            break;

        case 28:
            if(Input.GetButtonDown("Fire1")) // 진행
            {
                HidePopupWindow(false);

                string MissileTutorial = StringDictionary.GetString("FTE_Tutorial_102_028");

                ShowPopupWindow(string.Format(MissileTutorial));
                ++ShootingStageSequence;
            }
            break;

        case 29:
            if(Input.GetButtonDown("Fire1")) // 진행
            {
                if(SpecialMissileButtonIndicator) // 방금 전 특수 미사일 버튼 그림 잠시 숨김.
                    SpecialMissileButtonIndicator.SetActive(false);

                HidePopupWindow(true);
                ++ShootingStageSequence;
            }
            break;

        case 30:
            // 체력 채우기
            GameManager.Instance.EnemyAircraftScript.SetAirCraftHP(GameManager.Instance.EnemyAircraftScript.AirCraftMaxHP);

            UIButtonMessage specialMissileButtonTempY = GameManager.Instance.BattleUI.SpecialMissileButtonUI.GetComponent<UIButtonMessage>();
            UIButtonMessage defaultMissileButtonTempY = GameManager.Instance.BattleUI.DefaultMissileButtonUI.GetComponent<UIButtonMessage>();

            // Unlike step 27, this step advances only at state 3 and leaves the special button
            // enabled when it does.
            if(GameManager.Instance.PlayerLockOnBoxScript.LockOnGaugeState == 3) // 특수 미사일 준비 완료 상태 
            {
                specialMissileButtonTempY.enabled = true;
                ++ShootingStageSequence;
            }
            else
                specialMissileButtonTempY.enabled = false; // 예열 중

            defaultMissileButtonTempY.enabled = false; // 기본 미사일 버튼 비활성화

            break;

        case 31:
            if(SpecialMissileButtonIndicator) // 특수 미사일 버튼 그림 보여줌.
                SpecialMissileButtonIndicator.SetActive(true);

            // Reuses message 020 from the default missile drill, this time pointing at the special
            // missile button.
            ShowPopupWindow(string.Format(StringDictionary.GetString("FTE_Tutorial_102_020"))); // 화살표 그림을 보고 몇 마디 하자
            ++ShootingStageSequence;

            break;

        case 32:
            // Same check as step 18: waits for the accumulated time to fall back below
            // LaunchCostTime.
            if(GameManager.Instance.PlayerLockOnBoxScript.AccumulatedLockOnTime < GameManager.Instance.PlayerLockOnBoxScript.LaunchCostTime)
            {
                if(SpecialMissileButtonIndicator) // 방금 전 특수 미사일 버튼 그림 잠시 숨김.
                    SpecialMissileButtonIndicator.SetActive(false);

                HidePopupWindow(false); // 마지막 화살표 그림 잠시 숨김
                ShowPopupWindow(string.Format(StringDictionary.GetString("FTE_Tutorial_102_024")));
                ++ShootingStageSequence;
            }

            break;

        case 33:
            if(Input.GetButtonDown("Fire1")) // 진행
            {
                HidePopupWindow(true);
                ++ShootingStageSequence;
            }
            break;

        case 34:

            // 체력 채우기
            GameManager.Instance.EnemyAircraftScript.SetAirCraftHP(GameManager.Instance.EnemyAircraftScript.AirCraftMaxHP);

            GameObject[] specialMissileGameObjects = GameObject.FindGameObjectsWithTag("Missile"); // 미사일 카운터
            if(specialMissileGameObjects.Length == 0) // 날아가는 미사일이 없으면
            {
                if(GameManager.Instance.EnemyAircraftScript.MissileHitCount > 0)
                {
                    GameManager.Instance.EnemyAircraftScript.MissileHitCount = 0;

                    SuccessMessagePopup(); // 적기를 명중시켰으니 중앙에 SUCCESS
                    ++ShootingStageSequence;
                    DelayTime = 1.0f; // 다음 단계 전에 살짝 시간 지연을...
                }
                else
                {
                    // On a miss, or when no special missile was fired, the gauge state and missile
                    // count are forced and a special missile is launched. The flow then goes back
                    // to step 32, which waits and shows message 024 again before step 34 judges
                    // the new missile.
                    GameManager.Instance.PlayerLockOnBoxScript.LockOnGaugeState = 3;
                    GameManager.Instance.PlayerMissileLauncherScript.SpecialMissileCount = 1;
                    GameManager.Instance.PlayerMissileLauncherScript.LaunchSpecialMissile(); // 명중 실패... 다시 발사
                    ShootingStageSequence = 32; // 이전 형태로 돌아가게...
                }
            }
            break;

        case 35:

            // 체력 채우기
            GameManager.Instance.EnemyAircraftScript.SetAirCraftHP(GameManager.Instance.EnemyAircraftScript.AirCraftMaxHP);

            if(DelayTime > 0.0f)
            {
                DelayTime -= Time.deltaTime;
            }
            else
            {
                // The stage changes only after the delay, and the simulation stage starts from its
                // own step 0.
                CurrentStage = TrainingStage.SIMULATION;
            }

            break;

        }
    }

    private void UpdateSimulationStage()
    {
        if(GameManager.Instance.IsGameOver())
            return;

        // A scripted fight: setup, an enemy missile the player is meant to take, a healing item, a
        // second missile to dodge, then a looping HP watch. No step in this handler moves to
        // REWARD; within this class only SetTutorialEnd does.
        switch(SimulationStageSequence)
        {
        case 0:
            ShowPopupWindow(string.Format(StringDictionary.GetString("FTE_Tutorial_102_031")));
            ++SimulationStageSequence;
            break;

        case 1:
            if(Input.GetButtonDown("Fire1")) // 진행
            {
                HidePopupWindow(false);
                ++SimulationStageSequence;
            }
            break;

        case 2:
            ShowPopupWindow(string.Format(StringDictionary.GetString("FTE_Tutorial_102_032")));
            ++SimulationStageSequence;
            break;

        case 3:
            if(Input.GetButtonDown("Fire1")) // 진행
            {
                HidePopupWindow(true);

                // 체력 부여...
                GameManager.Instance.PlayerAircraftScript.AirCraftMaxHP = GameManager.Instance.PlayerAircraftScript.AirCraftOriginalMaxHP = 10000;
                GameManager.Instance.EnemyAircraftScript.AirCraftMaxHP = GameManager.Instance.EnemyAircraftScript.AirCraftOriginalMaxHP = 5000;
                GameManager.Instance.PlayerAircraftScript.SetAirCraftHP(GameManager.Instance.PlayerAircraftScript.AirCraftMaxHP);
                GameManager.Instance.EnemyAircraftScript.SetAirCraftHP(GameManager.Instance.EnemyAircraftScript.AirCraftMaxHP);
                GameManager.Instance.DodgerController.TurnSpeed = 20.0f;

                // 적도 기관총 사용할 수 있게 허용
                GameManager.Instance.OnStartMachinegunFire();

                // Enemy guns are allowed to fire for the first time in the tutorial.
                GameManager.Instance.EnemyLeftGunFireScript.IsEnableFire = true;
                GameManager.Instance.EnemyRightGunFireScript.IsEnableFire = true;
                foreach(GunFire extraGunFire in GameManager.Instance.EnemyExtraGunFireScriptList)
                {
                    extraGunFire.IsEnableFire = true;
                }

                GameManager.Instance.EnemyMissileLauncherScript.gameObject.SetActive(false); // 시뮬 단계에서 적은 랜덤 미사일 발사 사용안함

                // Each enemy missile deals a tenth of the player's max HP: 10000 / 10 = 1000.
                GameManager.Instance.EnemyMissileLauncherScript.MissileDamage = GameManager.Instance.PlayerAircraftScript.AirCraftMaxHP / 10;

                // 플레이어 무기 활성화
                GameManager.Instance.ActivatePlayerWeapons();
                GameManager.Instance.PlayerAircraftScript.BulletDamage = 3;

                // Lock-on cost rises to 5 seconds at every level, longer than the 3 seconds used
                // in the drills.
                GameManager.Instance.PlayerLockOnBoxScript.LaunchCostTime = 5.0f; // 미사일 락온 요구 시간 (5초)
                GameManager.Instance.PlayerLockOnBoxScript.LaunchCostTime2Level = 5.0f;
                GameManager.Instance.PlayerLockOnBoxScript.LaunchCostTime3Level = 5.0f;
                GameManager.Instance.PlayerLockOnBoxScript.AccumulatedLockOnTime = 0.0f;
                GameManager.Instance.PlayerLockOnBoxScript.ForceLockOnRelease();

                GameManager.Instance.BattleUI.HeatGaugeBarUI.SetMaxHeatValue(10.0f);
                GameManager.Instance.BattleUI.HeatGaugeBarUI.CoolSpeed = 2.0f;


                // 기관총 총알 보충(보유 갯수와 최대값 똑같이 설정함)
                int GunFireCount = 2 + GameManager.Instance.PlayerTurretScript.ExtraGunFireList.Count; // 기본 2개 + 급수 업그레이드에 의한 개수
                // 9000 rounds split across the guns: with no extra guns, each of the two gets
                // 4500.
                int BulletCount = 9000 / GunFireCount;
                GameManager.Instance.PlayerTurretScript.LeftGunFire.BulletCount = BulletCount;
                GameManager.Instance.PlayerTurretScript.LeftGunFire.BulletMaxCount = BulletCount;
                GameManager.Instance.PlayerTurretScript.RightGunFire.BulletCount = BulletCount;
                GameManager.Instance.PlayerTurretScript.RightGunFire.BulletMaxCount = BulletCount;
                foreach(GunFire extraGunFire in GameManager.Instance.PlayerTurretScript.ExtraGunFireList)
                {
                    extraGunFire.BulletCount = BulletCount;
                    extraGunFire.BulletMaxCount = BulletCount;
                }

                // Enemy dodge chance rises to 10 from the 0 used during the drills.
                GameManager.Instance.PlayerMissileLauncherScript.EnemyMissileDodgePossibility = 10;
                
                int specialMissileCode = 5000200;

                CItemMissile specialMissileResource = DataTable.Instance.m_mapItemMissile[specialMissileCode];
                MissileLauncher specialMissileLauncher = GameManager.Instance.PlayerMissileLauncherScript;
                specialMissileLauncher.SetSpecialMissileResource(specialMissileResource.PResource, specialMissileResource.EResource);
                // SpecialMissileCount is 2 here, against 1 in the shooting drill; the other values
                // come from the same table row as before.
                specialMissileLauncher.SpecialMissileCount = 2;
                specialMissileLauncher.SpecialMissileDamageRatio = 0.01f * (float)specialMissileResource.MDPct;
                specialMissileLauncher.SpecialMissileAdditionalDamage = (int)specialMissileResource.MDAdd;
                specialMissileLauncher.SpecialMissileDotDamage = 0.01f * (float)specialMissileResource.DotDmg;
                specialMissileLauncher.SpecialMissileDotDuration = 0.001f * ((float)specialMissileResource.DotDuration);
                specialMissileLauncher.SpecialMissileMovementDown = 0.01f * (float)specialMissileResource.MDown;
                specialMissileLauncher.SpecialMissileMovementDownDuration = 0.001f * (float)specialMissileResource.MDownD;
                specialMissileLauncher.SpecialMissileHasOilEffect = (specialMissileCode == 5000700);
                specialMissileLauncher.SpecialMissileIsAutoMissile = false;
                specialMissileLauncher.DamageRatioFor2ndLevel = 0.01f * (float)specialMissileResource.SecondChargePct;
                specialMissileLauncher.DamageRatioFor3rdLevel = 0.01f * (float)specialMissileResource.ThirdChargePct;

                GameManager.Instance.BattleUI.SpecialMissileSprite.gameObject.SetActive(true);
                GameManager.Instance.BattleUI.SpecialMissileSprite.spriteName = DataTable.Instance.m_mapItemMissile[specialMissileCode].Sresource;
                GameManager.Instance.BattleUI.SpecialMissileCountLabelUI.text = "x1";

                ++SimulationStageSequence;
                DelayTime = 0.5f; // 잠시 기다린 다음
            }
            break;

        case 4:
            if(DelayTime > 0.0f)
            {
                DelayTime -= Time.deltaTime;
            }
            else
            {
                // The launcher is switched on only around this call and off again, so between
                // these scripted shots it stays inactive, as set in step 3.
                GameManager.Instance.EnemyMissileLauncherScript.gameObject.SetActive(true); // 적 미사일 발사 허용
                GameManager.Instance.EnemyMissileLauncherScript.EnemyMissileDodgePossibility = 0;
                GameManager.Instance.EnemyMissileLauncherScript.LaunchDefaultMissile(); // 그리고 적의 미사일 날림...
                GameManager.Instance.EnemyMissileLauncherScript.gameObject.SetActive(false); // 발사 후 다시 비활성화

                ++SimulationStageSequence;
                DelayTime = 0.5f; // 미사일 출발 대기
            }
            break;

        case 5:
            if(DelayTime > 0.0f)
            {
                DelayTime -= Time.deltaTime;
            }
            else
            {
                ShowPopupWindow(string.Format(StringDictionary.GetString("FTE_Tutorial_102_033")));
                // Steps 5 and 13 disable the dodge button while an enemy missile is on its way;
                // step 16 enables it again.
                GameManager.Instance.BattleUI.DisableDodgeButton();

                ++SimulationStageSequence;
                // DelayTime is set while the popup has stopped time, so the 3-second wait in step
                // 7 starts only after step 6 closes the popup.
                DelayTime = 3.0f; // 미사일 도달 대기
            }
            break;

        case 6:
            if(Input.GetButtonDown("Fire1")) // 진행
            {
                HidePopupWindow(true);
                ++SimulationStageSequence;
            }
            break;

        case 7:
            if(DelayTime > 0.0f)
            {
                DelayTime -= Time.deltaTime;
            }
            else
            {
                DelayTime = 0.0f;

                // Checked only after the delay runs out; while an EnemyMissile-tagged object
                // remains, this step keeps polling every frame.
                GameObject[] missileGameObjects = GameObject.FindGameObjectsWithTag("EnemyMissile"); // 적 미사일 카운터

                if(missileGameObjects.Length == 0) // 날아가는 미사일이 없으면
                {
                    if(GameManager.Instance.PlayerAircraftScript.MissileHitCount > 0)
                    {
                        GameManager.Instance.PlayerAircraftScript.MissileHitCount = 0;
                        
                        if(HPGaugeIndicator) // 체력 게이지 강조
                            HPGaugeIndicator.SetActive(true);

                        ShowPopupWindow(string.Format(StringDictionary.GetString("FTE_Tutorial_102_034"))); // 피격 안내
                        ++SimulationStageSequence;
                    }
                    else
                    {
                        // Miss loop: with no hit recorded, step 4 waits 2 seconds, launches
                        // another missile, and steps 5 to 7 repeat, popup included.
                        DelayTime = 2.0f;
                        SimulationStageSequence = 4; // 2초 기다려서 다시 미사일 발사
                    }
                }
            }
            break;

        case 8:
            if(Input.GetButtonDown("Fire1")) // 진행
            {
                HidePopupWindow(true);

                // 회복 아이템 장착...
                PlayerInfomation.Instance.EquipItem1 = 4000000;

                // Same item setup as in shooting step 7, using the item code set on the line
                // above.
                UIButtonMessage itemButton = GameManager.Instance.BattleUI.Item1ButtonUI.GetComponent<UIButtonMessage>();
                itemButton.enabled = true;

                GameManager.Instance.BattleUI.Item1Sprite.gameObject.SetActive(true);
                GameManager.Instance.BattleUI.Item1Sprite.spriteName = DataTable.Instance.m_mapItemInnerShop[PlayerInfomation.Instance.EquipItem1].Sresource;


                if(HPGaugeIndicator) // 체력 게이지 강조 끄기
                    HPGaugeIndicator.SetActive(false);

                if(ItemButtonIndicator) // 아이템 사용하는 그림 보여줌.
                    ItemButtonIndicator.SetActive(true);

                string itemName = StringDictionary.GetString(DataTable.Instance.m_mapItemBase[PlayerInfomation.Instance.EquipItem1].NameID);

                ShowPopupWindow(string.Format(StringDictionary.GetString("FTE_Tutorial_102_035"), itemName));

                ++SimulationStageSequence;
            }
            break;

        case 9:
            if(Input.GetButtonDown("Fire1")) // 진행
            {
                HidePopupWindow(false);
                ++SimulationStageSequence;
            }
            break;

        case 10:
            ShowPopupWindow(string.Format(StringDictionary.GetString("FTE_Tutorial_102_036")));
            ++SimulationStageSequence;
            break;

        case 11:
            GameManager.Instance.BattleUI.ShowUserControlUI();

            UIButtonMessage item1ButtonTemp = GameManager.Instance.BattleUI.Item1ButtonUI.GetComponent<UIButtonMessage>();
            // The popup from step 10 stays open with time paused while this step waits for the
            // item button to be used and disabled.
            if(!item1ButtonTemp.enabled) // 버튼이 비활성화됨, 즉 아이템을 사용했음
            {
                HidePopupWindow(true);

                if(ItemButtonIndicator) // 아이템 사용하는 그림 감춤
                    ItemButtonIndicator.SetActive(false);

                ++SimulationStageSequence;
                DelayTime = 1.0f; // 1초 뒤에 출현!
            }
            break;

        case 12:
            if(DelayTime > 0.0f)
            {
                DelayTime -= Time.deltaTime;
            }
            else
            {
                GameManager.Instance.EnemyMissileLauncherScript.gameObject.SetActive(true); // 다시 미사일 발사할 수 있게 처리...
                GameManager.Instance.EnemyMissileLauncherScript.EnemyMissileDodgePossibility = 0;
                GameManager.Instance.EnemyMissileLauncherScript.LaunchDefaultMissile(); // 그리고 다시 미사일 날림...
                GameManager.Instance.EnemyMissileLauncherScript.gameObject.SetActive(false); // 날리고 비활성화

                ++SimulationStageSequence;
                DelayTime = 0.5f; // 0.5초 대기
            }
            break;

        case 13:
            if(DelayTime > 0.0f)
            {
                DelayTime -= Time.deltaTime;
            }
            else
            {
                // 회피 버튼 비활성화
                ShowPopupWindow(string.Format(StringDictionary.GetString("FTE_Tutorial_102_033")));
                GameManager.Instance.BattleUI.DisableDodgeButton();

                ++SimulationStageSequence;
            }
            break;

        case 14:
            if(Input.GetButtonDown("Fire1")) // 진행
            {
                HidePopupWindow(false);
                ShowPopupWindow(string.Format(StringDictionary.GetString("FTE_Tutorial_102_038")));
                ++SimulationStageSequence;
            }
            break;

        case 15:
            if(Input.GetButtonDown("Fire1")) // 진행
            {
                HidePopupWindow(false);
                ShowPopupWindow(string.Format(StringDictionary.GetString("FTE_Tutorial_102_039")));
                ++SimulationStageSequence;
            }
            break;

        case 16:
            if(Input.GetButtonDown("Fire1")) // 진행
            {
                HidePopupWindow(false);

                if(DodgeButtonIndicator) // 회피 버튼 강조
                    DodgeButtonIndicator.SetActive(true);

                ShowPopupWindow(string.Format(StringDictionary.GetString("FTE_Tutorial_102_040")));

                // 이제 회피
                GameManager.Instance.DefaultDodgePossibility = 100.0f;
                // Dodge chance is set to 100 for the guided dodge, and step 18 sets it back to 10
                // once the player has dodged.
                GameManager.Instance.BattleUI.EnableDodgeButton();

                ++SimulationStageSequence;
            }
            break;

        case 17:
            if(Input.GetButtonDown("Fire1")) // 진행
            {
                HidePopupWindow(true);
                // This must come after HidePopupWindow, which sets timeScale back to 1; the game
                // then stays frozen, with no popup, until the dodge is detected.
                Time.timeScale = 0.0f; // 회피 버튼을 누를 때까지 정지
                ++SimulationStageSequence;
            }
            break;

        case 18:
            GameManager.Instance.BattleUI.ShowUserControlUI();

            // A DodgingTime above 0 counts as the dodge; only then does time resume.
            if(GameManager.Instance.PlayerAircraftScript.DodgingTime > 0.0f) // 회피했으면
            {
                if(DodgeButtonIndicator) // 회피 버튼 강조 끄기
                    DodgeButtonIndicator.SetActive(false);

                Time.timeScale = 1.0f;

                GameManager.Instance.DefaultDodgePossibility = 10.0f; // 확률 복구
                ++SimulationStageSequence;
            }
            break;

        case 19:

            // 회피를 했으니 미사일 기다림...
            GameObject[] enemyMissileGameObjects = GameObject.FindGameObjectsWithTag("EnemyMissile"); // 적 미사일 카운터
            if(enemyMissileGameObjects.Length == 0) // 날아가는 미사일이 없으면
            {
                if(GameManager.Instance.PlayerAircraftScript.MissileHitCount > 0)
                {
                    GameManager.Instance.PlayerAircraftScript.MissileHitCount = 0;

                    // A hit means the dodge did not avoid the missile, so the flow returns to step
                    // 12, which fires again on the next frame unless DelayTime is still positive.
                    SimulationStageSequence = 12; // 다시 미사일 발사 단계로
                }
                else
                {
                    string MissileTutorial = StringDictionary.GetString("FTE_Tutorial_102_041");
                    ShowPopupWindow(string.Format(MissileTutorial));
                    ++SimulationStageSequence;
                }
            }
            break;

        case 20:
            if(Input.GetButtonDown("Fire1")) // 진행
            {
                HidePopupWindow(false);

                string MissileTutorial = StringDictionary.GetString("FTE_Tutorial_102_042");
                ShowPopupWindow(string.Format(MissileTutorial));

                ++SimulationStageSequence;
            }
            break;

        case 21:
            if(Input.GetButtonDown("Fire1")) // 진행
            {
                HidePopupWindow(true);
                ++SimulationStageSequence;
            }
            break;

        case 22:
            if(!GameManager.Instance.IsGameOver())
            {
                float CurrentHP = GameManager.Instance.PlayerAircraftScript.GetAirCraftHP();
                float MaxHP = GameManager.Instance.PlayerAircraftScript.AirCraftMaxHP;
                // Below 10% of max HP, for example under 1000 of 10000, the warning popup opens
                // and time stops.
                if(CurrentHP < MaxHP * (0.1f)) // 체력이 10% 미만이면
                {
                    ShowPopupWindow(string.Format(StringDictionary.GetString("FTE_Tutorial_102_043")));
                    ++SimulationStageSequence;
                }
            }
            break;

        case 23:
            if(!GameManager.Instance.IsGameOver())
            {
                if(Input.GetButtonDown("Fire1")) // 진행
                {
                    HidePopupWindow(true);

                    GameManager.Instance.PlayerAircraftScript.SetAirCraftHP(GameManager.Instance.PlayerAircraftScript.AirCraftMaxHP); // 체력 회복
                    // HP is filled back to maximum and the watch resumes, so this stage repeats
                    // until the game ends or SetTutorialEnd moves on.
                    SimulationStageSequence = 22; // 체력 감시 단계로 복귀
                }
            }
            break;
        }
    }
    
    //===============================================================

    private void UpdatgeRewardStage()
    {
        // This handler has no game-over check, so the reward message is shown even after the
        // battle has ended.
        switch(RewardStageSequence)
        {
        case 0:
            // The message is formatted with the same RewardGoldForTutorial value that was stored
            // in the first ENTER step.
            ShowPopupWindow(string.Format(StringDictionary.GetString("FTE_Tutorial_102_044"), RewardGoldForTutorial)); // 보상 지급 안내
            ++RewardStageSequence;
            break;

        case 1:
            if(Input.GetButtonDown("Fire1")) // 진행
            {
                HidePopupWindow(true);

                CurrentStage = TrainingStage.END;
            }
            break;
        }
    }

    private void UpdateEndStage()
    {
        // Runs on a single frame. BattleUI's reference is cleared before this object is destroyed,
        // so BattleUI does not keep pointing at a destroyed component.
        GameManager.Instance.BattleUI.TutorialUI = null; // 뒷정리
        GameManager.Instance.IsTutorial = false; // RetreatAndStartTutorialUI() 할 때 튜토리얼로 안되돌아가게 함
        PlayerInfomation.Instance.Level = 2; // 레벨 올리기는 서버 튜토리얼 넘어서기 처리랑 상점 창 띄우기 위함
        // Reports tutorial progress using fixed values together with the player's stored campaign,
        // arena, plane and turret tutorial steps.
        ServerManager.Instance.SendTutorialNum(103, 1, PlayerInfomation.Instance.TutorialCampaignStep, PlayerInfomation.Instance.TutorialArenaStep, PlayerInfomation.Instance.TutorialPlaneStep, PlayerInfomation.Instance.TutorialTurretStep, "LUP");
        // IsTutorial was set to false just above, before this call, as its own note requires.
        GameManager.Instance.RetreatAndStartTutorialUI(false);
        Destroy(this.gameObject);
    }

    public void SetTutorialEnd() // BattleUI에서 튜토리얼을 강제로 보상 단계로 넘길 때 호출
    {
        // Because of the enum order, ENTER through SIMULATION jump to REWARD, and the reward stage
        // starts from its own step 0. A call during REWARD or END changes nothing, so repeated
        // calls cannot restart the reward popup.
        if(CurrentStage < TrainingStage.REWARD)
            CurrentStage = TrainingStage.REWARD;
    }
}
