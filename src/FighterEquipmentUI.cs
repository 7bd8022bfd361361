/*
 * Lets the player put owned fighters, with optional skins, into up to three sortie slots before a
 * mission stage, then sends the choice to the server. Show reads the inventory and the equipped
 * loadout from PlayerInfomation, fills the working arrays m_arAircraft and m_arSkin, and builds
 * the aircraft list one item per frame. The slot popup and the skin popup edit those arrays
 * through ChangeFighterData and SelectSkin, which keep m_arSelectedAircraft, the list items and
 * the slot sprites in step. Confirming sends the arrays to the server, while cancelling or closing
 * drops them; every path ends in Hide, which destroys the whole UI. A first-time tutorial drives
 * the same popups step by step through TutorialAction.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FighterEquipmentUI : MonoBehaviour
{
	/// <summary>
	/// Slot sprites for slots 0 to 2; each shows the skin sprite when its slot has a skin,
	/// otherwise the base fighter sprite.
	/// </summary>
	public UISprite[] FighterSlot = new UISprite[3];
	/// <summary>
	/// Lock overlays per slot; SetFighterSlot hides the ones below the stage's entry limit, and
	/// this class never turns any back on.
	/// </summary>
	public UISprite[] Lock = new UISprite[3];
	
	public UIPanel AircraftPanel;
	public UIGrid AircraftGrid;
	public UIScrollBar AircraftScrollBar;
	public UIPanel FighterSlotSelectionPopup;
	public UIButton[] FighterSlotSelectionBtn = new UIButton[3];
	public UILabel[] FighterSlotSelectionName = new UILabel[3];
	public UIButton ShowSkinSelectionPopupBtn;
	/// <summary>
	/// Together with m_bSkinSelectionPopupActivity, decides when the current aircraft selection is
	/// dropped: the hide methods call Reset only once both popups are closed.
	/// </summary>
	bool m_bFighterSlotSelectionPopupActivity;
	public UIPanel SkinSelectionPopup;
	public UIPanel SkinPanel;
	public UIGrid SkinGrid;
	public UIScrollBar SkinScrollBar;
	bool m_bSkinSelectionPopupActivity;
	public UIButton CancleBtn;
	public UIButton OKBtn;
	

	/// <summary>
	/// Working copy of the aircraft index per slot, with 0 for an empty slot; with m_arSkin it is
	/// exactly what StartMissionStage sends.
	/// </summary>
	int	[] m_arAircraft = {0,0,0};
	int	[] m_arSkin = {0,0,0};
	/// <summary>
	/// Inventory indices sorted by Show: items with a nonzero Skin go into the skin list, and other
	/// items of type "Fighter" go into the aircraft list.
	/// </summary>
	List<int> m_lstInvenAircraft = new List<int>();
	List<int> m_lstInvenSkin = new List<int>();
	int m_iEntryLimit;
	FighterEquipmentListItem m_kCurSelectedAircraft;
	FighterEquipmentListItem m_kCurSelectedSkin;
	/// <summary>
	/// The list item placed in each slot, or null; AddAircraftListItem and ChangeFighterData keep
	/// it parallel to m_arAircraft.
	/// </summary>
	FighterEquipmentListItem[] m_arSelectedAircraft = {null,null,null};

	public GameObject		TutorialObject;
	public List<GameObject> TutorialTextureList = new List<GameObject>();
	/// <summary>
	/// Index of the next tutorial step; TutorialAction shows step nTutorialseq and then increments
	/// it.
	/// </summary>
	int nTutorialseq;

	UILabel[] Tutorialuilabel;

	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		// scrollBar 두께 초기화
		if(AircraftScrollBar && AircraftScrollBar.barSize != 0.1f)
		{
			// The bar is pinned to a tenth of the track every frame, so any change made elsewhere
			// lasts at most one frame; the skin bar is pinned only while its popup is open.
			AircraftScrollBar.barSize = 0.1f;
		}
		if(m_bSkinSelectionPopupActivity)
		{
			if(SkinScrollBar && SkinScrollBar.barSize != 0.1f)
			{
				SkinScrollBar.barSize = 0.1f;
			}
		}
	}
	
	public void	Hide()
	{
		// Coroutines are stopped first so no list-building or tutorial-text coroutine keeps
		// touching grids or labels that are being torn down.
		StopAllCoroutines();
		gameObject.SetActive(false);
		// 기체 리스트 아이템 제거
		ClearListItem();

		// 스킨 리스트 아이템 제거
		ClearSkinListItem();

		Destroy(gameObject);
	}

	/// <summary>
	/// Removes the highlight from the current aircraft and forgets it, so a selection does not
	/// carry over once the popups are closed.
	/// </summary>
	void	Reset()
	{
		if (m_kCurSelectedAircraft)
		{
			m_kCurSelectedAircraft.EnableHighLight(false);
			m_kCurSelectedAircraft = null;
		}
	}
	void	ClearListItem()
	{
		// The child count is read once; destruction is deferred to the end of the frame, so
		// GetChild(i) still walks the unchanged child list during the loop.
		int c = AircraftGrid.gameObject.transform.childCount;
		for (int i =0 ; i < c; i++)
		{
			Transform child = AircraftGrid.gameObject.transform.GetChild(i);
			if(child)
			{
				DestroyObject(child.gameObject);
			}
		}
	}
	void	ClearSkinListItem()
	{
		// The highlighted skin item is one of the children destroyed below, so the reference is
		// dropped with them.
		m_kCurSelectedSkin = null;
		int c = SkinGrid.gameObject.transform.childCount;
		for (int i =0 ; i < c; i++)
		{
			Transform child = SkinGrid.gameObject.transform.GetChild(i);
			if(child)
			{
				DestroyObject(child.gameObject);
			}
		}
	}
	

	
	/// <summary>
	/// iStageIndex must be a key of m_dicMissionStageData; its iEntryLimit sets how many slots can
	/// be chosen.
	/// </summary>
	public	void		Show(int iStageIndex)
	{
		gameObject.SetActive(true);
		// Anchors are pointed at the main UI's orthographic camera so this UI lays out against
		// that screen.
		UIAnchor[] widgets = gameObject.GetComponentsInChildren<UIAnchor>();
		foreach (UIAnchor widget in widgets)
		{
			widget.uiCamera = GameManager.Instance.MainUI.OrthoCamera;
		}

		Dictionary<int , Invenitem> temp = PlayerInfomation.Instance.Inven;
		foreach (KeyValuePair<int, Invenitem> pair in temp)
		{
			Invenitem curInvenitem = pair.Value;
			// The skin check comes first, so an item with a nonzero Skin is never counted as an
			// aircraft, even when its Type is "Fighter".
			if(curInvenitem.Skin != 0)
			{
				m_lstInvenSkin.Add(curInvenitem.Index);
			}
			else if("Fighter" == curInvenitem.Type)
			{
				m_lstInvenAircraft.Add(curInvenitem.Index);
			}
		}
		
		m_iEntryLimit = DataTable.Instance.m_dicMissionStageData[iStageIndex].iEntryLimit;
		for(int i = 0; i < 3; i++)
		{
			// Copying the equipped loadout keeps every edit local until StartMissionStage sends
			// it.
			m_arAircraft[i] = PlayerInfomation.Instance.arEquipAircraft[i];
			m_arSkin[i] = PlayerInfomation.Instance.arEquipSkin[i];
		}

		SetFighterSlot();
		StartCoroutine(AddAircraftListItem());


		// While the fighter tutorial is unfinished, the back button is registered only when
		// TutorialAction runs past its last step; otherwise it is registered right away.
		if(PlayerInfomation.Instance.TutorialFighterCheck == 0)
		{
			nTutorialseq = 0;
			TutorialObject.SetActive(true);
			TutorialAction();
		}
		else
		{
			TutorialObject.SetActive(false);
			BackButtonManager.Register(BackButtonType.FIGHTER_EQUIPMENT_UI, this);
		}

	}
	/// <summary>
	/// Paints the three slot sprites from m_arAircraft and m_arSkin; an index missing from its
	/// table leaves the prefab sprite. With an entry limit of 2, slots 0 and 1 lose their lock and
	/// slot 2 keeps it.
	/// </summary>
	void	SetFighterSlot()
	{
		for(int i=0; i<3; i++)
		{
			if(m_arSkin[i] == 0)
			{
				if(DataTable.Instance.m_mapItemFighter.ContainsKey(m_arAircraft[i]))
				{
					FighterSlot[i].spriteName = DataTable.Instance.m_mapItemFighter[m_arAircraft[i]].Sresource;
				}
			}
			else
			{
				if(DataTable.Instance.m_AllSkinData.ContainsKey(m_arSkin[i]))
				{
					FighterSlot[i].spriteName = DataTable.Instance.m_AllSkinData[m_arSkin[i]].Sresource;
				}
			}
			if(i < m_iEntryLimit)
			{
				Lock[i].gameObject.SetActive(false);
			}
		}
	}
	IEnumerator		AddAircraftListItem()
	{
		// Static widgets are not moved by the panel, so the flag is turned off while items are
		// added and repositioned, and restored at the end.
		bool bAircraftPanelWidgetsAreStatic = AircraftPanel.widgetsAreStatic;
		AircraftPanel.widgetsAreStatic = false;
		for(int iMyIndex = 0; iMyIndex < m_lstInvenAircraft.Count; ++iMyIndex)
		{
			FighterEquipmentListItem kScript = CreateListItem(AircraftGrid);
			if(kScript)
			{
				// Item Data // kItem. 착용한 전투기에 대한 Fighter 情報
				CItemBase kItem = DataTable.Instance.m_mapItemFighter[m_lstInvenAircraft[iMyIndex]];

				// Skin Data
				CItemBase kSkin = null;

				// -1 marks an owned aircraft that sits in no slot; an equipped one takes the first
				// matching slot and is recorded there, so ChangeFighterData can later swap it.
				int iSelectedSlotIdx = -1;
				for(int i=0; i<3; i++)
				{
					if(m_arAircraft[i] == m_lstInvenAircraft[iMyIndex])
					{
						if(m_arSkin[i] != 0)
						{
 							kSkin = DataTable.Instance.m_AllSkinData[m_arSkin[i]];
						}
						iSelectedSlotIdx = i;
						m_arSelectedAircraft[i] = kScript;
						break;
					}
				}

				kScript.SetListItem(kItem, kSkin, 0, iSelectedSlotIdx);
				AircraftGrid.Reposition();
				AircraftPanel.Refresh();
				// Yielding after each item spreads the work over frames, one list item per frame.
				yield return null;
			}
		}
		AircraftGrid.Reposition();
		AircraftPanel.Refresh();
		AircraftPanel.widgetsAreStatic = bAircraftPanelWidgetsAreStatic;
		
		yield return null;
	}
	/// <summary>
	/// Needs m_kCurSelectedAircraft to be set. The first entry is the bare aircraft with skin index
	/// 0, meaning no skin; after it comes every skin in the fighter's SkinData order that is also
	/// in the inventory. The entry matching the aircraft's current SkinIndex is highlighted and
	/// becomes m_kCurSelectedSkin, which SelectSkin later un-highlights.
	/// </summary>
	IEnumerator		AddSkinListItem()
	{
		FighterEquipmentListItem kAircraftScript = CreateListItem(SkinGrid);
		if(kAircraftScript)
		{
			if(m_kCurSelectedAircraft.SkinIndex == 0)
			{
				kAircraftScript.EnableHighLight(true);
				m_kCurSelectedSkin = kAircraftScript;
			}
			kAircraftScript.SetSkinListItem(m_kCurSelectedAircraft.Index, 0, DataTable.Instance.m_mapItemFighter[m_kCurSelectedAircraft.Index], 1, m_kCurSelectedAircraft.SelectedSlotIdx);
		}


		AircraftGrid.Reposition();
		AircraftPanel.Refresh();
		
		yield return null;


		List<FighterSkinData> lstSkinData = DataTable.Instance.m_mapItemFighter[m_kCurSelectedAircraft.Index].SkinData;

		for (int i =0 ; i < lstSkinData.Count; i++)
		{
			// A skin is listed only if it belongs to this fighter and is owned; a skin index that
			// appears twice in the inventory list produces two items.
			for(int iMyIndex = 0; iMyIndex < m_lstInvenSkin.Count; ++iMyIndex)
			{
				if(lstSkinData[i].Index == m_lstInvenSkin[iMyIndex])
				{
					FighterEquipmentListItem kScript = CreateListItem(SkinGrid);
					
					if(kScript)
					{
						if(m_kCurSelectedAircraft.SkinIndex == m_lstInvenSkin[iMyIndex])
						{
							kScript.EnableHighLight(true);
							m_kCurSelectedSkin = kScript;
						}
						kScript.SetSkinListItem(m_kCurSelectedAircraft.Index, m_lstInvenSkin[iMyIndex], DataTable.Instance.m_AllSkinData[m_lstInvenSkin[iMyIndex]], 1, m_kCurSelectedAircraft.SelectedSlotIdx);
					}

					SkinGrid.Reposition();
					SkinPanel.Refresh();
					
					yield return null;
				}	
			}
		}
	}
	FighterEquipmentListItem		CreateListItem(UIGrid Grid)		// Grid : AircraftGrid 或 SkinGrid
	{
		// Each call loads the prefab from Resources. Setting transform.parent keeps the world
		// transform, so scale and local position are reset afterwards to fit the grid, and the
		// grid's Reposition places the item later.
		Vector3 newScale = new Vector3(1, 1, 1);
		
		Object obj = Resources.Load("FighterEquipmentListItem");
		
		GameObject listItemGameObj = (GameObject) UnityEngine.Object.Instantiate(obj, Vector3.zero, Quaternion.identity);
		
		listItemGameObj.transform.parent = Grid.gameObject.transform;
		listItemGameObj.transform.localScale = newScale;
		listItemGameObj.transform.localPosition = Vector3.zero;
		return listItemGameObj.GetComponent<FighterEquipmentListItem>();
	}
	


	///////////////////////////////////////////////////
	// 출격기 선택창  Selection Popup
	///////////////////////////////////////////////////
	public	void		ShowFighterSlotSelectionPopup(FighterEquipmentListItem kItem)
	{
		LogManager.ShowLog("EnableFighterSelectionButton(" + m_iEntryLimit + "," + 3);
		// When kItem is null, slot 0's item becomes current only so that Reset removes its
		// highlight; the current selection then ends up as kItem.
		if(kItem == null)
		{
			m_kCurSelectedAircraft = m_arSelectedAircraft[0];
		}
		Reset();
		// Disables the buttons of slots at or past the entry limit and refreshes all three names;
		// with a limit of 2, only button 2 is disabled.
		EnableFighterSelectionButton(m_iEntryLimit, 3, false);
		m_kCurSelectedAircraft = kItem;
		m_bFighterSlotSelectionPopupActivity = true;
		FighterSlotSelectionPopup.gameObject.SetActive(m_bFighterSlotSelectionPopupActivity);
		// If the skin popup is already open, its list is rebuilt for the newly chosen aircraft.
		if(m_bSkinSelectionPopupActivity)
		{
			ClearSkinListItem();
			StartCoroutine(AddSkinListItem());
		}
	}
	public	void		HideFighterSlotSelectionPopup()
	{
		m_bFighterSlotSelectionPopupActivity = false;
		FighterSlotSelectionPopup.gameObject.SetActive(m_bFighterSlotSelectionPopupActivity);
		// Closing the popup enables all three slot buttons again.
		EnableFighterSelectionButton(0, 3, true);
		if(!m_bFighterSlotSelectionPopupActivity && !m_bSkinSelectionPopupActivity)
		{
			Reset();
		}
	}
	/// <summary>
	/// Toggles only the buttons from iStartIndex to iEndIndex-1, but relabels every slot below
	/// iEndIndex with the slotted aircraft's name, or with the fixed empty-slot string key when the
	/// slot is empty or its index has no item entry.
	/// </summary>
	void	EnableFighterSelectionButton(int iStartIndex, int iEndIndex, bool bEnable)
	{
		for(int i = 0; i < iEndIndex; ++i)
		{
			if(i >= iStartIndex)
			{
				FighterSlotSelectionBtn[i].isEnabled = bEnable;
			}
			if(m_arSelectedAircraft[i] != null)
			{
				if(DataTable.Instance.m_mapItemBase.ContainsKey(m_arSelectedAircraft[i].Index))
				{
					FighterSlotSelectionName[i].text = StringDictionary.GetString(DataTable.Instance.m_mapItemBase[m_arSelectedAircraft[i].Index].NameID);
				}
				else
				{
					FighterSlotSelectionName[i].text = StringDictionary.GetString("미장착");
				}
			}
			else
			{
				FighterSlotSelectionName[i].text = StringDictionary.GetString("미장착");
			}
		}
	}
	void	SelectFighterSlot0()
	{
		ChangeFighterData(0);
	}
	void	SelectFighterSlot1()
	{
		ChangeFighterData(1);
	}
	void	SelectFighterSlot2()
	{
		ChangeFighterData(2);
	}
	/// <summary>
	/// Moves the current aircraft into slot iSlotIdx, and does nothing if it already sits there. If
	/// the aircraft was in no slot, the slot's previous occupant loses its skin, slot name and skin
	/// sprite and returns to the list unslotted. Index, skin and sprite of the target slot then
	/// come from the current aircraft, and its SelectedSlotIdx is updated last.
	/// </summary>
	void	ChangeFighterData(int iSlotIdx)
	{
		// 슬롯이 똑같으면 변경 안 된다
		if(iSlotIdx == m_kCurSelectedAircraft.SelectedSlotIdx)
		{
			return;
		}


		// 바꿀 슬롯(MultiBoardingN.Num)
		int iExchangeSlotIdx = m_kCurSelectedAircraft.SelectedSlotIdx;
		// Swap case. Suppose the current item is in slot 0 and target slot 2 holds item B: B moves
		// into slot 0 with its index, skin and sprite, and the current item takes slot 2. If slot
		// 2 was empty, slot 0 is reset to 0/0 with the empty background sprite.
		if(-1 < iExchangeSlotIdx)
		{
			// Data
			m_arSelectedAircraft[iExchangeSlotIdx] = m_arSelectedAircraft[iSlotIdx];
			if(m_arSelectedAircraft[iExchangeSlotIdx])
			{
				// UI
				m_arSelectedAircraft[iExchangeSlotIdx].SetSlotName(iExchangeSlotIdx);
				
				// TableData
				m_arAircraft[iExchangeSlotIdx] = m_arSelectedAircraft[iExchangeSlotIdx].Index;
				// The skin travels with the item, so a skinned aircraft keeps its skin in its new
				// slot.
				m_arSkin[iExchangeSlotIdx] = m_arSelectedAircraft[iExchangeSlotIdx].SkinIndex;
				// Sprite
				FighterSlot[iExchangeSlotIdx].spriteName = m_arSelectedAircraft[iExchangeSlotIdx].GetFighterSprite();

			}
			else
			{
				// TableData
				m_arAircraft[iExchangeSlotIdx] = 0;
				m_arSkin[iExchangeSlotIdx] = 0;
				// Sprite
				FighterSlot[iExchangeSlotIdx].spriteName = "common_faceslot_big_BG";
			}



			// Data
			m_arSelectedAircraft[iSlotIdx] = m_kCurSelectedAircraft;
			
			// UI
			m_arSelectedAircraft[iSlotIdx].SetSlotName(iSlotIdx);
			
			// TableData
			m_arAircraft[iSlotIdx] = m_arSelectedAircraft[iSlotIdx].Index;
			m_arSkin[iSlotIdx] = m_arSelectedAircraft[iSlotIdx].SkinIndex;
			// Sprite
			FighterSlot[iSlotIdx].spriteName = m_arSelectedAircraft[iSlotIdx].GetFighterSprite();
		}
		else
		{
			// Data 교체될 아이템이 있었다
			if(m_arSelectedAircraft[iSlotIdx])
			{
				// TableData
				m_arSelectedAircraft[iSlotIdx].SkinIndex = 0;

				// UI
				m_arSelectedAircraft[iSlotIdx].SetSlotName(-1);

				// Sprite
				m_arSelectedAircraft[iSlotIdx].SetFighterSprite(DataTable.Instance.m_mapItemFighter[m_arSelectedAircraft[iSlotIdx].Index].Sresource);
			}

			// Data 원래 보유하지 않았던 아이템이었다
			m_arSelectedAircraft[iSlotIdx] = m_kCurSelectedAircraft;
			
			// UI
			m_arSelectedAircraft[iSlotIdx].SetSlotName(iSlotIdx);



			// Sprite
			FighterSlot[iSlotIdx].spriteName = m_arSelectedAircraft[iSlotIdx].GetFighterSprite();
			// TableData
			m_arAircraft[iSlotIdx] = m_kCurSelectedAircraft.Index;
			m_arSkin[iSlotIdx] = m_kCurSelectedAircraft.SkinIndex;
		}
		// Data
		m_kCurSelectedAircraft.SelectedSlotIdx = iSlotIdx;
	}
	/// <summary>
	/// Returns the first slot other than iSlot that holds aircraft iIndex, or -1; with m_arAircraft
	/// {5,7,5}, iSlot 0 and iIndex 5, it returns 2.
	/// </summary>
	int		CheckSelectedFighterSlot(int iSlot, int iIndex)
	{
		for(int i=0; i<3; i++)
		{
			if(iSlot != i)
			{
				if(iIndex == m_arAircraft[i])
				{
					return i;
				}
			}
		}
		return -1;
	}



	///////////////////////////////////////////////////
	// 스킨 선택창
	///////////////////////////////////////////////////
	public void ShowSkinSelectionPopup()
	{
		// While the skin popup is open, the opener, OK and Cancel buttons are disabled, so the
		// loadout cannot be confirmed or cancelled mid-choice.
		ShowSkinSelectionPopupBtn.isEnabled = false;
		OKBtn.isEnabled = false;
		CancleBtn.isEnabled = false;
		m_bSkinSelectionPopupActivity = true;
		SkinSelectionPopup.gameObject.SetActive(m_bSkinSelectionPopupActivity);

		// 리스트 만들기
		StartCoroutine(AddSkinListItem());
	}
	public void HideSkinSelectionPopup()
	{
		ShowSkinSelectionPopupBtn.isEnabled = true;
		OKBtn.isEnabled = true;
		CancleBtn.isEnabled = true;
		m_bSkinSelectionPopupActivity = false;
		SkinSelectionPopup.gameObject.SetActive(m_bSkinSelectionPopupActivity);

		ClearSkinListItem();
		if(!m_bFighterSlotSelectionPopupActivity && !m_bSkinSelectionPopupActivity)
		{
			Reset();
		}
	}

	public void	SelectSkin(FighterEquipmentListItem kItem)
	{
		// Relies on the current aircraft and on the highlighted skin item that AddSkinListItem
		// set.
		m_kCurSelectedAircraft.SkinIndex = kItem.SkinIndex;
		string strSkinSprite = null;
		// Uses the skin's sprite when the skin index has a skin entry, and otherwise falls back to
		// the fighter's base sprite.
		if(DataTable.Instance.m_AllSkinData.ContainsKey(m_kCurSelectedAircraft.SkinIndex))
		{
			strSkinSprite = DataTable.Instance.m_AllSkinData[m_kCurSelectedAircraft.SkinIndex].Sresource;
		}
		else if(DataTable.Instance.m_mapItemFighter.ContainsKey(m_kCurSelectedAircraft.Index))
		{
			strSkinSprite = DataTable.Instance.m_mapItemFighter[m_kCurSelectedAircraft.Index].Sresource;
		}

		// UI
		m_kCurSelectedAircraft.SetFighterSprite(strSkinSprite);
		// Only a slotted aircraft updates its slot sprite and m_arSkin; an unslotted one keeps the
		// skin on its item, and ChangeFighterData carries it into a slot later.
		if(-1 < m_kCurSelectedAircraft.SelectedSlotIdx)
		{
			FighterSlot[m_kCurSelectedAircraft.SelectedSlotIdx].spriteName = strSkinSprite;
			m_arSkin[m_kCurSelectedAircraft.SelectedSlotIdx] = m_kCurSelectedAircraft.SkinIndex;
		}
		m_kCurSelectedSkin.EnableHighLight(false);
		m_kCurSelectedSkin = kItem;

	}


	
	public	void		Close()
	{
		Hide();
	}
	public	void		CancleEquipFighter()
	{
		// Unlike Close, cancelling also tells BackButtonManager that this UI is gone.
		BackButtonManager.OnHide();
		Hide();
	}
	void		ConfirmEquipFighter()
	{
		BackButtonManager.OnHide();
		StartMissionStage();
	}
	/// <summary>
	/// Sends the working arrays as they stand, with empty slots as 0, then tears the UI down.
	/// </summary>
	public	void		StartMissionStage()
	{		
		// 전투기 장착 (m_arAircraft, m_arSkin) to Server
		ServerManager.Instance.MissionStageEquipFighter(m_arAircraft, m_arSkin);
		Hide();
	}




	/// <summary>
	/// Advances the tutorial by one step per call; once the step reaches the number of tutorial
	/// textures, it hides the tutorial and registers the back button instead.
	/// </summary>
	public void TutorialAction()
	{
		LogManager.ShowLog("TutorialAction()" + nTutorialseq);

		if(nTutorialseq >= TutorialTextureList.Count)
		{
			TutorialObject.SetActive(false);
			BackButtonManager.Register(BackButtonType.FIGHTER_EQUIPMENT_UI, this);
			return;
		}


		switch(nTutorialseq)
		{
		case 0:
			tutorialActive(nTutorialseq);
			nTutorialseq ++;
			break;
		case 1:
			tutorialActive(nTutorialseq);
			nTutorialseq ++;
			break;

		case 2:
			// Steps 2 to 5 open the slot popup by selecting the first list item found under this
			// object, unless the popup is already showing.
			if( FighterSlotSelectionPopup.gameObject.activeInHierarchy)
			{				
			}
			else
			{
				FighterEquipmentListItem items = this.gameObject.GetComponentInChildren<FighterEquipmentListItem>();
				if(items != null)
					items.SelectItem();
				else
					LogManager.ShowLog("FighterEquipmentListItem is null");
			}

			tutorialActive(nTutorialseq);
			nTutorialseq ++;
			break;
		case 3:
			if( FighterSlotSelectionPopup.gameObject.activeInHierarchy)
			{				
			}
			else
			{
				FighterEquipmentListItem items = this.gameObject.GetComponentInChildren<FighterEquipmentListItem>();
				if(items != null)
					items.SelectItem();
				else
					LogManager.ShowLog("FighterEquipmentListItem is null");

			}

			tutorialActive(nTutorialseq);
			nTutorialseq ++;
			break;

		case 4:
			if( FighterSlotSelectionPopup.gameObject.activeInHierarchy)
			{				
			}
			else
			{
				FighterEquipmentListItem items = this.gameObject.GetComponentInChildren<FighterEquipmentListItem>();
				if(items != null)
					items.SelectItem();
				else
					LogManager.ShowLog("FighterEquipmentListItem is null");

			}

			// From step 4 on, the skin popup is also opened once the slot popup is showing.
			if(FighterSlotSelectionPopup.gameObject.activeInHierarchy && !SkinSelectionPopup.gameObject.activeInHierarchy)
			{
				ShowSkinSelectionPopup();
			}
			tutorialActive(nTutorialseq);
			nTutorialseq ++;
			break;
		case 5:
			if( FighterSlotSelectionPopup.gameObject.activeInHierarchy)
			{				
			}
			else
			{
				FighterEquipmentListItem items = this.gameObject.GetComponentInChildren<FighterEquipmentListItem>();
				if(items != null)
					items.SelectItem();
				else
					LogManager.ShowLog("FighterEquipmentListItem is null");
				
			}

			if(FighterSlotSelectionPopup.gameObject.activeInHierarchy && !SkinSelectionPopup.gameObject.activeInHierarchy)
			{
				ShowSkinSelectionPopup();
			}
			tutorialActive(nTutorialseq);
			nTutorialseq ++;
			break;

		case 6:
			if( SkinSelectionPopup.gameObject.activeInHierarchy)
			{
				HideSkinSelectionPopup();
			}
			if(FighterSlotSelectionPopup.gameObject.activeInHierarchy)
			{
				HideFighterSlotSelectionPopup();
			}

			tutorialActive(nTutorialseq);
			nTutorialseq ++;

			// Reports the fighter tutorial as done with 1 and passes the pilot and intro flags
			// through unchanged.
			ServerManager.Instance.SendTutorialCheck(1,PlayerInfomation.Instance.TutorialPilotCheck,PlayerInfomation.Instance.TutorialIntroCheck);
			break;
		default:
			TutorialObject.SetActive(false);
			break;
		}
	}

	/// <summary>
	/// Shows only the texture at _tutNum and hides every other one, then fills that step's labels
	/// with its localized text.
	/// </summary>
	void tutorialActive(int _tutNum)
	{		
		for(int y = TutorialTextureList.Count-1; y >= 0; y--)	
		{
			if(y == _tutNum)
			{
				TutorialTextureList[y].gameObject.SetActive(true);
				UIAnchor[] widgets = gameObject.GetComponentsInChildren<UIAnchor>();
				foreach (UIAnchor widget in widgets)
				{
					widget.uiCamera = GameManager.Instance.MainUI.OrthoCamera;
				}
				Tutorialuilabel = null;
				Tutorialuilabel = TutorialTextureList[y].gameObject.GetComponentsInChildren<UILabel>();

				string message = "FTEKEY";
				// The key comes from the step number plus one, padded to three digits: step 0
				// gives "FTE_Tutorial_202_001".
				message = "FTE_Tutorial_202_" + string.Format("{0:000}",nTutorialseq+1);
			
				message = StringDictionary.GetString(message);
				Vector3 newScale = new Vector3(26,26,1);
				foreach (UILabel uilabel in Tutorialuilabel)		// UILabel 끼리 충돌일어나는 문제 방지
				{
					uilabel.transform.localScale = newScale;

					if(message.Contains("{0}"))
						uilabel.text = string.Format(message, PlayerInfomation.Instance.Nickname);
					else
						uilabel.text = message;		
				}
				// Each call starts another SetText coroutine; all of them read the shared
				// Tutorialuilabel field, so they rescale the latest step's labels until the object
				// is deactivated.
				StartCoroutine(SetText());				
			}
			else
			{
				TutorialTextureList[y].gameObject.SetActive(false);
			}
		}		
	}

	IEnumerator		SetText()
	{
		Vector3 newScale = new Vector3(26,26,1);
		while(gameObject.activeInHierarchy)
		{
			foreach (UILabel uilabel in Tutorialuilabel)		// UILabel 끼리 충돌일어나는 문제 방지
			{
				uilabel.transform.localScale = newScale;
			}
			yield return null;
		}
	}
}
