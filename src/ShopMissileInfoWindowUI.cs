/*
 * Shows a shop panel for one focused missile and keeps the shop slot rows in step with the missile
 * table. SetWindow stores the focused id and fills the image, name, description and price buttons
 * through SetDisplayWindow and SetButtonImage. It then restarts a coroutine that writes missiles
 * into their slots each frame while GameActivity holds. Update polls the bundle checkbox, which
 * sets a shared bundle amount of 1 or 10 and redraws the panel. Update also shows a purchase toast
 * once SuccessBuyItem has raised its flag.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShopMissileInfoWindowUI : MonoBehaviour
{
	/// <summary>
	/// The order mirrors the ButtonSet indices used by SetButtonImage: 0 gold, 1 medal, 2 sale.
	/// </summary>
	public enum ButtonType
	{
		GoldBuy,
		MedalBuy,
		Sale
	}

	[Serializable]
	public class ButtonObject
	{
		/// <summary>
		/// The order acts as a priority: SetButtonImage starts at None and only moves to a lower
		/// value, so Sale (1) beats New (2) when both apply. Event falls to the default case, which
		/// hides both marks.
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
		/// Writes the cost text and shows at most one of the sale and new marks. With isGold the
		/// amount goes through WWUtil.GetGold; otherwise it uses the n0 format, so 12345 reads as
		/// 12,345 under an English culture.
		/// </summary>
		public void SetCostLabel(int cost, MarkState state, bool isGold)
		{
			LogManager.ShowLogWarning("ButtonObject::SetCostLabel");
			if (CostLabel)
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
				if (SaleMarkObj)
				{
					SaleMarkObj.gameObject.SetActive(false);
				}
				if (newMarkObj)
				{
					newMarkObj.SetActive(false);
				}
				break;
			case MarkState.New:
				if (SaleMarkObj)
				{
					SaleMarkObj.gameObject.SetActive(false);
				}
				if (newMarkObj)
				{
					newMarkObj.SetActive(true);
					// The mark label's outline and scale are reapplied on every call that shows
					// the mark.
					UILabel newMarkLabel = newMarkObj.GetComponentInChildren<UILabel>();
					if (newMarkLabel)
					{
						newMarkLabel.effectStyle = UILabel.Effect.Outline;
						newMarkLabel.effectDistance = new Vector2(2f, 2f);
						newMarkLabel.transform.localScale = new Vector3(23f, 23f, 0f);
					}
				}
				break;
			case MarkState.Sale:
				if (SaleMarkObj)
				{
					SaleMarkObj.gameObject.SetActive(true);
					UILabel saleMarkLabel = SaleMarkObj.GetComponentInChildren<UILabel>();
					if (saleMarkLabel)
					{
						saleMarkLabel.effectStyle = UILabel.Effect.Outline;
						saleMarkLabel.effectDistance = new Vector2(2f, 2f);
						saleMarkLabel.transform.localScale = new Vector3(23f, 23f, 0f);
					}
				}
				if ((bool)newMarkObj)
				{
					newMarkObj.SetActive(false);
				}
				break;
			default:
				if (SaleMarkObj)
				{
					SaleMarkObj.gameObject.SetActive(false);
				}
				if (newMarkObj)
				{
					newMarkObj.SetActive(false);
				}
				break;
			}
		}

		/// <summary>
		/// Puts the original price in BeforeCostLabel and the discounted price in CostLabel. Unlike
		/// SetCostLabel, the flag here means medal, so false selects gold formatting and the gold
		/// button and coin sprites.
		/// </summary>
		public void SetSaleCost(int beforeCost, int afterCost, bool isMedal)
		{
			LogManager.ShowLogWarning("ButtonObject::SetSaleCost");
			if (BeforeCostLabel)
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
			if (CostLabel)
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
			if ((bool)ButtonSprite)
			{
				ButtonSprite.spriteName = ((!isMedal) ? "hangar_btn_n3" : "hangar_btn_violet_n3");
			}
			if ((bool)CoinSprite)
			{
				CoinSprite.spriteName = ((!isMedal) ? "shop_icon_gold" : "shop_icon_medal");
			}
		}
	}

	/// <summary>
	/// Slot rows: a missile with ItemSlot n is drawn into entry n - 1.
	/// </summary>
	public List<ShopItem> m_shopItem = new List<ShopItem>();

	/// <summary>
	/// Entries 0 and 1 are the gold and medal buttons, and entry 2 is the sale button.
	/// SetButtonImage indexes entry 2 directly, so the list needs at least three entries.
	/// </summary>
	public List<ButtonObject> ButtonSet = new List<ButtonObject>();

	public UISprite SelecteMissileImage;

	public UILabel DescriptionLabel;

	public UILabel MissileName;

	public UICheckbox BundleCheckBox;

	/// <summary>
	/// Missile id whose data SetDisplayWindow reads. Set it before calling that method, because the
	/// lookups use this field and not the parameter.
	/// </summary>
	public int CurrForcusItemIndex;

	private int CurrBuyItemIndex;

	/// <summary>
	/// Set by SuccessBuyItem and cleared by Update, so the toast appears from Update on the next
	/// frame the component runs.
	/// </summary>
	private bool bSuccessBuyItem;

	private int SuccessBuyItemIndex;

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
		CheckBundleCheckBox();
	}

	public void Show()
	{
		GameActivity = true;
		base.gameObject.SetActive(value: true);
	}

	public void Hide()
	{
		StopAllCoroutines();
		GameActivity = false;
		base.gameObject.SetActive(value: false);
	}

	/// <summary>
	/// Keeps the shop's shared bundle amount at 10 while the box is checked and at 1 otherwise. It
	/// redraws only when the amount changes, so a price of 500 becomes 500 × 10 = 5000 on the
	/// button after checking.
	/// </summary>
	public void CheckBundleCheckBox()
	{
		if (BundleCheckBox.isChecked && GameManager.Instance.MainUI.ShopUI.BundleItemnAmount != 10)
		{
			GameManager.Instance.MainUI.ShopUI.BundleItemnAmount = 10;
			SetWindow(CurrForcusItemIndex);
		}
		else if (!BundleCheckBox.isChecked && GameManager.Instance.MainUI.ShopUI.BundleItemnAmount != 1)
		{
			GameManager.Instance.MainUI.ShopUI.BundleItemnAmount = 1;
			SetWindow(CurrForcusItemIndex);
		}
	}

	/// <summary>
	/// Refreshes the focused missile's panel, then starts the per-frame refresh of the slot list.
	/// Each call restarts the coroutine, and Hide stops it.
	/// </summary>
	public void SetWindow(int ItemIndex)
	{
		LogManager.ShowLog("ShopMissileWindow :: SetWindow (" + ItemIndex + ")");
		SetCurrentCurrItemIndex(ItemIndex);
		// Stopping by name works because the coroutine is also started by name, so repeated calls
		// leave a single refresh loop running.
		StopCoroutine("SetDisplayWindowEnumerator");
		StartCoroutine("SetDisplayWindowEnumerator");
	}

	public void SetCurrentCurrItemIndex(int itemindex)
	{
		CurrForcusItemIndex = itemindex;
		SetDisplayWindow(itemindex);
	}

	private IEnumerator SetDisplayWindowEnumerator()
	{
		LogManager.ShowLog("ShopItemWindow ::SetDisplayWindowEnumerator()");
		while (GameActivity)
		{
			foreach (CItemMissile missile in DataTable.Instance.m_mapItemMissile.Values)
			{
				int nUniqueItemId = missile.Index;
				int nShopItemIndex = missile.ItemSlot - 1;
				// Skips the id 5000000 and any ItemSlot outside the list. ItemSlot 0 gives -1 and
				// is dropped; ItemSlot 3 with three slots gives 3 and is dropped.
				if (nUniqueItemId != 5000000 && 0 <= nShopItemIndex && nShopItemIndex < m_shopItem.Count)
				{
					m_shopItem[nShopItemIndex].SetShopItem(missile);
				}
			}
			yield return null;
		}
	}

	/// <summary>
	/// Returns early when the focused id is not a missile; missing base data falls back to a new
	/// CItemBase.
	/// </summary>
	public void SetDisplayWindow(int itemindex)
	{
		int ownedAmount = 0;
		CItemBase itemBase = new CItemBase();
		if (!DataTable.Instance.m_mapItemMissile.ContainsKey(CurrForcusItemIndex))
		{
			return;
		}
		if (DataTable.Instance.m_mapItemBase.ContainsKey(CurrForcusItemIndex))
		{
			itemBase = DataTable.Instance.m_mapItemBase[CurrForcusItemIndex];
		}
		if (PlayerInfomation.Instance.Inven.ContainsKey(CurrForcusItemIndex))
		{
			Invenitem invenitem = PlayerInfomation.Instance.Inven[CurrForcusItemIndex];
			ownedAmount = invenitem.Amount;
		}
		if (DataTable.Instance.m_mapItemMissile.ContainsKey(CurrForcusItemIndex))
		{
			SelecteMissileImage.spriteName = DataTable.Instance.m_mapItemMissile[CurrForcusItemIndex].Sresource;
		}
		if (DataTable.Instance.m_mapItemBase.ContainsKey(CurrForcusItemIndex))
		{
			string itemName = StringDictionary.GetString(DataTable.Instance.m_mapItemBase[CurrForcusItemIndex].NameID);
			MissileName.text = itemName;
		}
		if (DataTable.Instance.m_mapItemMissile.ContainsKey(CurrForcusItemIndex))
		{
			DescriptionLabel.text = StringDictionary.GetString(DataTable.Instance.m_mapItemMissile[CurrForcusItemIndex].Description);
		}
		int cost = 0;
		// G uses the gold button (0) and M the medal button (1). GM uses gold once the player
		// level reaches LevelLimit and medal otherwise: LevelLimit 10 at level 12 gives gold. Any
		// other BuyType leaves the buttons as they were, and a parsable sale cost from
		// CheckSaleCost replaces the table price.
		switch (itemBase.BuyType)
		{
		case "G":
			if (!int.TryParse(GameManager.Instance.CheckSaleCost(itemBase.Index), out cost))
			{
				cost = itemBase.GPrice;
			}
			SetButtonImage(itemBase, 0, cost, enable: true);
			break;
		case "M":
			if (!int.TryParse(GameManager.Instance.CheckSaleCost(itemBase.Index), out cost))
			{
				cost = itemBase.MPrice;
			}
			SetButtonImage(itemBase, 1, cost, enable: true);
			break;
		case "GM":
			if (itemBase.LevelLimit <= PlayerInfomation.Instance.Level)
			{
				if (!int.TryParse(GameManager.Instance.CheckSaleCost(itemBase.Index), out cost))
				{
					cost = itemBase.GPrice;
				}
				SetButtonImage(itemBase, 0, cost, enable: true);
			}
			else
			{
				if (!int.TryParse(GameManager.Instance.CheckSaleCost(itemBase.Index), out cost))
				{
					cost = itemBase.MPrice;
				}
				SetButtonImage(itemBase, 1, cost, enable: true);
			}
			break;
		}
	}

	public void SuccessBuyItem(int _CurrBuyItemIndex)
	{
		LogManager.ShowLog("SuccessBuyItem(" + _CurrBuyItemIndex + ")");
		SuccessBuyItemIndex = _CurrBuyItemIndex;
		bSuccessBuyItem = true;
	}

	public void OnSuccessBuyItem(int _CurrBuyItemIndex)
	{
		GameManager.Instance.MainUI.StartToastUI(StringDictionary.GetString(2905));
	}

	public void BuyItem()
	{
		CurrBuyItemIndex = CurrForcusItemIndex;
		GameManager.Instance.MainUI.ShopUI.BuyItem(CurrBuyItemIndex);
	}

	private void SetButtonImage(CItemBase pitembase, int buttontype, int cost, bool enable = true)
	{
		LogManager.ShowLog("HangarWindow::SetButtonImage(" + buttontype + ")");
		int saleCost = 0;
		// A parsable sale cost wins over the passed cost. A result of 0 hides the whole button
		// group, though the slots below are still updated.
		if (!int.TryParse(GameManager.Instance.CheckSaleCost(pitembase.Index), out saleCost))
		{
			saleCost = cost;
		}
		if (saleCost == 0)
		{
			ButtonSetObject.gameObject.SetActive(value: false);
		}
		else
		{
			ButtonSetObject.gameObject.SetActive(value: true);
		}
		int bundleItemnAmount = GameManager.Instance.MainUI.ShopUI.BundleItemnAmount;
		// Stops before the last entry, the sale button, which is driven only through index 2;
		// slots other than buttontype are hidden.
		for (int i = 0; i < ButtonSet.Count - 1; i++)
		{
			if (i != buttontype)
			{
				ButtonSet[i].ButtonTypeObject.SetActive(value: false);
				continue;
			}
			ButtonObject.MarkState markState = ButtonObject.MarkState.None;
			// Starting from None, sale data lowers the state to Sale. The New check then fails
			// because Sale is below New, so a sale item never shows the new mark.
			if (DataTable.Instance.m_SaleData.ContainsKey(pitembase.Index) && markState > ButtonObject.MarkState.Sale)
			{
				markState = ButtonObject.MarkState.Sale;
			}
			if (pitembase.ProductType == 1 && markState > ButtonObject.MarkState.New)
			{
				markState = ButtonObject.MarkState.New;
			}
			LogManager.ShowLogWarning("Button markstate :" + markState);
			// Sale moves the price to slot 2: with GPrice 1000, a sale cost of 800 and a bundle of
			// 10, it shows 10000 before and 8000 after.
			if (markState == ButtonObject.MarkState.Sale)
			{
				int originalCost = 0;
				bool isMedal = false;
				switch (buttontype)
				{
				case 0:
					originalCost = pitembase.GPrice;
					break;
				case 1:
					originalCost = pitembase.MPrice;
					isMedal = true;
					break;
				}
				ButtonSet[2].ButtonTypeObject.SetActive(value: true);
				ButtonSet[i].ButtonTypeObject.SetActive(value: false);
				ButtonSet[2].SetSaleCost(originalCost * bundleItemnAmount, saleCost * bundleItemnAmount, isMedal);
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
				continue;
			}
			ButtonSet[2].ButtonTypeObject.SetActive(value: false);
			ButtonSet[i].ButtonTypeObject.SetActive(value: true);
			// Slot 0 is formatted as gold, slot 1 with plain digits.
			ButtonSet[i].SetCostLabel(saleCost * bundleItemnAmount, markState, 0 == i);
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
