using UnityEngine;

/// <summary>
/// A line of the lobby ranking: rank, name, score and the fuel gift button with its cool down.
/// </summary>
public class RankListViewItem : ListViewItem
{
	public UILabel RankLabel;
	public UILabel NickNameLabel;
	public UILabel ScoreLabel;
	public UILabel SentTimeLabel;
	public UITexture ProfileImage;
	public UIButton SendFuelButton;
	public UISprite MsgImageSprite;

	public RankUserInfo UserInfo;
	// Seconds until a fuel gift can go again.
	public float fSentTime = 0;
	// The gift's reply comes on the web client's thread: the row follows it on the next Update.
	bool bRefresh = false;

	void Update()
	{
		if (bRefresh)
		{
			bRefresh = false;
			Refresh();
		}
		if (fSentTime > 0)
		{
			fSentTime -= Time.deltaTime;
			if (fSentTime <= 0)
			{
				fSentTime = 0;
				Refresh();
			}
			else if (SentTimeLabel)
			{
				int sec = (int)fSentTime;
				SentTimeLabel.text = string.Format("{0:00}:{1:00}:{2:00}", sec / 3600, (sec / 60) % 60, sec % 60);
			}
		}
	}

	public void SetUserInfo(RankUserInfo info)
	{
		UserInfo = info;
		if (RankLabel)
		{
			RankLabel.text = info.Rank.ToString();
		}
		if (NickNameLabel)
		{
			NickNameLabel.text = info.UserNickName;
		}
		if (ScoreLabel)
		{
			ScoreLabel.text = string.Format("{0:n0}", info.BestScore);
		}
		if (ProfileImage && info.UserProfileImageTexture != null)
		{
			ProfileImage.mainTexture = info.UserProfileImageTexture;
		}
		Refresh();
	}

	public void Refresh()
	{
		bool bCanSend = UserInfo != null && !UserInfo.IsMine && fSentTime <= 0;
		if (SendFuelButton)
		{
			SendFuelButton.gameObject.SetActive(UserInfo != null && !UserInfo.IsMine);
			SendFuelButton.isEnabled = bCanSend;
		}
		if (SentTimeLabel)
		{
			SentTimeLabel.gameObject.SetActive(fSentTime > 0);
		}
		if (UserInfo != null)
		{
			CheckMsgImageState(UserInfo.GiftSwitch);
		}
	}

	/// <summary>
	/// The gift icon shows whether the friend accepts gifts (giftSwitch 1).
	/// </summary>
	public void CheckMsgImageState(int giftSwitch)
	{
		if (UserInfo != null)
		{
			UserInfo.GiftSwitch = giftSwitch;
		}
		if (MsgImageSprite)
		{
			MsgImageSprite.color = (giftSwitch == 1) ? Color.white : Color.gray;
		}
	}

	/// <summary>
	/// The fuel gift went: the button waits fSentTime, and the reward shows as a toast.
	/// </summary>
	public void sendFuel(string rewardType, int rewardAmount)
	{
		if (UserInfo != null)
		{
			UserInfo.SentDt = ServerManager.Instance.GetServerTime().AddSeconds(fSentTime);
		}
		bRefresh = true;
		GameManager.Instance.MainUI.StartToastUIByServerManager(StringDictionary.GetString("연료를선물했습니다"));
	}

	/// <summary>
	/// The server refused the gift; nResult (100000 and above) says why.
	/// </summary>
	public void sendFuelNotPossible(int nResult)
	{
		bRefresh = true;
		GameManager.Instance.MainUI.StartSmallpopupUIByServerManager(string.Empty, StringDictionary.GetString(nResult), false);
	}

	void PushSendFuelButton()
	{
		if (UserInfo == null || fSentTime > 0)
		{
			return;
		}
		PopupUI.mRankItem = this;
		GameManager.Instance.MainUI.StartSmallopupUI("SendFuel", string.Format(StringDictionary.GetString("님에게연료를선물하시겠습니까"), UserInfo.UserNickName), true, FriendPlatformId(), UserInfo.UserNickName, string.Empty);
	}

	// The friend's Facebook id, where the platform's messages go (SocialManager.RequestSendMessage,
	// RequestChallengeMessage); a user who is no friend keeps the game's id.
	string FriendPlatformId()
	{
		FriendData friend;
		return DataTable.Instance.m_FriendsData.TryGetValue(UserInfo.UserUniqueID, out friend) ? friend.UserFaceBookID : UserInfo.UserUniqueID;
	}

	public override void OnClick()
	{
		if (UserInfo == null || UserInfo.IsMine)
		{
			return;
		}
		PopupUI.mRankItem = this;
		LobbyUI lobbyUI = GameManager.Instance.MainUI.LobbyUI;
		if (lobbyUI && lobbyUI.UserInfoDisplyUI)
		{
			// Its taunt goes to the friend's platform id (only a friend's VS button sends one).
			lobbyUI.UserInfoDisplyUI.SetUserInfoDisplay(UserInfo.UserUniqueID, FriendPlatformId(), UserInfo.Level, UserInfo.UserNickName, UserInfo.FighterIndex, UserInfo.SkinIndex, UserInfo.TurretIndex, UserInfo.UserProfileImageTexture);
			lobbyUI.UserInfoDisplyUI.Show();
		}
	}
}
