using UnityEngine;

/// <summary>
/// One slot in the hangar item list, showing image, owned or equipped state and a sale or new mark.
/// </summary>
public class HangarListViewItem : MonoBehaviour
{
	//Controls
	public UIButton		ItemButton;
	public UISprite		ItemBox;
	public UISprite		ItemImage;								// 아이템 이미지
	public UISprite		ItemImageBright;						// 아이템 이미지 밑에 Bright 이미지
	public UISprite		Itemtype;								// category마다 좌측 상단 이미지	
	public UILabel 		ItemState;								// 우측 상단에 글씨 장착중, 보유중 !! 2개 같이 출력될때가 있다
	public UISprite 	LockMark;								// Locked UI(주화를 통상적으로 획득)

	public GameObject	SaleMarkObj;							// Sale Mark
	public GameObject	newMarkObj;								// New Mark

	//------------------------------------------------------------
	public CItemBase 			pItem;							// DataTable에서 Item을 뽑아서 할당
	public HangarWindow			ParentHangarWindow;

	//------------------------------------------------------------
	public enum HangarListItemType
	{
		/// <summary>
		/// Lower values have higher priority.
		/// </summary>
		Equip			= 0,	//장착상태 -> 장착의 우선순위가 가장 높다.
		Possession		= 1,	//보유
		Rental			= 2,	//대여
		None			= 3
	}

	private HangarListItemType State = HangarListItemType.None;

	private enum MarkState
	{
		/// <summary>
		/// Mark priority follows the numeric order: a lower value wins, so Sale outranks New.
		/// </summary>
		Event			= 0,		// 이벤트 (예약됨)
		Sale			= 1,		// 세일
		New				= 2,		// 신능
		None			= 3			// 표시없음
	};

	void Start()
	{
	}

	void Update()
	{
	}
	
	/*
		Hangar에 한 Item 등록
	 */
	public void SetHangarListViewItem(CItemBase pItembase)
	{
		//Item 정보가 없으면
		if (pItembase == null)
		{
			//Image 안보이기
			if (ItemImage)
			{
				ItemImage.gameObject.SetActive(false);
			}
			if (ItemImageBright)
			{
				ItemImageBright.gameObject.SetActive(false);
			}

			//IconMark 안보이기
			if (Itemtype)
			{
				Itemtype.gameObject.SetActive(false);
			}

			//Button 없애기 -> 다음 페이지 가서 Slot을 비운다.
			if (ItemButton)
			{
				// Disabling the collider stops the slot from taking touches without hiding it.
				ItemButton.collider.enabled = false;
			}
			// ItemState and ItemBox are used without null checks here, unlike the other widgets,
			// so they must be assigned.
			ItemState.text = string.Empty;
			ItemBox.gameObject.SetActive(false);


			//Widget의 Color를 회색 반투명으로
			UISprite[] SpritesArray = base.gameObject.GetComponentsInChildren<UISprite>();
			foreach(UISprite sprite in SpritesArray) {
				sprite.color = Color.gray;
				sprite.alpha = 0.5f;
			}

			// finish
			return;
		}

		//여러가지 Tag 체크를 위한 MarkState 모음
		MarkState markState = MarkState.None;

		//-------------

		//Item 등록
		pItem = pItembase;
		
		if (ItemImage)
		{
			if (pItembase.Sresource != null && pItembase.Sresource != string.Empty)
				ItemImage.spriteName = pItembase.Sresource;
			else
				ItemImage.gameObject.SetActive(false);
		}

		//카태고리에 따른 이미지
		SetCategory(pItembase.Category);

		//글씨색 White로 만든다.
		SetWhiteBox();

		
		//Get Inven Item -> 해당 Item이 상수값의 값으로 Serching Complete      Item이 있는지 없는지로 True와 False 리턴
		if (PlayerInfomation.Instance.Inven.ContainsKey(pItembase.Index))
		{
			//Item 정보 ...
			Invenitem InvenItem = new Invenitem();
			InvenItem = PlayerInfomation.Instance.Inven[pItembase.Index];

			// An owned item counts as in use if it matches either the equipped turret or the
			// equipped aircraft.
			if(InvenItem.Index == PlayerInfomation.Instance.EquipTurret || InvenItem.Index == PlayerInfomation.Instance.EquipAircraft)
			{
				ItemState.gameObject.SetActive(true);
				ItemState.text = string.Format("[87CEFA]{0}[-]", StringDictionary.GetString("사용중"));    																						
				State = HangarListItemType.Equip;
			}
			//Item이 있으면
			else
			{
				ItemState.gameObject.SetActive(true);
				ItemState.text = string.Format("[FFFACD]{0}[-]", StringDictionary.GetString("보유중"));               
				State = HangarListItemType.Possession;
			}
		}
		else
		{
			//Item이 없으면 Title 안보이기
			ItemState.gameObject.SetActive(false);
			ItemState.text = string.Empty;
			State = HangarListItemType.None;
		}

		//Item이 할인 목록에 있으면
		if (DataTable.Instance.m_SaleData.ContainsKey(pItembase.Index))
		{
			// Only raises priority: Sale replaces None but never a higher-priority mark.
			if (markState > MarkState.Sale)
			{
				markState = MarkState.Sale;
			}
		}	
		
		//새로 나온 Item이면
		if (pItembase.ProductType == 1)  //1이면 new
		{
			// New is set only if nothing higher, such as Sale, is already chosen.
			if (markState > MarkState.New)
			{
				markState = MarkState.New;
			}
		}
		
		//해당 전투기/ 터렛을 가지고 있으면
		bool bItemContained = false;
		bItemContained = PlayerInfomation.Instance.Inven.ContainsKey(pItembase.Index);
		// Owned items show no sale or new mark whatever the checks above found.
		if (bItemContained)
		{
			//표시를 안할 수 있게 하자.
			markState = MarkState.None;
		}
		SetMark(markState);
	}
	
