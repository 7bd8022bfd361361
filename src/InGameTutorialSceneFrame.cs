/*
 * Runs scripted in-battle tutorials as a step machine. A tutorial frame object supplies six phase
 * methods, and a scene MonoBehaviour calls the method for the current phase once per Update. It
 * adds the returned int to the phase, so 0 repeats the phase next frame, 1 advances it and -1
 * moves it back one enum value. CreateInGameTutorialFrame builds the frame for a tutorial index,
 * and Reset binds its methods into the step table and loads the pilot portraits. Frames reach the
 * scene through the static Instance, and they share state with it through the EventFrameStep
 * sub-step counter and the invincibility and ignore flags. Once the phase passes EEnd, the scene
 * reports progress to the server for that tutorial index and destroys its GameObject.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base for one tutorial's script; each phase method returns the offset that the scene adds to its
/// current step.
/// </summary>
public abstract class InGameEventFrame
{
    /// <summary>
    /// Subclasses replace this with their own name for log messages.
    /// </summary>
    protected string strUrl = "InGameEventFrame";

    /// <summary>
    /// Seconds accumulated by End before the tutorial closes.
    /// </summary>
    protected float fElapseTime;
    protected int _nTutorialIndex;
    protected bool bIsClear;
    /// <summary>
    /// Per-phase flags that the subclasses create with six false entries; PostEventScene reads them
    /// to decide whether to finish.
    /// </summary>
    protected List<bool> _ProcessResultList;

    /// <summary>
    /// Sub-step counter within the current phase; phases count dialogue presses or stages with it
    /// and set it back to 0 before returning a non-zero offset, so the next phase starts from 0.
    /// </summary>
    private int _nEventFrameStep;

    public int InGameTutorialIndex
    {
        get { return _nTutorialIndex; }
    }

    public bool IsTutorialClear
    {
        get { return bIsClear; }
    }

    public List<bool> ProcessResultList
    {
        get { return _ProcessResultList; }
    }

    public int EventFrameStep
    {
        get { return _nEventFrameStep; }
        set { _nEventFrameStep = value; }
    }

    public abstract int Initialize();                   // 이벤트 프레임 시작 지점 
    public abstract int PreEventScene();                // 이벤트를 체크하기 전 재생 되어야 할 Scene을 관리
    public abstract int InGameCheckEvent();             // InGame 상에서 발생되는 자동화된 함수
    public abstract int InGameEventProcess();           // 이벤트 발생 시 수행되어야할 Scene을 관리
    public abstract int PostEventScene();               // ResultInfo에 따른 이후 시점에 관리
    public abstract int End();                          // 이벤트 프레임 종료시점
}

// 이벤트 프레임에서 발생되는 이벤트 관리 Frame
public class InGameTutorialSceneFrame : MonoBehaviour
{
    /// <summary>
    /// Maps each phase to the bound method of the current frame; Reset rebuilds it, and Update
    /// advances through it by adding each call's result to eCurrentEventStep.
    /// </summary>
    Dictionary<EInGameEventStep, InGameEventDelegate> StepEventList = null;

    public GameObject goBlackBackground;

    public UITexture PlayerPilotTexture;
    public UITexture EnemyPilotTexture;
    public UITexture TutorialGuideGirl;

    public UISprite PlayerTalkBgSprite;
    public UISprite EnemyTalkBgSprite;

    public UILabel TalkLabel;

    public GameObject goSpecialMissileButton;
    public UISprite SpecialMissileIndicatorSprite;
    public UISprite SpecialMissileSprite;
    public UILabel SpecialMissileCount;

    /// <summary>
    /// Set in Start and used as the prefix of the BattleUI warning.
    /// </summary>
    string strUri = string.Empty;

    bool _bIsPlayerWin;
    bool _bIgnorePlayerMissile;
    bool _bIgnorePlayerTurret;
    bool _bIsInvincibilityForEnemy;
    bool _bIgnoreEnemyMissile;
    bool _bIgnoreEnemyTurret;
    bool _bIsInvincibilityForPlayer;

    InGameEventFrame _InGameEvent;
    EInGameEventStep eCurrentEventStep;

    /// <summary>
    /// Set in Start; the frame classes reach the scene only through this reference.
    /// </summary>
    static InGameTutorialSceneFrame _Instance = null;

    #region Properties

    public bool IsPlayerWin
    {
        get { return _bIsPlayerWin; }
        set { _bIsPlayerWin = value; }
    }

    /// <summary>
    /// Setting has no effect while the enemy is invincible, so the player's missiles cannot be
    /// switched back on during that state; the turret setter below follows the same rule.
    /// </summary>
    public bool IgrnorePlayerMissile
    {
        get { return _bIgnorePlayerMissile; }
        set { if (!IsInvincibilityForEnemy) _bIgnorePlayerMissile = value; }
    }

    public bool IgrnorePlayerTurret
    {
        get { return _bIgnorePlayerTurret; }
        set { if (!IsInvincibilityForEnemy) _bIgnorePlayerTurret = value; }
    }

    /// <summary>
    /// Enemy invincibility is expressed as ignoring the player's turret and missiles. Setting it
    /// forces both ignore flags to the same value, e.g. true followed by IgrnorePlayerMissile =
    /// false leaves that flag true.
    /// </summary>
    public bool IsInvincibilityForEnemy
    {
        get { return _bIsInvincibilityForEnemy; }
        set {
            _bIsInvincibilityForEnemy = value;
            _bIgnorePlayerTurret = value;
            _bIgnorePlayerMissile = value;
        }
    }

    /// <summary>
    /// Ignored while the player is invincible, mirroring the player-side guard above.
    /// </summary>
    public bool IgrnoreEnemyMissile
    {
        get { return _bIgnoreEnemyMissile; }
        set { if (!IsInvincibilityForPlayer) _bIgnoreEnemyMissile = value; }
    }

    public bool IgrnoreEnemyTurret
    {
        get { return _bIgnoreEnemyTurret; }
        set { if (!IsInvincibilityForPlayer) _bIgnoreEnemyTurret = value; }
    }

    /// <summary>
    /// Player invincibility forces both enemy-weapon ignore flags to the same value.
    /// </summary>
    public bool IsInvincibilityForPlayer
    {
        get { return _bIsInvincibilityForPlayer; }
        set
        {
            _bIsInvincibilityForPlayer = value;
            _bIgnoreEnemyMissile = value;
            _bIgnoreEnemyTurret = value;
        }
    }

    public InGameEventFrame InGameEvent
    {
        get { return _InGameEvent; }
    }

    public EInGameEventStep CurrentEventStep
    {
        get { return eCurrentEventStep; }
    }

    #endregion


    public static InGameTutorialSceneFrame Instance
    {
        get { return _Instance; }
    }

    /// <summary>
    /// Publishes this object as the shared Instance and points every child UIAnchor at the battle
    /// UI camera; the BattleUI registration made here is what TutorialEnd later clears.
    /// </summary>
    void Start()
    {
        strUri = "InGameTutorialSceneFrame";
        _Instance = this;

        if (GameManager.Instance.BattleUI)
        {
            UIAnchor[] uianchorScripts = GetComponentsInChildren<UIAnchor>();

            foreach (UIAnchor uianchorScript in uianchorScripts)
            {
                uianchorScript.uiCamera = GameManager.Instance.BattleUI.BattleUICamera;
            }

            GameManager.Instance.BattleUI.InGameTutorialFrame = this;
        }
    }

    /// <summary>
    /// Drives one phase per frame; nothing runs until Reset has supplied a frame, and the warnings
    /// repeat every frame while it is missing.
    /// </summary>
    void Update()
    {
        if (_InGameEvent == null)
        {
            LogManager.ShowLogWarning("==============================================");
            LogManager.ShowLogWarning("InGameEvent is nullptr");
            LogManager.ShowLogWarning("==============================================");
            return;
        }

        if (GameManager.Instance.BattleUI == null)
        {
            LogManager.ShowLogWarning("==============================================");
            LogManager.ShowLogWarning(strUri + " :: BattleUI is nullptr");
            LogManager.ShowLogWarning("==============================================");
            return;
        }

        // Restores a z scale of 1 whenever it drops below 0.9, leaving x and y unchanged.
        if (transform.localScale.z < 0.9f)
        {
            Vector3 vecScale = transform.localScale;
            transform.localScale = new Vector3(vecScale.x, vecScale.y, 1.0f);
        }

        // The result is a relative move: with the step at EPreEventScene, a return of 1 moves to
        // the next enum value on the next frame, 0 calls the same method again, and -1 steps back
        // one.
        if(StepEventList.ContainsKey(eCurrentEventStep))
        {
            eCurrentEventStep += StepEventList[eCurrentEventStep]();
        }
        else
        {
            // End is registered under EEnd, so once End returns 1 the step lies past EEnd, no
            // entry matches, and this branch finishes the tutorial; any other unmatched step only
            // logs.
            if(eCurrentEventStep >= EInGameEventStep.EEnd)
            {
                LogManager.ShowLogWarning("==============================================");
                LogManager.ShowLogWarning("Turtorial Process Complte");
                LogManager.ShowLogWarning("==============================================");

                TutorialEnd();
                return;
            }

            LogManager.ShowLogWarning("==============================================");
            LogManager.ShowLogWarning("Turtorial Process Step Index : " + eCurrentEventStep);
            LogManager.ShowLogWarning("==============================================");
        }
    }

    /// <summary>
    /// Prepares the scene for a new frame. The old table is always cleared, a null frame leaves the
    /// scene idle with Update warning each frame, and otherwise the phase restarts at EInitialize.
    /// </summary>
    public void Reset(InGameEventFrame inGameEventFrame, string strEnemySceneResource)
    {
        if(StepEventList == null)
            StepEventList = new Dictionary<EInGameEventStep, InGameEventDelegate>();

        StepEventList.Clear();
        _InGameEvent = null;

        if (inGameEventFrame == null)
            return;

        _InGameEvent = inGameEventFrame;

        // Delegates are bound to this frame instance, so each Update call works on its
        // EventFrameStep and bIsClear.
        StepEventList.Add(EInGameEventStep.EInitialize, _InGameEvent.Initialize);
        StepEventList.Add(EInGameEventStep.EPreEventScene, _InGameEvent.PreEventScene);
        StepEventList.Add(EInGameEventStep.EInGameCheckEvent, _InGameEvent.InGameCheckEvent);
        StepEventList.Add(EInGameEventStep.EInGameEventProcess, _InGameEvent.InGameEventProcess);
        StepEventList.Add(EInGameEventStep.EPostEventScene, _InGameEvent.PostEventScene);
        StepEventList.Add(EInGameEventStep.EEnd, _InGameEvent.End);

        eCurrentEventStep = EInGameEventStep.EInitialize;

        CItemPilotCard playerPilotInfo = null;
        // The portrait is set only when the equipped pilot card exists in the data table;
        // otherwise the player texture is left as it was.
        if (DataTable.Instance.m_mapItemPilotCardData.ContainsKey(PlayerInfomation.Instance.EquipPCard))
        {
            playerPilotInfo = DataTable.Instance.m_mapItemPilotCardData[PlayerInfomation.Instance.EquipPCard];
        }

        if (PlayerPilotTexture != null && playerPilotInfo != null)
        {
            PlayerPilotTexture.gameObject.SetActive(true);

            Object resource = Resources.Load(playerPilotInfo.Cresource);
            PlayerPilotTexture.mainTexture = (Texture)resource;

            // 리버스 타입(이미지 좌우반전) 확인
            if (playerPilotInfo.ReversalType == 1)
            {
                // ReversalType 1 mirrors the portrait by turning it 180 degrees about the Y axis;
                // any other value resets the rotation, so earlier mirroring does not carry over.
                PlayerPilotTexture.gameObject.transform.rotation = Quaternion.AngleAxis(180, new Vector3(0, 1, 0));
            }
            else
            {
                PlayerPilotTexture.gameObject.transform.rotation = Quaternion.identity;
            }
        }

        // The enemy portrait is loaded directly from a resource path; a null or empty path leaves
        // it untouched.
        if (EnemyPilotTexture != null && string.IsNullOrEmpty(strEnemySceneResource) == false)
        {
            EnemyPilotTexture.gameObject.SetActive(true);
            Object resource = Resources.Load(strEnemySceneResource);
            EnemyPilotTexture.mainTexture = (Texture)resource;
        }

        // Going through the invincibility properties also clears all four ignore flags, so every
        // weapon on both sides starts active.
        IsInvincibilityForPlayer = false;
        IsInvincibilityForEnemy = false;

        // Everything, including the portraits just activated, stays hidden until a frame shows a
        // dialogue.
        Hide();
    }

    /// <summary>
    /// Unregisters from BattleUI, leaves tutorial mode, sends the progress values for the finished
    /// index, returns to the tutorial UI and destroys this GameObject. Indices other than 2, 3 and
    /// 4 skip the report and UI change but are still destroyed.
    /// </summary>
    public void TutorialEnd()
    {
        GameManager.Instance.BattleUI.InGameTutorialFrame = null;
        GameManager.Instance.IsTutorial = false;

        switch (_InGameEvent.InGameTutorialIndex)
        {
            case 2:
                ServerManager.Instance.SendTutorialNum(111, 1, PlayerInfomation.Instance.TutorialCampaignStep, PlayerInfomation.Instance.TutorialArenaStep, PlayerInfomation.Instance.TutorialPlaneStep, PlayerInfomation.Instance.TutorialTurretStep, "NR");
                GameManager.Instance.RetreatAndStartTutorialUI();
                break;
            case 3:
                ServerManager.Instance.SendTutorialNum(118, 1, PlayerInfomation.Instance.TutorialCampaignStep, PlayerInfomation.Instance.TutorialArenaStep, PlayerInfomation.Instance.TutorialPlaneStep, PlayerInfomation.Instance.TutorialTurretStep, "NR");
                GameManager.Instance.RetreatAndStartTutorialUI();
                break;
            // Index 4 passes the current category and sequence with a fixed campaign step, and it
            // calls RetreatAndStartTutorialUI with true, unlike indices 2 and 3.
            case 4:
                ServerManager.Instance.SendTutorialNum(PlayerInfomation.Instance.nTutorialCategory, PlayerInfomation.Instance.nTutorialSequence, 1251, PlayerInfomation.Instance.TutorialArenaStep, PlayerInfomation.Instance.TutorialPlaneStep, PlayerInfomation.Instance.TutorialTurretStep, "NR");
                GameManager.Instance.RetreatAndStartTutorialUI(true);
                break;

        }
        Destroy(gameObject);
    }
    /// <summary>
    /// Builds the frame for a tutorial index; only 2, 3 and 4 are known, and any other index logs
    /// and returns null, which Reset treats as no tutorial.
    /// </summary>
    public static InGameEventFrame CreateInGameTutorialFrame(int nIndex)
    {
        InGameEventFrame InGameTutorial = null;

        switch(nIndex)
        {
            case 2:
                {
                    InGameTutorial = new InGameTutorialFrame_2();
                    break;
                }
            case 3:
                {
                    InGameTutorial = new InGameTutorialFrame_3();
                    break;
                }
            case 4:
                {
                    InGameTutorial = new InGameTutorialFrame_4();
                    break;
                }
            default:
                {
                    LogManager.ShowLogWarning("Error : Invalid Index");
                    break;
                }
        }

        return InGameTutorial;
    }

    #region Custom Function
    
    /// <summary>
    /// Despite the name the test is inclusive: HP equal to nHp counts, so the default 0 is true
    /// once the aircraft is at 0 HP or below. A missing aircraft script gives false.
    /// </summary>
    public bool CheckPlayerHp_Lessthan(int nHp = 0)
    {
        if (GameManager.Instance.PlayerAircraftScript != null && GameManager.Instance.PlayerAircraftScript.GetAirCraftHP() <= nHp)
        {
            LogManager.ShowLogWarning("------------------------------------------------------");
            LogManager.ShowLogWarning("PlayerAircraft Hp : " + GameManager.Instance.PlayerAircraftScript.GetAirCraftHP());
            LogManager.ShowLogWarning("------------------------------------------------------");
            return true;
        }

        return false;
    }

    /// <summary>
    /// Same inclusive test for the enemy; with the default 800, an enemy at exactly 800 HP already
    /// returns true.
    /// </summary>
    public bool CheckEnemyHp_Lessthan(int nHp = 800)
    {
        if (GameManager.Instance.EnemyAircraftScript != null && GameManager.Instance.EnemyAircraftScript.GetAirCraftHP() <= nHp)
        {
            LogManager.ShowLogWarning("------------------------------------------------------");
            LogManager.ShowLogWarning("EnemyAircraft Hp : " + GameManager.Instance.EnemyAircraftScript.GetAirCraftHP());
            LogManager.ShowLogWarning("------------------------------------------------------");
            return true;
        }

        return false;
    }

    /// <summary>
    /// Guide-girl view: hides both pilot portraits and the enemy bubble, reuses the player-side
    /// bubble for the text, and darkens the battle with the black background.
    /// </summary>
    public void ShowGuideGirlImage(string strMsg)
    {
        PlayerPilotTexture.gameObject.SetActive(false);
        EnemyPilotTexture.gameObject.SetActive(false);
        EnemyTalkBgSprite.gameObject.SetActive(false);

        TutorialGuideGirl.gameObject.SetActive(true);
        PlayerTalkBgSprite.gameObject.SetActive(true);

        TalkLabel.gameObject.SetActive(true);
        TalkLabel.text = strMsg;

        goBlackBackground.SetActive(true);
    }

    /// <summary>
    /// Two-pilot dialogue: both portraits stay visible, the speaker is drawn at full brightness
    /// with its bubble, and the listener is dimmed to half grey without a bubble; false makes the
    /// enemy the speaker.
    /// </summary>
    public void ShowTalkMessage(string strMsg, bool bIsShowPlayer)
    {
        TutorialGuideGirl.gameObject.SetActive(false);

        TalkLabel.gameObject.SetActive(true);
        TalkLabel.text = strMsg;

        goBlackBackground.SetActive(true);

        EnemyPilotTexture.gameObject.SetActive(true);
        PlayerPilotTexture.gameObject.SetActive(true);

        if (bIsShowPlayer == true)
        {
            PlayerTalkBgSprite.gameObject.SetActive(true);
            PlayerPilotTexture.color = new Color(1.0f, 1.0f, 1.0f);
            
            EnemyTalkBgSprite.gameObject.SetActive(false);
            EnemyPilotTexture.color = new Color(0.5f, 0.5f, 0.5f, 1.0f);
        }
        else
        {
            PlayerTalkBgSprite.gameObject.SetActive(false);
            PlayerPilotTexture.color = new Color(0.5f, 0.5f, 0.5f);

            EnemyTalkBgSprite.gameObject.SetActive(true);
            EnemyPilotTexture.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
        }

    }

    /// <summary>
    /// Only index 4, the special missile, is handled, and any other index changes nothing. bisShow
    /// toggles the indicator, button, icon and count together, and the button's UIButtonMessage is
    /// retargeted to goTarget and enabled only while shown.
    /// </summary>
    public void ShowItemUI(int nItemUIIndex, string strItemResource, int nItemCount, GameObject goTarget, bool bisShow = true )
    {
        if(nItemUIIndex == 4)
        {
            SpecialMissileIndicatorSprite.gameObject.SetActive(bisShow);

            goSpecialMissileButton.gameObject.SetActive(bisShow);

            SpecialMissileIndicatorSprite.gameObject.SetActive(bisShow);
            SpecialMissileSprite.gameObject.SetActive(bisShow);
            SpecialMissileCount.gameObject.SetActive(bisShow);

            UIButtonMessage btnMessage = goSpecialMissileButton.GetComponent<UIButtonMessage>();
            btnMessage.target = goTarget;
            btnMessage.enabled = bisShow;

            SpecialMissileSprite.spriteName = strItemResource;
            // The count is shown with a leading space and X, e.g. 3 becomes " X3".
            SpecialMissileCount.text = " X" + nItemCount.ToString();
        }
    }

    /// <summary>
    /// Turns off every overlay element, including the special-missile UI, while the scene object
    /// itself stays active.
    /// </summary>
    public void Hide(bool bSetActivity = false)
    {
        PlayerTalkBgSprite.gameObject.SetActive(false);
        PlayerPilotTexture.gameObject.SetActive(false);
        EnemyTalkBgSprite.gameObject.SetActive(false);
        EnemyPilotTexture.gameObject.SetActive(false);
        TutorialGuideGirl.gameObject.SetActive(false);
        TalkLabel.gameObject.SetActive(false);

        goBlackBackground.SetActive(false);

        SpecialMissileIndicatorSprite.gameObject.SetActive(false);

        goSpecialMissileButton.gameObject.SetActive(false);

        SpecialMissileIndicatorSprite.gameObject.SetActive(false);
        SpecialMissileSprite.gameObject.SetActive(false);
        SpecialMissileCount.gameObject.SetActive(false);
    }


    /// <summary>
    /// Starts the battle countdown by marking the enemy ready and the fight running, with nSec
    /// seconds (4 by default).
    /// </summary>
    public void StartCountDownForBattle(int nSec = 4)
    {
        GameManager.Instance.IsEnemyReadyInBattleScene = true;
        GameManager.Instance.IsFightingOnBattle = true;
        GameManager.Instance.CountdownTime = nSec;
    }

    /// <summary>
    /// Clears both battle flags but still sets the countdown to nSec; ClearCountDownForBattle
    /// differs only in setting it to 0.
    /// </summary>
    public void StopCountDownForBattle(int nSec = 4)
    {
        GameManager.Instance.IsEnemyReadyInBattleScene = false;
        GameManager.Instance.IsFightingOnBattle = false;
        GameManager.Instance.CountdownTime = nSec;
    }

    public void ClearCountDownForBattle()
    {
        GameManager.Instance.IsEnemyReadyInBattleScene = false;
        GameManager.Instance.IsFightingOnBattle = false;
        GameManager.Instance.CountdownTime = 0.0f;
    }

    /// <summary>
    /// Reports the frame's bIsClear, which the frames here set true when the enemy falls to 800 HP
    /// or below.
    /// </summary>
    public bool IsPossibleEnd()
    {
        return _InGameEvent.IsTutorialClear;
    }
    #endregion
}

#region Tutotial 2 Process
// 파일럿 대화, 적기 체력 800 이하 시 전용미사일 연출, 가이드 대화, 종료
public class InGameTutorialFrame_2 : InGameEventFrame
{
    /// <summary>
    /// Number of Fire1 presses PreEventScene waits for before the battle starts.
    /// </summary>
    const int MAXPreTalkCnt = 2;
    const int MAXDefeatCnt = 1;
    const int MAXEnemyAttackSceneCnt = 1;
    const int MAXResultEventCnt = 1;

    /// <summary>
    /// Dialogue keys are this prefix plus a step number: suffix 1 for the opening line, 4 for the
    /// enemy's missile line, 3 for the defeat guide and 5 for the closing guide.
    /// </summary>
    const string strKeyString = "FTE_Tutorial_110_00";

    /// <summary>
    /// Index 2 selects this tutorial's progress report in TutorialEnd; the result list gets six
    /// false flags so it can be indexed by phase.
    /// </summary>
    public InGameTutorialFrame_2()
    {
        strUrl = "InGameTutorialFrame_2";
        _nTutorialIndex = 2;

        _ProcessResultList = new List<bool>();

        for(int i = 0; i < 6; ++i)
        {
            _ProcessResultList.Add(false);
        }
    }

    /// <summary>
    /// Resets the time scale, holds the battle, and shows the enemy's opening line with suffix
    /// EventFrameStep + 1 (1 on a fresh frame); returning 1 makes it run for a single frame.
    /// </summary>
    public override int Initialize()
    {
        Time.timeScale = 1.0f;
        InGameTutorialSceneFrame.Instance.StopCountDownForBattle();

        int nNextStepIndex = EventFrameStep + 1;
        string strData = StringDictionary.GetString(strKeyString + (nNextStepIndex).ToString());

        InGameTutorialSceneFrame.Instance.ShowTalkMessage(strData, false);

        return 1;
    }

    /// <summary>
    /// Each Fire1 press advances the sub-step and shows the next line spoken by the player. With
    /// MAXPreTalkCnt 2, the first press shows suffix 2, and the second reaches 2, hides the
    /// overlay, starts the countdown and resets the sub-step in the same call.
    /// </summary>
    public override int PreEventScene()
    {
        if (Input.GetButtonDown("Fire1"))
        {
            EventFrameStep++;

            int nNextStepIndex = EventFrameStep + 1;
            string strData = StringDictionary.GetString(strKeyString + nNextStepIndex.ToString());

            InGameTutorialSceneFrame.Instance.ShowTalkMessage(strData , true);
        }

        if(EventFrameStep >= MAXPreTalkCnt)
        {
            InGameTutorialSceneFrame.Instance.Hide();
            InGameTutorialSceneFrame.Instance.StartCountDownForBattle();
            EventFrameStep = 0;

            return 1;
        }

        return 0;
    }

    /// <summary>
    /// Polled every frame during battle. Player defeat is tested first, so if both aircraft cross
    /// their thresholds in the same frame, the attempt counts as failed.
    /// </summary>
    public override int InGameCheckEvent()
    {
        if (InGameTutorialSceneFrame.Instance.CheckPlayerHp_Lessthan(0))
        {
            bIsClear = false;
            EventFrameStep = 0;

            return 1;
        }

        if (InGameTutorialSceneFrame.Instance.CheckEnemyHp_Lessthan(800))
        {
            // Makes the player's fire ignored by the enemy, requests that the enemy turret be
            // ignored too (effective only while the player is not invincible), and disarms the
            // player.
            InGameTutorialSceneFrame.Instance.IsInvincibilityForEnemy = true;
            InGameTutorialSceneFrame.Instance.IgrnoreEnemyTurret = true;
            GameManager.Instance.DeactivatePlayerWeapons();

            bIsClear = true;

            EventFrameStep = 0;

            return 1;
        }

        return 0;
    }

    /// <summary>
    /// Win path: sub-step 0 arms the enemy with one special missile and shows its line, then a
    /// Fire1 press launches it and advances. Loss path: shows the guide until Fire1 reserves a new
    /// aircraft, and on the following frame returns -1 with bIsClear false.
    /// </summary>
    public override int InGameEventProcess()
    {
        if(bIsClear == true)
        {
            if(EventFrameStep == 0)
            {
                int nNextStepIndex = EventFrameStep + 4;
                string strData = StringDictionary.GetString(strKeyString + (nNextStepIndex).ToString());

                InGameTutorialSceneFrame.Instance.ShowTalkMessage(strData, false);

                GameManager.Instance.EnemyMissileLauncherScript.gameObject.SetActive(true);

                GameManager.Instance.EnemyMissileLauncherScript.EnemyMissileDodgePossibility = 0;

                GameManager.Instance.EnemyMissileLauncherScript.SpecialMissileCount = 1;
                GameManager.Instance.EnemyMissileLauncherScript.SpecialMissileID = 5000600;
                GameManager.Instance.CurrentEnemyMissileID = 5000600;

                // The missile record is looked up by the fixed ID 5000600; the dictionary indexer
                // throws if the table has no such entry.
                CItemMissile itemMissile = DataTable.Instance.m_mapItemMissile[GameManager.Instance.CurrentEnemyMissileID];

                GameManager.Instance.EnemyMissileLauncherScript.SetSpecialMissileResource(itemMissile.PResource, itemMissile.EResource);

                GameManager.Instance.DefaultDodgePossibility = 0;

                EventFrameStep++;
            }

            // The sub-step became 1 just above, so a press in the same frame can launch at once.
            if(EventFrameStep > 0 && Input.GetButtonDown("Fire1"))
            {
                GameManager.Instance.EnemyMissileLauncherScript.gameObject.SetActive(true);

                GameManager.Instance.EnemyMissileLauncherScript.LaunchSpecialMissileAKForTutorial(true);

                // This tutorial also turns off the player's missile launcher here.
                GameManager.Instance.PlayerMissileLauncherScript.gameObject.SetActive(false);

                InGameTutorialSceneFrame.Instance.Hide();

                EventFrameStep = 0;

                return 1;
            }
        }
        else
        {
            // The guide line is shown again every frame while the sub-step is 0, until a press
            // hides it.
            if(EventFrameStep == 0)
            {
                int nNextStepIndex = EventFrameStep + 3;
                string strData = StringDictionary.GetString(strKeyString + (nNextStepIndex).ToString());

                InGameTutorialSceneFrame.Instance.ShowGuideGirlImage(strData);
            }
            
            // Checked before the press handler, so the -1 return comes on the frame after the
            // press.
            if (EventFrameStep == 1)
            {
                EventFrameStep = 0;
                bIsClear = false;

                InGameTutorialSceneFrame.Instance.Hide();

                return -1;
            }

            if(InGameTutorialSceneFrame.Instance.TutorialGuideGirl.gameObject.activeInHierarchy && Input.GetButtonDown("Fire1"))
            {
                GameManager.Instance.ReserveChangePlayerAircraft(PlayerInfomation.Instance.EquipAircraft, PlayerInfomation.Instance.EquipTurret);

                InGameTutorialSceneFrame.Instance.Hide();

                ++EventFrameStep;
            }
        }

        return 0;
    }

    /// <summary>
    /// Finishes when the flag at the current step's index is true, showing the closing guide line
    /// and zeroing fElapseTime for End. A sub-step of -1 instead sets flag 4, resets and steps back
    /// one phase; otherwise it waits.
    /// </summary>
    public override int PostEventScene()
    {
        if(_ProcessResultList[(int)InGameTutorialSceneFrame.Instance.CurrentEventStep] == true)
        {
            int nNextStepIndex = 5;
            string strData = StringDictionary.GetString(strKeyString + nNextStepIndex.ToString());

            InGameTutorialSceneFrame.Instance.ShowGuideGirlImage(strData);

            fElapseTime = 0;

            return 1;
        }
        else if(EventFrameStep == -1)
        {
            EventFrameStep = 0;
            _ProcessResultList[4] = true;

            return -1;
        }
        return 0;
    }

    /// <summary>
    /// Returns 1 once 5 seconds have accumulated since PostEventScene zeroed the timer, e.g. about
    /// 300 frames at 60 fps, which ends the tutorial.
    /// </summary>
    public override int End()
    {
        fElapseTime += Time.deltaTime;

        bool bResult = fElapseTime >= 5.0f;

        if(bResult == true)
        {
            return 1;
        }

        return 0;
    }
}

#endregion


#region Tutorial 3 Process
// 파일럿 대화, 적기 체력 800 이하 시 전용미사일 연출, 가이드 대화, 종료
public class InGameTutorialFrame_3 : InGameEventFrame
{
    /// <summary>
    /// Same press count as tutorial 2; only the key prefix below differs.
    /// </summary>
    const int MAXPreTalkCnt = 2;
    const int MAXDefeatCnt = 1;
    const int MAXEnemyAttackSceneCnt = 1;
    const int MAXResultEventCnt = 1;

    const string strKeyString = "FTE_Tutorial_117_00";

    /// <summary>
    /// Index 3 with the same six false phase flags.
    /// </summary>
    public InGameTutorialFrame_3()
    {
        strUrl = "InGameTutorialFrame_3";
        _nTutorialIndex = 3;

        _ProcessResultList = new List<bool>();

        for (int i = 0; i < 6; ++i)
        {
            _ProcessResultList.Add(false);
        }
    }

    /// <summary>
    /// Same as tutorial 2 but also logs entry into the phase.
    /// </summary>
    public override int Initialize()
    {
        LogManager.ShowLogWarning(strUrl + " :: Initialize");
        Time.timeScale = 1.0f;
        InGameTutorialSceneFrame.Instance.StopCountDownForBattle();

        int nNextStepIndex = EventFrameStep + 1;
        string strData = StringDictionary.GetString(strKeyString + (nNextStepIndex).ToString());

        InGameTutorialSceneFrame.Instance.ShowTalkMessage(strData, false);

        return 1;
    }

    public override int PreEventScene()
    {
        if (Input.GetButtonDown("Fire1"))
        {
            EventFrameStep++;

            int nNextStepIndex = EventFrameStep + 1;
            string strData = StringDictionary.GetString(strKeyString + nNextStepIndex.ToString());

            InGameTutorialSceneFrame.Instance.ShowTalkMessage(strData, true);
        }

        if (EventFrameStep >= MAXPreTalkCnt)
        {
            InGameTutorialSceneFrame.Instance.Hide();
            InGameTutorialSceneFrame.Instance.StartCountDownForBattle();

            EventFrameStep = 0;
            return 1;
        }

        return 0;
    }

    public override int InGameCheckEvent()
    {
        if (InGameTutorialSceneFrame.Instance.CheckPlayerHp_Lessthan(0))
        {
            bIsClear = false;
            EventFrameStep = 0;

            return 1;
        }

        // bIsClear is set before the invincibility changes, unlike tutorial 2, with the same end
        // result.
        if (InGameTutorialSceneFrame.Instance.CheckEnemyHp_Lessthan(800))
        {
            bIsClear = true;
            InGameTutorialSceneFrame.Instance.IsInvincibilityForEnemy = true;
            InGameTutorialSceneFrame.Instance.IgrnoreEnemyTurret = true;
            GameManager.Instance.DeactivatePlayerWeapons();

            EventFrameStep = 0;

            return 1;
        }

        return 0;
    }


    /// <summary>
    /// Same as tutorial 2, except the player's missile launcher stays active after the enemy's
    /// special missile fires.
    /// </summary>
    public override int InGameEventProcess()
    {
        if (bIsClear == true)
        {
            if (EventFrameStep == 0)
            {
                int nNextStepIndex = EventFrameStep + 4;
                string strData = StringDictionary.GetString(strKeyString + (nNextStepIndex).ToString());

                InGameTutorialSceneFrame.Instance.ShowTalkMessage(strData, false);

                GameManager.Instance.EnemyMissileLauncherScript.gameObject.SetActive(true);

                GameManager.Instance.EnemyMissileLauncherScript.EnemyMissileDodgePossibility = 0;

                GameManager.Instance.EnemyMissileLauncherScript.SpecialMissileCount = 1;
                GameManager.Instance.EnemyMissileLauncherScript.SpecialMissileID = 5000600;
                GameManager.Instance.CurrentEnemyMissileID = 5000600;

                CItemMissile itemMissile = DataTable.Instance.m_mapItemMissile[GameManager.Instance.CurrentEnemyMissileID];

                GameManager.Instance.EnemyMissileLauncherScript.SetSpecialMissileResource(itemMissile.PResource, itemMissile.EResource);

                GameManager.Instance.DefaultDodgePossibility = 0;

                EventFrameStep++;
            }

            if (EventFrameStep > 0 && Input.GetButtonDown("Fire1"))
            {
                GameManager.Instance.EnemyMissileLauncherScript.gameObject.SetActive(true);

                GameManager.Instance.EnemyMissileLauncherScript.LaunchSpecialMissileAKForTutorial(true);

                InGameTutorialSceneFrame.Instance.Hide();

                EventFrameStep = 0;

                return 1;
            }
        }
        else
        {
            if (EventFrameStep == 0)
            {
                int nNextStepIndex = EventFrameStep + 3;
                string strData = StringDictionary.GetString(strKeyString + (nNextStepIndex).ToString());

                InGameTutorialSceneFrame.Instance.ShowGuideGirlImage(strData);
            }

            if (EventFrameStep == 1)
            {
                EventFrameStep = 0;
                bIsClear = false;

                InGameTutorialSceneFrame.Instance.Hide();

                return -1;
            }

            if (InGameTutorialSceneFrame.Instance.TutorialGuideGirl.gameObject.activeInHierarchy && Input.GetButtonDown("Fire1"))
            {
                GameManager.Instance.ReserveChangePlayerAircraft(PlayerInfomation.Instance.EquipAircraft, PlayerInfomation.Instance.EquipTurret);

                InGameTutorialSceneFrame.Instance.Hide();

                ++EventFrameStep;
            }
        }

        return 0;
    }

    /// <summary>
    /// Reads flag 4 directly instead of the current step's index, and fElapseTime is not reset
    /// here; it grows only inside End.
    /// </summary>
    public override int PostEventScene()
    {
        if (_ProcessResultList[4] == true)
        {
            int nNextStepIndex = 5;
            string strData = StringDictionary.GetString(strKeyString + nNextStepIndex.ToString());

            InGameTutorialSceneFrame.Instance.ShowGuideGirlImage(strData);

            return 1;

        }else if (EventFrameStep == -1)
        {
            EventFrameStep = 0;
            _ProcessResultList[4] = true;

            return -1;
        }
        return 0;
    }

    /// <summary>
    /// After the first second, only a Fire1 press ends the tutorial and the 5-second rule is
    /// replaced: at 6 seconds with no press, bResult is false. Within the first second nothing can
    /// end it.
    /// </summary>
    public override int End()
    {
        fElapseTime += Time.deltaTime;

        bool bResult = fElapseTime >= 5.0f;

        if (fElapseTime > 1.0f)
            bResult = Input.GetButtonDown("Fire1");

        if (bResult)
        {
            return 1;
        }

        return 0;
    }
}
#endregion
