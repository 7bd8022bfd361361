/*
 * Drives the window shown after a random box is opened. Show stores the box info, builds the
 * result list and starts PlayRandomBoxProduct. That coroutine plays the box presentation, then
 * skin enchant windows and pilot card animations one item at a time, and finally swaps the product
 * panel for the result panel. A skip read after any stage skips the later per-item stages, but
 * animation order is still worked out for every valid pilot card. Hide sends the global messages
 * gathered while building entries, reopens the mail window if it was hidden here, warns when
 * CantRecvCount is positive and clears the list.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RandomBoxResultUI : MonoBehaviour {

	bool GameObjectActivity_;
	public bool GameObjectActivity
	{
		get { return GameObjectActivity_; }
	}

	public GameObject goOpenProduct;
	public GameObject goTouchLock;
	public UIPanel ProductPanel;
	public UIPanel ResultPanel;

	public GameObject RandomOneItem;
	public GameObject RandomOneItemPanel;

	public UIDraggablePanel DragablePanel;
	public UIGrid RandomBoxResultGrid;
	public UIScrollBar ScrollBar;

	OpenRandomBoxInfo OpenRandomBoxInfo;

	/// <summary>
	/// Filled by RandomBoxResultItem.SetResultInfo through a ref argument, and emptied only in Hide
	/// once the messages are sent.
	/// </summary>
	public List<GlobalMessageData> GlobalMessageBuffer = new List<GlobalMessageData>();
	bool IsMultipleItem = true;
	bool bContainPilotCard;
	bool bIsMail;

	void Start () {
	
	}

	void Update () {
		// Every frame this forces the bar size to 0.2, and disables the bar's colliders while
		// GameManager's rank list holds four or fewer items, so the bar cannot be dragged then.
		if (ScrollBar)
		{
			if (ScrollBar.barSize != 0.2f)
			{
				ScrollBar.barSize = 0.2f;
			}

			if (GameManager.Instance.m_RankListViewItemList.Count <= 4)
			{
				ScrollBar.background.collider.enabled = false;
				ScrollBar.foreground.collider.enabled = false;
			}
			else
			{
				ScrollBar.background.collider.enabled = true;
				ScrollBar.foreground.collider.enabled = true;
			}
		}
	}

	public void Show ( OpenRandomBoxInfo rbInfo )
	{
		bIsMail = false;
		bContainPilotCard = false;

		// Removes entries left from an earlier opening before the new info is stored;
		// SetRandomResult clears the list again.
		ClearRandomList();
		this.OpenRandomBoxInfo = rbInfo;

		// Active before SetRandomResult, which starts the list's coroutine.
		GameObjectActivity_ = true;
		this.gameObject.SetActive(true);

		SetRandomResult();

		StartCoroutine(PlayRandomBoxProduct());
	}

	public void Hide ()
	{
		// Stops the list builder and presentation coroutines first, so they do not go on spawning
		// entries or opening popups after the window closes.
		StopAllCoroutines();
		if (bIsMail == true)
		{
			GameManager.Instance.MainUI.StartMailUI ();
		}

		// Each buffered message is sent as its type, TypeCount and output type, and the buffer is
		// then emptied so a reused window does not send them twice.
		foreach(GlobalMessageData temp in GlobalMessageBuffer)
		{
			NetworkManager.Instance.RequestTypeGlobalMessage_New(((int)temp.eType) , temp.TypeCount, (int)temp.eOutputType);
		}
		GlobalMessageBuffer.Clear();

		if(this.OpenRandomBoxInfo.CantRecvCount > 0)
		{
			GameManager.Instance.MainUI.StartSmallopupUI(string.Empty , 
			                                             StringDictionary.GetString("더이상보유할수없는아이템이있어보상을받을수없습니다") , 
			                                             false , 
			                                             null , 
			                                             null , 
			                                             string.Empty);

		}

		ClearRandomList();
		GameObjectActivity_ = false;
		this.gameObject.SetActive(false);

		// When the main UI holds a result popup reference, this object is destroyed after being
		// deactivated.
		if(GameManager.Instance.MainUI.RandomBoxResultPopup)
		{
			// 팝업은 일단삭제
			Object.DestroyObject(this.gameObject);
		}
	}

	void SetRandomResult ()
	{
		ClearRandomList();

		// The scroll bar appears for four or more items. Two or more items use the draggable grid,
		// exactly one uses RandomOneItem, and zero items, or a missing RandomOneItem, only log a
		// warning.
		if(this.OpenRandomBoxInfo.ItemInfoList.Count > 3 )
		{
			ScrollBar.gameObject.SetActive(true);
		}
		else
		{
			ScrollBar.gameObject.SetActive(false);
		}
		IsMultipleItem = this.OpenRandomBoxInfo.ItemInfoList.Count > 1 ? true : false; 

		if(IsMultipleItem)
		{
			DragablePanel.gameObject.SetActive(IsMultipleItem);
			RandomOneItemPanel.gameObject.SetActive(!IsMultipleItem);

			StartCoroutine(SetRandomBoxResultList());
		}
		else if(RandomOneItem != null && this.OpenRandomBoxInfo.ItemInfoList.Count == 1)
		{
			DragablePanel.gameObject.SetActive(IsMultipleItem);
			RandomOneItemPanel.gameObject.SetActive(!IsMultipleItem);

			InRandomBoxItemInfo rbInfo = this.OpenRandomBoxInfo.ItemInfoList[0];

			// ==> 한장짜리에도 설정해줘야 한다아아아아!!!!
			if(DataTable.Instance.m_mapItemPilotCardData.ContainsKey(rbInfo.ItemIndex) == true)
			{
				// Marks that pilot card data must be refreshed once the presentation ends.
				bContainPilotCard = true;
			}

			RandomBoxResultItem resultItem = RandomOneItem.GetComponent<RandomBoxResultItem>();
			if(resultItem != null)
			{
				resultItem.SetResultInfo(rbInfo, ref GlobalMessageBuffer);
			}
		}
		else
		{
			LogManager.ShowLogWarning("---------Exception----------");
		}
	}

	/// <summary>
	/// Builds one entry per frame: it loads the prefab, parents it under the grid at unit scale and
	/// the origin, and fills it. It then repositions the grid and refreshes the panel so the scroll
	/// view fits the new child.
	/// </summary>
	IEnumerator SetRandomBoxResultList ()
	{
		foreach (InRandomBoxItemInfo rbInfo in this.OpenRandomBoxInfo.ItemInfoList)
		{

			// 리소스 받아서 Instantiate
			Object RandomResultItemItemRes = Resources.Load("RandomBoxResultItem");
			
			// 생성
			GameObject _RandomResultItem = (GameObject)Instantiate(RandomResultItemItemRes
			                                                       ,Vector3.zero
			                                                       ,Quaternion.identity);
			
			// 생성된 아이템 스크롤뷰그리드에 삽입
			RandomBoxResultItem RandomResultItemScript = _RandomResultItem.GetComponent<RandomBoxResultItem>();
			_RandomResultItem.transform.parent = RandomBoxResultGrid.gameObject.transform;
			_RandomResultItem.transform.localScale = Vector3.one;
			_RandomResultItem.transform.localPosition = Vector3.zero;
			RandomResultItemScript.SetResultInfo(rbInfo , ref GlobalMessageBuffer);

			if(DataTable.Instance.m_mapItemPilotCardData.ContainsKey(rbInfo.ItemIndex) == true)
			{
				bContainPilotCard = true;
			}

			if(null != RandomBoxResultGrid)
			{
				RandomBoxResultGrid.Reposition();
			}
			
			if(null != DragablePanel.panel)
			{
				DragablePanel.panel.Refresh();
			}
			
			yield return null;
		}
    }

	void ClearRandomList ()
	{
		// Unity destroys objects at the end of the frame, so the child count and indices stay
		// valid while this loop runs.
		for (int i = 0, max = RandomBoxResultGrid.gameObject.transform.childCount; i < max; i++)
		{
			Transform child = RandomBoxResultGrid.gameObject.transform.GetChild(i);
			if (child)
			{
				Object.DestroyObject(child.gameObject);
			}
		}
	}

	IEnumerator PlayRandomBoxProduct ()
	{
		ResultPanel.gameObject.SetActive(false);
		ProductPanel.gameObject.SetActive(true);
		goTouchLock.gameObject.SetActive(false);

		// Hiding an open mail window sets bIsMail so that Hide can reopen it.
		if (GameManager.Instance.MainUI.MailUI)
		{
			bIsMail = true;

			GameManager.Instance.MainUI.MailUI.Hide();
		}

		bool bIsSkip = false;

		RandomBoxProduct RandomBoxProductScript = goOpenProduct.GetComponent<RandomBoxProduct>();
		RandomBoxProductScript.Show(this.OpenRandomBoxInfo.RandomBoxItemIndex);

		AnimationCallbackEffect CallbackScript = GameManager.Instance.MainUI.Main3DUI.RandomBoxObj.GetComponent<AnimationCallbackEffect>();
		// Waits until the box animation reports it has finished or the product reports a skip;
		// IsSkip is read again after the loop in case it was set on the last frame.
		while(CallbackScript.HasPlayFinished == false)
		{
			bIsSkip = RandomBoxProductScript.IsSkip;

			if (bIsSkip)
				break;

			yield return null;
		}

		bIsSkip = RandomBoxProductScript.IsSkip;
		LogManager.ShowLogWarning("Skip : " + bIsSkip.ToString());

		RandomBoxProductScript.Hide();

		// 강화 연출 부분
		if (bIsSkip == false)
		{
			for (int i = 0; i < this.OpenRandomBoxInfo.ItemInfoList.Count; ++i)
			{
				if (bIsSkip)
					break;

				// Only enchanted skins get the enchant window; fighterindex stays 0 when the
				// skin's first fighter index is not in the fighter table.
				if (this.OpenRandomBoxInfo.ItemInfoList[i].IsEnchanted == true && DataTable.Instance.m_AllSkinData.ContainsKey(this.OpenRandomBoxInfo.ItemInfoList[i].ItemIndex) == true)
				{
					InRandomBoxItemInfo RandomBoxItem = new InRandomBoxItemInfo();
					RandomBoxItem = this.OpenRandomBoxInfo.ItemInfoList[i];

					int fighterindex = 0;
					if (DataTable.Instance.m_mapItemFighter.ContainsKey(DataTable.Instance.m_AllSkinData[RandomBoxItem.ItemIndex].SkinUseFighterIndex1))
					{
						fighterindex = DataTable.Instance.m_AllSkinData[RandomBoxItem.ItemIndex].SkinUseFighterIndex1;
					}

					GameManager.Instance.MainUI.StartEnchantWindowUI(true
					                                                 , fighterindex
					                                                 , RandomBoxItem.ItemIndex
					                                                 , RandomBoxItem.EnchantLvBegin
					                                                 , RandomBoxItem.EnchantLvEnd
					                                                 , RandomBoxItem.EnchantExpBegin
					                                                 , RandomBoxItem.EnchantExpEnd);

					while (GameManager.Instance.MainUI.EnchantWindowPopup && !GameManager.Instance.MainUI.EnchantWindowPopup.EnchantComplete)
					{
						if (bIsSkip)
							break;

						yield return null;
					}

					if (GameManager.Instance.MainUI.EnchantWindowPopup)
					{
						// The window's own skip flag decides whether the remaining enchant windows
						// and the pilot card animations are played.
						bIsSkip = GameManager.Instance.MainUI.EnchantWindowPopup.EnchantSkip;
						GameManager.Instance.MainUI.EnchantWindowPopup.Hide();
					}

					yield return null;
				}
			}
		}

		if (GameManager.Instance.MainUI.EnchantWindowPopup)
		{
			GameManager.Instance.MainUI.EnchantWindowPopup.Hide();
		}

		// 파일럿 카드 애니메이션
		if (bIsSkip == false)
		{
			for (int i = 0; i < this.OpenRandomBoxInfo.ItemInfoList.Count; ++i)
			{
				if (bIsSkip)
					break;

				// Cards whose data is missing, or that fail CheckValid, are passed over; the
				// animation popup's IsSkip ends the remaining animations.
				if (this.OpenRandomBoxInfo.ItemInfoList[i].IsPilotCardData && DataTable.Instance.m_mapItemPilotCardData.ContainsKey(this.OpenRandomBoxInfo.ItemInfoList[i].PilotData.Index))
				{
					ReceviedPilotCardInfo recvPCardInfo = new ReceviedPilotCardInfo();
					recvPCardInfo = this.OpenRandomBoxInfo.ItemInfoList[i].PilotData;

					if (!PilotCardAnimationPopUpUI.CheckValid(ref recvPCardInfo))
					{
						continue;
					}

					GameManager.Instance.MainUI.StartPilotCardAnimation(recvPCardInfo);

					while (GameManager.Instance.MainUI.PilotCardAniUI && !GameManager.Instance.MainUI.PilotCardAniUI.IsComplete)
					{
						if (bIsSkip)
							break;

						yield return null;
					}

					if (GameManager.Instance.MainUI.PilotCardAniUI)
					{
						bIsSkip = GameManager.Instance.MainUI.PilotCardAniUI.IsSkip;
						GameManager.Instance.MainUI.PilotCardAniUI.Hide();
					}

					yield return null;
				}
			}
		}

		if (GameManager.Instance.MainUI.PilotCardAniUI)
		{
			GameManager.Instance.MainUI.PilotCardAniUI.Hide();
		}

		// Animation order is worked out for every valid pilot card, even after a skip, between the
		// lock and unlock calls.
		PilotCardAnimationPopUpUI.LockForCollection();
		for (int i = 0; i < this.OpenRandomBoxInfo.ItemInfoList.Count; ++i)
		{
			if (this.OpenRandomBoxInfo.ItemInfoList[i].IsPilotCardData && DataTable.Instance.m_mapItemPilotCardData.ContainsKey(this.OpenRandomBoxInfo.ItemInfoList[i].PilotData.Index))
			{
				ReceviedPilotCardInfo recvPa = new ReceviedPilotCardInfo();
				recvPa = this.OpenRandomBoxInfo.ItemInfoList[i].PilotData;

				if (!PilotCardAnimationPopUpUI.CheckValid(ref recvPa))
				{
					continue;
				}

				PilotCardAnimationPopUpUI.CaculateAnimationOrder(recvPa);
			}
		}
		PilotCardAnimationPopUpUI.UnLockForCollection();

		if (bContainPilotCard == true)
		{
			bContainPilotCard = false;
			// The refresh runs once per opening, because the flag is reset first.
			GameManager.Instance.RefreshPilotCardByServerManager();
		}

		// Only at this point is the result panel shown and the touch lock object enabled.
		goTouchLock.gameObject.SetActive(true);
		ProductPanel.gameObject.SetActive(false);
		ResultPanel.gameObject.SetActive(true);

		yield return null;
	}
}
