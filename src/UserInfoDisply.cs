/*
 * Shows another player's card, with nickname and level title, level mark, turret, win streak,
 * profile picture and their aircraft on the 3D stage, and drives the challenge flow from its VS
 * button. SetUserInfoDisplay fills the card and, for anyone but the local player, starts a player
 * lookup through NetworkManager. OnResultFindPlayer restyles the button and, only when the lookup
 * came from PushVSButton, goes on to AppointBattleTry. That method either sends a social challenge
 * message, or moves the P2P connection and starts a coroutine that calls AppointBattle once the
 * server join completes. The target's id and nickname are shared through NetworkManager between
 * these steps.
 */
using UnityEngine;
using System.Collections;
 

public class UserInfoDisply : MonoBehaviour {
    public UISprite PilotImage;
    public UISprite TurretImage;
    public UISprite LevelSprite;
    public UILabel ContinueWin;
    public UIButton VSButton;
    public UILabel VSButtonLabel;
    public UILabel UserNameLabel;
    public UITexture UserProfileImage;
    /// <summary>
    /// Optional; every tooltip handler and Hide check it before use.
    /// </summary>
    public DFTooltip UserInfoTooltip;
    public UISprite VSButtonImage;

    public string UserUniqueID;
    public string UserFaceBookID;

    /// <summary>
    /// Arms the pending battle. AppointBattleTry sets it when the target is reachable, and Show and
    /// AppointBattleProcessingCheck clear it.
    /// </summary>
    public bool AppointBattleflag = false;
    public GameObject UserSpriteInfoPositon;

    /// <summary>
    /// 0 leads to the challenge-message path in AppointBattleTry, 1 leads to a direct battle, and
    /// any other value leads to the not-connected popup.
    /// </summary>
    public int FindPlayerResult;
    /// <summary>
    /// Set true only by PushVSButton and false by VSButtonRefreshTry. It decides whether a lookup
    /// result continues into AppointBattleTry, so the automatic refresh from SetUserInfoDisplay
    /// only updates the button.
    /// </summary>
    public bool RankingUIAppointBattleState = false;
    /// <summary>
    /// Loop condition of AppointBattleProcessingCheck; AppointBattleTry sets it for every result,
    /// and only that coroutine clears it.
    /// </summary>
    bool AppointBattleProcessing = false;
    public string UserNickname;
    Texture DefaultProfileImage;

    string displayUserNick = "user nick";
    string displayTurretName = "turret name";
    int displayLevel = 0;
    int displayCVC = 0;
    bool IsplayerFind = true;
    float Timeprocess = 0;

    /// <summary>
    /// Loads the default portrait once; SetUserInfoDisplay falls back to it when no profile texture
    /// is passed.
    /// </summary>
    void Awake ()
    {
        DefaultProfileImage = (Texture)Resources.Load("common_faceslot_big");
        UserProfileImage.mainTexture = DefaultProfileImage;
    }

    #region MonoBehaviour handler
    // Use this for initialization
    void Start() {

    }
    /// <summary>
    /// Clearing AppointBattleflag keeps a still-running wait coroutine from starting a battle until
    /// AppointBattleTry arms it again.
    /// </summary>
    public void Show()
    {
        gameObject.SetActive(true);
        AppointBattleflag = false;
    }
    
    public void Hide()
    {
        gameObject.SetActive(false);

        if(UserInfoTooltip)
        {
            UserInfoTooltip.Hide();
        }
    }
    
        // Update is called once per frame
    public void Update ()
    {
        
       
    }
    /// <summary>
    /// Polls once per frame. It is started on GameManager, so deactivating this card does not stop
    /// it. Both flags are cleared before AppointBattle, so the battle request goes out once and the
    /// loop ends.
    /// </summary>
    IEnumerator AppointBattleProcessingCheck()
    {
        while(AppointBattleProcessing)
        {
            if(AppointBattleflag && NetworkManager.Instance.IsServerJoinProcessComplete)
            {
                AppointBattleProcessing = false;
                AppointBattleflag = false;
                AppointBattle();
            }   
            yield return null;
        }
    }
    #endregion
    #region AppointBattleMethod
    /// <summary>
    /// Publishes the target on NetworkManager before the request; AppointBattle and the
    /// not-connected popup read these shared values later.
    /// </summary>
    public void FindPlayer()
    {
        GameManager.Instance.DisplayLog(" FindPlayer()");
        NetworkManager.Instance.AppointBattleMachingPlayerId = UserUniqueID;
        NetworkManager.Instance.AppointBattleMachingPlayerNick = UserNickname;
        NetworkManager.Instance.RequestPlayerFind(UserUniqueID);
    }

