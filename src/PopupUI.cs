/*
 * Shows a modal popup in one of three layouts (big, small or character) and routes its OK and
 * cancel presses by a state string. SetBigSizePopup and SetSmallSizePopup store the state, the
 * text and whether a cancel button is wanted, activate the object, register it with
 * BackButtonManager and raise a pending flag. The next Update consumes that flag and calls
 * OnSetBigSizePopup or OnSetSmallSizePopup, which pick the panel and buttons to show. PushOkButton
 * and PushcancelButton switch on the same stored State to run the matching game action, and most
 * cases end by hiding the popup.
 */
using UnityEngine;



public class PopupUI : MonoBehaviour {

	public GameObject BigSize;			// 큰 사이즈 팝업창
	public UILabel BigDesc;				// 큰 사이즈 설명
	public UILabel BigExtraDesc;		// 큰 사이즈 추가 설명
	public UIButton BigOkButton;		// 큰 사이즈 확인 버튼
	public UILabel BigOkButtonLabel;	// 큰사이즈 확인 버튼 텍스트
	public UISprite BigOkButtonSprite;	// 큰 사이즈 확인 버튼 스프라이트
	public UIButton BigCancelButton;	// 큰 사이즈 취소 버튼
	public UILabel BigCancelButtonLabel;	// 큰 사이즈 취소 버튼 텍스트
	public UISprite BigCancelButtonSprite;	// 큰 사이즈 취소 버튼 스프라이트

	public GameObject SmallSize;			// 작은 사이즈 팝업창
	public UILabel SmallDesc;				// 작은 사이즈 설명
	public UILabel SmallExtraDesc;			// 작은 사이즈 추가 설명
	public UIButton SmallOkButton;			// 작은 사이즈 확인 버튼
	public UILabel SmallOkButtonLabel;		// 작은 사이즈 확인 버튼 텍스트
	public UISprite SmallOkButtonSprite;	// 작은 사이즈 확인 버튼 스프라이트
	public UIButton SmallCancelButton;		// 작은 사이즈 취소 버튼
	public UILabel SmallCancelButtonLabel;		// 작은 사이즈 취소 버튼 텍스트
	public UISprite SmallCancelButtonSprite;	// 작은 사이즈 취소 버튼 스프라이트

	public GameObject CharPopup;	// 캐릭터 팝업창
	public UILabel CharLabel;		// 캐릭터 팝업창 내의 라벨

	/// <summary>
	/// Assigned only for the two tutorial guide states in SetSmallSizePopup; any other state leaves
	/// the value from an earlier call.
	/// </summary>
	public int StingIndex;				//! 스트링 인덱스 번호

	/// <summary>
	/// Set true by Show and both OnSet methods, false by Close and Hide. PushOkButton reads this
	/// field on the RandomBoxBuyPopup instance to decide whether that popup must be hidden first.
	/// </summary>
	public bool GameObjectActivity;			// 게임 오브젝트의 활성화 비활성화 변수
	/// <summary>
	/// Records the last answer: true on OK, false on cancel. It is written before the state switch
	/// runs.
	/// </summary>
	public bool PopupUIState;				// 팝업창의 상태 변수
	
	/// <summary>
	/// Compared against string literals in the layout and button methods. On OK, a value no case
	/// matches only hides the popup. On cancel, it runs no action but still hides.
	/// </summary>
	string State;							// PopupUIState의 따라 다르게 나올 팝업창의 상태 변수
	/// <summary>
	/// Filled by SaveUserInfo and used as the target of the SendFuel and InviteFriend OK actions,
	/// so SaveUserInfo must run before those popups are confirmed.
	/// </summary>
	string GiftFuelFriendUserId;
	string GiftFuelFriendUserNickname;

