/*
 * Fills an NGUI grid with shop entries for a tab, either missiles or consumables, and keeps their
 * icons and owned quantities up to date. SetItem clears the grid, then configures a template
 * object for each matching table item and adds a copy of it as a child. Refresh later rewrites the
 * existing children from the same tables, using the tab stored by SetItem. Both methods reposition
 * the grid and refresh the panel after changing children.
 */
using UnityEngine;

public class ShopGridExtention : MonoBehaviour
{
	public UIGrid grid;

	public UIPanel panel;

	public UIDraggablePanel draggablePanel;

	/// <summary>
	/// Tab name stored by SetItem; Refresh uses it to choose which table to read.
	/// </summary>
	private string TapState;

	private void Awake()
	{
	}

	/// <summary>
	/// Turns widgetsAreStatic off during the rebuild so that NGUI updates the new widgets, then
	/// restores the caller's setting at the end. An unrecognised State adds nothing and leaves
	/// TapState unchanged.
	/// </summary>
	public void SetItem(GameObject _Item, string State)
	{
		bool widgetsAreStatic = panel.widgetsAreStatic;
		panel.widgetsAreStatic = false;
		LogManager.ShowLog("SetItem");
		CItemBase cItemBase = new CItemBase();
		Clear();
		switch (State)
		{
		case "Missile":
		{
			TapState = State;
			foreach (CItemMissile value in DataTable.Instance.m_mapItemMissile.Values)
			{
				cItemBase = value;
				int index = cItemBase.Index;
				// Owned quantity, or 0 when the item is not in the inventory.
				int amount = 0;
				if (PlayerInfomation.Instance.Inven.ContainsKey(index))
				{
					Invenitem invenitem = PlayerInfomation.Instance.Inven[index];
					amount = invenitem.Amount;
				}
				if (DataTable.Instance.m_mapItemMissile.ContainsKey(value.Index))
				{
					// The template is edited in place before each AddChild, so every copy carries
					// the values set just before it was added.
					ShopItem component = _Item.gameObject.GetComponent<ShopItem>();
					component.Index = value.Index;
					component.Item_Sprite.spriteName = DataTable.Instance.m_mapItemMissile[value.Index].Sresource;
					component.Item_Description = string.Format(StringDictionary.GetString(DataTable.Instance.m_mapItemMissile[value.Index].Description));
					component.Quantity = amount;
					component.QuantityLabel.text = amount.ToString();
					LogManager.ShowLog(component.Index + "_" + component.Index + "_ADD");
					NGUITools.AddChild(base.gameObject, _Item);
				}
				else
				{
					LogManager.ShowLogError("Can't Find Item");
				}
			}
			break;
		}
		case "Consumption":
		{
			TapState = State;
			foreach (CItemInnerShop innerShopItem in DataTable.Instance.m_mapItemInnerShop.Values)
			{
				cItemBase = innerShopItem;
				int index = cItemBase.Index;
				int amount = 0;
				if (PlayerInfomation.Instance.Inven.ContainsKey(index))
				{
					Invenitem invenitem = PlayerInfomation.Instance.Inven[index];
					amount = invenitem.Amount;
				}
				// Integer division keeps only items whose index falls in the 40 range, e.g.
				// 4000123 / 100000 = 40 is kept and 4100000 gives 41 and is skipped.
				int category = cItemBase.Index / 100000;
				if (!category.Equals(40))
				{
					continue;
				}
				if (DataTable.Instance.m_mapItemInnerShop.ContainsKey(innerShopItem.Index))
				{
					ShopItem component = _Item.gameObject.GetComponent<ShopItem>();
					component.Index = innerShopItem.Index;
					component.Item_Sprite.spriteName = DataTable.Instance.m_mapItemInnerShop[innerShopItem.Index].Sresource;
					component.Item_Description = string.Format(StringDictionary.GetString(DataTable.Instance.m_mapItemInnerShop[innerShopItem.Index].Description));
					component.Quantity = amount;
					component.QuantityLabel.text = amount.ToString();
					LogManager.ShowLog(component.Index + "_" + innerShopItem.Index + "_ADD");
					NGUITools.AddChild(base.gameObject, _Item);
				}
				else
				{
					LogManager.ShowLogError("Can't Find Item");
				}
			}
			// The outer-shop table is scanned with the same category filter, so both tables feed
			// the same tab.
			foreach (CItemOutterShop outerShopItem in DataTable.Instance.m_mapItemOutterShop.Values)
			{
				cItemBase = outerShopItem;
				int index = cItemBase.Index;
				int amount = 0;
				if (PlayerInfomation.Instance.Inven.ContainsKey(index))
				{
					Invenitem invenitem = PlayerInfomation.Instance.Inven[index];
					amount = invenitem.Amount;
				}
				int category = cItemBase.Index / 100000;
				if (!category.Equals(40))
				{
					continue;
				}
				if (DataTable.Instance.m_mapItemOutterShop.ContainsKey(outerShopItem.Index))
				{
					ShopItem component = _Item.gameObject.GetComponent<ShopItem>();
					component.Index = outerShopItem.Index;
					component.Item_Sprite.spriteName = DataTable.Instance.m_mapItemOutterShop[outerShopItem.Index].Sresource;
					component.Item_Description = string.Format(StringDictionary.GetString(DataTable.Instance.m_mapItemOutterShop[outerShopItem.Index].Description));
					component.Quantity = amount;
					component.QuantityLabel.text = amount.ToString();
					LogManager.ShowLog(component.Index + "_" + outerShopItem.Index + "_ADD");
					NGUITools.AddChild(base.gameObject, _Item);
				}
				else
				{
					LogManager.ShowLogError("Can't Find Item");
				}
			}
			break;
		}
		}
		grid.Reposition();
		panel.Refresh();
		panel.widgetsAreStatic = widgetsAreStatic;
	}

