using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Root of the lobby screens. The scene sets the screens it always holds; the screens that close
/// by destroying themselves (mail, enchant, tutorial, popups) are made from their prefab in
/// Resources when a Start call needs one. CurrentActiveUI names the full screen now shown, and a
/// Start call hides that screen before it shows its own.
/// Calls named ...ByServerManager come from server replies: they only queue the request, which
/// runs on the next Update.
/// </summary>
public class MainUI : MonoBehaviour
{
	public Camera OrthoCamera;
	public Camera PerspectiveCamera;

	public MenuUI MenuUI;
	public LobbyUI LobbyUI;
	public Main3DUI Main3DUI;
	public CommunicationUI ServerCommunicationUI;
	public PopupUI PopupUI;
	public ToastUI ToastUI;
	public ShopUI ShopUI;
	public PurchaseUI PurchaseUI;
	public Hangar HangarFighterUI;
	public Hangar HangarTurretUI;
	public MatchingUI MatchingUI;
	public MissionStageMapUI MissionStageMapUI;
	public MissionStageUI MissionStageUI;
	public SettingUI SettingUI;
	public InvitationUI InvitationUI;
	public GlobalRankUI GlobalRankUI;
	public LeagueRankUI LeagueRankUI;
	public LeagueRewardUI LeagueRewardUI;
	public LeaguePopupUI LeaguePopupUI;
	public WeeklyRewardUI WeeklyRewardUI;
	public Cyronex CyronexUI;

	// Made from their prefab when needed; they destroy themselves when they close.
	public MailUI MailUI;
	public FighterEquipmentUI FighterEquipmentUI;
	public EnchantWindowUI EnchantWindowPopup;
	public TutorialManager TutorialManager;
	public InputNicknameUI InputNicknameUI;
	public RewardUI RewardUI;
	public OfferPackagePopup OfferPackagePopup;
	public RandomBoxBuyPopup RandomBoxBuyPopup;
	public RandomBoxResultUI RandomBoxResultPopup;
	public PilotCardAnimationPopUpUI PilotCardAniUI;
	public PurchaseAskPopup PurchaseAskPopup;
	public introAnim IntroAnim;
	public NoticeUI NoticeUI;

	public string CurrentActiveUI = string.Empty;

	public bool bShowPopup = false;
	// The login's notices and events' notice were shown: the after-login work may run again (a pilot
	// card or a revival refreshes the lobby), the notices show once a login.
	bool bLoginNoticesShown;
	public bool bMainUIResetProcessComplete = false;
	public bool StartLastWeekRankingPopup = false;

	// Attendance reward of the day, from the player info reply; Reset shows it once.
	public int Attendence = 0;
	public string AttendenceItemType = string.Empty;
	public int AttendencenAmount = 0;

	// Screens that BuildMainUI made from a prefab; DestroyDynamicMainUI removes only these.
	List<MonoBehaviour> m_DynamicUIList = new List<MonoBehaviour>();

	// Requests from server replies, run on the next Update.
	List<System.Action> m_ReservedActions = new List<System.Action>();

	void Awake()
	{
	}

	void Update()
	{
		// The offer package: a pending request goes out, a new answer refreshes the lobby's banner.
		OfferPackageUtil.RefreshOfferPackage();
		if (m_ReservedActions.Count > 0)
		{
			List<System.Action> actions = new List<System.Action>(m_ReservedActions);
			m_ReservedActions.Clear();
			foreach (System.Action action in actions)
			{
				action();
			}
		}
	}