	//Item 누를 때
	public void	SetFocusItem()
	{
		if (ItemBox)
		{
			ItemBox.gameObject.SetActive(true);
			ItemBox.spriteName = "hangar_item_box_yellow";
			ItemBox.alpha = 1.0f;
		}
		
		if (ItemImageBright)
		{
			ItemImageBright.gameObject.SetActive(true);
		}
	}
	
	//하얀색 Box 가장자리
	public void SetWhiteBox()
	{
		if (ItemBox)
		{
			ItemBox.gameObject.SetActive(true);
			ItemBox.spriteName = "hangar_item_box_normal";
			// The normal box is kept active but fully transparent, so the slot looks unframed
			// until it is focused.
			ItemBox.alpha = 0.0f;
		}
		
		if (ItemImageBright)
		{
			ItemImageBright.gameObject.SetActive(false);
		}
	}

	/*
		좌우 앞 위 Category에 따른 다른 Image 입히기
	 */
	private void SetCategory(int nCategory)
	{
		//-------------

		//ItemImage 보일 것인가.
		bool ImagebDisPlay = true;	
		//Category마다 image set
		string strResource = string.Empty;
		//할당된 Item이 전투기 인지 판별
		bool bFighter = false;
		
		//DataTable 에 할당된 Item이 전투기 Table에 있는지 Search 하고 Selection하기	
		if (DataTable.Instance.m_mapItemFighter.ContainsKey(pItem.Index))
			bFighter = true;
		
		switch (nCategory)
		{
		// The same category number maps to a fighter or turret icon depending on which table holds
		// the item.
		case 1:  // A
			strResource =  ((bFighter) ? "shop_icon_Air_SpeedUP":"shop_icon_gun_A");
			break;
		case 2: //B
			strResource =  ((bFighter) ? "shop_icon_Air_Speed":"shop_icon_gun_G");
			break;
		case 3: //C
			strResource =  ((bFighter) ? "shop_icon_Air_balance":"shop_icon_gun_S");
			break;
		case 4: //V
			strResource =  ((bFighter) ? "shop_icon_Air_armor":"shop_icon_gun_D");
			break;
		case 5: //UVp
			strResource =  ((bFighter) ? "shop_icon_Air_armorUP":"");
			break;
		default:		
			ImagebDisPlay = false;
			break;
		}
	}

	/*
		SetMark
	 */
	private void SetMark(MarkState state)
	{
		switch (state)
		{
		case MarkState.None:
			if (SaleMarkObj)
				SaleMarkObj.gameObject.SetActive(false);
			if (newMarkObj)
			   newMarkObj.SetActive(false);
			break;
		case MarkState.New:
			if (SaleMarkObj)
				SaleMarkObj.gameObject.SetActive(false);
			if (newMarkObj)
				newMarkObj.SetActive(true);
			break;
		case MarkState.Sale:
			if (SaleMarkObj)
				SaleMarkObj.gameObject.SetActive(true);
			if (newMarkObj)
				newMarkObj.SetActive(false);
			break;
		default:
			if (SaleMarkObj)
				SaleMarkObj.gameObject.SetActive(false);
			if (newMarkObj)
				newMarkObj.SetActive(false);
			break;
		};
	}

	/* SetIndex까지 했으면 
	 * 누르면 HangarWindow출력
	 */
	public void PushItem()
	{
		//---------------------------

		//Item Background Box Color		:: 노란색을 초기화하기
		if (ItemBox)
		{
			ItemBox.gameObject.SetActive(true);
			ItemBox.spriteName = "hangar_item_box_yellow";
			ItemBox.alpha = 1.0f;
		}

		//Hangar Window col Show
		ParentHangarWindow.Show();
		//Hangar Window col Set
		ParentHangarWindow.Reset(pItem.Index);

	}
}