    /// <summary>
    /// The button stays hidden until OnResultFindPlayer turns it back on.
    /// </summary>
    public void VSButtonRefreshTry()
    {
        VSButton.gameObject.SetActive(false);
        //갱신버튼 누른사실기억  
        RankingUIAppointBattleState = false;
        FindPlayer();
    }
    /// <summary>
    /// The target must be in m_FriendsData, otherwise a popup is shown. The block check and time
    /// stamp run only after SwitchInterval seconds have passed since the last push. Inside that
    /// window the method only logs, but it still reaches the MsgSwitch test, so a lookup can still
    /// be made.
    /// </summary>
    public void PushVSButton()
    {
        LogManager.ShowLog("PushVSButton()");
        GameManager.Instance.DisplayLog("PushVSButton():: UserUniqueID =" + UserUniqueID);
        GameManager.Instance.DisplayLog("PushVSButton():: UserFaceBookID =" + UserFaceBookID);

        if(false == DataTable.Instance.m_FriendsData.ContainsKey(UserUniqueID))
        {
            GameManager.Instance.MainUI.StartSmallopupUI(string.Empty, StringDictionary.GetString(13126), false, null, null, string.Empty);
            return;
        }

        // With a SwitchInterval of 10, a push 4 seconds after the last one gives 4 < 10, so the
        // block check and the new time stamp are skipped.
        if ((ServerManager.Instance.GetServerTime() - DataTable.Instance.m_FriendsData[UserUniqueID].LatestPushVsFlagTime).TotalSeconds < ServerManager.Instance.SwitchInterval)
        {
            GameManager.Instance.DisplayLog(" SendVSMessage Function : Current Cool Time < 10 ");
        }
        else
        {
            // 메세지 차단 체크 
            ServerManager.Instance.CheckMessageBlock(UserUniqueID);

            DataTable.Instance.m_FriendsData[UserUniqueID].LatestPushVsFlagTime = ServerManager.Instance.GetServerTime();

            // Refreshes the message icon of the popup rank item with the friend's GiftSwitch once
            // its SentDt is not in the future.
            if (PopupUI.mRankItem.UserInfo.SentDt <= ServerManager.Instance.GetServerTime())   // 선물보낼 수있으면...|| NULL일 수 도 있졍
            {
                PopupUI.mRankItem.CheckMsgImageState(DataTable.Instance.m_FriendsData[UserUniqueID].GiftSwitch);
            }
        }

        // MsgSwitch 1 is the only value that lets the lookup continue into AppointBattleTry; any
        // other value shows the same popup as a non-friend.
        if (DataTable.Instance.m_FriendsData[UserUniqueID].MsgSwitch == 1)
        {
            GameManager.Instance.DisplayLog("Friend MsgSwitch ON : " + DataTable.Instance.m_FriendsData[UserUniqueID].MsgSwitch);
            RankingUIAppointBattleState = true;
            FindPlayer();
        }
        else
        {
            GameManager.Instance.DisplayLog("Friend MsgSwitch OFF " + DataTable.Instance.m_FriendsData[UserUniqueID].MsgSwitch);
            GameManager.Instance.MainUI.StartSmallopupUI(string.Empty, StringDictionary.GetString(13126), false, null, null, string.Empty);
        }
    }

    /// <summary>
    /// The button is re-enabled only when VSButtonImage is assigned. Result 1 picks the challenge
    /// sprite and label; every other result picks the taunt ones.
    /// </summary>
    public void OnResultFindPlayer(int _FindPlayerResult)
    {
        GameManager.Instance.DisplayLog(" Rank _OnResultFindPlayer(" + _FindPlayerResult.ToString() + ")");
        FindPlayerResult = _FindPlayerResult;
        if(VSButtonImage != null)
        { 
            VSButton.gameObject.SetActive(true);
            VSButtonImage.spriteName = FindPlayerResult == 1 ? "common_button_vs_re" : "common_button_taunt";
            if (VSButtonLabel)
            {
                VSButtonLabel.text = FindPlayerResult == 1 ? StringDictionary.GetString("Challenge") : StringDictionary.GetString("taunt");
            }
        }
           
        if (RankingUIAppointBattleState)
        {
            AppointBattleTry();
        }
    }

