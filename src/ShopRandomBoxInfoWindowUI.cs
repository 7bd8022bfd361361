/*
 * Builds a scrollable list of random boxes from the data tables and sends purchase presses to the
 * server. RefreshRandomBoxInfo merges event entries and displayable plain shop entries into one
 * dictionary keyed by item index. Show clears old rows, rebuilds that dictionary and starts
 * AddItemList, which creates one row per entry, a frame at a time. Refresh updates existing rows
 * in place, and Hide stops the build and clears everything.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShopRandomBoxInfoWindowUI : ShopRandomBoxDelegate
{
	private bool GameActivity;

	public UIDraggablePanel ListViewPanel;

	public UIGrid RandomBoxUIGrid;

	public UIScrollBar ListViewScrollBar;

	private Dictionary<int, RandomBoxItemInfo> RandomBoxItemInfoList = new Dictionary<int, RandomBoxItemInfo>();

	protected List<ShopRandomBoxListItem> RandomBoxListItems = new List<ShopRandomBoxListItem>();

	private void Update()
	{
		// Reapplies a fixed bar size each frame, overriding any size set elsewhere.
		if ((bool)ListViewScrollBar && ListViewScrollBar.barSize != 0.1f)
		{
			ListViewScrollBar.barSize = 0.1f;
		}
	}

	/// <summary>
	/// Event entries go in first, only when both tables share the key and the event is non-null.
	/// The other shop items follow in ascending ItemSlot order, skipping ids already added and any
	/// with DisplayType "0"; an event item is kept whatever its DisplayType.
	/// </summary>
	public void RefreshRandomBoxInfo()
	{
		if (RandomBoxItemInfoList != null && RandomBoxItemInfoList.Count > 0)
		{
			RandomBoxItemInfoList.Clear();
		}
		Dictionary<int, CItemInnerShop> mapRandomBoxItemInnerShop = DataTable.Instance.m_mapRandomBoxItemInnerShop;
		Dictionary<int, RandomBoxEventInfo> mapRandomBoxEventInfo = DataTable.Instance.m_mapRandomBoxEventInfo;
		foreach (KeyValuePair<int, RandomBoxEventInfo> item in mapRandomBoxEventInfo)
		{
			if (item.Value == null || !mapRandomBoxItemInnerShop.ContainsKey(item.Key))
			{
				continue;
			}
			RandomBoxItemInfo randomBoxItemInfo = new RandomBoxItemInfo();
			randomBoxItemInfo.Item = mapRandomBoxItemInnerShop[item.Key];
			randomBoxItemInfo.itemEvent = mapRandomBoxEventInfo[item.Key];
			RandomBoxItemInfoList.Add(item.Key, randomBoxItemInfo);
		}
		List<CItemInnerShop> sortedItems = new List<CItemInnerShop>(mapRandomBoxItemInnerShop.Values);
		sortedItems.Sort((CItemInnerShop a, CItemInnerShop b) => (a.ItemSlot > b.ItemSlot) ? 1 : ((a.ItemSlot < b.ItemSlot) ? (-1) : 0));
		foreach (CItemInnerShop innerShopItem in sortedItems)
		{
			if (innerShopItem != null && !RandomBoxItemInfoList.ContainsKey(innerShopItem.Index) && "0" != innerShopItem.DisplayType)
			{
				RandomBoxItemInfo plainItemInfo = new RandomBoxItemInfo();
				plainItemInfo.Item = mapRandomBoxItemInnerShop[innerShopItem.Index];
				plainItemInfo.itemEvent = null;
				RandomBoxItemInfoList.Add(innerShopItem.Index, plainItemInfo);
			}
		}
	}

	public void Show()
	{
		// The guard stops a second Show from adding a duplicate set of rows.
		if (!GameActivity)
		{
			GameActivity = true;
			base.gameObject.SetActive(GameActivity);
			ClearRandomBoxList();
			RefreshRandomBoxInfo();
			StartCoroutine(AddItemList());
		}
	}

	public void Hide()
	{
		StopAllCoroutines();
		ClearRandomBoxList();
		GameActivity = false;
		base.gameObject.SetActive(GameActivity);
	}

	/// <summary>
	/// Updates only rows that already exist. Rows whose id has left the data keep their old
	/// content, and new ids get no row until the next Show.
	/// </summary>
	public void Refresh()
	{
		RefreshRandomBoxInfo();
		foreach (ShopRandomBoxListItem randomBoxListItem in RandomBoxListItems)
		{
			if (RandomBoxItemInfoList != null && RandomBoxItemInfoList.ContainsKey(randomBoxListItem.ItemIDX))
			{
				randomBoxListItem.Refresh(RandomBoxItemInfoList[randomBoxListItem.ItemIDX]);
			}
		}
	}

	private IEnumerator AddItemList()
	{
		UnityEngine.Object kViewItemResource = Resources.Load("ShopRandomBoxListItem");
		if (null != kViewItemResource)
		{
			// The dictionary must stay unchanged until this loop ends, because a Dictionary
			// enumerator throws once its dictionary is modified.
			foreach (KeyValuePair<int, RandomBoxItemInfo> item in RandomBoxItemInfoList)
			{
				GameObject kListViewItem = (GameObject)UnityEngine.Object.Instantiate(kViewItemResource, Vector3.zero, Quaternion.identity);
				// Parenting keeps the world transform, so local scale and position are reset
				// afterwards.
				kListViewItem.transform.parent = RandomBoxUIGrid.gameObject.transform;
				kListViewItem.transform.localScale = Vector3.one;
				kListViewItem.transform.localPosition = Vector3.zero;
				ShopRandomBoxListItem rBoxListItemScript = kListViewItem.GetComponent<ShopRandomBoxListItem>();
				if (null != rBoxListItemScript)
				{
					rBoxListItemScript.Show(this, item.Value);
					RandomBoxListItems.Add(rBoxListItemScript);
				}
				RandomBoxUIGrid.Reposition();
				ListViewPanel.ResetPosition();
				// One row per frame, with the grid and panel laid out again after each.
				yield return null;
			}
			RandomBoxUIGrid.gameObject.SetActive(value: true);
		}
	}

	public override void OnPushPurchaseButton(ShopRandomBoxListItem item)
	{
		LogManager.ShowLog("OnPushPurchaseButton = itemIDX " + item.ItemIDX + ", itemKey " + item.ItemKey);
		string msg = string.Empty;
		// msg is passed by ref and shown in a popup when the check fails; otherwise the server is
		// asked for box details.
		if (!item.IsBuyItem(ref msg))
		{
			GameManager.Instance.MainUI.StartSmallopupUI(string.Empty, msg, false, null, null, string.Empty);
		}
		else
		{
			ServerManager.Instance.RandomBoxDetailInfo(item.ItemIDX, item.ItemKey, item.Price);
		}
	}

	public void ClearRandomBoxList()
	{
		if (RandomBoxListItems != null)
		{
			RandomBoxListItems.Clear();
		}
		if (RandomBoxItemInfoList != null)
		{
			RandomBoxItemInfoList.Clear();
		}
		if (null != RandomBoxUIGrid)
		{
			int childCount = RandomBoxUIGrid.gameObject.transform.childCount;
			// The count is read once, and GetChild(i) stays valid because Destroy takes effect
			// after the current frame, not immediately.
			for (int i = 0; i < childCount; i++)
			{
				UnityEngine.Object.Destroy(RandomBoxUIGrid.gameObject.transform.GetChild(i).gameObject);
			}
		}
	}
}
