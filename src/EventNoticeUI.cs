/*
 * Shows event notices from m_EventData one at a time, walking integer keys upward from 0, in a
 * panel with a title, a text body or downloaded image, a link button and a navigation label. Show
 * first decides whether to appear based on the day of the stored skip, then resets the cursor and
 * calls ShowNoticeContents. Each later call to ShowNoticeContents advances to the next present
 * key, and running past the end closes and destroys the object. Image notices start a coroutine
 * that waits for the texture before enabling the confirm button.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class EventNoticeUI : MonoBehaviour {
	
	public bool GameObjectActivity;
	/// <summary>
	/// Next key ShowNoticeContents will try; CurrentFocuingIndex keeps the key currently on screen.
	/// </summary>
	private int ContentsCount;
	private int displayCount;
	private int CurrentFocuingIndex;
	public Dictionary<int, EventData> m_EventData = new Dictionary<int, EventData>();
	public UILabel NoticeTitleLabel;
	public UITexture MainNoticeTexture;
	public UILabel MainNoticeLabel;
	public UILabel NavigationLabel;
	public UIButton ContentsLinkButton;
	public UIButton ConfirmButton;
	public UICheckbox Notice_CheckBox;
	public UIDraggablePanel DraggablePanel;
	public UIGrid ListViewGridUI;
	public UIPanel panel;
	bool DownloadingTextureProcess;
	bool IsNoticeSkip;
				
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}	                                              	
	
	/// <summary>
	/// Runs once per frame while an image notice loads. When MainNoticeTexture has a texture, it
	/// hides the server communication UI and shows the confirm button and texture; if the focused
	/// key is absent, it only shows the confirm button. Either case clears
	/// DownloadingTextureProcess, which ends the loop.
	/// </summary>
	IEnumerator CheckDownloadingTextureProcess()
	{
		while(DownloadingTextureProcess)
		{
			if(m_EventData.ContainsKey(CurrentFocuingIndex))
			{
				if(MainNoticeTexture.mainTexture != null)
				{
					GameManager.Instance.HideServerCommunicationUI();
				
					if(ConfirmButton)
						ConfirmButton.gameObject.SetActive(true);

					if(MainNoticeTexture)
						MainNoticeTexture.gameObject.SetActive(true);

					DownloadingTextureProcess = false;
				}
				else
				{
					yield return null;
				}
			}
			else
			{
				if(ConfirmButton)
					ConfirmButton.gameObject.SetActive(true);

				DownloadingTextureProcess = false;
			}
		}
	}
			
	public void Show (bool IgnoreConfirm = false) {

		GameManager.Instance.Confirm.ConfirmAllEventNoticecontents = true;
		
		// SkipEventAlarm is read as seconds from a base of 1970-01-01 09:00; for example, 86400
		// gives 1970-01-02 09:00, and only its date is compared with the server's.
		DateTime dt = DateTime.Parse("1970-01-01 09:00:00");
		dt = dt + TimeSpan.FromSeconds(PlayerInfomation.Instance.SkipEventAlarm);
		DateTime NowTime = ServerManager.Instance.GetServerTime();

		DateTime day01 = new DateTime(dt.Year , dt.Month, dt.Day, 0, 0, 0);
		DateTime day02 = new DateTime(NowTime.Year , NowTime.Month, NowTime.Day, 0, 0, 0);

		if(IgnoreConfirm)
		{
			if(Notice_CheckBox)
				Notice_CheckBox.gameObject.SetActive(false);
		}
		else
		{
			// Without IgnoreConfirm, a skip stored for the current server day suppresses the
			// popup; ConfirmAllEventNoticecontents has already been set by then.
			if(day02 == day01)
			{
				return;
			}
			else
			{
				if(Notice_CheckBox)
					Notice_CheckBox.gameObject.SetActive(true);
			}
		}


	
		ContentsCount = 0;
	
		if(MainNoticeTexture)
			MainNoticeTexture.mainTexture = null;
	
		CurrentFocuingIndex = 0;
		DownloadingTextureProcess = false;
		displayCount = 0;
		GameObjectActivity = true;
		IsNoticeSkip = false;
		this.ShowNoticeContents();
		BackButtonManager.Register(QueueType.EventNoticeUI,this);
	}
	
	public void Close () {
		GameObjectActivity = false;
		gameObject.SetActive(false);
	}
	public void Hide(){
		BackButtonManager.OnHide();
		GameObjectActivity = false;
		gameObject.SetActive( false );
	}
	public void ContentsLink () {
		// 컨텐츠 링크하면 해당 링크로 이동하는 처리
		
		
		if(m_EventData.ContainsKey(CurrentFocuingIndex))
		{
			if(m_EventData[CurrentFocuingIndex].TargetURL != "none")
			{
				Application.OpenURL(m_EventData[CurrentFocuingIndex].TargetURL);
			}
		}
		else
		{
			GameManager.Instance.DisplayLog(" m_EventData Don't have CurrentFocuingIndex");
		}
	}
	
	/// <summary>
	/// widgetsAreStatic is lifted while widgets change and restored only after a notice is
	/// displayed.
	/// </summary>
	public void ShowNoticeContents()
	{
		LogManager.ShowLog("ShowNoticeContents()");
		bool restrict = panel.widgetsAreStatic;
		panel.widgetsAreStatic = false;
	
		MainNoticeTexture.mainTexture = null;

		if(ConfirmButton)
			ConfirmButton.gameObject.SetActive(false);
	
		if(m_EventData.ContainsKey(ContentsCount))
		{
			if(m_EventData[ContentsCount].NoticeType == "text")
			{
				gameObject.SetActive(true);
				MainNoticeLabel.gameObject.SetActive(true);
				MainNoticeTexture.gameObject.SetActive(false);
				ContentsLinkButton.gameObject.SetActive(false);
				
				if(ConfirmButton)
					ConfirmButton.gameObject.SetActive(true);

				NoticeTitleLabel.text = m_EventData[ContentsCount].EventName.Get();
				MainNoticeLabel.text = m_EventData[ContentsCount].NoticeContent.Get();
				CurrentFocuingIndex = ContentsCount;
			}
			else if(m_EventData[ContentsCount].NoticeType == "url")
			{
				gameObject.SetActive(true);
				MainNoticeLabel.gameObject.SetActive(false);
				MainNoticeTexture.gameObject.SetActive(true);
				ContentsLinkButton.gameObject.SetActive(true);
				NoticeTitleLabel.text = m_EventData[ContentsCount].EventName.Get();
				DownloadingTextureProcess = true;
				GameManager.Instance.LoadUITextureFromURL(m_EventData[ContentsCount].NoticeContent.Get(),MainNoticeTexture,false,true);
				StartCoroutine(CheckDownloadingTextureProcess());
				CurrentFocuingIndex = ContentsCount;
			}
			else
			{
				// An unknown NoticeType closes the popup without advancing the cursor or
				// destroying the object.
				StopAllCoroutines();
				GameObjectActivity = false;
				gameObject.SetActive(false);
				BackButtonManager.OnHide();
				
				return;
			}
			
			displayCount++;
			NavigationLabel.text = displayCount + " / " + m_EventData.Count;
			ContentsCount++;
			
			if(ListViewGridUI)
				ListViewGridUI.Reposition();
			
			if(panel)
			{
				panel.Refresh();
				panel.widgetsAreStatic = restrict;
			}
		}
		else if(ContentsCount > m_EventData.Count)
		{
			StopAllCoroutines();
			GameObjectActivity = false;
			gameObject.SetActive(false);
			BackButtonManager.OnHide();
			DestroyObject(gameObject);	
			
			// The skip toggle only takes effect here, when the whole sequence ends.
			if(IsNoticeSkip)
				ServerManager.Instance.EventSkipAlarm();
		}
		else
		{
			ContentsCount++;
			ShowNoticeContents();
		}
	}
	
	/// <summary>
	/// Flips on each call, so an even number of toggles leaves skipping off.
	/// </summary>
	public void OnEventNoticeSkip() {
		IsNoticeSkip = !IsNoticeSkip;
	}
}