    public void SendVsMessage()
    {

    }
    /// <summary>
    /// AppointBattleProcessing is set before branching, whatever the result.
    /// </summary>
    public void AppointBattleTry()
    {
        GameManager.Instance.DisplayLog(" AppointBattleTry()");
        AppointBattleProcessing = true;

        if (FindPlayerResult == 0)
        {
            // When a previous send time exists, the message goes out only if the Facebook id is a
            // known app friend and more than 1800 seconds (30 minutes) have passed. For example,
            // 1000 seconds after the last send the cooldown popup appears instead. With no
            // previous time the message is sent at once, without the friend check.
            if (DataTable.Instance.m_SendVsMsgTime.ContainsKey(UserUniqueID))
            {
                if (SocialManager.Instance.AppFriendInfoDictionary.ContainsKey(UserFaceBookID) == false)
                    return;

                if ((ServerManager.Instance.GetServerTime() - DataTable.Instance.m_SendVsMsgTime[UserUniqueID]).TotalSeconds > 1800d)
                {
                    SocialManager.Instance.RequestChallengeMessage(StringDictionary.GetString("ChallengeMsg"), UserFaceBookID);
                }
                else
                {
                    if (StringDictionary.IsContain(13176) == true)
                    {                          
                        GameManager.Instance.MainUI.StartSmallopupUI(string.Empty, StringDictionary.GetString(13176), false, null, null, string.Empty);
                    }
                    else
                    {
                      GameManager.Instance.MainUI.StartSmallopupUI(string.Empty, StringDictionary.GetString("도발메시지는30분에한번발송하실수있습니다"), false, null, null, string.Empty);
                    }
                }
            }
            else
            {
                SocialManager.Instance.RequestChallengeMessage(StringDictionary.GetString("ChallengeMsg"), UserFaceBookID);
            }
            
        }
        else if (FindPlayerResult == 1)
        {
            // When IsPlayable returns false, nothing further happens here.
            if (ServerManager.Instance.IsPlayable(false, 0, 0))
            {

                // If the server and port are the same, the current connection is kept. Otherwise
                // the P2P address is pointed at the target's server and the connection is dropped.
                // The coroutine started below waits for NetworkManager to report the join
                // complete.
                if (NetworkManager.Instance.P2PServerIP == NetworkManager.Instance.MachingPlayerServer && NetworkManager.Instance.P2PServerPort ==NetworkManager.Instance.MachingPlayerPort)
                {
                    // 접속하려는 서버가 본인이 접속되어 있는 서버일경우  서버 통신 시도하지 않는다.
                }
                else
                {
                    // 본인이 접속한 서버와 다를경우
                    NetworkManager.Instance.P2PServerIP = NetworkManager.Instance.MachingPlayerServer;
                    NetworkManager.Instance.P2PServerPort = (ushort)NetworkManager.Instance.MachingPlayerPort;

                    NetworkManager.Instance.NetworkMessage += "AppointBattleTry() ::NetworkManager.DisconnectServer()";
                    NetworkManager.Instance.DisconnectServer();
                    // 소셜번호가 달라서 서버와 연결이 안된채로 저장됨 
                    SocialManager.Instance.IsLoginState = true;

                }

                AppointBattleflag = true;

                // With MsgSwitch off, AppointBattleflag stays set but no wait coroutine is
                // started.
                if (DataTable.Instance.m_FriendsData[UserUniqueID].MsgSwitch == 1)
                {
                    GameManager.Instance.StartCoroutine(AppointBattleProcessingCheck());
                }
                else
                {
                    GameManager.Instance.MainUI.StartSmallopupUI(string.Empty, StringDictionary.GetString(13126), false, null, null, string.Empty);
                }
            }
            
        }
        else
        {
            // 접속중이 아닌 경우 
            GameManager.Instance.MainUI.StartSmallopupUI(string.Empty, string.Format(StringDictionary.GetString(1042), NetworkManager.Instance.AppointBattleMachingPlayerNick), false, null, null, string.Empty);
        }
    }

