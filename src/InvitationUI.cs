/*
 * Lists the player's platform friends one row per frame and greys out rows that are still waiting
 * out an invitation. Calls through UpdateInvationByServerManager and
 * RefreshDisplayCountByServerManager only queue work, which Update applies on a later frame. The
 * reject list is kept so that rows built afterwards by SetFriendList start greyed with their
 * remaining wait. Show registers back-button step 22, and Close hides the screen and returns to
 * the lobby.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Invitation of platform friends who don't play yet: one FriendListViewItem per friend, greyed
/// while a sent invitation cools down, and the count of invitations sent.
/// </summary>
public class InvitationUI : MonoBehaviour
{
	public UIGrid FriendListGrid;
	public UIDraggablePanel FriendListPanel;
	public UILabel InvitedCountLabel;
	public UILabel TodayInvitedCountLabel;

	public bool GameObjectActivity = false;

	// The friend the invitation popup is about.
	public string TargetID = string.Empty;

	/// <summary>
	/// Rows keyed by user id. UpdateInvation reaches only users present here, so an update for a
	/// friend whose row is not built yet is dropped.
	/// </summary>
	Dictionary<string, FriendListViewItem> m_FriendItems = new Dictionary<string, FriendListViewItem>();

	// Seconds each friend must still wait, from the server's reject list.
	Dictionary<string, long> m_RejectList = new Dictionary<string, long>();

	struct InvationUpdate
	{
		public string UserID;
		public Color ButtonColor;
		public long InviteTime;
	}
	List<InvationUpdate> m_ReservedUpdates = new List<InvationUpdate>();
	bool bRefreshDisplayCount = false;

	void Update()
	{
		if (m_ReservedUpdates.Count > 0)
		{
			// The queue is copied and cleared before the updates are applied. Entries added while
			// applying therefore wait for the next frame instead of changing the list being looped
			// over.
			List<InvationUpdate> updates = new List<InvationUpdate>(m_ReservedUpdates);
			m_ReservedUpdates.Clear();
			foreach (InvationUpdate update in updates)
			{
				UpdateInvation(update.UserID, update.ButtonColor, update.InviteTime);
			}
		}
		if (bRefreshDisplayCount)
		{
			bRefreshDisplayCount = false;
			RefreshDisplayCount();
		}
	}

	public void Show()
	{
		GameObjectActivity = true;
		gameObject.SetActive(true);
		GameManager.Instance.MainUI.CurrentActiveUI = "InvitationUI";
		RefreshDisplayCount();
		StartCoroutine(SetFriendList());
		BackButtonManager.Register(22, this);
	}

	public void Hide()
	{
		// The builder coroutine is stopped before the rows are destroyed, so no new row is created
		// after the screen closes.
		StopAllCoroutines();
		ClearFriendList();
		GameObjectActivity = false;
		gameObject.SetActive(false);
	}

	/// <summary>
	/// The back button's step 22: back to the lobby.
	/// </summary>
	public void Close()
	{
		Hide();
		GameManager.Instance.MainUI.StartLobbyUI();
	}

	void PushCloseButton()
	{
		BackButtonManager.OnHideId(22);
		Close();
	}

	IEnumerator SetFriendList()
	{
		ClearFriendList();
		if (FriendListGrid == null)
		{
			yield break;
		}
		foreach (KeyValuePair<string, SocialManager.SocialUserInfo> pair in SocialManager.Instance.FriendInfoList)
		{
			// The prefab is loaded once per friend. If it is missing, the build stops and keeps
			// the rows made so far.
			Object resource = Resources.Load("FriendListViewItem");
			if (resource == null)
			{
				yield break;
			}
			GameObject itemObject = (GameObject)Instantiate(resource, Vector3.zero, Quaternion.identity);
			itemObject.transform.parent = FriendListGrid.gameObject.transform;
			itemObject.transform.localScale = Vector3.one;
			itemObject.transform.localPosition = Vector3.zero;

			FriendListViewItem item = itemObject.GetComponent<FriendListViewItem>();
			if (item)
			{
				item.UserID = pair.Key;
				item.UserNickname = pair.Value.NickName;
				if (pair.Value.UserProfileImage != null && item.UserProfileImage)
				{
					item.UserProfileImage.mainTexture = pair.Value.UserProfileImage;
				}
				m_FriendItems[pair.Key] = item;

				long leftSec = 0;
				// A positive remaining wait makes the row start greyed. No entry, or a wait of 0,
				// leaves it enabled.
				if (m_RejectList.TryGetValue(pair.Key, out leftSec) && leftSec > 0)
				{
					UpdateInvation(pair.Key, Color.gray, leftSec);
				}
				else
				{
					item.SetEnable(true);
				}
			}
			FriendListGrid.Reposition();
			yield return null;
		}
		if (FriendListPanel)
		{
			FriendListPanel.ResetPosition();
		}
	}

	void ClearFriendList()
	{
		foreach (FriendListViewItem item in m_FriendItems.Values)
		{
			if (item)
			{
				Destroy(item.gameObject);
			}
		}
		m_FriendItems.Clear();
	}

	/// <summary>
	/// The button of friend UserID takes color; InviteTime is the wait before the next invitation
	/// (0: none).
	/// </summary>
	public void UpdateInvation(string UserID, Color color, long InviteTime)
	{
		FriendListViewItem item;
		if (UserID != null && m_FriendItems.TryGetValue(UserID, out item) && item)
		{
			item.nInviteTime = InviteTime;
			// The first argument is true only when InviteTime is 0 or less: 300 passes false, and
			// 0 passes true.
			item.ChangeButtonVisual(InviteTime <= 0, color);
		}
	}

	public void UpdateInvationByServerManager(string UserID, Color color, long InviteTime)
	{
		InvationUpdate update;
		update.UserID = UserID;
		update.ButtonColor = color;
		update.InviteTime = InviteTime;
		m_ReservedUpdates.Add(update);
	}

	public void OnRefreshInvitationRejectList(Dictionary<string, long> rejectList)
	{
		// The dictionary is kept by reference, not copied, for rows built later. Rows already
		// built change on the next Update, because the updates are queued.
		m_RejectList = rejectList;
		foreach (KeyValuePair<string, long> pair in rejectList)
		{
			UpdateInvationByServerManager(pair.Key, Color.gray, pair.Value);
		}
	}

	void RefreshDisplayCount()
	{
		if (InvitedCountLabel)
		{
			InvitedCountLabel.text = PlayerInfomation.Instance.InvitedCount.ToString();
		}
		if (TodayInvitedCountLabel)
		{
			TodayInvitedCountLabel.text = PlayerInfomation.Instance.TodayInvitedCount.ToString();
		}
	}

	public void RefreshDisplayCountByServerManager()
	{
		bRefreshDisplayCount = true;
	}
}