	/// <summary>
	/// Instantiates the prefab named resourceName under this object and returns its T, or null
	/// when the prefab is missing or holds no T.
	/// </summary>
	T CreateUI<T>(string resourceName) where T : MonoBehaviour
	{
		Object resource = Resources.Load(resourceName);
		if (resource == null)
		{
			LogManager.ShowLogWarning("MainUI : no prefab " + resourceName);
			return null;
		}

		GameObject uiObject = (GameObject)Instantiate(resource);
		uiObject.name = resourceName;
		uiObject.transform.parent = gameObject.transform;
		uiObject.transform.localPosition = Vector3.zero;
		uiObject.transform.localScale = Vector3.one;

		T script = uiObject.GetComponent<T>();
		if (script == null)
		{
			LogManager.ShowLogWarning("MainUI : prefab " + resourceName + " has no " + typeof(T).Name);
			Destroy(uiObject);
			return null;
		}

		UIAnchor[] anchors = uiObject.GetComponentsInChildren<UIAnchor>();
		foreach (UIAnchor anchor in anchors)
		{
			anchor.uiCamera = OrthoCamera;
		}
		return script;
	}

	T BuildUI<T>(T current, string resourceName) where T : MonoBehaviour
	{
		if (current != null)
		{
			return current;
		}
		T script = CreateUI<T>(resourceName);
		if (script != null)
		{
			script.gameObject.SetActive(false);
			m_DynamicUIList.Add(script);
		}
		return script;
	}

	/// <summary>
	/// Makes the lobby screens that the scene did not set, from their prefabs, hidden until a
	/// Start call shows them.
	/// </summary>
	public void BuildMainUI()
	{
		LobbyUI = BuildUI(LobbyUI, "LobbyUI");
		ShopUI = BuildUI(ShopUI, "ShopUI");
		HangarFighterUI = BuildUI(HangarFighterUI, "HangarFighterUI");
		HangarTurretUI = BuildUI(HangarTurretUI, "HangarTurretUI");
		MissionStageMapUI = BuildUI(MissionStageMapUI, "MissionStageMapUI");
		MissionStageUI = BuildUI(MissionStageUI, "MissionStageUI");
		SettingUI = BuildUI(SettingUI, "SettingUI");
		InvitationUI = BuildUI(InvitationUI, "InvitationUI");
		LeagueRankUI = BuildUI(LeagueRankUI, "LeagueRankUI");
		LeagueRewardUI = BuildUI(LeagueRewardUI, "LeagueRewardUI");
		WeeklyRewardUI = BuildUI(WeeklyRewardUI, "WeeklyRewardUI");
	}

	/// <summary>
	/// Frees what BuildMainUI made and the self-closing screens, before a battle or a new login.
	/// Screens that the scene holds stay, hidden.
	/// </summary>
	public void DestroyDynamicMainUI()
	{
		foreach (MonoBehaviour ui in m_DynamicUIList)
		{
			if (ui != null)
			{
				Destroy(ui.gameObject);
			}
		}
		m_DynamicUIList.Clear();

		DestroyUI(MailUI);
		DestroyUI(FighterEquipmentUI);
		DestroyUI(EnchantWindowPopup);
		DestroyUI(RewardUI);
		DestroyUI(OfferPackagePopup);
		DestroyUI(RandomBoxBuyPopup);
		DestroyUI(RandomBoxResultPopup);
		DestroyUI(PilotCardAniUI);
		DestroyUI(PurchaseAskPopup);
		DestroyUI(IntroAnim);
		DestroyUI(GlobalRankUI);
		MailUI = null;
		FighterEquipmentUI = null;
		EnchantWindowPopup = null;
		RewardUI = null;
		OfferPackagePopup = null;
		RandomBoxBuyPopup = null;
		RandomBoxResultPopup = null;
		PilotCardAniUI = null;
		PurchaseAskPopup = null;
		IntroAnim = null;
		GlobalRankUI = null;

		HideAllUI();
		CurrentActiveUI = string.Empty;
	}

	void DestroyUI(MonoBehaviour ui)
	{
		if (ui != null)
		{
			Destroy(ui.gameObject);
		}
	}

	void SetUIActive(MonoBehaviour ui, bool active)
	{
		if (ui != null)
		{
			ui.gameObject.SetActive(active);
		}
	}