    /// <summary>
    /// Clears GameManager's battle flags before marking an appoint battle, then requests the battle
    /// for the id published earlier and opens the matching UI.
    /// </summary>
    public void AppointBattle()
    {
        GameManager.Instance.BattleFlagClear();
        GameManager.Instance.AppointBattleFlag = true;
        // 대전방 만들어 놓고 전달  
        NetworkManager.Instance.RequestAppointBattle(NetworkManager.Instance.AppointBattleMachingPlayerId);
        GameManager.Instance.BattleType = GameManager.BattleTypeTAG.Appoint;
        GameManager.Instance.MainUI.StartMatchingUI();

    }
    #endregion AppointBattleMethod
    #region SetUserInfoDisplay
    /// <summary>
    /// The label is the level title, a line break and the nickname. A turret index not in
    /// m_mapTurretData keeps the fallback sprite and the placeholder name, and a null texture uses
    /// the default portrait. For the local player the VS button is hidden and the shared target is
    /// cleared. For anyone else the target is published and a lookup starts with
    /// RankingUIAppointBattleState false, so only the button is refreshed.
    /// </summary>
    public void SetUserInfoDisplay(string userId ,string userfacebookId,int Level, string Nick,int FighterIndex,int Skinindex, int TurretIndex,   Texture UserProfileImg,int nCVC=0)
    {
        displayLevel = Level;
        displayUserNick = Nick;
        // Reset before the lookup so a missing turret does not keep the previous card's name in
        // the tooltip.
        displayTurretName = "turret name";
        displayCVC = nCVC;
        LogManager.ShowLogWarning("SetUserInfoDisplay......."+Nick);
            UserUniqueID = userId;
            UserFaceBookID = userfacebookId;
            UserNickname = Nick;
            LogManager.ShowLogWarning(GameManager.Instance.GetDenominationString(Level) + Nick);
            UserNameLabel.text = GameManager.Instance.GetDenominationString(Level) + "\n" + Nick;
        LogManager.ShowLogWarning("UserNameLabel.text ="+UserNameLabel.text);
            GameManager.Instance.SetLevelMarkSprite(LevelSprite,Level);
        GameManager.Instance.MainUI.Main3DUI.ActiveManualFightRotation();
        


        if (GameManager.Instance.MainUI.Main3DUI.AircraftDisplayStage)
        {
            GameManager.Instance.MainUI.Main3DUI.AircraftDisplayStage.ChangeAircraft(FighterIndex, Skinindex);
        }

        string imageName = "common_slot_turret_class1";

        if (DataTable.Instance.m_mapTurretData.ContainsKey(TurretIndex))
        {
            imageName = DataTable.Instance.m_mapTurretData[TurretIndex].Sresource;
            TurretImage.spriteName = imageName;
            displayTurretName = StringDictionary.GetString(DataTable.Instance.m_mapTurretData[TurretIndex].NameID);
       
        }
        else
        {
            GameManager.Instance.DisplayLog("RankingUI::ResetUI() - Not Found Turret Sprite( Turret Index: " + TurretIndex + " )");
            TurretImage.spriteName = imageName;
        }

        if (UserProfileImg != null)
        {
            UserProfileImage.mainTexture = UserProfileImg;
        }
        else
        {
            UserProfileImage.mainTexture = DefaultProfileImage;
        }

        ContinueWin.text = nCVC.ToString();

        if (UserUniqueID == PlayerInfomation.Instance.UserId)
        {

            VSButton.gameObject.SetActive(false);
            NetworkManager.Instance.AppointBattleMachingPlayerId = string.Empty;
            NetworkManager.Instance.AppointBattleMachingPlayerNick = string.Empty;  
        }
        else
        {
            NetworkManager.Instance.AppointBattleMachingPlayerId = UserUniqueID;
            NetworkManager.Instance.AppointBattleMachingPlayerNick = Nick;
            VSButtonRefreshTry();

        }
    }
    #endregion
    /// <summary>
    /// Each tooltip shows a localized caption, a localized separator and the value cached by
    /// SetUserInfoDisplay.
    /// </summary>
    public void PushUserInfo_Level()
    {
        if(UserInfoTooltip)
        {
            UserInfoTooltip.Show(StringDictionary.GetString("툴팁유저레벨") + StringDictionary.GetString(":") + displayLevel.ToString());
        }
    }
    
    public void PushUserInfo_Profile()
    {
        if(UserInfoTooltip)
        {
            UserInfoTooltip.Show(StringDictionary.GetString("툴팁유저이름") + StringDictionary.GetString(":") + displayUserNick);
        }
    }

    public void PushUserInfo_Turret()
    {
        if(UserInfoTooltip)
        {
            UserInfoTooltip.Show(StringDictionary.GetString("툴팁장착무기") + StringDictionary.GetString(":") + displayTurretName);
        }
    }

    public void PushUserInfo_Win()
    {
        if(UserInfoTooltip)
        {
            UserInfoTooltip.Show(StringDictionary.GetString("툴팁연승횟수") + StringDictionary.GetString(":") + displayCVC.ToString());
        }
    }

    IEnumerator PlayerFindeProcessingTime()
    {
        IsplayerFind = false;
        while (Timeprocess < 1.0f && gameObject.activeInHierarchy == true)
        {
            Timeprocess += Time.deltaTime;
            yield return null;
        }
        Timeprocess = 0;
        IsplayerFind = true;
    }
}