	private void Start()
	{
	}

	private void Update()
	{
	}

	/// <summary>
	/// Children are destroyed from the last index down. Afterwards the scroll view is snapped back
	/// within its bounds and any spring motion is retargeted to the origin, so a refilled list
	/// starts at the top.
	/// </summary>
	public void Clear()
	{
		int childCount = base.transform.childCount;
		if (childCount > 0)
		{
			bool widgetsAreStatic = panel.widgetsAreStatic;
			panel.widgetsAreStatic = false;
			for (int num = childCount - 1; num >= 0; num--)
			{
				Transform child = base.transform.GetChild(num);
				if (!(child == null))
				{
					GameObject gameObject = child.gameObject;
					if (!(gameObject == null))
					{
						NGUITools.Destroy(gameObject);
					}
				}
			}
			draggablePanel.RestrictWithinBounds(instant: true);
			SpringPanel component = panel.GetComponent<SpringPanel>();
			if ((bool)component)
			{
				Vector3 target = component.target;
				target.Set(0f, 0f, 0f);
				component.target = target;
			}
			panel.widgetsAreStatic = widgetsAreStatic;
		}
	}

	/// <summary>
	/// Updates children in place without rebuilding them. Any TapState other than "Missile" reads
	/// sprites and descriptions from the inner-shop table.
	/// </summary>
	public void Refresh()
	{
		int childCount = base.transform.childCount;
		if (childCount > 0)
		{
			for (int num = childCount - 1; num >= 0; num--)
			{
				int amount = 0;
				Transform child = base.transform.GetChild(num);
				if (!(child == null))
				{
					GameObject gameObject = child.gameObject;
					if (!(gameObject == null))
					{
						ShopItem component = gameObject.GetComponent<ShopItem>();
						if (PlayerInfomation.Instance.Inven.ContainsKey(component.Index))
						{
							Invenitem invenitem = PlayerInfomation.Instance.Inven[component.Index];
							amount = invenitem.Amount;
						}
						if (TapState.Equals("Missile"))
						{
							component.Item_Sprite.spriteName = DataTable.Instance.m_mapItemMissile[component.Index].Sresource;
							component.Item_Description = string.Format(StringDictionary.GetString(DataTable.Instance.m_mapItemMissile[component.Index].Description));
						}
						else
						{
							component.Item_Sprite.spriteName = DataTable.Instance.m_mapItemInnerShop[component.Index].Sresource;
							component.Item_Description = string.Format(StringDictionary.GetString(DataTable.Instance.m_mapItemInnerShop[component.Index].Description));
						}
						component.Quantity = amount;
						component.QuantityLabel.text = amount.ToString();
					}
				}
			}
			grid.Reposition();
			panel.Refresh();
		}
	}
}
