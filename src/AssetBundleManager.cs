/*
 * Runs the loading scene and keeps the manager alive for the rest of the game. Awake decodes key
 * tokens from a bundled text resource. Start picks the UI language and starts the native bridges.
 * Update then works as a per-frame state machine: it posts a request (encrypted when
 * IsUsingEncrypt is set) for the bundle-info URL, downloads the info text, parses it into
 * AssetBundleInfo records, caches every bundle while driving the progress bar, and finally loads
 * "GameScene". RefreshGateInfo can put maintenance, service-end or update popups in front of this
 * flow. Every popup sets IsLoadingStopped, which freezes the state machine until OnLaterUpdate
 * clears it. After the scene change, other code keeps using the static Instance, the key tokens,
 * LoadResourceOfAssetBundle and the string helpers.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using System;
using System.Text;
using LitJson;

/// <summary>
/// Lives across scene loads through DontDestroyOnLoad. Its flags must flip in this order:
/// HasDownloadedAssetBundleInfoURL, then HasStartedDownloadAssetBundleInfo, then
/// HasDownloadedAssetBundleInfo, then HasCompletedUpdate, then HasLoadedGameScene. Update reads
/// them in that sequence.
/// </summary>
public class AssetBundleManager : MonoBehaviour {

	/// <summary>
	/// Native bridge. SetSDKs creates it, so it is null before that, and every native call here
	/// checks it for null first.
	/// </summary>
	private AndroidJavaClass mAnroidJavaClass;

	/// <summary>
	/// HandleAuthenticated sets this only for the exact strings "SignIn" and "SignOut". Any other
	/// result leaves the value unchanged.
	/// </summary>
	private bool GooglePlaySignIn = false;
	private string strNotificationServices_deviceToken;

	/// <summary>
	/// Used for the login-limit and maintenance popups. Update calls into it without a null check
	/// when a login-limit result arrives, so it must be assigned whenever that result is possible.
	/// </summary>
	public UIFont DynamicFont = null;           //for Lorent Message

	/// <summary>
	/// Selects the server flow. ALPHA_SERVER gets fixed addresses in Awake and skips the gate.
	/// RefreshGateInfo also compares this value by enum order, so targets up to BETA_SERVER produce
	/// verbose gate logs.
	/// </summary>
	public ReleaseTargetServer TargetServer;
	
	/// <summary>
	/// Awake copies this into LogManager.HideLog. When true, Start also switches off the message
	/// log, and OnGUI hides the log toggle button.
	/// </summary>
	public bool HideLogMenuForDebug = false;
	public bool HideExceptionLogForDebug = false;
	
	/// <summary>
	/// Not read anywhere in this class.
	/// </summary>
	public bool StringPackTestFromLocal = false;
	
	bool IsFinishGame = false;
	
	/// <summary>
	/// Empty until it is set. Awake fills it for the alpha target, and
	/// InitClientInfoFromCyronexGate fills it from the first ';' part of the game server info.
	/// RequestAssetBundleInfoTextURL posts to this address.
	/// </summary>
	private string WebServerURL_ = string.Empty;
	private string P2PServerURL_ = string.Empty;
	
	public Transform TextureTransformObject = null;
	public UISlider ProgressBarUI = null;
	public UILabel DownloadPercentageLabelUI = null;

	/// <summary>
	/// Logged next to the gate's version in CheckClientVersion and passed as the app version in
	/// StartCyronexSDK. Whether an update is required comes from the gate status, not from
	/// comparing these strings.
	/// </summary>
	public string ClientVersion = "Test_Build";
	/// <summary>
	/// When false, Update turns off UseAssetBundle once the info URL arrives, fills the progress
	/// bar and loads GameScene directly, with no bundle downloads.
	/// </summary>
	public bool DownloadLatestAssetBundles = true;
	private bool UseAssetBundle_ = true;
	/// <summary>
	/// When true, downloads go through LoadFromCacheOrDownload keyed by URL and version, so a
	/// bundle whose version is unchanged comes from the cache. When false, a plain WWW fetches it
	/// every launch.
	/// </summary>
	public bool UseLocalCacheForDownload = true;

	/// <summary>
	/// Must match the server. It controls both encryption of the outgoing "req" field and
	/// decryption of the reply. A mismatch shows up as a failed response, and the response log
	/// hints at this.
	/// </summary>
	public bool IsUsingEncrypt = true;

	/// <summary>
	/// Set by InitClientInfoFromCyronexGate from the gate service status. CheckClientVersion reads
	/// it once and then clears it. The force flag hides the popup's cancel button.
	/// </summary>
	private bool IsNeedUpdateLatestVersionByCyronex = false;
	private bool IsNeedForceUpdateLatestVersionByCyronex = false;
	/// <summary>
	/// Notice queue. The index points at the next notice OnProcessNotice will show.
	/// InitializeCyronexNotices resets both the index and the list.
	/// </summary>
	private int CyronexGateNoticeDisplayIndex = 0;
	private List<string> CyronexGateNoticeTextList = new List<string>();
	
	//DevMenu
	private int DevMenuBasePosX = Screen.width - 50 - 150;
	/// <summary>
	/// Position and size of the OnGUI log toggle button. The X position sits 200 pixels left of the
	/// right screen edge.
	/// </summary>
	private int DevMenuBasePosY = 10;
	private int DevMenuButtonWidth = 85;
	private int DevMenuButtonHeight = 50;
	
	//DevMenu For AssetBundle Message
	private bool EnableAssetBundleMessage_ = true;
	/// <summary>
	/// Toggled by the OnGUI button. OnGUI draws the log only when this and EnableAssetBundleMessage
	/// are both true.
	/// </summary>
	private bool DisplayAssetBundleMessage_;
	
	/// <summary>
	/// Accumulated debug log. OnGUI trims it and re-adds this same header line whenever it exceeds
	/// LogNewLineLimit newlines.
	/// </summary>
	private string AssetBundleMessage_ = "\n[AssetBundle Message]\n";
	/// <summary>
	/// Start recomputes this from the screen height as (height - 100) / 20 + 5. For example, a
	/// height of 1080 gives 980 / 20 + 5 = 54 lines.
	/// </summary>
	private int LogNewLineLimit_ = 40;
	/// <summary>
	/// While true, Update calls UpdateServerAccessDisablePopupUI, which shows the
	/// connection-failure popup and stops loading. Because loading then stops, the popup is raised
	/// only once.
	/// </summary>
	private bool IsShowingServerAccessDisablePopupUI = false;

	/// <summary>
	/// Placeholder text until a server reply supplies the "resurl" value.
	/// DownloadAssetBundleInfoText then fetches this URL.
	/// </summary>
	private string AssetBundleInfoTextURL = "It has not recieved Asset Bundle Info Text URL.";
	/// <summary>
	/// Once false, Update stops both the timeout and retry timers for the info-URL request. This
	/// happens after a failed send, after the retry limit, or on a login limit.
	/// </summary>
	private bool IsEnableToRequestAssetBundleInfoURL = true;
	/// <summary>
	/// Counts every send, including the first one from StartDownloadAssetBundle. With a limit of 1,
	/// the first send already reaches the limit. After a timeout or error, the next retry check
	/// therefore shows the failure popup instead of sending again.
	/// </summary>
	private int CountOfRequestAssetBundleInfoURL = 0;
	private int LimitCountOfRequestAssetBundleInfoURL = 1;
	/// <summary>
	/// Seconds the current request has been outstanding. Update cancels the request once this
	/// passes LimitTimeOfRequestAssetBundleInfoURL (60 s).
	/// </summary>
	private float ElapsedTimeOfRequestAssetBundleInfoURL = 0.0f;
	private float LimitTimeOfRequestAssetBundleInfoURL = 60.0f;
	/// <summary>
	/// Wait before a retry. Start draws it with Random.Range between the min and max; both are 60,
	/// so it is always 60 seconds.
	/// </summary>
	private float DelayTimeForRetryRequestAssetBundleInfoURL = 60.0f;
	private float ElapsedTimeForRetryRequestAssetBundleInfoURL = 0.0f;
	private float MinDelayTimeForRetryRequestAssetBundleInfoURL = 60.0f;
	private float MaxDelayTimeForRetryRequestAssetBundleInfoURL = 60.0f;
	
	/// <summary>
	/// Guard that lets Update choose between downloading the info text and skipping bundles only
	/// once.
	/// </summary>
	private bool HasStartedDownloadAssetBundleInfo = false;
	/// <summary>
	/// Set by the response handler when a non-empty "resurl" arrives. This moves Update out of the
	/// request/retry phase.
	/// </summary>
	private bool HasDownloadedAssetBundleInfoURL = false;
	/// <summary>
	/// Set by DownloadAssetBundleInfoText once the info text is stored. Update then parses it
	/// through CheckForAssetBundleInfoText.
	/// </summary>
	private bool HasDownloadedAssetBundleInfo = false;
	private string AssetBundleInfoText = string.Empty;
	/// <summary>
	/// Placeholder. InitClientInfoFromCyronexGate replaces it with the patch server info, and
	/// OnUpdateLatestVersion opens it.
	/// </summary>
	private string UpdateLinkURL = "http://www.update.example";
	/// <summary>
	/// True while the last gate info reported maintenance. It is reset to false when gate info
	/// arrives without maintenance.
	/// </summary>
	public bool bMaintenance = false;
	/// <summary>
	/// Login-limit state. The response handler stores the message with '/' turned into newlines and
	/// sets bLimitedResult. Update consumes the flag once on a later frame and shows the popup.
	/// </summary>
	private string strLimitedLogin = null;
	private int nLimitedResult = 0;
	private bool bLimitedResult = false;

	//For Client Version Check 
	private bool IsLatestClientVersion = true;
	/// <summary>
	/// One-shot guard, so the info text is parsed and the downloads start only once.
	/// </summary>
	private bool IsNeedCheckAssetBundleInfoText = true;
	/// <summary>
	/// True while Update polls download progress. StartDownloadAssetBundles sets it, and
	/// CheckForAssetBundleDownload clears it when every bundle is done.
	/// </summary>
	private bool IsNeedCheckAssetBundleDownload = false;
	/// <summary>
	/// Set when every listed bundle has downloaded. Update then calls LoadGameScene.
	/// </summary>
	private bool HasCompletedUpdate = false;
	/// <summary>
	/// Once true, the loading branch of Update, the orientation follow, the dev button and
	/// ShowAssetBundlePopup all stop acting.
	/// </summary>
	private bool HasLoadedGameScene = false;
	/// <summary>
	/// Set by every popup. While true, Update returns right after the shake step, so nothing
	/// progresses until OnLaterUpdate clears it.
	/// </summary>
	private bool IsLoadingStopped = false;

	/// <summary>
	/// Shown by SetSDKs when neither a saved language nor a supported system language is found.
	/// OnChangeLanguage hides it again.
	/// </summary>
	public GameObject Langselectpopup;
	
	//For AssetBundle All Download
	public class AssetBundleInfo
	{
		public string AssetBundleName = string.Empty;
		public string AssetBundleURL = string.Empty;
		/// <summary>
		/// Passed with the URL to LoadFromCacheOrDownload. A cached copy is reused only when both
		/// match.
		/// </summary>
		public int AssetBundleVersion = 0;
        //for AssetBundle Info
        public AssetBundle AssetBundleData = null;

		/// <summary>
		/// WWW progress from 0 to 1. CheckForAssetBundleDownload averages this across all entries.
		/// </summary>
		public float DownloadProgress = 0.0f;
		/// <summary>
		/// CheckForAssetBundleDownload waits for this on every entry. If a bundle fails, it stays
		/// false, so loading never completes.
		/// </summary>
		public bool HasDownloaded = false;
	}	
	
	/// <summary>
	/// Keyed by bundle name. A repeated name in the info text overwrites the earlier entry.
	/// </summary>
	private Dictionary<string, AssetBundleInfo> AssetBundleInfoList = new Dictionary<string, AssetBundleInfo>();

	//for Device Setting Info
	private bool bGetdeviceinfo = false;
	/// <summary>
	/// Static, so device, geo and language values survive scene loads and are shared with other
	/// classes.
	/// </summary>
	public static PrivetorInfoData PrivetorInfo = new PrivetorInfoData();

	//for Encrypt Key Cache.
	private string EncryptKeyToken_ = string.Empty;
	private string DecryptKeyToken_ = string.Empty;
	private string DecryptForTableKeyToken_ = string.Empty;

	private string EncryptKeyToken_IOS_ = string.Empty;
	private string DecryptKeyToken_IOS_ = string.Empty;
	private string DecryptForTableKeyToken_IOS_ = string.Empty;

	/// <summary>
	/// Scratch buffer for the key decoding in Awake.
	/// </summary>
	private string Filestring = string.Empty;

	//for AssetBundle Popup
	public UIPanel AssetBundlePopupPanel;
	public UIButton ABPopupConfirmBtton;
	public UIButton ABPopupCancleBtton;
	public UILabel ABPopupMsgLabel;
	public UILabel ABPopupConfirmBtnLabel;
	
	//AssetBundle Message Log GUIStyle
	public GUIStyle TextStyle;
	public GUIStyle ShadowTextStyle;

	public AndroidJavaClass GetAndroidJavaClass()
	{
		return mAnroidJavaClass;
	}
	public bool GetGooglePlaySignIn()
	{
		return GooglePlaySignIn;
	}

	/// <summary>
	/// Receives the sign-in state as a string. On "SignOut" it also hides the platform object in
	/// the settings UI, but only while that UI is active.
	/// </summary>
	public void HandleAuthenticated(string sResult)
	{
		LogManager.ShowLog("Google Play Sign : " + sResult);
		if(sResult == "SignIn")
		{
			GooglePlaySignIn = true;
			
		}
		else if(sResult == "SignOut")
		{
			GooglePlaySignIn = false;
			if(null != GameManager.Instance.MainUI.SettingUI &&
			   GameManager.Instance.MainUI.SettingUI.gameObject.activeSelf == true)
			{
				GameManager.Instance.MainUI.SettingUI.HidePlatformObject_AOS_Manual();
				
			}
			
		}
	}

	/// <summary>
	/// Asks the native side for device info every 5 seconds until OnGetDeviceInfo sets
	/// bGetdeviceinfo. OnGetDeviceInfoFailed does not stop the loop, and a null bridge only logs
	/// each pass, so polling continues in both cases.
	/// </summary>
	private System.Collections.IEnumerator GetKabaminfo()
	{
		if( EnableAssetBundleMessage == true )
		{
		AssetBundleMessage += "******* GetKabaminfo : ";
		AssetBundleMessage += bGetdeviceinfo.ToString();
		AssetBundleMessage += "\n";
		}

		LogManager.ShowLog ("GetKabaminfo()");
		while (bGetdeviceinfo == false) 
		{
			if (mAnroidJavaClass != null) 
			{
				if( EnableAssetBundleMessage == true )
				AssetBundleMessage += "GetDeviceInfo Try Success\n";

				mAnroidJavaClass.CallStatic ("GetDeviceInfo");
			} 
			else 
			{
				if( EnableAssetBundleMessage == true )
					AssetBundleMessage += "GetDeviceInfo Try Failed\n";

				LogManager.ShowLog ("AssetbundleManager :: mAnroidJavaClass id Null");
			}
			yield return new WaitForSeconds (5.0f);
		}
	} 

	/// <summary>
	/// Scans the JSON tokens. When a PropertyName token matches a known key, it reads the next
	/// token as that key's value. For example, {"AccountId":"a1","GeoCode":"us"} sets AccountID to
	/// a1 and GeoIP to us and leaves Naid unchanged. Unknown keys are ignored.
	/// </summary>
	void OnGetDeviceInfo (string jsonData)
	{
		if( EnableAssetBundleMessage == true )
			AssetBundleMessage += "******* OnGetDeviceInfo\n";

		LogManager.ShowLog ("AssetBundleManager :: OnGetDeviceInfo(" + jsonData + ")");
		JsonReader reader = new JsonReader (jsonData);


		while (reader.Read ()) {

			if(reader.Token.ToString() == "PropertyName" && reader.Value.ToString() == "AccountId" )
			{
				reader.Read();
				PrivetorInfo.AccountID = reader.Value.ToString();
			}
			if(reader.Token.ToString() == "PropertyName" && reader.Value.ToString() == "Naid" )
			{
				reader.Read();
				PrivetorInfo.Naid = reader.Value.ToString();
			}
			if(reader.Token.ToString() == "PropertyName" && reader.Value.ToString() == "GeoCode" )
			{
				reader.Read();
				PrivetorInfo.GeoIP = reader.Value.ToString();
			}
		}

		// Set even when none of the keys were present, so one callback always ends the polling
		// loop.
		bGetdeviceinfo = true;
		LogManager.ShowLog("************************************************************************");
		LogManager.ShowLog ("AssetBundleManager :: OnGetDeviceInfo _ Result(" + PrivetorInfo.AccountID + " , " + PrivetorInfo.Naid + " , " + PrivetorInfo.GeoIP + " , " + PrivetorInfo.Language + " , " +  ")");
		LogManager.ShowLog("************************************************************************");
	}
	/// <summary>
	/// Only logs the reason. GetKabaminfo keeps polling.
	/// </summary>
	void OnGetDeviceInfoFailed (string reason)
	{
		if( EnableAssetBundleMessage == true )
			AssetBundleMessage += "******* OnGetDeviceInfoFailed\n";	
		LogManager.ShowLog ("OnGetDeviceInfoFailed : " + reason);
	}

	/// <summary>
	/// A saved language file wins: LoadLangauge returns true whenever the file exists, even with an
	/// empty line. Otherwise the system language is mapped, for example German becomes "de". An
	/// unsupported language returns false, so SetSDKs shows the selection popup instead of
	/// initializing the SDK.
	/// </summary>
	private bool SetLanguage()
	{
		if (LoadLangauge())
			return true;

		string strTmpLang = "en";
		bool bSetLangauge = false;

		LogManager.ShowLog ("SetLanguage() : " + Application.systemLanguage.ToString ());
		switch (Application.systemLanguage.ToString ()) {
		case "English":		strTmpLang = "en"; bSetLangauge = true; break;
		case "French":		strTmpLang = "fr"; bSetLangauge = true; break;
		case "Italian":		strTmpLang = "it"; bSetLangauge = true; break;
		case "German":		strTmpLang = "de"; bSetLangauge = true; break;
		case "Spanish":		strTmpLang = "es"; bSetLangauge = true; break;
		case "Portuguese":  strTmpLang = "pt"; bSetLangauge = true; break;
		case "Russian":		strTmpLang = "ru"; bSetLangauge = true; break;
		case "Turkish":		strTmpLang = "tr"; bSetLangauge = true; break;
		default :			bSetLangauge = false; break;
		}

		if( bSetLangauge == true )
		{
			PrivetorInfo.Language = strTmpLang;	
			StringDictionary.LanguageCode = PrivetorInfo.Language;
			return true;
		}
		return false;
	}

	void OnGetGeoCode (string geoCode)
	{
		LogManager.ShowLog ("OnGetGeoCode Result : " + geoCode);
		PrivetorInfo.GeoIP = geoCode;
	}
	/// <summary>
	/// On failure, the geo code falls back to "us", ignoring the string passed in.
	/// </summary>
	void OnGetGeoCodeFail (string geoCode)
	{
		LogManager.ShowLog ("OnGetGeoCode Result : " + geoCode);
		PrivetorInfo.GeoIP = "us";
	}
	void OnGetPrivetorAccountId (string AccountId)
	{
		LogManager.ShowLog ("OnGetPrivetorAccountId Result : " + AccountId);
		PrivetorInfo.AccountID = AccountId;
	}
	void OnGetPrivetorNaid (string naid)
	{
		LogManager.ShowLog ("OnGetPrivetorNaid Result : " + naid);
		PrivetorInfo.Naid = naid;
	}

	/// <summary>
	/// Forwards the event type to the native static method of the same name. Without a bridge, it
	/// only logs.
	/// </summary>
	public void SetNanigansTraking(string type = "none")
	{
		LogManager.ShowLog("SetNanigansTraking(" + type + ")");
		if (mAnroidJavaClass != null) {
			
			mAnroidJavaClass.CallStatic ("NanigansTracking", type);
			
		} else {
			LogManager.ShowLog ("AssetbundleManager :: mAnroidJavaClass id Null");
		}

	}
	//for Language Input
	void OnLanguageSelect_E()
	{
		LogManager.ShowLog("OnLanguageSelect_E()");
		PrivetorInfo.Language = "en";
		StringDictionary.LanguageCode = PrivetorInfo.Language;
	}
	void OnLanguageSelect_F()
	{
		LogManager.ShowLog("OnLanguageSelect_F()");
		PrivetorInfo.Language = "fr";
		StringDictionary.LanguageCode = PrivetorInfo.Language;
	}
	void OnLanguageSelect_I()
	{
		LogManager.ShowLog("OnLanguageSelect_I()");
		PrivetorInfo.Language = "it";
		StringDictionary.LanguageCode = PrivetorInfo.Language;
	}
	void OnLanguageSelect_G()
	{
		LogManager.ShowLog("OnLanguageSelect_G()");
		PrivetorInfo.Language = "de";
		StringDictionary.LanguageCode = PrivetorInfo.Language;
	}
	void OnLanguageSelect_S()
	{
		LogManager.ShowLog("OnLanguageSelect_S()");
		PrivetorInfo.Language = "es";
		StringDictionary.LanguageCode = PrivetorInfo.Language;
	}
	/// <summary>
	/// The B handler maps to "pt", the same code the system-language path uses for Portuguese.
	/// </summary>
	void OnLanguageSelect_B()
	{
		LogManager.ShowLog("OnLanguageSelect_B()");
		PrivetorInfo.Language = "pt";
		StringDictionary.LanguageCode = PrivetorInfo.Language;
	}
	void OnLanguageSelect_R()
	{
		LogManager.ShowLog("OnLanguageSelect_R()");
		PrivetorInfo.Language = "ru";
		StringDictionary.LanguageCode = PrivetorInfo.Language;
	}
	void OnLanguageSelect_T()
	{
		LogManager.ShowLog("OnLanguageSelect_T()");
		PrivetorInfo.Language = "tr";
		StringDictionary.LanguageCode = PrivetorInfo.Language;
	}

	/// <summary>
	/// Runs the SDK init that SetSDKs skipped, hides the popup, then saves the code. Saving means
	/// the next launch finds the file in LoadLangauge and skips the popup.
	/// </summary>
	void OnChangeLanguage()
	{
		InitPrivetorSDK ();
		if(Langselectpopup) Langselectpopup.SetActive(false);
		SaveLangauge ();
	}

	public string WebServerURL
	{
		get { return WebServerURL_; }
	}

	public string P2PServerURL
	{
		get { return P2PServerURL_; }
	}

	public bool UseAssetBundle
	{
		get { return UseAssetBundle_; }
		// Logs every change. While false, LoadResourceOfAssetBundle always falls back to
		// Resources.Load.
		set 
		{
			if( EnableAssetBundleMessage == true )
			{
			AssetBundleMessage += "UseAssetBundle = ";
			AssetBundleMessage += value.ToString();
			AssetBundleMessage += "\n";
			}

			UseAssetBundle_ = value;
		}
	}

	public bool EnableAssetBundleMessage
	{
		get { return EnableAssetBundleMessage_; }
		set { EnableAssetBundleMessage_ = value; }
	}
	public bool DisplayAssetBundleMessage
	{
		get { return DisplayAssetBundleMessage_; }
		set { DisplayAssetBundleMessage_ = value; }
	}
	public string AssetBundleMessage
	{
		get { return AssetBundleMessage_; }
		set { AssetBundleMessage_ = value; }
	}

	public int LogNewLineLimit
	{
		get { return LogNewLineLimit_; }
		set { LogNewLineLimit_ = value; }
	}


	public string GetUpdateLinkURL
	{
		get { return UpdateLinkURL;}
	}

	public string EncryptKeyToken
	{
		get { return EncryptKeyToken_; }
	}
	
	public string DecryptKeyToken
	{
		get { return DecryptKeyToken_; }
	}
	
	public string DecryptForTableKeyToken
	{
		get { return DecryptForTableKeyToken_; }
	}

	public string EncryptKeyToken_IOS
	{
		get { return EncryptKeyToken_IOS_; }
	}
	
	public string DecryptKeyToken_IOS
	{
		get { return DecryptKeyToken_IOS_; }
	}
	
	public string DecryptForTableKeyToken_IOS
	{
		get { return DecryptForTableKeyToken_IOS_; }
	}

	/// <summary>
	/// Looks up the named bundle and loads it on first use. It returns the named asset from the
	/// bundle. It falls back to Resources.Load when bundles are off, the name is unknown, the
	/// bundle fails to load, or the asset is not in the bundle. A loaded bundle stays in
	/// AssetBundleData for later calls until UnloadResourceOfAssetBundle.
	/// </summary>
	public UnityEngine.Object LoadResourceOfAssetBundle(string assetBundleName, string resourceName)
	{
		if(UseAssetBundle == true)
		{
			if(AssetBundleInfoList.ContainsKey(assetBundleName))
			{
				AssetBundleInfo assetBundleInfo = AssetBundleInfoList[assetBundleName];
				if(assetBundleInfo.AssetBundleData == null)
				{
					try
					{
						WWW www = WWW.LoadFromCacheOrDownload(assetBundleInfo.AssetBundleURL, assetBundleInfo.AssetBundleVersion);
						// Waits synchronously, sleeping 1 ms per check, so the call returns only
						// after the cache read or download has finished.
						while(www.isDone == false)
						{
							System.Threading.Thread.Sleep(1);
						}
						if(www.error != null)
						{
							LogManager.ShowLog("LoadFromCacheOrDownload Error : " + www.error);
						}
						else
						{
							assetBundleInfo.AssetBundleData = www.assetBundle;
						}
					}
					catch(Exception e)
					{
						LogManager.ShowLog("LoadFromCacheOrDownload Error : " + e.Message);
					}
					if(EnableAssetBundleMessage == true)
					{
						AssetBundleMessage += "AssetBundleData[ ";
						AssetBundleMessage += assetBundleName;
						AssetBundleMessage += " ].LoadFromCacheOrDownload()\n";
					}
				}

				UnityEngine.Object assetBundleObject = null;
				if(assetBundleInfo.AssetBundleData != null)
				{
					assetBundleObject = assetBundleInfo.AssetBundleData.Load(resourceName);
				}

				if(assetBundleObject != null)
				{
					if(EnableAssetBundleMessage == true)
					{
						AssetBundleMessage += "AssetBundleData[ ";
						AssetBundleMessage += assetBundleName;
						AssetBundleMessage += " ].Load( ";
						AssetBundleMessage += resourceName;
						AssetBundleMessage += " )\n";
					}
					return assetBundleObject;
				}
			}
		}
		
		if(EnableAssetBundleMessage == true)
		{
			AssetBundleMessage += "Resources.Load( ";
			AssetBundleMessage += resourceName;
			AssetBundleMessage += " )\n";
		}
		return Resources.Load(resourceName);
	}

	/// <summary>
	/// Unloading passes the flag to AssetBundle.Unload, where true also destroys objects already
	/// loaded from the bundle. Clearing the reference makes the next LoadResourceOfAssetBundle load
	/// the bundle again.
	/// </summary>
	public void UnloadResourceOfAssetBundle(string assetBundleName, bool unloadAllLoadedObject)
	{
		if(AssetBundleInfoList.ContainsKey(assetBundleName))
		{
			AssetBundleInfo assetBundleInfo = AssetBundleInfoList[assetBundleName];

			if(assetBundleInfo.AssetBundleData != null)
			{
				assetBundleInfo.AssetBundleData.Unload(unloadAllLoadedObject);

				assetBundleInfo.AssetBundleData = null;
			}
		}
	}
	
	private AES256Cipher Cipher = new AES256Cipher();
	
	
	/// <summary>
	/// Always uses the main EncryptKeyToken. The iOS key is used only for decryption.
	/// </summary>
	public string Encrypt(string originalText)
	{
		return Cipher.Encrypt(originalText, EncryptKeyToken);
	}
	
	/// <summary>
	/// Tries the main decrypt key first and the iOS key only when the first attempt returns null.
	/// It returns null if both fail, which the response handler treats as a bad reply.
	/// </summary>
	public string Decrypt(string encryptedText)
	{
		string DecryptedText;
		DecryptedText = Cipher.Decrypt(encryptedText, DecryptKeyToken);
		if (DecryptedText == null) {
			DecryptedText = Cipher.Decrypt(encryptedText, DecryptKeyToken_IOS);
		}
		return DecryptedText;
	}
	
	/// <summary>
	/// Decides only by whether the text is valid Base64, as reported by the cipher.
	/// </summary>
	public bool IsEncrypted(string checkText)
	{
		return Cipher.IsBase64String (checkText);
	}

    /// <summary>
    /// Returns the first address resolved for the domain, or "Unknown Domain" when the list is
    /// empty. Dns.GetHostEntry throws when resolution fails.
    /// </summary>
    private string GetIPAddressFromDomain(string domain)
    {
        string ip = "Unknown Domain";
        IPHostEntry IPInfo = Dns.GetHostEntry(domain);

        if (IPInfo.AddressList.Length > 0)
        {
            ip = IPInfo.AddressList[0].ToString();
        }

        return ip;
    }

	#region MonoBehaviour Method

	// Singleton!
	static AssetBundleManager StaticInstance = null;
	public static AssetBundleManager Instance {
		get{ return StaticInstance; }
	}

	/// <summary>
	/// Order matters. Logging is configured first, then the singleton and persistence, so later
	/// calls and other objects can reach Instance. Then the key tokens are decoded, and the alpha
	/// addresses are set.
	/// </summary>
	void Awake ()
	{
        LogManager.HideLog = HideLogMenuForDebug;
		LogManager.ShowLog ("AssetBundleManager::Awake()");



		StaticInstance = this;
		DontDestroyOnLoad (gameObject);

		// Get Encrypt Result From Asset
		TextAsset dataAsset1 = Resources.Load("Bitmap") as TextAsset;
		// Decoding expects a resource of '0' and '1' characters. Every 8 characters are parsed as
		// a base-2 byte, and leftover characters past a multiple of 8 are ignored. The bytes are
		// read as UTF-16, so two bytes make one character. For example, "0100000100000000" gives
		// bytes 0x41 and 0x00, which is "A". Any other character makes Convert.ToInt32 throw.
		byte[] dataByteSource1;
		dataByteSource1 = Encoding.UTF8.GetBytes(dataAsset1.text);
		Filestring = Encoding.Default.GetString(dataByteSource1);  

		byte[] convertedSource1 = new byte[dataByteSource1.Length / 8];

		for(int i = 0; i < (dataByteSource1.Length / 8); i++)
		{
			string charCode = Filestring.Substring(i * 8, 8);
			convertedSource1[i] = Convert.ToByte(Convert.ToInt32(charCode, 2));
		}

		Filestring = Encoding.Unicode.GetString(convertedSource1);
		string delimiter1 = "^";
		char[] charDelimiter1 = delimiter1.ToCharArray();
		string[] arrayString1 = null;
		// The decoded text is split on '^'. Parts 0 to 5 become the three main and three iOS
		// tokens in that order. Parts after the sixth are ignored.
		arrayString1 = Filestring.Split(charDelimiter1);
		for(int i = 0; i < arrayString1.Length; i ++)
		{
			if( i == 0 ){
				EncryptKeyToken_ = arrayString1[i];		
			}
			else if( i == 1 ){
				DecryptKeyToken_ = arrayString1[i];		
			}
			else if( i == 2 ){
				DecryptForTableKeyToken_ = arrayString1[i];		
			}
			else if( i == 3 ){
				EncryptKeyToken_IOS_ = arrayString1[i];		
			}
			else if( i == 4 ){
				DecryptKeyToken_IOS_ = arrayString1[i];		
			}
			else if( i == 5 ){
				DecryptForTableKeyToken_IOS_ = arrayString1[i];		
			}
		}

		// Only the alpha target gets fixed addresses here. Other targets wait for
		// InitClientInfoFromCyronexGate to fill them from gate info.
		if (TargetServer == ReleaseTargetServer.ALPHA_SERVER) 
		{
			WebServerURL_ = "203.0.113.10:9110";
			P2PServerURL_ = "203.0.113.20:10000";
		}
	}

	/// <summary>
	/// Seeds Random from the whole seconds since the epoch, measured in local time, then draws the
	/// retry delay. It resets the popup flag and progress bar, sizes the log from the screen
	/// height, hides the language popup and starts the SDKs.
	/// </summary>
	void Start ()
	{
		LogManager.ShowLog ("AssetBundleManager::Start()");

		if(HideLogMenuForDebug)
		{
			EnableAssetBundleMessage = false;
			DisplayAssetBundleMessage = false;
		}
		
		System.TimeSpan timeSinceEpoch = DateTime.Now - new DateTime(1970, 1, 1, 0, 0, 0).ToLocalTime();
		UnityEngine.Random.seed = (int)(timeSinceEpoch.TotalSeconds);
		
		DelayTimeForRetryRequestAssetBundleInfoURL = UnityEngine.Random.Range(MinDelayTimeForRetryRequestAssetBundleInfoURL, MaxDelayTimeForRetryRequestAssetBundleInfoURL);
		IsShowingServerAccessDisablePopupUI = false;

		if (ProgressBarUI)
			ProgressBarUI.sliderValue = 0.0f;
		
		LogNewLineLimit = (Screen.height - 100) / 20 + 5;

		if(Langselectpopup) Langselectpopup.SetActive(false);
		SetSDKs ();
	}

	/// <summary>
	/// Creates the bridge before anything uses it. A known language initializes the SDK now.
	/// Otherwise the popup is shown, and OnChangeLanguage initializes the SDK later. The remaining
	/// SDK calls and the GetKabaminfo polling then start regardless of language.
	/// </summary>
	void SetSDKs()
	{

		if (mAnroidJavaClass == null) {
			mAnroidJavaClass = new AndroidJavaClass ("com.valvoto.wememanager.CyronexManagerActivity");
		}

		if (SetLanguage ()) {
			InitPrivetorSDK ();
		} else {
			if(Langselectpopup) Langselectpopup.SetActive(true);
		}



		LogManager.ShowLogWarning ("AdXTracking :: Call");
		AdXTracking.reportAppOpen ("YOUR_ADX_APP_ID", string.Empty);
		AdXTracking.SendAdXEvent ("YOUR_ADX_APP_ID", "Launch", string.Empty, string.Empty);

		StartCoroutine(GetKabaminfo());
		CrittercismInit.Awake ();
		CrittercismInit.SetLeaveBreadcrumb ("Before Loding Screen");

		SetNanigansTraking ();
	}

	/// <summary>
	/// Moves the texture by the accelerometer x and y each frame. A step is applied on an axis only
	/// if the result stays strictly inside (-15, 15). For example, x at 14.5 with acceleration 0.8
	/// would reach 15.3, so it does not move. zAccleration is 1, so it does not scale anything.
	/// </summary>
	private void CalcShakeByAcceleration()
	{
		if(TextureTransformObject)
		{
			float xAccleration = Input.acceleration.x;
			float yAccleration = Input.acceleration.y;
			float zAccleration = 1.0f;

			if(TextureTransformObject.localPosition.x + xAccleration * zAccleration < 15.0f)
			{
				if(TextureTransformObject.localPosition.x + xAccleration * zAccleration > -15.0f)
				{
					TextureTransformObject.localPosition = new Vector3(TextureTransformObject.localPosition.x + xAccleration * zAccleration, TextureTransformObject.localPosition.y, 0.0f);

					TextureTransformObject.localPosition.Set(5.0f, 5.0f,0.0f);
				}
			}
			
			if(TextureTransformObject.localPosition.y + yAccleration * zAccleration < 15.0f)
			{
				if(TextureTransformObject.localPosition.y + yAccleration * zAccleration > -15.0f)
				{
					TextureTransformObject.localPosition = new Vector3(TextureTransformObject.localPosition.x, TextureTransformObject.localPosition.y + yAccleration * zAccleration, 0.0f);


				}
			}
		}
	}

	/// <summary>
	/// Per-frame state machine. The shake always runs. Finishing or a stopped load freezes
	/// everything else. Before the scene loads, it handles popups first, then one of three phases:
	/// request the info URL, choose whether to download, or parse, track and finish.
	/// </summary>
	void Update()
	{
		CalcShakeByAcceleration ();
		if (IsFinishGame == true) {
			return;
		}
		
		if (IsLoadingStopped == true) {
			return;
		}

		if (HasLoadedGameScene == false) {
			UpdateServerAccessDisablePopupUI ();
			// Consumes the flag so the popup is raised once. The server message only pre-builds
			// glyphs in the dynamic font; the popup shows a fixed localized line chosen by
			// language code.
			if (bLimitedResult == true) {
				
				bLimitedResult = false;
				string strMsg = strLimitedLogin;

				//fixed dynamic font issue
				this.DynamicFont.dynamicFont.RequestCharactersInTexture (strMsg, DynamicFont.size, DynamicFont.dynamicFontStyle);

				//강제로 리랜더
				this.DynamicFont.MarkAsDirty ();
				string LoginLimitMsg = string.Empty;
				switch( StringDictionary.LanguageCode )
				{
				case "en" : { LoginLimitMsg = "Login\u00A0is\u00A0limited."; }break;
				case "fr" : { LoginLimitMsg = "Connexion\u00A0limitée."; }break;
				case "it" : { LoginLimitMsg = "Il login\u00A0è\u00A0limitato."; }break;
				case "de" : { LoginLimitMsg = "Die Anmeldung ist eingeschränkt."; }break;
				case "es" : { LoginLimitMsg = "Inicio de sesión limitado."; }break;
				case "pt" : { LoginLimitMsg = "Conexão\u00A0limitada."; }break;
				case "br" : { LoginLimitMsg = "Conexão\u00A0limitada."; }break;
				case "ru" : { LoginLimitMsg = "Вход\u00A0ограничен."; }break;
				case "tr" : { LoginLimitMsg = "Oturum \u00A0açma\u00A0sınırlıdır."; }break;
				default : { LoginLimitMsg = "Login\u00A0is\u00A0limited."; }break;
				}
				ShowAssetBundlePopup(LoginLimitMsg);
			
			}

			// Phase one, with two timers. While IsNeedRequestAssetBundleInfoURL is true, it counts
			// the retry delay and then retries or gives up. While it is false, a request is
			// outstanding and it counts toward the timeout.
			if (HasDownloadedAssetBundleInfoURL == false) {
				if (IsEnableToRequestAssetBundleInfoURL == true) {
					if (IsNeedRequestAssetBundleInfoURL == true) {
						ElapsedTimeForRetryRequestAssetBundleInfoURL += Time.deltaTime;
						
						if (ElapsedTimeForRetryRequestAssetBundleInfoURL > DelayTimeForRetryRequestAssetBundleInfoURL) {
							ElapsedTimeForRetryRequestAssetBundleInfoURL = 0.0f;
							IsNeedRequestAssetBundleInfoURL = false;
							
							// Each retry needs a count below the limit. With the limit of 1 and
							// the first send already counted, this always takes the failure-popup
							// branch.
							if (CountOfRequestAssetBundleInfoURL < LimitCountOfRequestAssetBundleInfoURL) {
                                if(RequestAssetBundleInfoTextURL() == false)
                                {
                                    IsEnableToRequestAssetBundleInfoURL = false;
                                    IsShowingServerAccessDisablePopupUI = true;
                                }
							}
               				else
                			{
								IsEnableToRequestAssetBundleInfoURL = false;
								IsShowingServerAccessDisablePopupUI = true;
							}
						}
					}
					else {
						ElapsedTimeOfRequestAssetBundleInfoURL += Time.deltaTime;
						
						if (ElapsedTimeOfRequestAssetBundleInfoURL > LimitTimeOfRequestAssetBundleInfoURL) {
							// CancelAsync makes the completion handler run with Cancelled set.
							// That handler changes nothing, so the retry state set just below
							// drives the next step.
							WebClientForAssetBundleInfoRequest.CancelAsync();
							
							IsNeedRequestAssetBundleInfoURL = true;
							ElapsedTimeForRetryRequestAssetBundleInfoURL = 0.0f;
							ElapsedTimeOfRequestAssetBundleInfoURL = 0.0f;
						}
					}
				}
			}
			else if (HasStartedDownloadAssetBundleInfo == false) {
				HasStartedDownloadAssetBundleInfo = true;
				
				if (DownloadLatestAssetBundles == true) {
					if (EnableAssetBundleMessage == true) {
						AssetBundleMessage += "Start Latest Asset Bundles Downloading.\n";
					}
					
					UseAssetBundle = true;
					
					HasDownloadedAssetBundleInfo = false;
					StartCoroutine(DownloadAssetBundleInfoText());
				}
				else {
					if (EnableAssetBundleMessage == true) {
						AssetBundleMessage += "Start without Asset Bundles Downloading.\n";
					}
					
					UseAssetBundle = false;
					
					if (ProgressBarUI) {
						ProgressBarUI.sliderValue = 1.0f;
					}
					
					LoadGameScene();
				}
			}
			else {
				if (HasDownloadedAssetBundleInfo == true && IsNeedCheckAssetBundleInfoText == true) {
					CheckForAssetBundleInfoText();
				}
				
				if (IsNeedCheckAssetBundleDownload == true) {
					CheckForAssetBundleDownload();
				}
				
				if (HasCompletedUpdate == true && IsLoadingStopped == false) {
					LoadGameScene();
				}
			}
		}
		// The orientation follows the device only while the loading scene is up.
		if (HasLoadedGameScene == false)
			CheckScreenOrientation ();
	}
	
	/// <summary>
	/// Follows only the two physical landscape orientations. Portrait, face-up and other readings
	/// leave the screen orientation unchanged.
	/// </summary>
	private void CheckScreenOrientation()
	{
		if( Input.deviceOrientation == DeviceOrientation.LandscapeLeft )
		{
			if( Screen.orientation != ScreenOrientation.LandscapeLeft )
			{
				Screen.orientation = ScreenOrientation.LandscapeLeft;
			}
		}
		else if( Input.deviceOrientation == DeviceOrientation.LandscapeRight )
		{
			if( Screen.orientation != ScreenOrientation.LandscapeRight )
			{
				Screen.orientation = ScreenOrientation.LandscapeRight;
			}
		}
	}
	
	/// <summary>
	/// ShowAssetBundlePopup already sets IsLoadingStopped, and this line sets it again. Update then
	/// returns early, so the popup is not rebuilt on later frames.
	/// </summary>
	private void UpdateServerAccessDisablePopupUI()
	{
		if (IsShowingServerAccessDisablePopupUI == true) {
			string strMsg = string.Empty;
			switch( StringDictionary.LanguageCode )
			{
			case "en" : { strMsg = "Not\u00A0possible to connect\u00A0to server.";}break;
			case "fr" : { strMsg = "Impossible\u00A0de se connecter\u00A0au serveur.";  }break;
			case "it" : { strMsg = "Non è\u00A0possibile connettersi\u00A0al server.";  }break;
			case "de" : { strMsg = "Es kann keine Verbindung zum Server hergestellt werden."; }break;
			case "es" : { strMsg = "No es posible conectar con el servidor."; }break;
			case "pt" : { strMsg = "Impossível\u00A0conectar\u00A0ao\u00A0servidor."; }break;
			case "br" : { strMsg = "Impossível\u00A0conectar\u00A0ao\u00A0servidor."; }break;
			case "ru" : { strMsg = "Невозможно\u00A0подключиться к\u00A0серверу." ; }break;
			case "tr" : { strMsg = "Sunucuya\u00A0bağlanmak\u00A0mümkün değil."; }break;
			default : { strMsg = "Not\u00A0possible to connect\u00A0to server."; }break;
			}

			ShowAssetBundlePopup(strMsg);
			IsLoadingStopped = true;
		}
	}
	
	/// <summary>
	/// The button toggles the log view. Trimming runs whenever the log is enabled, even while
	/// hidden. It keeps the newest lines and puts the header back in front.
	/// </summary>
	void OnGUI()
	{
		if ((HideLogMenuForDebug == false) && (HasLoadedGameScene == false))
		{
			Rect rectButton = new Rect(DevMenuBasePosX, DevMenuBasePosY, DevMenuButtonWidth, DevMenuButtonHeight);
			
			if (GUI.Button(rectButton, "AssetBundle\nLog")) {
				DisplayAssetBundleMessage = !DisplayAssetBundleMessage;
			}
		}
		
		if (EnableAssetBundleMessage == true) {
			List<int> NewLineIndex = new List<int>();
			
			for (int index = AssetBundleMessage.IndexOf('\n', 0); (index != -1); index = AssetBundleMessage.IndexOf('\n', index + 1)) {
				NewLineIndex.Add(index);
			}
			
			// Example: 50 newlines with a limit of 40 cuts through newline number 11 (list index
			// 10). That leaves 39 newlines, plus 2 from the re-added header.
			if (NewLineIndex.Count > LogNewLineLimit) {
				int removePos = NewLineIndex[NewLineIndex.Count - LogNewLineLimit];
				AssetBundleMessage = "\n[AssetBundle Message]\n" + AssetBundleMessage.Remove(0, removePos + 1);
			}
			
			if (DisplayAssetBundleMessage == true) {
				GUI.Label(new Rect(2 + 10, 15 + 10, Screen.width - 8, Screen.height - 10), AssetBundleMessage, ShadowTextStyle);
				GUI.Label(new Rect(0 + 10, 15 + 10, Screen.width - 10, Screen.height - 10), AssetBundleMessage, TextStyle);
			}
		}
	}
	
	/// <summary>
	/// Creates a persistent, identity-transformed GameObject named after PrivetorPackageManager and
	/// adds that component. The component's own startup does the rest.
	/// </summary>
	private void InitPrivetorSDK()
	{
		GameObject PrivetorSDK = new GameObject(typeof(PrivetorPackageManager).Name);
		PrivetorSDK.transform.localPosition = Vector3.zero;
		PrivetorSDK.transform.rotation = Quaternion.identity;
		PrivetorSDK.transform.localScale = Vector3.one;
		DontDestroyOnLoad(PrivetorSDK);
		PrivetorSDK.AddComponent<PrivetorPackageManager>();
	}
	
	/// <summary>
	/// Entry point for the gate. The alpha target skips the gate and starts the info-URL request at
	/// once. Other targets choose a game code, which is only logged here, and ask
	/// PrivetorPackageManager to start the gate when it exists. An unknown target is written to the
	/// message log and stops here.
	/// </summary>
	public void StartCyronexSDK()
	{
		LogManager.ShowLog("StartCyronexSdk");

		if (TargetServer == ReleaseTargetServer.ALPHA_SERVER) {
			//포트폴리오 용 에이전트 서버는 WEMESDK 사용 X
			StartDownloadAssetBundle ();
		} 
		else 
		{
			string gameCode = "privetor_beta";
			string gameDomain = "YOUR_GAME_DOMAIN_ID";
			string appVersion = ClientVersion;			//현재 클라이언트 버전 이니까 중요함, ClientVersion 값으로 체크함
			string storeType = "google";			//amazon, google, apple, untact   ==>   untact는 windows phone 지원용 스토어
			
			ReleaseTargetServer Target = ReleaseTargetServer.ALPHA_SERVER;

			if (null != Instance) {
				Target = TargetServer;
			}

			switch (Target) {
			case ReleaseTargetServer.ALPHA_SERVER:	gameCode = "privetor_beta"; return;
			case ReleaseTargetServer.BETA_SERVER:	gameCode = "privetor_beta"; break;
			case ReleaseTargetServer.REAL_SERVER:	gameCode = "privetor_real"; break;
			case ReleaseTargetServer.APPLE_REVIEW_SERVER:	gameCode = "privetor_real"; break;
			default:
				string ExceptionMessage = "Error : TargetServer Not FoundException";
				LogManager.ShowLog (ExceptionMessage);
				if (null != Instance) {
					Instance.AssetBundleMessage = Instance.AssetBundleMessage + ExceptionMessage + "\n";
				}
				return;
			}
			
			if (PrivetorPackageManager.Instance != null)
				PrivetorPackageManager.Instance.Request ("Cyronex", "GateStart", string.Empty);

			LogManager.ShowLog ("StartCyronexSDK = Parameter<" + gameCode + ", " + gameDomain + ", " + "cyronex" + ", " + appVersion + ", " + storeType + ">");
		}

	}

	/// <summary>
	/// Uses the supplied gate info, or fetches it from WmCore when none is given. Sections are
	/// logged only for targets ordered up to BETA_SERVER. Maintenance shows a popup and stops.
	/// Otherwise it applies client info, resets notices and starts the info-URL request.
	/// </summary>
	public void RefreshGateInfo(WmGateInfo gateInfo = null)
	{
		LogManager.ShowLog("RefreshGateInfo");

		LogManager.ShowLog ("RefreshGateInfo");
		WmGateInfo gateInfoValue = null;
		WmGateClient client = null;
		WmGateCommon common = null;
		WmGateDomain domain = null;
		WmGateGame game = null;
		WmGateGameDomain gameDomain = null;
		WmGateMaintenance maintenance = null;
		List<WmGateNotice> notice = null;

		if (gateInfo != null) {
			gateInfoValue = gateInfo;
		} else {
			gateInfoValue = WmCore.getInstance ().getGateInfo ();
		}

		client = gateInfoValue.getClient ();
		common = gateInfoValue.getCommon ();
		domain = gateInfoValue.getDomain ();
		game = gateInfoValue.getGame ();
		gameDomain = gateInfoValue.getGameDomain ();
		maintenance = gateInfoValue.getMaintenance ();
		notice = gateInfoValue.getNotices ();
		

		ReleaseTargetServer Target = ReleaseTargetServer.ALPHA_SERVER;
		Target = TargetServer;
		bool IsLog = false;

		IsLog = (Target <= ReleaseTargetServer.BETA_SERVER);

		bool IsAssetExist = (Instance != null) ? true : false;
		if (common != null && IsLog) {
			LogManager.ShowLog("WmGateCommon");
			LogManager.ShowLog("getPushSenderId : " + common.getPushSenderId());
		}

		if (domain != null && IsLog) {
			LogManager.ShowLog("WmGateDomain");
			LogManager.ShowLog("getDomain : " + domain.getDomain());
			LogManager.ShowLog("getDomainDescription : " + domain.getDomainDescription());
			LogManager.ShowLog("getRegDate : " + (domain.getRegDate()).ToString());
			LogManager.ShowLog("getRegUser : " + domain.getRegUser());
		}

		if (game != null && IsLog) {
			LogManager.ShowLog("WmGateGame");
			LogManager.ShowLog("getCode : " + game.getCode());
			LogManager.ShowLog("getName : " + game.getName());
			LogManager.ShowLog("getGameDescription : " + game.getGameDescription());
			LogManager.ShowLog("getRegDate : " + (game.getRegDate()).ToString());
			LogManager.ShowLog("getRegUser : " + game.getRegUser());
		}

		if (gameDomain != null && IsLog) {
			LogManager.ShowLog("WmGateGameDomain");
			LogManager.ShowLog("getGameCode : " + gameDomain.getGameCode());
			LogManager.ShowLog("getGameName : " + gameDomain.getGameName());
			LogManager.ShowLog("getGameDomain : " + gameDomain.getGameDomain());
			LogManager.ShowLog("getGameId : " + gameDomain.getGameId());
			LogManager.ShowLog("getAppStoreURL : " + gameDomain.getAppStoreURL());
			LogManager.ShowLog("getTStoreURL : " + gameDomain.getTStoreURL());
			LogManager.ShowLog("getGoogleStoreURL : " + gameDomain.getGoogleStoreURL());
			LogManager.ShowLog("getUrlScheme : " + gameDomain.getUrlScheme());
			LogManager.ShowLog("getWebGameCode : " + gameDomain.getWebGameCode());
			LogManager.ShowLog("getGamePageURL : " + gameDomain.getGamePageURL());
			LogManager.ShowLog("isUseAppStore : " + gameDomain.isUseAppStore());
			LogManager.ShowLog("isUseTStore : " + gameDomain.isUseTStore());
			LogManager.ShowLog("isUseAppStore : " + gameDomain.isUseAppStore());
			LogManager.ShowLog("isUseGoogleStore : " + gameDomain.isUseGoogleStore());
			LogManager.ShowLog("isAuthByCyronex : " + gameDomain.isAuthByCyronex());
			LogManager.ShowLog("isAuthByKakao : " + gameDomain.isAuthByKakao());
			LogManager.ShowLog("isAuthByTwitter : " + gameDomain.isAuthByTwitter());
			LogManager.ShowLog("isAuthByFacebook : " + gameDomain.isAuthByFacebook());
			LogManager.ShowLog("getRegDate : " + (gameDomain.getRegDate()).ToString());
			LogManager.ShowLog("getRegUser : " + gameDomain.getRegUser());
		}

		if (maintenance != null)
		{
			if (IsLog)
			{
				LogManager.ShowLog("WmGateMaintenance");
				LogManager.ShowLog("getMaintenanceId : " + maintenance.getMaintenanceId());
				LogManager.ShowLog("getReason : " + maintenance.getReason());
				LogManager.ShowLog("getDomain : " + maintenance.getDomain());
				LogManager.ShowLog("getGameCode : " + maintenance.getGameCode());
				LogManager.ShowLog("getBeginDate : " + (maintenance.getBeginDate()).ToString());
				LogManager.ShowLog("getEndDate : " + (maintenance.getEndDate()).ToString());
				LogManager.ShowLog("getType : " + maintenance.getType());
				LogManager.ShowLog("getRange : " + maintenance.getRange());
				LogManager.ShowLog("getStatus : " + maintenance.getStatus());
				LogManager.ShowLog("getRegDate : " + (maintenance.getRegDate()).ToString());
				LogManager.ShowLog("getRegUser : " + maintenance.getRegUser());
			}
			
			// The popup is raised only when Instance exists. Otherwise the maintenance is just
			// logged, and the method still returns without downloading.
			if (IsAssetExist)
			{
			
				bMaintenance = true;
				WmGateMaintenance.WmGateMaintenanceType Maintenance_Type = maintenance.getType ();
				DateTime Maintenance_Enddate = maintenance.getEndDate ();
				string Maintenance_Year = Maintenance_Enddate.Year.ToString ();
				string Maintenance_Month = Maintenance_Enddate.Month.ToString ();
				string Maintenance_Day =  Maintenance_Enddate.Day.ToString ();
				string Maintenance_Hour = Maintenance_Enddate.Hour.ToString ();
				string Maintenance_Minute = Maintenance_Enddate.Minute.ToString ();
				string Maintenance_Debug = maintenance.getType ().ToString ();

				// Maintenance types other than regular and temporary leave this empty. The popup
				// then begins with blank lines followed by the time.
				string Scheduled_Maintenance_Text = string.Empty;

				if (maintenance.getType () == WmGateMaintenance.WmGateMaintenanceType.WM_GATE_MAINTENANCE_TYPE_REGULAR) {
					switch (StringDictionary.LanguageCode) {
						case "en": { Scheduled_Maintenance_Text = "Performing\u00A0regular\u00A0maintenance."; }break;
						case "fr": { Scheduled_Maintenance_Text = "Vérification\u00A0du\u00A0serveur."; }break;
						case "it": { Scheduled_Maintenance_Text = "Ispezione\u00A0del\u00A0server."; }break;
						case "de": { Scheduled_Maintenance_Text = "Der Server wird überprüft."; }break;
						case "es": { Scheduled_Maintenance_Text = "Inspeccionando el servidor."; }break;
						case "pt": { Scheduled_Maintenance_Text = "Inspecionando\u00A0o\u00A0servidor."; }break;
						case "br": { Scheduled_Maintenance_Text = "Inspecionando\u00A0o\u00A0servidor."; }break;
						case "ru": { Scheduled_Maintenance_Text = "Идёт\u00A0проверка\u00A0сервера."; }break;
						case "tr": { Scheduled_Maintenance_Text = "Sunucu\u00A0\u00A0denetleniyor."; }break;
						default: { Scheduled_Maintenance_Text = "Performing\u00A0regular\u00A0maintenance."; }break;
					}
				} else if (maintenance.getType () == WmGateMaintenance.WmGateMaintenanceType.WM_GATE_MAINTENANCE_TYPE_TEMPORARY) {
					switch (StringDictionary.LanguageCode) {
						case "en": { Scheduled_Maintenance_Text = "Performing\u00A0temporary\u00A0maintenance."; }break;
						case "fr": { Scheduled_Maintenance_Text = "Maintenance\u00A0temporaire\u00A0en cours."; }break;
						case "it": { Scheduled_Maintenance_Text = "Manutenzione\u00A0temporanea\u00A0in atto."; }break;
						case "de": { Scheduled_Maintenance_Text = "Eine temporäre Wartung wird durchgeführt."; }break;
						case "es": { Scheduled_Maintenance_Text = "Se están realizando tareas de mantenimiento"; }break;
						case "pt": { Scheduled_Maintenance_Text = "Executando\u00A0manutenção\u00A0temporária."; }break;
						case "br": { Scheduled_Maintenance_Text = "Executando\u00A0manutenção\u00A0temporária."; }break;
						case "ru": { Scheduled_Maintenance_Text = "Идут\u00A0временные\u00A0технические\u00A0работы."; }break;
						case "tr": { Scheduled_Maintenance_Text = "Geçici\u00A0bakım\u00A0yapılıyor."; }break;
						default: { Scheduled_Maintenance_Text = "Performing\u00A0temporary\u00A0maintenance."; }break;
					}
				}
				string Scheduled_Maintenance_Time = string.Empty;
				switch (StringDictionary.LanguageCode) {
					case "en": { Scheduled_Maintenance_Time = "Expected\u00A0inspection\u00A0completion\u00A0time\n\n[FFFF5A]{1}/{2}/{0} {3}:{4}[-]"; } break;
					case "fr": { Scheduled_Maintenance_Time = "Fin\u00A0de vérification\u00A0prévue\n\n[FFFF5A]{1}/{2}/{0} {3}:{4}[-]"; } break;
					case "it": { Scheduled_Maintenance_Time = "Orario\u00A0previsto\u00A0fine\u00A0ispezione\n\n[FFFF5A]{1}/{2}/{0} {3}:{4}[-]"; } break;
					case "de": { Scheduled_Maintenance_Time = "Voraussichtliches Ende der Überprüfung.\n\n[FFFF5A]{1}/{2}/{0} {3}:{4}[-]"; } break;
					case "es": { Scheduled_Maintenance_Time = "Tiempo previsto de duración de la inspección\n\n[FFFF5A]{1}/{2}/{0} {3}:{4}[-]"; } break;
					case "pt": { Scheduled_Maintenance_Time = "Tempo\u00A0estimado\u00A0de\u00A0conclusão\u00A0de\u00A0inspeção\n\n[FFFF5A]{1}/{2}/{0} {3}:{4}[-]"; } break;
					case "br": { Scheduled_Maintenance_Time = "Tempo\u00A0estimado\u00A0de\u00A0conclusão\u00A0de\u00A0inspeção\n\n[FFFF5A]{1}/{2}/{0} {3}:{4}[-]"; } break;
					case "ru": { Scheduled_Maintenance_Time = "Ожидаемое\u00A0время\u00A0окончания\u00A0проверки\n\n[FFFF5A]{1}/{2}/{0} {3}:{4}[-]"; } break;
					case "tr": { Scheduled_Maintenance_Time = "Tahmini\u00A0bakım\u00A0tamamlanma\u00A0süresi\n\n[FFFF5A]{1}/{2}/{0} {3}:{4}[-]"; } break;
					default: { Scheduled_Maintenance_Time = "Expected\u00A0inspection\u00A0completion\u00A0time\n\n[FFFF5A]{1}/{2}/{0} {3}:{4}[-]"; } break;
				}
			
				// The template orders month {1}, day {2}, year {0}, then hour {3} and minute {4}.
				// The values come from plain ToString, so a minute of 5 renders as ":5" with no
				// zero padding.
				Scheduled_Maintenance_Time = string.Format(Scheduled_Maintenance_Time, Maintenance_Year, Maintenance_Month, Maintenance_Day, Maintenance_Hour, Maintenance_Minute);

				string strMsg = Scheduled_Maintenance_Text + "\n\n" + Scheduled_Maintenance_Time;
			
				if(DynamicFont != null)
				{
					//fixed dynamic font issue
					this.DynamicFont.dynamicFont.RequestCharactersInTexture(strMsg, DynamicFont.size, DynamicFont.dynamicFontStyle);
					
					//강제로 리랜더
					this.DynamicFont.MarkAsDirty();
				}

				ShowAssetBundlePopup(strMsg);

			} else {
				LogManager.ShowLog ("CyronexPackage::RefreshGateInfoCyronexSDK() - Maintenance JSON Object is NOT Exist!\n");
			}

			// Returning here skips StartDownloadAssetBundle, so loading stays halted behind the
			// maintenance popup.
			return;
		}
				
		bMaintenance = false;
		
		
		
		// Client info must be applied before StartDownloadAssetBundle, because it sets the web
		// server address the request posts to. It can also queue the update popup.
		if (IsAssetExist) {
			if(client != null)
			{
				if (IsLog) {
					LogManager.ShowLog("WmGateClient");
					LogManager.ShowLog("getGameCode : " + client.getGameCode());
					LogManager.ShowLog("getGameDomain : " + client.getGameDomain());
					LogManager.ShowLog("getMarket : " + client.getMarket());
					LogManager.ShowLog("getVersion : " + client.getVersion());
					LogManager.ShowLog("getOsType : " + client.getOsType());
					LogManager.ShowLog("getMarketUrl : " + client.getMarketUrl());
					LogManager.ShowLog("getMarketReviewUrl : " + client.getMarketReviewUrl());
					LogManager.ShowLog("getGameServerInfo : " + client.getGameServerInfo());
					LogManager.ShowLog("getPatchServerInfo : " + client.getPatchServerInfo());
					LogManager.ShowLog("getImageServerInfo : " + client.getImageServerInfo());
					LogManager.ShowLog("getRegUser : " + client.getRegUser());
					LogManager.ShowLog("getRegDate : " + (client.getRegDate()).ToString());
				}
				InitClientInfoFromCyronexGate(client);
			}
			else
			{
				LogManager.ShowLog ("CyronexPackage::RefreshGateInfoCyronexSDK() - client is NOT Exist!\n");
				if (EnableAssetBundleMessage == true) {
					AssetBundleMessage += "CyronexPackage::RefreshGateInfoCyronexSDK() - client is NOT Exist!\n";
				}
			}
		}
		
		if (IsAssetExist) {
			InitializeCyronexNotices();
		}

		// Reached only without maintenance. This starts phase one of Update's state machine.
		StartDownloadAssetBundle();
	}

	/// <summary>
	/// Ignored once GameScene has loaded. It sets the message, shows the confirm and cancel buttons
	/// only as requested, and localizes the confirm label. It always stops loading, and only
	/// OnLaterUpdate resumes it.
	/// </summary>
	public void ShowAssetBundlePopup(string strMsg, bool bShowconfirm = false, bool bShowCancle = false )
	{
		if (HasLoadedGameScene == true)
			return;

		ABPopupMsgLabel.text = strMsg;
		ABPopupCancleBtton.gameObject.SetActive(bShowCancle);
		ABPopupConfirmBtton.gameObject.SetActive(bShowconfirm);

		if(bShowconfirm == true)
		{
			switch (StringDictionary.LanguageCode) {
			case "en": { strMsg = "Confirm"; }break;
			case "fr": { strMsg = "Confirmer"; }break;
			case "it": { strMsg = "Conferma"; }break;
			case "de": { strMsg = "Bestätigen"; }break;
			case "es": { strMsg = "Confirmar"; }break;
			case "pt": { strMsg = "Confirmar"; }break;
			case "br": { strMsg = "Confirmar"; }break;
			case "ru": { strMsg = "Подтвердить"; }break;
			case "tr": { strMsg = "Onayla"; }break;
			default: { strMsg = "Confirm"; }break;
			}
			ABPopupConfirmBtnLabel.text = strMsg;
		}
		AssetBundlePopupPanel.gameObject.SetActive(true);
		IsLoadingStopped = true;
	}
	
	/// <summary>
	/// Opens the update link. The popup stays up and loading stays stopped.
	/// </summary>
	void OnPopupMsg_OK() {
		OnUpdateLatestVersion ();
	}
	/// <summary>
	/// Resumes loading and hides the popup. OnLaterUpdate also clears HasDownloadedAssetBundleInfo.
	/// </summary>
	void OnPopupMsg_Cancle()
	{
		OnLaterUpdate ();
		AssetBundlePopupPanel.gameObject.SetActive (false);
	}


	/// <summary>
	/// Empties the list and returns its new count, always 0.
	/// </summary>
	private int ClearRequest(List<string> saData)
	{
		saData.Clear();
		return saData.Count;
	}

	/// <summary>
	/// Appends "key=value" and returns the new count. For example, ("opc", 5) adds "opc=5".
	/// </summary>
	private int AddRequest(string strKey, int nValue, List<string> saData)
	{
		string szTemp = string.Empty;
		szTemp = strKey + "=" + nValue.ToString();
		saData.Add(szTemp);
		return saData.Count;
	}

	/// <summary>
	/// Joins the entries with '&amp;', so ["a=1", "b=2"] becomes "a=1&amp;b=2". When encrypting, it
	/// encrypts with EncryptKeyToken and URL-escapes the result as UTF-8. The UTF-8 byte round trip
	/// leaves the text unchanged.
	/// </summary>
	private string ConvertRequestString(List<string> saData)
	{
		string result = string.Empty;

		for( int i = 0; i < saData.Count; i ++)
		{
			string temp = saData[i];
			result += temp;

			if( saData.Count - 1 != i )
			{
				result += "&";
			}
		}
		if (IsUsingEncrypt == true) {
			// Encryption
			byte[] StringConvert = Encoding.UTF8.GetBytes (result);
			string firstEncryptedText = Encoding.UTF8.GetString (StringConvert);
			string encryptedText = string.Empty;
			encryptedText = Encrypt (firstEncryptedText);
			string newAES256URLEncrypted = WWW.EscapeURL (encryptedText, Encoding.UTF8);
			
			//전송시 필요한 URL 인코딩
			firstEncryptedText = newAES256URLEncrypted;
			result = firstEncryptedText;
				
			return result;
		}
		return result;
	}

	/// <summary>
	/// Splits on every character of the token, '&amp;' by default. Empty pieces are kept. The
	/// pieces are appended to arResult, and it always returns 0.
	/// </summary>
	private int ConvertResultString(string strResult, List<string> arResult, string sToken)
	{
		if (string.IsNullOrEmpty (sToken)) {
			sToken = "&";
		}

		char[] delimiter1 = sToken.ToCharArray ();
		string[] Nstring1 = null;
		
		Nstring1 = strResult.Split (delimiter1);
		
		foreach (string strEach in Nstring1) {
			arResult.Add(strEach);
		}
		
		return 0;
	}

	/// <summary>
	/// Splits each entry on the token and compares the key case-insensitively. The first matching
	/// key wins. Its value is returned only when the entry splits into exactly two parts. "k="
	/// gives one part and "k=a=b" gives three, so both return null, as does a missing key.
	/// </summary>
	private string GetResultString(string strKey, List<string> saData, string strToken = null)
	{
		if (strToken == null)
		{
			strToken = "=";
		}

		for(int index = 0; index < saData.Count; index++)
		{
			List<string> saResult = new List<string>();
			string strResult = (string)saData[index];
			Explode(strToken, strResult, saResult);

			string Key = (string)saResult[0];

			if(string.Compare(Key, strKey, true) == 0)
			{
				if(saResult.Count == 2)
				{
					string Value = (string)saResult[1];
					
					return Value;
				}
				else
				{
					return null;
				}
			}
		}
		
		return null;
	}
	
	/// <summary>
	/// Splits on any character of the token and drops empty parts. It returns the total count of
	/// saOut, including items already in it. Null or empty input adds nothing.
	/// </summary>
	private int Explode(string sToken, string sResult, List<string> saOut)
	{
		if (sResult == string.Empty || sResult == null)
		{
			return 0;
		}
		
		char[] delimiters = sToken.ToCharArray();
		string[] Nstring = null;

		Nstring = sResult.Split(delimiters, StringSplitOptions.RemoveEmptyEntries);

		foreach (string strEach in Nstring) {
			saOut.Add(strEach);
		}
		
		return saOut.Count;
	}

	#endregion

	#region Download AssetBundle and Start GameScene Methods
	
	/// <summary>
	/// True while Update is waiting out the retry delay. False while a request is outstanding and
	/// the timeout is counting.
	/// </summary>
	private bool IsNeedRequestAssetBundleInfoURL = false;
	/// <summary>
	/// Creates a fresh WebClient with no proxy and hooks the completion handler before sending. It
	/// resets the timeout timer. If the send fails at once, it shows the failure popup.
	/// </summary>
	private void StartDownloadAssetBundle()
	{
		WebClientForAssetBundleInfoRequest = new WebClient();
		WebClientForAssetBundleInfoRequest.Proxy = null;
		
		WebClientForAssetBundleInfoRequest.UploadValuesCompleted += new UploadValuesCompletedEventHandler(OnResponseAssetBundleInfoTextURL);
		
		ElapsedTimeOfRequestAssetBundleInfoURL = 0.0f;

		if(RequestAssetBundleInfoTextURL() == false)
		{
			IsEnableToRequestAssetBundleInfoURL = false;
			IsShowingServerAccessDisablePopupUI = true;
		}
	}

	private WebClient WebClientForAssetBundleInfoRequest = null;
	
	/// <summary>
	/// Counts the attempt, then posts one form field "req" holding the encoded "opc" request. Only
	/// WebException is caught and turned into false; other exceptions, such as a malformed address
	/// in new Uri, reach the caller. A true result only means the async post started.
	/// </summary>
	private bool RequestAssetBundleInfoTextURL()
	{
		CountOfRequestAssetBundleInfoURL++;
		
		LogManager.ShowLog("AssetBundleManager::RequestAssetBundleInfoTextURL()");
		
		//Fix WebServerURL is not "http:// ". Temporarily Patch.
		WebServerURL_ = "http://" + WebServerURL_;
		
		if(EnableAssetBundleMessage == true)
		{
			AssetBundleMessage = AssetBundleMessage + "RequestAssetBundleInfoTextURL( " + WebServerURL + " )\n";
		}
		
		List<string> saData = new List<string>();
		ClearRequest(saData);
		//create request
		
		AddRequest("opc", 90070175, saData);
		try
		{
			LogManager.ShowLog("AssetBundleManager::RequestAssetBundleInfoTextURL() - WClient.DownloadDataAsync() START!");
			LogManager.ShowLog("AssetBundleManager::RequestAssetBundleInfoTextURL() -uri :" + WebServerURL + "/?" + ConvertRequestString(saData));

			AssetBundleManager.Instance.AssetBundleMessage += "AssetBundleManager::RequestAssetBundleInfoTextURL() - WClient.DownloadDataAsync() START!\n";
			Uri uri = new Uri( WebServerURL );

			System.Collections.Specialized.NameValueCollection postData = new System.Collections.Specialized.NameValueCollection(); 
			postData["req"]  = ConvertRequestString(saData);

			if (uri == null) {
				LogManager.ShowLog("uri is Null");
			}
			
			if(EnableAssetBundleMessage == true)
			{
				AssetBundleMessage += "WebClientForAssetBundleInfoRequest.DownloadDataAsync( ";
				AssetBundleMessage += uri;
				AssetBundleMessage += " )\n";
			}
			
			WebClientForAssetBundleInfoRequest.UploadValuesAsync(uri, postData);

			LogManager.ShowLog("AssetBundleManager::RequestAssetBundleInfoTextURL() - WClient.DownloadDataAsync() END!");
		}
		catch(WebException webException)
		{
			LogManager.ShowLog("AssetBundleManager::RequestAssetBundleInfoTextURL() - WClient.DownloadDataAsync() Catch EXCEPTION!");

			if(EnableAssetBundleMessage == true)
			{
				AssetBundleMessage += "RequestAssetBundleInfoTextURL Failed! : ";
				AssetBundleMessage += webException.Message.ToString();
				AssetBundleMessage += "\n";
			}
            return false;
		}
        return true;
	}
	
	/// <summary>
	/// Handles the reply, possibly on a thread other than Update's. Cancelled replies change
	/// nothing. Errors and bad bodies put Update back into retry wait. A good body is unescaped,
	/// decrypted if needed and parsed as '&amp;'-separated key=value pairs: "resurl", "ismpl" and
	/// "mpl".
	/// </summary>
	private void OnResponseAssetBundleInfoTextURL(object sender, UploadValuesCompletedEventArgs arg)
	{
		if(arg.Cancelled == true)
		{
			if(EnableAssetBundleMessage == true)
			{
				AssetBundleMessage += "OnResponseAssetBundleInfoTextURL - CANCELLED!\n";
			}
			
			return;
		}
		
		if(arg.Error != null)
		{
			if(EnableAssetBundleMessage == true)
			{
				AssetBundleMessage += "OnResponseAssetBundleInfoTextURL - ERROR! : ";
				AssetBundleMessage += arg.Error.Message;
				AssetBundleMessage += "\nThis maybe caused by Encrypting State Mismatch! [ Client Encryption: ";
				AssetBundleMessage += IsUsingEncrypt.ToString();
				AssetBundleMessage += " ]\n";
			}
			
			HasDownloadedAssetBundleInfoURL = false;
			IsNeedRequestAssetBundleInfoURL = true;
			ElapsedTimeForRetryRequestAssetBundleInfoURL = 0.0f;
			ElapsedTimeOfRequestAssetBundleInfoURL = 0.0f;

			IsShowingServerAccessDisablePopupUI = true;
			
			return;
		}

		IsShowingServerAccessDisablePopupUI = false;
		byte[] result = arg.Result;
		
		if(result != null)
		{
			string ResultURL = Encoding.UTF8.GetString(result);

			ResultURL = WWW.UnEscapeURL(ResultURL);

			if(IsUsingEncrypt == true)
			{
				LogManager.ShowLog("AssetBundleManager::RequestAssetBundleInfoTextURL() - Decrypt START!");
				ResultURL = Decrypt(ResultURL);
				LogManager.ShowLog("AssetBundleManager::RequestAssetBundleInfoTextURL() - Decrypt END!");
			}

			// Rejects null, empty, or any text containing ".php". A failed decrypt returns null,
			// so it lands here too.
			if( ResultURL == null || ResultURL.Contains(".php") == true || ResultURL == string.Empty){

				LogManager.ShowLog("AssetBundleManager::RequestAssetBundleInfoTextURL() - ERROR : NULL String or has '.php'");

				if(EnableAssetBundleMessage == true)
				{
					AssetBundleMessage += "RequestAssetBundleInfoTextURL Failed! : ";
					AssetBundleMessage += ResultURL;
					AssetBundleMessage += "\n";					
				}
			
				HasDownloadedAssetBundleInfoURL = false;
				IsNeedRequestAssetBundleInfoURL = true;
				ElapsedTimeForRetryRequestAssetBundleInfoURL = 0.0f;
				ElapsedTimeOfRequestAssetBundleInfoURL = 0.0f;
				return;
			}
			
			List<string> Result = new List<string>();
			ConvertResultString(ResultURL, Result, null);
			
			AssetBundleInfoTextURL = GetResultString("resurl", Result);
			AssetBundleInfoTextURL = WWW.UnEscapeURL(AssetBundleInfoTextURL);
			LogManager.ShowLog("AssetBundleManager::RequestAssetBundleInfoTextURL() - AssetBundleInfoTextURL : " + AssetBundleInfoTextURL);
			
			// Example: "ismpl=1&mpl=A/B" stores "A\nB\n" as the limit message. It disables
			// requests and stops loading; Update then shows the popup.
			nLimitedResult = GetResultInt("ismpl", Result);
			if (nLimitedResult == 1) {
				IsEnableToRequestAssetBundleInfoURL = false;
				strLimitedLogin = GetResultString("mpl",Result);
				strLimitedLogin = WWW.UnEscapeURL(strLimitedLogin);
				strLimitedLogin = ConvertStringData(strLimitedLogin);
				bLimitedResult = true;
				IsLoadingStopped = true;
				IsEnableToRequestAssetBundleInfoURL = false;
				return;
			} else {
				bLimitedResult = false;
			}
			
			// An empty "resurl" leaves the request flag false. Update then keeps counting toward
			// the timeout, cancels, and goes to retry.
			if (AssetBundleInfoTextURL.Length > 0) {
				IsNeedRequestAssetBundleInfoURL = false;
				HasDownloadedAssetBundleInfoURL = true;
			}
		}
		else
		{
			LogManager.ShowLog("AssetBundleManager::RequestAssetBundleInfoTextURL() - ERROR : NULL");
			
			if(EnableAssetBundleMessage == true)
			{
				AssetBundleMessage += "AssetBundleInfoTextURL : Unknown\n";
				AssetBundleMessage += "UpdateLinkURL : Unknown\n";
				AssetBundleMessage += "ReviewBoardLinkURL : Unknown\n";
			}
			
			HasDownloadedAssetBundleInfoURL = false;
			IsNeedRequestAssetBundleInfoURL = true;
			ElapsedTimeForRetryRequestAssetBundleInfoURL = 0.0f;
			ElapsedTimeOfRequestAssetBundleInfoURL = 0.0f;
		}
	}
	/// <summary>
	/// Acts only when the gate status asked for an update. It shows the update popup with confirm,
	/// and with cancel unless the update is forced. It clears the flag so the popup appears once
	/// and returns true. The version strings are only logged.
	/// </summary>
	private bool CheckClientVersion(WmGateClient client)
	{
		if(client == null)
			return false;
		
		if (IsNeedUpdateLatestVersionByCyronex == true) {
			string sClientVersion = client.getVersion(); 
			if (EnableAssetBundleMessage == true) {
				AssetBundleMessage = AssetBundleMessage + "Latest Client Version Text(Resource): [ " + sClientVersion + " ]\n";
			}
			
			if (EnableAssetBundleMessage == true) {
				AssetBundleMessage = AssetBundleMessage + "Latest Client Version(Resource): [ " + sClientVersion + " ]\n";
				AssetBundleMessage = AssetBundleMessage + "This Client Version is [ " + ClientVersion + " ]\n";
			}
			
			if (IsNeedUpdateLatestVersionByCyronex) {
				string strMsg = "An updated version is now avilable";
				switch( StringDictionary.LanguageCode ){
				case "en": { strMsg = "An updated version is now available"; }break;
				case "fr": { strMsg = "Une version mise à jour est maintenant disponible";}break;
				case "it": { strMsg = "Una versione aggiornata è ora disponibile"; }break;
				case "de": { strMsg = "Eine aktualisierte Version ist jetzt verfügbar."; }break;
				case "es": { strMsg = "Hay una nueva versión disponible"; }break;
				case "pt": { strMsg = "Uma versão atualizada está agora disponível";}break;
				case "br": { strMsg = "Uma versão atualizada está agora disponível";}break;
				case "ru": { strMsg = "Для игры вышло обновление";}break;
				case "tr": { strMsg = "Güncellenmiş sürüm hazır";}break;
				default: { strMsg = "An updated version is now available"; }break;
				}
				ShowAssetBundlePopup(strMsg, true, !IsNeedForceUpdateLatestVersionByCyronex );
				ABPopupConfirmBtton.gameObject.SetActive(true);
				IsNeedUpdateLatestVersionByCyronex = false;

            return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Runs once, since it clears its own guard after starting the downloads.
	/// </summary>
	private void CheckForAssetBundleInfoText()
	{
		if(EnableAssetBundleMessage == true)
		{
			AssetBundleMessage += "CheckForAssetBundleInfoText()\n";
		}
		
		StartDownloadAssetBundles();
		
		IsNeedCheckAssetBundleInfoText = false;
	}

	private void StartDownloadAssetBundles()
	{
		if(EnableAssetBundleMessage == true)
		{
			AssetBundleMessage += "StartDownloadAssetBundles()\n";
		}
		
		string[] AssetBundleInfoTextLines = AssetBundleInfoText.Split('\n');

		int TextLength = AssetBundleInfoTextLines.Length;
		//Line[0] is comment for data in first line.

		if(TextLength > 0)
		{
			int LinesPerAssetBundle = 4;
			
			//Line[0] is Comment.
			int TotalNumberOfAssetBundles = (TextLength - 1) / LinesPerAssetBundle;
			
			for(int bundleNumber = 0; bundleNumber < TotalNumberOfAssetBundles; bundleNumber++)
			{
				AssetBundleInfo AB_Info = new AssetBundleInfo();
				AB_Info.AssetBundleName = AssetBundleInfoTextLines[bundleNumber * LinesPerAssetBundle + 1];
				AB_Info.AssetBundleURL = AssetBundleInfoTextLines[bundleNumber * LinesPerAssetBundle + 2];
				// int.Parse accepts a trailing '\r' because surrounding white space is allowed. A
				// non-numeric version throws FormatException.
				AB_Info.AssetBundleVersion = int.Parse(AssetBundleInfoTextLines[bundleNumber * LinesPerAssetBundle + 4]);
				
				//Network Message의 끝에 딸려나오는 특수문자('\r' = Carriage Return) 제거용.
				AB_Info.AssetBundleName = AB_Info.AssetBundleName.TrimEnd(new char[] {'\r'});
				AB_Info.AssetBundleURL = AB_Info.AssetBundleURL.TrimEnd(new char[] {'\r'});
				
				AssetBundleInfoList[AB_Info.AssetBundleName] = AB_Info;
			}
		}
		// Polling is turned on before the coroutine starts, so the first Update after this tracks
		// progress.
		IsNeedCheckAssetBundleDownload = true;

		DownloadAssetBundle();
	}
	/// <summary>
	/// Shows the average progress. For example, two bundles at 1.0 and 0.5 give a slider value of
	/// 0.75 and "75%". With an empty list, nothing counts as missing, so completion is reported at
	/// once.
	/// </summary>
	private void CheckForAssetBundleDownload()
	{
		int AssetBundleCount = 0;
		float ProgressBarValue = 0.0f;

		bool IsAllDownloaded = true;
		
		foreach(var AssetBundle in AssetBundleInfoList)
		{
			if(AssetBundle.Value.HasDownloaded == true)
			{
				AssetBundleCount++;
			}
			else
			{
				IsAllDownloaded = false;
			}
			
			ProgressBarValue += AssetBundle.Value.DownloadProgress;
		}
		
		if (ProgressBarUI) {
            ProgressBarUI.sliderValue = ProgressBarValue / AssetBundleInfoList.Count;
            if (DownloadPercentageLabelUI) {
                int percentageValue = (int)(100 * ProgressBarUI.sliderValue);
                DownloadPercentageLabelUI.text = percentageValue.ToString () + "%";
            }
        } 

		if (IsAllDownloaded == true) 
        {
			if (EnableAssetBundleMessage == true) 
            {
				AssetBundleMessage += "CheckForAssetBundleDownload() - It has Compeleted All AssetBundle Download.\n";
			}
			
			IsNeedCheckAssetBundleDownload = false;
			HasCompletedUpdate = true;
		}
	}
	
	/// <summary>
	/// Loads by scene name. This object survives the switch, and setting the flag stops all
	/// loading-scene work in Update and OnGUI.
	/// </summary>
	private void LoadGameScene()
	{
		LogManager.ShowLog ("AssetBundleManager::LoadGameScene()");
		
		if (EnableAssetBundleMessage == true) {
			AssetBundleMessage += "LoadGameScene()\n";
		}
		
		Application.LoadLevel ("GameScene");	
		
		HasLoadedGameScene = true;
	}
	
	/// <summary>
	/// Fetches the info text from the URL the server returned. On failure it shows the connection
	/// popup, and a null text also turns bundles off. On success it stores the text and sets the
	/// flag that moves Update into phase three.
	/// </summary>
	private System.Collections.IEnumerator DownloadAssetBundleInfoText()
	{
		LogManager.ShowLog("AssetBundleManager::DownloadAssetBundleInfoText() - URL: " + AssetBundleInfoTextURL);
		
		if(EnableAssetBundleMessage == true)
		{
			AssetBundleMessage += "START - DownloadAssetBundleInfoText( ";
			AssetBundleMessage += AssetBundleInfoTextURL;
			AssetBundleMessage += " )\n";
		}
		
		WWW www = new WWW(AssetBundleInfoTextURL);
		
		yield return www;
		
		if(www.text == null)
		{
			if(EnableAssetBundleMessage == true)
			{
				AssetBundleMessage += "It Failed to Download AssetBundle Info.\n";
				
				if(www.error != null)
				{
					AssetBundleMessage += www.error;
					AssetBundleMessage += "\n";
				}
			}

			IsShowingServerAccessDisablePopupUI = true;
			
			UseAssetBundle = false;
			
			yield break;
		}
		
		if(www.error != null)
		{
			AssetBundleMessage += www.error;
			AssetBundleMessage += "\n";
			
			IsShowingServerAccessDisablePopupUI = true;
			
			yield break;
		}
		
		AssetBundleInfoText = www.text;
		HasDownloadedAssetBundleInfo = true;
		
		www.Dispose();
		
		if(EnableAssetBundleMessage == true)
		{
			AssetBundleMessage += "END - DownloadAssetBundleInfoText()\n";
		}
	}

	/// <summary>
	/// Starts the coroutine and returns at once. Progress is observed through DownloadProgress and
	/// HasDownloaded.
	/// </summary>
	private void DownloadAssetBundle()
	{
		LogManager.ShowLog("DownloadAssetBundle()");

		StartCoroutine(OnDownloadAssetBundle());
	}

	/// <summary>
	/// Downloads the bundles one after another. With caching on, it first waits for Caching.ready.
	/// Each successful bundle is unloaded right away with its objects, so this pass only fills the
	/// cache; LoadResourceOfAssetBundle loads from the cache later.
	/// </summary>
	private IEnumerator OnDownloadAssetBundle()
	{
		LogManager.ShowLog("OnDownloadAssetBundle()");

        foreach (var assetBundleInfo in AssetBundleInfoList.Values)
		{
			if(EnableAssetBundleMessage == true)
			{
				AssetBundleMessage += "START - DownloadAssetBundle( ";
				AssetBundleMessage += assetBundleInfo.AssetBundleName;
				AssetBundleMessage += ", ";
				AssetBundleMessage += assetBundleInfo.AssetBundleURL;
				AssetBundleMessage += ", ";
				AssetBundleMessage += assetBundleInfo.AssetBundleVersion;
				AssetBundleMessage += " )\n";
			}
			
			WWW www = null;
		
			if(UseLocalCacheForDownload == true)
			{
				while(Caching.ready == false)
				{
					LogManager.ShowLog("Caching is not ready");
					yield return null;
				}
				www = WWW.LoadFromCacheOrDownload(assetBundleInfo.AssetBundleURL, assetBundleInfo.AssetBundleVersion);
			}
			else
			{
				www = new WWW(assetBundleInfo.AssetBundleURL);
			}
			
			while(www != null && !www.isDone)
			{
				assetBundleInfo.DownloadProgress = www.progress;
				
				yield return null;
			} 

			// A failure stops the loop, so later bundles are never tried. HasDownloaded stays
			// false, loading never completes, and the popup stops the state machine.
			if(www.assetBundle == null)
			{
				if(EnableAssetBundleMessage == true)
				{
					AssetBundleMessage += "It Failed to Download AssetBundle[ ";
					AssetBundleMessage += assetBundleInfo.AssetBundleName;
					AssetBundleMessage += " ]!\n";
					
					if(www.error != null)
					{
						AssetBundleMessage += www.error;
						AssetBundleMessage += "\n";
					}
				}
				
				UseAssetBundle = false;
                IsShowingServerAccessDisablePopupUI = true;
				
				break;
			}
			else
			{
				if(www.error != null)
				{
					AssetBundleMessage += www.error;
					AssetBundleMessage += "\n";
					UseAssetBundle = false;
					IsShowingServerAccessDisablePopupUI = true;
					
					break;
				}
				
				assetBundleInfo.DownloadProgress = 1.0f;
				assetBundleInfo.AssetBundleData = www.assetBundle;
				assetBundleInfo.AssetBundleData.Unload(true);
				assetBundleInfo.AssetBundleData = null;
				assetBundleInfo.HasDownloaded = true;
				
				www.Dispose();

				if(EnableAssetBundleMessage == true)
				{
					AssetBundleMessage += "END - DownloadAssetBundle( ";
					AssetBundleMessage += assetBundleInfo.AssetBundleName;
					AssetBundleMessage += " )\n";
				}
			}
		}
	}
	
	private void OnUpdateLatestVersion()
	{
		Application.OpenURL(UpdateLinkURL);
	}

	/// <summary>
	/// Resumes Update by clearing IsLoadingStopped. It also clears HasDownloadedAssetBundleInfo,
	/// which keeps phase three from parsing the info text until it is set again.
	/// </summary>
	private void OnLaterUpdate()
	{
		LogManager.ShowLog("OnLaterUpdate()");
		
		HasDownloadedAssetBundleInfo = false;
		
		IsLoadingStopped = false;
	}

	private void OnQuit()
	{
	}

	/// <summary>
	/// Starts a fresh notice queue for each gate refresh.
	/// </summary>
	private void InitializeCyronexNotices()
	{
		CyronexGateNoticeDisplayIndex = 0;
		CyronexGateNoticeTextList.Clear();
	}

	/// <summary>
	/// Queues the notice, stops loading and shows the next queued notice through OnProcessNotice.
	/// </summary>
	private void NextContentsNoticesFromCyronexGate(string strMsg)
	{
		IsLoadingStopped = true;
		
		CyronexGateNoticeTextList.Add(strMsg);
		
		if(EnableAssetBundleMessage == true)
		{
			AssetBundleMessage = AssetBundleMessage + "RefreshGateInfoCyronexSDK() - Notice : " + strMsg + "\n";
		}
		
		if( IsLoadingStopped == true )
		{
			OnProcessNotice();
		}
	}
	
	/// <summary>
	/// Shows the next unshown notice with a confirm button and advances the index. Once every
	/// notice has been shown, it hides the confirm button. It does nothing after the game is
	/// finished.
	/// </summary>
	private void OnProcessNotice()
	{
		if( IsFinishGame == true )
			return;
		if( CyronexGateNoticeDisplayIndex < CyronexGateNoticeTextList.Count )
		{
			ShowAssetBundlePopup(CyronexGateNoticeTextList[CyronexGateNoticeDisplayIndex],true);
			CyronexGateNoticeDisplayIndex++;
		}
		else
		{
			ABPopupConfirmBtton.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Reads the first line of the settings file under persistentDataPath. A non-empty line that
	/// differs from the current code is applied. It returns true whenever the file exists, so an
	/// empty file still skips the system-language mapping.
	/// </summary>
	private bool LoadLangauge() 
	{
		System.IO.FileInfo fileInfo = new System.IO.FileInfo(Application.persistentDataPath + "/SettingLangauge.txt");
		
		if( fileInfo.Exists == true ) 
		{
			System.IO.StreamReader inputStream = fileInfo.OpenText();
			{
				string szLangauge = inputStream.ReadLine();
				
				if( !string.IsNullOrEmpty( szLangauge ) && szLangauge != StringDictionary.LanguageCode )
				{
					PrivetorInfo.Language = szLangauge;	
					StringDictionary.LanguageCode = szLangauge;
				}
			}
			inputStream.Close();
			return true;
		}
		return false;
	}
	/// <summary>
	/// Overwrites the settings file with the current language code. LoadLangauge reads it on the
	/// next launch.
	/// </summary>
	public void SaveLangauge() 
	{    
		System.IO.StreamWriter outStream = new System.IO.StreamWriter(Application.persistentDataPath + "/SettingLangauge.txt");
		
		outStream.WriteLine(StringDictionary.LanguageCode);
		
		outStream.Flush();
		outStream.Close();
	}
	/// <summary>
	/// Stores the patch link first. If an update is already pending, it returns before touching
	/// anything else. The status sets the update or force flags, or shows the end-of-service popup
	/// and returns. The game server info "web;p2p" fills both addresses, ignoring extra parts.
	/// Fewer than two parts are only logged. Finally it may raise the update popup.
	/// </summary>
	public void InitClientInfoFromCyronexGate(WmGateClient client)
	{
		LogManager.ShowLog("AssetbundleManager::InitClientInfoFromCyronexGate Fucntion");
		WmGateTypes.WmGateServiceStatus Status = client.getStatus ();
		LogManager.ShowLog ("AssetbundleManager::InitClientInfoFromCyronexGate Status : " + Status);
		UpdateLinkURL = client.getPatchServerInfo();
		if (IsNeedUpdateLatestVersionByCyronex) {
			return;
		}
		switch (Status) {
		case WmGateTypes.WmGateServiceStatus.WM_GATE_SERVICE_UPGRADE_RECOMMEND:
			IsNeedUpdateLatestVersionByCyronex = true;
			IsNeedForceUpdateLatestVersionByCyronex = false;
			break;
		case WmGateTypes.WmGateServiceStatus.WM_GATE_SERVICE_UPGRADE_ESSENTIAL:
			IsNeedUpdateLatestVersionByCyronex = true;
			IsNeedForceUpdateLatestVersionByCyronex = true;
			break;
		case WmGateTypes.WmGateServiceStatus.WM_GATE_SERVICE_FINISHED:
			ShowAssetBundlePopup("Finish Service");
			return;
		default:break;
		}
		string strServerUrl = string.Empty;
		strServerUrl = client.getGameServerInfo ();
		
		if (!string.IsNullOrEmpty(strServerUrl)) {
			string[] ServerUrlSplit = strServerUrl.Split(';');
			LogManager.ShowLog("AssetbundleManager::InitClientInfoFromCyronexGate Fucntion = > strServerUrl is Not nullptr");


			AssetBundleMessage = AssetBundleMessage + "Get Server Url : " + strServerUrl + "\n";
			AssetBundleMessage += "Game TargetServer : " + TargetServer + "\n";
			
			if (ServerUrlSplit.Length >= 2) {
				LogManager.ShowLog ("Cyronex_WebServerURL : " + ServerUrlSplit [0]);
				LogManager.ShowLog ("Cyronex_WebP2PServerIP : " + ServerUrlSplit [1]);
				WebServerURL_ = ServerUrlSplit [0];
				P2PServerURL_ = ServerUrlSplit [1];
			} else {
				AssetBundleMessage += "GameServerDomain Lenth > " + ServerUrlSplit.Length.ToString() + " \n";
			}
		}

		if (CheckClientVersion(client) == true) 
		{
			LogManager.ShowLog("Need Client Update");
			return;
		}
	}
	
	
	
	/// <summary>
	/// Looks the key up as a string and parses it. A missing key or a non-numeric value gives 0, so
	/// "ismpl=abc" reads as 0.
	/// </summary>
	private int GetResultInt(string strKey, List<string> saData, string strToken = null)
	{
		if (strToken == null) {
			strToken = "=";
		}
		
		string strResult = GetResultString(strKey, saData, strToken);
		if (strResult != null) {
			int nTemp = 0;
			if (!int.TryParse(strResult, out nTemp)) {
				return 0;
			}
			return nTemp;
		}
		return 0;
	}
	/// <summary>
	/// Turns every '/' into a newline and ends every piece with one. "A/B" becomes "A\nB\n", and an
	/// empty string becomes "\n".
	/// </summary>
	public string ConvertStringData(string strResult)
	{
		string sToken = "/";
		char[] delimiter1 = sToken.ToCharArray();
		string[] Nstring1 = null;

		Nstring1 = strResult.Split(delimiter1);
		string LineBreakText = null;
		foreach (string strEach in Nstring1)
		{
			LineBreakText += strEach;

			LineBreakText += "\n";
		}
		return LineBreakText;
	}


	/// <summary>
	/// Accepts only types strictly between NONE and MAX. It uses the type as an index into
	/// m_GlobalMessageData and checks whether that table has the value as a key.
	/// </summary>
	public static bool CheckTypeGlobalValue(EGlobalMessageType eType, int nValue )
	{
		string sLeftString = string.Empty;

		if ((int)eType < (int)EGlobalMessageType.MAX) {
			if ((int)eType > (int)EGlobalMessageType.NONE) {
				return DataTable.Instance.m_GlobalMessageData [(int)eType].ContainsKey (nValue);
			}
		}

		return false;
	}
	/// <summary>
	/// Fills the type's placeholder from the value. {L} uses the denomination string, {V} the
	/// number, and the item types the localized name from DataTable. An unknown item id or type
	/// returns null. The nick then replaces {U}. If LEVEL gets a null denomination, {L} is left in
	/// place.
	/// </summary>
	public string ConvertArgumentForGlobalMessage(string strInput, EGlobalMessageType eType, string strUserNick, int nValue )
	{
		string strResultInput = strInput;

		switch (eType) {
		case EGlobalMessageType.LEVEL:
			string nGaplevel = GameManager.Instance.GetDenominationString (nValue);
			if(nGaplevel != null)
				strResultInput = strResultInput.Replace ("{L}", nGaplevel);
			break;
		case EGlobalMessageType.VICTORY:
			strResultInput = strResultInput.Replace ("{V}", nValue.ToString());
			break;
		case EGlobalMessageType.AIRCRAFTE:
			if( DataTable.Instance.m_mapItemFighter.ContainsKey(nValue) )
			{
				string AirCraftName = StringDictionary.GetString( DataTable.Instance.m_mapItemFighter[nValue].NameID );
				strResultInput = strResultInput.Replace( "{F}", AirCraftName );
			}
			else
				return null;
			break;
		case EGlobalMessageType.TURRET:
			if( DataTable.Instance.m_mapTurretData.ContainsKey( nValue ) )
			{
				string TurretName = StringDictionary.GetString( DataTable.Instance.m_mapTurretData[nValue].NameID );
				strResultInput = strResultInput.Replace( "{W}", TurretName );
			}
			else
				return null;
			break;
		case EGlobalMessageType.SKIN:
			if( DataTable.Instance.m_AllSkinData.ContainsKey( nValue ) )
			{
				string SkinName = StringDictionary.GetString( DataTable.Instance.m_AllSkinData[nValue].NameID );
				strResultInput = strResultInput.Replace( "{S}", SkinName );
			}
			else
				return null;
			break;
		case EGlobalMessageType.PILOTCARD:
			if( DataTable.Instance.m_mapItemPilotCardData.ContainsKey( nValue ) )
			{
				string PillotCardName = StringDictionary.GetString( DataTable.Instance.m_mapItemPilotCardData[nValue].NameID );
				strResultInput = strResultInput.Replace( "{P}", PillotCardName );
			}
			else
				return null;
			break;
		default:
			return null;
		}
		
		//player Nick tag
		strResultInput = strResultInput.Replace ("{U}", strUserNick);

		return strResultInput;
	}
	/// <summary>
	/// Each stat is divided by 1000, then 0.17 is added for values or 0.07 for times, before
	/// formatting. For example, BoosterPct 250 gives 0.25 + 0.17 = 0.42. Finally '/' is turned into
	/// line breaks.
	/// </summary>
	public string ConvertArgForSkillString(PilotCardData pCardData, string strInput)
	{
		string strResultInput = strInput;
		
		// 공식 변수 대입.
		int pIndex = pCardData.PCardLv;
		float fFxPoint = 1000.0f;
		float fValueOffset = 0.17f;
		float fTimeOffset = 0.07f;


		strResultInput = strResultInput.Replace("{bstpct}", WWUtil.GetDecimal(pCardData.BoosterPct / fFxPoint + fValueOffset));
		strResultInput = strResultInput.Replace("{bstsec}", WWUtil.GetDecimal(pCardData.BoosterTime / fFxPoint + fTimeOffset));
		strResultInput = strResultInput.Replace("{bst}", WWUtil.GetDecimal(pCardData.Booster / fFxPoint + fValueOffset));
		strResultInput = strResultInput.Replace("{hddpct}", WWUtil.GetDecimal(pCardData.HitDMGDecPct / fFxPoint + fValueOffset));
		strResultInput = strResultInput.Replace("{hddsec}", WWUtil.GetDecimal(pCardData.HitDMGDecTime / fFxPoint + fTimeOffset));
		strResultInput = strResultInput.Replace("{hdd}", WWUtil.GetDecimal(pCardData.HitDMGDec / fFxPoint + fValueOffset));
		strResultInput = strResultInput.Replace("{wdupct}", WWUtil.GetDecimal(pCardData.WDamageUpPct / fFxPoint + fValueOffset));
		strResultInput = strResultInput.Replace("{wdusec}", WWUtil.GetDecimal(pCardData.WDamamageUpTime / fFxPoint + fTimeOffset));
		strResultInput = strResultInput.Replace("{wdu}", WWUtil.GetDecimal(pCardData.WDamageUp / fFxPoint + fValueOffset));
		strResultInput = strResultInput.Replace("{mdupct}", WWUtil.GetDecimal(pCardData.MDamageUpPct / fFxPoint + fValueOffset));
		strResultInput = strResultInput.Replace("{mdusec}", WWUtil.GetDecimal(pCardData.MDamageUpTime / fFxPoint + fTimeOffset));
		strResultInput = strResultInput.Replace("{mdu}", WWUtil.GetDecimal(pCardData.MDamageUp / fFxPoint + fValueOffset));
		strResultInput = strResultInput.Replace("{wcppct}", WWUtil.GetDecimal(pCardData.WCriticalPctUpPct / fFxPoint + fValueOffset));
		strResultInput = strResultInput.Replace("{wcpsec}", WWUtil.GetDecimal(pCardData.WCriticalPctUpTime / fFxPoint + fTimeOffset));
		strResultInput = strResultInput.Replace("{wcp}", WWUtil.GetDecimal(pCardData.WCriticalPctUp / fFxPoint + fValueOffset));
		strResultInput = strResultInput.Replace("{hprpct}", WWUtil.GetDecimal(pCardData.HpRecoveryPct / fFxPoint + fValueOffset));
		strResultInput = strResultInput.Replace("{hprsec}", WWUtil.GetDecimal(pCardData.HpRecoveryTime / fFxPoint + fTimeOffset));
		strResultInput = strResultInput.Replace("{hpr}", WWUtil.GetDecimal(pCardData.HpRecovery / fFxPoint + fValueOffset));
		strResultInput = strResultInput.Replace("{hpd}", WWUtil.GetDecimal(pCardData.ConditionCost / fFxPoint + fValueOffset));

		
		strResultInput = ConvertStringData( strResultInput );
		return strResultInput;
	}

	/// <summary>
	/// Reward indexes "G", "M" and "L" fill only {drnum}. Any other index must parse as an item id
	/// found in m_mapItemBase; its localized name fills {pcarddr} and the count fills {drnum}.
	/// Otherwise it only logs and leaves the placeholders. '/' is converted to line breaks in every
	/// case.
	/// </summary>
	public string ConvertArgForDayRewardString(CItemPilotCard pCardData, string strInput)
	{
		string strResultInput = strInput;
		
		if( pCardData.PcardDayRewardIndex == "G" || pCardData.PcardDayRewardIndex == "M" ||pCardData.PcardDayRewardIndex == "L" )
		{
			strResultInput = strResultInput.Replace("{drnum}", pCardData.PcardDayRewardNum.ToString());
		}
		else
		{
			int Unlocked = 0;
			
			if( int.TryParse(pCardData.PcardDayRewardIndex, out Unlocked ) == true )
			{
				if( DataTable.Instance.m_mapItemBase.ContainsKey(Unlocked) )
				{
					//Unlocked Item Name
					string UnlockedItemName = StringDictionary.GetString( DataTable.Instance.m_mapItemBase[Unlocked].NameID );
					strResultInput = strResultInput.Replace("{pcarddr}", UnlockedItemName);
					
					strResultInput = strResultInput.Replace("{drnum}", pCardData.PcardDayRewardNum.ToString());
				}
				else
				{
					LogManager.ShowLog("ConvertArgForDayRewardStirng Function : Not Found Exception " + Unlocked);
					
				}
			}
			else
			{
				LogManager.ShowLog("ConvertArgForDayRewardString Function : Failed TryParse");
			}
		}

		strResultInput = ConvertStringData( strResultInput );
		return strResultInput;
		
	
	}
	#endregion
}
