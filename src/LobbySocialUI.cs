using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The lobby's friends panel: the weekly ranking of the player and friends, with the fuel gifts
/// sent to them.
/// </summary>
public class LobbySocialUI : MonoBehaviour
{
	public GameObject SocialPanel;
	public UIGrid RankListGrid;
	public UIDraggablePanel RankListPanel;
	public RankListViewItem PlayerRankListViewItem;

	public UICheckbox GiftSwitchCheckbox;

	List<RankListViewItem> m_RankListItems = new List<RankListViewItem>();

	// Sent fuel gifts: friend id to seconds until the next gift can go.
	Dictionary<string, long> m_SentList = new Dictionary<string, long>();

	bool bPanelOpen = false;

	// The ranking's and the sent list's replies come on the web client's thread: the rows follow
	// them on the next Update.
	RankUserInfo m_MyInfo;
	bool bRankListChanged = false;
	bool bSentListChanged = false;

	void Update()
	{
		if (bRankListChanged)
		{
			bRankListChanged = false;
			if (PlayerRankListViewItem)
			{
				PlayerRankListViewItem.SetUserInfo(m_MyInfo);
			}
			StopAllCoroutines();
			StartCoroutine(AddRankListItem());
		}
		if (bSentListChanged)
		{
			bSentListChanged = false;
			foreach (RankListViewItem item in m_RankListItems)
			{
				ApplySentTime(item);
			}
		}
	}

	public void Show()
	{
		gameObject.SetActive(true);
		ServerManager.Instance.RefreshRankList(false);
		ServerManager.Instance.RefreshSentListTry();
	}

	public void Hide()
	{
		StopAllCoroutines();
		ClosePanel();
	}

	public void OpenPanel()
	{
		if (bPanelOpen)
		{
			return;
		}
		bPanelOpen = true;
		if (SocialPanel)
		{
			SocialPanel.SetActive(true);
		}
		// The friends of the platform's list may have come in since the lobby asked.
		ServerManager.Instance.RefreshRankList(false);
		BackButtonManager.Register(29, GameManager.Instance.MainUI.LobbyUI);
	}

	public void ClosePanel()
	{
		if (!bPanelOpen)
		{
			return;
		}
		bPanelOpen = false;
		if (SocialPanel)
		{
			SocialPanel.SetActive(false);
		}
	}

	public void SetSentList(Dictionary<string, long> sentList)
	{
		m_SentList = sentList;
		bSentListChanged = true;
	}

	void ApplySentTime(RankListViewItem item)
	{
		if (item == null || item.UserInfo == null)
		{
			return;
		}
		long leftSec = 0;
		if (m_SentList.TryGetValue(item.UserInfo.UserUniqueID, out leftSec) && leftSec > 0)
		{
			item.UserInfo.SentDt = ServerManager.Instance.GetServerTime().AddSeconds(leftSec);
			item.fSentTime = leftSec;
		}
		else
		{
			item.UserInfo.SentDt = ServerManager.Instance.GetServerTime();
			item.fSentTime = 0;
		}
		item.Refresh();
	}

	/// <summary>
	/// Builds the ranking from the player and DataTable's friends, best score first, into
	/// GameManager's rank list and the list view.
	/// </summary>
	public void SetRankListViewUI()
	{
		List<RankUserInfo> rankList = GameManager.Instance.m_RankListViewItemList;
		rankList.Clear();

		RankUserInfo myInfo = new RankUserInfo();
		myInfo.UserUniqueID = SocialManager.Instance.LocalUserInfo.UserUniqueID;
		myInfo.UserNickName = PlayerInfomation.Instance.Nickname;
		myInfo.BestScore = PlayerInfomation.Instance.WeeklyTopScore;
		myInfo.Level = PlayerInfomation.Instance.Level;
		myInfo.UserProfileImageTexture = SocialManager.Instance.LocalUserInfo.UserProfileImage;
		myInfo.IsMine = true;
		rankList.Add(myInfo);

		foreach (KeyValuePair<string, FriendData> pair in DataTable.Instance.m_FriendsData)
		{
			FriendData friend = pair.Value;
			// The server's ranking holds the player too.
			if (friend.UserUniqueID == myInfo.UserUniqueID)
			{
				continue;
			}
			RankUserInfo info = new RankUserInfo();
			info.UserUniqueID = friend.UserUniqueID;
			info.UserNickName = friend.UserNickname;
			info.BestScore = friend.TopScore;
			info.Level = friend.Level;
			info.FighterIndex = friend.FighterIdx;
			info.SkinIndex = friend.SkinIdx;
			info.TurretIndex = friend.TurretIdx;
			info.GiftSwitch = friend.GiftSwitch;
			rankList.Add(info);
		}

		rankList.Sort(delegate(RankUserInfo a, RankUserInfo b) { return b.BestScore.CompareTo(a.BestScore); });
		for (int i = 0; i < rankList.Count; i++)
		{
			rankList[i].Rank = i + 1;
		}

		m_MyInfo = myInfo;
		bRankListChanged = true;
	}

	IEnumerator AddRankListItem()
	{
		ClearRankListItem();
		if (RankListGrid == null)
		{
			yield break;
		}
		foreach (RankUserInfo info in new List<RankUserInfo>(GameManager.Instance.m_RankListViewItemList))
		{
			Object resource = Resources.Load("RankListViewItem");
			if (resource == null)
			{
				yield break;
			}
			GameObject itemObject = (GameObject)Instantiate(resource, Vector3.zero, Quaternion.identity);
			itemObject.transform.parent = RankListGrid.gameObject.transform;
			itemObject.transform.localScale = Vector3.one;
			itemObject.transform.localPosition = Vector3.zero;

			RankListViewItem item = itemObject.GetComponent<RankListViewItem>();
			if (item)
			{
				item.SetUserInfo(info);
				ApplySentTime(item);
				m_RankListItems.Add(item);
			}
			RankListGrid.Reposition();
			yield return null;
		}
		if (RankListPanel)
		{
			RankListPanel.ResetPosition();
		}
	}

	void ClearRankListItem()
	{
		foreach (RankListViewItem item in m_RankListItems)
		{
			if (item)
			{
				Destroy(item.gameObject);
			}
		}
		m_RankListItems.Clear();
	}

	/// <summary>
	/// Switches receiving fuel gifts from friends on or off, after the popup's confirm.
	/// </summary>
	public void ChangeGiftSwitch()
	{
		bool bOn = GiftSwitchCheckbox == null || GiftSwitchCheckbox.isChecked;
		ServerManager.Instance.GiftSwitchTry(bOn ? "1" : "0");
	}

	void PushGiftSwitchButton()
	{
		GameManager.Instance.MainUI.StartSmallopupUI("ChangeGiftSwitch", StringDictionary.GetString("선물받기설정을변경하시겠습니까"), true);
	}

	void PushOpenButton()
	{
		OpenPanel();
	}

	void PushInviteButton()
	{
		GameManager.Instance.MainUI.InvitationUI.Show();
	}

	void PushCloseButton()
	{
		BackButtonManager.OnHideId(29);
		ClosePanel();
	}
}
