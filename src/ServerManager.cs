/*
 * Handles the game's traffic with its web server, driven by Unity's Awake, Start and Update. Each
 * request method builds a list of "key=value" strings that starts with opc, uid, spc and cat, and
 * posts it through HttpRequestAsync under an opcode. The matching On handler splits the delimited
 * answer with Explode and GetResult* and writes the results into PlayerInfo, DataTable and the UI.
 * Update advances a once-per-second client clock for life recharge, rank countdown, server time
 * and deferred error reports. It also sends requests that were queued while the async client was
 * busy, polls game info in the lobby, and shows a protocol-mismatch notice once. Awake must run
 * before anything uses Instance, because it creates the singleton and both web clients.
 */
using System;
using System.Text;
using System.Net.Security;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Collections.Specialized;
using System.Security.Cryptography.X509Certificates;

using LitJson;
using UnityEngine;
using Nettention.Proud;

public partial class ServerManager : MonoBehaviour
{
	/// <summary>
	/// The local player's state. Answer handlers overwrite money, medal, inventory and ranks in it,
	/// and ClacClientTime reads Life every second, so it must be assigned before the first tick.
	/// </summary>
	public PlayerInfomation PlayerInfo;

	/// <summary>
	/// Set once the mismatch popup has been shown, so Update raises it at most once however long
	/// the mismatch lasts.
	/// </summary>
	private bool HasNoticedWebProtocolMismatch;
	private bool IsServerStop_;
	private bool HasGetDeviceToken;
	/// <summary>
	/// Starts true. Update reads it every frame, and while it is false the mismatch message is
	/// enabled. volatile makes a write from another thread visible to the main thread.
	/// </summary>
	private volatile bool IsLatestProtocolVersion = true;

	/// <summary>
	/// Incremented by UpdateDeviceTokenForNotification on each frame without a token. Counting
	/// stops once it reaches m_MaxCountOfRequestDeviceToken.
	/// </summary>
	private int m_CountOfRequestDeviceToken = 0;
	/// <summary>
	/// Keeps this placeholder text until SetAndroidRegisterID stores a real registration id.
	/// </summary>
	private string m_strDeviceToken = "NO_DEVICE_TOKEN";
	private int m_MaxCountOfRequestDeviceToken = 100;
	private volatile string m_strNotice = null;
	private volatile string m_strServerURL = null;
	private volatile float m_giftfuelInterval = 0f;

	/// <summary>
	/// Server Unix time in seconds. ClacClientTime adds 1 each tick only while it is nonzero, so 0
	/// means the server time has not been received yet.
	/// </summary>
	public ulong m_tmCurrentTime;
	public ulong m_tmRankResetTime = 0;
	/// <summary>
	/// Counted down by one per tick and checked against 0 first, so this unsigned value stops at 0
	/// and never wraps.
	/// </summary>
	public ulong m_tmRankResetRemainTime;
	public ulong m_tmVicResetTime = 0;
	/// <summary>
	/// Seconds until the next life is granted. ClacClientTime decrements it and refills it from
	/// m_LifeRechargeIntervalSec.
	/// </summary>
	public float m_tmChargeLifeTime = 0f;
	/// <summary>
	/// Added to the recharge timer each time a life is granted. With a value of 300, lives come 301
	/// ticks apart: one tick grants and refills, then 300 ticks count it down to 0.
	/// </summary>
	public ulong m_LifeRechargeIntervalSec = 0;

	public ulong nHttpReqTimeout;
	private volatile float m_switchInterval = 1f;
	private string _strDeviceUniqueId = string.Empty;
	private bool IsUsingEncrypt_ = true;
	public string m_strItemDataFileHash = null;
	public string m_strStringDataFileHash = null;
	public string m_strRewardDataFileHash = null;
	public string m_strSceneDataFileHash = null;
	public string m_strMatchingControlDataFileHash = null;
	public string m_strGlobalMessageDataFileHash = null;
	public string m_strSkinDataFileHash = null;
	public string m_strStageDataFileHash = null;
	public string m_strPilotCardDataFileHash = null;
	public string m_strNpcDataFileHash = null;

	public float m_tmCurrentWeek = 0;

#pragma warning disable 0219
	private bool IsUpgradeProcessing = false;

	/// <summary>
	/// Collects Time.deltaTime. ClacClientTime resets it to 0 (not to the overshoot) once it
	/// reaches 1, so a frame ending at 1.02 drops the extra 0.02.
	/// </summary>
	private float TimeProcess = 0f;
	/// <summary>
	/// Set by GetPlayerInfo when a login begins.
	/// </summary>
	private bool LoginStart = false;
	private bool bHttpRequest = false;
#pragma warning restore 0219
	/// <summary>
	/// Update checks WClientAsync with IsBusy and IsAnswerDue before it lets a queued request or a
	/// game-info poll go.
	/// </summary>
	WebDownload WClientAsync;
	WebDownload WClientSync;

	/// <summary>
	/// Assigned in Awake, so Instance returns null before then. If several objects awake, the last
	/// one is kept.
	/// </summary>
	private static ServerManager StaticInstance = null;

#pragma warning disable 0219
	private GameManager gameManagerInst = null;

	private bool IsEncryptedPart = true;
#pragma warning restore 0219

	// Requests kept by HttpRequestAsync while the async client was busy (answers are handed on
	// off the main thread, so the queue is a concurrent one).
	private ConcurrentQueue<Action> HttpRequestAsyncPending = new ConcurrentQueue<Action>();
	private float m_NextRefreshGameInfoTime = 0.0f;

	public int XmanKeypmoney;
	public int XmanKeypmedal;
	public int XmanKeyplevel;
	public int XmanKeypexp;
	public int XmanKeyphp;
	public int XmanKeyptur;
	public int XmanKeypair;

