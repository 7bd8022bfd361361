/*
 * Connects the game to a native Android plugin object and Unity's Social API for social login,
 * friend lists, invites and messages, achievements, leaderboards, gifts and local notifications.
 * Outgoing requests go through _plugins.Call with a method name, and results come back through
 * public handlers that each take one string. The Facebook path runs FaceBooksessionCheck, then
 * fbSessionCheckResult, then FaceBookOpenSession, then fbOpenSessionResult, which asks for the
 * user's own profile (handled by ResultMe) and the friend list (handled by ResultFriendsInfo).
 * When no session opens, it falls back to GameManager's guest login. The guest path runs
 * GuestLogin, then SetDeviceUniqueId, then ConnetServer. All of these share LocalUserInfo, the two
 * friend dictionaries, the FacebookLogin flag and the SocialMessage debug text.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using System;
using UnityEngine.SocialPlatforms;

using EvriZa;

public class SocialManager : MonoBehaviour
{
    /// <summary>
    /// Result codes exposed read-only through ePackNameResult. The values are explicit, so
    /// PR_NOTEXIST sits below PR_NONE at -1.
    /// </summary>
    public enum PACKNAME_RESULT
    {
        PR_NOTEXIST = -1,
        PR_NONE = 0, 
        PR_SUCCESS = 1,
        PR_CHECK = 2
    };

    /// <summary>
    /// Reference assigned in the Inspector, which SetupLocalNotification writes through. The field
    /// shares its type's name, so under C#'s same-name rule GameManager.Instance elsewhere in this
    /// class still resolves to the type's static member.
    /// </summary>
    public GameManager  GameManager;

	//=================================================
	// Login
	//=================================================
    public bool         FacebookLogin = false;
    private bool        IsLoginState_ = false;
    /// <summary>
    /// Logout and Unregister clear this flag. Nothing in this class sets it to true.
    /// </summary>
    public bool IsLoginState
    {
        get
        {
            return IsLoginState_;
        }
        set
        {
            IsLoginState_ = value;
        }
    }

    private bool        HasLoginProcessStarted_ = false;
    /// <summary>
    /// While this is false, Login() empties both friend collections. Unregister sets it back to
    /// false. Login itself does not set it.
    /// </summary>
    public bool HasLoginProcessStarted
    {
        get
        {
            return HasLoginProcessStarted_;
        }
        set
        {
            HasLoginProcessStarted_ = value;
        }
    }

    //=================================================
    // Get Friend Infomation
    //=================================================
    private bool        IsLoggingAppFriendDetailInfo_ = false;
    public bool IsLoggingAppFriendDetailInfo
    {
        get
        {
            return IsLoggingAppFriendDetailInfo_;
        }
        set
        {
            IsLoggingAppFriendDetailInfo_ = value;
        }
    }
    
    private bool        IsLoggingFriendDetailInfo_ = false;
    public bool IsLoggingFriendDetailInfo
    {
        get
        {
            return IsLoggingFriendDetailInfo_;
        }
        set
        {
            IsLoggingFriendDetailInfo_ = value;
        }
    }

    //=================================================
    private bool GetLoginInfo_ = false;
    /// <summary>
    /// Guards ConnetServer so that ServerManager.GetPlayerInfo runs only once per login. Logout and
    /// Unregister reset it, so the next ConnetServer fetches player info again.
    /// </summary>
    public bool GetLoginInfo
    {
        get
        {
            return GetLoginInfo_;
        }
        set
        {
            GetLoginInfo_ = value;
        }
    }


    public GUIStyle TextStyle;
    public GUIStyle ShadowTextStyle;

    /// <summary>
    /// Starts true and is set to false by ConnetServer.
    /// </summary>
    public bool isKaKaoLogin = true;

    //=================================================
    // Define
    //=================================================
    
	private string Facebook_AppId = "YOUR_FACEBOOK_APP_ID";
    private string callbackObjectName = "KakaoManager";
    
    /// <summary>
    /// Gates most appends to SocialMessage. Start turns it off when AssetBundleManager hides the
    /// debug log menu. SetMacAddress and SetDeviceUniqueId append without checking it.
    /// </summary>
    public bool         EnableKakaoMessage = true;
    private bool        DisplayKakaoMessage = false;
    /// <summary>
    /// Debug text that this class only ever appends to, starting from this header.
    /// </summary>
    public string       SocialMessage = "\n[Kakao Message]\n";

    /// <summary>
    /// Exposed read-only and starts with the NO_TOKEN marker text. The refresh token below follows
    /// the same pattern.
    /// </summary>
    private string      AccessToken_  = "NO_TOKEN";
    public string AccessToken
    {
        get
        {
            return AccessToken_;
        }
    }

    private string      RefreshToken_ = "NO_TOKEN";
    public string RefreshToken
    {
        get
        {
            return RefreshToken_;
        }
    }


    /// <summary>
    /// The local player's profile. ResultMe also inserts this same object into
    /// AppFriendInfoDictionary, so the local player can be looked up by Facebook ID like any
    /// friend.
    /// </summary>
    public SocialUserInfo LocalUserInfo = new SocialUserInfo();

    /// <summary>
    /// AppFriendInfoDictionary is keyed by the raw Facebook ID without the FB_ prefix.
    /// FriendInfoList is keyed by NickName, so of two friends with the same name only the first one
    /// added is kept.
    /// </summary>
    public Dictionary<string, SocialUserInfo> AppFriendInfoDictionary = new Dictionary<string, SocialUserInfo>();
    public Dictionary<string, SocialUserInfo> FriendInfoList = new Dictionary<string, SocialUserInfo>();

    /// <summary>
    /// Profile record shared by the local user and friends. UserUniqueID is "FB_" plus the Facebook
    /// ID or "A_" plus the device ID for the local user, and the raw ID for taggable friends.
    /// Friends parsed by OnResultFriendsInfo keep string.Empty here.
    /// </summary>
    public class SocialUserInfo
    {
        public string UserUniqueID = string.Empty;
        public string UserFacebookID = string.Empty;
        public string NickName;
        public string ProfileImageURL;
        public bool MessageBlocked;
		public string Hashed_talk_user_id;
        public Texture UserProfileImage;
        public bool Taggablefriend;
    };
    
    //=================================================
    // Message
    //=================================================
    private string strTargetID = string.Empty;
    public string TargetID
    {
        get
        {
            return strTargetID;
        }
    }
    private string strSendMessageType_ = string.Empty;
    public string SendMessageType
    {
        get
        {
            return strSendMessageType_;
        }
    }
    private int nReturnCode = 0;
    public int ReturnCode
    {
        get
        {
            return nReturnCode;
        }
    }
    private bool IsGiftSendMessage_ = false;
    /// <summary>
    /// Besides storing the flag, the setter appends its new value to SocialMessage when logging is
    /// enabled.
    /// </summary>
    public bool IsGiftSendMessage
    {
        get
        {
            return IsGiftSendMessage_;
        }
        set
        {
            IsGiftSendMessage_ = value;
            if (EnableKakaoMessage)
            {
                SocialMessage += "GiftSendMessage Flag : " + IsGiftSendMessage.ToString() + "\n";
            }
        }
    }

    //=================================================
    // Error
    //=================================================
    private string strErrorMessage_ = string.Empty;
    public string strErrorMessage
    {
        get
        {
            return strErrorMessage_;
        }
    }

    //=================================================
    // Pack

    private AndroidJavaClass mAnroidJavaClass = null;
    private PACKNAME_RESULT ePackNameResult_ = PACKNAME_RESULT.PR_NONE;
    public PACKNAME_RESULT ePackNameResult
    {
        get
        {
            return ePackNameResult_;
        }
    }
    /// <summary>
    /// Static handle to the plugin's "mainActivity" object, filled in Start. Every plugin call
    /// checks it for null, so until Start has run those calls do nothing.
    /// </summary>
    static AndroidJavaObject _plugins = null;
    public bool regfriendinfo = false;

    //=================================================
    private static SocialManager StaticInstance = null;
    /// <summary>
    /// Singleton access. Awake assigns it, so the instance that woke last wins.
    /// </summary>
    public static SocialManager Instance
    {
        get
        {
            return StaticInstance;
        }
    }
    /// <summary>
    /// Registers the singleton and keeps this object alive across scene loads, so the static handle
    /// and the friend data persist.
    /// </summary>
    void Awake()
    {
        StaticInstance = this;
		DontDestroyOnLoad(gameObject);
        LogManager.ShowLog("~~~~~~~~~~~~~~~~   SocialManager Awake()  !!!");
    }
    
    void Update()
    {
    }

    /// <summary>
    /// The order matters here. It first acquires the plugin object, then copies debug and
    /// encryption settings from AssetBundleManager, checks service flags, and registers with
    /// GameManager. Only then does it start the Facebook session check, so that its callbacks find
    /// this manager already registered.
    /// </summary>
    void Start()
    {
        // Caches the Java class so a later call does not fetch it again.
        if (mAnroidJavaClass == null)
            mAnroidJavaClass = AssetBundleManager.Instance.GetAndroidJavaClass();
        _plugins = mAnroidJavaClass.GetStatic<AndroidJavaObject>("mainActivity");

        if (AssetBundleManager.Instance != null)
        {
            // When the debug log menu is hidden, both the SocialMessage logging and its display
            // are turned off.
            if (AssetBundleManager.Instance.HideLogMenuForDebug)
            {
                EnableKakaoMessage = false;
                DisplayKakaoMessage = false;
            }
            // The server layer takes its encryption setting from AssetBundleManager.
            ServerManager.Instance.IsUsingEncrypt = AssetBundleManager.Instance.IsUsingEncrypt;
        }

        if (EnableKakaoMessage)
            SocialMessage += "Social Manager Start!\n";

        ServerManager.Instance.CheckServiceFlag();
        GameManager.Instance.SocialManager = this;
        FaceBooksessionCheck();
        GameManager.Instance.SocialManager = this;
    }

    public void PlatformLog(string log)
    {
        if (_plugins != null)
        {
            _plugins.Call("PlatformLog", new object[] { log });
        }
    }

    /// <summary>
    /// Asks the plugin to start its googleplaylogin flow. No result handler for it appears in this
    /// class.
    /// </summary>
    public void PlaformLogin()
    {
        if (_plugins != null)
        {
            _plugins.Call("googleplaylogin", new object[] { });
        }
    }
    public void GamecenterLogin()
    {
        LogManager.ShowLog("GamecenterLogin()");

         // Of the two HandleAuthenticated overloads, only the bool one fits the Action<bool>
         // callback that Authenticate takes.
         Social.localUser.Authenticate (HandleAuthenticated);
    }

    public void HandleAuthenticated(string sResult)
    {
        LogManager.ShowLog(" HandleAuthenticated : " + sResult);
    }

    void HandleAuthenticated(bool success)
    {
        LogManager.ShowLog("*** HandleAuthenticated: success = " + success);
    }

    /// <summary>
    /// Reports AssetBundleManager's sign-in state directly. It does not start a sign-in.
    /// </summary>
    public bool SocialLogin()
    {
        if (AssetBundleManager.Instance.GetGooglePlaySignIn())
        {
            return true;
        }
        return false;
    }

    public void SetGCScore(int _WinningStreakinLegionMatch,
    int _WinningStreakinLeagueMatch,
    int _WinningStreakinTopgunLeagueMatch,
    int _TheWarContributionLevel,
    int _NumberofEnemyPlanesDestroyed,
    int _NumberofMissileLandedSuccessfully,
    int _TotalDamageDealt,
    int _TotalBulletLanded,
    int _NumberofSuccessfulEvasions,
    int _NumberofFriends)
    {
        // Packs the ten stats into one JSON object under fixed key names and sends it as a single
        // string. The native side reads the stats by these key names, so renaming a key changes
        // what it receives.
        EvriZa.JSON.JSONObject JO = new EvriZa.JSON.JSONObject();
        JO.Add("WinningStreakinLegionMatch", _WinningStreakinLegionMatch);
        JO.Add("WinningStreakinLeagueMatch", _WinningStreakinLeagueMatch);
        JO.Add("WinningStreakinTopgunLeagueMatch", _WinningStreakinTopgunLeagueMatch);
        JO.Add("TheWarContributionLevel", _TheWarContributionLevel);
        JO.Add("NumberofEnemyPlanesDestroyed", _NumberofEnemyPlanesDestroyed);
        JO.Add("NumberofMissileLandedSuccessfully", _NumberofMissileLandedSuccessfully);
        JO.Add("TotalDamageDealt", _TotalDamageDealt);
        JO.Add("TotalBulletLanded", _TotalBulletLanded); 
        JO.Add("NumberofSuccessfulEvasions", _NumberofSuccessfulEvasions);
        JO.Add("NumberofFriends", _NumberofFriends);

        if (_plugins != null)
        {
            _plugins.Call("SetGCScore", new object[] { JO.ToString() });
        }
    }

    void HandleFriendsLoaded(bool success)
    {
        LogManager.ShowLog("*** HandleFriendsLoaded: success = " + success);
        foreach (IUserProfile friend in Social.localUser.friends)
        {
            LogManager.ShowLog("*   friend = " + friend);
        }
    }
    void HandleAchievementsLoaded(IAchievement[] achievements)
    {
        LogManager.ShowLog("*** HandleAchievementsLoaded");
        foreach (IAchievement achievement in achievements)
        {
            LogManager.ShowLog("*   achievement = " + achievement);
        }
    }
    void HandleAchievementDescriptionsLoaded(IAchievementDescription[] achievementDescriptions)
    {
        LogManager.ShowLog("*** HandleAchievementDescriptionsLoaded");
        foreach (IAchievementDescription achievementDescription in achievementDescriptions)
        {
            LogManager.ShowLog("*   achievementDescription = " + achievementDescription);
        }
    }

    /// <summary>
    /// With an empty cmd, only the ID goes to SetAchievements. Otherwise one comma-joined string
    /// goes to GooglePlayAchievement. For example, ("A","B",3) sends "A,B,3", so neither
    /// archivementID nor cmd may contain a comma.
    /// </summary>
    public void SetAchievements(string archivementID,string cmd = "",int param = 0)
    {
        LogManager.ShowLog("SocialManager::SetAchievements(" + archivementID + ")" +
                           "   cmd:" + cmd + " param:" + param);
        if (_plugins != null)
        {
            if(string.IsNullOrEmpty(cmd))
                _plugins.Call("SetAchievements", new object[] { archivementID }); 
            else
            {
                string achivement_data = archivementID;
                achivement_data += ",";
                achivement_data += cmd;
                achivement_data += ",";
                achivement_data += param.ToString();
                _plugins.Call("GooglePlayAchievement", new object[] { achivement_data });
            }
        }
    }


    void HandleProgressReported(bool success)
    {
        LogManager.ShowLog("*** HandleProgressReported: success = " + success);
    }

    public void ShowAchievements()
    {
        if (_plugins != null)
        {
            _plugins.Call("Showachievements", new object[] { });
        }
    }

    public void ShowLeaderboard()
    {
        if (_plugins != null)
        {
            _plugins.Call("Showleaderboard", new object[] { });
        }
    }

    /// <summary>
    /// CheckGiftingTime returns the seconds left before another gift is allowed. When positive, a
    /// popup shows the time it becomes allowed, and the gift is not sent.
    /// </summary>
    public void SendGift(string strtype)
    {
        var remaintime = ServerManager.Instance.CheckGiftingTime();
        if (remaintime > 0)
        {
            string remainString = StringDictionary.GetString("gpgremaintime");
            // The localized text either takes that time at its {0} placeholder or gets it appended
            // after a space. For example, remaintime 90 shows the current time plus 90 seconds.
            if (remainString.Contains("{0}"))
                remainString = string.Format(remainString, DateTime.Now.AddSeconds(remaintime).ToLocalTime());
            else
                remainString = remainString + " " + DateTime.Now.AddSeconds(remaintime).ToLocalTime();
            GameManager.Instance.MainUI.StartSmallopupUI(string.Empty,
                remainString, false);
            return;
        }
        
        if (_plugins != null)
        {
            // Sends the gift type together with the sender's own unique ID.
            _plugins.Call("SendGift", new object[] { strtype,LocalUserInfo.UserUniqueID });
        }
    }

    public void OnReceiveGift(string SenderID)
    {
        LogManager.ShowLog("OnReceiveGift   " + SenderID);
        // Drops gifts whose sender ID equals the local user's own ID. Every other gift is passed
        // on to the server.
        if (SenderID != LocalUserInfo.UserUniqueID)
            ServerManager.Instance.ReceiveGift(SenderID);
    }

    public void OnSetgiftingTime(string Id)
    {
        LogManager.ShowLog("OnSetgiftingTime   __" + Id);

        ServerManager.Instance.SetgiftingTime(Id);
    }

    #region FaceBooksession
    /// <summary>
    /// First step of the Facebook login chain. The plugin's answer arrives in fbSessionCheckResult.
    /// </summary>
    public void FaceBooksessionCheck()
	{
		LogManager.ShowLog( "FaceBooksessionCheck()" );
        if (_plugins != null)
        {
            _plugins.Call("fbInit", new object[] { });
        }
    }
	
	public void  fbSessionCheckResult( string srtResult )
	{
		LogManager.ShowLog( "fbSessionCheckResult(" + srtResult + ")" );
		// Only the exact text "open" continues to fbLogin. Any other result clears FacebookLogin
		// and falls back to the guest account.
		if( srtResult == "open" )
		{
			FaceBookOpenSession();
		}
		else
		{
			FacebookLogin = false;
            GameManager.Instance.LoginAsKakaoGuestAccount();
		}
	}
	
	/// <summary>
	/// Asks the plugin to log in. The outcome arrives in fbOpenSessionResult.
	/// </summary>
	public void  FaceBookOpenSession()
	{
		LogManager.ShowLog( this.gameObject.name + " :: FaceBookOpenSession" );
        if (_plugins != null)
        {
            _plugins.Call("fbLogin", new object[] { });
        }
    }
	
	public void  fbOpenSessionResult( string strResult )
	{
		LogManager.ShowLog( "SocialManager ::  fbOpenSessionResult " + strResult );
		if( strResult == "open" )
		{
            // When a Facebook login is already active, this returns early, so a repeated "open"
            // neither wipes the loaded data nor requests it again.
            if (FacebookLogin == true)
                return;

            // Logout runs before the flag is set, so old friends and profile data are cleared
            // first. The requests below then refill them through ResultMe and ResultFriendsInfo.
            Logout();
			FacebookLogin = true;
            
            if (_plugins != null)
            {
                _plugins.Call("requestMe_U", new object[] { });
                _plugins.Call("requestFriends_U", new object[] { });
            }

        }
        else
        {
            FacebookLogin = false;
        }
    }
	
	/// <summary>
	/// Clears the flag before Logout and the guest login. As a result, SetDeviceUniqueId then
	/// builds an "A_" device ID instead of keeping the FB_ ID.
	/// </summary>
	public void CloseSession()
	{
		LogManager.ShowLog( "SocialManager :: CloseSession()" );
		FacebookLogin = false;
        Logout();
        if (_plugins != null)
        {
            _plugins.Call("fbLogout", new object[] { });
        }
        GameManager.Instance.LoginAsKakaoGuestAccount();
    }
	
	/// <summary>
	/// Only logs the message. Nothing is posted.
	/// </summary>
	public void  PostToMeWall( string strMsg )
	{
		LogManager.ShowLog( "SocialManager :: PostToMeWall(" + strMsg + ")" );
	}
	
	/*MeLoginInfo*/
	public void ResultMe( string strResult )
	{
        // Expects a JSON object with FacebookId, Name and PictureUrl. For FacebookId "123",
        // UserUniqueID becomes "FB_123" while the dictionary key and UserFacebookID stay "123".
        LogManager.ShowLog( "SocialManager :: ResultMe(" + strResult + ")" );
        if (strResult == null)
            return;

        var jsonData = JsonMapper.ToObject(strResult);
        string strFacebookId = jsonData["FacebookId"].ToString();
        string strFacebookName = jsonData["Name"].ToString();
        string strFacebookPicture = jsonData["PictureUrl"].ToString();

		LocalUserInfo.UserUniqueID = "FB_" + strFacebookId;
        LocalUserInfo.UserFacebookID = strFacebookId;
        LocalUserInfo.NickName = strFacebookName;
        LocalUserInfo.ProfileImageURL = strFacebookPicture;

        // Starts the profile image load for the local user. Its target is the LocalUserInfo object
        // itself.
        GameManager.Instance.LoadKaKaoUITextureFromURL(LocalUserInfo.ProfileImageURL, LocalUserInfo);

        // Adds the local user only when the ID is missing, so a repeated ResultMe keeps the first
        // entry.
        if (AppFriendInfoDictionary.ContainsKey(LocalUserInfo.UserFacebookID) == false)
        {
            LogManager.ShowLog("LocalUserInfo.UserFacebookID = " + LocalUserInfo.UserFacebookID);
            AppFriendInfoDictionary.Add(LocalUserInfo.UserFacebookID, LocalUserInfo);
        }
        ServerManager.Instance.SetFaceBookID();
        LogManager.ShowLog("Me id " + strFacebookId + " Name " + strFacebookName);
    }
	
	/*FriendsInfo*/
	public void ResultFriendsInfo( string jsonFriends )
	{
		LogManager.ShowLog( "SocialManager :: ResultFriendsInfo(" + jsonFriends + ")" );
		// Parses the friend list in a coroutine, so a large list is spread over frames.
		StartCoroutine( OnResultFriendsInfo( jsonFriends ) );
    }
	
	/// <summary>
	/// Reads LitJson tokens one at a time and yields after each one, so it handles one token per
	/// frame. Each matched property name makes it read the next token as that property's value. A
	/// friend is created as soon as both ID and name are set. So PictureUrl is only attached to a
	/// friend if it appears before the second of those two in that object.
	/// </summary>
	IEnumerator OnResultFriendsInfo( string jsonFriends )
	{
		LogManager.ShowLog( "SocialManager :: OnResultFriendsInfo(" + jsonFriends + ")" );
		JsonReader reader = new JsonReader( jsonFriends );

		string strFacebookId = string.Empty;
		string strFacebookName = string.Empty;
		string strFacebookPicture = string.Empty;
		while ( reader.Read() )
		{
			if ( reader.Token.ToString() == "PropertyName" && reader.Value.ToString() == "FacebookId" )
			{
				reader.Read();
				strFacebookId = reader.Value.ToString();
			}
			
			if ( reader.Token.ToString() == "PropertyName" && reader.Value.ToString() == "Name" )
			{
				reader.Read();
				strFacebookName = reader.Value.ToString();
			}
			
			if ( reader.Token.ToString() == "PropertyName" && reader.Value.ToString() == "PictureUrl" )
			{
				reader.Read();
				strFacebookPicture = reader.Value.ToString();
			}

			// After a friend is built, the three fields are reset, so the next object's values
			// start empty. In both dictionaries the first entry for a key wins.
			if( strFacebookId != string.Empty && strFacebookName != string.Empty )
			{
				SocialUserInfo frienduserinfo = new SocialUserInfo();
				frienduserinfo.UserFacebookID   = strFacebookId;
				frienduserinfo.NickName         = strFacebookName;
				frienduserinfo.ProfileImageURL  = strFacebookPicture;
				frienduserinfo.Taggablefriend   = false;

                GameManager.Instance.LoadKaKaoUITextureFromURL(frienduserinfo.ProfileImageURL, frienduserinfo);

                if (AppFriendInfoDictionary.ContainsKey(frienduserinfo.UserFacebookID) == false)
				{
					LogManager.ShowLog("frienduserinfo.UserFacebookID = " + frienduserinfo.UserFacebookID);
					AppFriendInfoDictionary.Add( frienduserinfo.UserFacebookID, frienduserinfo );
				}
				
				if( FriendInfoList.ContainsKey( frienduserinfo.NickName ) == false )
				{
					FriendInfoList.Add( frienduserinfo.NickName, frienduserinfo );
				}

				strFacebookId = string.Empty;
				strFacebookName = string.Empty;
				strFacebookPicture = string.Empty;
			}
			
			yield return null;
		}
		LogManager.ShowLog( "App Friend Count = " + AppFriendInfoDictionary.Count );
	}
	
	public void RequestTaggableFriendsInfo()
	{
		LogManager.ShowLog( "SocialManager :: RequestFriendsInfo()" );
	}

	public void ResultTaggableFriendsInfo( string jsonFriends )
	{
		LogManager.ShowLog( "SocialManager :: ResultTaggableFriendsInfo(" + jsonFriends + ")" );
		StartCoroutine( OnResultTaggableFriendsInfo( jsonFriends ) );
	}
	
	/// <summary>
	/// Same token parsing as OnResultFriendsInfo. Taggable friends carry their raw ID as
	/// UserUniqueID, are marked Taggablefriend and go only into FriendInfoList, with no image load.
	/// Because FriendInfoList is keyed by name, a taggable friend whose name matches an app friend
	/// is skipped.
	/// </summary>
	IEnumerator OnResultTaggableFriendsInfo( string jsonFriends )
	{
		LogManager.ShowLog( "SocialManager :: OnResultTaggableFriendsInfo(" + jsonFriends + ")" );
		JsonReader reader = new JsonReader( jsonFriends );
		
		string strFacebookId = string.Empty;
		string strFacebookName = string.Empty;
		string strFacebookPicture = string.Empty;
		
		while ( reader.Read() )
		{
			if ( reader.Token.ToString() == "PropertyName" && reader.Value.ToString() == "FacebookId" )
			{
				reader.Read();
				strFacebookId = reader.Value.ToString();
			}
			
			if ( reader.Token.ToString() == "PropertyName" && reader.Value.ToString() == "Name" )
			{
				reader.Read();
				strFacebookName = reader.Value.ToString();
			}
			
			if ( reader.Token.ToString() == "PropertyName" && reader.Value.ToString() == "PictureUrl" )
			{
				reader.Read();
				strFacebookPicture = reader.Value.ToString();
			}

			if( strFacebookId != string.Empty && strFacebookName != string.Empty )
			{
				SocialUserInfo frienduserinfo = new SocialUserInfo();
				frienduserinfo.UserUniqueID     = strFacebookId;
				frienduserinfo.UserFacebookID   = strFacebookId;
				frienduserinfo.NickName         = strFacebookName;
				frienduserinfo.ProfileImageURL  = strFacebookPicture;
				frienduserinfo.Taggablefriend   = true;

				if( FriendInfoList.ContainsKey( frienduserinfo.NickName ) == false )
				{
					LogManager.ShowLog("FriendInfoList.Add __ FriendInfoList.NickName = " + frienduserinfo.NickName);
					FriendInfoList.Add( frienduserinfo.NickName, frienduserinfo );
				}

				strFacebookId = string.Empty;
				strFacebookName = string.Empty;
				strFacebookPicture = string.Empty;
			}
			
			yield return null;
		}
		LogManager.ShowLog( "Taggable Friend Count = " + FriendInfoList.Count );
	}
	
    /// <summary>
    /// Needs an active Facebook login and a non-empty token. Otherwise it returns silently with no
    /// callback. The result arrives in ResultInviteFriends.
    /// </summary>
    public void RequestInviteFriend(string strMsg, string UserTokken)
    {
        if (FacebookLogin == false)
            return;
        if (string.IsNullOrEmpty(UserTokken))
            return;
        CrittercismInit.SetLeaveBreadcrumb("RequestInviteFriend");
        if (_plugins != null)
        {
            _plugins.Call("requestInviteFriends", new object[] { strMsg, UserTokken });
        }
    }

    public void ResultInviteFriends(string result)
    {
        LogManager.ShowLog("ResultInviteFriends(" + result + ")");

        // Closes the invitation screen if it exists before showing the result popup.
        if (GameManager.Instance.MainUI && GameManager.Instance.MainUI.InvitationUI)
        {
            GameManager.Instance.MainUI.InvitationUI.Hide();
        }

        // Only the exact text "success" shows the success text. Any other result shows the failure
        // text.
        if (result == "success")
        {
            GameManager.Instance.MainUI.StartSmallopupUI(string.Empty,
                StringDictionary.GetString("초대메세지전송성공"), false);
        }
        else
        {
            GameManager.Instance.MainUI.StartSmallopupUI(string.Empty,
                StringDictionary.GetString("초대메세지전송실패"), false);
        }
    }

    /// <summary>
    /// Needs an active Facebook login and a friend ID. The plugin answers through
    /// ResultSendMessage.
    /// </summary>
    public void RequestSendMessage(string strMsg, string FriendID)
    {
        if (FacebookLogin == false)
            return;
        if (string.IsNullOrEmpty(FriendID))
            return;

        var strGetplayStoreUrl = AssetBundleManager.Instance.GetUpdateLinkURL;
        
        CrittercismInit.SetLeaveBreadcrumb("RequestSendMessage");
        if (_plugins != null)
        {
            _plugins.Call("RequestSendMessage", new object[] { strMsg, FriendID });
        }
    }
	
	public void  ResultSendMessage( string FriendID )
    {
        LogManager.ShowLog("ResultSendMessage(" + FriendID + ")");

        // The plugin returns "Fail", "Cancel", or the friend's Facebook ID. "Cancel" and unknown
        // IDs do nothing.
        if (FriendID == "Fail")
        {
            GameManager.Instance.MainUI.StartSmallopupUI(string.Empty,
                StringDictionary.GetString("메세지전송실패"), false);
        }
        else if (FriendID == "Cancel")
        {

        }
        else if (AppFriendInfoDictionary.ContainsKey(FriendID) == true)
        {
            GameManager.Instance.MainUI.StartSmallopupUI(string.Empty,
                StringDictionary.GetString("메세지전송성공"), false);

            // Asks the server to gift fuel to the friend's UserUniqueID as stored in
            // AppFriendInfoDictionary.
            ServerManager.Instance.GiftsFuel(AppFriendInfoDictionary[FriendID].UserUniqueID);
        }
    }
	
	/// <summary>
	/// Needs only an active Facebook login, since bragging has no target friend. The result arrives
	/// in ResultBragMessage.
	/// </summary>
	public void  RequestBragMessage( string strMsg )
	{
		if( FacebookLogin == false )
			return;
		
		string strGetplayStoreUrl = AssetBundleManager.Instance.GetUpdateLinkURL;
		CrittercismInit.SetLeaveBreadcrumb("RequestBragMessage");
        if (_plugins != null)
        {
		    _plugins.Call("RequestBragMessage", new object[] { strMsg });
        }
    }
	
	public void  ResultBragMessage( string result )
	{
		LogManager.ShowLog( "ResultBragMessage(" + result + ")" );
		// Any result other than "Fail" or "Cancel" counts as success. In that case the brag point
		// is added even when no BattleUI exists. Both outcomes that show a popup also hide both
		// brag buttons.
		if( result == "Fail" )
		{
			if( GameManager.Instance.BattleUI )
			{
				GameManager.Instance.BattleUI.BattlePopupUI.gameObject.SetActive( true );
				GameManager.Instance.BattleUI.BattlePopupUI.SetSmallSizePopup( string.Empty,
                      StringDictionary.GetString("자랑하기실패"), false );
                GameManager.Instance.BattleUI.BragButton.gameObject.SetActive(false);
                GameManager.Instance.BattleUI.LevelUpPopupUI.BragButton.gameObject.SetActive(false);
            }
        }
		else if( result == "Cancel" )
		{
			
		}
		else
		{
			ServerManager.Instance.AddBragPoint();
			if( GameManager.Instance.BattleUI )
			{
				GameManager.Instance.BattleUI.BattlePopupUI.gameObject.SetActive( true );
				GameManager.Instance.BattleUI.BattlePopupUI.SetSmallSizePopup( string.Empty,
                      StringDictionary.GetString("자랑하기성공"), false );
                GameManager.Instance.BattleUI.BragButton.gameObject.SetActive( false );
                GameManager.Instance.BattleUI.LevelUpPopupUI.BragButton.gameObject.SetActive(false);
			}
		}
	}

    /// <summary>
    /// Needs an active Facebook login and a friend ID. The result arrives in
    /// ResultChallengeMessage.
    /// </summary>
    public void RequestChallengeMessage(string strMsg, string FriendID)
    {
		if( FacebookLogin == false )
			return;
		if( string.IsNullOrEmpty(FriendID) == true )
			return;

        
        string strGetplayStoreUrl = AssetBundleManager.Instance.GetUpdateLinkURL;

		CrittercismInit.SetLeaveBreadcrumb("RequestChallengeMessage");
        if ( _plugins != null)
        {
            _plugins.Call("RequestChallengeMessage", new object[] { strMsg, FriendID });
        }
    }
	
	public void ResultChallengeMessage( string FriendID )
	{
		LogManager.ShowLog( "ResultChallengeMessage(" + FriendID + ")" );
		
		// "Fail" and "Cancel" do nothing here. A known friend ID records the current server time
		// for that friend's UserUniqueID in m_SendVsMsgTime, replacing any earlier time.
		if( FriendID == "Fail" )
		{
			
		}
		else if( FriendID == "Cancel" )
		{
			
		}
		else if( Instance.AppFriendInfoDictionary.ContainsKey( FriendID ) == true )
		{
			SocialUserInfo info = new SocialUserInfo();
			info = Instance.AppFriendInfoDictionary[FriendID];
            GameManager.Instance.MainUI.StartSmallopupUI(string.Empty,
                StringDictionary.GetString("도전메세지전송성공"), false);
            if (DataTable.Instance.m_SendVsMsgTime.ContainsKey(info.UserUniqueID))
                DataTable.Instance.m_SendVsMsgTime[info.UserUniqueID] = ServerManager.Instance.GetServerTime();
            else
                DataTable.Instance.m_SendVsMsgTime.Add(info.UserUniqueID, ServerManager.Instance.GetServerTime());
        }
    }
	
	/// <summary>
	/// Only clears the friend collections, and only before a login process has started. It does not
	/// set HasLoginProcessStarted itself.
	/// </summary>
	public void Login()
	{
		if( HasLoginProcessStarted == false )
		{
			if( EnableKakaoMessage )
            {
                SocialMessage += "Login()\n";
            }

			FriendInfoList.Clear();
			AppFriendInfoDictionary.Clear();
		}
	}

	/// <summary>
	/// Takes the device ID from PrivetorPackageManager and continues through SetDeviceUniqueId,
	/// which ends in ConnetServer.
	/// </summary>
	public void GetLoginID()
	{
        LogManager.ShowLog("SocialManager:: GetLoginID()");

        SetDeviceUniqueId(PrivetorPackageManager.Instance.DeviceID);
    }
	
	/// <summary>
	/// Marks the login as non-Kakao and fetches player info from the server, but only on the first
	/// call since the last Logout or Unregister.
	/// </summary>
	public void ConnetServer()
	{
        LogManager.ShowLog("SocialManager :: ConnetServer()");
        if (GameManager.Instance)
            GameManager.Instance.GameMessage += "ConnetServer()\n";

        if (EnableKakaoMessage)
            SocialMessage += " LocalUserInfo.UserID =" + LocalUserInfo.UserUniqueID + "\n";

        isKaKaoLogin = false;

        if (GetLoginInfo == false)
        {
            ServerManager.Instance.GetPlayerInfo();
            GetLoginInfo = true;
        }
	}

    /// <summary>
    /// Entry point of the guest path. Everything else happens in GetLoginID.
    /// </summary>
    public void GuestLogin()
    {
        LogManager.ShowLog("GuestLogin()");
        if (EnableKakaoMessage) SocialMessage += "GuestLogin()\n";
        
        GetLoginID();
    }
    
    /// <summary>
    /// Resets login state so the next ConnetServer fetches player info again. It then clears both
    /// friend maps and the DataTable friends, blanks the local profile except UserUniqueID, and
    /// rebuilds the main UI. fbOpenSessionResult also calls it, so a fresh Facebook login rebuilds
    /// the UI too.
    /// </summary>
    public void Logout()
    {
        LogManager.ShowLog("Logout()");

        if( EnableKakaoMessage )
		    SocialMessage += "Logout()\n";

        GetLoginInfo = false;

        AppFriendInfoDictionary.Clear();
        DataTable.Instance.m_FriendsData.Clear();
        FriendInfoList.Clear();
        
        
        LocalUserInfo.UserFacebookID = string.Empty;
		LocalUserInfo.NickName = string.Empty;
        // The empty nickname set just before is replaced at once with the player's stored
        // nickname.
        LocalUserInfo.NickName = PlayerInfomation.Instance.Nickname;
        LocalUserInfo.ProfileImageURL = string.Empty;
		LocalUserInfo.UserProfileImage = null;

        DataTable.Instance.DataTableAllClear();

        IsLoginState = false;
        GameManager.Instance.MainUI.InitMainUI();
    }
	
	/// <summary>
	/// Resets the login flags and friend maps. Unlike Logout, it leaves LocalUserInfo, DataTable
	/// and the UI as they are.
	/// </summary>
	public void  Unregister()
	{
		if( EnableKakaoMessage )
		SocialMessage += "Unregister()\n";
	
		GetLoginInfo = false;
		FriendInfoList.Clear();
		AppFriendInfoDictionary.Clear();
		IsLoginState_ = false;
		HasLoginProcessStarted = false;
		IsLoginState_ = false;
	}
	
	/// <summary>
	/// Only records the payment in SocialMessage when logging is on.
	/// </summary>
	public void SendPaymentInfo( string platform, float price, string currency )
	{
		if( EnableKakaoMessage )
		{
			SocialMessage += "SendPaymentInfo( ";
			SocialMessage += platform;
			SocialMessage += ", ";
			SocialMessage += price;
			SocialMessage += ", ";
			SocialMessage += currency;
			SocialMessage += " )\n";
		}
	}

    private void JavaMessage(string msg)
    {
        if (EnableKakaoMessage)
        {
            SocialMessage += "Message from Java : ";
            SocialMessage += msg;
            SocialMessage += "\n";
        }
    }

    /// <summary>
    /// Returns false for every ID.
    /// </summary>
    public bool IsMessageBlocked(string TargetUserId)
    {
        return false;
    }

    public void requestGCMDeviceID()
    {
    }

    public void requestGCMUnregister()
    {
    }

    /// <summary>
    /// Builds "delay/requestCode/notificationID,ticker,title,message" and logs the delay as minutes
    /// and seconds. For example, delayTime 125, request 7, ID 3 with "T","Hi","M" gives
    /// "125/7/3,T,Hi,M" and logs 2M5S. Commas in the texts would shift the fields.
    /// </summary>
    public void SetupLocalNotification(int delayTime, int requestCode, int notificationID, string ticker, string title, string message)
    {
        int min = delayTime / 60;
        int sec = delayTime % 60;
        this.GameManager.GameMessage += "Local Notification Delay = " + min + "M" + sec + "S\n";
        string localNotiMessage = delayTime.ToString();
        localNotiMessage += "/";
        localNotiMessage += requestCode.ToString();
        localNotiMessage += "/";
        localNotiMessage += notificationID.ToString();
        localNotiMessage += ","; // 구분
        localNotiMessage += ticker;
        localNotiMessage += ","; // 구분
        localNotiMessage += title;
        localNotiMessage += ","; // 구분
        localNotiMessage += message;

        if (null != PrivetorPackageManager.Instance)
        {
            PrivetorPackageManager.Instance.Request("Util", "RegistryAlarm", localNotiMessage);
        }
    }

    public void ClearLocalNotification()
    {
        // Sends a fixed request code and notification code, in the same "request/notification"
        // order that SetupLocalNotification puts first.
        string localNotiMessage = "186425599"; // REQUEST_CODE_EXTENDED_STAMPLIMIT_EXTENDED
        localNotiMessage += "/";
        localNotiMessage += "584244582"; // NOTIFICATION_CODE_EXTENDED_STAMPLIMIT_EXTENDED

        if (null != PrivetorPackageManager.Instance)
        {
            PrivetorPackageManager.Instance.Request("Util", "ClearAlarm", localNotiMessage);
        }
    }

    /// <summary>
    /// Stores the push token on ServerManager and marks it as present.
    /// </summary>
    public void SetAndroidRegisterID(string strRegistID)
    {
        GameManager.Instance.DisplayLog("Android DeviceToken = " + strRegistID);
        ServerManager.Instance.DeviceToken = strRegistID;
        ServerManager.Instance.HasDeviceToken = true;
    }
    
    public void SetMacAddress(string strMacAddress)
    {
        // Appends to SocialMessage even when logging is turned off.
        SocialMessage += "SetMacAddress : " + strMacAddress + " \n";
        if(NetworkManager.Instance)
        {
            NetworkManager.Instance.MacAddress = strMacAddress;
        }
    }

    public void SetDeviceUniqueId(string strDeviceUniqueId)
    {
        LogManager.ShowLog("SetDeviceUniqueId(" + strDeviceUniqueId + ")");
        SocialMessage = SocialMessage + "SetDeviceUniqueId : " + strDeviceUniqueId + "\n";
                
        string DeviceID = string.Empty;
        // Guest IDs are "A_" plus the device ID, so device "xyz" becomes "A_xyz".
        DeviceID = "A_" + strDeviceUniqueId;

        // During a Facebook login the existing UserUniqueID is kept. This relies on ResultMe
        // having already set the FB_ ID.
        if(FacebookLogin == true)
        {
            DeviceID = LocalUserInfo.UserUniqueID;
        }
        
        LocalUserInfo.UserUniqueID = DeviceID;
        LocalUserInfo.NickName = PlayerInfomation.Instance.Nickname;
        ServerManager.Instance.DeviceUniqueId = DeviceID;

        if (EnableKakaoMessage)
        {
            SocialMessage += " USER UserUniqueID: ";
            SocialMessage += LocalUserInfo.UserUniqueID;
            SocialMessage += "\n";
        }

        
        // Ends the guest and device-ID path by connecting to the server with the chosen ID.
        ConnetServer();
    }
    #endregion
}
