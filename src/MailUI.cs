/*
 * Runs the inbox popup. It clears and rebuilds the mail list from DataTable.m_MsgData after a
 * refresh request, and sends claim requests for one message or all of them. Callbacks such as
 * OnGetAllGift, OnGetIndividualGift, EnchantFighterItem, SetupPilotCardAnimation and SetupMailList
 * only store arguments and set a flag. Update then clears each flag and runs the matching handler
 * on the next frame. getMSGProcessing blocks new claims from the moment one is sent until
 * OnSetupMailList finishes. Both gift-result handlers restart the refresh through StartMailUI.
 */
using UnityEngine;
using System.Collections;

public class MailUI : MonoBehaviour {
	public UIPanel Panel;
	public UIDraggablePanel DraggablePanel;
	public UIGrid ListViewGridUI;
	public UICheckbox MailTabUI;
	public UICheckbox RecordTabUI;
	public UILabel Title;
	public UILabel UnderNoticeText;
	public UIButton ReceiveAllButton;
	public UISprite ReceiveAllButtonSprite;
	public UILabel NoticeText;
	public UIScrollBar ListViewScrollBar;  
	
	public string AppointBattleTargetID;
	public string AppointBattleTargetNickName;
	public bool   AppointBattleflag;
			
	public bool GameObjectActivity  = false;
	/// <summary>
	/// Set by ReceiveAllMail and ReceiveMail. Cleared at the end of OnSetupMailList and in Show.
	/// MailListViewItem also reads it before starting a claim.
	/// </summary>
	public bool getMSGProcessing = false;
	
	public bool MailUIPopUpShow = false;
	
	/// <summary>
	/// Deferred-work flags, each set by a callback and consumed once by Update. Show clears all of
	/// them.
	/// </summary>
	private bool bSetupMailList = false;
	private bool bOnGetAllGift  = false;
	private bool bOnGetIndividualGift = false;
	private bool b0nEnchantFighterItem   = false;
	private bool bOnPilotCardAnimation = false;
	
	/// <summary>
	/// Arguments stored by EnchantFighterItem until OnEnchantFighterItem uses them.
	/// </summary>
	private int SkinIndex = 0;
	private int PrevSkinLevel = 0;
	private int CurrSkinLevel = 0;
	private int PrevSkinExp = 0;
	private int CurrSkinExp = 0;
	
	/// <summary>
	/// Held between SetupPilotCardAnimation and OnPilotCardAnimation, then set back to null once
	/// consumed.
	/// </summary>
	private ReceviedPilotCardInfo mRecvPilotCardInfo = null;
	
	/// <summary>
	/// Result code from the latest gift callback. Both result handlers branch on the values 1 and
	/// 2.
	/// </summary>
	private int state = 0;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Forces a fixed bar size every frame. The scrollbar's colliders are disabled when there
		// are five or fewer messages: 5 messages leaves it undraggable, 6 makes it draggable.
		if(ListViewScrollBar) 
		{
		    if(ListViewScrollBar.barSize != 0.2f) 
			{
			    ListViewScrollBar.barSize = 0.2f;
			}
			
			if(DataTable.Instance.m_MsgData.Count <= 5) 
			{
				ListViewScrollBar.background.collider.enabled = false;
				ListViewScrollBar.foreground.collider.enabled = false;
			} 
			else 
			{
				ListViewScrollBar.background.collider.enabled = true;
				ListViewScrollBar.foreground.collider.enabled = true;
			}
		}
		
		// Each flag is cleared before its handler runs. A handler that raises its flag again
		// therefore schedules just one more run on the next frame.
		if(bSetupMailList) 
		{
			bSetupMailList = false;
			StartCoroutine(OnSetupMailList());
		}

		if(bOnGetAllGift) 
		{
			bOnGetAllGift = false;
			OnGetAllGiftResult();
		}

		if(bOnGetIndividualGift) 
		{
			bOnGetIndividualGift = false;
			OnbOnGetIndividualGiftResult();
		}
		
		if(b0nEnchantFighterItem) 
		{
			b0nEnchantFighterItem = false;
			OnEnchantFighterItem();
		}
		