	/// <summary>
	/// Once a popup is set with state "ServiceChecking", every later Set call returns at once,
	/// because the line that clears this flag sits after that early return.
	/// </summary>
	private bool bSerViceCheck;
	private bool bCancelButton;
	/// <summary>
	/// Pending layout requests, consumed in Update rather than applied directly inside the Set
	/// methods.
	/// </summary>
	private bool bSetSmallSizePopup;		// 작은 사이즈 팝업창을 출력해라!
	private bool bSetBigSizePopup;			// 큰 사이즈 팝업창을 출력해라!

	public static RankListViewItem mRankItem = null;
	
	/// <summary>
	/// Used by the FailedInvited and LimitExceededInvite OK actions to restyle the friend's button,
	/// then cleared to null.
	/// </summary>
	public static FriendListViewItem mFreindItem = null;
	
	void Start () 
	{
		// Anchors are re-pointed to the main UI camera only when MainUI exists.
		if( GameManager.Instance.MainUI )
		{
			//! 자식 앵커 카메라 참조 갱신
			UIAnchor[] arAnchors = gameObject.GetComponentsInChildren<UIAnchor>();
			
			foreach (UIAnchor anchor in arAnchors)
			{
				anchor.uiCamera = GameManager.Instance.MainUI.OrthoCamera;
			}
		}
	}

	void Update()
	{
		//! Popup 고정 변수가 Update 중에 NGUI 이벤트 설정을 위해 실제 동작 Popup 기능 실행
		if( bSetSmallSizePopup )
		{
			// The flag is cleared before the call, so each request is applied once. The cancel
			// setting used is the one stored by the last Set call.
			bSetSmallSizePopup = false;
			OnSetSmallSizePopup( bCancelButton );
		}

		// If both flags were raised in the same frame, the small layout runs first and the big one
		// second, so the big panel ends up visible.
		if( bSetBigSizePopup )
		{
			bSetBigSizePopup = false;
			OnSetBigSizePopup( bCancelButton );
		}
	}
	
	public void Show()
	{
		GameObjectActivity = true;
		// Both size panels are hidden until Update applies the layout. CharPopup is not touched
		// here.
		BigSize.gameObject.SetActive(false);
		SmallSize.gameObject.SetActive(false);
	}
	
	public void SetBigSizePopup( string _State, string _Desc, bool CancelButton )
	{
		if( bSerViceCheck == true )
		{
			return;
		}
		
		if(_State == "ServiceChecking")
		{
			bSerViceCheck = true;
		}
		else
		{
			bSerViceCheck = false;
		}
		
		bSetBigSizePopup = true;
		State = _State;
		// CharLabel gets the same text so that the character layout shows the same message.
		BigDesc.text = _Desc;
		CharLabel.text = _Desc;
		if( BigExtraDesc != null )
		{
			BigExtraDesc.text = string.Empty;
		}
		bCancelButton = CancelButton;
		Show();
		gameObject.SetActive(true);
		
		// Hide pairs with this registration by calling BackButtonManager.OnHide. Close does not
		// call it.
		BackButtonManager.Register( 6, this );
	}
	
	/**
	\brief 큰 사이즈 팝업창 출력 기능
	**/
	public void OnSetBigSizePopup( bool CancelButton )
	{
		GameObjectActivity = true;
	
		// With a cancel button the big panel always shows both buttons, whatever the state.
		// Without one, the tutorial, level-up and boss reward states switch to CharPopup instead.
		if( CancelButton )
		{
			BigOkButton.gameObject.SetActive(true);
			BigCancelButton.gameObject.SetActive(true);
			SmallSize.SetActive(false);
			BigSize.SetActive(true);
			CharPopup.SetActive(false);
		}
		else
		{
			BigCancelButton.gameObject.SetActive(false);
			// BigOkButton is not re-enabled in this branch, so it keeps whatever active state it
			// had before.
			if( State == "TutorialGuide" || State == "TutorialGuide2" || State == "LevelupGuide" || State == "BossReward" )
			{
				SmallSize.SetActive(false);
				BigSize.SetActive(false);
				CharPopup.SetActive(true);
			}
			else
			{
				SmallSize.SetActive(false);
				BigSize.SetActive(true);
				CharPopup.SetActive(false);
			}
		}
	}
	