	/// <summary>
	/// Error-report flags with their texts. ClacClientTime clears each raised flag and sends at
	/// most one report of each kind per tick.
	/// </summary>
	private bool phperror = false;
	private string strphperrorResult = string.Empty;
	private bool defaulterror = false;
	private string strdefaulterrorResult = string.Empty;
	private int DogPlayerCnt = 0;
	/// <summary>
	/// Item id from the last BuyItem. OnBuyItem reads it to decide on a global message and then
	/// resets it to 0.
	/// </summary>
	private int nItemIndexPruchased = 0;
	private bool IsRegularLeagueSeasonEnd = false;

	//================================ 이니셜라이징, 업데이트 ==============================//
	private DateTime ServerTime = new DateTime();
	NameValueCollection post_data = new NameValueCollection();

	public bool IsServerStop
	{
		get
		{
			return IsServerStop_;
		}
		set
		{
			IsServerStop_ = value;
		}
	}

	public bool HasDeviceToken
	{
		get
		{
			return HasGetDeviceToken;
		}
		set
		{
			HasGetDeviceToken = value;
		}
	}

	public string DeviceToken
	{
		get
		{
			return m_strDeviceToken;
		}

		set
		{
			m_strDeviceToken = value;
		}
	}

	public float SwitchInterval
	{
		get
		{
			return m_switchInterval;
		}
	}

	public float GiftFuelInterval
	{
		get
		{
			return m_giftfuelInterval;
		}
	}

	public int LIMIT_APPFRIENDCOUNT
	{
		get
		{
			return 190;
		}
	}

	public string DeviceUniqueId
	{
		get
		{
			return _strDeviceUniqueId;
		}
		set
		{
			_strDeviceUniqueId = value;

		}
	}

	public bool IsUsingEncrypt
	{
		get
		{
			return IsUsingEncrypt_;
		}
		set
		{
			IsUsingEncrypt_ = value;
		}
	}

	public static ServerManager Instance
	{
		get
		{
			return StaticInstance;
		}
	}

	/// <summary>
	/// Unity runs every Awake of a loaded scene before any Start, so Instance and both clients
	/// exist before Start and Update use them. Neither client uses a proxy.
	/// </summary>
	void Awake()
	{
		StaticInstance = this;
		WClientAsync = new WebDownload();
		WClientAsync.Proxy = null; //proxy를 쓰지 않겠다.
		WClientSync = new WebDownload();
		WClientSync.Proxy = null; //proxy를 쓰지 않겠다.
	}


	//유니티가 실행되면 자동으로 1번 실행
	private void Start()
	{
		gameManagerInst = GameManager.Instance;

		// Unity's bool operator is false for a missing or destroyed manager. In that case the
		// encryption flag keeps its default of true.
		if (AssetBundleManager.Instance)
		{
			IsUsingEncrypt = AssetBundleManager.Instance.IsUsingEncrypt;
		}

		InitializeDeviceTokenForNotification();
	}

	private void InitializeDeviceTokenForNotification()
	{
	}

	/// <summary>
	/// Counts one attempt per frame while no token is held, fewer than 100 attempts have been
	/// counted, and the server is not stopped.
	/// </summary>
	private void UpdateDeviceTokenForNotification()
	{
		if(false == HasGetDeviceToken &&
			!(m_CountOfRequestDeviceToken >= m_MaxCountOfRequestDeviceToken) &&
			false == IsServerStop)
		{
			m_CountOfRequestDeviceToken++;
		}
	}

	/// <summary>
	/// Setting HasGetDeviceToken stops the per-frame counting in UpdateDeviceTokenForNotification.
	/// </summary>
	private void SetAndroidRegisterID(string strRegistID)
	{
		HasGetDeviceToken = true;
		m_strDeviceToken = strRegistID;

		GameManager.Instance.DisplayLog("Android DeviceToken = " + m_strDeviceToken);
	}
		
	/// <summary>
	/// The epoch is built with an unspecified kind, and ToLocalTime treats that kind as UTC, so the
	/// epoch is expressed in device-local time and dateTime is taken as local. In a UTC+9 zone,
	/// 1970-01-01 09:01 local gives 60. The cast drops fractional seconds.
	/// </summary>
	public long ConvertToTimestamp(DateTime dateTime)
	{
		TimeSpan span = dateTime - new DateTime(1970, 1, 1, 0, 0, 0, 0).ToLocalTime();
		return (long)span.TotalSeconds;
	}

	/// <summary>
	/// Adds the seconds to the same local-time epoch, so it undoes ConvertToTimestamp apart from
	/// the fraction that was dropped.
	/// </summary>
	public DateTime ConvertToDateTime(long timespamp)
	{
		System.DateTime dtDateTime = new DateTime(1970, 1, 1, 0, 0, 0, 0).ToLocalTime();
		dtDateTime = dtDateTime.AddSeconds(timespamp);
		return dtDateTime;
	}

	/// <summary>
	/// The clock is advanced first. At most one queued request leaves per frame, and the game-info
	/// poll waits until the queue is empty, so queued requests go before it.
	/// </summary>
	void Update()
	{
		ClacClientTime();
		// The requests made while the async client was busy were kept (HttpRequestAsync); they go
		// in turn, each once the client is free.
		Action pending;
		if (!WClientAsync.IsBusy && !WClientAsync.IsAnswerDue && HttpRequestAsyncPending.TryDequeue(out pending))
		{
			pending();
		}
		// The game's info (service flags, events, leagues; its answer lets the offer package's
		// request go) is polled in the lobby at its arrival and then once a minute, while the
		// async client is idle.
		if (Time.time >= m_NextRefreshGameInfoTime && HttpRequestAsyncPending.IsEmpty && !WClientAsync.IsBusy && !WClientAsync.IsAnswerDue
			&& GameManager.Instance.MainUI.LobbyUI && GameManager.Instance.MainUI.LobbyUI.gameObject.activeInHierarchy)
		{
			// The next poll time is set before the call, so the following poll waits 60 seconds
			// whatever RefreshGameInfo does.
			m_NextRefreshGameInfoTime = Time.time + 60.0f;
			RefreshGameInfo();
		}
		// The game message stays enabled on every frame while the mismatch lasts. The text is
		// appended and the popup opened only once.
		if(false == IsLatestProtocolVersion)
		{
			GameManager.Instance.EnableGameMessage = true;

			if(false == HasNoticedWebProtocolMismatch)
			{
				GameManager.Instance.GameMessage += "Web Server Protocol Mismatched!\n";

				// Notice to User
				GameManager.Instance.MainUI.StartBigPopupUIByServerManager(
					"WebProtocolMismatch",
					"웹 서버와의 통신 규약이 맞지 않습니다.",
					false,
					null,
					null,
					string.Empty);

				HasNoticedWebProtocolMismatch = true;
			}
		}

		if(false == IsServerStop)
		{
			UpdateDeviceTokenForNotification();
		}
	}