	void HideAllUI()
	{
		SetUIActive(LobbyUI, false);
		SetUIActive(ShopUI, false);
		SetUIActive(HangarFighterUI, false);
		SetUIActive(HangarTurretUI, false);
		SetUIActive(MatchingUI, false);
		SetUIActive(MissionStageMapUI, false);
		SetUIActive(MissionStageUI, false);
		SetUIActive(SettingUI, false);
		SetUIActive(InvitationUI, false);
		SetUIActive(LeagueRankUI, false);
		SetUIActive(LeagueRewardUI, false);
		SetUIActive(WeeklyRewardUI, false);
		SetUIActive(PurchaseUI, false);
	}

	/// <summary>
	/// Hides the full screen named by CurrentActiveUI through its own Hide.
	/// </summary>
	void HideCurrentUI()
	{
		switch (CurrentActiveUI)
		{
		case "LobbyUI":
			if (LobbyUI) LobbyUI.Hide();
			break;
		case "ShopUI":
			if (ShopUI) ShopUI.Hide();
			break;
		case "HangarFighterUI":
			if (HangarFighterUI) HangarFighterUI.Hide();
			break;
		case "HangarTurretUI":
			if (HangarTurretUI) HangarTurretUI.Hide();
			break;
		case "MatchingUI":
			if (MatchingUI) MatchingUI.Hide();
			break;
		case "MissionStageMapUI":
			if (MissionStageMapUI) MissionStageMapUI.Hide();
			break;
		case "MissionStageUI":
			if (MissionStageUI) MissionStageUI.Hide();
			break;
		case "SettingUI":
			if (SettingUI) SettingUI.Hide();
			break;
		case "InvitationUI":
			if (InvitationUI) InvitationUI.Hide();
			break;
		case "GlobalRankUI":
			if (GlobalRankUI) GlobalRankUI.Hide();
			break;
		case "LeagueRankUI":
			if (LeagueRankUI) LeagueRankUI.Hide();
			break;
		case "PurchaseUI":
			if (PurchaseUI) PurchaseUI.Hide();
			break;
		}
	}

	void ChangeActiveUI(string name)
	{
		if (CurrentActiveUI != name)
		{
			HideCurrentUI();
		}
		CurrentActiveUI = name;
		if (MenuUI)
		{
			MenuUI.Show(name);
		}
	}

	/// <summary>
	/// Turns the lobby root, its cameras, the 3D stage and the purchase bar on.
	/// </summary>
	public void Show()
	{
		gameObject.SetActive(true);
		if (OrthoCamera)
		{
			OrthoCamera.gameObject.SetActive(true);
		}
		if (PerspectiveCamera)
		{
			PerspectiveCamera.gameObject.SetActive(true);
		}
		if (Main3DUI)
		{
			Main3DUI.gameObject.SetActive(true);
		}
		if (PurchaseUI)
		{
			PurchaseUI.Show();
		}
	}

	/// <summary>
	/// Back to the state before login: screens closed, nothing queued, the after-login work to do
	/// again.
	/// </summary>
	public void InitMainUI()
	{
		m_ReservedActions.Clear();
		DestroyDynamicMainUI();
		if (TutorialManager)
		{
			Destroy(TutorialManager.gameObject);
			TutorialManager = null;
		}
		bShowPopup = false;
		bLoginNoticesShown = false;
		bMainUIResetProcessComplete = false;
		StartLastWeekRankingPopup = false;
		Attendence = 0;
	}

	/// <summary>
	/// After-login work in the lobby: the notices, the events' notice, the attendance reward, then
	/// last week's ranking. Appointed battles are refused until it is done.
	/// </summary>
	public void Reset()
	{
		bMainUIResetProcessComplete = false;
		StartCoroutine(ResetProcess());
	}

