/*
 * Shows a time-limited offer package popup and starts its purchase. Show keeps its own
 * OfferPackageInfo, then Reset builds one row per package content, fills the title, discount,
 * remaining time and buy button. If Reset fails, the popup hides and destroys itself. Update
 * redraws the remaining time every frame. Buy opens a small popup, and BuyOfferPackage sends the
 * purchase either to the server for gold or medal or to the billing service for cash. Static
 * helpers map item type codes to icon sprites, descriptions and a minutes:seconds string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;

public class OfferPackagePopup : MonoBehaviour
{
	/// <summary>
	/// Becomes true only after Show gets a successful Reset, and goes back to false in Close and
	/// Hide.
	/// </summary>
	private bool bIsActivity = false;
	public bool IsActivity {
		get {
			return bIsActivity;
		}
	}

	/// <summary>
	/// Created the first time Clear runs; holds the row components that Reset adds, while NguiClear
	/// destroys the rows themselves.
	/// </summary>
	private List<OfferPackageContentsItem> contentsList = null;
	/// <summary>
	/// Null until Show runs; Update and the purchase methods read this object rather than the
	/// caller's.
	/// </summary>
	private OfferPackageInfo mPackageInfo = null;

	public UIPanel ListPanel = null;
	public UIDraggablePanel ListDraggablePanel = null;
	public UIGrid ListGrid = null;
	public UITexture LeftFocusTexture = null;
	public UILabel TitleLabel = null;
	public UILabel RemainTimeLabel = null;
	public UILabel SalePercentLabel = null;

	public GameObject goGoldBuyButton = null;
	public UILabel GoldBuyLabel = null;
	public UILabel GoldPriceLabel = null;

	public GameObject goMedalBuyButton = null;
	public UILabel MedalBuyLabel = null;
	public UILabel MedalPriceLabel = null;

	public GameObject goCashBuyButton = null;
	public UILabel CashBuyLabel = null;
	public UILabel CashPriceLabel = null;


	// Use this for initialization
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{
		// The expiry result is ignored here, so once the offer has run out the label keeps the
		// last text it was given.
		ResetRemainTime(mPackageInfo);
	}

	public void Show(ref OfferPackageInfo packInfo)
	{
		// A new object is filled through Copy, and later reads go through mPackageInfo.
		mPackageInfo = new OfferPackageInfo();
		mPackageInfo.Copy(ref packInfo);
       
		// Reset fails when the offer has already expired or its price type is empty or unknown;
		// Hide then destroys this object, so the caller must not use it afterwards.
		if (Reset(packInfo) == false)
		{
			LogManager.ShowLogError("Reset == false");
			Clear();
			Hide();
			return;
		}
		
		
		// The popup is activated and registered for the back button only after Reset succeeds.
		bIsActivity = true;
		gameObject.SetActive(bIsActivity);

		BackButtonManager.Register(BackButtonType.DIALOG, this);
	}

	/// <summary>
	/// Does the same teardown as Hide except that it does not call BackButtonManager.OnHide.
	/// </summary>
	public void Close()
	{
		Clear();
        
		bIsActivity = false;
		gameObject.SetActive(bIsActivity);



		// Clears the main UI's reference so that it does not point at a destroyed popup.
		if (GameManager.Instance.MainUI.OfferPackagePopup != null)
		{
			GameManager.Instance.MainUI.OfferPackagePopup = null;
		}

		// DestroyImmediate removes the object at once, so no further Update calls reach it.
		DestroyImmediate(gameObject);
	}

	public void Hide()
	{
		BackButtonManager.OnHide();
       
		Clear();
        
		bIsActivity = false;
		gameObject.SetActive(bIsActivity);



		if (GameManager.Instance.MainUI.OfferPackagePopup != null)
		{
			GameManager.Instance.MainUI.OfferPackagePopup = null;
		}

		DestroyImmediate(gameObject);
	}

	/// <summary>
	/// Rows that are already built and labels that are already set stay in place when this returns
	/// false partway through.
	/// </summary>
	public bool Reset(OfferPackageInfo packInfo)
	{
		Clear();

		// The prefab is loaded once by name and then instantiated for every content entry.
		UnityEngine.Object resObject = UnityEngine.Resources.Load("OfferPackageContentsItem");

		foreach (OfferPackageContents contents in packInfo.ContentsList)
		{
			GameObject goItem = (GameObject)GameObject.Instantiate(resObject, Vector3.zero, Quaternion.identity);
			// If instantiation fails, that content entry is skipped with no row and no error.
			if (goItem)
			{
				// Parenting to the grid and resetting the local position and scale leaves layout
				// to ListGrid.Reposition.
				goItem.transform.parent = ListGrid.transform;
				goItem.transform.localPosition = Vector3.zero;
				goItem.transform.localScale = Vector3.one;

			
				OfferPackageContentsItem contentsItem = goItem.GetComponent<OfferPackageContentsItem>();
				contentsList.Add(contentsItem);
				contentsItem.Show(contents);
			
				ListGrid.Reposition();
				ListDraggablePanel.ResetPosition();
				ListPanel.Refresh();

			}
       
		
		}
		ListGrid.Reposition();
		ListPanel.Refresh();


		TitleLabel.text = packInfo.strTitle.Get();
		// The discount rate goes into a localized format string; for example, nDcRate 30 fills the
		// placeholder with "30".
		SalePercentLabel.text = string.Format(StringDictionary.GetString(28929), packInfo.nDcRate.ToString()); //"{0}% 할인중"

		if (ResetRemainTime(packInfo) == false)
		{
			return false;
		}

		if(ResetBuyButton(packInfo) == false)
		{
			return false;
		}
			

		return true;
	}
	
	/// <summary>
	/// 메인UI의 임시보상 Buy버튼 이벤트 핸들러입니다.
	/// </summary>
	public void Buy()
	{
		// Returns while a billing purchase is running. Otherwise it opens a small popup, keyed
		// "PurchaseBeginnerOfferPack", whose message includes the current title.
		SocialManager.Instance.PlatformLog("== offer == 1. Buy()");

		//attempt to buy item while billing in progress
		if(null != BillingServiceManager.Instance && BillingServiceManager.Instance.IsPurchasing())
		{
			SocialManager.Instance.PlatformLog("== offer == 2. Buy() is not purchasing");
			return;
		}

		string name = TitleLabel.text;

		GameManager.Instance.MainUI.StartSmallopupUI("PurchaseBeginnerOfferPack",
			string.Format(StringDictionary.GetString(2912),name),
			true);
	}

	/// <summary>
	/// 입문자 보상 구매 이벤트 핸들러입니다.
	/// </summary>
	public void BuyOfferPackage()
	{
		GameManager.Instance.DisplayLog("Call BuyOfferPacakage Function ");

		int ItemDefaultPrice = 0;
		
		SocialManager.Instance.PlatformLog("== offer == 3. BuyOfferPackage()");
		// The long forms "Gold" and "Medal" are accepted here, but ResetBuyButton recognizes only
		// "G", "M" and "C". Every other value, "C" included, falls through to the cash branch.
		if (mPackageInfo.strPriceType == "G" || mPackageInfo.strPriceType == "Gold")
		{
			GameManager.Instance.DisplayLog("Package Type : Gold ");

			if (PlayerInfomation.Instance.Money < ItemDefaultPrice)
			{
				GameManager.Instance.MainUI.StartSmallopupUI("Low_Gold", string.Format(StringDictionary.GetString(2909)));
			}
			else
			{
				GameManager.Instance.DisplayLog("Package Type : Buy Gold Function => OnBuyOfferPacakageForInShotItem");
				OnBuyOfferPackageForInShopItem(false);
			}
			SocialManager.Instance.PlatformLog("== offer == 4. BuyOfferPackage() Gold");
		}
		else if (mPackageInfo.strPriceType == "M" || mPackageInfo.strPriceType == "Medal")
		{
			GameManager.Instance.DisplayLog("Package Type : Medal ");
			if (PlayerInfomation.Instance.Medal < ItemDefaultPrice)
			{
				GameManager.Instance.MainUI.StartSmallopupUI("Low_Medal", string.Format(StringDictionary.GetString(2908)));
			}
			else
			{
				GameManager.Instance.DisplayLog("Package Type : Buy Medal Function => OnBuyOfferPacakageForInShotItem");
				OnBuyOfferPackageForInShopItem(true);
			}
			SocialManager.Instance.PlatformLog("== offer == 5. BuyOfferPackage() Medal");
		}
		else
		{
			// The cash branch runs only if a billing service exists. A product index of 0 is
			// treated as invalid data and shows an error popup instead; the offer id is passed
			// along with a valid index.
			if (null != BillingServiceManager.Instance)
			{
				GameManager.Instance.DisplayLog("Buy Item Product Id : " + DataTable.Instance.m_Beginneroffer.Index);
				SocialManager.Instance.PlatformLog("== offer == 6. BuyOfferPackage() Cash  index:" + DataTable.Instance.m_Beginneroffer.Index.ToString());
				if (DataTable.Instance.m_Beginneroffer.Index != 0)
				{
					BillingServiceManager.Instance.BuyItem(DataTable.Instance.m_Beginneroffer.Index, true,mPackageInfo.nOfferId);
				}
				else
				{
					GameManager.Instance.MainUI.StartSmallopupUI(string.Empty, StringDictionary.GetString("유효하지않은데이터입니다"), false);
				}
			}
		}
	}

	/// <summary>
	/// Every argument is passed as a string: the price type code, the PackagePriceInfo index,
	/// quantity "1", and MPrice or GPrice. This price comes from PackagePriceInfo, not from the
	/// nPrice shown on the button.
	/// </summary>
	public void OnBuyOfferPackageForInShopItem(Boolean isMedalBuy)
	{
		GameManager.Instance.DisplayLog("Call OnBuyOfferPackageForInShopItem Function ");
		string PriceType;
		string ItemIndex = mPackageInfo.PackagePriceInfo.Index.ToString();
		string Price;

		if (isMedalBuy)
		{
			PriceType = "M";
			Price = mPackageInfo.PackagePriceInfo.MPrice.ToString();
		}
		else
		{
			PriceType = "G";
			Price = mPackageInfo.PackagePriceInfo.GPrice.ToString();
		}

		GameManager.Instance.DisplayLog("OnBuyOfferPackageForInShopItem Function : " + PriceType + " / " + Price);

		ServerManager.Instance.BuyItem(PriceType,ItemIndex,"1",Price, 2);
	}
	
	/// <summary>
	/// Runs at the start of Reset and during teardown: it stops coroutines, makes sure the list
	/// exists and empties it, then destroys the grid's rows.
	/// </summary>
	private void Clear()
	{
		StopAllCoroutines();

		if (contentsList == null) {
			contentsList = new List<OfferPackageContentsItem>();
		}
		contentsList.Clear();

		NguiClear();
	}

	private void NguiClear()
	{
		// The child count is read once. Because Destroy takes effect at the end of the frame, the
		// children keep their indices during the loop; for example, with 3 children, indices 0, 1
		// and 2 are all destroyed.
		for (int nCnt = ListGrid.gameObject.transform.childCount, index = 0; index < nCnt; index++)
		{
			Transform childtransform = ListGrid.gameObject.transform.GetChild(index);
			if (childtransform)
			{
				GameObject.Destroy(childtransform.gameObject);
			}
		}	
	}

	private bool ResetRemainTime(OfferPackageInfo packInfo)
	{
		DateTime serverTime = ServerManager.Instance.GetServerTime();
		// Negative or zero means expired. The method then returns false and leaves the label as it
		// was.
		TimeSpan span = packInfo.expireDt - ServerManager.Instance.GetServerTime();
		if (span.TotalSeconds <= 0) {
			//만료
			return false;
		}

		string strRemainTime = StringDictionary.GetString("시간_남음");

		// A localized string with a placeholder gets the time string inserted into it; otherwise
		// the localized text is appended after the time string.
		if (strRemainTime.Contains("{")) {
			strRemainTime = string.Format(strRemainTime, OfferPackageUtil.GetTimeString(span));
		}
		else {
			strRemainTime = OfferPackageUtil.GetTimeString(span) + StringDictionary.GetString("시간_남음"); //기존방식
		}

		RemainTimeLabel.text = strRemainTime;
		return true;
	}

	private bool ResetBuyButton(OfferPackageInfo packInfo)
	{
		// Shows exactly one of the three buttons, based on the short price code. Gold and medal
		// prices are formatted with group separators, so 12500 becomes "12,500" in an en-US
		// culture. The cash label uses CPrice2 from the data table. An empty type returns false
		// with the buttons unchanged, and an unknown type hides all three and returns false.
		LogManager.ShowLogWarning("ResetBuyButton : " + packInfo.strPriceType + "/ " + packInfo.nPrice + "/ " + packInfo.strCashPrice);

		if (string.IsNullOrEmpty(packInfo.strPriceType))
		{
			LogManager.ShowLogWarning("Prise Type String is null or empty");
			return false;
		}

		if (packInfo.strPriceType == "G")
		{
			goGoldBuyButton.SetActive(true);
			GoldPriceLabel.text = string.Format("{0:n0}", packInfo.nPrice);
			goMedalBuyButton.SetActive(false);
			goCashBuyButton.SetActive(false);
		}
		else if (packInfo.strPriceType == "M")
		{
			goGoldBuyButton.SetActive(false);
			goMedalBuyButton.SetActive(true);
			MedalPriceLabel.text = string.Format("{0:n0}", packInfo.nPrice);
			goCashBuyButton.SetActive(false);
		}
		else if (packInfo.strPriceType == "C")
		{
			goGoldBuyButton.SetActive(false);
			goMedalBuyButton.SetActive(false);
			goCashBuyButton.SetActive(true);
			CashPriceLabel.text = DataTable.Instance.m_Beginneroffer.CPrice2;
		}
		else
		{
			goGoldBuyButton.SetActive(false);
			goMedalBuyButton.SetActive(false);
			goCashBuyButton.SetActive(false);
			return false;
		}

		return true;
	}

	/// <summary>
	/// 구입후 활성화 버튼에 표시할 이미지를 반환합니다.
	/// </summary>
	/// <param name="strItemType">Item type.</param>
	public static string GetItemSpriteNameForIcon(string strItemType)
	{
		// Fixed codes map to fixed sprite names. Any other value is parsed as an item index and
		// looked up in m_mapItemBase. Text that does not parse returns null, and a missing item or
		// a null Sresource returns "shop_button_equip_empty".
		switch (strItemType)
		{
			case "Gold":
			case "G":
				{
					return "shop_item_money";
				}
			case "Medal":
			case "M":
				{
					return "shop_item_medal";
				}
			case "Life":
			case "L":
				{
					return "shop_item_oil";
				}
			case "X":
				{
					return "shop_item_xp";
				}
			case "S":
				{
					return "shop_item_score";
				}
			default:
				{
					int key = 0;
					if (false == Int32.TryParse(strItemType, out key))
					{
						GameManager.Instance.DisplayLog(" Item Index Parsing Error");
						return null;
					}
					if (true == DataTable.Instance.m_mapItemBase.ContainsKey(key))
					{
						if (DataTable.Instance.m_mapItemBase[key].Sresource != null)
							return DataTable.Instance.m_mapItemBase[key].Sresource;
						else
							return "shop_button_equip_empty";
					}
					else
					{
						return "shop_button_equip_empty";
					}
				}
		}
	}

	public static string GetItemDescription(string strItemType)
	{
		// Uses the same codes as the sprite lookup. A numeric index uses its item's Description
		// key only if StringDictionary contains that key, otherwise it returns an empty string;
		// text that does not parse returns null.
		switch (strItemType)
		{
			case "Gold":
			case "G":
				{
					return StringDictionary.GetString("골드설명");
				}
			case "Medal":
			case "M":
				{
					return StringDictionary.GetString("메달설명");
				}
			case "Life":
			case "L":
				{
					return StringDictionary.GetString("연료설명");
				}
			case "X":
				{
					return StringDictionary.GetString("경험치설명");
				}
			case "S":
				{
					return StringDictionary.GetString("스코어설명");
				}
			default:
				{
					int itemindex = 0;
					if (false == Int32.TryParse(strItemType, out itemindex))
					{
						GameManager.Instance.DisplayLog(" Item Index Parsing Error");
						return null;
					}

					int key = 0;
					bool bValid = false;
					if (true == DataTable.Instance.m_mapItemBase.ContainsKey(itemindex))
					{
						key = DataTable.Instance.m_mapItemBase[itemindex].Description;
						bValid = StringDictionary.IsContain(key);
					}

					return (bValid) ? StringDictionary.GetString(key) : string.Empty;
				}
		}
	}



	public static string GetRemainTime(ulong uRemainTime)
	{
		// The difference is unsigned. For example, 3725 seconds gives hour 1, min 2, sec 5, which
		// returns "02:05", since the hours are computed but left out. A difference of exactly 3600
		// leaves min and sec at 0 and returns an empty string.
		ulong diff = uRemainTime - ServerManager.Instance.m_tmCurrentTime;

		ulong qty = diff / 60 / 60 / 24; // days 
		ulong rem = diff - (qty * 24 * 60 * 60); // sec

		ulong hour = rem / 60 / 60; // hours
		ulong min = (rem - hour * 60 * 60) / 60;
		ulong sec = (rem - hour * 60 * 60) % 60;

		string days = string.Empty; 
		string hh = null;
		string mm = null;
		string ss = null;
		hh = hour.ToString("D2");
		mm = min.ToString("D2");
		ss = sec.ToString("D2");

		days = mm + ":" + ss;

		if (min > 0 || sec > 0)
		{
			return days;
		}
		else
		{
			return string.Empty;
		}
	}
}
