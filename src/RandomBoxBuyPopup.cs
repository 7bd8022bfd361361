/*
 * Shows a random box's contents and price, then sends either a purchase or a gift claim to the
 * server. Show stores the DetailRandomBoxInfo, chooses the rolling or static layout from
 * DisplayRolling, registers with BackButtonManager and starts SetRandomItemList. That coroutine
 * fills the name and description, sets the main frame and price, and in rolling mode instantiates
 * one RandomBoxBuyItem per item under ItemListGrid, one per frame. While rolling with more than
 * five items, Update scrolls DraggablePanel back and forth between two x limits. A non-empty
 * MailMsg switches to gift mode, where the price shows a receive string and BuyItem claims the
 * gift instead of opening the box.
 */
using UnityEngine;
using System.Collections;

public class RandomBoxBuyPopup : MonoBehaviour {
	bool GameObjectActivity_ = false;// just for determining to be activated

	/// <summary>
	/// Width of one list slot, used for the scroll limits, the scroll speed and the initial
	/// centering; CreateItem also scales icons to 91.
	/// </summary>
	const int nSpriteSize = 91;

	/// <summary>
	/// Gift mode flag, set in Show from whether MailMsg is non-empty.
	/// </summary>
	bool bIsMail = false;

	DetailRandomBoxInfo RandomBoxInfo;

	/// <summary>
	/// nGoodsPrice is recomputed by SetMainFrame and SetPriceValue and read by BuyItem's balance
	/// check, so it reflects the checkbox as of the last price refresh.
	/// </summary>
	int nGoodsPrice = 0;
	int nGoodsCount = 0;

	/// <summary>
	/// Number of rolling entries to create; SetRandomItemList sets it equal to nListCount.
	/// </summary>
	int nGuidListCount = 0;
	float fFixCroodValue = 0;

	public UISprite MainRandomItemIcon;
	public UISprite MainFrameNormalBgSprite;
	public UISprite MainFramePCardItemBgSprite;
	public UILabel RandomBoxNameLabel;
	public UILabel RandomboxdescriptionLabel;
	public UILabel MainRandomItemLabel;

	public UISprite PriceType_RollingSprite;
	public UILabel Price_RollingLabel;

	public UISprite PriceType_Sprite;
	public UILabel Price_Label;

	public UILabel TenPurchaseAmountLabel;
	public UICheckbox TenPurchaseCheckBox;
	public UISprite TenPurchaseCheckSprite;
	public UILabel RollingDisableLabel;

	public GameObject goRollingEnable;
	public UIDraggablePanel DraggablePanel;
	public UIGrid ItemListGrid;
	public GameObject goRollingDisable;

	/// <summary>
	/// The default of 5 keeps Update from scrolling until a longer list is loaded, since the check
	/// requires more than five items.
	/// </summary>
	int nListCount = 5;
	/// <summary>
	/// Fixed at -1, so both scroll limits lie on the negative x side; fMoveXAxisDirection flips
	/// between -1 and +1 to reverse the scroll.
	/// </summary>
	float fXAxisDirection = -1f;
	float fMoveXAxisDirection = -1f;

	/// <summary>
	/// Measured in slots per second, because Update multiplies it by nSpriteSize and deltaTime.
	/// </summary>
	public float fRollingSpeed = 1f;

	public bool GameObjectActivity{
		get{ return GameObjectActivity_;}
	}

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

