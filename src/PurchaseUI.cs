/*
 * Shop header panel that keeps the player's currencies, level, fuel timer and friendship on screen
 * while the shop is open. Show turns the panel on, hides the coupon popup, calls
 * PurchasePopupUI.Show and starts SetPlayerInfoDisplay on GameManager, which redraws the labels
 * once a second while GameObjectActivity is true. Hide clears that flag and deactivates the panel.
 * The Start*PurchasePopupUI methods set the popup's State before opening it. Coupon entry passes
 * text from OnCouponEditMessage through CouponText to CheckCouponMessage.
 */
using UnityEngine;
using System.Collections;

public class PurchaseUI : MonoBehaviour {
	public UILabel FuelCountLabel;
	public UILabel FuelTimeCountLabel;
	public UISlider LevelGauge;
	public UILabel MedalCountLabel;
	public UILabel MoneyCountLabel;
	public PurchasePopupUI PurchasePopupUI;
	public UISprite PlayerLevelMarkSprite;
	public UILabel DenominationLabel;
	public UIButton ShowPurchasePlayerLevelInfoButton;

	// - - - 우정도연동
	public UISlider FriendShipSlider;
	public UILabel FriendShipLabel;

	public GameObject CouponPopupObject;
	public UIInput CouponMessageEditBox;
	public UILabel CouponDescriptionLabel;
	public UILabel CouponTitleLabel;
	/// <summary>
	/// Filled only by OnCouponEditMessage, so CheckCouponMessage sends nothing until the input's
	/// edit event has fired at least once.
	/// </summary>
	string CouponText = string.Empty;

	// 상점 버튼: 선물하기 버튼 추가로 인해 UIButton은 배열로 선언되지 않는 문제로 인해 부모로 해당 오브젝트를 넘김
	public GameObject ButtonGroupObject;

	/// <summary>
	/// Minutes and seconds split from the server's fuel recharge timer, recomputed on every tick of
	/// SetPlayerInfoDisplay.
	/// </summary>
	int nLeftMin = 0;
	int nLeftSec = 0;

	bool ShowPlayerLevelInfoPopup = false;	
	int TempLevel = 0;
	string LeftMin = null;
	string LeftSec = null;

	public PurchasePlayerLevelInfoPopup PurchasePlayerLevelInfoPopup;

	/// <summary>
	/// Loop condition of SetPlayerInfoDisplay: Show sets it true, Hide sets it false, and the loop
	/// ends on the first check that finds it false.
	/// </summary>
	public bool GameObjectActivity = false;