	/// <summary>
	/// Runs its body at most once per frame, once a second of frame time has built up, in this
	/// order: life recharge, rank countdown, server time, then deferred error reports.
	/// </summary>
	private void ClacClientTime()
	{
		TimeProcess += Time.deltaTime;
		if(TimeProcess >= 1.0f)
		{
			TimeProcess = 0f;

			// At or above maxfuel the timer is zeroed. The first tick after Life drops below the
			// maximum therefore grants a life at once.
			if(PlayerInfo.Life >= DataTable.Instance.m_Surviceflag.maxfuel)
			{
				m_tmChargeLifeTime = 0;
			}
			else
			{
				if(m_tmChargeLifeTime <= 0)
				{
					PlayerInfo.Life++;
					m_tmChargeLifeTime += m_LifeRechargeIntervalSec;
				}
				else
				{
					m_tmChargeLifeTime--;
				}
			}

			if(m_tmRankResetRemainTime > 0)
			{
				m_tmRankResetRemainTime--;
			}

			// ServerTime stays frozen until the server has supplied a nonzero time.
			if(m_tmCurrentTime > 0)
			{
				m_tmCurrentTime++;
				RefreshServerTime(m_tmCurrentTime);
			}

			// Each flag is cleared before its report is sent. A flag raised again during sending
			// is handled on a later tick.
			if(true == phperror)
			{
				phperror = false;
				SendphpErrorToServer();
			}


			if(true == defaulterror)
			{
				defaulterror = false;
				SendDefaultErrorToServer();
			}
		}
	}

	public DateTime GetServerTime()
	{
		return ServerTime;
	}

	/// <summary>
	/// Adds the seconds to 1970-01-01 09:00:00, parsed with the current culture, so the result is
	/// Unix time shifted by nine hours whatever the device's time zone. A value of 3600 gives
	/// 1970-01-01 10:00:00.
	/// </summary>
	private void RefreshServerTime(ulong unixTimeStamp)
	{
		ServerTime = DateTime.Parse("1970-01-01 09:00:00") + TimeSpan.FromSeconds(unixTimeStamp);
	}

	//========================== 서버와 통신 응답 처리 ================================//

	private int ClearRequest(List<string> saData)
	{
		saData.Clear();
		return saData.Count;
	}

	/// <summary>
	/// Appends the pair as "key=value" with no encoding and returns the new count.
	/// AddRequest("opc", 12, list) adds "opc=12".
	/// </summary>
	private int AddRequest(string strKey, int nValue, List<string> saData)
	{
		string strInput = string.Empty;
		strInput = strKey + "=" + nValue.ToString();
		saData.Add(strInput);
		return saData.Count;
	}

	private int AddRequest(string strKey, long nValue, List<string> saData)
	{
		string strInput = string.Empty;
		strInput = strKey + "=" + nValue.ToString();
		saData.Add(strInput);
		return saData.Count;
	}

	/// <summary>
	/// A null value yields "key=", because concatenating null adds nothing.
	/// </summary>
	private int AddRequest(string strKey, string strValue, List<string> saData)
	{
		string strInput = string.Empty;
		strInput = strKey + "=" + strValue;
		saData.Add(strInput);
		return saData.Count;
	}


	/// <summary>
	/// With an AssetBundleManager present the result is "A." followed by its ClientVersion. Without
	/// one it is "Test_Build" with no prefix. Both steps are also appended to GameMessage.
	/// </summary>
	private string GetClientVersionStr()
	{
		GameManager.Instance.GameMessage += "GameManager.Instance.GetClientVersionStr()";

		string strClientVersion = (null != AssetBundleManager.Instance)? AssetBundleManager.Instance.ClientVersion : "Test_Build";
		if(AssetBundleManager.Instance)
		{
			strClientVersion = "A." + strClientVersion;
		}

		GameManager.Instance.GameMessage += "strClientVersion = " + strClientVersion;

		return strClientVersion;
	}

	/// <summary>
	/// Starts a login. It clears all data tables and resets PlayerInfo before OnConnectTry, so the
	/// connect answer fills a fresh state. Device name, operating system and version are logged and
	/// passed on.
	/// </summary>
	public void GetPlayerInfo()
	{
		LoginStart = true;
		DataTable.Instance.DataTableAllClear();

		string _strDeviceName = SystemInfo.deviceName;
		string _strOperatingSystem = SystemInfo.operatingSystem;
		GameManager.Instance.GameMessage += "DeviceName(" + _strDeviceName + ")\n";
		GameManager.Instance.GameMessage += "OperatingSystem(" + _strOperatingSystem + ")\n";

		string strClientVersion = GetClientVersionStr();
	
		PlayerInfo.Reset();
		OnConnectTry(_strDeviceName, strClientVersion, _strOperatingSystem);
	}

