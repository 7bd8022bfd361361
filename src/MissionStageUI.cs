/*
 * Drives the mission stage screen: map tabs, the chosen map's art, a list of regular stages plus
 * one hidden stage, an animated position marker, and the hidden-stage popup with its medal-paid
 * wait reset. Show asks the server for map progress; SetMapInfo stores per-map open flags and
 * raises a flag so Update calls Active, which builds the tabs, loads map art and requests that
 * map's stage progress. SetStageInfo parses that reply and flags Update to call AddListItem, whose
 * coroutines create items one per frame and finish by playing the marker. Every server reply is
 * handed over through bool fields polled in Update.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
public class MissionStageUI : MonoBehaviour
{
    public GameObject MainGameObject;
    public UIPanel Panel;
    public UIGrid Grid;
    public UITexture Map;
    public UITexture Route;
    public UILabel AreaTitle;
    public UILabel MapTitle;
    public GameObject TapRootObject; 
    public List<GameObject> AirFieldsList = new List<GameObject>(); 

    public List<UISprite> m_lstAirField = new List<UISprite>(); 
 
    public UISprite StageTypeMark;
    public UIScrollBar ScrollBar;
    public Animation aniMarker;
    private float m_fMarkerDestTime = 0.0f;

    public GameObject HiddenStageMark;
    public GameObject HiddenStageOpenEffect;
    private bool m_bHiddenStageOpenEffect = false;

    [Serializable] 
    public class HiddenStagePopup
    {
        public UIPanel Popup;
        public UITexture NPC;
        public UILabel Title;
        public UILabel Description;
        public UILabel Tip;
        public GameObject BattleBtn;
        public UILabel OilCount;
    }
    public HiddenStagePopup m_kHiddenStagePopup = new HiddenStagePopup();
    private bool m_bHiddenStagePopupActivity = false;
    private PurchaseAskPopup InitHiddenStageTimePopup; // hidden Stage 초기 시간 초기화 팝업

    /// <summary>
    /// Index and remaining wait time of the hidden stage, parsed from the first string given to
    /// SetStageInfo.
    /// </summary>
    class HiddenStageInfo
    {
        public int iIndex;
        public UInt64 ulRemainTime;
    }

    private List<MissionStageListItem> m_lstStage = new List<MissionStageListItem>();
    private MissionStageListItem m_kHiddenStage;
    private MissionStageListItem m_kCurSelectedStage;
    private bool m_bGameObjectActivity = false;

    private int m_iMapGroup = 0;
    private int m_iAreaGroup = 0;

    private Dictionary<int, int> m_dicMapInfo = new Dictionary<int, int>();
    private HiddenStageInfo m_kHiddenStageInfo = new HiddenStageInfo();
    /// <summary>
    /// Each entry is {stage index, play count} in server order; the position in this list also
    /// indexes m_lstAirField and feeds the marker animation time.
    /// </summary>
    private List<int[]> m_lstStgInfo = new List<int[]>();
    private bool m_bSetStageInfo = false;
    /// <summary>
    /// Position in m_lstStgInfo of the last unlocked stage, used as a time in seconds on the marker
    /// clip.
    /// </summary>
    private int m_iLatestUnlockStageDataIdx;
    /// <summary>
    /// Countdown in seconds before stage progress is requested again while no reply has arrived.
    /// </summary>
    private float m_fListSetTime = 3.0f;

    private bool m_bStartMissionStage = false;
    private string m_strAniName = null;
    /// <summary>
    /// Map index to its tab checkbox, filled by CreateTapButton and read by SetTap.
    /// </summary>
    private Dictionary<int, UICheckbox> m_dicTapInfo = new Dictionary<int, UICheckbox>(); 

    void Start()
    {
        if (GameManager.Instance.MainUI)
        {
            UIAnchor[] anchors = gameObject.GetComponentsInChildren<UIAnchor>();
            foreach( UIAnchor anchor in anchors )
            {
                anchor.uiCamera = GameManager.Instance.MainUI.OrthoCamera;
            }
        }
    }

    void Update()
    {
        // The scroll bar thumb is kept at a fixed 0.1 every frame.
        if (ScrollBar && ScrollBar.barSize != 0.1f)
            ScrollBar.barSize = 0.1f;

        //서버에서 받은 정보가 있으면 스테이지 리스트 생성
        if (m_bSetStageInfo)
        {
            AddListItem();
            m_bSetStageInfo = false;
        }

        if (m_fListSetTime > 0.0f)
        {
            m_fListSetTime -= Time.deltaTime ;
        }

        // While Active's request is unanswered (m_IsNeedRefesh set and no stage info parsed), it
        // is sent again every 3 seconds; SetStageInfo clears m_IsNeedRefesh to end this.
        if (m_IsNeedRefesh && m_fListSetTime <= 0.0f && m_lstStgInfo.Count == 0)
        {
            ServerManager.Instance.MissionStageProgress(m_iMapGroup);
            m_fListSetTime = 3.0f;
        }

        // Set by StartMissionStage; the screen is hidden first, then the stage chosen in
        // EntryStage is started.
        if (m_bStartMissionStage)
        {
            m_bStartMissionStage = false;
            Hide();
            GameManager.Instance.StartMissionStage(m_kCurSelectedStage.StageIndex);
        }

        // GotoAndPlay starts the clip at (index - 1) seconds, and stopping once the time reaches
        // the index moves the marker across one stage: with index 3 it plays from 2.0 to 3.0
        // seconds.
        if (m_strAniName != null && aniMarker.IsPlaying(m_strAniName))
        {
            if (m_iLatestUnlockStageDataIdx <= aniMarker[m_strAniName].time)
                aniMarker.Stop();
        }

        if (m_bHiddenStageOpenEffect)
        {
            // IsAlive(false) checks this particle system without its children; once it has
            // finished, the effect object is hidden and the hidden-stage mark stays on.
            if (!HiddenStageOpenEffect.particleSystem.IsAlive(false))
                OpenHiddenStage(false);
        }

        // Raised by SetMapInfo; Active runs with its default index 0, which rebuilds the tabs.
        if(bSetMapInfo)
        {
            Active();
            bSetMapInfo = false;
        }
    }

    //Hidden Stage 앞에서 기다리는 시간 표시
    IEnumerator DisplaylHiddenStageWaitingTime()
    {
        // The tip text is refreshed every frame with the formatted waiting time until the popup
        // flag is cleared or the coroutine is stopped.
        while (m_bHiddenStagePopupActivity)
        {
            if (m_kHiddenStagePopup.Popup)
            {
                m_kHiddenStagePopup.Tip.text = string.Format(StringDictionary.GetString("후에입장가능합니다"),m_kHiddenStage.GetWaitingTime());
            }
            yield return null;
        }
    }

    public void Show()
    {
        // The main content stays hidden until AddListItem shows it with stage data.
        MainGameObject.SetActive(false);

        if (GameManager.Instance.MainUI)
        {
            UIAnchor[] anchors = gameObject.GetComponentsInChildren<UIAnchor>();
            foreach( UIAnchor anchor in anchors )
            {
                anchor.uiCamera = GameManager.Instance.MainUI.OrthoCamera;
            }
        }

        ServerManager.Instance.MissionStageMapProgress();
        // Registers with the back-button manager; CloseMissionStageUI calls OnHide for it.
        BackButtonManager.Register(BackButtonManager.WindowType.MissionStageUI, this);
    }

    public void SetMapInfo( string strMapInfo )
    {
        if( strMapInfo == string.Empty || strMapInfo == null )
            return;

        string[] strInfo = Parse(strMapInfo, ',');
        for( int i = 0; i < strInfo.Length; i++ )
        {
            string[] strTmp = Parse(strInfo[i], ':');
            if( strTmp.Length == 2 )
            {
                // TryParse leaves 0 on unreadable text, so a bad entry lands under key 0 instead
                // of throwing, and a repeated key overwrites the earlier value.
                int key = 0;
                int.TryParse(strTmp[0], out key);
                int value = 0;
                int.TryParse(strTmp[1], out value);
                LogManager.ShowLog("MissionStageOpenInfo(" + key + " , " + value+")");

                if (!m_dicMapInfo.ContainsKey(key))
                {
                    m_dicMapInfo.Add(key, value);
                }
                else
                {
                    m_dicMapInfo[key] = value;
                }

            }
        }

        bSetMapInfo = true;
    }

    public void Active(int Mapindex = 0)
    {
        LogManager.ShowLog("MissionStageUI Active");
        // Clear empties the stage items, air fields, tab lookup and stage info before anything is
        // rebuilt.
        Clear();
        if (Mapindex != 0)
        {
            m_iMapGroup = Mapindex;
        }
        else
        {
            // map select button default 
            int i = 0;
            // With no index given, the map becomes the last entry whose value is 1, in dictionary
            // enumeration order, and stays 0 when none is open.
            m_iMapGroup = 0;

            //실제 왼쪽 끝 좌표

            float ButtonSize = 1090f / m_dicMapInfo.Count;
            TapRootObject.transform.localPosition = new Vector3(-585f + ButtonSize / 2f, TapRootObject.transform.localPosition.y);
            foreach (Transform tab in TapRootObject.transform)
                DestroyObject(tab.gameObject);
            foreach (var data in m_dicMapInfo)
            {
                bool openstage = data.Value == 1 ? true : false ;
                if(openstage)
                {
                    m_iMapGroup = data.Key;
                }
                CreateTapButton(data.Key, i * ButtonSize, ButtonSize, StringDictionary.GetString("지역") + " " + data.Key, openstage);
                i++;
            }
        }

        // The screen is shown and progress requested only when the group exists in the map data
        // table.
        if (DataTable.Instance.m_dicMissionStageMapData.ContainsKey(m_iMapGroup))
        {
            m_bGameObjectActivity = true;
            gameObject.SetActive(m_bGameObjectActivity);

            SetTap(m_iMapGroup);

            MissionStageMapData kData = DataTable.Instance.m_dicMissionStageMapData[m_iMapGroup];

            string strAreaName = StringDictionary.GetString(kData.strAreaNameID);
            AreaTitle.text = strAreaName;
            MapTitle.text = strAreaName;
            Map.mainTexture = Resources.Load(kData.strAreaResource) as Texture;
            // The route overlay loads from the area path with "_pass" appended.
            Route.mainTexture = Resources.Load(kData.strAreaResource + "_pass") as Texture;

            ServerManager.Instance.MissionStageProgress(m_iMapGroup);
            // Arms the resend loop in Update until SetStageInfo answers.
            m_IsNeedRefesh = true;
            m_fListSetTime = 3.0f;
            
        }
    }
    public void CloseMission()
    {
        Hide();
        GameManager.Instance.MainUI.StartLobbyUI();
    }
    public void CloseMissionStageUI()
    {
        // Unlike CloseMission, this also takes the screen off the back-button stack.
        BackButtonManager.OnHide();
        Hide();
        GameManager.Instance.MainUI.StartLobbyUI();
    }
    public void Hide()
    {
        LogManager.ShowLog("MissionStage::Hide()");

        // Stops any list-building or waiting-time coroutine before the items they touch are
        // destroyed.
        StopAllCoroutines();

        m_bGameObjectActivity = false;
        MainGameObject.SetActive(m_bGameObjectActivity);
        gameObject.SetActive(m_bGameObjectActivity);
        
        Clear();
    }

    public void Clear()
    {
        ClearListItem();
        // Three air-field groups are assumed, so AirFieldsList must hold at least three entries.
        for (int i = 0; i < 3; i++ )
            AirFieldsList[i].gameObject.SetActive(false);
        m_lstAirField.Clear();

        m_dicTapInfo.Clear();
        m_lstStgInfo.Clear();
    }

    public void ClearListItem()
    {
        if (m_kHiddenStage)
        {
            // The item's own coroutines are stopped before its object is destroyed.
            m_kHiddenStage.StopAllCoroutines();
            DestroyObject(m_kHiddenStage.gameObject);
            m_kHiddenStage = null;
        }

        int iStgCount = m_lstStage.Count;
        for (int i = 0; i < iStgCount; i++)
        {
            m_lstStage[i].StopAllCoroutines();
            DestroyObject(m_lstStage[i].gameObject);
        }
        m_lstStage.Clear();
    }

    public void SetStageInfo(string strHidStgInfo, string strStgInfo)
    {
        // Both strings are required; if either is empty nothing changes and the resend loop keeps
        // running.
        if (strHidStgInfo == string.Empty || strHidStgInfo == null ||
            strStgInfo == string.Empty || strStgInfo == null)
            return;

        //숨겨진 Stage
        string[] strHidden = Parse(strHidStgInfo, ':');
        if (strHidden.Length == 2)
        {
            // The hidden text is "index:remainTime" with an unsigned 64-bit time; a malformed pair
            // keeps the previous hidden info.
            m_kHiddenStageInfo.iIndex = int.Parse(strHidden[0]);
            m_kHiddenStageInfo.ulRemainTime = UInt64.Parse(strHidden[1]);
        }

        //일반 Stage
        m_lstStgInfo.Clear();
        string[] str = Parse(strStgInfo, ',');
        for (int i = 0; i < str.Length; i++)
        {
            string[] strTmp = Parse(str[i], ':');
            if (strTmp.Length == 2)
            {
                int[] iArr = new int[2];
                iArr[0] = int.Parse(strTmp[0]);
                iArr[1] = int.Parse(strTmp[1]);
                m_lstStgInfo.Add(iArr);
            }
        }

        // Ends the resend loop and flags Update to build the list.
        m_IsNeedRefesh = false;

        m_bSetStageInfo = true;


        //이런 식으로 날라옵니다.
        //26:0,27:0,28:1,29:2,30:2,
        //6:0,7:1,8:1,9:1,10:1,11:1,12:1,13:1,14:1,15:1,16:1,17:1,18:1,19:1,20:1,21:1,22:1,23:1,24:1,25:1,26:2,27:1,28:1,29:1,30:1,31:2,32:1,33:1,34:1,35:1,36:1,37:1,38:2,39:1,40:1,
    }

    private void AddListItem()
    {
        // m_bGameObjectActivity was set true by Active, so the main content becomes visible here.
        MainGameObject.SetActive(m_bGameObjectActivity);

        GameObject m_Goparent  = null;
        // Map groups count from 1: group 1 uses AirFieldsList[0], and a group outside the list's
        // range throws here.
        m_Goparent = AirFieldsList[m_iMapGroup -1];
        LogManager.ShowLog("AirFields Name : "+ m_Goparent.gameObject.name);
                          
        if(m_Goparent != null)
        {
            LogManager.ShowLog("Get AirFields");         
            m_Goparent.gameObject.SetActive(true);
            // Every UISprite under the group, in hierarchy order, is appended; AddStageListItem
            // indexes them by stage position, so their order must match the stage order.
            UISprite[] AirField_child = m_Goparent.GetComponentsInChildren<UISprite>(); 
			foreach (UISprite child in AirField_child)
			{
                LogManager.ShowLog("AirFields_widget Name:"+ child.spriteName);
                m_lstAirField.Add(child);               
           }
         }
        else
        {
          LogManager.ShowLog("AirFields Is Null");
        }
        // Previous items go first; the two coroutines then run side by side, each saving and
        // restoring widgetsAreStatic.
        ClearListItem();

        StartCoroutine(AddHiddenStageListItem());
        StartCoroutine(AddStageListItem());
    }

    IEnumerator AddHiddenStageListItem()
    {
        int iIndex = m_kHiddenStageInfo.iIndex;
        // No hidden item is made when its index is missing from the stage data table.
        if (DataTable.Instance.m_dicMissionStageData.ContainsKey(iIndex))
        {
            bool bWidgetsAreStatic = Panel.widgetsAreStatic;
            Panel.widgetsAreStatic = false;

            MissionStageListItem kHiddenScript = CreateListItem();
            if (kHiddenScript)
            {
                kHiddenScript.SetHiddenStageListItem(DataTable.Instance.m_dicMissionStageData[iIndex], m_kHiddenStageInfo.ulRemainTime);
                m_kHiddenStage = kHiddenScript;
            }

            Grid.Reposition();
            Panel.Refresh();

            Panel.widgetsAreStatic = bWidgetsAreStatic;

            yield return null;
        }    
    }

    //MissionStageData로부터 MissionStageListItem 생성
    IEnumerator AddStageListItem()
    {
        LogManager.ShowLog("AddStageListItem (count : " + m_lstStgInfo.Count);
        bool bWidgetsAreStatic = Panel.widgetsAreStatic;
		Panel.widgetsAreStatic = false;

        // Both start at 0, so the first stage passes 0 >= 0 and is always unlocked.
        int iBeforePlayCount = 0;
        int iBeforeCntLimit = 0;
        bool bUnlock = true;
        int iStageType = 0;

        for (int i = 0; i < m_lstStgInfo.Count; i++)
        {
            int[] arInfo = m_lstStgInfo[i];
            int iIndex = arInfo[0];
            if (DataTable.Instance.m_dicMissionStageData.ContainsKey(iIndex))
            {
                MissionStageListItem kScript = CreateListItem();

                if (kScript)
                {
                    MissionStageData kData = DataTable.Instance.m_dicMissionStageData[iIndex];

                    int iPlayCount = arInfo[1];
                    int iCntLimit = kData.iCntLimit;

                    // A stage unlocks only when every earlier one did and the previous stage's
                    // play count reached its limit; once false it stays false. Stages A (play 1,
                    // limit 1), B (play 0, limit 2), C: A and B unlock, C locks.
                    bUnlock = (bUnlock && iBeforePlayCount >= iBeforeCntLimit) ? true : false;
                    // i counts list positions, including entries skipped for missing stage data.
                    if (bUnlock) m_iLatestUnlockStageDataIdx = i;

                    kScript.SetStageListItem( kData, iPlayCount, bUnlock );
                    m_lstStage.Add(kScript);

                    iBeforePlayCount = iPlayCount;
                    iBeforeCntLimit = iCntLimit;

                    iStageType = kData.iStageType;

                    // A completed stage swaps the matching air-field sprite, so m_lstAirField
                    // needs an entry at this position.
                    if (iPlayCount == kData.iCntLimit)
                        m_lstAirField[i].spriteName = "icon_level_complete";
                }

                Grid.Reposition();
                Panel.Refresh();

                // The yield happens only for entries found in the data table, so frames match
                // created items.
                yield return null;
            }
        }
		
		Grid.Reposition();
        Panel.Refresh();

		Panel.widgetsAreStatic = bWidgetsAreStatic;

        // The type of the last created stage chooses the mark; an unknown type keeps the current
        // sprite but still shows the mark.
        SetStageTypeMark(iStageType);

        // The marker runs only after the whole list exists and m_iLatestUnlockStageDataIdx is
        // final.
        GotoAndPlay();

    }

    /// <summary>
    /// Instantiates the prefab from Resources under the grid at unit scale and zero local position,
    /// and returns its MissionStageListItem, or null if the prefab has none.
    /// </summary>
    MissionStageListItem CreateListItem()
    {
        Vector3 kUnitScale = new Vector3( 1, 1, 1 );

        UnityEngine.Object kResource = Resources.Load("MissionStageListItem");
        GameObject kItem = (GameObject)Instantiate(kResource,Vector3.zero,Quaternion.identity);
        kItem.transform.parent = Grid.gameObject.transform;
        kItem.transform.localScale = kUnitScale;
        kItem.transform.localPosition = Vector3.zero;

        return kItem.GetComponent<MissionStageListItem>();
    }

    void SetStageTypeMark(int iStageType)
    {
        switch (iStageType)
        {
            case 1: //1 : Bronze
                StageTypeMark.spriteName = "icon_missionstageUI_copper";
                break;
            case 2: //2 : Silver
                StageTypeMark.spriteName = "icon_missionstageUI_silver";
                break;
            case 3: // 3 : Gold
                StageTypeMark.spriteName = "icon_missionstageUI_gold";
                break;
        }

        StageTypeMark.gameObject.SetActive(true);
    }

    /// <summary>
    /// Needs m_kHiddenStage to exist; its GameObjectActivity decides whether the battle button
    /// shows and the waiting time counts down.
    /// </summary>
    public void ShowHiddenStagePopup(int iIndex)
    {
        if (DataTable.Instance.m_dicMissionStageData.ContainsKey(iIndex))
        {
            MissionStageData kData = DataTable.Instance.m_dicMissionStageData[iIndex];

            m_kHiddenStagePopup.Title.text = StringDictionary.GetString(kData.PilotNameID);
            m_kHiddenStagePopup.Description.text = StringDictionary.GetString(kData.iStageDesc);
            m_kHiddenStagePopup.NPC.mainTexture = Resources.Load(kData.strPilotResource) as Texture;
            m_kHiddenStagePopup.OilCount.text = "- " + kData.iEntryOil;
                
            m_bHiddenStagePopupActivity = true;
            m_kHiddenStagePopup.Popup.gameObject.SetActive(m_bHiddenStagePopupActivity);

            m_kHiddenStagePopup.BattleBtn.gameObject.SetActive(m_kHiddenStage.GameObjectActivity);
            if (m_kHiddenStage.GameObjectActivity)
            {
                StartCoroutine(DisplaylHiddenStageWaitingTime());
            }

            BackButtonManager.Register(BackButtonManager.WindowType.MissionStagePopup, this);
            
        }
    }

    public void CloseHidden()
    {
        // StopAllCoroutines ends the waiting-time display, and also any other coroutine still
        // running on this component.
        StopAllCoroutines();

        m_bHiddenStagePopupActivity = false;
        m_kHiddenStagePopup.Popup.gameObject.SetActive(m_bHiddenStagePopupActivity);
    }

    public void HideHiddenStagePopup()
    {
        // Unlike CloseHidden, this also takes the popup off the back-button stack.
        BackButtonManager.OnHide();

        StopAllCoroutines();

        m_bHiddenStagePopupActivity = false;
        m_kHiddenStagePopup.Popup.gameObject.SetActive(m_bHiddenStagePopupActivity);
    }

    void OpenPurchaseAskPopup()
    {
        if (m_kHiddenStage.GameObjectActivity)
        {
            // Medals are the wait divided by the reduce time, rounded up: a wait of 250 with a
            // reduce time of 100 costs 3.
            int iMedalInUse = (int)Math.Ceiling((double)m_kHiddenStage.EntryWaitingTime / (double)DataTable.Instance.m_dicMissionStageData[m_kHiddenStage.StageIndex].iMedalReduceTime);
            string sTitle = string.Format(StringDictionary.GetString("후에입장가능합니다"),m_kHiddenStage.GetWaitingTime()) +
                            string.Format(StringDictionary.GetString("훈장N개를사용하여입장하시겠습니까"),iMedalInUse);

            GameManager.Instance.MainUI.OnOpenPurchaseAskPopup("MissionStage", iMedalInUse, sTitle);
        }
    }

    public void ReqResetHiddenStageTime()
    {
        // server 에게 Hidden Stage time 초기화 요청
        ServerManager.Instance.ResetStageWaitingTimeByMedal(m_kHiddenStage.StageIndex);
    }

    public void ResetHiddenStageTime(Int32 iResult)
    {
        //hidden stage time을 0으로 setting 후 팝업정리.
        if (iResult == 1)
        {
            // 1 is success; any other result only shows the failure message.
            GameManager.Instance.MainUI.StartSmallopupUI("MSReduceTime", StringDictionary.GetString("입장시간초기화가완료되었습니다"), false, null, null, string.Empty);
            m_kHiddenStage.EntryWaitingTime = 0;
            // The wait is zeroed and ChangeState set on the hidden item so it can react.
            m_kHiddenStage.ChangeState = true;
        }
        else
        {
            GameManager.Instance.MainUI.StartSmallopupUI("MSReduceTime", StringDictionary.GetString("입장시간초기화에실패하였습니다"), false, null, null, string.Empty);
        }
    }

    public void OpenHiddenStage(bool bOpen)
    {
        // The mark is only ever switched on here; the effect follows bOpen, and Update switches it
        // off when the particles end.
        if (bOpen) HiddenStageMark.SetActive(true);
        m_bHiddenStageOpenEffect = bOpen;
        HiddenStageOpenEffect.SetActive(m_bHiddenStageOpenEffect);
    }

    private void EntryHiddenStage()
    {
        if (m_kHiddenStage)
        {
            // Only stage type 4 counts as hidden: while locked it offers the medal purchase, once
            // open it enters like a normal stage.
            if (m_kHiddenStage.StageType == 4)
            {
                if (!m_kHiddenStage.OpenStage)
                {
                    OpenPurchaseAskPopup();
                }
                else
                {
                    EntryStage(m_kHiddenStage);
                }
            }
        }
    }

    public void EntryStage(MissionStageListItem kCurSelectedStage)
    {
        LogManager.ShowLog("iIndex : " + kCurSelectedStage.StageIndex);

        bool bPlayable = ServerManager.Instance.IsPlayable(false, (Int32)FighterEquipment.PLAYTYPE.MISSIONSTAGE, kCurSelectedStage.StageIndex);
        LogManager.ShowLog("EntryStage::bPlayable" + bPlayable);

        // Only a playable stage opens the equipment screen and becomes the selection used later by
        // Update.
        if (bPlayable)
        {
            GameManager.Instance.MainUI.OnSetFighterEquipmentUI(kCurSelectedStage.StageIndex);
            m_kCurSelectedStage = kCurSelectedStage;
        }
    }

    public void StartMissionStage()
    {
        m_bStartMissionStage = true;
    }

    void GotoAndPlay()
    {
        m_strAniName = null;
        // Only groups 1 to 3 have marker clips; any other group leaves the marker untouched.
        switch (m_iMapGroup)
        {
            case 1: m_strAniName = "UI_MissionStage_Map1_User"; break;
            case 2: m_strAniName = "UI_MissionStage_Map2_User"; break;
            case 3: m_strAniName = "UI_MissionStage_Map3_User"; break;
        }
        if (m_strAniName != null)
        {
            // An index of 0 or less starts at 0, and Update then stops the clip at its first
            // check.
            if (0 >= m_iLatestUnlockStageDataIdx)
            {
                aniMarker[m_strAniName].time = 0.0f;
            }
            else
            {
                aniMarker[m_strAniName].time = (float)(m_iLatestUnlockStageDataIdx - 1);
            }
            aniMarker.Play(m_strAniName);
            aniMarker.gameObject.SetActive(true);
        }
    }

    string[] Parse(string strData, char cDelimiter)
    {
        char[] delimiterChar = { cDelimiter };
        return strData.Split(delimiterChar, StringSplitOptions.RemoveEmptyEntries);
    }

    /// <summary>
    /// Raised by SetMapInfo and consumed by Update, which then calls Active.
    /// </summary>
    bool bSetMapInfo = false;
    /// <summary>
    /// True from Active until SetStageInfo arrives; drives the resend loop in Update.
    /// </summary>
    bool m_IsNeedRefesh = false;

    void CreateTapButton(int MapIndex, float position_x, float size_x, string tabLabel, bool Isopen)
    { 
        //리소스 로드
        UnityEngine.Object kResource = Resources.Load("MissionStageTab");
        //인스턴스 생성
        GameObject kItem = (GameObject)Instantiate(kResource,Vector3.zero,Quaternion.identity);

        MissionStageTabUI kMissionStageTabUI = new MissionStageTabUI();
        
        kMissionStageTabUI = kItem.GetComponent<MissionStageTabUI>();
        kMissionStageTabUI.transform.parent = TapRootObject.transform;
        kMissionStageTabUI.transform.localScale = Vector3.one;
        kMissionStageTabUI.transform.localPosition = Vector3.zero;
        kMissionStageTabUI.SetMissionStageTab( MapIndex, TapRootObject ,position_x, size_x, tabLabel, Isopen);

        // Add throws on a repeated index; keys come from the m_dicMapInfo keys, and Clear empties
        // this lookup beforehand.
        m_dicTapInfo.Add(MapIndex, kMissionStageTabUI.Checkbox);
    }

    void SetTap(int Mapindex)
    {
        // Exactly the tab matching Mapindex ends up checked, and every other tab is unchecked.
        foreach (var data in m_dicTapInfo)
        {
            if (data.Key == Mapindex)
            {
                data.Value.isChecked = true;
            }
            else
            {
                data.Value.isChecked = false;
            }
        }
    }

    void PlayIntoAni()
    {
        LogManager.ShowLog("PlayIntoAni()");
       GameManager.Instance.MainUI.StartIntoAnim();
       // The screen is hidden right after the intro animation starts.
       Hide();
    }
}
