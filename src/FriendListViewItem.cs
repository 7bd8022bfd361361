/*
 * Represents one friend row in a scrolling list that hides its own widgets when scrolled away and
 * handles the invite button. Start measures the row against the enclosing draggable panel and
 * disables every child widget; Update then re-enables them once the row comes near the visible
 * area. InviteFriend checks a cooldown stored in nInviteTime and opens either a wait popup or the
 * invite popup, setting PopupUI.mFreindItem to this row in both cases.
 */
using UnityEngine;
using System.Collections;
using System;

public class FriendListViewItem : ListViewItem{

	
	public UITexture UserProfileImage;
	public UILabel UserNameLabelUI;
	public string UserNickname;
	public string UserID;
	public UIButton InviteButton;
	public UISprite InviteButtonImage;
	public UICheckbox InviteCheckButton;
	UIPanel DragPannel;
	Bounds DesiredBounds;
	bool IsRendering;
	public long nInviteTime = 0;
	
	/// <summary>
	/// Bounds are computed once here, in the panel's space, and reused every frame. Widgets start
	/// disabled until the first CheckBounds enables them.
	/// </summary>
	IEnumerator Start () { 
		UIDraggablePanel DraggableScrollbarPanel = NGUITools.FindInParents<UIDraggablePanel>(gameObject);
		if(DraggableScrollbarPanel != null)
		{
			DragPannel= DraggableScrollbarPanel.panel;
			DesiredBounds = NGUIMath.CalculateRelativeWidgetBounds(DragPannel.transform, transform );
		}
		foreach(UIWidget CurrentWidget in gameObject.GetComponentsInChildren<UIWidget>())
		{
			CurrentWidget.enabled = false;
		}
		yield return null;
	}

	
	// Update is called once per frame
	public void Update () {		
		CheckBounds();
	}
	