	/// <summary>
	/// state chooses OnBuyItem's UI reaction: 1 for the shop, 2 for a toast plus RefreshMyInfo, 4
	/// to equip, 5 for the fighter hangar, 6 for the turret hangar. If strItemId is not an integer,
	/// the built list is dropped and nothing is sent.
	/// </summary>
	public void BuyItem(string strMethod, string strItemId, string strItemAmount, string strItemPrice, int state)
	{
		GameManager.Instance.DisplayLog(strMethod + "," + strItemId + "," + strItemAmount + "," + strItemPrice + "," + state);
		List<string> saBuyParam = new List<string>();
		ClearRequest(saBuyParam);

		AddRequest("opc", (int)EOpCode.OPCode_BUY_ITEM_IN_GAME, saBuyParam);
		AddRequest("uid", DeviceUniqueId, saBuyParam);
		AddRequest("spc", PlayerInfo.SPCode, saBuyParam);
		AddRequest("cat", PlayerInfo.AccessToken, saBuyParam);

		AddRequest("bim", strMethod, saBuyParam);
		AddRequest("bii", strItemId, saBuyParam);
		AddRequest("bia", strItemAmount, saBuyParam);
		AddRequest("bip", strItemPrice, saBuyParam);

		int itemIndex = 0;
		if(int.TryParse(strItemId, out itemIndex) == false)
		{
			return;
		}

		// The parsed id is also kept in a field for OnBuyItem's global-message check. itemIndex
		// travels with the request to the handler.
		int.TryParse(strItemId, out nItemIndexPruchased);

		HttpRequestAsync((int)EOpCode.OPCode_BUY_ITEM_IN_GAME, NetworkManager.Instance.WebServerURL, ConvertPostRequestString(saBuyParam), true, false, state, itemIndex);
	}


	/// <summary>
	/// A Method of "G" updates only the gold. Any other value updates only the medal. A nonempty
	/// comma-separated Inven string replaces the inventory through SetInven.
	/// </summary>
	private void OnBuyItem(ref string[] arResult, int state, int ItemIndex)
	{
		GameManager.Instance.DisplayLog("OnBuyItem(" + state + "," + ItemIndex + ")");
		string strMethod = GetResultString("Method", ref arResult);
		int RemainGold = GetResultInt("RemainGold", ref arResult);
		int RemainMedal = GetResultInt("RemainMedal", ref arResult);

		if(strMethod == "G")
		{
			PlayerInfo.Money = RemainGold;
		}
		else
		{
			PlayerInfo.Medal = RemainMedal;
		}

		string strInven = GetResultString("Inven", ref arResult);
		string[] saInvenTotalList = null;
		Explode(",", strInven, ref saInvenTotalList);
		if(saInvenTotalList != null)
		{
			SetInven(ref saInvenTotalList);
		}

		// The id range picks the message table: 1000000–1499999 aircraft, 1500000–1999999 skin,
		// 2000000–2999999 turret. For example, 1500123 uses the skin table if CheckTypeGlobalValue
		// allows it. Ids outside these ranges send nothing, and the field is reset to 0 either
		// way.
		if(nItemIndexPruchased != 0)
		{
			if(1000000<= nItemIndexPruchased && 1499999 >= nItemIndexPruchased)
			{
				if(AssetBundleManager.CheckTypeGlobalValue(EGlobalMessageType.AIRCRAFTE, nItemIndexPruchased))
				{
					GlobalMessageData gData = DataTable.Instance.m_GlobalMessageData[(int)ERANKRECORDTYPE._AIRCRAFT][nItemIndexPruchased];
					NetworkManager.Instance.RequestTypeGlobalMessage_New((int)gData.eType, nItemIndexPruchased, (int)gData.eOutputType);
				}
			}
			else if(1500000 <= nItemIndexPruchased && 1999999 >= nItemIndexPruchased)
			{
				if(AssetBundleManager.CheckTypeGlobalValue(EGlobalMessageType.SKIN, nItemIndexPruchased))
				{
					GlobalMessageData gData = DataTable.Instance.m_GlobalMessageData[(int)ERANKRECORDTYPE._SKIN][nItemIndexPruchased];
					NetworkManager.Instance.RequestTypeGlobalMessage_New((int)gData.eType, nItemIndexPruchased, (int)gData.eOutputType);
				}
			}
			else if(2000000 <= nItemIndexPruchased && 2999999 >= nItemIndexPruchased)
			{
				if(AssetBundleManager.CheckTypeGlobalValue(EGlobalMessageType.TURRET, nItemIndexPruchased))
				{
					GlobalMessageData gData = DataTable.Instance.m_GlobalMessageData[(int)ERANKRECORDTYPE._TURRET][nItemIndexPruchased];
					NetworkManager.Instance.RequestTypeGlobalMessage_New((int)gData.eType, nItemIndexPruchased, (int)gData.eOutputType);
				}
			}
			nItemIndexPruchased = 0;
		}

		// States not listed below, such as 3, get no UI reaction here. Only the brefreshlevel
		// check below still applies to them.
		if(state == 1)
		{
			GameManager.Instance.MainUI.ShopUI.SuccessBuyItembyServerManager(ItemIndex);
		}


		if(state == 2)
		{
			GameManager.Instance.MainUI.StartToastUIByServerManager(StringDictionary.GetString(2905));
			RefreshMyInfo();
		}

		if(state == 4)
		{
			EquipBaseItem(ItemIndex, 0, false);
		}

		if(state == 5)
		{
			GameManager.Instance.MainUI.HangarFighterUI.SuccessBuyItem();
		}

		if(state == 6)
		{
			GameManager.Instance.MainUI.HangarTurretUI.SuccessBuyItem();
		}

		if(DataTable.Instance.m_Surviceflag.brefreshlevel)
		{
			RefreshMyInfo();
		}
	}