		if(bOnPilotCardAnimation == true) 
		{
			bOnPilotCardAnimation = false;
			OnPilotCardAnimation();
		}
	}

	/// <summary>
	/// Awake only sets the title, tabs and notice texts. The rows are filled later through Show,
	/// StartMailUI and the refresh response.
	/// </summary>
	public void Awake() {
		ShowMailList();
	}

	/// <summary>
	/// Clears the processing lock and all pending flags so that callbacks left over from an earlier
	/// showing do not fire, then starts a fresh refresh.
	/// </summary>
	public void Show() {
		GameObjectActivity = true;
		gameObject.SetActive(true);

		MailUIPopUpShow = true;
		
		getMSGProcessing  = false;
		bSetupMailList    = false;
		bOnGetAllGift     = false;
		bOnGetIndividualGift = false;
		b0nEnchantFighterItem = false;
		
		bOnPilotCardAnimation = false;

		StartMailUI();

		BackButtonManager.Register ((int)SCENE_ID.MAIL, this);
	}

	/// <summary>
	/// Stops coroutines started on this component, including the list builder, then destroys the
	/// whole object immediately.
	/// </summary>
	public void Hide() {
		MailUIPopUpShow  = false;
		
		StopAllCoroutines ();

		GameObjectActivity       = false;

		gameObject.SetActive(false);
		
	    DestroyImmediate(gameObject);
	}

	public void ShowMailList() {
		Title.text = string.Format(StringDictionary.GetString(1061));
		
		if (MailTabUI)
		{
			MailTabUI.isChecked = true;
		}
		if (RecordTabUI)
		{
			RecordTabUI.isChecked = false;
		}
		
		if (ReceiveAllButton)
		{
			ReceiveAllButton.gameObject.SetActive(true);
		}
		
		if (NoticeText)
		{
			NoticeText.gameObject.SetActive(true);
			NoticeText.text = string.Format(StringDictionary.GetString(1035));
		}
		
		if (UnderNoticeText)
		{
			string UnderNoticeStr = string.Empty;
			if(StringDictionary.IsContain(1079) == true) 
			{
			    UnderNoticeStr = StringDictionary.GetString(1079);
			}
			UnderNoticeText.text = UnderNoticeStr;
		}
	}

	/// <summary>
	/// With messages present, takes the processing lock and requests every gift; the lock holds
	/// until a result triggers a refresh. With none, it only greys out the button.
	/// </summary>
	public void ReceiveAllMail() {
		if(getMSGProcessing == true) {
            return;
		}
				
		if (DataTable.Instance.m_MsgData.Count > 0)
		{
			CrittercismInit.SetLeaveBreadcrumb("Inbox _ Receiving all Item");
			
			getMSGProcessing  = true;
			
			ServerManager.Instance.GetGift();
		} 
		else 	
		{
			if (ReceiveAllButton)
			{
				ReceiveAllButtonSprite.spriteName = "hangar_btn_gray_n3";
			}
		}
	}
		
	/// <summary>
	/// The lock is taken before either request. Random-box items request their detail instead of a
	/// direct claim.
	/// </summary>
	public void ReceiveMail(int index, Msgdata m_msgdata) {
		if(getMSGProcessing == true) {
            return;
		}
		
		getMSGProcessing = true;
		
		if (DataTable.Instance.m_mapRandomBoxItemInnerShop.ContainsKey(index) == true)
		{
			ServerManager.Instance.RandomBoxDetailInfo(index, m_msgdata);
		}
		else
		{
			ServerManager.Instance.IndividualGetGift(m_msgdata);
		}
	}

	/// <summary>
	/// The child count is read once up front. Destroy takes effect at the end of the frame, so
	/// child indexes stay valid throughout the loop.
	/// </summary>
	public void ClearAllMail() {
		if (ListViewGridUI)
		{
            for (int i = 0, imax = ListViewGridUI.gameObject.transform.childCount ; i < imax ; ++i)
			{
				Transform child = ListViewGridUI.gameObject.transform.GetChild(i);
				
				if (child)
				{
					DestroyObject(child.gameObject);
				}
			}
		}
	}

	/// <summary>
	/// Greys the button, empties the list and shows the communication overlay before requesting a
	/// refresh. OnSetupMailList hides that overlay later.
	/// </summary>
	public void StartMailUI() {
		LogManager.ShowLog("StartMailUI()");
		if (ReceiveAllButton)
		{
			ReceiveAllButtonSprite.spriteName = "hangar_btn_gray_n3";
		}

		ClearAllMail();
		
		
		//서버통신창 생성
		GameManager.Instance.MainUI.ServerCommunicationUI.Show(StringDictionary.GetString("관제탑과통신중입니다"));
		
		ServerManager.Instance.MsgRefresh();
	}
	
	/// <summary>
	/// Only sets a flag; Update starts the building coroutine on the next frame.
	/// </summary>
	public void SetupMailList() 
	{
	    bSetupMailList = true;
	}

	/// <summary>
	/// Adds one row per frame. Each row gets its message, is parented under the grid at unit scale,
	/// is filled, and the grid is repositioned. widgetsAreStatic is switched off while rows are
	/// added and restored afterwards. When the coroutine runs to completion, including the empty
	/// case, it hides the overlay and releases the processing lock.
	/// </summary>
	IEnumerator OnSetupMailList() {
		GameManager.Instance.DisplayLog("OnSetupMailList()");
		
		System.Collections.Generic.List<Msgdata> getMsgDic = DataTable.Instance.m_MsgData;

		if(getMsgDic.Count > 0)
		{
			if (ReceiveAllButton)
			{
				ReceiveAllButtonSprite.spriteName = "hangar_btn_blue_n3";
			}
			
			if (ListViewGridUI)
			{
				var widgetsAreStatic = Panel.widgetsAreStatic;
				Panel.widgetsAreStatic = false;
				
				Vector3 unitScale;
				
				unitScale = new Vector3();
				unitScale.x = unitScale.y = unitScale.z = 1.0f;
				
				Object mailListViewItemResource = Resources.Load("MailListViewItem");
				
				foreach (Msgdata msg in getMsgDic)
				{
					GameObject mailListViewItem = (GameObject)Instantiate(mailListViewItemResource, new Vector3(), Quaternion.identity);
					
					MailListViewItem mailListViewItemScript = mailListViewItem.GetComponent<MailListViewItem>();
					mailListViewItemScript.m_msgdata = msg;
					
					LogManager.ShowLog("msg:" + msg.type);
					
					mailListViewItem.transform.parent = ListViewGridUI.gameObject.transform;			//Grid값
					mailListViewItem.transform.localScale    = unitScale;
					mailListViewItem.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
					
					mailListViewItemScript.SetMailListItem();
					
					ListViewGridUI.Reposition();
					Panel.Refresh();
					
					yield return null;
				}
				
				ListViewGridUI.Reposition();
				Panel.Refresh();
				
				Panel.widgetsAreStatic = widgetsAreStatic;
				
				yield return null;
			}
		}
		else
		{
			if (ReceiveAllButton)
			{
				ReceiveAllButtonSprite.spriteName = "hangar_btn_gray_n3";
			}
		}
			
        GameManager.Instance.MainUI.ServerCommunicationUI.Hide();
        getMSGProcessing = false;
    }
	
	public void Close() {
		GameManager.Instance.MainUI.CloseMailPopUpUI();
	}

	public void CloseButton() {
        BackButtonManager.OnHide();
		
        GameManager.Instance.MainUI.CloseMailPopUpUI();
	}

	/// <summary>
	/// Records the state and defers handling to Update.
	/// </summary>
	public void OnGetAllGift(int _state) 
	{
	    LogManager.ShowLog("MailUI::OnGetAllGift("+_state.ToString()+")");

		bOnGetAllGift = true;
		state = _state;
	}
	
	/// <summary>
	/// Records the state and defers handling to Update.
	/// </summary>
	public void OnGetIndividualGift(int _state) 
	{
	    LogManager.ShowLog("MailUI::OnGetIndividualGift()");
	    
		bOnGetIndividualGift = true;
		state = _state;
	}
	
	/// <summary>
	/// State 1 shows the success popup only while messages are still listed, and state 2 shows the
	/// cannot-hold popup. The list is refreshed in every case.
	/// </summary>
	void OnGetAllGiftResult()
	{
	    LogManager.ShowLog("MailUI::OnGetAllGiftResult()");
	    //전부 받기..
	    System.Collections.Generic.List<Msgdata> Msgdatalist  = new System.Collections.Generic.List<Msgdata>();
		Msgdatalist = DataTable.Instance.m_MsgData;
		
	    if(state == 1) 
		{
		    if (Msgdatalist.Count > 0)
			{
			    GameManager.Instance.MainUI.StartSmallopupUI(string.Empty , StringDictionary.GetString(13202), false);
			    GameManager.Instance.DisplayLog("DataTable.Instance.m_MsgData.Count > 0");
			}			
		}		
		else if(state == 2) 
		{
		    GameManager.Instance.MainUI.StartSmallopupUI(string.Empty , StringDictionary.GetString("더이상보유할수없는아이템이있어보상을받을수없습니다"), false);
		}
		
		StartMailUI();
	}

	
	/// <summary>
	/// State 1 shows no popup, and state 2 shows the cannot-hold popup. The list is refreshed
	/// either way.
	/// </summary>
	void OnbOnGetIndividualGiftResult() {
		GameManager.Instance.DisplayLog( "OnbOnGetIndividualGiftResult()" );
		
		if(state == 1) 
		{		
		}
		else if(state == 2) 
		{
         	GameManager.Instance.MainUI.StartSmallopupUI(string.Empty , StringDictionary.GetString("더이상보유할수없는아이템이있어보상을받을수없습니다"), false);
		}
				
		StartMailUI();
	}
	
	/// <summary>
	/// Stores the skin enchant result for OnEnchantFighterItem to use on the next frame.
	/// </summary>
	public void EnchantFighterItem(int Skinindex_, int PrevLevel_, int CurrLevel_, int PrevExp_, int CurrExp_)
	{
		b0nEnchantFighterItem = true;
		
		SkinIndex = Skinindex_;
		
		PrevSkinLevel = PrevLevel_;
		CurrSkinLevel = CurrLevel_;
		
		PrevSkinExp = PrevExp_;
		CurrSkinExp = CurrExp_;
	}
	
	/// <summary>
	/// Opens the enchant window for the skin's first listed fighter, then zeroes the stored values.
	/// If that fighter is not in the table, it returns early and leaves the stored values
	/// unchanged.
	/// </summary>
	public void OnEnchantFighterItem()
	{
		if(DataTable.Instance.m_AllSkinData.ContainsKey(SkinIndex)) 
		{
			int itemIndex = 0;
			
			if(DataTable.Instance.m_mapItemFighter.ContainsKey(DataTable.Instance.m_AllSkinData[SkinIndex].SkinUseFighterIndex1)) 
			{
				itemIndex = DataTable.Instance.m_AllSkinData[SkinIndex].SkinUseFighterIndex1;
				LogManager.ShowLogWarning("OnEnchantFighterItem()_fighterindex : "+ itemIndex);
			}
			else 
			{
				return;
			}
			
			GameManager.Instance.MainUI.StartEnchantWindowUI(true, itemIndex, SkinIndex, PrevSkinLevel, CurrSkinLevel, PrevSkinExp, CurrSkinExp);
		
			SkinIndex     = 0;
		
			PrevSkinLevel = 0;
		    CurrSkinLevel = 0;
		
		    PrevSkinExp   = 0;
		    CurrSkinExp   = 0;
		}
	    else 
		{
			SkinIndex     = 0;
		
			PrevSkinLevel = 0;
		    CurrSkinLevel = 0;
		
		    PrevSkinExp   = 0;
		    CurrSkinExp   = 0;
		}
	}
	
	/// <summary>
	/// Stores the card info and asks GameManager to refresh pilot cards at once. The animation
	/// itself starts on the next Update.
	/// </summary>
	public void SetupPilotCardAnimation(ReceviedPilotCardInfo recvPCardInfo) 
	{
	    bOnPilotCardAnimation = true;
		
		mRecvPilotCardInfo = recvPCardInfo;
		
		GameManager.Instance.RefreshPilotCardByServerManager();
	}
	
	/// <summary>
	/// The animation order is calculated between the collection lock and unlock calls. The stored
	/// info is cleared whether or not the card exists in the table.
	/// </summary>
	public void OnPilotCardAnimation() 
	{
	    if(mRecvPilotCardInfo != null)
		{
		    if(DataTable.Instance.m_mapItemPilotCardData.ContainsKey(mRecvPilotCardInfo.Index))
			{
				GameManager.Instance.MainUI.StartPilotCardAnimation(mRecvPilotCardInfo);
				PilotCardAnimationPopUpUI.LockForCollection();
				PilotCardAnimationPopUpUI.CaculateAnimationOrder(mRecvPilotCardInfo);
				PilotCardAnimationPopUpUI.UnLockForCollection();

				mRecvPilotCardInfo = null;
			}
			else 
			{
				mRecvPilotCardInfo = null;
			}
		}
	}
}
