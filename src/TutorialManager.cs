/*
 * Drives the step-by-step tutorial overlays. Each call to DoAction, or to the campaign, turret or
 * plane method it routes to, reads the player's saved tutorial step from PlayerInfomation, opens
 * the screen that step needs, shows the matching overlay from TutorialTextureList through
 * tutorialActive, and reports the next step through one of the SendNext methods. The main flow
 * keys its steps on a category and sequence pair, while the other three flows each key on a single
 * step number. currState records which flow ran last and decides both where DoAction routes and
 * how tutorialActive builds the label text key. A step with no case resets currState to tut_none,
 * and Hide then destroys the manager's GameObject.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class TutorialManager : MonoBehaviour {

	/// <summary>
	/// One overlay entry, editable in the inspector: tutorialindex is the step number that shows
	/// it, TutorialTexture is the GameObject switched on, and NoneText true leaves its labels
	/// untouched instead of filling them with localised text.
	/// </summary>
	[System.Serializable]
	public class TutorialObject
	{
		public bool NoneText;
		public int tutorialindex;
		public GameObject TutorialTexture;

	}

	/// <summary>
	/// Searched by tutorialindex in tutorialActive; more than one entry may share an index, and
	/// then every match is activated.
	/// </summary>
	public List<TutorialObject> TutorialTextureList = new List<TutorialObject>();

	/// <summary>
	/// Which tutorial flow is running; DoAction routes the turret, plane and campaign states to
	/// their own methods, and tutorialActive picks its localisation key scheme by it.
	/// </summary>
	private enum tutstate
	{
		tut_force,
		tut_campaign,
		tut_arena,
		tut_plane,
		tut_turret,
		tut_none,
	}

	private tutstate currState;

	/// <summary>
	/// The overlay most recently activated by tutorialActive; a non-matching entry equal to it is
	/// not switched off during a scan.
	/// </summary>
	private GameObject CurrObject;

	private int tutNum;

	/// <summary>
	/// Labels of the last activated overlay, shared by tutorialActive, which fills them, and the
	/// SetText coroutine, which rescales them each frame.
	/// </summary>
	private UILabel[] uilabel;
	void Awake()
	{
	}

	// Use this for initialization
	void Start () {
		
	}
	/// <summary>
	/// Set by each SendNext method only while its SendTutorialNum call runs and cleared right
	/// after, so it blocks the action and send methods only when they are entered again during that
	/// call; Hide also clears it.
	/// </summary>
	private bool ServerProgress =false;

	// Update is called once per frame
	void Update () {
		// GetComponentsInChildren skips inactive children, so an overlay's anchors are picked up
		// here only once it is switched on; each found anchor is pointed at the main UI
		// orthographic camera every frame.
		UIAnchor[] uiachor  = gameObject.GetComponentsInChildren<UIAnchor>();
		foreach(UIAnchor element in uiachor)
		{
			element.uiCamera = GameManager.Instance.MainUI.OrthoCamera;
		}
	}

	void Hide()
	{
		// Stops SetText first; DestroyImmediate removes this GameObject, and this component with
		// it, within the call rather than at the end of the frame.
		StopAllCoroutines();
		LogManager.ShowLog("TutorialManager ::Destroy");
		gameObject.SetActive(false);
		DestroyImmediate(gameObject);
		ServerProgress = false;
	}

	/// <summary>
	/// Shows the current tutorial step. When a campaign, turret or plane flow set currState, the
	/// call is handed to that flow's method; otherwise the main flow runs, keyed by
	/// nTutorialCategory and nTutorialSequence. Each handled step shows its overlay and then stores
	/// and sends the following step, so calling DoAction again advances one step.
	/// </summary>
	public void DoAction()
	{
		if (currState == tutstate.tut_turret) 
		{
			DoTurretHangarAction();
			return;
		}
		else if(currState == tutstate.tut_plane)
		{
			DoPlaneHangarAction();
			return;
		}
		else if(currState == tutstate.tut_campaign)
		{
			DoCampaignAction();
			return;
		}
		// Checked only for the main flow; the three delegated methods check the flag themselves.
		if (ServerProgress)
		{
			return;
		}
		currState = tutstate.tut_force;
		// A player with both values zero starts at category 101, sequence 1, which gives tutNum
		// 1011.
		if (PlayerInfomation.Instance.nTutorialCategory ==0)
		{
			PlayerInfomation.Instance.nTutorialCategory = 101;
		}
		if (PlayerInfomation.Instance.nTutorialSequence == 0)
		{
			PlayerInfomation.Instance.nTutorialSequence = 1;
		}
		gameObject.SetActive(true);
		CrittercismInit.SetLeaveBreadcrumb("Tutorial _ (" + PlayerInfomation.Instance.nTutorialCategory + " , " + PlayerInfomation.Instance.nTutorialSequence + ")");
		// The two numbers are joined as text, not added: category 120 with sequence 10 gives
		// "12010", so steps past 9 get five-digit case labels such as 12010 rather than 1210. A
		// failed parse leaves tutNum 0, which falls to the default case.
		int.TryParse(PlayerInfomation.Instance.nTutorialCategory.ToString() + PlayerInfomation.Instance.nTutorialSequence , out tutNum);
		LogManager.ShowLog("tutNum : " + tutNum );
		switch(tutNum)
		{
		case 1011:		//우주선 건조 
			{
				// Most cases first make sure the screen the overlay points at is open, then show
				// the overlay, then record the next step.
				if (!GameManager.Instance.MainUI.LobbyUI.gameObject.activeInHierarchy)
				{
					GameManager.Instance.MainUI.StartLobbyUI();				
				}
				tutorialActive(tutNum);
				// Moves 1011 on to category 101, sequence 2, the 1012 case.
				SendNextServerTutState(101, PlayerInfomation.Instance.nTutorialSequence +1);		
			}
			break;
		case 1012:
			{
				if (!GameManager.Instance.MainUI.LobbyUI.gameObject.activeInHierarchy)
				{
					GameManager.Instance.MainUI.StartLobbyUI();				
				}
				tutorialActive(tutNum);
				// Closes category 101 by moving to 102, sequence 1, so the next call gets tutNum
				// 1021.
				SendNextServerTutState(PlayerInfomation.Instance.nTutorialCategory + 1,1);
			}
			break;
		case 1021:		// 팩션의 이해 
			LogManager.ShowLogWarning("ingameTutorial");
			// Starts in-game tutorial 1 without showing an overlay or sending a new step from
			// here.
			GameManager.Instance.StartTutorial(1);
			break;
		case 1031:
		{
			if (!GameManager.Instance.MainUI.LobbyUI.gameObject.activeInHierarchy)
			{
				GameManager.Instance.MainUI.StartLobbyUI();
			}
			tutorialActive(tutNum);
			// Jumps straight to category 119, sequence 1, the 1191 case.
			SendNextServerTutState(119,1);
			LogManager.ShowLogWarning("ingameTutorial");
			break;
		}
		case 1191: // 소모성 아이템 상점 클릭
			// Here the consumption shop is opened only when the shop UI was closed, whereas cases
			// 1201 to 1208 call StartConsumptionShop every time.
			if (!GameManager.Instance.MainUI.ShopUI.gameObject.activeInHierarchy)
			{
				GameManager.Instance.MainUI.StartShopUI();
				GameManager.Instance.MainUI.ShopUI.StartConsumptionShop();
			}
			tutorialActive(tutNum);
			SendNextServerTutState(120,1);
			break;

		case 1201: // cash 구매 탭 설명 
		case 1202: // 골드 구매 탭 설명 
		case 1203: // 연료 구매 탭 설명 1
		case 1204: // 연료 구매 탭 설명 2
		case 1205: // 연료 구매 탭 설명 3 
		case 1206: // 연료 구매 탭 설명 4 
		case 1207:
		case 1208:
			if (!GameManager.Instance.MainUI.ShopUI.gameObject.activeInHierarchy)
			{
				GameManager.Instance.MainUI.StartShopUI();
			}
			GameManager.Instance.MainUI.ShopUI.StartConsumptionShop();
			tutorialActive(tutNum);
			// Steps one sequence forward: from 1208 this gives 120 and 9, the 1209 case, and from
			// 1209 it gives "12010".
			SendNextServerTutState(120,PlayerInfomation.Instance.nTutorialSequence+1);
			break;
		case 1209: // 미사일 상점 이하  설명 1
		case 12010: // 미사일 상점 이하  설명 2
		case 12011:// 미사일 상점 이하  설명 3
			if (!GameManager.Instance.MainUI.ShopUI.gameObject.activeInHierarchy)
			{
				GameManager.Instance.MainUI.StartShopUI();
			}
			GameManager.Instance.MainUI.ShopUI.StartMissileShop();
			tutorialActive(tutNum);
			SendNextServerTutState(120,PlayerInfomation.Instance.nTutorialSequence+1);
			break;
		case 12012:// 미사일 상점 이하  설명 4
			if (!GameManager.Instance.MainUI.ShopUI.gameObject.activeInHierarchy)
			{
				GameManager.Instance.MainUI.StartShopUI();
				GameManager.Instance.MainUI.ShopUI.StartMissileShop();
			}
			// Steps 12012 to 12014 each open the gold purchase popup before acting on it.
			GameManager.Instance.MainUI.PurchaseUI.StartGoldPurchasePopupUI();
			tutorialActive(tutNum);
			SendNextServerTutState(120,PlayerInfomation.Instance.nTutorialSequence+1);
			break;
		case 12013:// 미사일 상점 이하  설명 5
			if (!GameManager.Instance.MainUI.ShopUI.gameObject.activeInHierarchy)
			{
				GameManager.Instance.MainUI.StartShopUI();
				GameManager.Instance.MainUI.ShopUI.StartMissileShop();
			}
			GameManager.Instance.MainUI.PurchaseUI.StartGoldPurchasePopupUI();
			GameManager.Instance.MainUI.PurchaseUI.PurchasePopupUI.TutorialBuy();
			tutorialActive(tutNum);
			SendNextServerTutState(120,PlayerInfomation.Instance.nTutorialSequence+1);
			break;
		case 12014:// 미사일 상점 이하  설명 6
			if (!GameManager.Instance.MainUI.ShopUI.gameObject.activeInHierarchy)
			{
				GameManager.Instance.MainUI.StartShopUI();
				GameManager.Instance.MainUI.ShopUI.StartMissileShop();
			}
			GameManager.Instance.MainUI.PurchaseUI.StartGoldPurchasePopupUI();
			// After BuyItem, any general popup that MainUI holds is hidden; the check skips this
			// when PopupUI is null or destroyed.
			GameManager.Instance.MainUI.PurchaseUI.PurchasePopupUI.BuyItem();
			if (GameManager.Instance.MainUI.PopupUI)
			{
				GameManager.Instance.MainUI.PopupUI.Hide();
			}
			
			tutorialActive(tutNum);
			SendNextServerTutState(120,PlayerInfomation.Instance.nTutorialSequence+1);
			break;
		case 12015:// 미사일 상점 이하  설명 7
			if (!GameManager.Instance.MainUI.ShopUI.gameObject.activeInHierarchy)
			{
				GameManager.Instance.MainUI.StartShopUI();
				GameManager.Instance.MainUI.ShopUI.StartMissileShop();
			}
			GameManager.Instance.MainUI.PurchaseUI.PurchasePopupUI.Hide();
			if (GameManager.Instance.MainUI.PopupUI)
			{
				GameManager.Instance.MainUI.PopupUI.Hide();
			}
			tutorialActive(tutNum);
			SendNextServerTutState(120,PlayerInfomation.Instance.nTutorialSequence+1);
			break;
		case 12016: //  미사일 전체 설명
			if (!GameManager.Instance.MainUI.ShopUI.gameObject.activeInHierarchy)
			{
				GameManager.Instance.MainUI.StartShopUI();
				GameManager.Instance.MainUI.ShopUI.StartMissileShop();
			}
			// Calls the click handler of the item at index 3 in the missile info window's list.
			GameManager.Instance.MainUI.ShopUI.m_ShopMissileInfoWindowUI.m_shopItem[3].OnClick(); // 대형 미사일 클릭 
			tutorialActive(tutNum);
			// Ends category 120 and moves to 121, sequence 1, the 1211 case.
			SendNextServerTutState(121,1);
			break;
		case 1211: //  구매 버튼 클릭
			if (!GameManager.Instance.MainUI.ShopUI.gameObject.activeInHierarchy)
			{
				GameManager.Instance.MainUI.StartShopUI();
				GameManager.Instance.MainUI.ShopUI.StartMissileShop();
			}
			// Buys item 5000600 through the shop before the overlay is shown; the step then moves
			// to category 122, sequence 1.
			GameManager.Instance.MainUI.ShopUI.BuyItem(5000600);

			tutorialActive(tutNum);
			SendNextServerTutState(122,1);
			break;
			
		case 1221: // 연료 줍기 설명 1
		case 1222: // 연료 줍기 설명 2
			if (!GameManager.Instance.MainUI.LobbyUI.gameObject.activeInHierarchy)
			{
				GameManager.Instance.MainUI.StartLobbyUI();
			}
			tutorialActive(tutNum);
			SendNextServerTutState(122 ,PlayerInfomation.Instance.nTutorialSequence+1);
			break;
		case 1223: // 연료 줍기 설명 3
			if (!GameManager.Instance.MainUI.LobbyUI.gameObject.activeInHierarchy)
			{
				GameManager.Instance.MainUI.StartLobbyUI();
			}
			// Steps 1223 to 1225 each open the fuel purchase popup, and the later two then act on
			// it.
			GameManager.Instance.MainUI.PurchaseUI.StartFuelPurchasePopupUI();
			tutorialActive(tutNum);
			SendNextServerTutState(122 ,PlayerInfomation.Instance.nTutorialSequence+1);
			break;
		case 1224: // 연료 줍기 설명 4
			if (!GameManager.Instance.MainUI.LobbyUI.gameObject.activeInHierarchy)
			{
				GameManager.Instance.MainUI.StartLobbyUI();
			}
			GameManager.Instance.MainUI.PurchaseUI.StartFuelPurchasePopupUI();
			GameManager.Instance.MainUI.PurchaseUI.PurchasePopupUI.TutorialBuy();
			tutorialActive(tutNum);
			SendNextServerTutState(122 ,PlayerInfomation.Instance.nTutorialSequence+1);
			break;
		case 1225: // 연료 줍기 설명 5
			if (!GameManager.Instance.MainUI.LobbyUI.gameObject.activeInHierarchy)
			{
				GameManager.Instance.MainUI.StartLobbyUI();
			}
			GameManager.Instance.MainUI.PurchaseUI.StartFuelPurchasePopupUI();
			GameManager.Instance.MainUI.PurchaseUI.PurchasePopupUI.BuyItem();
			if (GameManager.Instance.MainUI.PopupUI)
			{
				GameManager.Instance.MainUI.PopupUI.Hide();
			}
			tutorialActive(tutNum);
			// Written as 6 rather than sequence plus one; since this case has sequence 5, the
			// result is the same, 122 and 6.
			SendNextServerTutState(122 , 6);
			break;
		case 1226: // 연료 줍기 설명 6
			if (!GameManager.Instance.MainUI.LobbyUI.gameObject.activeInHierarchy)
			{
				GameManager.Instance.MainUI.StartLobbyUI();
			}
			// Last step of the category: closes the fuel popup, then records 122 and 7, which has
			// no case and so ends the main flow on the next call.
			GameManager.Instance.MainUI.PurchaseUI.PurchasePopupUI.Hide();
			tutorialActive(tutNum);
			SendNextServerTutState(122 ,PlayerInfomation.Instance.nTutorialSequence+1);
			// 최초 튜토리얼 끝남
			AssetBundleManager.Instance.SetNanigansTraking("tutorial");
			ServerManager.Instance.RequestOfferPackage();
			break;

		case 2001:
		case 2002:
			// Arena steps 2001 and 2002 advance within category 200 on the lobby screen.
			if (!GameManager.Instance.MainUI.LobbyUI.gameObject.activeInHierarchy)
			{
				GameManager.Instance.MainUI.StartLobbyUI();
			}
			tutorialActive(tutNum);
			SendNextServerTutState(200,PlayerInfomation.Instance.nTutorialSequence+1);
			break;
		case 2003:
		case 2004: //아레나 설명 (3판2승제) 팝업 이후 전투시작
		case 2005:
		case 2006:
		case 2007:
		case 2008:
		case 2009:
		case 20010:
		case 20011:
			if (!GameManager.Instance.MainUI.LobbyUI.gameObject.activeInHierarchy)
			{
				GameManager.Instance.MainUI.StartLobbyUI();
			}
			// Presses the menu's tutorial multiplayer button only when GameModeUI reports itself
			// inactive, so a repeated step does not press it again.
			if( GameManager.Instance.MainUI.MenuUI.GameModeUI.GameObjectActivity == false)
			{
				GameManager.Instance.MainUI.MenuUI.Tut_MultiplayerButton();
			}
			tutorialActive(tutNum);
			SendNextServerTutState(200,PlayerInfomation.Instance.nTutorialSequence+1);
			break;
		case 2011://방 조건 팝업 대기중 > 방입장(대기상태)
		case 2012://타이머 시작 > 전투준비
			if (!GameManager.Instance.MainUI.LobbyUI.gameObject.activeInHierarchy)
			{
				GameManager.Instance.MainUI.StartLobbyUI();
			}
			tutorialActive(tutNum);
			// Category 201 advances the same way: 2012 goes to 2013, and 20116 goes to 201 and 17,
			// which has no case.
			SendNextServerTutState(201,PlayerInfomation.Instance.nTutorialSequence+1);
			break;
		case 2013://방 조건 팝업 대기중 > 방입장(대기상태)
		case 2014://방 조건 팝업
		case 2015://방 조건 팝업 대기중 > 방입장(대기상태)
		case 2016://타이머 시작 > 전투준비
		case 2017://점령 UI 튜토리얼
		case 2018://점령 UI 튜토리얼 ①
		case 2019://점령 튜토리얼
		case 20110://점령 튜토리얼 ①
		case 20111://점령 UI 튜토리얼 ②
		case 20112://귀환
		case 20113://귀환, 시간제한 2승제.
		case 20114://점령 결과(승리)
		case 20115://점령 결과(패배)
		case 20116:
			if (!GameManager.Instance.MainUI.LobbyUI.gameObject.activeInHierarchy)
			{
				GameManager.Instance.MainUI.StartLobbyUI();
			}
			if( GameManager.Instance.MainUI.MenuUI.GameModeUI.GameObjectActivity == false)
			{
				GameManager.Instance.MainUI.MenuUI.Tut_MultiplayerButton();
			}
			tutorialActive(tutNum);
			SendNextServerTutState(201,PlayerInfomation.Instance.nTutorialSequence+1);
			break;
		default:
			// Any other tutNum ends the main flow: currState goes back to tut_none, the manager is
			// destroyed and the lobby is reopened if it was closed.
			currState = tutstate.tut_none;
			Hide();
			if (!GameManager.Instance.MainUI.LobbyUI.gameObject.activeInHierarchy)
			{
				GameManager.Instance.MainUI.StartLobbyUI();
			}
			return;
		}
	}

	/// <summary>
	/// Shows the overlay for step _tutNum and hides the others. The list is scanned from the end.
	/// Each entry whose tutorialindex matches becomes CurrObject, is activated and gets its labels
	/// filled; each other entry is switched off unless it is CurrObject when the scan reaches it.
	/// CurrObject changes only at a match, so entries scanned before the match are compared with
	/// the previous call's overlay, which stays on when it sits later in the list.
	/// </summary>
	void tutorialActive(int _tutNum)
	{
		for (int i = TutorialTextureList.Count - 1; i >=0; --i) 
		{
			if(TutorialTextureList[i].tutorialindex == _tutNum)
			{
				CurrObject = TutorialTextureList[i].TutorialTexture;

				TutorialTextureList[i].TutorialTexture.gameObject.SetActive(true);
				// Done here as well as in Update, so anchors under the newly active overlay get
				// the UI camera straight away instead of at the next Update.
				UIAnchor[] uiachor  = gameObject.GetComponentsInChildren<UIAnchor>();
				foreach(UIAnchor element in uiachor)
				{
					element.uiCamera = GameManager.Instance.MainUI.OrthoCamera;
				}


				// Stops the SetText coroutine of an earlier match before uilabel is replaced; with
				// duplicate indices, only the coroutine of the last match, the lowest list index,
				// keeps running.
				StopAllCoroutines();
				uilabel = null;
				uilabel = TutorialTextureList[i].TutorialTexture.gameObject.GetComponentsInChildren<UILabel>();
				// With NoneText set or no labels found, the overlay keeps whatever text it already
				// has and no SetText coroutine starts.
				if (!TutorialTextureList[i].NoneText && uilabel.Length > 0)
				{
					string Desc = string.Empty;

					switch(currState)
					{
					case tutstate.tut_force:
						// Read before SendNextServerTutState moves the step on, so category 120
						// with sequence 10 gives the key FTE_Tutorial_120_010, the sequence padded
						// to three digits.
						Desc = "FTE_Tutorial_" + PlayerInfomation.Instance.nTutorialCategory.ToString()+"_"+string.Format("{0:000}", PlayerInfomation.Instance.nTutorialSequence);
						break;
					case tutstate.tut_turret:
						// The other flows map known step numbers to fixed keys; a step not listed
						// leaves Desc empty.
						switch(_tutNum)
						{
						case 1051:
							Desc = "FTE_Tutorial_105_001";
							break;
						case 1061:
							Desc = "FTE_Tutorial_106_001";
							break;
						case 1062:
							Desc = "FTE_Tutorial_106_002";
							break;
						case 1063:
							Desc = "FTE_Tutorial_106_003";
							break;
						case 1064:
							Desc = "FTE_Tutorial_106_004";
							break;
						case 1065:
							Desc = "FTE_Tutorial_106_005";
							break;
						case 1066:
							Desc = "FTE_Tutorial_106_006";
							break;
						case 1067:
							Desc = "FTE_Tutorial_106_007";
							break;
						case 1068:
							Desc = "FTE_Tutorial_106_008";
							break;
						case 1069:
							Desc = "FTE_Tutorial_106_009";
							break;
						}
						break;
					case tutstate.tut_plane:
						switch(_tutNum)
						{
						case 1121:
							Desc = "FTE_Tutorial_112_001";
							break;
						case 1131:
							Desc = "FTE_Tutorial_113_001";
							break;
						case 1132:
							Desc = "FTE_Tutorial_113_002";
							break;
						case 1133:
							Desc = "FTE_Tutorial_113_003";
							break;
						case 1134:
							Desc = "FTE_Tutorial_113_004";
							break;
						case 1135:
							Desc = "FTE_Tutorial_113_005";
							break;
						case 1136:
							Desc = "FTE_Tutorial_113_006";
							break;
						case 1137:
							Desc = "FTE_Tutorial_113_007";
							break;
						case 1138:
							Desc = "FTE_Tutorial_113_008";
							break;
						}
						break;
					case tutstate.tut_campaign:
						switch(_tutNum)
						{
						case 1161:
							Desc = "FTE_Tutorial_116_001";
							break;
						case 1162:
							Desc = "FTE_Tutorial_116_002";
							break;
						case 1163:
							Desc = "FTE_Tutorial_116_003";
							break;
						case 1251:
							Desc = "FTE_Tutorial_125_001";
							break;
						case 1252:
							Desc = "FTE_Tutorial_125_002";
							break;
						}
						break;
					}
					// The key is looked up in StringDictionary; looked-up text that holds {0} gets
					// the player's nickname in its place.
					Desc = StringDictionary.GetString(Desc);
					foreach(UILabel element in uilabel)
					{
						// Each label is set to scale 26 by 26, and SetText keeps reapplying it.
						element.transform.localScale = new Vector3(26,26,1);						
						if(Desc.Contains("{0}"))
						{
							element.text = string.Format(Desc,PlayerInfomation.Instance.Nickname);
						}
						else
						{
							element.text = Desc;
						}
					}
					StartCoroutine(SetText());
				}
			}
			else if(CurrObject != TutorialTextureList[i].TutorialTexture)
			{
				TutorialTextureList[i].TutorialTexture.gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Campaign flow keyed on TutorialCampaignStep, starting at 1161 when that is zero. Steps 1161
	/// to 1163 open mission stage 1, 1164 starts in-game tutorial 4, 1251 and 1252 run on the
	/// lobby, and any other step hides the manager. SendNextServerCampaignTutState sends the next
	/// number but does not assign TutorialCampaignStep.
	/// </summary>
	public void DoCampaignAction()
	{
		if (ServerProgress)
		{
			return;
		}
		currState = tutstate.tut_campaign;
		if( PlayerInfomation.Instance.TutorialCampaignStep ==0)
		{
			PlayerInfomation.Instance.TutorialCampaignStep = 1161;
		}
		gameObject.SetActive(true);
		CrittercismInit.SetLeaveBreadcrumb("TutorialCampaignStep _ (" + PlayerInfomation.Instance.TutorialCampaignStep  + ")");
		LogManager.ShowLog("TutorialCampaignStep = " + PlayerInfomation.Instance.TutorialCampaignStep);
		switch(PlayerInfomation.Instance.TutorialCampaignStep )
		{
		case 1161:
		case 1162:
		case 1163:
			if (!GameManager.Instance.MainUI.LobbyUI.gameObject.activeInHierarchy)
			{
				GameManager.Instance.MainUI.StartLobbyUI();
			}
			// Opens stage 1 of the mission stage UI when that UI does not exist yet or is
			// inactive.
			if(GameManager.Instance.MainUI.MissionStageUI == null || 
				GameManager.Instance.MainUI.MissionStageUI.gameObject.activeInHierarchy == false)
			{
				GameManager.Instance.MainUI.OnSetMissionStageUI(1);
			}
			tutorialActive(PlayerInfomation.Instance.TutorialCampaignStep );
			SendNextServerCampaignTutState(PlayerInfomation.Instance.TutorialCampaignStep  +1);
			break;
		case 1164: //캠페인 1 스테이지 인게임 진입
			LogManager.ShowLogWarning("InGameTutorial4");
			// Hands over to in-game tutorial 4 without sending a step.
			GameManager.Instance.StartTutorial(4);
			break;
		case 1251:			// 캠페인 클리어 
			if (!GameManager.Instance.MainUI.LobbyUI.gameObject.activeInHierarchy)
			{
				GameManager.Instance.MainUI.StartLobbyUI();
			}
			tutorialActive(PlayerInfomation.Instance.TutorialCampaignStep );
			SendNextServerCampaignTutState(PlayerInfomation.Instance.TutorialCampaignStep  +1);
			break;
		case 1252:			// 캠페인 클리어 
			if (!GameManager.Instance.MainUI.LobbyUI.gameObject.activeInHierarchy)
			{
				GameManager.Instance.MainUI.StartLobbyUI();
			}
			tutorialActive(PlayerInfomation.Instance.TutorialCampaignStep );
			SendNextServerCampaignTutState(PlayerInfomation.Instance.TutorialCampaignStep  +1);
			break;
		default:
			currState = tutstate.tut_none;
			Hide();
			return;
		}
	}

	/// <summary>
	/// Turret hangar flow keyed on TutorialTurretStep, starting at 1051 when that is zero. 1051
	/// jumps to 1061, steps 1061 to 1069 each send the next number, from 1067 on the upgrade panel
	/// is opened first, and 1070 finishes the flow.
	/// </summary>
	public void DoTurretHangarAction()
	{
		if (ServerProgress)
		{
			return;
		}
		currState = tutstate.tut_turret;
		if( PlayerInfomation.Instance.TutorialTurretStep ==0)
		{
			PlayerInfomation.Instance.TutorialTurretStep = 1051;
		}
		gameObject.SetActive(true);
		CrittercismInit.SetLeaveBreadcrumb("TutorialTurretStep _ (" + PlayerInfomation.Instance.TutorialTurretStep  + ")");
		LogManager.ShowLog("TutorialTurretStep = " + PlayerInfomation.Instance.TutorialTurretStep);
		switch(PlayerInfomation.Instance.TutorialTurretStep )
		{
		case 1051:			// 바리스타 건조
			if (!GameManager.Instance.MainUI.HangarTurretUI.gameObject.activeInHierarchy)
			{
				GameManager.Instance.MainUI.StartTurretHangarUI();
			}
			tutorialActive(PlayerInfomation.Instance.TutorialTurretStep );
			SendNextServerweaponTutState(1061);
			break;
		case 1061:			// 바리스타 건조
		case 1062:			// 바리스타 건조 완료
		case 1063:			// 속성 표시 
		case 1064:			// 3개 속성 스탯 
		case 1065:			// 재화 표시 
		case 1066:			// 업그레이드 버튼 
			if (!GameManager.Instance.MainUI.HangarTurretUI.gameObject.activeInHierarchy)
			{
				GameManager.Instance.MainUI.StartTurretHangarUI();
			}
			tutorialActive(PlayerInfomation.Instance.TutorialTurretStep );
			SendNextServerweaponTutState(PlayerInfomation.Instance.TutorialTurretStep  +1);
			break;
		case 1067:			// 레벨업 UI
		case 1068:			// 레벨업 수치
			if (!GameManager.Instance.MainUI.HangarTurretUI.gameObject.activeInHierarchy)
			{
				GameManager.Instance.MainUI.StartTurretHangarUI();
			}
			if(GameManager.Instance.MainUI.HangarTurretUI)
			{
				GameManager.Instance.MainUI.HangarTurretUI.CurrHangarWindow.ShowUpgradePanel (); 
			}
			tutorialActive(PlayerInfomation.Instance.TutorialTurretStep );
			SendNextServerweaponTutState(PlayerInfomation.Instance.TutorialTurretStep  +1);
			break;
		case 1069:			// 레벨업 버튼
			if (!GameManager.Instance.MainUI.HangarTurretUI.gameObject.activeInHierarchy)
			{
				GameManager.Instance.MainUI.StartTurretHangarUI();
			}
			if(GameManager.Instance.MainUI.HangarTurretUI)
			{
				GameManager.Instance.MainUI.HangarTurretUI.CurrHangarWindow.ShowUpgradePanel (); 
			}
			tutorialActive(PlayerInfomation.Instance.TutorialTurretStep );
			SendNextServerweaponTutState(PlayerInfomation.Instance.TutorialTurretStep  +1);
			break;
		case 1070:			// 무기 업그레이드
			if (!GameManager.Instance.MainUI.HangarTurretUI.gameObject.activeInHierarchy)
			{
				GameManager.Instance.MainUI.StartTurretHangarUI();
			}
			if(GameManager.Instance.MainUI.HangarTurretUI)
			{
				GameManager.Instance.MainUI.HangarTurretUI.CurrHangarWindow.ShowUpgradePanel (); 
			}
			// Runs the tutorial upgrade only while inventory entry 2000000 still has TDDMGLevel 1.
			// This step shows no overlay, sends 1071 and then hides the manager.
			if(PlayerInfomation.Instance.Inven[2000000].TDDMGLevel == 1)
			{
				GameManager.Instance.MainUI.HangarTurretUI.CurrHangarWindow.UpgradeWindow.UpgradeTDM_Tut();
			}
			SendNextServerweaponTutState(PlayerInfomation.Instance.TutorialTurretStep  +1);
			currState = tutstate.tut_none;
			Hide();
			break;
		default:
			currState = tutstate.tut_none;
			Hide();
			return;
		}
	}

	/// <summary>
	/// Plane hangar flow keyed on TutorialPlaneStep, shaped like the turret flow: it starts at 1121
	/// when the step is zero, 1121 jumps to 1131, steps up to 1138 send the next number, 1136
	/// onward open the upgrade panel first, and 1139 finishes.
	/// </summary>
	public void DoPlaneHangarAction()
	{
		if (ServerProgress)
		{
			return;
		}
		currState = tutstate.tut_plane;
		if(PlayerInfomation.Instance.TutorialPlaneStep == 0)
		{
			PlayerInfomation.Instance.TutorialPlaneStep = 1121;
		}
		gameObject.SetActive(true);
		CrittercismInit.SetLeaveBreadcrumb("TutorialPlaneStep _ (" + PlayerInfomation.Instance.TutorialPlaneStep  + ")");
		LogManager.ShowLog("TutorialPlaneStep = " + PlayerInfomation.Instance.TutorialPlaneStep);
		switch(PlayerInfomation.Instance.TutorialPlaneStep )
		{
		case 1121:			// 풍뎅이 건조
			if (!GameManager.Instance.MainUI.HangarFighterUI.gameObject.activeInHierarchy)
			{
				GameManager.Instance.MainUI.StartFighterHangarUI(true);
			}
			tutorialActive(PlayerInfomation.Instance.TutorialPlaneStep );
			SendNextServerplaneTutState(1131);
			break;
		case 1131:			// 풍뎅이 건조
		case 1132:			// 풍뎅이 건조 완료
		case 1133:			// 속성 표시 
		case 1134:			// 3개 속성 스탯 
		case 1135:			// 재화 표시 
			if (!GameManager.Instance.MainUI.HangarFighterUI.gameObject.activeInHierarchy)
			{
				GameManager.Instance.MainUI.StartFighterHangarUI(true);
			}
			tutorialActive(PlayerInfomation.Instance.TutorialPlaneStep );
			SendNextServerplaneTutState(PlayerInfomation.Instance.TutorialPlaneStep  +1);
			break;
		case 1136:			// 업그레이드 버튼 
		case 1137:			// 레벨업 UI
			if (!GameManager.Instance.MainUI.HangarFighterUI.gameObject.activeInHierarchy)
			{
				GameManager.Instance.MainUI.StartFighterHangarUI(true);
			}
			if(GameManager.Instance.MainUI.HangarFighterUI)
			{
				GameManager.Instance.MainUI.HangarFighterUI.CurrHangarWindow.ShowUpgradePanel (); 
			}
			tutorialActive(PlayerInfomation.Instance.TutorialPlaneStep );
			SendNextServerplaneTutState(PlayerInfomation.Instance.TutorialPlaneStep  +1);
			break;
		case 1138:			// 레벨업 버튼
			if (!GameManager.Instance.MainUI.HangarFighterUI.gameObject.activeInHierarchy)
			{
				GameManager.Instance.MainUI.StartFighterHangarUI(true);
			}
			if(GameManager.Instance.MainUI.HangarFighterUI)
			{
				GameManager.Instance.MainUI.HangarFighterUI.CurrHangarWindow.ShowUpgradePanel (); 
			}
			tutorialActive(PlayerInfomation.Instance.TutorialPlaneStep );
			SendNextServerplaneTutState(PlayerInfomation.Instance.TutorialPlaneStep  +1);
			break;
		case 1139:			// 기체 업그레이드
			if (!GameManager.Instance.MainUI.HangarFighterUI.gameObject.activeInHierarchy)
			{
				GameManager.Instance.MainUI.StartFighterHangarUI(true);
			}
			if(GameManager.Instance.MainUI.HangarFighterUI)
			{
				GameManager.Instance.MainUI.HangarFighterUI.CurrHangarWindow.ShowUpgradePanel (); 
			}
			// Upgrades HP through the tutorial path only while inventory entry 1000000 is at HP
			// level 1, then sends 1140 and hides the manager without showing an overlay.
			if(PlayerInfomation.Instance.Inven[1000000].HPLevel == 1)
			{
				GameManager.Instance.MainUI.HangarFighterUI.CurrHangarWindow.UpgradeWindow.UpgradeHP_Tut();
			}
			SendNextServerplaneTutState(PlayerInfomation.Instance.TutorialPlaneStep  +1);
			currState = tutstate.tut_none;
			Hide();
			break;
		default:
			currState = tutstate.tut_none;
			Hide();
			return;
		}
	}
	/// <summary>
	/// Once each frame while the manager is active in the hierarchy, resets every label in uilabel
	/// to scale 26 by 26, undoing any scale change made between frames. It ends when the object
	/// turns inactive or when tutorialActive or Hide stops it.
	/// </summary>
	private IEnumerator SetText()
	{
		while(gameObject.activeInHierarchy)
		{
			foreach(UILabel element in uilabel)
			{
				element.transform.localScale = new Vector3(26,26,1);
			}
			yield return null;}
	}
	/// <summary>
	/// Stores the new category and sequence in PlayerInfomation before sending, so the next
	/// DoAction call reads the new step; the other step values go out unchanged, and _tfst is
	/// passed through as given, defaulting to "NR".
	/// </summary>
	public void SendNextServerTutState(int _nCat, int _nSeq, string _tfst = "NR")
	{
		if (ServerProgress)
		{
			return;
		}
		ServerProgress = true;
		PlayerInfomation.Instance.nTutorialCategory = _nCat;
		PlayerInfomation.Instance.nTutorialSequence = _nSeq;

		ServerManager.Instance.SendTutorialNum(_nCat, _nSeq,  PlayerInfomation.Instance.TutorialCampaignStep , PlayerInfomation.Instance.TutorialArenaStep , PlayerInfomation.Instance.TutorialPlaneStep, PlayerInfomation.Instance.TutorialTurretStep, _tfst);
		ServerProgress = false;
	}
	/// <summary>
	/// Sends tuts in the turret position of SendTutorialNum and the stored values everywhere else;
	/// TutorialTurretStep itself is not assigned.
	/// </summary>
	public void SendNextServerweaponTutState(int tuts)
	{
		if (ServerProgress)
		{
			return;
		}
		ServerProgress = true;
		ServerManager.Instance.SendTutorialNum(PlayerInfomation.Instance.nTutorialCategory,PlayerInfomation.Instance.nTutorialSequence,  PlayerInfomation.Instance.TutorialCampaignStep , PlayerInfomation.Instance.TutorialArenaStep , PlayerInfomation.Instance.TutorialPlaneStep, tuts, "NR");
		ServerProgress = false;
	}
		/// <summary>
		/// Sends _tups in the plane position and the stored values everywhere else;
		/// TutorialPlaneStep itself is not assigned.
		/// </summary>
		public void SendNextServerplaneTutState(int _tups)
	{
		if (ServerProgress)
		{
			return;
		}
		ServerProgress = true;
		ServerManager.Instance.SendTutorialNum(PlayerInfomation.Instance.nTutorialCategory,PlayerInfomation.Instance.nTutorialSequence,  PlayerInfomation.Instance.TutorialCampaignStep , PlayerInfomation.Instance.TutorialArenaStep ,  _tups, PlayerInfomation.Instance.TutorialTurretStep, "NR");
		ServerProgress = false;
	}
	/// <summary>
	/// Sends _tucs in the campaign position and the stored values everywhere else;
	/// TutorialCampaignStep itself is not assigned.
	/// </summary>
	public void SendNextServerCampaignTutState(int _tucs)
	{
		if (ServerProgress)
		{
			return;
		}
		ServerProgress = true;
		ServerManager.Instance.SendTutorialNum(PlayerInfomation.Instance.nTutorialCategory,PlayerInfomation.Instance.nTutorialSequence, _tucs , PlayerInfomation.Instance.TutorialArenaStep , PlayerInfomation.Instance.TutorialPlaneStep, PlayerInfomation.Instance.TutorialTurretStep, "NR");
		ServerProgress = false;
	}
}