	//스킨 아이템 판매 
	public void SellSkinItem(int index)
	{
		if(!DataTable.Instance.m_AllSkinData.ContainsKey(index))
		{
			GameManager.Instance.DisplayLog("SellItem(" + index + ") Error _ It's Not a Skin Index");
			return;
		}

		if(!PlayerInfo.Inven.ContainsKey(index))
		{
			GameManager.Instance.DisplayLog("SellItem(" + index + ") Error _ Inven ContainsKey == false");
			return;
		}

		GameManager.Instance.DisplayLog("SellItem(" + index + ")");

		List<string> saBuyParam = new List<string>();
		ClearRequest(saBuyParam);

		AddRequest("opc", (int)EOpCode.OPCode_SELL_SKIN_ITEM_IN_GAME, saBuyParam);
		AddRequest("uid", DeviceUniqueId, saBuyParam);
		AddRequest("spc", PlayerInfo.SPCode, saBuyParam);
		AddRequest("cat", PlayerInfo.AccessToken, saBuyParam);
		AddRequest("skinidx", index, saBuyParam);

		HttpRequestAsync((int)EOpCode.OPCode_SELL_SKIN_ITEM_IN_GAME
			, NetworkManager.Instance.WebServerURL
			, ConvertPostRequestString(saBuyParam)
			, true); 
	}

	/// <summary>
	/// The popup appears only when the returned index has an item-base entry. Its name is formatted
	/// into the localized template. Inventory removal and the gold and medal overwrite happen
	/// regardless.
	/// </summary>
	private void OnSellSkinItem(ref string[] arResult)
	{
		GameManager.Instance.DisplayLog("OnSellSkinItem()");

		int ItemIndex = GetResultInt("sellskin_idx", ref arResult);
		int ItmeSellPrice = GetResultInt("sellskin_sell_price", ref arResult);
		int RemainGold = GetResultInt("sellskin_remain_gold", ref arResult);
		int RemainMedal = GetResultInt("sellskin_remain_medal", ref arResult);

		GameManager.Instance.DisplayLog("OnSelling ItemIndex _" + ItemIndex);

		if(DataTable.Instance.m_mapItemBase.ContainsKey(ItemIndex))
		{
			string strItemName = StringDictionary.GetString(DataTable.Instance.m_mapItemBase[ItemIndex].NameID);
			string strTemp0 = StringDictionary.GetString("스킨의판매가완료되었습니다");
			string strMSG = string.Format(strTemp0, strItemName);
			
			GameManager.Instance.MainUI.StartSmallpopupUIByServerManager(string.Empty, strMSG, false);
		}

		if(PlayerInfo.Inven.ContainsKey(ItemIndex))
		{
			PlayerInfo.Inven.Remove(ItemIndex);
		}

		PlayerInfo.Money = RemainGold;
		PlayerInfo.Medal = RemainMedal;
	}


	//파일럿 카드 일일리워드 
	public void PilotCardDayReward(int nIndex)
	{
		if(DataTable.Instance.m_mapItemPilotCardData.ContainsKey(nIndex) == false)
		{
			GameManager.Instance.DisplayLog("PilotCardDayReward(" + nIndex + ") Error _ It's Not a PCard Index");
			return;
		}

		if(PlayerInfo.Inven.ContainsKey(nIndex) == false)
		{
			GameManager.Instance.DisplayLog("PilotCardDayReward(" + nIndex + ") Error _ Inven ContainsKey == false");
			return;
		}

		GameManager.Instance.DisplayLog("PilotCardDayReward(" + nIndex + ")");

		List<string> saParam = new List<string>();
		ClearRequest(saParam);

		AddRequest("opc", (int)EOpCode.OPCode_SELL_PILOTCARD_DAYREWARD, saParam);
		AddRequest("uid", DeviceUniqueId, saParam);
		AddRequest("spc", PlayerInfo.SPCode, saParam);
		AddRequest("cat", PlayerInfo.AccessToken, saParam);
		AddRequest("pcardidx", nIndex, saParam);

		HttpRequestAsync((int)EOpCode.OPCode_SELL_PILOTCARD_DAYREWARD
			, NetworkManager.Instance.WebServerURL
			, ConvertPostRequestString(saParam)
			, true);
	}

	/// <summary>
	/// The returned card becomes the equipped one. The toast uses string id 23054 when it exists,
	/// and otherwise a key-string fallback plus a log line.
	/// </summary>
	private void OnPilotCardDayReward(ref string[] arResult)
	{
		GameManager.Instance.DisplayLog("OnPilotCardDayReward()");

		int pcardidx = GetResultInt("pcardidx", ref arResult);
		int pcardrt = GetResultInt("pcardrt", ref arResult);
		int pcardre = GetResultInt("pcardre", ref arResult);

		PlayerInfo.EquipPCard = pcardidx;
		PlayerInfo.PCardDayReward = (ulong)pcardrt;
		PlayerInfo.CanIUsePCardReward = pcardre;

		if(StringDictionary.IsContain(23054) == true)
		{
			GameManager.Instance.MainUI.StartToastUIByServerManager(StringDictionary.GetString(23054));
		}
		else
		{
			GameManager.Instance.MainUI.StartToastUIByServerManager(StringDictionary.GetString("파일럿카드일일보상이지급되었습니다"));
			GameManager.Instance.DisplayLog(" StringData Key is null : [" + 23054 + "]");
		}

		GameManager.Instance.DisplayLog("OnPilotCardDayReward ItemIndex _" + pcardidx);
	}


	/// <summary>
	/// Sends "G" for IsGold, which is the default, and "M" otherwise.
	/// </summary>
	public void RebirthVictoryCount(bool IsGold = true)
	{
		List<string> saParam = new List<string>();
		ClearRequest(saParam);

		string strRebirthType = (IsGold == true) ? "G" : "M";

		AddRequest("opc", (int)EOpCode.OPCode_REBIRTH_VICTORY_COUNT, saParam);
		AddRequest("uid", DeviceUniqueId, saParam);
		AddRequest("spc", PlayerInfo.SPCode, saParam);
		AddRequest("cat", PlayerInfo.AccessToken, saParam);
		AddRequest("rebirthtype", strRebirthType, saParam);

		HttpRequestAsync((int)EOpCode.OPCode_REBIRTH_VICTORY_COUNT
			, NetworkManager.Instance.WebServerURL
			, ConvertPostRequestString(saParam)
			, true);
	}