	// Use this for initialization
	void Start () {
		// Points every child UIAnchor at the main UI's orthographic camera so the panel anchors
		// against it; with no MainUI the anchors keep their own cameras.
		if(GameManager.Instance.MainUI)
		{
			UIAnchor[] uia = gameObject.GetComponentsInChildren<UIAnchor>();
			
			foreach ( UIAnchor ia in uia )
			{
				ia.uiCamera = GameManager.Instance.MainUI.OrthoCamera;
			}
		}
		
		PurchasePlayerLevelInfoPopup.Close();
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	/// <summary>
	/// Runs on GameManager rather than on this object, so deactivating the panel does not stop it;
	/// only GameObjectActivity turning false does.
	/// </summary>
	IEnumerator SetPlayerInfoDisplay()
	{
		while (GameObjectActivity)
		{
			//플레이어의 정보 표시
			MedalCountLabel.text = string.Format("{0:n0}", PlayerInfomation.Instance.Medal);
			MoneyCountLabel.text = WWUtil.GetGold(PlayerInfomation.Instance.Money);
			
			
			int exp = PlayerInfomation.Instance.Exp;
			int plevel = PlayerInfomation.Instance.Level;

			float levelSliderValue = 0f;
			if(DataTable.Instance.m_mapGunman.ContainsKey(plevel))
			{
				// Gauge fraction is exp over the XP required at the current level, e.g. 300 of
				// 1200 gives 0.25; it stays 0 when the level has no entry in the table.
				levelSliderValue = (float)exp/(float)DataTable.Instance.m_mapGunman[plevel].XpRequired;
			}

			// When the level equals the number of level entries, the gauge is forced full whatever
			// the exp.
			if(plevel == DataTable.Instance.m_mapGunman.Count)
				LevelGauge.sliderValue = 1f;
			else
				LevelGauge.sliderValue = levelSliderValue;
			
			FuelCountLabel.text = PlayerInfomation.Instance.Life.ToString();

			GameManager.Instance.SetLevelMarkSprite(PlayerLevelMarkSprite, plevel);
			if(DenominationLabel)
			{
				DenominationLabel.text = GameManager.Instance.GetDenominationString(plevel);
			}			
			
			// At or above maxfuel the countdown is replaced by a fixed string.
			if(PlayerInfomation.Instance.Life >= DataTable.Instance.m_Surviceflag.maxfuel)
				FuelTimeCountLabel.text = string.Format(StringDictionary.GetString(1067));//연료무제한이 걸려있습니다.
			else
			{
				// The timer is cast to int before dividing, e.g. 125.7 becomes 125, giving 2
				// minutes and 5 seconds shown as "02:05"; D2 pads to two digits, and minutes above
				// 99 simply show more digits.
				nLeftMin = (int)ServerManager.Instance.m_tmChargeLifeTime / 60;
				nLeftSec = (int)ServerManager.Instance.m_tmChargeLifeTime - (nLeftMin * 60);
				
				LeftMin = nLeftMin.ToString("D2");
				LeftSec = nLeftSec.ToString("D2");
				FuelTimeCountLabel.text = LeftMin +":"+ LeftSec;
			}

			// 우정도
			int nFriendShip = PlayerInfomation.Instance.Friendship;
			// Friendship is shown against a fixed 100, e.g. 40 gives "40 / 100" and a slider value
			// of 0.4.
			FriendShipLabel.text = nFriendShip.ToString() + " / 100";
			FriendShipSlider.sliderValue = (float)nFriendShip / 100f;
			
			// The loop condition is rechecked after each one-second wait, so updates stop within a
			// second of Hide.
			yield return new WaitForSeconds(1f);
		}
	}
	
	/// <summary>
	/// bAbleButtonGroup shows or hides the shop button parent; a missing ButtonGroupObject is
	/// skipped.
	/// </summary>
	public void Show(bool bAbleButtonGroup = true)
	{
		GameObjectActivity = true;
		gameObject.SetActive(true);

		HideCouponButton ();

		PurchasePopupUI.Show();

		GameManager.Instance.StartCoroutine(SetPlayerInfoDisplay());

		if (bAbleButtonGroup)
		{
			if (ButtonGroupObject)
				ButtonGroupObject.SetActive(true);
		}
		else
		{
			if (ButtonGroupObject)
				ButtonGroupObject.SetActive(false);
		}

		// If PurchaseInfoForConsume.txt exists in persistent data, the popup opens in State 2, the
		// same state the medal path uses. Only the file's existence is checked, not its content.
		string strPath = Application.persistentDataPath + "/" + "PurchaseInfoForConsume.txt";
		System.IO.FileInfo fileInfo = new System.IO.FileInfo(strPath);
		if(fileInfo.Exists)
		{
			PurchasePopupUI.gameObject.SetActive(true);
			PurchasePopupUI.State = 2;
			PurchasePopupUI.TurnOnPurchasePopupUIPanel();
		}		
		else
		{
			PurchasePopupUI.Close();
		}
	}
	
	
	public void Hide()
	{
		if(PurchasePopupUI)
		{
			PurchasePopupUI.Hide();
		}

		GameObjectActivity = false;
		gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Each Start*PurchasePopupUI disables global messages and then opens the popup in its own
	/// State: 0 here, 1 for gold, 2 for medal. All do nothing when PurchasePopupUI is missing.
	/// </summary>
	public void StartFuelPurchasePopupUI()
	{
		if(PurchasePopupUI)
		{
			CrittercismInit.SetLeaveBreadcrumb("Fuel Pruchase Popup");
			GameManager.Instance.GlobalMsgMgr.SetPossibleFlag(false);
			PurchasePopupUI.State=0;
			PurchasePopupUI.TurnOnPurchasePopupUIPanel();
		}
	}
	
	public void StartGoldPurchasePopupUI()
	{
		if(PurchasePopupUI)
		{
			CrittercismInit.SetLeaveBreadcrumb("Gold Pruchase Popup");
			GameManager.Instance.GlobalMsgMgr.SetPossibleFlag(false);

			PurchasePopupUI.State=1;
			PurchasePopupUI.TurnOnPurchasePopupUIPanel();
		}
	}
	
	public void StartMedalPurchasePopupUI()
	{
		if(PurchasePopupUI)
		{
			CrittercismInit.SetLeaveBreadcrumb("Medal Pruchase Popup");

			// Only the medal path asks the server to check service flags before the popup opens.
			ServerManager.Instance.CheckServiceFlag();
			GameManager.Instance.GlobalMsgMgr.SetPossibleFlag(false);
			PurchasePopupUI.State = 2;
			PurchasePopupUI.TurnOnPurchasePopupUIPanel();
		}
	}
	
	public void StartSettingButton()
	{
			GameManager.Instance.MainUI.StartSettingUI();
	}

	public void StartCouponButton()
	{
	}
	
	public void HideCouponButton()
	{
		CouponPopupObject.gameObject.SetActive(false);
	}
	
	public void OnCouponEditMessage()
	{
		LogManager.ShowLog("CouponMessageEditBox :" + CouponMessageEditBox.text);
		CouponText = CouponMessageEditBox.text;
	}
	
	/// <summary>
	/// A non-empty code goes to the server and the coupon popup closes; an empty or null code
	/// leaves it open and shows a small popup instead.
	/// </summary>
	public void CheckCouponMessage()
	{
		if(CouponText != string.Empty && CouponText != null)
		{
			ServerManager.Instance.RegisterCouponTry(CouponText);
			HideCouponButton();
		}
		else
			GameManager.Instance.MainUI.StartSmallopupUI(string.Empty, StringDictionary.GetString(13103), false);
	}
	
	public void PushShowPlayerInfoPopupButton()
	{
		PurchasePlayerLevelInfoPopup.Show();
	}
}
