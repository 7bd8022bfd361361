/*
 * Shows a sequence of server-supplied notices, one per step, as text or as an image loaded from a
 * URL, then closes and destroys itself. Show first checks whether the player skipped notices on
 * the current server date, then resets the counters and calls ShowNoticeContents. Each
 * ShowNoticeContents call shows the entry at the next integer key, skipping missing keys, and
 * closes once the key passes the largest notice Number. For URL entries, a coroutine keeps the
 * confirm button disabled until the texture arrives.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class NoticeUI : MonoBehaviour {
	
	public UILabel NoticeTitleLabel;
	public UITexture MainNoticeTexture;
	public UILabel MainNoticeLabel;
	public UILabel NavigationLabel;
	public UIButton ContentsLinkButton;
	public UIButton ConfirmButton;
	public UIDraggablePanel DraggablePanel;
	public UIGrid ListViewGridUI;
	public UIPanel panel;

	/// <summary>
	/// Keyed by integers that ShowNoticeContents walks upward from 0; it is emptied whenever the
	/// panel closes.
	/// </summary>
	public Dictionary<int, NoticeData> m_NoticeData = new Dictionary<int, NoticeData>();
	
	public bool GameObjectActivity = false;
	
	/// <summary>
	/// Next dictionary key ShowNoticeContents will try; it is incremented after each shown or
	/// skipped key.
	/// </summary>
	private int ContentsCount = 0;
	/// <summary>
	/// Largest NoticeData.Number, computed in Show; ShowNoticeContents closes the panel once
	/// ContentsCount passes it.
	/// </summary>
	private int ContentsMaxCount = 0;
	private int displayCount = 0;
	/// <summary>
	/// Key of the entry on screen, read by ContentsLink and by the texture-wait coroutine.
	/// </summary>
	private int CurrentFocuingIndex = 0;
	/// <summary>
	/// Keeps the coroutine loop running; it is cleared once the texture is present or the focused
	/// entry is gone.
	/// </summary>
	private bool DownloadingTextureProcess = false;

	private bool IsNoticeSkip = false;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Waits one frame at a time until MainNoticeTexture gets a texture, then hides the
	/// communication UI, re-enables confirm and shows the texture.
	/// </summary>
	IEnumerator CheckDownloadingTextureProcess()
	{
		while(DownloadingTextureProcess)
		{
			if(m_NoticeData.ContainsKey (CurrentFocuingIndex))
			{
				if(MainNoticeTexture.mainTexture != null)
				{
					GameManager.Instance.HideServerCommunicationUI();

					if(ConfirmButton){
						ConfirmButton.collider.enabled = true;
					}

					if(MainNoticeTexture){
						MainNoticeTexture.gameObject.SetActive(true);
					}


					DownloadingTextureProcess = false;
				}
				else
				{
					yield return null;
				}
			}
			else
			{
				// The focused entry is gone, so waiting would never end; confirm is re-enabled and
				// the loop stops.
				if(ConfirmButton){
					ConfirmButton.collider.enabled = true;
				}
				DownloadingTextureProcess = false;
			}
		}
	}

    public void Show()
    {
        // Shows nothing if SkipNoticeAlarm, read as seconds after a fixed base time, falls on the
        // same calendar date as the server time.
        BackButtonManager.Register(28, this);
        GameManager.Instance.Confirm.ConfirmAllNoticecontents = true;

        // 공지 확인 체크
        DateTime start = DateTime.Parse("1970-01-01 09:00:00");
        start = start.AddSeconds(PlayerInfomation.Instance.SkipNoticeAlarm);

        // 현재 시간
        DateTime Server_Curr = ServerManager.Instance.GetServerTime();
        
        // 날짜만 가져오자
        DateTime start_month_day = new DateTime(start.Year, start.Month, start.Day, 0, 0, 0);
        DateTime Server_Curr_month_day = new DateTime(Server_Curr.Year, Server_Curr.Month, Server_Curr.Day, 0, 0, 0);
        
        // Only dates are compared, so any time on the skip date returns here without resetting
        // counters or activating the panel.
        if(Server_Curr_month_day == start_month_day) 
        {
            return;
        }

		// For entries numbered 0, 2 and 5 this gives 5, so keys 0 through 5 are tried and key 6
		// closes the panel.
		ContentsMaxCount = 0;
		foreach (NoticeData data in m_NoticeData.Values)
		{
			if( ContentsMaxCount < data.Number )
				ContentsMaxCount = data.Number;
		}

		MainNoticeTexture.mainTexture = null;
		ContentsCount = 0;
		CurrentFocuingIndex = 0;
		DownloadingTextureProcess = false;
		displayCount =0;
		GameObjectActivity = true;
		IsNoticeSkip = false;
		ShowNoticeContents();


		if( ConfirmButton )
		{
			UISprite confirmTxtColor = ConfirmButton.GetComponentInChildren<UISprite>();
			if(confirmTxtColor)
			{
				confirmTxtColor.color = Color.white;
			}
		}
	}
	
	public void Close()
	{
		GameObjectActivity = false;
		gameObject.SetActive(false);
	}

	public void Hide()
	{
		GameObjectActivity = false;
		gameObject.SetActive(false);
		BackButtonManager.OnHide ();
	}
	
	//Communication
	public void ContentsLink()
    {
        if(m_NoticeData.ContainsKey (CurrentFocuingIndex))
        {
			GameManager.Instance.DisplayLog( " ContentsLink("+m_NoticeData[CurrentFocuingIndex].Link+")" );

            // The literal "none" marks an entry with no link.
            if ( m_NoticeData[CurrentFocuingIndex].Link != "none" )
                Application.OpenURL(m_NoticeData[CurrentFocuingIndex].Link);
        }
		else
		{
			GameManager.Instance.DisplayLog( " m_NoticeData Don't have CurrentFocuingIndex" );
		}
	}
	

	
	/// <summary>
	/// Shows one entry per call. Example with keys {0,2} and max 2: the first call shows 0 and sets
	/// the count to 1; the next call misses key 1, recurses and shows 2; the third call finds 3
	/// &gt; 2 and closes.
	/// </summary>
	public void ShowNoticeContents()
    {
		bool IsOriginalStatic = panel.widgetsAreStatic;
		// Static widgets are unfrozen so the new label and texture take effect; the original
		// setting is restored after the refresh below.
		panel.widgetsAreStatic = false;
		MainNoticeTexture.mainTexture = null;
		
		if(ConfirmButton){
			// Kept off until the entry is ready: text entries re-enable it at once, URL entries
			// through the coroutine.
			ConfirmButton.collider.enabled = false;
		}
		
        if (m_NoticeData.ContainsKey(ContentsCount))
        {
            if (m_NoticeData[ContentsCount].Type == "text")
            {
                this.gameObject.SetActive(true);
                MainNoticeLabel.gameObject.SetActive(true);
                MainNoticeTexture.gameObject.SetActive(false);
                ContentsLinkButton.gameObject.SetActive(false);
                NoticeTitleLabel.text = m_NoticeData[ContentsCount].Title.Get();
                MainNoticeLabel.text = m_NoticeData[ContentsCount].Contents.Get();

				if(ConfirmButton){
					ConfirmButton.collider.enabled = true;
				}
                CurrentFocuingIndex = ContentsCount;
            }
            else if (m_NoticeData[ContentsCount].Type == "url")
            {
                this.gameObject.SetActive(true);
                MainNoticeLabel.gameObject.SetActive(false);
                MainNoticeTexture.gameObject.SetActive(true);
                ContentsLinkButton.gameObject.SetActive(true);
                NoticeTitleLabel.text = m_NoticeData[ContentsCount].Title.Get();

				// The flag is set before the coroutine starts so its loop runs. The coroutine then
				// waits for LoadUITextureFromURL to fill MainNoticeTexture, whose texture was
				// cleared above.
				DownloadingTextureProcess = true;
				CurrentFocuingIndex = ContentsCount;
				StartCoroutine (CheckDownloadingTextureProcess());
				GameManager.Instance.LoadUITextureFromURL( m_NoticeData[ContentsCount].Contents.Get(), MainNoticeTexture, false, true);
            }
            else
            {
				// An unknown Type closes the panel without destroying it and without sending the
				// skip alarm.
				m_NoticeData.Clear();
				StopAllCoroutines();
                GameObjectActivity = false;
                gameObject.SetActive(false);
				BackButtonManager.OnHide ();
				return;
            }

			displayCount++;
			// The numerator counts shown entries and the denominator counts dictionary entries, so
			// gaps between keys do not affect it.
			NavigationLabel.text = displayCount+" / "+m_NoticeData.Count;
			ContentsCount++;
			if( ListViewGridUI ) 
			{
				ListViewGridUI.Reposition();
			}

			if( panel )
			{
				panel.Refresh();
				panel.widgetsAreStatic = IsOriginalStatic;
			}
        }
		else if ( ContentsCount > ContentsMaxCount )
        {
			// Past the last number: clears the data, hides and destroys the panel.
			m_NoticeData.Clear();
			StopAllCoroutines();
            GameObjectActivity = false;
            gameObject.SetActive(false);
			BackButtonManager.OnHide ();
			GameObject.DestroyObject( gameObject );

            // The skip choice is sent only here, after the last notice.
            if (IsNoticeSkip == true)
            {
                ServerManager.Instance.NoticeSkipAlarm();
            }

        }
        else
        {
            // Missing key below the maximum: skip it and try the next one in the same call.
            ContentsCount++;
            ShowNoticeContents();
        }
	}

    public void OnEventNoticeSkip()
    {
        // Each call flips the choice, so an even number of calls leaves it off.
        IsNoticeSkip = !IsNoticeSkip;
    }
}
