/*
 * Runs the pre-battle matching screen. It fills a player panel and an enemy panel, swaps between a
 * waiting view and a ready view, and sends the player on to battle or back out. The three
 * Set...MatchingMode helpers choose which pair of MatchingMode panels is visible (random, league
 * or mission) and set PlayerMatchingMode and EnemyMatchingMode, which every later MatchingInfo
 * lookup uses as its key. MatchingInfo is filled only in ResetUI, so ResetUI must run before any
 * method that indexes it, or the lookup throws KeyNotFoundException. Server code only raises a
 * flag through SetEnemyJoinUIByServerManager; Update consumes that flag and runs SetEnemyJoinUI,
 * which picks one of four enemy-setup methods. Update also times the retreat button, the
 * appointed-battle timeout and the repeated mission game-start request.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class MatchingUI : MonoBehaviour
{
	// 처음에 호출되서 보이게 될 UI들
	public enum MatchingModeTag
	{
		/// <summary>
		/// Each tag is a key into MatchingInfo; every mode has one player panel and one enemy
		/// panel, and all six must be present because each Set...MatchingMode method touches all of
		/// them.
		/// </summary>
		PlayerRB, EnemyRB, PlayerLeague, EnemyLeague, PlayerMissionStage, EnemyMissionStage
	}
	/// <summary>
	/// Left at its default (the first tag, PlayerRB) until a Set...MatchingMode method runs;
	/// SetCountdown compares it against PlayerMissionStage.
	/// </summary>
	public MatchingModeTag PlayerMatchingMode;
	public MatchingModeTag EnemyMatchingMode = MatchingModeTag.EnemyRB;
	/// <summary>
	/// Panels assigned in the inspector. ResetUI copies them into MatchingInfo keyed by each
	/// panel's MatchingIndex; a later panel with an already-used index is ignored.
	/// </summary>
	public List<MatchingMode> MatchingInfoList = new List<MatchingMode>();
	public Dictionary<MatchingModeTag, MatchingMode> MatchingInfo = new Dictionary<MatchingModeTag, MatchingMode>();

	public GameObject MatchingReadyUI;
	public GameObject MatchingWaitingUI;
	public RepeatProgressBar WaitingEnemyProgressBarUI;
	/// <summary>
	/// Seconds after MatchingElapasedTime is zeroed in ResetUI before Update shows the retreat
	/// button.
	/// </summary>
	float MatchingRetreateButtonShowTime = 2.0f;
	/// <summary>
	/// Overwritten in StartAlternativeMatchingUI with a whole number from 3 to 6.
	/// </summary>
	public float IsAlternativeNPCWaitTime = 3.0f;
	
	// 버튼들
	public GameObject ReadyForBattleButton;
	public GameObject RetreatForBattleButton;

	// 텍스트정보들
	public GameObject EnemyReadyForBattleLabel;
	public GameObject EnemyNotReadyForBattleLabel;
	public UISprite ReadyCountdownSpriteUI;

	public GameObject GoMainButton;

	public UILabel NoticeLabel;
	public UILabel StageNoticeLabel;
	public UILabel WaitingEnemyLabel;

	// 뒷 배경사진
	public GameObject MatchingUIBackGround;
	
	//장착 아이템 버튼
	public UIButton		EquipMissileButton;
	public UIButton 	EquipItemButton1;
	public UIButton 	EquipItemButton2;
	
	//장착 아이템 팝업
	public EquipItemUI 	EquipItemUIPopUP;
	public GameObject 	EquipPopup;
	
	public UISprite 	EquipMissileButtonImage;
	public UISprite 	EquipItemButtonImage1;
	public UISprite 	EquipItemButtonImage2;

	/// <summary>
	/// Counts up in Update only until it passes MatchingRetreateButtonShowTime, so the retreat
	/// button is shown once per ResetUI.
	/// </summary>
	private float MatchingElapasedTime = 0.0f;

	/// <summary>
	/// Set to true by the single, alternative-NPC and mission setup methods.
	/// </summary>
	private bool IsSingleMode = false;

	/// <summary>
	/// Seconds left for an appointed battle to start; Show sets it to 15 and Update counts it down.
	/// </summary>
	private float AppointBattleCount = 0.0f;
	
	public GameObject VSText;
	
	/// <summary>
	/// Mirrors the active state that Show and Hide set on the game object.
	/// </summary>
	public bool GameObjectActivity = false;
	/// <summary>
	/// Raised by SetEnemyJoinUIByServerManager and cleared by Update and SetEnemyJoinUI, so the
	/// enemy setup runs once per raise.
	/// </summary>
	public bool bSetEnemyJoinUI;
	
	/// <summary>
	/// While true, Update resends the mission game-start request each time fSendMSGameStartTime
	/// runs out.
	/// </summary>
	public bool bSendMSGameStart;
	/// <summary>
	/// Seconds until the next mission game-start resend; 0 or below means send on the next frame.
	/// </summary>
	public float fSendMSGameStartTime;

	/// <summary>
	/// Shows only the random-battle panels. Every key it uses must already be in MatchingInfo.
	/// </summary>
	private void SetRandomMatchingMode()
	{
		PlayerMatchingMode = MatchingModeTag.PlayerRB;
		EnemyMatchingMode = MatchingModeTag.EnemyRB;
	
		MatchingInfo[MatchingModeTag.PlayerRB].Show();
		MatchingInfo[MatchingModeTag.PlayerLeague].Hide(); // 리그전 정보 표시 꺼줌
		MatchingInfo[MatchingModeTag.EnemyRB].Show();
		MatchingInfo[MatchingModeTag.EnemyLeague].Hide(); // 리그전 정보 표시 꺼줌
		MatchingInfo[MatchingModeTag.PlayerMissionStage].Hide();
		MatchingInfo[MatchingModeTag.EnemyMissionStage].Hide();
	}
	/// <summary>
	/// Also hides both mission panels, so only the two league panels stay visible.
	/// </summary>
	private void SetLeagueMatchingMode()	// 리그는 RB모드 끄고 리그 키기
	{
		PlayerMatchingMode = MatchingModeTag.PlayerLeague;
		EnemyMatchingMode = MatchingModeTag.EnemyLeague;

		MatchingInfo[MatchingModeTag.PlayerLeague].Show();
		MatchingInfo[MatchingModeTag.PlayerRB].Hide();	// 리그는 RB 끄고 리그 키기
		MatchingInfo[MatchingModeTag.EnemyLeague].Show();
		MatchingInfo[MatchingModeTag.EnemyRB].Hide();	// 리그는 RB 끄고 리그 키기
		MatchingInfo[MatchingModeTag.PlayerMissionStage].Hide();
		MatchingInfo[MatchingModeTag.EnemyMissionStage].Hide();
	}
	/// <summary>
	/// Hides the four random and league panels and shows only the two mission panels.
	/// </summary>
	private void SetMissionMatchingMode()
	{
		PlayerMatchingMode = MatchingModeTag.PlayerMissionStage;
		EnemyMatchingMode = MatchingModeTag.EnemyMissionStage;

		MatchingInfo[MatchingModeTag.PlayerLeague].Hide();
		MatchingInfo[MatchingModeTag.PlayerRB].Hide();
		MatchingInfo[MatchingModeTag.EnemyLeague].Hide();
		MatchingInfo[MatchingModeTag.EnemyRB].Hide();
		MatchingInfo[MatchingModeTag.PlayerMissionStage].Show();
		MatchingInfo[MatchingModeTag.EnemyMissionStage].Show();
	}
	/// <summary>
	/// Points every child UIAnchor at the main UI's orthographic camera so anchored widgets are
	/// placed against that camera. It is skipped when MainUI is missing.
	/// </summary>
	void Start()
	{
		if (GameManager.Instance.MainUI)
		{
			UIAnchor[] Anchors = gameObject.GetComponentsInChildren<UIAnchor>();

			foreach (var anchor in Anchors)
			{
				anchor.uiCamera = GameManager.Instance.MainUI.OrthoCamera;
			}
		}
	}

	
	// Update is called once per frame
	void Update()
	{
		// Once the elapsed time passes the threshold, this whole block stops running until ResetUI
		// zeroes the timer again.
		if (MatchingElapasedTime < MatchingRetreateButtonShowTime)
		{
			MatchingElapasedTime += Time.deltaTime;   

			// 2초가 넘으면 리트리트 버튼을 출력
			if (MatchingElapasedTime > MatchingRetreateButtonShowTime)
			{
				// Appointed battles never get the retreat button here; their exit is the timeout
				// below.
				if (!GameManager.Instance.AppointBattleFlag)
				{
					if (RetreatForBattleButton)
					{
						// Registers back-button id 17 for this screen. The Start...ReadyUI methods
						// and ResetUI release it with OnHideId(17) when they hide the button.
						BackButtonManager.RegisterAt(17, this);
						RetreatForBattleButton.SetActive(true);
					}
				}
			}
		}

		// SetEnemyJoinUI sets ReadyCountdownStarted for non-mission battles, which stops this
		// timeout once an opponent has joined. With the 15 that Show sets, about 15 seconds
		// without a join cancels the appointment.
		if (GameManager.Instance.AppointBattleFlag && !GameManager.Instance.ReadyCountdownStarted)
		{
			AppointBattleCount -= Time.deltaTime;
			if (AppointBattleCount < 0)
			{
				//초대전투없음
				GameManager.Instance.AppointBattleFlag = false;
				// Cancels on the server, returns to the lobby, and shows string 1042 formatted
				// with the invited opponent's nickname.
				NetworkManager.Instance.RequestAppointBattleCancel();
				GameManager.Instance.MainUI.StartLobbyUI();
				GameManager.Instance.MainUI.StartSmallopupUI("", string.Format(StringDictionary.GetString(1042), NetworkManager.Instance.AppointBattleMachingPlayerNick));
			}
		}
			
		// UI changes for a join are made here rather than in the server callback. The mission
		// game-start resend state is cleared after SetEnemyJoinUI, so a join always leaves it
		// idle.
		if (bSetEnemyJoinUI)
		{
			bSetEnemyJoinUI = false;
			SetEnemyJoinUI();

			bSendMSGameStart = false;
			fSendMSGameStartTime = 0.0f;
		}

		// Counts the resend delay down to at most one frame below zero.
		if(fSendMSGameStartTime > 0.0f)
			fSendMSGameStartTime -= Time.deltaTime;
		
		// Sends the mission start at once when the delay is spent, then again every 1.5 seconds
		// for as long as bSendMSGameStart stays true.
		if (bSendMSGameStart && fSendMSGameStartTime <= 0.0f)
		{
			ServerManager.Instance.GameStart("MS", GameManager.Instance.EquipItemList, GameManager.Instance.CurrentEnemyUserID,GameManager.Instance.iStageIndex);
			fSendMSGameStartTime = 1.5f;
		}
	}

	/// <summary>
	/// Animates the waiting label: it starts from string 1065, appends ". " once every 0.2 seconds
	/// up to five times, then resets, so one cycle takes six ticks (1.2 s). The loop ends when the
	/// battle scene is playing or the main UI's active screen is no longer "MatchingUI". Show
	/// starts it on GameManager, so Hide's StopAllCoroutines on this component does not stop it;
	/// only the loop condition does.
	/// </summary>
	IEnumerator RefreshWiatingText()
	{
		int Count = 0;
		WaitingEnemyLabel.text = string.Format(StringDictionary.GetString(1065));
		while (!GameManager.Instance.IsPlayingBattleScene && GameManager.Instance.MainUI.CurrentActiveUI == "MatchingUI")
		{
			if (Count < 5)
			{
				WaitingEnemyLabel.text += ". ";
				Count++;
			}
			else
			{
				WaitingEnemyLabel.text = string.Format(StringDictionary.GetString(1065));
				Count = 0;
			}
			yield return new WaitForSeconds(0.2f);
		}
	}
	/// <summary>
	/// Polls once a second and refreshes the enemy missile sprite only when CurrentEnemyMissileID
	/// differs from the last value seen. It is started on this component, so Hide stops it.
	/// </summary>
	IEnumerator RefreshEnemyEquipItem4Image()
	{
		int TempCurrentEnemyMissileID = GameManager.Instance.CurrentEnemyMissileID;
		
		while (!GameManager.Instance.IsPlayingBattleScene && GameManager.Instance.MainUI.CurrentActiveUI == "MatchingUI")
		{
			if (TempCurrentEnemyMissileID != GameManager.Instance.CurrentEnemyMissileID)
			{
				int iMissileCount = GameManager.Instance.CurrentEnemyMissileID;

				// Uses the enemy panel chosen by the current EnemyMatchingMode at the moment of
				// the change.
				MatchingInfo[EnemyMatchingMode].SetMissileSprite(iMissileCount);
				TempCurrentEnemyMissileID = GameManager.Instance.CurrentEnemyMissileID;
			}
			yield return new WaitForSeconds(1.0f);
		}
	}

	/// <summary>
	/// Activates the screen and checks the player's three equip slots against the inventory. Slots
	/// whose items are gone or used up are cleared, and the equip popup opens at the end.
	/// CurrentCountDown is reset to 10 so the first countdown step plays its sound.
	/// </summary>
	public void Show()
	{
		GameObjectActivity = true;
		gameObject.SetActive(true);
		GameManager.Instance.EndMovingScene();
		CurrentCountDown = 10;
		CalcPerspectivecameraRect();
		// Hidden here and reopened by EquipPopupShow at the end, after the slot sprites are set.
		EquipPopup.SetActive(false);

		if (ReadyCountdownSpriteUI)
			ReadyCountdownSpriteUI.gameObject.SetActive(false);

		// Starts the appointed-battle timeout that Update counts down.
		AppointBattleCount = 15;
		GameManager.Instance.StartCoroutine(RefreshWiatingText());

		EquipMissileButton.gameObject.SetActive(true);
		EquipItemButton1.gameObject.SetActive(true);
		EquipItemButton2.gameObject.SetActive(true);

		// Only a placeholder; each branch below reads the real entry from the inventory.
		Invenitem invenItem = new Invenitem();

		// Item slot 1: an owned entry with Amount above 0 shows its inner-shop sprite. An entry
		// with Amount 0 or less is removed from the inventory, and a missing entry only resets the
		// slot. In both of those cases the slot becomes -1, the empty value for item slots, and
		// the empty-box sprite is shown.
		if (PlayerInfomation.Instance.Inven.ContainsKey(PlayerInfomation.Instance.EquipItem1))
		{
			invenItem = PlayerInfomation.Instance.Inven[PlayerInfomation.Instance.EquipItem1];
			if (invenItem.Amount > 0)
			{
				EquipItemButtonImage1.gameObject.SetActive(true);
				EquipItemButtonImage1.spriteName = DataTable.Instance.m_mapItemInnerShop[invenItem.Index].Sresource;
			}
			else
			{
				PlayerInfomation.Instance.Inven.Remove(PlayerInfomation.Instance.EquipItem1);
				PlayerInfomation.Instance.EquipItem1 = -1;
				EquipItemButtonImage1.spriteName = "empty_noitem_box";
			}
		}
		else
		{
			PlayerInfomation.Instance.EquipItem1 = -1;
			EquipItemButtonImage1.spriteName = "empty_noitem_box";
		}

		// Item slot 2 follows the same rules as slot 1.
		if (PlayerInfomation.Instance.Inven.ContainsKey(PlayerInfomation.Instance.EquipItem2))
		{
			invenItem = PlayerInfomation.Instance.Inven[PlayerInfomation.Instance.EquipItem2];
			if (invenItem.Amount > 0)
			{
				EquipItemButtonImage2.gameObject.SetActive(true);
				EquipItemButtonImage2.spriteName = DataTable.Instance.m_mapItemInnerShop[invenItem.Index].Sresource;
			}
			else
			{
				PlayerInfomation.Instance.Inven.Remove(PlayerInfomation.Instance.EquipItem2);
				PlayerInfomation.Instance.EquipItem2 = -1;
				EquipItemButtonImage2.spriteName = "empty_noitem_box";
			}
		}
		else
		{
			PlayerInfomation.Instance.EquipItem2 = -1;
			EquipItemButtonImage2.spriteName = "empty_noitem_box";
		}

		// The missile slot uses 5000000 as its empty value instead of -1 and takes its sprite from
		// the missile table rather than the inner-shop table.
		if (PlayerInfomation.Instance.Inven.ContainsKey(PlayerInfomation.Instance.EquipItem4))
		{
			invenItem = PlayerInfomation.Instance.Inven[PlayerInfomation.Instance.EquipItem4];

			// An inventory entry whose Index is 5000000 shows the empty missile sprite and leaves
			// the inventory and the slot untouched.
			if (invenItem.Index == 5000000)
			{
				EquipMissileButtonImage.spriteName = "empty_noitem_missile";
			}
			else if (invenItem.Amount > 0)
			{
				// Writes the entry's own Index back into the slot, and the sprite lookup below
				// uses that value as its key into m_mapItemMissile.
				PlayerInfomation.Instance.EquipItem4 = invenItem.Index;
				EquipMissileButtonImage.gameObject.SetActive(true);
				EquipMissileButtonImage.spriteName = DataTable.Instance.m_mapItemMissile[PlayerInfomation.Instance.EquipItem4].Sresource;
			}
			else
			{
				PlayerInfomation.Instance.Inven.Remove(PlayerInfomation.Instance.EquipItem4);
				PlayerInfomation.Instance.EquipItem4 = 5000000;
				EquipMissileButtonImage.spriteName = "empty_noitem_missile";
			}
		}
		else
		{
			PlayerInfomation.Instance.EquipItem4 = 5000000;
			EquipMissileButtonImage.spriteName = "empty_noitem_missile";
		}

		// The VS text stays hidden while the equip popup is open; CloseEquip and EquipPopupHide
		// turn it back on.
		if (VSText)
		{
			VSText.SetActive(false);
		}

		EquipPopupShow();
		
		// The gold booster flag is updated only when inventory key 4100100 exists; otherwise
		// PassiveGoldx2Item keeps whatever value it already had. Otherwise the booster counts as
		// active only if the inner-shop entry 4100000's Index is owned and its ExpireTime is later
		// than the server's current time.
		CItemBase PassiveOneItemTemp = new CItemBase();
		if (PlayerInfomation.Instance.Inven.ContainsKey((int) 4100100))
		{
			CItemInnerShop itemInnerShop = DataTable.Instance.m_mapItemInnerShop[4100000];
			PassiveOneItemTemp = itemInnerShop;
			if (PlayerInfomation.Instance.Inven.ContainsKey(PassiveOneItemTemp.Index))
			{
				ulong UseableTime = 0;
				Invenitem temp = PlayerInfomation.Instance.Inven[PassiveOneItemTemp.Index];
				UseableTime = temp.ExpireTime;
				if (UseableTime > ServerManager.Instance.m_tmCurrentTime)
				{
					GameManager.Instance.PassiveGoldx2Item = true;
					GameManager.Instance.DisplayLog("Passive Item Gold Booster");
				}
				else
				{
					GameManager.Instance.PassiveGoldx2Item = false;
				}
			}
			else
			{
				GameManager.Instance.PassiveGoldx2Item = false;
			}
		}
		// Hide clears this flag again.
		GameManager.Instance.IsStayInMatchingUI = true;
	}

	/// <summary>
	/// Stops only coroutines started on this component, such as the enemy missile poll; the
	/// waiting-text animation runs on GameManager and stops through its own loop condition.
	/// </summary>
	public void Hide()
	{
		StopAllCoroutines();
		GameManager.Instance.IsStayInMatchingUI = false;
		GameObjectActivity = false;
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Sizes the 3D perspective camera's viewport to the background object. The background's world
	/// x is treated as spanning -wR..wR and y as -1..1, and each is mapped to 0..1. Example: on a
	/// 1920x1080 screen wR is about 1.778. A background at (0,0) with scale (1.6,1) gives a centre
	/// of 0.5,0.5, width 0.45 and height 0.5, so the rect starts near (0.2755, 0.2491).
	/// </summary>
	public void CalcPerspectivecameraRect()
	{
		LogManager.ShowLog("MatchingUI::CalcPerspectivecameraRect()");
		float wR = (float)Screen.width / (float)Screen.height;   
		
		float X = (MatchingUIBackGround.transform.position.x / wR + 1.0f) * 0.5f;
		float Y = (MatchingUIBackGround.transform.position.y + 1.0f) * 0.5f;
		float width = 0.5f * MatchingUIBackGround.transform.lossyScale.x / wR;
		float height = 0.5f * MatchingUIBackGround.transform.lossyScale.y;
		
		float wPixelRatio = 1.0f / Screen.width;
		float hPixelRatio = 1.0f / Screen.height;
		// Converts centre to corner by subtracting half the size, then moves the rect one pixel
		// right and one pixel down.
		Rect persRect = new Rect(X - (0.5f * width) + wPixelRatio, Y - (0.5f * height) - hPixelRatio, width, height);
		GameManager.Instance.MainUI.PerspectiveCamera.rect = persRect;
	}
	/// <summary>
	/// Rebuilds the player side for the current BattleType and returns the screen to its waiting
	/// state. It also clears pending join and mission-start requests from any earlier match.
	/// </summary>
	public void ResetUI()
	{
		// -1 clears the aircraft and skin remembered by both display stages.
		GameManager.Instance.MainUI.Main3DUI.MatchingPlayerAircraftDisplayStage.CurrentDisplayAircraftID = -1;
		GameManager.Instance.MainUI.Main3DUI.MatchingPlayerAircraftDisplayStage.CurrentDisplayAircraftSkinID = -1;
		GameManager.Instance.MainUI.Main3DUI.MatchingEnemyAircraftDisplayStage.CurrentDisplayAircraftID = -1;
		GameManager.Instance.MainUI.Main3DUI.MatchingEnemyAircraftDisplayStage.CurrentDisplayAircraftSkinID = -1;

		// Only missing keys are added, so calling ResetUI again does not make Dictionary.Add
		// throw.
		foreach(var item in MatchingInfoList)
		{
			if(!MatchingInfo.ContainsKey(item.MatchingIndex))
			{
				MatchingInfo.Add(item.MatchingIndex, item);
			}
		}

		// Topgun and RegularLeague share the league panels, MissionStage uses the mission panels,
		// and every other battle type uses the random panels.
		if (GameManager.Instance.BattleType == GameManager.BattleTypeTAG.Topgun || GameManager.Instance.BattleType == GameManager.BattleTypeTAG.RegularLeague)		// 리그
		{
			SetLeagueMatchingMode();
		}

		// 미션 스테이지
		else if (GameManager.Instance.BattleType == GameManager.BattleTypeTAG.MissionStage)
		{
			SetMissionMatchingMode();
		}

		// 랜덤
		else
		{
			SetRandomMatchingMode();       
		}

		if (GoMainButton)
		{
			GoMainButton.SetActive(false);
		}
		
		if (MatchingReadyUI)
		{
			MatchingReadyUI.SetActive(false);
		}

		if (WaitingEnemyProgressBarUI)
		{
			WaitingEnemyProgressBarUI.ResetTime();
		}

		if (MatchingWaitingUI)
		{
			MatchingWaitingUI.SetActive(true);
		}

		if (ReadyForBattleButton)
		{
			ReadyForBattleButton.SetActive(false);
		}
		int ShowFighterIndex = 0;
		int ShowSkinIndex = 0;

		if (GameManager.Instance.BattleType != GameManager.BattleTypeTAG.MissionStage)
		{
			if (NoticeLabel)
			{
				// The notice text is loaded now but kept hidden; the PvP and NPC setup methods
				// show it later. It stays empty if string 1080 is missing.
				string strNotice = string.Empty;
				if (StringDictionary.IsContain(1080))
				{
					strNotice = StringDictionary.GetString(1080);
				}
				
				NoticeLabel.text = strNotice;
				NoticeLabel.gameObject.SetActive(false);
			}

			// Outside mission mode the single equipped aircraft and skin are shown; mission mode
			// below uses the first entry of the equip arrays.
			ShowFighterIndex = PlayerInfomation.Instance.EquipAircraft;
			ShowSkinIndex = PlayerInfomation.Instance.EquipSkin;
		}
		else
		{
			if (StageNoticeLabel)
			{
				string strNotice = string.Empty;
				if (StringDictionary.IsContain(27900))
				{
					strNotice = string.Format(StringDictionary.GetString(27900));
				}

				StageNoticeLabel.text = strNotice;
				StageNoticeLabel.gameObject.SetActive(false);
			}
			
			ShowFighterIndex = PlayerInfomation.Instance.arEquipAircraft[0];
			ShowSkinIndex = PlayerInfomation.Instance.arEquipSkin[0];
		}
		

		// 플레이어 전투기	
		// 좌측
		// 전투기 부분은 예외처리 : 2,3번째 게임에 전투기를 바꾸었을 경우 1번째 로딩되었던 전투기가 보임
		if (GameManager.Instance.BattleType != GameManager.BattleTypeTAG.MissionStage)
		{
			if (GameManager.Instance.MainUI.Main3DUI.MatchingPlayerAircraftDisplayStage)
			{
				GameManager.Instance.MainUI.Main3DUI.MatchingPlayerAircraftDisplayStage.gameObject.SetActive(true);
				GameManager.Instance.MainUI.Main3DUI.MatchingPlayerAircraftDisplayStage.ChangeAircraft(ShowFighterIndex, ShowSkinIndex);
			}
		}
		else
		{
			// In mission mode the player's aircraft model is hidden entirely.
			GameManager.Instance.MainUI.Main3DUI.MatchingPlayerAircraftDisplayStage.gameObject.SetActive(false);
		}
		// The enemy model stays hidden until an enemy-setup method turns it back on.
		if(GameManager.Instance.MainUI.Main3DUI.MatchingEnemyAircraftDisplayStage)
		{
			GameManager.Instance.MainUI.Main3DUI.MatchingEnemyAircraftDisplayStage.gameObject.SetActive(false);
		}

		// Starts with the bundled default face texture and switches to the social profile image
		// when one exists. If the result is still the default, null is passed instead, so the
		// panel gets null whenever there is no real image.
		Texture UserProfile = (Texture)Resources.Load("common_faceslot_big");
		if (SocialManager.Instance.LocalUserInfo.UserProfileImage != null)
		{
			UserProfile = SocialManager.Instance.LocalUserInfo.UserProfileImage;
		}
		
		if (UserProfile.name == "common_faceslot_big")
		{
			UserProfile = null;
		}
		
		// The pilot card face stays empty and the side value stays 1 unless a positive card id is
		// owned and has card data. If SubType does not parse as an int, TryParse sets
		// pilotLightSide to 0.
		string pilotCardString = string.Empty;
		int pilotLightSide = 1;
		int EquipPCard = PlayerInfomation.Instance.EquipPCard;
		if (EquipPCard > 0 && PlayerInfomation.Instance.Inven.ContainsKey(EquipPCard) && DataTable.Instance.m_mapItemPilotCardData.ContainsKey(EquipPCard))
		{
			pilotCardString = DataTable.Instance.m_mapItemPilotCardData[EquipPCard].FaceslotResource;
			int.TryParse(DataTable.Instance.m_mapItemPilotCardData[EquipPCard].SubType, out pilotLightSide);
		}
		
		int toplevel = PlayerInfomation.Instance.Level;
		MatchingInfo[PlayerMatchingMode].SetDisplayInfo(GameManager.Instance.GetDenominationString(PlayerInfomation.Instance.Level) + PlayerInfomation.Instance.Nickname, SocialManager.Instance.LocalUserInfo.ProfileImageURL, toplevel, pilotCardString, pilotLightSide, UserProfile);

		// 전투기 연승 정보
		int PlayerCVC = PlayerInfomation.Instance.PVP_ConsecutiveVictory;
		MatchingInfo[PlayerMatchingMode].SetDisplayCVCInfo(PlayerCVC);

		// 캐논
		int ShowTurretIndex = PlayerInfomation.Instance.EquipTurret;
		// The equipped turret must be in the inventory, or this lookup throws. The two upgrade
		// levels are summed and 2 is subtracted; for example TDDMGLevel 3 and CDGLevel 2 show as
		// 3.
		int ShowTurretLevel = (PlayerInfomation.Instance.Inven[PlayerInfomation.Instance.EquipTurret].TDDMGLevel + PlayerInfomation.Instance.Inven[PlayerInfomation.Instance.EquipTurret].CDGLevel) - 2; //구현부 자체가 1이 추가된 상태로 있어서 몇처리 해줍니다
		MatchingInfo[PlayerMatchingMode].SetDisplayTurretInfo(ShowTurretIndex, ShowTurretLevel.ToString());

		// 전투기
		int ShowFighterLevel = (PlayerInfomation.Instance.Inven[ShowFighterIndex].HPLevel + PlayerInfomation.Instance.Inven[ShowFighterIndex].MOVLevel) - 2; //구현부 자체가 1이 추가된 상태로 있어서 몇처리 해줍니다
		MatchingInfo[PlayerMatchingMode].SetDisplayFighterInfo(ShowFighterIndex, ShowFighterLevel.ToString(), ShowSkinIndex);
		int SkinStarValue = 0;
		// A skin missing from m_AllSkinData shows 0 stars.
		if (DataTable.Instance.m_AllSkinData.ContainsKey(ShowSkinIndex))
		{
			SkinStarValue = DataTable.Instance.m_AllSkinData[ShowSkinIndex].SkinRank;
		}
		MatchingInfo[PlayerMatchingMode].SetStarSprite(SkinStarValue);

		// 승패전적
		int victoryCount = 0;
		int defeatCount = 0;
		string playCountText = string.Empty;
		string playCountText1;
		string playCountText2;

		// The record header and counts depend on the battle type; negative counts are shown as 0.
		switch (GameManager.Instance.BattleType)
		{
		case GameManager.BattleTypeTAG.Topgun:
			victoryCount = PlayerInfomation.Instance.PreLeagueVictoryCount > 0 ? PlayerInfomation.Instance.PreLeagueVictoryCount : 0;
			defeatCount = PlayerInfomation.Instance.PreLeagueDefeatCount > 0 ? PlayerInfomation.Instance.PreLeagueDefeatCount : 0;
			playCountText = StringDictionary.GetString("탑건리그전적");
			break;
		case GameManager.BattleTypeTAG.RegularLeague:
			victoryCount = PlayerInfomation.Instance.RegularLeagueVictoryCount > 0 ? PlayerInfomation.Instance.RegularLeagueVictoryCount : 0;
			defeatCount = PlayerInfomation.Instance.RegularLeagueDefeatCount > 0 ? PlayerInfomation.Instance.RegularLeagueDefeatCount : 0;
			string leagueName = GameManager.Instance.GetRegularLeagueName(PlayerInfomation.Instance.RegularLeagueName);
			// If the localized record string contains a format placeholder, the league name is
			// inserted into it; otherwise the name is put in front, separated by a space.
			if (StringDictionary.GetString("전적").Contains("{"))
			{
				playCountText = string.Format(StringDictionary.GetString("전적"), leagueName);
			}
			else
			{
				playCountText = (leagueName + " " + StringDictionary.GetString("전적"));
			}
			break;
		default:
			victoryCount = PlayerInfomation.Instance.WeeklyVictoryCount > 0 ? PlayerInfomation.Instance.WeeklyVictoryCount : 0;
			defeatCount = PlayerInfomation.Instance.WeeklyDefeatCount > 0 ? PlayerInfomation.Instance.WeeklyDefeatCount : 0;
			playCountText = StringDictionary.GetString("주간전적");
			break;
		}
		// Only counts above 1 take the plural word, so 0 and 1 use the singular. Each number is
		// wrapped in an NGUI color tag, so 1 victory becomes "[87CEFA]1[-] " followed by the Win
		// string.
		playCountText1 = victoryCount > 1 ? "[87CEFA]" + victoryCount + "[-] " + StringDictionary.GetString("Wins") : "[87CEFA]" + victoryCount + "[-] " + StringDictionary.GetString("Win");
		playCountText2 = defeatCount > 1 ? "[87CEFA]" + defeatCount + "[-] " + StringDictionary.GetString("Losses") : "[87CEFA]" + defeatCount + "[-] " + StringDictionary.GetString("Lose");
		// The final text is the header, a line break, then the wins and the losses on one line.
		playCountText = playCountText + "\n" + playCountText1 + " " + playCountText2;
		MatchingInfo[PlayerMatchingMode].SetDisplayPlayCount(playCountText);

		// 리그 표시
		int Ranking = 1;
		int Topranking = PlayerInfomation.Instance.PreLeagueMyRank;
		if (GameManager.Instance.BattleType == GameManager.BattleTypeTAG.RegularLeague)
		{
			Topranking = PlayerInfomation.Instance.RegularLeagueMyRank;
		}
		MatchingInfo[PlayerMatchingMode].SetDisplayLeagueInfo(Ranking, Topranking);

		// The countdown sprite is reset to the 10 image and hidden until SetCountdown receives a
		// value from 1 to 9.
		if (ReadyCountdownSpriteUI)
		{
			if (ReadyCountdownSpriteUI)
				ReadyCountdownSpriteUI.gameObject.SetActive(false);

			ReadyCountdownSpriteUI.spriteName = "vs_text_10";
		}

		// The retreat button is hidden and its back id released. Because the timer is zeroed just
		// below, Update shows the button again after MatchingRetreateButtonShowTime.
		if (RetreatForBattleButton)
		{
			BackButtonManager.OnHideId(17);
			RetreatForBattleButton.SetActive(false);
		}
		
		// 시간 초기화
		MatchingElapasedTime = 0;
		MatchingInfo[PlayerMatchingMode].SetWarMarkTexture(GameManager.Instance.WarOpen, PlayerInfomation.Instance.RBattleLegion);

		//미션스테이지일때 파일럿,전투기,상태정보 변경
		if (GameManager.Instance.BattleType == GameManager.BattleTypeTAG.MissionStage)
		{
			MissionStageData mission = DataTable.Instance.m_dicMissionStageData[GameManager.Instance.iStageIndex];
			int iAirPlaneCountFlag = 0;
			for (int i = 0; i < mission.iEntryLimit; i++)
			{
				if (PlayerInfomation.Instance.arEquipAircraft[i] != 0)
					iAirPlaneCountFlag++;
			}
			MatchingInfo[PlayerMatchingMode].SetFighterCountLabel(iAirPlaneCountFlag);

			CItemPilotCard cItemPilotCard = DataTable.Instance.m_mapItemPilotCardData[EquipPCard];
			string pilotresource = cItemPilotCard.Cresource;
			bool pilotIsReverse = (cItemPilotCard.ReversalType == 1) ? true : false;
			MatchingInfo[PlayerMatchingMode].SetPilotTexture(0, pilotresource, pilotIsReverse);
		}
		bSetEnemyJoinUI = false;
		bSendMSGameStart = false;
		fSendMSGameStartTime = 0.0f;
	}

	/// <summary>
	/// Fills the enemy panel for a real opponent from GameManager's enemy fields, then switches to
	/// the ready view. The enemy panel waits for the enemy to ready up, and missile changes are
	/// polled every second.
	/// </summary>
	public void StartMatchingReadyUI()
	{
		GameManager.Instance.DisplayLog("StartMatchingReadyUI()");
		string EnemyNickname = GameManager.Instance.GetDenominationString(GameManager.Instance.CurrentEnemyLevel) + GameManager.Instance.EnemyUserNickName;
		string EnemyProfileImgUrl = GameManager.Instance.EnemyUserProfileImageURL;
		int EnemyTopLevel = GameManager.Instance.CurrentEnemyLevel;
		// When no enemy pilot card sprite is known, GameManager gets a fallback: card 3500100's
		// face if that card exists, else a fixed NPC face, and the rank becomes 1. The fallback is
		// written back, so later reads see it.
		if (string.IsNullOrEmpty(GameManager.Instance.EnemyPilotCardSprite))
		{
			GameManager.Instance.EnemyPilotIndex = 3500100;
			if (DataTable.Instance.m_mapItemPilotCardData.ContainsKey(GameManager.Instance.EnemyPilotIndex))
				GameManager.Instance.EnemyPilotCardSprite = DataTable.Instance.m_mapItemPilotCardData[GameManager.Instance.EnemyPilotIndex].FaceslotResource;
			else
				GameManager.Instance.EnemyPilotCardSprite = "faceslot_npc_player_m_01";

			GameManager.Instance.EnemyRank = 1;
		}
		MatchingInfo[EnemyMatchingMode].SetDisplayInfo(EnemyNickname, EnemyProfileImgUrl, EnemyTopLevel, GameManager.Instance.EnemyPilotCardSprite, GameManager.Instance.EnemyRank, null);
		
		// 캐논 01
		int ShowTurretIndex = GameManager.Instance.CurrentEnemyMachinegunID;
		// Enemy levels arrive as single values and get the same minus-2 display offset as the
		// player's summed levels.
		int ShowTurretLevel = GameManager.Instance.CurrentEnemyTurretLevel - 2; //구현부 자체가 1이 추가된 상태로 있어서 몇처리 해줍니다
		MatchingInfo[EnemyMatchingMode].SetDisplayTurretInfo(ShowTurretIndex, ShowTurretLevel.ToString());

		// 전투기 01
		if (GameManager.Instance.MainUI.Main3DUI.MatchingEnemyAircraftDisplayStage)
		{
			GameManager.Instance.MainUI.Main3DUI.MatchingEnemyAircraftDisplayStage.gameObject.SetActive(true);
		}
		
		int ShowFighterIndex = GameManager.Instance.CurrentEnemyAircraftID;
		int ShowFighterLevel = (GameManager.Instance.CurrentEnemyAircraftLevel - 2); //구현부 자체가 1이 추가된 상태로 있어서 몇처리 해줍니다
		MatchingInfo[EnemyMatchingMode].SetDisplayFighterInfo(ShowFighterIndex, ShowFighterLevel.ToString(), GameManager.Instance.EnemyAircraftSkin);

		int SkinStarValue = 0;
		if (DataTable.Instance.m_AllSkinData.ContainsKey(GameManager.Instance.EnemyAircraftSkin))
		{
			SkinStarValue = DataTable.Instance.m_AllSkinData[GameManager.Instance.EnemyAircraftSkin].SkinRank;
		}

		MatchingInfo[EnemyMatchingMode].SetStarSprite(SkinStarValue);

		// 승패전적
		int winCount = GameManager.Instance.EnemyWeeklyWinCount > 0 ? GameManager.Instance.EnemyWeeklyWinCount : 0;
		int loseCount = GameManager.Instance.EnemyWeeklyLoseCount > 0 ? GameManager.Instance.EnemyWeeklyLoseCount : 0;

		string winText = winCount > 1 ? "[87CEFA]" + winCount + "[-] " + StringDictionary.GetString("Wins") : "[87CEFA]" + winCount + "[-] " + StringDictionary.GetString("Win");
		string loseText = loseCount > 1 ? "[87CEFA]" + loseCount + "[-] " + StringDictionary.GetString("Losses") : "[87CEFA]" + loseCount + "[-] " + StringDictionary.GetString("Lose");

		string PlayCountText;
		switch (GameManager.Instance.BattleType)
		{
		case GameManager.BattleTypeTAG.Topgun:
			PlayCountText = StringDictionary.GetString("탑건리그전적");
			break;
		case GameManager.BattleTypeTAG.RegularLeague:
			// The league header uses the player's own RegularLeagueName.
			string leagueName = GameManager.Instance.GetRegularLeagueName(PlayerInfomation.Instance.RegularLeagueName);
			if (StringDictionary.GetString("전적").Contains("{"))
			{
				PlayCountText = string.Format(StringDictionary.GetString("전적"), leagueName);
			}
			else
			{
				PlayCountText = (leagueName + " " + StringDictionary.GetString("전적"));
			}
			break;
		default:
			PlayCountText = StringDictionary.GetString("주간전적");
			break;
		}
		
		PlayCountText = PlayCountText + "\n" + winText + " " + loseText;
		MatchingInfo[EnemyMatchingMode].SetDisplayPlayCount(PlayCountText);

		//연승정보
		int EnemyCVC = GameManager.Instance.EnemyContinousVictoryCount;
		MatchingInfo[EnemyMatchingMode].SetDisplayCVCInfo(EnemyCVC);
		
		//미사일 상대방은 upgrade 개념이 없음
		int ShowMissileLevel = GameManager.Instance.CurrentEnemyMissileID;
		MatchingInfo[EnemyMatchingMode].SetMissileSprite(ShowMissileLevel);
		
		//상대 리그
		int Ranking = 1;
		int Topranking = GameManager.Instance.EnemyContinousVictoryCount;
		MatchingInfo[EnemyMatchingMode].SetDisplayLeagueInfo(Ranking, Topranking);

		// Runs until Hide or until the loop condition fails, keeping the missile sprite in step
		// with CurrentEnemyMissileID.
		StartCoroutine(RefreshEnemyEquipItem4Image());

		if (NoticeLabel)
		{
			NoticeLabel.gameObject.SetActive(true);
		}
		
		if (GoMainButton)
		{
			GoMainButton.SetActive(false);
		}

		// Ready view on and waiting view off; retreat is replaced by the ready button, and the
		// enemy starts as not ready.
		if (MatchingReadyUI)
		{
			MatchingReadyUI.SetActive(true);
		}

		if (MatchingWaitingUI)
		{
			MatchingWaitingUI.SetActive(false);
		}

		if (RetreatForBattleButton)
		{
			BackButtonManager.OnHideId(17);
			RetreatForBattleButton.SetActive(false);
		}

		if (ReadyForBattleButton)
		{
			ReadyForBattleButton.SetActive(true);
		}

		if (EnemyReadyForBattleLabel)
		{
			EnemyReadyForBattleLabel.SetActive(false);
		}

		if (EnemyNotReadyForBattleLabel)
		{
			EnemyNotReadyForBattleLabel.SetActive(true);
		}

		if (StageNoticeLabel)
		{
			StageNoticeLabel.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Sets up a plain NPC opponent from m_mapNpc_Old[0]. If the NPC id is not found the nickname
	/// stays empty; no profile address or record is shown, and the missile sprite is not polled.
	/// Unlike the PvP path it shows GoMainButton and hides both enemy-ready labels.
	/// </summary>
	public void StartSingleMatchingReadyUI()
	{
		IsSingleMode = true;
		//C_SINGLEMODE
		string nickname = string.Empty;
		int NpcLevel = GameManager.Instance.CurrentEnemyLevel;

		if (DataTable.Instance.m_mapNpc_Old[0].ContainsKey(GameManager.Instance.CurrentNpcID))
		{
			string nickName = StringDictionary.GetString(DataTable.Instance.m_mapNpc_Old[0][GameManager.Instance.CurrentNpcID].NameID);
			nickname = GameManager.Instance.GetDenominationString(NpcLevel) + nickName;
		}
		
		MatchingInfo[EnemyMatchingMode].SetDisplayInfo(nickname, null, NpcLevel, GameManager.Instance.EnemyPilotCardSprite , GameManager.Instance.EnemyRank, null);
		
		// 캐논 01
		int ShowTurretIndex = GameManager.Instance.CurrentEnemyMachinegunID;
		int ShowTurretLevel = GameManager.Instance.CurrentEnemyTurretLevel - 2; //구현부 자체가 1이 추가된 상태로 있어서 몇처리 해줍니다
		MatchingInfo[EnemyMatchingMode].SetDisplayTurretInfo(ShowTurretIndex, ShowTurretLevel.ToString());

		// 전투기 01
		if (GameManager.Instance.MainUI.Main3DUI.MatchingEnemyAircraftDisplayStage)
		{
			GameManager.Instance.MainUI.Main3DUI.MatchingEnemyAircraftDisplayStage.gameObject.SetActive(true);
		}
		
		int ShowFighterIndex = GameManager.Instance.CurrentEnemyAircraftID;
		int ShowFighterLevel = (GameManager.Instance.CurrentEnemyAircraftLevel -2); //구현부 자체가 1이 추가된 상태로 있어서 몇처리 해줍니다
		MatchingInfo[EnemyMatchingMode].SetDisplayFighterInfo(ShowFighterIndex, ShowFighterLevel.ToString(), GameManager.Instance.EnemyAircraftSkin);

		int SkinStarValue = 0;
		if (DataTable.Instance.m_AllSkinData.ContainsKey(GameManager.Instance.EnemyAircraftSkin))
		{
			SkinStarValue = DataTable.Instance.m_AllSkinData[GameManager.Instance.EnemyAircraftSkin].SkinRank;
		}
		MatchingInfo[EnemyMatchingMode].SetStarSprite(SkinStarValue);

		// 승패전적
		string PlayCountText = string.Empty;
		MatchingInfo[EnemyMatchingMode].SetDisplayPlayCount(PlayCountText);
		
		//연승정보
		int EnemyCVC = GameManager.Instance.EnemyContinousVictoryCount;
		MatchingInfo[EnemyMatchingMode].SetDisplayCVCInfo(EnemyCVC);
		
		//미사일 상대방은 upgrade 개념이 없음
		int ShowMissileLevel = GameManager.Instance.CurrentEnemyMissileID;
		MatchingInfo[EnemyMatchingMode].SetMissileSprite(ShowMissileLevel);
		
		
		if (GoMainButton)
		{
			GoMainButton.SetActive(true);
		}
		
		if (NoticeLabel)
		{
			NoticeLabel.gameObject.SetActive(true);
		}

		if (MatchingReadyUI)
		{
			MatchingReadyUI.SetActive(true);
		}

		if (MatchingWaitingUI)
		{
			MatchingWaitingUI.SetActive(false);
		}

		if (RetreatForBattleButton)
		{
			BackButtonManager.OnHideId(17);
			RetreatForBattleButton.SetActive(false);
		}

		if (ReadyForBattleButton)
		{
			ReadyForBattleButton.SetActive(true);
		}

		if (EnemyReadyForBattleLabel)
		{
			EnemyReadyForBattleLabel.SetActive(false);
		}

		if (EnemyNotReadyForBattleLabel)
		{
			EnemyNotReadyForBattleLabel.SetActive(false);
		}

		if (ReadyCountdownSpriteUI)
			ReadyCountdownSpriteUI.gameObject.SetActive(false);

		if (StageNoticeLabel)
		{
			StageNoticeLabel.gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Presents an NPC as though it were a human opponent. It gets a random wait of 3 to 6 seconds,
	/// a profile image address ending in a random number from 0 to 999, and a generated rank,
	/// record and streak. Turret and fighter levels are shown as given, raised to 0 if negative,
	/// without the minus-2 offset the other paths use.
	/// </summary>
	public void StartAlternativeMatchingUI()
	{
		IsSingleMode = true;
		//C_SINGLEMODE
		System.Random random = new System.Random();

		GameManager.Instance.IsAlternativeNPCReady = false;
		IsAlternativeNPCWaitTime = random.Next(3, 7);

		System.Random rand = new System.Random();
		
		// Next with an exclusive upper bound gives 0 to 999.
		int randNum = rand.Next(0, 1000);
                
		string genUrl = "http://images.example/resources/Player_Image/" + randNum + ".jpg";
		
		int randTier = random.Next(0, 40);

		string EnemyNickname = GameManager.Instance.GetDenominationString(GameManager.Instance.CurrentEnemyLevel) + GameManager.Instance.EnemyUserNickName;
		int EnemyTopLevel = GameManager.Instance.CurrentEnemyLevel;
		Texture EnemyProfileImg = GameManager.Instance.EnemyProfileImage;
		
		if (string.IsNullOrEmpty(GameManager.Instance.EnemyPilotCardSprite))
		{
			GameManager.Instance.EnemyPilotIndex = 3500100;
			if (DataTable.Instance.m_mapItemPilotCardData.ContainsKey(GameManager.Instance.EnemyPilotIndex))
				GameManager.Instance.EnemyPilotCardSprite =  DataTable.Instance.m_mapItemPilotCardData[GameManager.Instance.EnemyPilotIndex].FaceslotResource;
			else
				GameManager.Instance.EnemyPilotCardSprite = "faceslot_npc_player_m_01";
				
			GameManager.Instance.EnemyRank =  1;
		}
	
		
		MatchingInfo[EnemyMatchingMode].SetDisplayInfo(EnemyNickname,genUrl, EnemyTopLevel, GameManager.Instance.EnemyPilotCardSprite , GameManager.Instance.EnemyRank, EnemyProfileImg);
	
		int ShowTurretIndex = GameManager.Instance.CurrentEnemyMachinegunID;
		// Logs the enemy turret index.
		GameManager.Instance.DisplayLog("MatchingUI::turretindex_0"+ShowTurretIndex);
		int ShowTurretLevel = GameManager.Instance.CurrentEnemyTurretLevel;
		ShowTurretLevel = (ShowTurretLevel < 0) ? 0:ShowTurretLevel;
		MatchingInfo[EnemyMatchingMode].SetDisplayTurretInfo(ShowTurretIndex, ShowTurretLevel.ToString());
		
		// 전투기 01
		if (GameManager.Instance.MainUI.Main3DUI.MatchingEnemyAircraftDisplayStage)
		{
			GameManager.Instance.MainUI.Main3DUI.MatchingEnemyAircraftDisplayStage.gameObject.SetActive(true);
		}
		
		int ShowFighterIndex = GameManager.Instance.CurrentEnemyAircraftID;
		int ShowFighterLevel = GameManager.Instance.CurrentEnemyAircraftLevel;
		ShowFighterLevel = (ShowFighterLevel < 0) ? 0:ShowFighterLevel;
		MatchingInfo[EnemyMatchingMode].SetDisplayFighterInfo(ShowFighterIndex, ShowFighterLevel.ToString(), GameManager.Instance.EnemyAircraftSkin);

		int SkinStarValue = 0;
		if (DataTable.Instance.m_AllSkinData.ContainsKey(GameManager.Instance.EnemyAircraftSkin))
		{
			SkinStarValue = DataTable.Instance.m_AllSkinData[GameManager.Instance.EnemyAircraftSkin].SkinRank;
		}
		MatchingInfo[EnemyMatchingMode].SetStarSprite(SkinStarValue);

		// 미사일
		int ShowMissileLevel = GameManager.Instance.CurrentEnemyMissileID;
		MatchingInfo[EnemyMatchingMode].SetMissileSprite(ShowMissileLevel);

		// Runs after the panel is filled, so the displayed enemy levels are the earlier values.
		// From here on, the enemy level fields hold the player's own turret damage level and
		// fighter HP level.
		GameManager.Instance.CurrentEnemyTurretLevel = PlayerInfomation.Instance.Inven[PlayerInfomation.Instance.EquipTurret].TDDMGLevel;
		GameManager.Instance.CurrentEnemyAircraftLevel = PlayerInfomation.Instance.Inven[PlayerInfomation.Instance.EquipAircraft].HPLevel;
		
		// 승패전적
		int victoryCount = 18;
		int defeatCount = 18;
		string winText;
		string loseText;
		string PlayCountText;

		MakeEnemyRecodeFormula(out victoryCount, out defeatCount);
		
		// The streak is a random int from 0 up to one less than the smaller of the generated wins
		// and the player's best streak. With 12 wins and a best of 5 it is 0 to 4; when that bound
		// is 0 or negative the result is 0.
		int ContinouseVictoryRandomValue = UnityEngine.Random.Range(0,Mathf.Max(0, Mathf.Min(victoryCount, PlayerInfomation.Instance.PVP_TopConsecutiveVictory)));
		
		// The formula can return negative values, so both counts are raised to 0 here before they
		// are displayed.
		victoryCount = victoryCount > 0 ? victoryCount : 0;
		defeatCount = defeatCount > 0 ? defeatCount : 0;
		
		int weeklyBattleCount = victoryCount + defeatCount;

		// An opponent with no losses is shown with a streak equal to all of its wins; for example
		// 7 wins and 0 losses gives a streak of 7.
		if (defeatCount == 0)		// 연승상대는 무조건 전적 0일 수가 없음
		{
			ContinouseVictoryRandomValue = victoryCount;
		}
		
		winText = victoryCount > 1 ? "[87CEFA]" + victoryCount + "[-] " + StringDictionary.GetString("Wins") : "[87CEFA]" + victoryCount + "[-] " + StringDictionary.GetString("Win");
		loseText = defeatCount > 1 ? "[87CEFA]" + defeatCount + "[-] " + StringDictionary.GetString("Losses") : "[87CEFA]" + defeatCount + "[-] " + StringDictionary.GetString("Lose");

		switch (GameManager.Instance.BattleType)
		{
		case GameManager.BattleTypeTAG.Topgun:
			PlayCountText = StringDictionary.GetString("탑건리그전적");
			break;
		case GameManager.BattleTypeTAG.RegularLeague:
			string leagueName = GameManager.Instance.GetRegularLeagueName(PlayerInfomation.Instance.RegularLeagueName);
			if (StringDictionary.GetString("전적").Contains("{"))
			{
				PlayCountText = string.Format(StringDictionary.GetString("전적"), leagueName);
			}
			else
			{
				PlayCountText = (leagueName + " " + StringDictionary.GetString("전적"));
			}
			break;
		default:
			PlayCountText = StringDictionary.GetString("주간전적");
			break;
		}
		

		PlayCountText = PlayCountText + "\n" + winText + " " + loseText;
		
		// Boss NPC battles show no record.
		if (GameManager.Instance.IsBossNPCBattle)
		{
			PlayCountText = string.Empty;
		}
		
		MatchingInfo[EnemyMatchingMode].SetDisplayPlayCount(PlayCountText);
		
		//상대 연승정보
		if (GameManager.Instance.IsBossNPCBattle)
		{
			ContinouseVictoryRandomValue = 0;
		}
		MatchingInfo[EnemyMatchingMode].SetDisplayCVCInfo(ContinouseVictoryRandomValue);
	
		//상대 리그
		int Ranking = 1;

		// randPos is 0.8 or 0.9. With a previous-league rank of 500 and 0.8 the shown rank is 100
		// + 400 = 500, and the result is never below 0.
		float randPos = random.Next(8, 10) / 10.0f;
		int Topranking = (int)Mathf.Max(0, ( 100 + PlayerInfomation.Instance.PreLeagueMyRank * randPos ));

		// A previous-league rank of 0 is replaced by a random rank from 40000 to 50000.
		if(PlayerInfomation.Instance.PreLeagueMyRank == 0)
			Topranking = rand.Next(40000,50001);

		// In RegularLeague the rank is drawn from 1 up to one less than the bound, and the bound
		// is capped at 120. A rank of 10 with 0.9 gives 109, so the draw is 1 to 108.
		if (GameManager.Instance.BattleType == GameManager.BattleTypeTAG.RegularLeague)
		{
			int MaxRank = (int)Mathf.Min((100 + PlayerInfomation.Instance.RegularLeagueMyRank * randPos), 120.0f);
			Topranking = rand.Next(1, MaxRank);
		}
		MatchingInfo[EnemyMatchingMode].SetDisplayLeagueInfo(Ranking, Topranking);
		if (NoticeLabel)
		{
			NoticeLabel.gameObject.SetActive(true);
		}
		
		if (GoMainButton)
		{
			GoMainButton.SetActive(false);
		}

		if (MatchingReadyUI)
		{
			MatchingReadyUI.SetActive(true);
		}

		if (MatchingWaitingUI)
		{
			MatchingWaitingUI.SetActive(false);
		}

		if (RetreatForBattleButton)
		{
			BackButtonManager.OnHideId(17);
			RetreatForBattleButton.SetActive(false);
		}

		if (ReadyForBattleButton)
		{
			ReadyForBattleButton.SetActive(true);
		}

		if (EnemyReadyForBattleLabel)
		{
			EnemyReadyForBattleLabel.SetActive(false);
		}

		if (EnemyNotReadyForBattleLabel)
		{
			EnemyNotReadyForBattleLabel.SetActive(true);
		}

		if (StageNoticeLabel)
		{
			StageNoticeLabel.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Fills the enemy side from the current mission stage's data and the NPC list in
	/// GameManager.lstNPCIndex. lstNPCIndex must not be empty, because its last entry supplies the
	/// turret, fighter and missile. It shows GoMainButton and hides the notice label; the stage
	/// notice appears only when EnemyBossAddMissileRaidType is set.
	/// </summary>
	public void StartMissionStageReadyUI()
	{
		IsSingleMode = true;

		MissionStageData mission = DataTable.Instance.m_dicMissionStageData[GameManager.Instance.iStageIndex];
		
		string strName = GameManager.Instance.GetDenominationString(mission.iNPCLv) + StringDictionary.GetString(mission.PilotNameID);

		MatchingInfo[EnemyMatchingMode].SetDisplayInfo(strName, null, mission.iNPCLv, GameManager.Instance.EnemyPilotCardSprite , GameManager.Instance.EnemyRank, null);

		// Existing pilot images are cleared first, because fewer than three may be set below.
		MatchingInfo[EnemyMatchingMode].HidePilotTexture();

		List<int> lstReverseNPCIndex = GameManager.Instance.lstNPCIndex;
		int reverseIndexFlag = lstReverseNPCIndex.Count - 1;
		// Walks back from the last NPC and fills at most three pilot slots, newest first. For a
		// list [a,b,c,d,e], e goes to slot 0, d to slot 1 and c to slot 2, then the loop stops.
		for (int i = reverseIndexFlag; i >= 0; i--)
		{
			if (3 <= reverseIndexFlag - i)
				break;

			string pilotresource = DataTable.Instance.m_mapNpcData[lstReverseNPCIndex[i]].Cresource;
			MatchingInfo[EnemyMatchingMode].SetPilotTexture(reverseIndexFlag - i, pilotresource, false);
		}

		// The count label shows the enemy's remaining lives.
		MatchingInfo[EnemyMatchingMode].SetFighterCountLabel(GameManager.Instance.EnemyLifeCount);

		NPCData npcData = DataTable.Instance.m_mapNpcData[lstReverseNPCIndex[reverseIndexFlag]];
		MatchingInfo[EnemyMatchingMode].SetDisplayTurretInfo(npcData.TurretIndex, npcData.TurretUp.ToString());

		int ShowFighterIndex = npcData.FighterSkinIndex;
		int ShowFighterLevel = npcData.FighterUp;
		// The NPC's FighterSkinIndex is passed as both the fighter and the skin, and the star
		// lookup below uses it too.
		MatchingInfo[EnemyMatchingMode].SetDisplayFighterInfo(ShowFighterIndex, ShowFighterLevel.ToString(), ShowFighterIndex);
		
		int SkinStarValue = 0;
		if (DataTable.Instance.m_AllSkinData.ContainsKey(ShowFighterIndex))
		{
			SkinStarValue = DataTable.Instance.m_AllSkinData[ShowFighterIndex].SkinRank;
		}
		MatchingInfo[EnemyMatchingMode].SetStarSprite(SkinStarValue);
		// 승패전적
		string playCountText = string.Empty;
		MatchingInfo[EnemyMatchingMode].SetDisplayPlayCount(playCountText);
		
		int nContinouseVictoryCount = GameManager.Instance.EnemyContinousVictoryCount;
		MatchingInfo[EnemyMatchingMode].SetDisplayCVCInfo(nContinouseVictoryCount);

		MatchingInfo[EnemyMatchingMode].SetMissileSprite(npcData.MissileIndex);

		//버튼설정
		if (GoMainButton)
		{
			GoMainButton.SetActive(true);
		}

		if (NoticeLabel)
		{
			NoticeLabel.gameObject.SetActive(false);
		}

		if (MatchingReadyUI)
		{
			MatchingReadyUI.SetActive(true);
		}

		if (MatchingWaitingUI)
		{
			MatchingWaitingUI.SetActive(false);
		}

		if (RetreatForBattleButton)
		{
			BackButtonManager.OnHideId(17);
			RetreatForBattleButton.SetActive(false);
		}

		if (ReadyForBattleButton)
		{
			ReadyForBattleButton.SetActive(true);
		}

		if (EnemyReadyForBattleLabel)
		{
			EnemyReadyForBattleLabel.SetActive(false);
		}

		if (EnemyNotReadyForBattleLabel)
		{
			EnemyNotReadyForBattleLabel.SetActive(false);
		}

		if (ReadyCountdownSpriteUI)
			ReadyCountdownSpriteUI.gameObject.SetActive(false);

		// Inside mission mode, the stage notice is visible only when EnemyBossAddMissileRaidType
		// is set.
		if (StageNoticeLabel)
		{
			if (GameManager.Instance.EnemyBossAddMissileRaidType)
			{
				StageNoticeLabel.gameObject.SetActive(true);
			}
			else
			{
				StageNoticeLabel.gameObject.SetActive(false);
			}
		}
	}
		
	/// <summary>
	/// Returns to the waiting view. Unlike the delayed reveal in Update, the retreat button and its
	/// back id 17 come back immediately here.
	/// </summary>
	public void StartMatchingWaitingUI()
	{
		if (GoMainButton)
		{
			GoMainButton.SetActive(false);
		}
			
		if (MatchingReadyUI)
		{
			MatchingReadyUI.SetActive(false);
		}

		if (MatchingWaitingUI)
		{
			MatchingWaitingUI.SetActive(true);
		}

		if (RetreatForBattleButton)
		{
			BackButtonManager.RegisterAt(17, this);
			RetreatForBattleButton.SetActive(true);
		}

		if (ReadyForBattleButton)
		{
			ReadyForBattleButton.SetActive(false);
		}
	}

	/// <summary>
	/// Called after the local player is ready: the equip buttons, the ready button and retreat are
	/// all removed. ReadyForBattleButton is used without a null check here.
	/// </summary>
	public void StartReadyCompleteUI()
	{		
		//장착 아이템버튼 제거
		EquipMissileButton.gameObject.SetActive(false);
		EquipItemButton1.gameObject.SetActive(false);
		EquipItemButton2.gameObject.SetActive(false);
		
		if (GoMainButton)
		{
			GoMainButton.SetActive(false);
		}

		ReadyForBattleButton.SetActive(false);

		if (RetreatForBattleButton)
		{
			BackButtonManager.OnHideId(17);
			RetreatForBattleButton.SetActive(false);
		}
	}

	/// <summary>
	/// Swaps the enemy's not-ready label for the ready one; both label fields must be assigned.
	/// </summary>
	public void StartEnemyReadyCompleteUI()
	{
		if (GoMainButton)
		{
			GoMainButton.SetActive(false);
		}

		EnemyReadyForBattleLabel.SetActive(true);
		EnemyNotReadyForBattleLabel.SetActive(false);
	}

	/// <summary>
	/// The last count passed to SetCountdown; the sound plays only when the count changes, and Show
	/// resets it to 10.
	/// </summary>
	int CurrentCountDown = 10;

	/// <summary>
	/// Ignored in mission mode. Only counts from 1 to 9 are drawn, as sprite "vs_text_N"; 0,
	/// negative values and 10 or more hide the sprite. Example: 4 then 3 shows vs_text_3 and plays
	/// the sound, and a second 3 plays nothing. The last count is stored even when the sprite field
	/// is empty.
	/// </summary>
	public void SetCountdown(int count)
	{
		if (PlayerMatchingMode == MatchingModeTag.PlayerMissionStage)
			return;

		if (ReadyCountdownSpriteUI)
		{
			if (VSText)
			{
				VSText.SetActive(false);
			}

			if (count > 0 && count < 10)
			{
				ReadyCountdownSpriteUI.gameObject.SetActive(true);

				string spriteName = "vs_text_" + count;

				ReadyCountdownSpriteUI.spriteName = spriteName;

				if (CurrentCountDown != count && SoundManager.Instance)
				{
					SoundManager.Instance.Play("CountDown");
				}
			}
			else
			{
				ReadyCountdownSpriteUI.gameObject.SetActive(false);
			}
		}

		CurrentCountDown = count;
	}
	
	/// <summary>
	/// Registers back-button id 18 so the back key reaches this popup.
	/// </summary>
	public void EquipPopupShow()
	{
		EquipItemUIPopUP.Show();
		EquipPopup.SetActive(true);
		BackButtonManager.Register(18, this);
	}
	
	/// <summary>
	/// Closes the popup and sends the equip list. The missile info goes only outside single mode.
	/// The VS text then reappears with the Versus sound. Unlike EquipPopupHide it does not call
	/// BackButtonManager.OnHide.
	/// </summary>
	public void CloseEquip()
	{
		EquipPopup.SetActive(false);
		GameManager.Instance.SendToServerEquipItemList();

		if (!GameManager.Instance.IsSingleGameMode)
			GameManager.Instance.SendMissileInfo();

		if (VSText)
		{
			VSText.SetActive(true);
		}
		
		if (SoundManager.Instance)
		{
			SoundManager.Instance.Play("Versus");
		}
	}

	/// <summary>
	/// Like CloseEquip, but BackButtonManager.OnHide is called first.
	/// </summary>
	public void EquipPopupHide()
	{
		BackButtonManager.OnHide();
		EquipPopup.SetActive(false);
		GameManager.Instance.SendToServerEquipItemList();

		if (!GameManager.Instance.IsSingleGameMode)
			GameManager.Instance.SendMissileInfo();

		if (VSText)
		{
			VSText.SetActive(true);
		}
		
		if (SoundManager.Instance)
		{
			SoundManager.Instance.Play("Versus");
		}
	}
	
	public void GameControlUI_ReadyButton()
	{
		GameManager.Instance.ReadyCompleteForBattle();
	}

	/// <summary>
	/// Clears the back-button stack and battle flags, then goes to the lobby, or, for missions,
	/// deletes the game-end info and opens the mission stage screen. The server is told the status
	/// is Menu only when the recorded status index is above Menu.
	/// </summary>
	public void CloseSingle()
	{
		BackButtonManager.Clear();
		GameManager.Instance.BattleFlagClear();
		
		if (GameManager.Instance.BattleType != GameManager.BattleTypeTAG.MissionStage)
		{
			GameManager.Instance.MainUI.StartLobbyUI();
		}
		else
		{
			GameManager.Instance.DeleteGameEndInfo();
			GameManager.Instance.MainUI.StartMissionStageUI();
		}
		
		if (GameManager.Instance.NotifyChageStatusIndex > C_PlayerStatus.Menu)
		{
			NetworkManager.Instance.NotifyChangeStatus(C_PlayerStatus.Menu);
		}
	}
	
	/// <summary>
	/// Same path as CloseSingle, except BackButtonManager.OnHide is called before the stack is
	/// cleared.
	/// </summary>
	public void SingleRetreatButton()
	{
		BackButtonManager.OnHide();
		BackButtonManager.Clear();
		GameManager.Instance.BattleFlagClear();
		
		if (GameManager.Instance.BattleType != GameManager.BattleTypeTAG.MissionStage)
		{
			GameManager.Instance.MainUI.StartLobbyUI();
		}
		else
		{
			GameManager.Instance.DeleteGameEndInfo();
			GameManager.Instance.MainUI.StartMissionStageUI();
		}
		
		if (GameManager.Instance.NotifyChageStatusIndex > C_PlayerStatus.Menu)
		{
			NetworkManager.Instance.NotifyChangeStatus(C_PlayerStatus.Menu);
		}
	}
	
	/// <summary>
	/// The PvP exit: it cancels the random-battle request on the server before returning to the
	/// lobby.
	/// </summary>
	public void RetreatButton()
	{
		GameManager.Instance.DisplayLog("RequestRandomBattleCancel_RetreatButton");
		NetworkManager.Instance.RequestRandomBattleCancel();
		GameManager.Instance.BattleFlagClear();
		GameManager.Instance.MainUI.StartLobbyUI();
	}

	/// <summary>
	/// Stored by SetEnemyJoinUIByServerManager together with the join flag.
	/// </summary>
	bool bIsPlayable = true;

	/// <summary>
	/// Only raises flags; Update runs SetEnemyJoinUI on the next frame.
	/// </summary>
	public void SetEnemyJoinUIByServerManager(bool isPlayable)
	{
		bSetEnemyJoinUI = true;
		bIsPlayable = isPlayable;
	}
	/// <summary>
	/// For non-mission battles it fills the enemy side: the PvP setup unless the game is in single
	/// mode, then the alternative-NPC setup when that mode is on, otherwise the plain NPC setup. It
	/// then either refreshes player info from the server or spends one Life locally. Finally it
	/// sets ReadyCountdownStarted, which stops the appointed-battle timeout, and IsGameStart. The
	/// mission path spends no Life here and leaves ReadyCountdownStarted unchanged.
	/// </summary>
	public void SetEnemyJoinUI()
	{
		GameManager.Instance.DisplayLog("MatchingUI :: SetEnemyJoinUI()");
		bSetEnemyJoinUI = false;

		if (GameManager.Instance.BattleType != GameManager.BattleTypeTAG.MissionStage)
		{
			if (!GameManager.Instance.IsCurrentSingleGameMode)
			{
				StartMatchingReadyUI();
			}
			else if (GameManager.Instance.IsAlternativeNPCGamemode)
			{
				StartAlternativeMatchingUI();
			}
			else
			{
				StartSingleMatchingReadyUI();
			}


			if (DataTable.Instance.m_Surviceflag.brefreshlevel)
			{
				ServerManager.Instance.RefreshMyInfo();
				GameManager.Instance.DisplayLog("m_Surviceflag.brefreshlevel == True");
			}
			else
			{
				GameManager.Instance.DisplayLog("m_Surviceflag.brefreshlevel == False");
				// Both unlimited windows include their start and end times; during either one no
				// Life is spent.
				if (((GameManager.Instance.UnlimiteStartTime1 <= ServerManager.Instance.GetServerTime()) &&
					(ServerManager.Instance.GetServerTime() <= GameManager.Instance.UnlimiteEndTime1)) ||
					((GameManager.Instance.UnlimiteStartTime2 <= ServerManager.Instance.GetServerTime()) &&
					(ServerManager.Instance.GetServerTime() <= GameManager.Instance.UnlimiteEndTime2)))
				{

				}
				else
				{
					// Every branch lowers Life by one, but only when Life equals maxfuel exactly
					// is the recharge timer restarted at the full interval. With maxfuel 5, Life 5
					// becomes 4 and the timer restarts, while Life 7 becomes 6 and the timer is
					// untouched.
					if (PlayerInfomation.Instance.Life > DataTable.Instance.m_Surviceflag.maxfuel)
					{
						PlayerInfomation.Instance.Life -= 1;
					}
					else if (PlayerInfomation.Instance.Life == DataTable.Instance.m_Surviceflag.maxfuel)
					{
						PlayerInfomation.Instance.Life--;
						ServerManager.Instance.m_tmChargeLifeTime = (float)ServerManager.Instance.m_LifeRechargeIntervalSec;
					}
					else
					{

						PlayerInfomation.Instance.Life -= 1;
					}

				}
			}

			GameManager.Instance.ReadyCountdownStarted = true;
			GameManager.Instance.IsGameStart = true;
		}
		else
		{
			StartMissionStageReadyUI();
			
			if (DataTable.Instance.m_Surviceflag.brefreshlevel)
			{
				ServerManager.Instance.RefreshMyInfo();
				GameManager.Instance.DisplayLog("m_Surviceflag.brefreshlevel == True");
			}
			
			GameManager.Instance.IsGameStart = true;
		}
	}

	/// <summary>
	/// Builds a believable weekly record for a generated opponent. The player's HP and turret
	/// damage are computed and compared with the current enemy values. The weighted difference
	/// becomes a bounded random skew around 60% of the player's own weekly counts. Callers must
	/// clamp the results, since the formula alone can return negatives.
	/// </summary>
	private void MakeEnemyRecodeFormula(out int nEnemyVictoryCount, out int nEnemyDefeatCount)		// 상대의 연승, 전적 만들기
	{
		GameManager.Instance.EquipItemCheck();
		CItemFighter fighterdata = null;
		DataTable.Instance.m_mapItemFighter.TryGetValue(PlayerInfomation.Instance.EquipAircraft, out fighterdata);
		
		if (fighterdata == null)
			fighterdata = DataTable.Instance.m_mapItemFighter[PlayerInfomation.Instance.EquipAircraft];
		
		CItemTurret turretdata = DataTable.Instance.m_mapTurretData[PlayerInfomation.Instance.EquipTurret];

		CGunman pilot = DataTable.Instance.m_mapGunman[PlayerInfomation.Instance.Level];
		
		Invenitem itemAircraft = PlayerInfomation.Instance.Inven[PlayerInfomation.Instance.EquipAircraft];
		Invenitem itemTurret = PlayerInfomation.Instance.Inven[PlayerInfomation.Instance.EquipTurret];
		
		// 패시브 체력 
		int passivekey = 4000400;
		float percent = 1.0f;
		if(PlayerInfomation.Instance.Inven.ContainsKey(passivekey) && PlayerInfomation.Instance.Inven[passivekey].Amount > 0)
		{
			CItemInnerShop temp = DataTable.Instance.m_mapItemInnerShop[passivekey];
			percent = 0.01f * (float)temp.FMaxHpUp;
		}

		// 패시브 터렛
		int passivekey2 = 4000500;
		float percent2 = 1.0f;
		if(PlayerInfomation.Instance.Inven.ContainsKey(passivekey2) && PlayerInfomation.Instance.Inven[passivekey2].Amount > 0)
		{
			CItemInnerShop temp = DataTable.Instance.m_mapItemInnerShop[passivekey2];
			percent2 = 0.01f * (float)temp.TMaxDmgUp;
		}
		
		// Max HP is pilot HP plus fighter HP plus the per-level HP gain times HPLevel, times the
		// passive multiplier. A positive skin HpPt is then added.
		int HP = pilot.Hp + (int)fighterdata.HP + (int)fighterdata.HpLvupAdd * itemAircraft.HPLevel;
		int CurrentPlayerMaxHP = (int)(percent * HP);
		
		if (GameManager.Instance.PlayerEquipSkinLevelData != null)
		{
			int hpFlag = GameManager.Instance.PlayerEquipSkinLevelData.HpPt;
			if (hpFlag > 0)
			{
				CurrentPlayerMaxHP += hpFlag;
			}
		}
		
		// Damage is turret base damage plus the per-level gain times TDDMGLevel plus the pilot's
		// turret damage, times the passive multiplier.
		int Damage = (int)turretdata.TurretDmg + (int)turretdata.TDLvUpAdd * itemTurret.TDDMGLevel + pilot.TurretDmg;
		Damage = (int)(percent2 * Damage);
				
		// myMovement, myDamage and myHp are read from the CurrentEnemy fields, and enemyMovement
		// from CurrentPlayerMovement.
		int myMovement = GameManager.Instance.CurrentEnemyMovement;
		int myDamage = (int)GameManager.Instance.CurrentEnemyTurretDamage;
		int myHp = GameManager.Instance.CurrentEnemyMaxHP;
		
		int V = (PlayerInfomation.Instance.WeeklyVictoryCount);
		int F = (PlayerInfomation.Instance.WeeklyDefeatCount);
		int enemyMovement = (int)GameManager.Instance.CurrentPlayerMovement;
		// Example: a damage difference of 1, no movement difference and an HP difference of 100
		// give 546.88 + 191.45 = 738.33, so the skew is 1.4767 here and 0.738 in the second
		// formula.
		float f_RandomOriginValue = ((Damage - myDamage) * 546.88f) + ((enemyMovement - myMovement) * 3.7037f) + ((CurrentPlayerMaxHP - myHp) * 1.9145f);
		float f_RandomValue = (f_RandomOriginValue) / 500.0f; // sof상 -40~40%의 차이 발생한다.
		
		int	TotalBattle = V + F;

		f_RandomValue = Mathf.Max(-40.0f, Mathf.Min(f_RandomValue, 40.0f));
		// The total is 60% of the player's weekly battles plus a float drawn between 0 and the
		// skew, truncated. With 30 wins and 20 losses and a skew of 1.48 this gives 30 or 31.
		int AF = (int)(((float)TotalBattle / 100f) * 60.0f + (float)(UnityEngine.Random.Range(Mathf.Min(0.0f, f_RandomValue), Mathf.Max(0.0f, f_RandomValue))));
		
		float f_RandomOriginValue_1 = ((Damage - myDamage) * 546.88f) + ((enemyMovement - myMovement) * 3.7037f) + ((CurrentPlayerMaxHP - myHp) * 1.9145f);
		float f_RandomValue_1 = (f_RandomOriginValue_1) / 1000.0f; // sof상 -20~20%의 차이 발생한다.
		f_RandomValue_1 = Mathf.Max(-20.0f, Mathf.Min(f_RandomValue_1, 20.0f));
		// Generated wins are 60% of the player's weekly wins plus a draw up to the smaller skew.
		// With 30 wins and a skew of 0.738 this gives 18, leaving 12 or 13 losses.
		nEnemyVictoryCount = (int)(((float)V / 100f) * 60.0f + (float)(UnityEngine.Random.Range(Mathf.Min(0.0f, f_RandomValue_1), Mathf.Max(0.0f, f_RandomValue_1))));
		
		// When the generated wins use up the whole total, one win is moved to losses. Example: 10
		// wins and 0 losses give a total of 6 and 6 wins, which become 5 wins and 1 loss.
		if (nEnemyVictoryCount > 0 && nEnemyVictoryCount == AF)
		{
			nEnemyVictoryCount = (nEnemyVictoryCount - 1);
		}
		
		nEnemyDefeatCount = AF - nEnemyVictoryCount;
	}
}
