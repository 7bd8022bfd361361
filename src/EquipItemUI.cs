/*
 * Drives an equipment popup with two rows of slot buttons: consumable items read from the
 * inner-shop table and missiles read from the missile table. Show activates the object and
 * rebuilds both rows, and every equip or release path ends by calling SetItemButtonImage and
 * SetMissileButtonImage so the rows match PlayerInfomation. Equipped state lives in the
 * PlayerInfomation singleton: EquipItem1 and EquipItem2 hold items and EquipItem4 holds the
 * missile. The matching-screen buttons under GameManager.Instance.MainUI.MatchingUI are updated
 * directly alongside those fields. The private State field picks which of the two item fields the
 * next inner-shop equip writes.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text;
public class EquipItemUI : MonoBehaviour {
	/// <summary>
	/// Alternates between 0 and 1 on each inner-shop call to OnEqipItem: 0 sends the next item to
	/// EquipItem1 and 1 sends it to EquipItem2. Show and Hide do not reset it.
	/// </summary>
	private int State = 0;
	/// <summary>
	/// Buttons are indexed by a table row's 1-based ItemSlot minus one; rows whose ItemSlot - 1 is
	/// not below Count are skipped.
	/// </summary>
	public List<ShopItem> m_EquipItem = new List<ShopItem> ();
	public List<ShopItem> m_EquipMissile= new List<ShopItem> ();
	public UILabel strEquipItemnum;
	public UILabel strEquipMissilemnum;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void Show () {
		gameObject.SetActive (true);
		SetItemButtonImage ();
		SetMissileButtonImage ();
	}
	
	public void Hide () {
		gameObject.SetActive (false);
	}

	public void SetItemButtonImage()
	{
		CItemBase Item_Sprite = new CItemBase();
		foreach(ShopItem SetItem in m_EquipItem)
		{
		}
		int num = 0;
		// Walks every inner-shop row, skipping those with OutputType 0, and fills the button for
		// its slot with image, description and inventory amount; an item missing from Inven shows
		// 0.
		foreach(CItemInnerShop ItemValue in DataTable.Instance.m_mapItemInnerShop.Values)
		{
			if(ItemValue.OutputType == 0)
			{
				continue;
			}
			int ItemCount = 0;
			if(PlayerInfomation.Instance.Inven.ContainsKey(ItemValue.Index))
			{
				Invenitem InvenItem = PlayerInfomation.Instance.Inven[ItemValue.Index];
				ItemCount =  InvenItem.Amount;
			}


			// ItemSlot 3 writes m_EquipItem[2] and needs at least three buttons in the list.
			if(DataTable.Instance.m_mapItemInnerShop.ContainsKey(ItemValue.Index) && m_EquipItem.Count > ItemValue.ItemSlot-1)
			{
				m_EquipItem[ItemValue.ItemSlot-1].Index = ItemValue.Index;
				m_EquipItem[ItemValue.ItemSlot-1].TurnOnItemImage();
				// num counts rows that match either equipped item field; it drives the counter
				// text below.
				if(( ItemValue.Index == (int)PlayerInfomation.Instance.EquipItem1) || ( ItemValue.Index == (int)PlayerInfomation.Instance.EquipItem2) )
				{
					m_EquipItem[ItemValue.ItemSlot-1].EquipItems();
					num++;
				}
				else
				{
					m_EquipItem[ItemValue.ItemSlot-1].ReleaseEquipItems();
				}
				m_EquipItem[ItemValue.ItemSlot-1].Item_Sprite.spriteName= DataTable.Instance.m_mapItemInnerShop[ItemValue.Index].Sresource;
				m_EquipItem[ItemValue.ItemSlot-1].Item_Description= (StringDictionary.GetString(DataTable.Instance.m_mapItemInnerShop[ItemValue.Index].Description));
				m_EquipItem[ItemValue.ItemSlot-1].Quantity= ItemCount;
				m_EquipItem[ItemValue.ItemSlot-1].QuantityLabel.text= ItemCount.ToString();
			
				// Skipped when the button has no expire label; this popup hides it.
				if(m_EquipItem[ItemValue.ItemSlot-1].ExpireTimeLabel)
				{
					m_EquipItem[ItemValue.ItemSlot-1].ExpireTimeLabel.gameObject.SetActive(false);
				}
			}
		}
		// Shows how many picks remain out of two: 0 equipped formats the count key with 2, 1
		// equipped formats it with 1, and 2 equipped switches to the completion key; any other
		// count clears the label.
		switch(num)
		{
		case 0 :
			strEquipItemnum.text = string.Format(StringDictionary.GetString("아이템장착팝업_선택갯수"),2);
			break;
		case 1:
			strEquipItemnum.text = string.Format(StringDictionary.GetString("아이템장착팝업_선택갯수"),1);
			break;
		case 2:
			strEquipItemnum.text = string.Format(StringDictionary.GetString("아이템장착팝업_선택완료"),2);
			break;
		default :
			strEquipItemnum.text = string.Empty;
			break;
		}
	}

	public void SetMissileButtonImage()
	{
		CItemBase Item_Sprite = new CItemBase();
		foreach(ShopItem SetItem in m_EquipMissile)
		{
		}
		int num = 0;
		// Same pass as SetItemButtonImage but over the missile table, and only EquipItem4 counts
		// as equipped.
		foreach(CItemMissile ItemValue in DataTable.Instance.m_mapItemMissile.Values)
		{
			if(ItemValue.OutputType == 0)
			{
				continue;
			}
			int ItemCount = 0;
			if(PlayerInfomation.Instance.Inven.ContainsKey(ItemValue.Index))
			{
				Invenitem InvenItem = PlayerInfomation.Instance.Inven[ItemValue.Index];
				ItemCount =  InvenItem.Amount;
			}
			
			
			if(DataTable.Instance.m_mapItemMissile.ContainsKey(ItemValue.Index) && m_EquipMissile.Count > ItemValue.ItemSlot-1)
			{
				m_EquipMissile[ItemValue.ItemSlot-1].Index = ItemValue.Index;
				m_EquipMissile[ItemValue.ItemSlot-1].TurnOnItemImage();
				if( ItemValue.Index == (int)PlayerInfomation.Instance.EquipItem4 ) 
				{
					m_EquipMissile[ItemValue.ItemSlot-1].EquipItems();
					num++;
				}
				else
				{
					m_EquipMissile[ItemValue.ItemSlot-1].ReleaseEquipItems();
				}
				m_EquipMissile[ItemValue.ItemSlot-1].Item_Sprite.spriteName= DataTable.Instance.m_mapItemMissile[ItemValue.Index].Sresource;
				m_EquipMissile[ItemValue.ItemSlot-1].Item_Description= (StringDictionary.GetString(DataTable.Instance.m_mapItemMissile[ItemValue.Index].Description));
				m_EquipMissile[ItemValue.ItemSlot-1].Quantity= ItemCount;
				m_EquipMissile[ItemValue.ItemSlot-1].QuantityLabel.text= ItemCount.ToString();
				
				if(m_EquipMissile[ItemValue.ItemSlot-1].ExpireTimeLabel)
				{
					m_EquipMissile[ItemValue.ItemSlot-1].ExpireTimeLabel.gameObject.SetActive(false);
				}
			}
		}
		// There is one missile slot: 0 equipped formats the missile count key with 1, and 1
		// equipped shows the missile completion key.
		switch(num)
		{
		case 0 :
			strEquipMissilemnum.text = string.Format(StringDictionary.GetString("미사일장착팝업_선택갯수"),1);
			break;
		case 1:
			strEquipMissilemnum.text = string.Format(StringDictionary.GetString("미사일장착팝업_선택완료"),1);
			break;
		default :
			strEquipMissilemnum.text = string.Empty;
			break;
		}
	}

	/// <summary>
	/// Stores 5000000 in EquipItem4, the same value OnEqipItem writes when unequipping a missile;
	/// the empty sprite and toast appear only if a different value was stored before.
	/// </summary>
	void ReleaseMissile () {
		int ItemIndex = 5000000;
		bool bRelease = true;
		
		if(PlayerInfomation.Instance.EquipItem4 == ItemIndex)
		{
			bRelease = false;
		}
		
		PlayerInfomation.Instance.EquipItem4 = ItemIndex;
		
		if(bRelease)
		{
			GameManager.Instance.MainUI.MatchingUI.EquipMissileButtonImage.spriteName= "empty_noitem_missile";
			GameManager.Instance.MainUI.StartToastUI(StringDictionary.GetString(13022));

		}
		SetItemButtonImage();
		SetMissileButtonImage();
		

	}

	/// <summary>
	/// Clears both item fields to -1 and resets both matching-screen sprites on every call; the
	/// toast is shown unless both fields were already negative.
	/// </summary>
	void ReleaseItem () {
		bool bRelease = true;
		
		if( PlayerInfomation.Instance.EquipItem1 < 0 && PlayerInfomation.Instance.EquipItem2 < 0 )
		{
			bRelease = false;
		}
		
		GameManager.Instance.MainUI.MatchingUI.EquipItemButtonImage1.spriteName= "empty_noitem_box";
		GameManager.Instance.MainUI.MatchingUI.EquipItemButtonImage2.spriteName= "empty_noitem_box";
		PlayerInfomation.Instance.EquipItem1 = -1;
		PlayerInfomation.Instance.EquipItem2 = -1;
		if( bRelease )
			GameManager.Instance.MainUI.StartToastUI(StringDictionary.GetString(13022));
		
		
		SetItemButtonImage();
		SetMissileButtonImage();

	}

	/// <summary>
	/// Checks the ID against m_mapItemBase and the inventory, then first unequips it if it already
	/// sits in EquipItem1, EquipItem2 or EquipItem4, hiding that matching-screen button.
	/// </summary>
	public void OnEqipItem(int ItemID)
	{
		if( !DataTable.Instance.m_mapItemBase.ContainsKey(ItemID) )
			return;
		
		if(!PlayerInfomation.Instance.Inven.ContainsKey(ItemID))
		{
			GameManager.Instance.MainUI.StartToastUI(StringDictionary.GetString("구매한아이템이아닙니다"));
			return;
		}

		int ItemIndex = 5000000;
		bool bRelease = false;
		
		// Only the first matching field is cleared, checked in the order 1, 2, 4.
		if(ItemID== PlayerInfomation.Instance.EquipItem1)
		{
			bRelease = true;

			
			PlayerInfomation.Instance.EquipItem1 = -1;  
			GameManager.Instance.MainUI.MatchingUI.EquipItemButtonImage1.gameObject.SetActive(false);
		}
		else if(ItemID== PlayerInfomation.Instance.EquipItem2)
		{
			bRelease = true;

			PlayerInfomation.Instance.EquipItem2 = -1;
			GameManager.Instance.MainUI.MatchingUI.EquipItemButtonImage2.gameObject.SetActive(false);
		}
		else if(ItemID== PlayerInfomation.Instance.EquipItem4)
		{
			bRelease = true;

			PlayerInfomation.Instance.EquipItem4 = ItemIndex;
			GameManager.Instance.MainUI.MatchingUI.EquipMissileButtonImage.gameObject.SetActive(false);
		}
		
		// The ID is routed by table: inner-shop IDs go to the item fields, missile IDs go to
		// EquipItem4, and anything else returns before the refresh at the end.
		if(DataTable.Instance.m_mapItemInnerShop.ContainsKey(ItemID))
		{
			if(bRelease)
			{
				m_EquipItem[ DataTable.Instance.m_mapItemInnerShop[ItemID].ItemSlot-1].ReleaseEquipItems();
				GameManager.Instance.MainUI.StartToastUI(string.Format(StringDictionary.GetString(13022))) ;
			}

			// Example starting from State 0: equipping A writes EquipItem1 and sets State to 1,
			// then equipping B writes EquipItem2 and sets State back to 0. The write is skipped
			// when the ID already sits in the other field, but State still flips.
			if(State == 0) 
			{
				State =1;

				if( ItemID != PlayerInfomation.Instance.EquipItem2 )
				{
					PlayerInfomation.Instance.EquipItem1 = ItemID;
					if( GameManager.Instance.MainUI.MatchingUI && DataTable.Instance.m_mapItemInnerShop.ContainsKey(ItemID)  )
					{
						GameManager.Instance.MainUI.MatchingUI.EquipItemButtonImage1.gameObject.SetActive(true);
						GameManager.Instance.MainUI.MatchingUI.EquipItemButtonImage1.spriteName= DataTable.Instance.m_mapItemInnerShop[ItemID].Sresource;
					}
					string NameID = StringDictionary.GetString(DataTable.Instance.m_mapItemBase[ItemID].NameID);
					GameManager.Instance.MainUI.StartToastUI(string.Format(StringDictionary.GetString(1032),NameID)) ;
				}
			}
			else
			{
				State =0;
				
				if( ItemID != PlayerInfomation.Instance.EquipItem1 )
				{
					PlayerInfomation.Instance.EquipItem2 = ItemID;
					if( GameManager.Instance.MainUI.MatchingUI && DataTable.Instance.m_mapItemInnerShop.ContainsKey(ItemID)  )
					{
						GameManager.Instance.MainUI.MatchingUI.EquipItemButtonImage2.gameObject.SetActive(true);
						GameManager.Instance.MainUI.MatchingUI.EquipItemButtonImage2.spriteName= DataTable.Instance.m_mapItemInnerShop[ItemID].Sresource;
					}
					
					string NameID = StringDictionary.GetString(DataTable.Instance.m_mapItemBase[ItemID].NameID);
					GameManager.Instance.MainUI.StartToastUI(string.Format(StringDictionary.GetString(1032),NameID)) ;
				}
			}
		}
		else if(DataTable.Instance.m_mapItemMissile.ContainsKey(ItemID))
		{
			if(bRelease)
			{
				m_EquipMissile[ DataTable.Instance.m_mapItemMissile[ItemID].ItemSlot-1].ReleaseEquipItems();
				GameManager.Instance.MainUI.StartToastUI(string.Format(StringDictionary.GetString(13022))) ;
			}

			// A missile simply overwrites the single missile field, so no alternation is needed.
			PlayerInfomation.Instance.EquipItem4 = ItemID;
			if( GameManager.Instance.MainUI.MatchingUI )
			{
				GameManager.Instance.MainUI.MatchingUI.EquipMissileButtonImage.gameObject.SetActive(true);
				GameManager.Instance.MainUI.MatchingUI.EquipMissileButtonImage.spriteName= DataTable.Instance.m_mapItemMissile[ItemID].Sresource;
			}
			string NameID = StringDictionary.GetString(DataTable.Instance.m_mapItemBase[ItemID].NameID);
			GameManager.Instance.MainUI.StartToastUI(string.Format(StringDictionary.GetString(1032),NameID)) ;
		}
		else
		{
			return;
		}

		// Rebuilds both rows so the button states reflect the fields just written.
		SetItemButtonImage();
		SetMissileButtonImage();
	}
}
