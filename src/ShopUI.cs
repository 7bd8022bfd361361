/*
 * Runs the shop screen: four checkboxes select which of four info windows is visible, and
 * purchases are validated here before being sent to ServerManager. TabState (0 missile, 1
 * consumption, 2 random box, 3 contribution) drives dispatch to the windows, while CurrTapmode,
 * ordered differently, indexes the tab captions. BuyItem checks level, holding limit and currency
 * for CurrBuyItemIndex, and OnBuy sends the request. The success report only sets a flag; Update
 * then runs SuccessBuyItem, which updates equipment through OnEqipItem and forwards the result to
 * the active window.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
public class ShopUI : MonoBehaviour {

	public UICheckbox ConsumptionCheckbox;//소모품
	public UICheckbox MissileCheckbox; //각인체
	public UICheckbox RandomBoxCheckbox; // 랜덤박스
	public UICheckbox ContributionCheckbox; //공헌도상점
	public ShopItemInfoWindowUI		m_ShopItemInfoWindowUI;
	public ShopMissileInfoWindowUI	m_ShopMissileInfoWindowUI;
	public ShopRandomBoxInfoWindowUI m_ShopRandomBoxInfoWindowUI;
	public ShopContributionInfoWindowUI m_ShopContributionInfoWindowUI;
	private static Dictionary<string, int> sNameIndexMap;   
	/// <summary>
	/// Item index the active tab focuses on; each tab switch resets it to that tab's fixed start
	/// index, 0 for the random box tab.
	/// </summary>
	public int CurrFocusItemIndex = 0; 
	/// <summary>
	/// Item that BuyItem and OnBuy look up; set by BuyItem(int) or directly.
	/// </summary>
	public int CurrBuyItemIndex = 0;
	/// <summary>
	/// Units per purchase; BuyItem multiplies the price by it and OnBuy sends it, except for items
	/// 4100000 and 4100100, which are always bought singly.
	/// </summary>
	public int BundleItemnAmount = 1;
	/// <summary>
	/// Follows TabStateIndex order: 0 missile, 1 consumption, 2 random box, 3 contribution.
	/// </summary>
	public int TabState = 0;
	public enum TabStateIndex
	{
		Missile,
		Consumption,
		RandomBox,
		Contribution,
	}
	/// <summary>
	/// Set by Show and cleared by Hide; Show fills labelarr only when it was false, and Refresh
	/// does nothing while it is false.
	/// </summary>
	public bool GameObjectActivity = false;
	/// <summary>
	/// Tab captions indexed in Tapmode order, filled by Show.
	/// </summary>
	string[] labelarr = new string[4];
	/// <summary>
	/// Success reports are stored here and handled by the next Update call rather than immediately.
	/// </summary>
	bool bSuccessBuyItem = false;
	int BuyItemIndex = 0;
	/// <summary>
	/// Alternates between 0 and 1 to pick which of the two equip slots OnEqipItem fills next.
	/// </summary>
	int State = 0;
	public UILabel[] TapLabelSet = null;

	/// <summary>
	/// Order differs from TabStateIndex; SetMenuLabel compares caption positions against this
	/// enum's value.
	/// </summary>
	public enum Tapmode{
		Random,
		Consumption,
		Missile,
		Contribution
	};
	public Tapmode CurrTapmode=Tapmode.Random;
	/// <summary>
	/// The flag is cleared before handling, so each report runs SuccessBuyItem once.
	/// </summary>
	void Update()
	{
		if (bSuccessBuyItem)
		{
			bSuccessBuyItem = false;
			SuccessBuyItem(BuyItemIndex);
		}
	}
	void Start()
	{

	}
	public void Show()
	{
		
		if (!GameObjectActivity)
		{
			GameObjectActivity = true;
			gameObject.SetActive(true);
			labelarr[0] = StringDictionary.GetString("보급상자");
			labelarr[1] = StringDictionary.GetString("소모품");
			labelarr[2] = StringDictionary.GetString("미사일");
			labelarr[3] = StringDictionary.GetString("공헌도상점");
		}
		
	}
	/// <summary>
	/// TabState is set to 2 right before the branch, so the else branch runs: only the random box
	/// checkbox is checked and focus becomes 0. OnTab then reads the checkboxes back to show the
	/// matching window.
	/// </summary>
	public void Reset()
	{
		GameManager.Instance.IsPlayingMovingScene = false;
		TabState = 2;
		RandomBoxCheckbox.isChecked = false;
		ConsumptionCheckbox.isChecked = false;
		MissileCheckbox.isChecked = false;
		ContributionCheckbox.isChecked = false;

		if(TabState==0)
		{
			CurrFocusItemIndex=5000200;
			MissileCheckbox.isChecked=true;
			CurrTapmode=Tapmode.Missile;
		}
		
		else if(TabState==1)
		{
			CurrFocusItemIndex=4000000;
			ConsumptionCheckbox.isChecked=true;
			CurrTapmode=Tapmode.Consumption;
		}
		
		else if(TabState==3)
		{
			CurrFocusItemIndex=4200001;
			ContributionCheckbox.isChecked=true;
			CurrTapmode=Tapmode.Contribution;
		}
		else
		{
			CurrFocusItemIndex=0;
			RandomBoxCheckbox.isChecked = true;
			CurrTapmode = Tapmode.Random;
		}
		OnTab();
	}
	/// <summary>
	/// Only the random box window is refreshed, and only while the shop is active on that tab.
	/// </summary>
	public void Refresh()
	{
		if (!GameObjectActivity)
		{
			return;
		}
		//refresh RandomBox
		if (TabState == 2)
		{
			m_ShopRandomBoxInfoWindowUI.Refresh();
		}
	}

	/// <summary>
	/// Hides all four windows so none stays visible when the shop reopens on another tab.
	/// </summary>
	public void Hide()
	{
		GameObjectActivity = false;
		gameObject.SetActive(false);

		m_ShopItemInfoWindowUI.Hide();
		m_ShopRandomBoxInfoWindowUI.Hide();
		m_ShopMissileInfoWindowUI.Hide();
		m_ShopContributionInfoWindowUI.Hide();
	}
	/// <summary>
	/// Returns to the lobby UI through MainUI.
	/// </summary>
	private void PushCancelBtn() {
		GameManager.Instance.MainUI.StartLobbyUI ();
	}
	/// <summary>
	/// Same result as OnTab with only the missile checkbox checked: focus 5000200, missile window
	/// shown, the others hidden, captions updated.
	/// </summary>
	public void StartMissileShop()
	{
		RandomBoxCheckbox.isChecked = false;
		ConsumptionCheckbox.isChecked=false;
		MissileCheckbox.isChecked=true;
		ContributionCheckbox.isChecked = false;
		CurrFocusItemIndex = 5000200;
		TabState=0;
		m_ShopMissileInfoWindowUI.Show();
		m_ShopMissileInfoWindowUI.SetWindow(5000200);
		m_ShopItemInfoWindowUI.Hide();
		m_ShopRandomBoxInfoWindowUI.Hide();
		m_ShopContributionInfoWindowUI.Hide();
		CurrTapmode=Tapmode.Missile;
		SetMenuLabel();

	}
	/// <summary>
	/// Same result as OnTab with only the consumption checkbox checked: focus 4000000, item window
	/// shown, the others hidden, captions updated.
	/// </summary>
	public void StartConsumptionShop()
	{
		RandomBoxCheckbox.isChecked = false;
		ConsumptionCheckbox.isChecked=true;
		MissileCheckbox.isChecked=false;
		ContributionCheckbox.isChecked = false;
		CurrFocusItemIndex = 4000000;
		TabState=1;
		m_ShopItemInfoWindowUI.Show();
		m_ShopItemInfoWindowUI.SetWindow(4000000);
		m_ShopMissileInfoWindowUI.Hide();
		m_ShopRandomBoxInfoWindowUI.Hide();
		m_ShopContributionInfoWindowUI.Hide();
		CurrTapmode=Tapmode.Consumption;
		SetMenuLabel();
	}
	/// <summary>
	/// Configures the tab for each checked child checkbox whose GameObject name matches a case. If
	/// several are checked, the last one found decides the final state. Unmatched names change
	/// nothing, and captions are refreshed afterwards in every case.
	/// </summary>
	public void OnTab()
	{
		UICheckbox[] mCheckboxs = gameObject.GetComponentsInChildren<UICheckbox>();
		LogManager.ShowLog ("shop mCheckboxs Size : " + mCheckboxs.Length);
		foreach (UICheckbox Temp in mCheckboxs)
		{
			if (Temp.isChecked)
			{
				switch (Temp.gameObject.name)
				{
					case "Missile":
						CurrFocusItemIndex=5000200;
						TabState=0;
						m_ShopMissileInfoWindowUI.Show();
						m_ShopMissileInfoWindowUI.SetWindow(5000200);
						m_ShopItemInfoWindowUI.Hide();
						m_ShopRandomBoxInfoWindowUI.Hide();
						m_ShopContributionInfoWindowUI.Hide();
						CurrTapmode=Tapmode.Missile;
						break;
					case "Consumption":
						CurrFocusItemIndex=4000000;
						TabState=1;
						m_ShopItemInfoWindowUI.Show();
						m_ShopItemInfoWindowUI.SetWindow(4000000);
						m_ShopMissileInfoWindowUI.Hide();
						m_ShopRandomBoxInfoWindowUI.Hide();
						m_ShopContributionInfoWindowUI.Hide();
						CurrTapmode=Tapmode.Consumption;
						break;
					case "RandomBox":
						CurrFocusItemIndex = 0;
						TabState = 2;
						m_ShopRandomBoxInfoWindowUI.Show();
						m_ShopItemInfoWindowUI.Hide();
						m_ShopMissileInfoWindowUI.Hide();
						m_ShopContributionInfoWindowUI.Hide();
						CurrTapmode = Tapmode.Random;
						break;
					case "Contribution":
						CurrFocusItemIndex = 4200001;
						TabState = 3;
						m_ShopContributionInfoWindowUI.Show();
						m_ShopContributionInfoWindowUI.SetWindow(4200001);
						m_ShopItemInfoWindowUI.Hide();
						m_ShopMissileInfoWindowUI.Hide();
						m_ShopRandomBoxInfoWindowUI.Hide();
						CurrTapmode = Tapmode.Contribution;
						break;


					}
			}
			
		}
		SetMenuLabel();


	}
	/// <summary>
	/// Highlights the caption whose index equals CurrTapmode and dims the rest with NGUI color
	/// tags; TapLabelSet must hold no more than four labels to stay within labelarr.
	/// </summary>
	void SetMenuLabel()
	{
		for (int i = 0; i < TapLabelSet.Length;i++)
		{
			if(i==(int)CurrTapmode)
			{
				TapLabelSet[i].text ="[FCF8E8]"+ labelarr[i]+ "[-]";
			}
			else
			{
				TapLabelSet[i].text ="[D2B9A1]"+ ((labelarr[i])) + "[-]";
			}
			
		}
	}
	/// <summary>
	/// Only records the index; the work happens in Update.
	/// </summary>
	public void SuccessBuyItembyServerManager(int _CurrBuyItemIndex)
	{
		this.bSuccessBuyItem = true;
		this.BuyItemIndex = _CurrBuyItemIndex;
	}
	/// <summary>
	/// Equipment is updated first, then the window for TabState receives the result; the random box
	/// tab (2) gets no callback here.
	/// </summary>
	public void SuccessBuyItem(int _CurrBuyItemIndex)
	{
		GameManager.Instance.DisplayLog("QuantityRefresh(" + _CurrBuyItemIndex + ")");
		OnEqipItem(_CurrBuyItemIndex);

		switch (TabState)
		{
			case 1:
				m_ShopItemInfoWindowUI.SuccessBuyItem(_CurrBuyItemIndex);
				break;
			case 0:
				m_ShopMissileInfoWindowUI.SuccessBuyItem(_CurrBuyItemIndex);
				break;
			case 3:
				m_ShopContributionInfoWindowUI.SuccessBuyItem(_CurrBuyItemIndex);
				break;
			default:
				break;
		}
	}
	/// <summary>
	/// Inner-shop items with OutputType other than 1 are not equipped. For 4100000 already in the
	/// inventory, ExpireTime becomes GoldUpD / 1000 (integer division) plus the server's current
	/// time, e.g. 86400000 adds 86400, and the method returns without contacting the server.
	/// OutputType 1 items fill equip slot 1 or 2 in turn, and missile-table items go to slot 4. An
	/// item in neither table returns early; the rest end by sending the equip list.
	/// </summary>
	public void OnEqipItem(int ItemID)
	{
	    LogManager.ShowLogWarning("OnEqipItem:" + ItemID);
		if (DataTable.Instance.m_mapItemInnerShop.ContainsKey(ItemID))
		{
			if (DataTable.Instance.m_mapItemInnerShop[ItemID].OutputType != 1)
			{
				if(PlayerInfomation.Instance.Inven.ContainsKey(ItemID))
				{
					if (4100000 == ItemID) {
						PlayerInfomation.Instance.Inven[ItemID].ExpireTime = ((ulong)(DataTable.Instance.m_mapItemInnerShop[ItemID].GoldUpD) / 1000) + ServerManager.Instance.m_tmCurrentTime;
					}
				}
				else{
				    LogManager.ShowLogWarning("Key Not Found [" + ItemID  + "]");
				}
				return;
			}
			else
			{
				// 이미 장착되어있다면.
				if(ItemID == PlayerInfomation.Instance.EquipItem1 || ItemID == PlayerInfomation.Instance.EquipItem2)
				{
					return;
				}

				// State 0 fills slot 1 and flips to 1; the next new item fills slot 2 and flips
				// back, so the two slots are replaced alternately.
				if (State == 0)
				{
					State = 1;
					if (ItemID != PlayerInfomation.Instance.EquipItem2)
					{
						PlayerInfomation.Instance.EquipItem1 = ItemID;
					}
				}
				else
				{
					State = 0;
					if (ItemID != PlayerInfomation.Instance.EquipItem1)
					{
						PlayerInfomation.Instance.EquipItem2 = ItemID;
					}
				}
			}
			
		}
		else if (DataTable.Instance.m_mapItemMissile.ContainsKey(ItemID))
		{
			PlayerInfomation.Instance.EquipItem4 = ItemID;
		}
		else
		{
			return;
		}

		GameManager.Instance.SendToServerEquipItemList();
	}

	/// <summary>
	/// Zero keeps the current focus but is still passed to the window; the random box tab (2)
	/// ignores the call.
	/// </summary>
	public void SetWindow(int index = 0)
	{
		if (index != 0)
		{
			CurrFocusItemIndex = index;
		}
		switch (TabState)
		{
			case 1:
				m_ShopItemInfoWindowUI.SetWindow(index);
				break;
			case 0:
				m_ShopMissileInfoWindowUI.SetWindow(index);
				break;
			case 3:
				m_ShopContributionInfoWindowUI.SetWindow(index);
				break;

			default:
				break;
		}
	}

	public void BuyItem(int _CurrItemIndex)
	{
		CurrBuyItemIndex = _CurrItemIndex;
		BuyItem();
	}
	/// <summary>
	/// Checks level, then holding limit, then currency, showing a popup and stopping at the first
	/// failure. An index missing from the table falls back to a default CItemBase.
	/// </summary>
	public void BuyItem()
	{
		bool IsMedalBuy = false;

		CItemBase itemBase = new CItemBase();
		if (DataTable.Instance.m_mapItemBase.ContainsKey(CurrBuyItemIndex))
		{
			itemBase = DataTable.Instance.m_mapItemBase[CurrBuyItemIndex];
		}
		int userLevel = PlayerInfomation.Instance.Level ;
		if(userLevel < itemBase.LevelLimit)
		{
			GameManager.Instance.MainUI.StartSmallopupUI(string.Empty, StringDictionary.GetString(13036), false, null, null);
			return;
		}
		// 최대 보유량 체크
		if (PlayerInfomation.Instance.Inven.ContainsKey(itemBase.Index))
		{
			string itemName = StringDictionary.GetString(itemBase.NameID);
			// The first popup covers an item already at the limit, the second a bundle that would
			// pass it: 995 held plus 5 against MaxAmount 999 gives 1000 > 999, so the purchase is
			// refused.
			if(PlayerInfomation.Instance.Inven[itemBase.Index].Amount >= (int)itemBase.MaxAmount)
			{
				GameManager.Instance.MainUI.StartSmallopupUI(string.Empty, string.Format(StringDictionary.GetString("상품의최대보유량을초과하여구매가불가능합니다"), itemName), false, null, null);
				return;
			}
			if (PlayerInfomation.Instance.Inven[itemBase.Index].Amount + BundleItemnAmount > (int)itemBase.MaxAmount)
			{
				GameManager.Instance.MainUI.StartSmallopupUI(string.Empty, string.Format(StringDictionary.GetString("상품의최대보유량은999개입니다"), itemName), false, null, null);
				return;
			}
		}

		// 재화 체크 후 재화 부족할시 팝업.
		if (itemBase.GPrice != 0)
		{
			// A nonzero GPrice means gold even if MPrice is also set; with both zero, the method
			// stops after a toast.
			IsMedalBuy = false;
		}
		else if (itemBase.MPrice != 0)
		{
			IsMedalBuy = true;
		}
		else
		{
			// 실결제
			GameManager.Instance.MainUI.StartToastUI("실결제.");
			return;
		}
		if (IsMedalBuy)
		{
			// 할인된 가격 체크.
			int Price = 0;
			// A sale cost string that parses as an integer replaces the table price for this
			// balance check; otherwise MPrice is used.
			if (false == int.TryParse(GameManager.Instance.CheckSaleCost(itemBase.Index), out Price))
			{
				Price = itemBase.MPrice;
			}

			
			// These two items are checked against a single unit; others need Price times the
			// bundle, e.g. 300 × 4 = 1200.
			if (CurrBuyItemIndex == 4100000 || CurrBuyItemIndex == 4100100)
			{
				if (PlayerInfomation.Instance.Medal < Price)
				{
					GameManager.Instance.MainUI.StartSmallopupUI("Low_Medal", string.Format(StringDictionary.GetString(2908)), true);
					return;
				}
			}
			else
			{
				if (PlayerInfomation.Instance.Medal < Price * BundleItemnAmount)
				{
					GameManager.Instance.MainUI.StartSmallopupUI("Low_Medal", string.Format(StringDictionary.GetString(2908)), true);
					return;
				}
			}
		}
		else
		{
			// 할인된 가격 체크.
			int Price = 0;
			if (false == int.TryParse(GameManager.Instance.CheckSaleCost(itemBase.Index), out Price))
			{
				Price = itemBase.GPrice;
			}

			if (CurrBuyItemIndex == 4100000 || CurrBuyItemIndex == 4100100)
			{
				if (PlayerInfomation.Instance.Money < Price)
				{
					GameManager.Instance.MainUI.StartSmallopupUI("Low_Gold", string.Format(StringDictionary.GetString(2909)), true);
					return;
				}
			}
			else
			{
				if (PlayerInfomation.Instance.Money < Price * BundleItemnAmount)
				{
					GameManager.Instance.MainUI.StartSmallopupUI("Low_Gold", string.Format(StringDictionary.GetString(2909)), true);
					return;
				}
			}
		}

		// Leaves a breadcrumb with the item index before the purchase is sent.
		CrittercismInit.SetLeaveBreadcrumb("Store Item Buy_ index : " + ((itemBase.Index)));
		if (IsMedalBuy)
			OnBuy(true);
		else
			OnBuy(false);
	}


	/// <summary>
	/// Looks the item up again from CurrBuyItemIndex and sends currency code "M" or "G", the bundle
	/// size and the table's MPrice or GPrice. A sale price from CheckSaleCost is not part of this
	/// request.
	/// </summary>
	public void OnBuy(bool isMedalBuy)
	{
		CItemBase itemBase = new CItemBase();
		if (DataTable.Instance.m_mapItemBase.ContainsKey(CurrBuyItemIndex))
		{
			itemBase = DataTable.Instance.m_mapItemBase[CurrBuyItemIndex];
		}
		string ItemIndex = itemBase.Index.ToString();
		string BundleAmount = string.Empty;
		if (CurrBuyItemIndex == 4100000 || CurrBuyItemIndex == 4100100)
			BundleAmount = "1";
		else
			BundleAmount = BundleItemnAmount.ToString();
		string srcMoney;
		string Price;
		if(isMedalBuy)
		{
			srcMoney = "M";
			Price = itemBase.MPrice.ToString();
		}
		else
		{
			srcMoney = "G";
			Price = itemBase.GPrice.ToString();
		}

		
		ServerManager.Instance.BuyItem(srcMoney, ItemIndex, BundleAmount, Price, 1);


	}

	/// <summary>
	/// Raises the equipped pilot's evade level by one if it is not yet 21 and the gold cost read
	/// from m_Evasion at level + 1 is affordable; level 3, for example, reads m_Evasion[4]. The
	/// cost string goes as the first UpgradePilot argument, followed by type "EV", item index, new
	/// level and item type.
	/// </summary>
	public void OnUpgradeEvade()
	{
		LogManager.ShowLog(" OnUpgradeEvade()");
		int MAXUpgradeLevel = 21;
		int upgradeLv = 0;
		int cost = 0;
		Invenitem currEvadeItem = new Invenitem();

		if (!PlayerInfomation.Instance.Inven.ContainsKey(PlayerInfomation.Instance.EquipPilot))
		{
			return;
		}
		currEvadeItem = PlayerInfomation.Instance.Inven[PlayerInfomation.Instance.EquipPilot];

		if (currEvadeItem.EvadeLevel == MAXUpgradeLevel)
		{
			GameManager.Instance.MainUI.StartSmallopupUI(string.Empty, StringDictionary.GetString("더이상회피확률을강화할수없습니다"), false, null, null);

			// 최대 업그레이드

			// 최대업그레이드에 도달했습니다.
			return;
		}
		upgradeLv = currEvadeItem.EvadeLevel +1;

		cost = DataTable.Instance.m_Evasion[currEvadeItem.EvadeLevel + 1].DgPctUpGold; // 회피 업그레이드 비용
		LogManager.ShowLogWarning("UpgradeGoldPrice :" +  cost);
		if (cost > PlayerInfomation.Instance.Money)
		{
			GameManager.Instance.MainUI.StartSmallopupUI("Low_Gold", string.Format(StringDictionary.GetString(2909)), true);
			return;
		}
		string m_upgradeLv = upgradeLv.ToString();
		string srcMoney = cost.ToString();
		string Type = "EV";
		string Index = currEvadeItem.Index.ToString();
		string m_InvenItemType = currEvadeItem.Type.ToString();
		ServerManager.Instance.UpgradePilot(srcMoney, Type, Index, m_upgradeLv, m_InvenItemType);
	}
}