	IEnumerator ResetProcess()
	{
		bool notices = !bLoginNoticesShown;
		bLoginNoticesShown = true;
		// The notices of the login info; NoticeUI clears its own copy when its last page closes.
		if (notices && NoticeUI && DataTable.Instance.m_NoticeData.Count > 0)
		{
			NoticeUI.m_NoticeData = new Dictionary<int, NoticeData>(DataTable.Instance.m_NoticeData);
			NoticeUI.Show();
			while (NoticeUI && NoticeUI.GameObjectActivity)
			{
				yield return null;
			}
		}

		// The events' notice, from its prefab; it destroys itself after its last page.
		if (notices && DataTable.Instance.m_Event.Count > 0)
		{
			EventNoticeUI eventNoticeUI = CreateUI<EventNoticeUI>("EventNoticeUI");
			if (eventNoticeUI)
			{
				eventNoticeUI.m_EventData = new Dictionary<int, EventData>(DataTable.Instance.m_Event);
				eventNoticeUI.Show();
				while (eventNoticeUI && eventNoticeUI.GameObjectActivity)
				{
					yield return null;
				}
				// Skipped today: Show showed nothing.
				if (eventNoticeUI)
				{
					Destroy(eventNoticeUI.gameObject);
				}
			}
		}

		if (Attendence > 0 && !string.IsNullOrEmpty(AttendenceItemType))
		{
			Attendence = 0;
			StartRewardUI(AttendenceItemType, AttendencenAmount, StringDictionary.GetString("출석보상"), true);
			while (RewardUI && RewardUI.gameObject.activeInHierarchy)
			{
				yield return null;
			}
		}

		if (StartLastWeekRankingPopup && WeeklyRewardUI)
		{
			StartLastWeekRankingPopup = false;
			// It shows the player's row of the lobby ranking, which comes with the ranking's reply.
			while (LobbyUI.LobbySocialUI.PlayerRankListViewItem.UserInfo == null)
			{
				yield return null;
			}
			WeeklyRewardUI.Show();
			while (WeeklyRewardUI && WeeklyRewardUI.gameObject.activeInHierarchy)
			{
				yield return null;
			}
			// Seen: it is not shown again until the next week.
			ServerManager.Instance.ConfirmLastWeekScoreList();
		}

		bMainUIResetProcessComplete = true;
	}

	/// <summary>
	/// Refreshes the texts of the screens shown after the language changed.
	/// </summary>
	public void ChangeLanCode()
	{
		if (MenuUI)
		{
			MenuUI.OnShow();
		}
		if (LobbyUI && LobbyUI.gameObject.activeInHierarchy)
		{
			LobbyUI.Show();
		}
		if (SettingUI && SettingUI.gameObject.activeInHierarchy)
		{
			SettingUI.Show();
		}
	}

	#region Screens

	public void StartLobbyUI()
	{
		ChangeActiveUI("LobbyUI");
		if (PerspectiveCamera)
		{
			PerspectiveCamera.gameObject.SetActive(true);
		}
		if (Main3DUI)
		{
			Main3DUI.gameObject.SetActive(true);
			Main3DUI.TurnTable.SetActive(true);
			Main3DUI.TurretDisplayStage.gameObject.SetActive(false);
			Main3DUI.AircraftDisplayStage.ChangeAircraft(PlayerInfomation.Instance.EquipAircraft, PlayerInfomation.Instance.EquipSkin);
		}
		if (LobbyUI)
		{
			LobbyUI.Show();
		}
	}

	public void StartShopUI()
	{
		ChangeActiveUI("ShopUI");
		if (ShopUI)
		{
			ShopUI.Show();
			ShopUI.Reset();
		}
	}

	public void SetStartShopUI()
	{
		m_ReservedActions.Add(StartShopUI);
	}

	public void RefreshShopUI()
	{
		if (ShopUI)
		{
			ShopUI.Refresh();
		}
	}

	/// <summary>
	/// bEquipState true opens on the equipped fighter.
	/// </summary>
	public void StartFighterHangarUI(bool bEquipState = true)
	{
		ChangeActiveUI("HangarFighterUI");
		if (HangarFighterUI)
		{
			HangarFighterUI.CurrHargarType = Hangar.HangarType.Fighter;
			HangarFighterUI.Show();
		}
	}