	/// <summary>
	/// Only response 1 refreshes the player from the "|"-separated pinf field and resets the life
	/// and victory timers. SuccessRebirthVictoryCount is called for every response.
	/// </summary>
	private void OnRebirthVictoryCount(ref string[] arResult)
	{
		int response = GetResultInt("response", ref arResult);

		if(1 == response)
		{
			string[] saPinfResult = null;
			string strPinfTotal = GetResultString("pinf", ref arResult);
			Explode("|", strPinfTotal, ref saPinfResult);
			if(null != saPinfResult)
			{
				SetPlayerInfo(ref saPinfResult);
			}

			PlayerInfo.LifeUseDateTime = (ulong)GetResultInt("lifeusetime", ref arResult);
			// Replaces the running countdown that ClacClientTime decrements, so the next life
			// follows the server's remaining time.
			m_tmChargeLifeTime = (float)GetResultInt("lifechargelefttime", ref arResult);
			m_tmVicResetTime = (ulong)GetResultInt("cvt", ref arResult);
		}

		GameManager.Instance.SuccessRebirthVictoryCount();
	}

	/// <summary>
	/// Sends only the four common fields; the answer carries the player's refreshed info.
	/// </summary>
	public void RefreshMyInfo()
	{
		GameManager.Instance.DisplayLog("RefreshMyInfo()");
		List<string> saParam = new List<string>();
		ClearRequest(saParam);

		AddRequest("opc", (int)EOpCode.OPCode_REFRESH_MY_INFO, saParam);
		AddRequest("uid", DeviceUniqueId, saParam);
		AddRequest("spc", PlayerInfo.SPCode, saParam);
		AddRequest("cat", PlayerInfo.AccessToken, saParam);

		HttpRequestAsync((int)EOpCode.OPCode_REFRESH_MY_INFO, NetworkManager.Instance.WebServerURL, ConvertPostRequestString(saParam));
	}

	/// <summary>
	/// Builds a comma list of "FB_" plus each Facebook id, skipping the local user: friends 111 and
	/// 222 give "FB_111,FB_222". An empty dictionary sends "NO_FRIEND" and marks regfriendinfo at
	/// once. A dictionary holding only the local user sends an empty list.
	/// </summary>
	public void RegistFriendList()
	{
		string strFBFriendList = string.Empty;

		if(SocialManager.Instance.AppFriendInfoDictionary.Count > 0)
		{
			strFBFriendList = String.Empty;
			bool firstflag = true;

			GameManager.Instance.GameMessage += "AppFriendListCount : " + SocialManager.Instance.AppFriendInfoDictionary.Count;
			GameManager.Instance.GameMessage += "\n";

			foreach(SocialManager.SocialUserInfo socialUserInfo in SocialManager.Instance.AppFriendInfoDictionary.Values)
			{
				if(socialUserInfo.UserUniqueID == SocialManager.Instance.LocalUserInfo.UserUniqueID)
					continue;

				if(firstflag == false)
				{
					strFBFriendList += ",";
				}
				else
					firstflag = false;

				strFBFriendList = strFBFriendList + "FB_" + socialUserInfo.UserFacebookID;
			}
		}
		else
		{
			strFBFriendList = "NO_FRIEND";
			SocialManager.Instance.regfriendinfo = true;
		}

		List<string> saRegPlayerParam = new List<string>();
		ClearRequest(saRegPlayerParam);

		AddRequest("opc", (int)EOpCode.OPCode_LOAD_FRIEND_INFO_TO_MY_FRIEND_FB_ID_LIST, saRegPlayerParam);
		AddRequest("uid", DeviceUniqueId, saRegPlayerParam);
		AddRequest("spc", PlayerInfo.SPCode, saRegPlayerParam);
		AddRequest("cat", PlayerInfo.AccessToken, saRegPlayerParam);
		AddRequest("frl", strFBFriendList, saRegPlayerParam);

		HttpRequestAsync((int)EOpCode.OPCode_LOAD_FRIEND_INFO_TO_MY_FRIEND_FB_ID_LIST, NetworkManager.Instance.WebServerURL, ConvertPostRequestString(saRegPlayerParam));
	}