	public void SetSmallSizePopup( string _State, string _Desc, bool CancelButton )
	{
		if( bSerViceCheck == true )
		{
			return;
		}
		
		if(_State == "ServiceChecking")
		{
			bSerViceCheck = true;
		}
		else
		{
			bSerViceCheck = false;
		}
		
		bSetSmallSizePopup = true;
		State = _State;
		GameManager.Instance.DisplayLog("PopupState = " + State);
		if(State == "TutorialGuide")	// 튜토리얼 스텝 설정
		{
			StingIndex = 13242;
		}
		else if(State == "TutorialGuide2")
		{
			StingIndex = 13247;
		}

		// The big labels are left untouched, so only the small and character layouts carry this
		// text.
		SmallDesc.text = _Desc;
		CharLabel.text = _Desc;
		if( SmallExtraDesc != null )
		{
			SmallExtraDesc.text = string.Empty;
		}
		bCancelButton = CancelButton;
		Show();
		gameObject.SetActive(true);
		
		BackButtonManager.Register( 6, this );
	}

	/**
	\brief 작은 사이즈 팝업창 출력 기능
	**/
	public void OnSetSmallSizePopup( bool CancelButton )
	{
		GameObjectActivity = true;
	
		// Same choice as the big variant: for example, state "LevelupGuide" with no cancel button
		// shows CharPopup and hides both size panels.
		if( CancelButton )
		{
			SmallOkButton.gameObject.SetActive(true);
			SmallCancelButton.gameObject.SetActive(true);
			SmallSize.SetActive(true);
			BigSize.SetActive(false);
			CharPopup.SetActive(false);
		}
		else
		{
			SmallCancelButton.gameObject.SetActive(false);
			if( State == "TutorialGuide" || State == "TutorialGuide2" || State == "LevelupGuide" || State == "BossReward" )
			{
				SmallSize.SetActive(false);
				BigSize.SetActive(false);
				CharPopup.SetActive(true);
			}
			else
			{
				SmallSize.SetActive(true);
				BigSize.SetActive(false);
				CharPopup.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Unlike Hide, this leaves BackButtonManager untouched.
	/// </summary>
	public void Close()
	{
		GameObjectActivity = false;
		gameObject.SetActive(false);
		
		// The main UI's popup flag is cleared only outside a battle scene.
		if( ! GameManager.Instance.IsPlayingBattleScene )
		{
			GameManager.Instance.MainUI.bShowPopup = false;
		}
	}
	
	public void Hide()
	{
		BackButtonManager.OnHide();
		GameObjectActivity = false;
		
		gameObject.SetActive(false);
		
		if( ! GameManager.Instance.IsPlayingBattleScene )
		{
			GameManager.Instance.MainUI.bShowPopup = false;
		}
	}

	/// <summary>
	/// Writes all three labels, so the message shows in whichever layout is active.
	/// </summary>
	public void SetText(string msg)
	{
		BigDesc.text = msg;
		SmallDesc.text = msg;
		CharLabel.text = msg;
	}
	
	//! 선물 보내기 UI에서 보류중이던 팝업을 살림.
	public void SaveUserInfo( string UserId , string UserNickname ) 
	{
		GameManager.Instance.DisplayLog("PopupUI.SaveUserInfo(" + UserId + "," + UserNickname + ")");
		GiftFuelFriendUserNickname = UserNickname;
		GiftFuelFriendUserId = UserId;
	}
	
	public void PushcancelButton()
	{
		LogManager.ShowLog("PopupUI_PushcancelButton()");
		PopupUIState = false;
		// Cancel actions. Every state falls through to Hide after this switch.
		switch(State)
		{
			//! 대결 팝업 함수
		case "AppointBattle":
			// Declines the pending battle request for the stored matching player and clears the
			// appoint flag.
			NetworkManager.Instance.ResponseAppointBattle(NetworkManager.Instance.AppointBattleMachingPlayerId, false);
			GameManager.Instance.AppointBattleFlag = false;
			break;
		case "NpcBattlePause":
			// Cancel pauses and then retreats from the battle. OK in the same state only pauses.
			GameManager.Instance.Pause();
			GameManager.Instance.RetreatBattle();
			break;

		// Cancelling reverts the info-sharing choice: the setting checkbox, the saved settings and
		// the server switch all go back to off. HideMyInfo does the reverse and restores on.
		case "ShowMyInfo": 
			GameManager.Instance.EnableShowMyInfo = false;
			GameManager.Instance.MainUI.SettingUI.ShowMyInfoCheckUI.isChecked = false;
			GameManager.Instance.SaveSettings();
			ServerManager.Instance.SetPPISwitch(false);
			break;
		case "HideMyInfo":
			GameManager.Instance.EnableShowMyInfo = true;
			GameManager.Instance.MainUI.SettingUI.ShowMyInfoCheckUI.isChecked = true;
			GameManager.Instance.SaveSettings();
			ServerManager.Instance.SetPPISwitch(true);
			break;
		case "InviteFriend":
			GameManager.Instance.MainUI.InvitationUI.UpdateInvation( GameManager.Instance.MainUI.InvitationUI.TargetID , Color.white, 0 );
			break;
		}
		//! 만약 매칭 UI 가 출력되어 있는 상태라면 강제로 로비 UI 출력
		if( State == "AppointBattle" && GameManager.Instance.MainUI.CurrentActiveUI == "MatchingUI" )
		{
			GameManager.Instance.MainUI.StartLobbyUI();
		}
		
		Hide();
	}

	public void PushOkButton()
	{
		GameManager.Instance.DisplayLog("PushOkButton()");		
		PopupUIState = true;
		// OK actions. Most cases call Hide first. Quit, WebProtocolMismatch, ServiceChecking and
		// LimitedLogin do not, so the popup stays up for them.
		switch (State)
		{
			//! 구매 팝업 함수
		case "Low_Gold":
			Hide();
			//! 랜덤 상자 구매 팝업이 오픈 상태라면 닫기부터
			if( null != GameManager.Instance.MainUI.RandomBoxBuyPopup && GameManager.Instance.MainUI.RandomBoxBuyPopup.GameObjectActivity ) GameManager.Instance.MainUI.RandomBoxBuyPopup.Hide();
			
			// Inside a battle the battle UI opens the gold purchase popup; otherwise the main UI's
			// purchase screen does.
			if( GameManager.Instance.BattleUI )
			{
				GameManager.Instance.BattleUI.StartGoldPurchasePopupUI();
			}
			else
			{
				GameManager.Instance.MainUI.PurchaseUI.StartGoldPurchasePopupUI();
			}
			break;
		case "Low_Medal":
			Hide();
			//! 랜덤 상자 구매 팝업이 오픈 상태라면 닫기부터
			if( null != GameManager.Instance.MainUI.RandomBoxBuyPopup && GameManager.Instance.MainUI.RandomBoxBuyPopup.GameObjectActivity ) GameManager.Instance.MainUI.RandomBoxBuyPopup.Hide();
			GameManager.Instance.MainUI.PurchaseUI.StartMedalPurchasePopupUI();
			break;
		case "Item_BuyMedal":
			Hide();
			GameManager.Instance.MainUI.ShopUI.OnBuy(true);
			break;
		case "Item_BuyGold":
			Hide();
			GameManager.Instance.MainUI.ShopUI.OnBuy(false);
			break;
		
			// 나머지
		case "MailRecieve":	//! 입수 확인
			Hide();
			ServerManager.Instance.GetGift();
			break;
		case "SendFuel":
			Hide();
			string Message = StringDictionary.GetString("giftMessage");
			SocialManager.Instance.RequestSendMessage( Message, GiftFuelFriendUserId);
			break;
		case "LowFuel":
			Hide();
			if( GameManager.Instance.BattleUI )
			{
				GameManager.Instance.BattleUI.StartFuelPurchasePopupUI();
			}
			else
			{
				GameManager.Instance.MainUI.PurchaseUI.StartFuelPurchasePopupUI();
			}
			break;
		// Clears the battle flags before accepting, then sets the battle type to Appoint and opens
		// the matching screen.
		case "AppointBattle":		//! 대결 신청했습니다. 팝업
			Hide();
			GameManager.Instance.BattleFlagClear();
			NetworkManager.Instance.ResponseAppointBattle(NetworkManager.Instance.AppointBattleMachingPlayerId, true);
			GameManager.Instance.AppointBattleFlag = true;
			GameManager.Instance.BattleType = GameManager.BattleTypeTAG.Appoint;
			GameManager.Instance.MainUI.StartMatchingUI();
			break;
		case "CheckVictoryRebirth":
			Hide();
			GameManager.Instance.DisplayLog("PopUp CheckVictoryRebirth");
			GameManager.Instance.BattleUI.RebirthVicCount();
			break;

		case "CheckRebirth":
			Hide();
			GameManager.Instance.DisplayLog("PopUp CheckRebirth");
			GameManager.Instance.RebirthVictoryCount();
			break;

		case "HangarUpgrade":
			Hide();
			break;
		case "PurchasePopupItem":
			Hide();
			GameManager.Instance.MainUI.PurchaseUI.PurchasePopupUI.BuyItem();
			break;

		case "PurchaseBeginnerOfferPack":
			Hide();
			//! CALL 이벤트 패키지 구입
			GameManager.Instance.MainUI.OfferPackagePopup.BuyOfferPackage();
			break;

		case "Too Long ServerTime":
			Hide();
			break;

		case "NpcBattlePause":
			Hide();
			GameManager.Instance.Pause();
			break;

		case "SendVsMessage":
			Hide();
			break;

		case "InviteFriend":
			Hide();
			string InviteMsg = "Come rule the skies with me!";

			// The invitation text comes from StringDictionary's "Invitemsg" entry and is sent to
			// the friend saved by SaveUserInfo.
			SocialManager.Instance.RequestInviteFriend( StringDictionary.GetString("Invitemsg") , GiftFuelFriendUserId);
			break;

		case "FailedInvited":	//! 초대실패 팝업에서 OK 버튼 눌렀을때 내용 전달
			Hide();
			if(mFreindItem != null)
			{
				// A failed invite greys the friend's button. An exceeded limit restores it to
				// white.
				mFreindItem.ChangeButtonVisual(true, Color.gray);
			}
			
			mFreindItem = null;

			break;
			
		case "LimitExceededInvite":	//! 초대정원초과 팝업에서 OK 버튼 눌렀을 때
			Hide();
			if(mFreindItem != null)
			{
				mFreindItem.ChangeButtonVisual(true, Color.white);
			}
			
			mFreindItem = null;
			break;

		case "TryNicknameSetting":
			Hide();
			
			if( GameManager.Instance.MainUI.InputNicknameUI )
			{
				GameManager.Instance.MainUI.InputNicknameUI.TryToSetNickname();
			}
			
			break;

		case "ChangeGiftSwitch":
			Hide();

			if(GameManager.Instance.MainUI.LobbyUI.LobbySocialUI)
			{
				GameManager.Instance.MainUI.LobbyUI.LobbySocialUI.ChangeGiftSwitch();
			}
			
			break;
			
		///! 게임 종료
		case "Quit"		:
						// Disconnects from the server and schedules local notifications before the
						// application quits.
						NetworkManager.Instance.NetworkMessage += "Popup::Quit() ::NetworkManager.DisconnectServer()";
						NetworkManager.Instance.DisconnectServer();
						GameManager.Instance.SetupLocalNotification();
						Application.Quit();
						break;

		case "ShowMyInfo": 
			Hide();
			ServerManager.Instance.SetPPISwitch(true);
			break;
		case "HideMyInfo":
			Hide();
			ServerManager.Instance.SetPPISwitch(false);
			break;
			
		case "WebProtocolMismatch":
			Application.OpenURL("http://www.studio.example/dogfight");
			break;
			
		// Disconnects without hiding. Since the "ServiceChecking" flag blocks further Set calls,
		// this popup stays as it is.
		case "ServiceChecking":
			NetworkManager.Instance.NetworkMessage += "Popup::ServiceChecking() ::NetworkManager.DisconnectServer()";
			
			NetworkManager.Instance.DisconnectServer();
			
			break;
			
		case "CVCPromotionPopup" :
			Hide();
			string url = GameManager.Instance.CVCPromotionEventURL + SocialManager.Instance.LocalUserInfo.UserUniqueID;
			Application.OpenURL(url);
			break;

		case "GameEndFail"		:
				                Hide();
								GameManager.Instance.RetreatAndStartRankingUI();
								break;
		case "GameEndTry"		:
				                {
				                Hide();
								GameManager.Instance.RetreatAndStartRankingUI();
								break;
								}
		case "Disconnect"	:
								Hide();
								NetworkManager.Instance.ServerExStartMainTitleUI();
								break;
		case "LimitedLogin"	:
			NetworkManager.Instance.DisconnectServer();
			break;
			
			
//! PP 구매 처리 재시도 2013.12.26
		case "SendPurchaseFail" :
							Hide();

							// The retry flag is set only when the main UI, its purchase UI and the
							// purchase popup all exist.
							if( GameManager.Instance.MainUI && GameManager.Instance.MainUI.PurchaseUI && GameManager.Instance.MainUI.PurchaseUI.PurchasePopupUI )
							{
								GameManager.Instance.MainUI.PurchaseUI.PurchasePopupUI.IsNeedToSendPurchase = true;	
							}
							
							break;


		//! 구매요청은 있으나..아무것도 리턴이 안 되는 경우이니..
		case "PurchaseFail":
			// Reloads the cached item info from the data table before reopening the medal purchase
			// screen.
			Hide();
			if( GameManager.Instance.MainUI.PurchaseUI )
			{
				//! DB 강제 리셋 처리
				GameManager.Instance.MainUI.PurchaseUI.PurchasePopupUI.InitializeCacheItemInfoFromDataTable();
				
				GameManager.Instance.MainUI.PurchaseUI.StartMedalPurchasePopupUI();
			}
			break;


			// 스킨 판매 YES 일때
		case "SellSkin":
			Hide();
			// Sells the skin through the hangar window currently shown.
			GameManager.Instance.MainUI.HangarFighterUI.CurrHangarWindow.mSkinStateInfoObjectClass.OnSellSkinItem();
			break;
		
		//! 완파 보상 다시 받기 메달로 받기
		case "RebirthBymedal":
			Hide();
			// Retries the victory rebirth reward, paying with medals.
			ServerManager.Instance.RebirthVictoryCount(false);
			break;

			//! 출격 전 조건 정보 확인 단계
		case "MSChkMainAircraft":
			Hide();	//! 대표기 정보 확인 할게요
			break;
		case "MSChkAircraftCount":
			Hide();	//! 장착 확인 할게요
			// After the equipment count is confirmed, the mission stage starts. The main aircraft
			// check only closes the popup.
			GameManager.Instance.MainUI.FighterEquipmentUI.StartMissionStage();
			break;
		///! 2014.07.04 앱스토어 별점 요청
		case "apprate":
			LogManager.ShowLog("PopUp :: apprate _" + ( AssetBundleManager.Instance ? AssetBundleManager.Instance.GetUpdateLinkURL : string.Empty ));
			// Opens the update link from AssetBundleManager when that manager exists, otherwise a
			// fixed fallback address.
			if( AssetBundleManager.Instance )
			{
				Application.OpenURL( AssetBundleManager.Instance.GetUpdateLinkURL );
			}
			else
			{
				Application.OpenURL( "http://www.publisher.example" );
			}

			Hide();
			break;


		// States with no case here, including "HangarUpgrade" and "SendVsMessage", only close the
		// popup.
		default:
			Hide();
			break;
		}
	}
}