	public void StartTurretHangarUI()
	{
		ChangeActiveUI("HangarTurretUI");
		if (HangarTurretUI)
		{
			HangarTurretUI.CurrHargarType = Hangar.HangarType.Turret;
			HangarTurretUI.Show();
		}
	}

	public void StartMatchingUI()
	{
		ChangeActiveUI("MatchingUI");
		if (MatchingUI)
		{
			MatchingUI.Show();
			MatchingUI.ResetUI();
		}
	}

	/// <summary>
	/// Opens the stage screen on its default map: the map progress answer
	/// (ServerManager.OnMissionStageMapProgress) fills the stage screen's map tabs.
	/// </summary>
	public void StartMissionStageUI()
	{
		OnSetMissionStageUI(0);
	}

	/// <summary>
	/// Opens the stages of map group iMapGroup (0: the default map, which the map progress's
	/// answer opens).
	/// </summary>
	public void OnSetMissionStageUI(int iMapGroup)
	{
		if (IntroAnim)
		{
			Destroy(IntroAnim.gameObject);
			IntroAnim = null;
		}
		ChangeActiveUI("MissionStageUI");
		if (MissionStageUI)
		{
			MissionStageUI.gameObject.SetActive(true);
			MissionStageUI.Show();
			if (iMapGroup != 0)
				MissionStageUI.Active(iMapGroup);
		}
	}

	/// <summary>
	/// Plays the intro cut scene; at its end it opens the first mission map.
	/// </summary>
	public void StartIntoAnim()
	{
		HideCurrentUI();
		CurrentActiveUI = "IntroAnim";
		if (IntroAnim == null)
		{
			IntroAnim = CreateUI<introAnim>("introAnim");
		}
		if (IntroAnim)
		{
			IntroAnim.gameObject.SetActive(true);
		}
		else
		{
			OnSetMissionStageUI(1);
		}
	}

	/// <summary>
	/// Choice of the fighters for mission stage iStageIndex.
	/// </summary>
	public void OnSetFighterEquipmentUI(int iStageIndex)
	{
		if (FighterEquipmentUI == null)
		{
			FighterEquipmentUI = CreateUI<FighterEquipmentUI>("FighterEquipmentUI");
		}
		if (FighterEquipmentUI)
		{
			FighterEquipmentUI.Show(iStageIndex);
		}
	}

	public void StartMailUI()
	{
		if (MailUI == null)
		{
			MailUI = CreateUI<MailUI>("MailUI");
		}
		if (MailUI)
		{
			MailUI.Show();
		}
	}

	/// <summary>
	/// The mail popup closes by destroying itself.
	/// </summary>
	public void CloseMailPopUpUI()
	{
		if (MailUI)
		{
			MailUI.Hide();
		}
		MailUI = null;
	}

	public void StartSettingUI()
	{
		ChangeActiveUI("SettingUI");
		if (SettingUI)
		{
			SettingUI.Show();
		}
	}

	/// <summary>
	/// The global ranking arrived: the ranking screen opens (its Show asks for the list again), or
	/// the open one lists it.
	/// </summary>
	public void SetGlobalRankUI()
	{
		m_ReservedActions.Add(delegate()
		{
			if (GlobalRankUI)
			{
				GlobalRankUI.AddGlobalRankItemList();
				return;
			}
			GlobalRankUI = CreateUI<GlobalRankUI>("GlobalRankUI");
			if (GlobalRankUI)
			{
				ChangeActiveUI("GlobalRankUI");
				GlobalRankUI.Show();
			}
		});
	}

	public void SetLeagueRankUI(GameMode eGameMode)
	{
		m_ReservedActions.Add(delegate()
		{
			ChangeActiveUI("LeagueRankUI");
			if (LeagueRankUI)
			{
				LeagueRankUI.Show(eGameMode);
			}
		});
	}