	/// <summary>
	/// rlst holds "|"-separated entries, each a comma list of "key:value" pairs. The friend table
	/// is cleared first, and regfriendinfo is set at the end even when no entry parsed.
	/// </summary>
	public void OnRegistFriendList(ref string[] arResult)
	{
		DataTable.Instance.m_FriendsData.Clear();

		string[] saRstResult = null;
		string strRstTotal = GetResultString("rlst", ref arResult);
		Explode("|", strRstTotal, ref saRstResult);

		if(saRstResult!=null)
		{
			for(int idx = 0; idx < saRstResult.Length; ++idx)
			{
				string strIndinfo = saRstResult[idx];
				string[] indResult = null;
				Explode(",", strIndinfo, ref indResult);

				if(indResult != null)
				{
				
					string user_id = GetResultString("ID", ref indResult, ":");
					// Entries with the id "valvoto_admin" are skipped.
					if(user_id != "valvoto_admin")
					{
						FriendData addfriend = new FriendData();
						addfriend.UserUniqueID = user_id;

						string strTemp = user_id;
						// Drops the first three characters, so "FB_111" becomes the dictionary key
						// "111". Ids of three characters or fewer are kept whole.
						if(strTemp != string.Empty && strTemp != null && strTemp.Length > 3)
						{
							strTemp = strTemp.Substring(3, strTemp.Length - 3);
						}

						addfriend.UserFaceBookID = strTemp;

						addfriend.Level = GetResultInt("LV", ref indResult, ":");
						addfriend.TopScore = GetResultInt("HS", ref indResult, ":");
						addfriend.RecentScore = GetResultInt("RS", ref indResult, ":");
						addfriend.LastWeekTopScore = GetResultInt("LWRS", ref indResult, ":");
						addfriend.NextSendLifeLeftSec = GetResultInt("NM", ref indResult, ":");
						addfriend.ConsecutiveVictoryCount = GetResultInt("CVC", ref indResult, ":");
						addfriend.FighterIdx = GetResultInt("FIDX", ref indResult, ":");
						addfriend.SkinIdx = GetResultInt("SIDX", ref indResult, ":");
						addfriend.TurretIdx = GetResultInt("TIDX", ref indResult, ":");
						addfriend.PilotIdx = GetResultInt("PIDX", ref indResult, ":");
						addfriend.MsgSwitch = 1;
						addfriend.GiftSwitch = 1;
						addfriend.RecordWeek = GetResultInt("WK", ref indResult, ":");
						addfriend.ThisWeek = GetResultInt("TW", ref indResult, ":");
						addfriend.PPISwitch = 1;

						// Only ids found among the app friends are stored. The server's unique id
						// is written back into that social entry, and a repeated id keeps its
						// first entry.
						if(SocialManager.Instance.AppFriendInfoDictionary.ContainsKey(addfriend.UserFaceBookID))
						{
							SocialManager.Instance.AppFriendInfoDictionary[addfriend.UserFaceBookID].UserUniqueID = addfriend.UserUniqueID;

							addfriend.UserNickname = SocialManager.Instance.AppFriendInfoDictionary[addfriend.UserFaceBookID].NickName;
							if(false == DataTable.Instance.m_FriendsData.ContainsKey(addfriend.UserUniqueID))
							{
								DataTable.Instance.m_FriendsData.Add(addfriend.UserUniqueID, addfriend);
							}
						}

					}

				}
			}
		}

		SocialManager.Instance.regfriendinfo = true;
	}

	//RefreshRankList : Refresh RankingList
	public void RefreshRankList(bool IsNeedForRankingUI = true)
	{
		GameManager.Instance.DisplayLog("RefreshRankList");
		List<string> saParam = new List<string>();
		ClearRequest(saParam);

		AddRequest("opc", (int)EOpCode.OPCode_REFRESH_FRIEND_RANK_LIST, saParam);
		AddRequest("uid", DeviceUniqueId, saParam);
		AddRequest("spc", PlayerInfo.SPCode, saParam);	// Special code
		AddRequest("cat", PlayerInfo.AccessToken, saParam);

		HttpRequestAsync((int)EOpCode.OPCode_REFRESH_FRIEND_RANK_LIST, NetworkManager.Instance.WebServerURL, ConvertPostRequestString(saParam));
	}

	/// <summary>
	/// Parses rlst the same way as OnRegistFriendList: clears the friends, skips "valvoto_admin",
	/// strips the prefix and keeps only known app friends. Afterwards it redraws the lobby rank
	/// list instead of setting regfriendinfo.
	/// </summary>
	private void OnRefreshRankList(ref string[] arResult)
	{
		DataTable.Instance.m_FriendsData.Clear();

		string[] saRstResult = null;
		string strRstTotal = GetResultString("rlst", ref arResult);
		Explode("|", strRstTotal, ref saRstResult);

		if(saRstResult != null)
		{
			for(int idx = 0; idx < saRstResult.Length; ++idx)
			{
				string strIndinfo = saRstResult[idx];
				string[] indResult = null;
				Explode(",", strIndinfo, ref indResult);

				if(null != indResult)
				{
					string user_id = GetResultString("ID", ref indResult, ":");
					if(user_id != "valvoto_admin")
					{
						FriendData addfriend = new FriendData();
						addfriend.UserUniqueID = user_id;

						string strTemp = user_id;
						if(strTemp != string.Empty && strTemp != null && strTemp.Length > 3)
						{
							strTemp = strTemp.Substring(3, strTemp.Length - 3);
						}

						addfriend.UserFaceBookID = strTemp;

						addfriend.Level = GetResultInt("LV", ref indResult, ":");
						addfriend.TopScore = GetResultInt("HS", ref indResult, ":");
						addfriend.RecentScore = GetResultInt("RS", ref indResult, ":");
						addfriend.LastWeekTopScore = GetResultInt("LWRS", ref indResult, ":");
						addfriend.NextSendLifeLeftSec = GetResultInt("NM", ref indResult, ":");
						addfriend.ConsecutiveVictoryCount = GetResultInt("CVC", ref indResult, ":");
						addfriend.FighterIdx = GetResultInt("FIDX", ref indResult, ":");
						addfriend.SkinIdx = GetResultInt("SIDX", ref indResult, ":");
						addfriend.TurretIdx = GetResultInt("TIDX", ref indResult, ":");
						addfriend.PilotIdx = GetResultInt("PIDX", ref indResult, ":");
						addfriend.MsgSwitch = 1;
						addfriend.GiftSwitch = 1;
						addfriend.RecordWeek = GetResultInt("WK", ref indResult, ":");
						addfriend.ThisWeek = GetResultInt("TW", ref indResult, ":");
						addfriend.PPISwitch = 1;

						if(SocialManager.Instance.AppFriendInfoDictionary.ContainsKey(addfriend.UserFaceBookID))
						{
							SocialManager.Instance.AppFriendInfoDictionary[addfriend.UserFaceBookID].UserUniqueID = addfriend.UserUniqueID;

							addfriend.UserNickname = SocialManager.Instance.AppFriendInfoDictionary[addfriend.UserFaceBookID].NickName;
							if(false == DataTable.Instance.m_FriendsData.ContainsKey(addfriend.UserUniqueID))
							{
								DataTable.Instance.m_FriendsData.Add(addfriend.UserUniqueID, addfriend);
							}
						}
					}
				}
			}
		}

		GameManager.Instance.MainUI.LobbyUI.LobbySocialUI.SetRankListViewUI();
	}
	
