/*
 * Shows and drives the purchase window for contribution-shop items, including the price button,
 * the bundle toggle and the list of shop items. SetWindow records the focused item, fills the
 * detail labels and price buttons, and restarts a per-frame coroutine that rewrites the item list.
 * Update polls the bundle checkbox, which re-renders the window when it changes, and applies
 * purchase results that SuccessBuyItem has flagged. The bundle amount is kept both here and on the
 * main shop UI, and each path that resets it writes both copies.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShopContributionInfoWindowUI : MonoBehaviour
{
	[Serializable]
	public class ButtonObject
	{
		/// <summary>
		/// Declaration order matters: SetButtonImage picks a mark by comparing with greater-than,
		/// so None must stay the highest value and Sale must stay below New.
		/// </summary>
		public enum MarkState
		{
			Event,
			Sale,
			New,
			None
		}

		public GameObject ButtonTypeObject;

		public UIButton Button;

		public UISprite ButtonSprite;

		public UILabel BeforeCostLabel;

		public UILabel CostLabel;

		public GameObject SaleMarkObj;

		public GameObject newMarkObj;

		public UISprite CoinSprite;

		/// <summary>
		/// Gold costs go through WWUtil.GetGold; other costs are formatted with thousands
		/// separators, so 12345 becomes "12,345" in an English culture. A mark state of None, Event
		/// or any unlisted value hides both the sale and new marks.
		/// </summary>
		public void SetCostLabel(int cost, MarkState state, bool isGold)
		{
			if (CostLabel != null)
			{
				if (isGold)
				{
					CostLabel.text = WWUtil.GetGold(cost);
				}
				else
				{
					CostLabel.text = $"{cost:n0}";
				}
			}
			switch (state)
			{
			case MarkState.None:
				if (SaleMarkObj != null)
				{
					SaleMarkObj.gameObject.SetActive(value: false);
				}
				if (newMarkObj != null)
				{
					newMarkObj.SetActive(value: false);
				}
				break;
			case MarkState.Sale:
				if (SaleMarkObj != null)
				{
					SaleMarkObj.gameObject.SetActive(value: true);
					UILabel saleLabel = SaleMarkObj.GetComponentInChildren<UILabel>();
					if (saleLabel != null)
					{
						saleLabel.effectStyle = UILabel.Effect.Outline;
						saleLabel.effectDistance = new Vector2(2f, 2f);
						saleLabel.transform.localScale = new Vector3(23f, 23f, 0f);
					}
				}
				if (newMarkObj != null)
				{
					newMarkObj.SetActive(value: false);
				}
				break;
			case MarkState.New:
				if (SaleMarkObj != null)
				{
					SaleMarkObj.gameObject.SetActive(value: false);
				}
				if (newMarkObj != null)
				{
					newMarkObj.SetActive(value: true);
					UILabel newLabel = newMarkObj.GetComponentInChildren<UILabel>();
					if (newLabel != null)
					{
						newLabel.effectStyle = UILabel.Effect.Outline;
						newLabel.effectDistance = new Vector2(2f, 2f);
						newLabel.transform.localScale = new Vector3(23f, 23f, 0f);
					}
				}
				break;
			default:
				if (SaleMarkObj != null)
				{
					SaleMarkObj.gameObject.SetActive(value: false);
				}
				if (newMarkObj != null)
				{
					newMarkObj.SetActive(value: false);
				}
				break;
			}
		}

		/// <summary>
		/// Formats both the original and the discounted price, then swaps the button and coin
		/// sprites to the pair for the chosen currency. The isMedal flag is the reverse of
		/// SetCostLabel's isGold flag.
		/// </summary>
		public void SetSaleCost(int beforeCost, int afterCost, bool isMedal)
		{
			if (BeforeCostLabel != null)
			{
				if (isMedal)
				{
					BeforeCostLabel.text = $"{beforeCost:n0}";
				}
				else
				{
					BeforeCostLabel.text = WWUtil.GetGold(beforeCost);
				}
			}
			if (CostLabel != null)
			{
				if (isMedal)
				{
					CostLabel.text = $"{afterCost:n0}";
				}
				else
				{
					CostLabel.text = WWUtil.GetGold(afterCost);
				}
			}
			if (ButtonSprite != null)
			{
				ButtonSprite.spriteName = ((!isMedal) ? "hangar_btn_n3" : "hangar_btn_violet_n3");
			}
			if (CoinSprite != null)
			{
				CoinSprite.spriteName = ((!isMedal) ? "shop_icon_gold" : "shop_icon_medal");
			}
		}
	}

	/// <summary>
	/// The member order matches the integer button indices that SetButtonImage uses on ButtonSet: 0
	/// is gold, 1 is medal and 2 is sale.
	/// </summary>
	public enum ButtonType
	{
		GoldBuy,
		MedalBuy,
		Sale
	}

	public List<ShopItem> m_shopItem = new List<ShopItem>();

	public UILabel ShopName;

	public UISprite SelectItemImage;

	public UILabel DescriptionLabel;

	public UILabel ItemName;

	public UICheckbox BundleCheckBox;

	/// <summary>
	/// Either 1 or 10, and mirrored to the main shop UI's field of the same name; price labels are
	/// multiplied by it.
	/// </summary>
	private int BundleItemnAmount = 1;

	public List<ButtonObject> ButtonSet = new List<ButtonObject>();

	public int CurrForcusItemIndex;

	private int CurrBuyItemIndex;

	/// <summary>
	/// Set by SuccessBuyItem and cleared by Update, so a purchase result is applied on the next
	/// frame.
	/// </summary>
	private bool bSuccessBuyItem;

	private int SuccessBuyItemIndex;

	/// <summary>
	/// Guard for the list coroutine's loop; Show sets it and Hide clears it.
	/// </summary>
	private bool GameActivity;

	public GameObject ButtonSetObject;

	private void Start()
	{
	}

	private void Update()
	{
		if (bSuccessBuyItem)
		{
			bSuccessBuyItem = false;
			OnSuccessBuyItem(SuccessBuyItemIndex);
		}
		// Runs every frame while the window is active.
		CheckBundleCheckBox();
	}

	public void Show()
	{
		GameActivity = true;
		base.gameObject.SetActive(value: true);
		if ((bool)ShopName)
		{
			ShopName.text = DataTable.Instance.m_RandomBattleData.SName.Get() + " " + StringDictionary.GetString("공헌도");
		}
	}

	public void Hide()
	{
		StopAllCoroutines();
		GameActivity = false;
		base.gameObject.SetActive(value: false);
	}

	/// <summary>
	/// Compares against the main shop UI's amount, not the local copy, so a change made through
	/// either path re-renders only once. Example: ticking the box while the amount is 1 sets both
	/// copies to 10 and calls SetWindow, so a price of 300 is shown as 3000.
	/// </summary>
	public void CheckBundleCheckBox()
	{
		// An inactive checkbox means the focused item cannot be bundled, so its state is ignored.
		if (!BundleCheckBox.gameObject.activeInHierarchy)
		{
			return;
		}
		if (BundleCheckBox.isChecked)
		{
			if (GameManager.Instance.MainUI.ShopUI.BundleItemnAmount != 10)
			{
				BundleItemnAmount = 10;
				GameManager.Instance.MainUI.ShopUI.BundleItemnAmount = 10;
				SetWindow(CurrForcusItemIndex);
			}
		}
		else if (GameManager.Instance.MainUI.ShopUI.BundleItemnAmount != 1)
		{
			BundleItemnAmount = 1;
			GameManager.Instance.MainUI.ShopUI.BundleItemnAmount = 1;
			SetWindow(CurrForcusItemIndex);
		}
	}

	/// <summary>
	/// Each call restarts the list-refresh coroutine. Hide stops it.
	/// </summary>
	public void SetWindow(int ItemIndex)
	{
		SetCurrentCurrItemIndex(ItemIndex);
		StopCoroutine("SetDisplayWindowEnumerator");
		StartCoroutine("SetDisplayWindowEnumerator");
	}

	public void SetCurrentCurrItemIndex(int itemindex)
	{
		// Only inner-shop items offer the bundle toggle; SetButtonImage may hide it again for
		// other item kinds.
		if (DataTable.Instance.m_mapItemInnerShop.ContainsKey(itemindex))
		{
			BundleCheckBox.gameObject.SetActive(value: true);
		}
		else
		{
			BundleCheckBox.gameObject.SetActive(value: false);
		}
		CurrForcusItemIndex = itemindex;
		SetDisplayWindow(itemindex);
	}

	/// <summary>
	/// Reads CurrForcusItemIndex, which SetCurrentCurrItemIndex assigns just before calling this.
	/// The item must exist in both the base and contribution tables, otherwise the window is left
	/// as it was.
	/// </summary>
	public void SetDisplayWindow(int itemindex)
	{
		int amount = 0;
		CItemBase item = new CItemBase();
		if (DataTable.Instance.m_mapItemBase.ContainsKey(CurrForcusItemIndex))
		{
			item = DataTable.Instance.m_mapItemBase[CurrForcusItemIndex];
		}
		else
		{
			return;
		}
		if (!DataTable.Instance.m_mapItemContributionShop.ContainsKey(CurrForcusItemIndex))
		{
			return;
		}
		if (DataTable.Instance.m_mapItemBase.ContainsKey(CurrForcusItemIndex))
		{
			item = DataTable.Instance.m_mapItemBase[CurrForcusItemIndex];
		}
		if (PlayerInfomation.Instance.Inven.ContainsKey(CurrForcusItemIndex))
		{
			Invenitem invenitem = PlayerInfomation.Instance.Inven[CurrForcusItemIndex];
			amount = invenitem.Amount;
		}
		SelectItemImage.spriteName = DataTable.Instance.m_mapItemContributionShop[CurrForcusItemIndex].Sresource;
		string itemName = StringDictionary.GetString(DataTable.Instance.m_mapItemContributionShop[CurrForcusItemIndex].NameID);
		ItemName.text = itemName;
		DescriptionLabel.text = StringDictionary.GetString(DataTable.Instance.m_mapItemContributionShop[CurrForcusItemIndex].Description);
		int gcost = 0;
		REWARD_CONTRIBUTION rewardContribution = null;
		// The item's ContributionLimit is the key into the reward table; the buy button is enabled
		// only when that row exists and the player's season points reach its MinContributionValue.
		int contributionLimit = DataTable.Instance.m_mapItemContributionShop[CurrForcusItemIndex].ContributionLimit;
		if (DataTable.Instance.m_mapRewardContribution.ContainsKey(contributionLimit))
		{
			rewardContribution = DataTable.Instance.m_mapRewardContribution[contributionLimit];
		}
		bool enable = false;
		if (rewardContribution != null && PlayerInfomation.Instance.RBattleSeasonPoint >= rewardContribution.MinContributionValue)
		{
			enable = true;
		}
		// "G" uses the gold button, "M" the medal button, and "GM" uses medal below the item's
		// level limit and gold at or above it. Any other BuyType leaves the buttons untouched. A
		// sale price from CheckSaleCost overrides the table price when it parses as an integer.
		switch (item.BuyType)
		{
		case "G":
			if (!int.TryParse(GameManager.Instance.CheckSaleCost(item.Index), out gcost))
			{
				gcost = item.GPrice;
			}
			SetButtonImage(item, 0, gcost, enable);
			break;
		case "M":
			if (!int.TryParse(GameManager.Instance.CheckSaleCost(item.Index), out gcost))
			{
				gcost = item.MPrice;
			}
			SetButtonImage(item, 1, gcost, enable);
			break;
		case "GM":
			if (item.LevelLimit > PlayerInfomation.Instance.Level)
			{
				if (!int.TryParse(GameManager.Instance.CheckSaleCost(item.Index), out gcost))
				{
					gcost = item.MPrice;
				}
				SetButtonImage(item, 1, gcost, enable);
			}
			else
			{
				if (!int.TryParse(GameManager.Instance.CheckSaleCost(item.Index), out gcost))
				{
					gcost = item.GPrice;
				}
				SetButtonImage(item, 0, gcost, enable);
			}
			break;
		}
	}

	/// <summary>
	/// Loops once per frame until Hide or GameActivity stops it, rebuilding the list sorted by
	/// ascending ContributionLimit. m_shopItem needs at least as many entries as the contribution
	/// table, because each sorted item is written to the slot with the same index.
	/// </summary>
	private IEnumerator SetDisplayWindowEnumerator()
	{
		LogManager.ShowLog("ShopItemWindow ::SetDisplayWindowEnumerator()");
		List<CItemBase> Contributionarr = new List<CItemBase>();
		while (GameActivity)
		{
			Contributionarr.Clear();
			foreach (CItemBase value in DataTable.Instance.m_mapItemContributionShop.Values)
			{
				Contributionarr.Add(value);
			}
			Contributionarr.Sort((CItemBase p1, CItemBase p2) => p1.ContributionLimit.CompareTo(p2.ContributionLimit));
			for (int i = 0; i < Contributionarr.Count; i++)
			{
				m_shopItem[i].SetShopItem(Contributionarr[i]);
			}
			yield return null;
		}
	}

	private void SetButtonImage(CItemBase pitembase, int buttontype, int cost, bool enable = true)
	{
		LogManager.ShowLog("ShopContributionInfoWindowUI::SetButtonImage(" + buttontype + ")");
		int gcost = 0;
		// Looks the sale price up again; the cost argument is used only when no numeric sale price
		// exists.
		if (!int.TryParse(GameManager.Instance.CheckSaleCost(pitembase.Index), out gcost))
		{
			gcost = cost;
		}
		// A zero price hides the buttons here, but the item-kind branches below set visibility
		// again.
		if (gcost == 0)
		{
			ButtonSetObject.gameObject.SetActive(value: false);
		}
		else
		{
			ButtonSetObject.gameObject.SetActive(value: true);
		}
		// Turrets and fighters can be bought only once: owning one hides the buttons, and not
		// owning one forces the bundle amount back to 1. Random boxes are never bundled.
		if (DataTable.Instance.m_mapTurretData.ContainsKey(CurrForcusItemIndex))
		{
			BundleCheckBox.gameObject.SetActive(value: false);
			if (PlayerInfomation.Instance.Inven.ContainsKey(CurrForcusItemIndex))
			{
				ButtonSetObject.gameObject.SetActive(value: false);
			}
			else
			{
				ButtonSetObject.gameObject.SetActive(value: true);
				BundleCheckBox.isChecked = false;
				BundleItemnAmount = 1;
				GameManager.Instance.MainUI.ShopUI.BundleItemnAmount = 1;
			}
		}
		else if (DataTable.Instance.m_mapItemFighter.ContainsKey(CurrForcusItemIndex))
		{
			BundleCheckBox.gameObject.SetActive(value: false);
			if (PlayerInfomation.Instance.Inven.ContainsKey(CurrForcusItemIndex))
			{
				ButtonSetObject.gameObject.SetActive(value: false);
			}
			else
			{
				ButtonSetObject.gameObject.SetActive(value: true);
				BundleCheckBox.isChecked = false;
				BundleItemnAmount = 1;
				GameManager.Instance.MainUI.ShopUI.BundleItemnAmount = 1;
			}
		}
		else if (DataTable.Instance.m_mapRandomBoxItemInnerShop.ContainsKey(CurrForcusItemIndex))
		{
			BundleCheckBox.gameObject.SetActive(value: false);
			ButtonSetObject.gameObject.SetActive(value: true);
			BundleCheckBox.isChecked = false;
			BundleItemnAmount = 1;
			GameManager.Instance.MainUI.ShopUI.BundleItemnAmount = 1;
		}
		else
		{
			BundleCheckBox.gameObject.SetActive(DataTable.Instance.m_mapItemInnerShop.ContainsKey(CurrForcusItemIndex));
			ButtonSetObject.gameObject.SetActive(value: true);
		}
		// Captured before the loop so that every button in this pass uses the same multiplier.
		int bundleItemnAmount = BundleItemnAmount;
		// Visits every entry except the last, which the code treats as the sale button at index 2;
		// with three entries the loop covers only gold (0) and medal (1).
		for (int i = 0; i < ButtonSet.Count - 1; i++)
		{
			if (i != buttontype)
			{
				ButtonSet[i].ButtonTypeObject.SetActive(value: false);
				continue;
			}
			// Starts at None, the highest mark value, so the Sale test passes first. The New test
			// then passes only if the mark is still None, which gives Sale priority over New when
			// both apply.
			ButtonObject.MarkState markState = ButtonObject.MarkState.None;
			if (DataTable.Instance.m_SaleData.ContainsKey(pitembase.Index) && markState > ButtonObject.MarkState.Sale)
			{
				markState = ButtonObject.MarkState.Sale;
			}
			if (pitembase.ProductType == 1 && markState > ButtonObject.MarkState.New)
			{
				markState = ButtonObject.MarkState.New;
			}
			LogManager.ShowLogWarning("Button markstate :" + markState);
			// On sale, the dedicated sale button replaces the currency button and shows the table
			// price crossed against the sale price. Example: a medal price of 500, a sale price of
			// 400 and a bundle of 10 show 5000 and 4000.
			if (markState == ButtonObject.MarkState.Sale)
			{
				int beforeCost = 0;
				bool isMedal = false;
				switch (buttontype)
				{
				case 0:
					beforeCost = pitembase.GPrice;
					break;
				case 1:
					beforeCost = pitembase.MPrice;
					isMedal = true;
					break;
				}
				ButtonSet[2].ButtonTypeObject.SetActive(value: true);
				ButtonSet[i].ButtonTypeObject.SetActive(value: false);
				ButtonSet[2].SetSaleCost(beforeCost * bundleItemnAmount, gcost * bundleItemnAmount, isMedal);
				// Disabling the collider blocks clicks and the gray tint marks the button as
				// locked until the contribution requirement is met.
				if (enable)
				{
					ButtonSet[2].Button.collider.enabled = true;
					ButtonSet[2].ButtonSprite.color = Color.white;
				}
				else
				{
					ButtonSet[2].Button.collider.enabled = false;
					ButtonSet[2].ButtonSprite.color = Color.gray;
				}
			}
			else
			{
				ButtonSet[2].ButtonTypeObject.SetActive(value: false);
				ButtonSet[i].ButtonTypeObject.SetActive(value: true);
				// Passing 0 == i selects gold formatting only for the gold button.
				ButtonSet[i].SetCostLabel(gcost * bundleItemnAmount, markState, 0 == i);
				if (enable)
				{
					ButtonSet[i].Button.collider.enabled = true;
					ButtonSet[i].ButtonSprite.color = Color.white;
				}
				else
				{
					ButtonSet[i].Button.collider.enabled = false;
					ButtonSet[i].ButtonSprite.color = Color.gray;
				}
			}
		}
	}

	/// <summary>
	/// Only stores the result; Update applies it on the next frame.
	/// </summary>
	public void SuccessBuyItem(int _CurrBuyItemIndex)
	{
		LogManager.ShowLog("SuccessBuyItem_공헌도(" + _CurrBuyItemIndex + ")");
		SuccessBuyItemIndex = _CurrBuyItemIndex;
		bSuccessBuyItem = true;
	}

	/// <summary>
	/// Repeats SetButtonImage's visibility rules for the focused item, so a newly owned turret or
	/// fighter loses its buttons, then shows a confirmation toast. Unlike SetButtonImage, the
	/// fallback branch always shows the bundle checkbox.
	/// </summary>
	public void OnSuccessBuyItem(int _CurrBuyItemIndex)
	{
		if (DataTable.Instance.m_mapTurretData.ContainsKey(CurrForcusItemIndex))
		{
			BundleCheckBox.gameObject.SetActive(value: false);
			if (PlayerInfomation.Instance.Inven.ContainsKey(CurrForcusItemIndex))
			{
				ButtonSetObject.gameObject.SetActive(value: false);
			}
			else
			{
				ButtonSetObject.gameObject.SetActive(value: true);
				BundleCheckBox.isChecked = false;
				BundleItemnAmount = 1;
				GameManager.Instance.MainUI.ShopUI.BundleItemnAmount = 1;
			}
		}
		else if (DataTable.Instance.m_mapItemFighter.ContainsKey(CurrForcusItemIndex))
		{
			BundleCheckBox.gameObject.SetActive(value: false);
			if (PlayerInfomation.Instance.Inven.ContainsKey(CurrForcusItemIndex))
			{
				ButtonSetObject.gameObject.SetActive(value: false);
			}
			else
			{
				ButtonSetObject.gameObject.SetActive(value: true);
				BundleCheckBox.isChecked = false;
				BundleItemnAmount = 1;
				GameManager.Instance.MainUI.ShopUI.BundleItemnAmount = 1;
			}
		}
		else if (DataTable.Instance.m_mapRandomBoxItemInnerShop.ContainsKey(CurrForcusItemIndex))
		{
			BundleCheckBox.gameObject.SetActive(value: false);
			ButtonSetObject.gameObject.SetActive(value: true);
			BundleCheckBox.isChecked = false;
			BundleItemnAmount = 1;
			GameManager.Instance.MainUI.ShopUI.BundleItemnAmount = 1;
		}
		else
		{
			BundleCheckBox.gameObject.SetActive(value: true);
			ButtonSetObject.gameObject.SetActive(value: true);
		}
		GameManager.Instance.MainUI.StartToastUI(StringDictionary.GetString(2905));
	}

	public void BuyItem()
	{
		CurrBuyItemIndex = CurrForcusItemIndex;
		// Random boxes do not buy directly; they request box details using the gold price when
		// BuyType is "G" and the medal price otherwise.
		if (DataTable.Instance.m_mapRandomBoxItemInnerShop.ContainsKey(CurrBuyItemIndex))
		{
			CItemInnerShop cItemInnerShop = new CItemInnerShop();
			cItemInnerShop = DataTable.Instance.m_mapRandomBoxItemInnerShop[CurrBuyItemIndex];
			int buycost = (!(cItemInnerShop.BuyType == "G")) ? cItemInnerShop.MPrice : cItemInnerShop.GPrice;
			ServerManager.Instance.RandomBoxDetailInfo(cItemInnerShop.Index, string.Empty, buycost);
			return;
		}
		if (DataTable.Instance.m_mapItemFighter.ContainsKey(CurrBuyItemIndex))
		{
			CItemFighter cItemFighter = new CItemFighter();
			cItemFighter = DataTable.Instance.m_mapItemFighter[CurrBuyItemIndex];
			bool canBuy = false;
			// Fighters unlock by rank: C is always buyable, and each higher rank (B, A, S, SS, U)
			// needs an owned fighter of the rank just below it with both HP and move levels at
			// their maximum. Each break leaves only the switch, so the scan continues over all
			// fighters and canBuy stays true once set. Any other rank leaves canBuy false.
			foreach (CItemFighter value in DataTable.Instance.m_mapItemFighter.Values)
			{
				switch (cItemFighter.Rank)
				{
				case "C":
					canBuy = true;
					break;
				case "B":
				{
					if (!PlayerInfomation.Instance.Inven.ContainsKey(value.Index) || !(value.Rank == "C"))
					{
						break;
					}
					Invenitem invenitem = new Invenitem();
					invenitem = PlayerInfomation.Instance.Inven[value.Index];
					if (invenitem.HPLevel == (int)value.HpMaxLV && invenitem.MOVLevel == (int)value.MMaxLV)
					{
						canBuy = true;
						break;
					}
					break;
				}
				case "A":
				{
					if (!PlayerInfomation.Instance.Inven.ContainsKey(value.Index) || !(value.Rank == "B"))
					{
						break;
					}
					Invenitem invenitem = new Invenitem();
					invenitem = PlayerInfomation.Instance.Inven[value.Index];
					if (invenitem.HPLevel == (int)value.HpMaxLV && invenitem.MOVLevel == (int)value.MMaxLV)
					{
						canBuy = true;
						break;
					}
					break;
				}
				case "S":
				{
					if (!PlayerInfomation.Instance.Inven.ContainsKey(value.Index) || !(value.Rank == "A"))
					{
						break;
					}
					Invenitem invenitem = new Invenitem();
					invenitem = PlayerInfomation.Instance.Inven[value.Index];
					if (invenitem.HPLevel == (int)value.HpMaxLV && invenitem.MOVLevel == (int)value.MMaxLV)
					{
						canBuy = true;
						break;
					}
					break;
				}
				case "SS":
				{
					if (!PlayerInfomation.Instance.Inven.ContainsKey(value.Index) || !(value.Rank == "S"))
					{
						break;
					}
					Invenitem invenitem = new Invenitem();
					invenitem = PlayerInfomation.Instance.Inven[value.Index];
					if (invenitem.HPLevel == (int)value.HpMaxLV && invenitem.MOVLevel == (int)value.MMaxLV)
					{
						canBuy = true;
						break;
					}
					break;
				}
				case "U":
				{
					if (!PlayerInfomation.Instance.Inven.ContainsKey(value.Index) || !(value.Rank == "SS"))
					{
						break;
					}
					Invenitem invenitem = new Invenitem();
					invenitem = PlayerInfomation.Instance.Inven[value.Index];
					if (invenitem.HPLevel == (int)value.HpMaxLV && invenitem.MOVLevel == (int)value.MMaxLV)
					{
						canBuy = true;
					}
					break;
				}
				}
			}
			if (canBuy)
			{
				GameManager.Instance.MainUI.ShopUI.BuyItem(CurrBuyItemIndex);
			}
			else
			{
				GameManager.Instance.MainUI.StartSmallopupUI(string.Empty, StringDictionary.GetString(13278), false, null, null, string.Empty);
			}
		}
		else
		{
			// Items that are neither random boxes nor fighters go straight to the main shop's
			// purchase flow.
			GameManager.Instance.MainUI.ShopUI.BuyItem(CurrBuyItemIndex);
		}
	}
}