	public void SetLeagueRewardUI()
	{
		m_ReservedActions.Add(delegate()
		{
			if (LeagueRewardUI)
			{
				LeagueRewardUI.Show();
			}
		});
	}

	/// <summary>
	/// The season's end: the league popup, then the rewards.
	/// </summary>
	public void SetLeagueSeasonEndWithRewardUI()
	{
		m_ReservedActions.Add(delegate()
		{
			if (LeaguePopupUI)
			{
				LeaguePopupUI.Show();
			}
			if (LeagueRewardUI)
			{
				LeagueRewardUI.Show();
			}
		});
	}

	public void StartTutorialManager()
	{
		if (TutorialManager == null)
		{
			TutorialManager = CreateUI<TutorialManager>("TutorialManager");
		}
		if (TutorialManager)
		{
			TutorialManager.gameObject.SetActive(true);
		}
	}

	public void StartInputNicknameUI()
	{
		if (InputNicknameUI == null)
		{
			InputNicknameUI = CreateUI<InputNicknameUI>("InputNicknameUI");
		}
		if (InputNicknameUI)
		{
			InputNicknameUI.Show();
		}
	}

	public void StartEnchantWindowUI(bool IsEnchantMode, int FighterIndex, int SkinIndex, int PrevSkinLevel, int CurrSkinLevel, int PrevSkinExp, int CurrSkinExp)
	{
		if (EnchantWindowPopup == null)
		{
			EnchantWindowPopup = CreateUI<EnchantWindowUI>("EnchantWindowUI");
		}
		if (EnchantWindowPopup)
		{
			bool bTurnTable = Main3DUI && Main3DUI.TurnTable.activeInHierarchy;
			bool bTurret = Main3DUI && Main3DUI.TurretDisplayStage.gameObject.activeInHierarchy;
			EnchantWindowPopup.Show(FighterIndex, SkinIndex, bTurnTable, bTurret);
			if (EnchantWindowPopup)
			{
				EnchantWindowPopup.Reset(IsEnchantMode, PrevSkinLevel, CurrSkinLevel, PrevSkinExp, CurrSkinExp);
			}
		}
	}

	public void StartRewardUI(string ItemName, int ItemnAmount, string Title = null, bool IsoneBox = true)
	{
		if (RewardUI == null)
		{
			RewardUI = CreateUI<RewardUI>("RewardUI");
		}
		if (RewardUI)
		{
			RewardUI.Show(ItemName, ItemnAmount, Title, IsoneBox);
		}
	}

	public void StartBeginnerOfferUI(ref OfferPackageInfo packInfo)
	{
		if (OfferPackagePopup == null)
		{
			OfferPackagePopup = CreateUI<OfferPackagePopup>("OfferPackagePopup");
		}
		if (OfferPackagePopup)
		{
			OfferPackagePopup.Show(ref packInfo);
		}
	}

	public void OnOpenPurchaseAskPopup(string strState, int iMedal, string strInfo)
	{
		if (PurchaseAskPopup == null)
		{
			PurchaseAskPopup = CreateUI<PurchaseAskPopup>("PurchaseAskPopup");
		}
		if (PurchaseAskPopup)
		{
			PurchaseAskPopup.Show(strState, PurchaseAskPopup.PurchaseType.PurchaseType_Medal, iMedal, strInfo);
		}
	}

	public void StartRandomBoxBuyPopup(DetailRandomBoxInfo rbInfo)
	{
		if (RandomBoxBuyPopup == null)
		{
			RandomBoxBuyPopup = CreateUI<RandomBoxBuyPopup>("RandomBoxBuyPopup");
		}
		if (RandomBoxBuyPopup)
		{
			RandomBoxBuyPopup.Show(rbInfo);
		}
	}

	public void SetStartRandomBoxBuyItemUI(DetailRandomBoxInfo rbInfo)
	{
		m_ReservedActions.Add(delegate() { StartRandomBoxBuyPopup(rbInfo); });
	}