	/// <summary>
	/// Sends the requested range as grankstart and grankend.
	/// </summary>
	public void SetGlobalRankList(int RankStart, int RankEnd)
	{
		List<string> saSetGlobalRankParam = new List<string>();
		ClearRequest(saSetGlobalRankParam);

		AddRequest("opc", (int)EOpCode.OPCode_SET_GLOBAL_RANK_LIST, saSetGlobalRankParam);
		AddRequest("uid", DeviceUniqueId, saSetGlobalRankParam);
		AddRequest("spc", PlayerInfo.SPCode, saSetGlobalRankParam);
		AddRequest("cat", PlayerInfo.AccessToken, saSetGlobalRankParam);
		AddRequest("grankstart", RankStart, saSetGlobalRankParam);
		AddRequest("grankend", RankEnd, saSetGlobalRankParam);

		HttpRequestAsync((int)EOpCode.OPCode_SET_GLOBAL_RANK_LIST, NetworkManager.Instance.WebServerURL, ConvertPostRequestString(saSetGlobalRankParam)); 
	}


	/// <summary>
	/// The list is cleared before the count check. With rankcnt at 0 or less, the method returns
	/// with the list empty and leaves the player's ranks and the UI untouched.
	/// </summary>
	private void OnSetGlobalRankList(ref string[] arResult)
	{
		DataTable.Instance.m_GlobalRankList.Clear();

		int RankCount = GetResultInt("rankcnt", ref arResult);

		string[] saRstResult = null;

		if(0 >= RankCount)
		{
			return;
		}


		string strRstTotal = GetResultString("ranklist", ref arResult);
		Explode("|", strRstTotal, ref saRstResult);

		if(saRstResult != null)
		{
			// Iterates rankcnt times over the "|"-split ranklist, so the answer must hold at least
			// that many entries. Nickname and PPISwitch come from the answer here, not from the
			// social dictionary.
			for(int i = 0; i < RankCount; ++i)
			{
				string strIndinfo = saRstResult[i];
				string[] indResult = null;
				Explode(",", strIndinfo, ref indResult);

				if(indResult != null)
				{
					string user_id = GetResultString("ID", ref indResult, ":");

					if(user_id != "valvoto_admin")
					{
						FriendData addfriend = new FriendData();
						addfriend.GRank = GetResultInt("GRANK", ref indResult, ":");
						addfriend.UID = GetResultString("UID", ref indResult, ":");
						addfriend.GScore = GetResultInt("GSCORE", ref indResult, ":");
						addfriend.UserUniqueID = GetResultString("ID", ref indResult, ":");
						addfriend.Level = GetResultInt("LV", ref indResult, ":");
						addfriend.TopScore = GetResultInt("HS", ref indResult, ":");
						addfriend.RecentScore = GetResultInt("RS", ref indResult, ":");
						addfriend.LastWeekTopScore = GetResultInt("LWRS", ref indResult, ":");
						addfriend.NextSendLifeLeftSec = GetResultInt("NM", ref indResult, ":");
						addfriend.ConsecutiveVictoryCount = GetResultInt("CVC", ref indResult, ":");
						addfriend.FighterIdx = GetResultInt("FIDX", ref indResult, ":");
						addfriend.SkinIdx = GetResultInt("SIDX", ref indResult, ":");
						addfriend.TurretIdx = GetResultInt("TIDX", ref indResult, ":");
						addfriend.PilotIdx = GetResultInt("PIDX", ref indResult, ":");
						addfriend.MsgSwitch = 1;
						addfriend.GiftSwitch = 1;
						addfriend.RecordWeek = GetResultInt("WK", ref indResult, ":");
						addfriend.ThisWeek = GetResultInt("TW", ref indResult, ":");
						addfriend.PPISwitch = GetResultInt("PPISWITCH", ref indResult, ":");
						addfriend.UserNickname = GetResultString("NICK", ref indResult, ":");

						if(false == DataTable.Instance.m_GlobalRankList.Contains(addfriend))
						{
							DataTable.Instance.m_GlobalRankList.Add(addfriend);
						}
					}
				}
			}
		}

		// The player's current and previous global ranks are stored as the strings sent, and then
		// the global rank UI is refreshed.
		PlayerInfo.GlobalRank = GetResultString("myrank", ref arResult);
		PlayerInfo.GlobalLastRank = GetResultString("lastmyrank", ref arResult);
	

		GameManager.Instance.MainUI.SetGlobalRankUI();
	}


	/// <summary>
	/// Logs the range and sends it as plrankstart and plrankend along with the four common fields.
	/// </summary>
	public void SetPreLeagueRankList(int RankStart, int RankEnd)
	{
		GameManager.Instance.DisplayLog("SetPreLeagueRankList(" + RankStart + "," + RankEnd + ")");

		List<string> saSetRankParam = new List<string>();
		ClearRequest(saSetRankParam);

		AddRequest("opc", (int)EOpCode.OPCode_SET_PRELEAGUE_RANK_LIST, saSetRankParam);
		AddRequest("uid", DeviceUniqueId, saSetRankParam);
		AddRequest("spc", PlayerInfo.SPCode, saSetRankParam);
		AddRequest("cat", PlayerInfo.AccessToken, saSetRankParam);
		AddRequest("plrankstart", RankStart, saSetRankParam);
		AddRequest("plrankend", RankEnd, saSetRankParam);

		HttpRequestAsync((int)EOpCode.OPCode_SET_PRELEAGUE_RANK_LIST, NetworkManager.Instance.WebServerURL, ConvertPostRequestString(saSetRankParam));
	}

}
