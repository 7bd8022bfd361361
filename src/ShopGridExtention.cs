using UnityEngine;

public class ShopGridExtention : MonoBehaviour
{
	public UIGrid grid;

	public UIPanel panel;

	public UIDraggablePanel draggablePanel;

	private string TapState;

	private void Awake()
	{
	}

	/// <summary>
	/// Clears the grid, then fills it with one copy of _Item per matching entry for the "Missile"
	/// or "Consumption" tab. Any other State leaves the grid empty.
	/// </summary>
	public void SetItem(GameObject _Item, string State)
	{
		// Widgets are made non-static while children are added, and the previous setting is
		// restored at the end.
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
				int index2 = cItemBase.Index;
				int amount2 = 0;
				if (PlayerInfomation.Instance.Inven.ContainsKey(index2))
				{
					Invenitem invenitem2 = PlayerInfomation.Instance.Inven[index2];
					amount2 = invenitem2.Amount;
				}
				if (DataTable.Instance.m_mapItemMissile.ContainsKey(value.Index))
				{
					// The same template object is configured and then cloned by AddChild, so each
					// child keeps the values set just before its own clone.
					ShopItem component2 = _Item.gameObject.GetComponent<ShopItem>();
					component2.Index = value.Index;
					component2.Item_Sprite.spriteName = DataTable.Instance.m_mapItemMissile[value.Index].Sresource;
					component2.Item_Description = string.Format(StringDictionary.GetString(DataTable.Instance.m_mapItemMissile[value.Index].Description));
					component2.Quantity = amount2;
					component2.QuantityLabel.text = amount2.ToString();
					LogManager.ShowLog(component2.Index + "_" + component2.Index + "_ADD");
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
			foreach (CItemInnerShop value2 in DataTable.Instance.m_mapItemInnerShop.Values)
			{
				cItemBase = value2;
				int index3 = cItemBase.Index;
				int amount3 = 0;
				if (PlayerInfomation.Instance.Inven.ContainsKey(index3))
				{
					Invenitem invenitem3 = PlayerInfomation.Instance.Inven[index3];
					amount3 = invenitem3.Amount;
				}
				// Only indices whose value divided by 100000 equals 40 belong to this tab; for
				// example, 4000123 / 100000 = 40.
				int num3 = cItemBase.Index / 100000;
				if (!num3.Equals(40))
				{
					continue;
				}
				if (DataTable.Instance.m_mapItemInnerShop.ContainsKey(value2.Index))
				{
					ShopItem component3 = _Item.gameObject.GetComponent<ShopItem>();
					component3.Index = value2.Index;
					component3.Item_Sprite.spriteName = DataTable.Instance.m_mapItemInnerShop[value2.Index].Sresource;
					component3.Item_Description = string.Format(StringDictionary.GetString(DataTable.Instance.m_mapItemInnerShop[value2.Index].Description));
					component3.Quantity = amount3;
					component3.QuantityLabel.text = amount3.ToString();
					LogManager.ShowLog(component3.Index + "_" + value2.Index + "_ADD");
					NGUITools.AddChild(base.gameObject, _Item);
				}
				else
				{
					LogManager.ShowLogError("Can't Find Item");
				}
			}
			foreach (CItemOutterShop value3 in DataTable.Instance.m_mapItemOutterShop.Values)
			{
				cItemBase = value3;
				int index4 = cItemBase.Index;
				int amount4 = 0;
				if (PlayerInfomation.Instance.Inven.ContainsKey(index4))
				{
					Invenitem invenitem4 = PlayerInfomation.Instance.Inven[index4];
					amount4 = invenitem4.Amount;
				}
				int num4 = cItemBase.Index / 100000;
				if (!num4.Equals(40))
				{
					continue;
				}
				if (DataTable.Instance.m_mapItemOutterShop.ContainsKey(value3.Index))
				{
					ShopItem component4 = _Item.gameObject.GetComponent<ShopItem>();
					component4.Index = value3.Index;
					component4.Item_Sprite.spriteName = DataTable.Instance.m_mapItemOutterShop[value3.Index].Sresource;
					component4.Item_Description = string.Format(StringDictionary.GetString(DataTable.Instance.m_mapItemOutterShop[value3.Index].Description));
					component4.Quantity = amount4;
					component4.QuantityLabel.text = amount4.ToString();
					LogManager.ShowLog(component4.Index + "_" + value3.Index + "_ADD");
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
	/// Destroys children from the last index down so that the remaining indices stay valid. It then
	/// snaps the panel back inside its bounds and resets any spring target to the origin.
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
	/// Updates owned amounts and art in place without rebuilding the grid. Requires SetItem to have
	/// set TapState first. Any tab other than "Missile" reads the inner shop table.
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