		if( true == RandomBoxInfo.DisplayRolling && null != DraggablePanel && 5 < nListCount)
		{
			// Example with 10 items: the lower limit is -(91*7) = -637 and the upper is -182, so
			// the panel reverses at x <= -637 and x >= -182.
			if(DraggablePanel.transform.localPosition.x <= fXAxisDirection * (nSpriteSize * (nListCount-3)))
			{
				fMoveXAxisDirection = 1f;
			}
			else if(DraggablePanel.transform.localPosition.x >= fXAxisDirection * 182f)
			{
				fMoveXAxisDirection = -1f;
			}
			
			// At speed 1 the panel moves one slot width, scaled by the panel's scale, per second
			// in the current direction.
			Vector3 vMove = DraggablePanel.scale * (float)nSpriteSize * fRollingSpeed * Time.deltaTime * fMoveXAxisDirection;
			DraggablePanel.MoveRelative(vMove);
		}
	}

	public void Show(DetailRandomBoxInfo rbInfo)
	{
		RandomBoxInfo = rbInfo;
		bIsMail = rbInfo.MailMsg.Length == 0 ? false:true;

		goRollingEnable.SetActive(RandomBoxInfo.DisplayRolling);
		goRollingDisable.SetActive(!RandomBoxInfo.DisplayRolling);

		// Each Show starts as a single purchase and clears grid items left from a previous fill.
		TenPurchaseCheckBox.isChecked = false;
		ClearRandomItemList();

		GameObjectActivity_ = true;
		gameObject.SetActive(true);
		BackButtonManager.Register(BackButtonManager.TYPE.RandomBoxBuyPopup, this);
		// Started on this object, so deactivating the popup stops the fill.
		StartCoroutine(SetRandomItemList());
	}
	
	/// <summary>
	/// Close and Hide do the same teardown, except that Hide also calls BackButtonManager.OnHide.
	/// Both release MailUI's getMSGProcessing and destroy this object when MainUI has a
	/// RandomBoxBuyPopup.
	/// </summary>
	public void Close()
	{
		ClearRandomItemList();
		
		GameObjectActivity_ = false;
		gameObject.SetActive(false);

		if(GameManager.Instance.MainUI.MailUI)
		{
			GameManager.Instance.MainUI.MailUI.getMSGProcessing = false;
		}

		if(GameManager.Instance.MainUI.RandomBoxBuyPopup)
		{
			DestroyObject(gameObject);
		}
	}
	public void Hide()
	{
        BackButtonManager.OnHide();
		ClearRandomItemList();
		
		GameObjectActivity_ = false;
		gameObject.SetActive(false);

		if(GameManager.Instance.MainUI.MailUI)
		{
			GameManager.Instance.MainUI.MailUI.getMSGProcessing = false;
		}
		
		if(GameManager.Instance.MainUI.RandomBoxBuyPopup)
		{
			DestroyObject(gameObject);
		}
	}

	public void BuyItem()
	{
		// Every failed check shows a popup and returns before any server call. Buy types other
		// than M or G skip the balance check.
		if(null != RandomBoxInfo && null != RandomBoxInfo.ItemInfoList)
		{
			if(DataTable.Instance.m_mapItemBase.ContainsKey(RandomBoxInfo.RandomBoxItemIndex))
			{
				string strBuyType = DataTable.Instance.m_mapItemBase[RandomBoxInfo.RandomBoxItemIndex].BuyType;
				
				// 메달 구입
				if("M" == strBuyType)
				{
					// The balance check runs before the gift branch, so it also applies in gift
					// mode, against the price computed from the checkbox.
					if(PlayerInfomation.Instance.Medal < nGoodsPrice)
					{
						GameManager.Instance.MainUI.StartSmallopupUI("Low_Medal", string.Format(StringDictionary.GetString(2908)), true);
						return;
					}
				}
				// 골드 구입
				else if("G" == strBuyType)
				{
					if(PlayerInfomation.Instance.Money < nGoodsPrice)
					{
						GameManager.Instance.MainUI.StartSmallopupUI("Low_Gold", string.Format(StringDictionary.GetString(2909)), true);
						return;
					}
				}
			}
			else
			{
				GameManager.Instance.MainUI.StartSmallopupUI(string.Empty, StringDictionary.GetString("WrongItemInfoKey")+"[ itemIDX = "+ RandomBoxInfo.RandomBoxItemIndex +" ]", true);
				return;
			}
			
		}
		else
		{
			GameManager.Instance.MainUI.StartSmallopupUI(string.Empty, StringDictionary.GetString("아이템정보가없습니다"), true);
			return;
		}

		CrittercismInit.SetLeaveBreadcrumb("Store Item Buy_ index : " + RandomBoxInfo.RandomBoxItemIndex);

		// A purchase sends the per-unit ItemPrice, not nGoodsPrice; a gift claim sends only
		// MailMsg.
		if(!bIsMail)
		{
			ServerManager.Instance.RandomBoxOpenInfo(RandomBoxInfo.RandomBoxItemIndex, RandomBoxInfo.ItemKey, RandomBoxInfo.ItemPrice);
		}
		else
		{
			ServerManager.Instance.RandomBoxGetGift(RandomBoxInfo.MailMsg);

		}
		Hide();
	}

	/// <summary>
	/// Loads the item prefab from Resources and parents it under the grid with unit scale and zero
	/// position so Reposition can lay it out. Pilot cards show PilotCardBg tinted by rank, and
	/// other items show IconFrame.
	/// </summary>
	void CreateItem(string strSpriteName, bool bIsPCardItem, int nItemIndex)
	{
		Object temp = Resources.Load("RandomBoxBuyItem");
		GameObject instance = (GameObject)Instantiate(temp, Vector3.zero, Quaternion.identity);

		RandomBoxBuyItem tpInstance = instance.GetComponent<RandomBoxBuyItem>();
		
		instance.transform.parent = ItemListGrid.gameObject.transform;
		instance.transform.localScale = Vector3.one;
		instance.transform.localPosition = Vector3.zero;
		
		tpInstance.IconSprite.spriteName = strSpriteName;
		if(bIsPCardItem)
		{
			tpInstance.PilotCardBg.gameObject.SetActive(bIsPCardItem);
			tpInstance.IconFrame.gameObject.SetActive(!bIsPCardItem);

			if(DataTable.Instance.m_mapItemPilotCardData.ContainsKey(nItemIndex))
			{
				int nPCardRank = DataTable.Instance.m_mapItemPilotCardData[nItemIndex].PcardRank;
				tpInstance.PilotCardBg.color = PilotCard.GetBackgroundColor(nPCardRank);
			}
		}
		else
		{
			tpInstance.PilotCardBg.gameObject.SetActive(bIsPCardItem);
			tpInstance.IconFrame.gameObject.SetActive(!bIsPCardItem);
		}

		// Sprite size is set through local scale: icon 91, matching nSpriteSize, and frame 100.
		tpInstance.IconSprite.transform.localScale = new Vector3(91, 91, 0);
		tpInstance.IconFrame.transform.localScale = new Vector3(100, 100, 0);
	}

	IEnumerator SetRandomItemList()
	{
		ClearRandomItemList();
		// Update's scroll gate and limits read this count.
		nListCount = RandomBoxInfo.ItemInfoList.Count;
		nGuidListCount = nListCount;

		string strRandomBoxName = string.Empty;
		string strRandomBoxDesc = string.Empty;
		
		if(DataTable.Instance.m_mapItemBase.ContainsKey(RandomBoxInfo.RandomBoxItemIndex))
		{
			CItemBase RandomBoxItem = DataTable.Instance.m_mapItemBase[RandomBoxInfo.RandomBoxItemIndex];
			
			strRandomBoxName = StringDictionary.GetString(RandomBoxItem.NameID);
			strRandomBoxDesc = StringDictionary.GetString(RandomBoxItem.OverviewDesc);
		}
		
		if(RandomBoxNameLabel)
		{
			RandomBoxNameLabel.text = strRandomBoxName;
		}

		if(RandomboxdescriptionLabel)
		{
			RandomboxdescriptionLabel.text = strRandomBoxDesc;
		}
		
		bool bIsItemPCard = false;

		if(RandomBoxInfo.ItemInfoList.Count > 0)
		{
			// The first item is the representative shown in the main frame.
			InRandomBoxItemInfo InRandomItemInfo = RandomBoxInfo.ItemInfoList[0];
			
			string strSpriteName = string.Empty;
			string strItemName = string.Empty;

			LogManager.ShowLog("InRandomItemInfo.ItemType__________________________________________________" + InRandomItemInfo.ItemType);
			// Accepts both one-letter and long type codes; the rolling loop below matches only the
			// one-letter codes.
			if(InRandomItemInfo.ItemType == "G" || InRandomItemInfo.ItemType == "Gold")
			{
				strSpriteName = "shop_item_money";
				strItemName = StringDictionary.GetString("골드");
			}
			else if(InRandomItemInfo.ItemType == "M" || InRandomItemInfo.ItemType == "Medal")
			{
				strSpriteName = "shop_item_medal";
				strItemName = StringDictionary.GetString("훈장");
				
			}
			else if(InRandomItemInfo.ItemType == "L" || InRandomItemInfo.ItemType == "Life")
			{
				strSpriteName = "shop_item_oil";
				strItemName = StringDictionary.GetString("연료");
			}
			else
			{
				LogManager.ShowLog("InRandomItemInfo.ItemIndex :" + InRandomItemInfo.ItemIndex);
				
				// Any other type is looked up by ItemIndex; pilot cards take their face sprite
				// from the pilot card table.
				if("PCard" == DataTable.Instance.m_mapItemBase[InRandomItemInfo.ItemIndex].Type)
				{
					strSpriteName = DataTable.Instance.m_mapItemPilotCardData[InRandomItemInfo.ItemIndex].FaceslotResource;
					bIsItemPCard = true;
				}
				else
				{
					strSpriteName = DataTable.Instance.m_mapItemBase[InRandomItemInfo.ItemIndex].Sresource;
				}
				
				strItemName = StringDictionary.GetString(DataTable.Instance.m_mapItemBase[InRandomItemInfo.ItemIndex].NameID);
			}

			if(true == RandomBoxInfo.DisplayRolling)
			{
				SetMainFrame(RandomBoxInfo.DisplayRolling, strItemName, strSpriteName, InRandomItemInfo.ItemIndex);
				SetPriceValue(RandomBoxInfo.DisplayRolling);

				for(int i = 0; i < nGuidListCount; i++)
				{
					InRandomBoxItemInfo InRDItemInfo = RandomBoxInfo.ItemInfoList[i % nListCount];
					string strRollingSpriteName = string.Empty;
					
					if(InRDItemInfo.ItemType == "G")
					{
						strRollingSpriteName = "shop_item_money";
					}
					else if(InRDItemInfo.ItemType == "M")
					{
						strRollingSpriteName = "shop_item_medal";
					}
					else if(InRDItemInfo.ItemType == "L")
					{
						strRollingSpriteName = "shop_item_oil";
					}
					else
					{
						if(DataTable.Instance.m_mapItemBase.ContainsKey(InRDItemInfo.ItemIndex))
						{
							if("PCard" == DataTable.Instance.m_mapItemBase[InRDItemInfo.ItemIndex].Type)
							{
								strRollingSpriteName = DataTable.Instance.m_mapItemPilotCardData[InRDItemInfo.ItemIndex].FaceslotResource;
								bIsItemPCard = true;
							}
							else
							{
								strRollingSpriteName = DataTable.Instance.m_mapItemBase[InRDItemInfo.ItemIndex].Sresource;
								bIsItemPCard = false;
							}
						}
					}
					
					// An entry whose sprite name stays empty is not created; it shows an error
					// popup without yielding, and the loop goes on.
					if(strRollingSpriteName.Length != 0)
					{
						CreateItem(strRollingSpriteName, bIsItemPCard, InRDItemInfo.ItemIndex);
						ItemListGrid.Reposition();
						if(0 == i)
						{
							// On the first item the panel shifts left by half the list in whole
							// slots, using integer division. E.g. 10 items gives 5*91 = 455, and 7
							// items gives 3*91 = 273.
							float fx = fXAxisDirection * -1f * ((nListCount / 2)  * nSpriteSize);

							Vector3 vMove = new Vector3(fx, 0f, 0f);
							DraggablePanel.MoveRelative(-vMove);
							
							fFixCroodValue = DraggablePanel.transform.localPosition.x;
						}
						// Yields one frame per created item, so the grid fills progressively.
						yield return null;
					}
					else
					{
						GameManager.Instance.MainUI.StartSmallopupUI(string.Empty, StringDictionary.GetString("정상적인아이템정보가아닙니다"), false);
					}
				}
			}
			else
			{
				// The static layout shows the box's own sprite, so no item name or sprite is
				// passed.
				SetMainFrame(RandomBoxInfo.DisplayRolling, null, null, 0);
				SetPriceValue(RandomBoxInfo.DisplayRolling);
			}
		}
		else
		{
			// An empty list from the server closes the popup right after the message.
			GameManager.Instance.MainUI.StartSmallopupUI(string.Empty, StringDictionary.GetString("서버로부터상품에대한정보를받지못했습니다"), false);
			Hide();
		}
	}
	
	/// <summary>
	/// Destroy is deferred to the end of the frame, so childCount and GetChild stay valid
	/// throughout this loop.
	/// </summary>
	void ClearRandomItemList()
	{
		int nCount = ItemListGrid.gameObject.transform.childCount;
		for(int i = 0; i < nCount; i++)
		{
			Transform child = ItemListGrid.gameObject.transform.GetChild(i);
			if( null != child ) DestroyObject(child.gameObject);
		}
	}
	
	void SetMainFrame(bool RollingDisplay, string strItemName, string strSpriteName, int nItemIndex)
	{
		CItemBase MainItem = DataTable.Instance.m_mapItemBase[RandomBoxInfo.RandomBoxItemIndex];
		nGoodsCount = TenPurchaseCheckBox.isChecked ? 10 : 1;
		// Example: ItemPrice 300 gives 3000 when checked for ten and 300 otherwise.
		nGoodsPrice = TenPurchaseCheckBox.isChecked ? RandomBoxInfo.ItemPrice * nGoodsCount : RandomBoxInfo.ItemPrice;

		MainRandomItemLabel.gameObject.SetActive(RollingDisplay);

		// The description label is visible only in gift mode with the static layout.
		if(bIsMail && !RollingDisplay)
		{
			RollingDisableLabel.gameObject.SetActive(true);
		}
		else
		{
			RollingDisableLabel.gameObject.SetActive(false);
		}
		
		if(RollingDisplay)
		{
			MainRandomItemIcon.spriteName = strSpriteName;
			MainRandomItemLabel.text = StringDictionary.GetString("대표아이템")+StringDictionary.GetString(":")+strItemName;//대표 아이템 :
			if(DataTable.Instance.m_mapItemPilotCardData.ContainsKey(nItemIndex))
			{
				int nPCardRank = DataTable.Instance.m_mapItemPilotCardData[nItemIndex].PcardRank;
				MainFramePCardItemBgSprite.color = PilotCard.GetBackgroundColor(nPCardRank);
				MainFramePCardItemBgSprite.gameObject.SetActive(true);
				MainFrameNormalBgSprite.gameObject.SetActive(false);
			}
			else
			{
				MainFramePCardItemBgSprite.gameObject.SetActive(false);
				MainFrameNormalBgSprite.gameObject.SetActive(true);
			}
		}
		else
		{
			CItemBase MainMBItem = DataTable.Instance.m_mapItemBase[RandomBoxInfo.RandomBoxItemIndex];

			MainRandomItemIcon.spriteName = MainMBItem.Sresource;
			MainRandomItemLabel.text = string.Empty;

			if(DataTable.Instance.m_mapItemPilotCardData.ContainsKey(nItemIndex))
			{
				int nPCardRank = DataTable.Instance.m_mapItemPilotCardData[nItemIndex].PcardRank;
				MainFramePCardItemBgSprite.color = PilotCard.GetBackgroundColor(nPCardRank);
				MainFramePCardItemBgSprite.gameObject.SetActive(true);
				MainFrameNormalBgSprite.gameObject.SetActive(false);
			}
			else
			{
				MainFramePCardItemBgSprite.gameObject.SetActive(false);
				MainFrameNormalBgSprite.gameObject.SetActive(true);
			}

			// The description is used only when its key exists in StringDictionary; otherwise the
			// label is cleared.
			if(StringDictionary.IsContain(MainMBItem.Description))
			{
				RollingDisableLabel.text = StringDictionary.GetString(MainMBItem.Description);
			}
			else
			{
				RollingDisableLabel.text = string.Empty;
			}
		}
	}
	
	void SetPriceValue(bool RollingDisplay)
	{
		CItemBase MainsItem = DataTable.Instance.m_mapItemBase[RandomBoxInfo.RandomBoxItemIndex];
		nGoodsCount = TenPurchaseCheckBox.isChecked ? 10 : 1;
		nGoodsPrice = TenPurchaseCheckBox.isChecked ? RandomBoxInfo.ItemPrice * nGoodsCount : RandomBoxInfo.ItemPrice;
		
		if(!bIsMail)
		{
			// Only the price widget for the current layout is shown. Buy types other than G or M
			// leave its sprite and text unchanged.
			PriceType_RollingSprite.gameObject.SetActive(RollingDisplay);
			PriceType_Sprite.gameObject.SetActive(!RollingDisplay);
			if(RollingDisplay)
			{
				if(MainsItem.BuyType == "G")
				{
					PriceType_RollingSprite.spriteName = "shop_icon_gold";
					// Gold is formatted with group separators, e.g. 12000 as "12,000" in an
					// English culture, while medals show plain digits.
					Price_RollingLabel.text = string.Format("{0:n0}", nGoodsPrice);
				}
				else if(MainsItem.BuyType == "M")
				{
					PriceType_RollingSprite.spriteName = "shop_icon_medal";
					Price_RollingLabel.text = nGoodsPrice.ToString();
				}
			}
			else
			{
				if(MainsItem.BuyType == "G")
				{
					PriceType_Sprite.spriteName = "shop_icon_gold";
					Price_Label.text = string.Format("{0:n0}", nGoodsPrice);
				}
				else if(MainsItem.BuyType == "M")
				{
					PriceType_Sprite.spriteName = "shop_icon_medal";
					Price_Label.text = nGoodsPrice.ToString();
				}
			}
		}
		else
		{
			if(Price_Label)
			{
				Price_Label.gameObject.SetActive(true);
				Price_Label.text = StringDictionary.GetString("받기");//받기
			}
			
			if(Price_RollingLabel)
			{
				Price_RollingLabel.gameObject.SetActive(true);
				Price_RollingLabel.text = StringDictionary.GetString("받기");//받기
			}

			// Here bIsMail is true, so both currency icons are hidden and only the receive text
			// remains.
			PriceType_RollingSprite.gameObject.SetActive(!bIsMail);
			PriceType_Sprite.gameObject.SetActive(!bIsMail);
		}
	}

	public void ChangeAmount()
	{
		// The checkbox is toggled manually and its check sprite mirrored. Only the price is
		// refreshed, not the main frame.
		TenPurchaseCheckBox.isChecked = !TenPurchaseCheckBox.isChecked;
		TenPurchaseCheckSprite.gameObject.SetActive(TenPurchaseCheckBox.isChecked);
		
		if(null != RandomBoxInfo)
		{
			SetPriceValue(RandomBoxInfo.DisplayRolling);
		}
	}

}