	public void StartRandomBoxResultPopup(OpenRandomBoxInfo rbInfo)
	{
		if (RandomBoxBuyPopup && RandomBoxBuyPopup.GameObjectActivity)
		{
			RandomBoxBuyPopup.Hide();
		}
		if (RandomBoxResultPopup == null)
		{
			RandomBoxResultPopup = CreateUI<RandomBoxResultUI>("RandomBoxResultUI");
		}
		if (RandomBoxResultPopup)
		{
			RandomBoxResultPopup.Show(rbInfo);
		}
	}

	public void SetStartRandomBoxRewardItemUI(OpenRandomBoxInfo rbInfo)
	{
		m_ReservedActions.Add(delegate() { StartRandomBoxResultPopup(rbInfo); });
	}

	public void StartPilotCardAnimation(ReceviedPilotCardInfo pCardInfo)
	{
		if (PilotCardAniUI == null)
		{
			PilotCardAniUI = CreateUI<PilotCardAnimationPopUpUI>("PilotCardAnimationPopUpUI");
		}
		if (PilotCardAniUI)
		{
			PilotCardAniUI.Show(pCardInfo, false);
		}
	}

	#endregion

	#region Popups and toasts

	/// <summary>
	/// Small popup; State decides what its buttons do (see PopupUI). UserId and UserNickname are
	/// kept for the friend popups, ExtraDesc goes under the text.
	/// </summary>
	public void StartSmallopupUI(string State, string Desc, bool CancelButton = false, string UserId = null, string UserNickname = null, string ExtraDesc = "")
	{
		if (PopupUI == null)
		{
			return;
		}
		bShowPopup = true;
		PopupUI.SaveUserInfo(UserId, UserNickname);
		PopupUI.SetSmallSizePopup(State, Desc, CancelButton);
		if (PopupUI.SmallExtraDesc != null && !string.IsNullOrEmpty(ExtraDesc))
		{
			PopupUI.SmallExtraDesc.text = ExtraDesc;
		}
	}

	public void StartBigPopupUI(string State, string Desc, bool CancelButton = false, string UserId = null, string UserNickname = null, string ExtraDesc = "")
	{
		if (PopupUI == null)
		{
			return;
		}
		bShowPopup = true;
		PopupUI.SaveUserInfo(UserId, UserNickname);
		PopupUI.SetBigSizePopup(State, Desc, CancelButton);
		if (PopupUI.BigExtraDesc != null && !string.IsNullOrEmpty(ExtraDesc))
		{
			PopupUI.BigExtraDesc.text = ExtraDesc;
		}
	}

	public void StartSmallpopupUIByServerManager(string State, string Desc, bool CancelButton = false, string UserId = null, string UserNickname = null, string ExtraDesc = "")
	{
		// Raised now, so a caller waiting on bShowPopup waits for this popup too.
		bShowPopup = true;
		m_ReservedActions.Add(delegate() { StartSmallopupUI(State, Desc, CancelButton, UserId, UserNickname, ExtraDesc); });
	}

	public void StartBigPopupUIByServerManager(string State, string Desc, bool CancelButton = false, string UserId = null, string UserNickname = null, string ExtraDesc = "")
	{
		bShowPopup = true;
		m_ReservedActions.Add(delegate() { StartBigPopupUI(State, Desc, CancelButton, UserId, UserNickname, ExtraDesc); });
	}

	/// <summary>
	/// A short message that fades by itself.
	/// </summary>
	public void StartToastUI(string Message)
	{
		LogManager.ShowLog("Toast : " + Message);
		if (ToastUI)
		{
			ToastUI.Show(new ToastData(Message, (int)EGlobalMessageType.NONE, (int)EGlobalMessageOutputType.OUT), true);
		}
	}

	public void StartToastUIByServerManager(string Message)
	{
		m_ReservedActions.Add(delegate() { StartToastUI(Message); });
	}

	#endregion
}