	/// <summary>
	/// Enables the children when the vertical offset needed to pull the row inside the panel's clip
	/// is no larger than the row's own height. For a row 80 tall, an offset of 50 keeps it drawn
	/// and an offset of 120 hides it. IsRendering keeps the widget loop from running every frame.
	/// </summary>
	public void CheckBounds()	{
		if(DragPannel!= null)
		{
			Vector3 constraint = DragPannel.CalculateConstrainOffset(DesiredBounds.min,DesiredBounds.max);
			if(Mathf.Abs(constraint.y) <= DesiredBounds.size.y)
			{
				if(IsRendering == false)
				{
					foreach(UIWidget CurrentWidget in gameObject.GetComponentsInChildren<UIWidget>())
					{
						CurrentWidget.enabled = true;
					}
					IsRendering = true;
				}
			}
			else
			{
				if(IsRendering == true)
				{
					foreach(UIWidget CurrentWidget in gameObject.GetComponentsInChildren<UIWidget>())
					{
						CurrentWidget.enabled = false;
					}
					IsRendering = false;
				}
			}
		}
	}

	
	public void InviteFriend() {
		LogManager.ShowLog("InviteFriend() _ " + this.UserID);
		if(this.UserID != PlayerInfomation.Instance.UserId) {
			if(this.UserID == string.Empty || this.UserID == null) {
				return;
			}

			bool bIsAlreadyInvited = true;
		
			// nInviteTime is read as seconds from a 1970-01-01 09:00 base and marks when inviting
			// becomes possible again; 0 means no cooldown.
			DateTime dt = DateTime.Parse("1970-01-01 09:00:00");
			dt = dt + TimeSpan.FromSeconds(nInviteTime);
			TimeSpan realOffset = dt - DateTime.Now;
			
			if(GameManager.Instance.EnableGameMessage)
			{
				GameManager.Instance.GameMessage += " - " + dt.ToString() + " : " + DateTime.Now.ToString();
				GameManager.Instance.GameMessage += "\n";
			}

			if(nInviteTime == 0)
			{
				bIsAlreadyInvited = false;
				// 초대받은적이 없는건 당연히 넘어가는구나.
				GameManager.Instance.GameMessage += " - IsAlreadyInvited : nInviteTime == 0 \n";
			}
			else
			{
				if(dt < DateTime.Now)
				{
					bIsAlreadyInvited = false;
					GameManager.Instance.GameMessage += " - bIsAlreadyInvited : dt < DateTime.Now \n";
				}
			}
		
			if(bIsAlreadyInvited)
			{
				GameManager.Instance.GameMessage += " Timespan : " + realOffset.TotalSeconds;
				if(realOffset.TotalSeconds >= 0)
				{
					string strRestTime = string.Empty;
					// Splits the remaining seconds: 90061 gives 1 day, 1 hour, 1 minute and 1
					// second. Seconds are printed only when day, hour and minute are all zero, so
					// 90061 shows the first three parts and 45 shows only seconds.
					int nDay = (int)realOffset.TotalSeconds / (60 * 60 * 24);
		
					int nHour 	= ((int)realOffset.TotalSeconds - (60 * 60 * 24 * nDay))/(60 * 60);
					int nMinute = ((int)realOffset.TotalSeconds - (60 * 60 * 24 * nDay) - (60 * 60 * nHour))/60;
					int nSecond = (((int)realOffset.TotalSeconds - (60 * 60 * 24 * nDay) - (60 * 60 * nHour))%60); 
		
					bool bIsNeedSecondPrint = true;
					if(nDay > 0)
					{
						strRestTime += string.Concat(nDay.ToString(), "일");
						bIsNeedSecondPrint = false;
					}
		
					if(nHour > 0)
					{
						strRestTime += string.Concat(nHour.ToString(), "시");
						bIsNeedSecondPrint = false;
					}
		
					if(nMinute > 0)
					{
						strRestTime += string.Concat(nMinute.ToString(), "분");
						bIsNeedSecondPrint = false;
					}
		
					if(bIsNeedSecondPrint)
					{
						strRestTime += string.Concat(nSecond.ToString(), "초");
					}
				
					strRestTime += " 후에 초대 가능합니다.";
		
					if(GameManager.Instance.EnableGameMessage)
					{
						GameManager.Instance.GameMessage += " - " + strRestTime;
						GameManager.Instance.GameMessage += "\n";
					}
		
					if(GameManager.Instance.MainUI != null)
					{
						PopupUI.mFreindItem = this;
						GameManager.Instance.MainUI.StartSmallopupUI("FailedInvited", strRestTime, false);
					}
				}
				else
				{
					bIsAlreadyInvited = false;
				}
			}
		
			// Reached when there is no cooldown or it has passed; the target ID goes to
			// InvitationUI before the confirm popup opens.
			if(!bIsAlreadyInvited) {
				// 초대 가능하면 초대 팝업창 출력
				PopupUI.mFreindItem = this;
				GameManager.Instance.MainUI.InvitationUI.TargetID = this.UserID;
				GameManager.Instance.MainUI.StartSmallopupUI("InviteFriend", string.Format(StringDictionary.GetString(1019), this.UserNickname), true, this.UserID, this.UserNickname, string.Empty);
			}
		}
	}
	
	
	public void ChangeButtonVisual(bool bEanble, Color color)
	{
		UserNameLabelUI.text = string.Format(StringDictionary.GetString(1015), UserNickname);
		InviteButtonImage.color = color;
	}
	
	/// <summary>
	/// A disabled row shows a fixed message instead of the nickname, loses its button collider and
	/// turns gray.
	/// </summary>
	public void SetEnable(bool enable) {
		if(enable) {
			UserNameLabelUI.text = string.Format(StringDictionary.GetString(1015), UserNickname);
			this.InviteButton.collider.enabled = true;
			this.InviteButtonImage.color = Color.white;
		}
		else {
			UserNameLabelUI.text = StringDictionary.GetString(13018);
			this.InviteButton.collider.enabled = false;
			this.InviteButtonImage.color = Color.gray;
		}		
	}
}
