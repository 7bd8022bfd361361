// The friends', rankings' and notices' views: the lobby's friends panel (LobbySocialUI) with its
// rank rows (RankListViewItem) and the user info popup they open (UserInfoDisply), the invitation
// list (InvitationUI, FriendListViewItem), the global and league rankings (GlobalRankUI,
// LeagueRankUI, their GlobalRankViewItem rows), the league popup and rewards (LeaguePopupUI,
// LeagueRewardUI and its LeagueRewardUI_Ace/_Join/_GP rows), last week's ranking (WeeklyRewardUI,
// WeeklyRewardListItem) and the notices (NoticeUI, EventNoticeUI).
using UnityEngine;

public static partial class Views
{
	static partial void RegisterSocial()
	{
		Prefab("RankListViewItem", typeof(RankListViewItem), script =>
		{
			RankListViewItem row = (RankListViewItem)script;
			Tap(row.SendFuelButton, row.gameObject, "PushSendFuelButton");
		});
		Prefab("FriendListViewItem", typeof(FriendListViewItem), script =>
		{
			FriendListViewItem row = (FriendListViewItem)script;
			Tap(row.InviteButton, row.gameObject, "InviteFriend");
		});
		Prefab("GlobalRankUI", typeof(GlobalRankUI), script => ((GlobalRankUI)script).PlayerGlobalRankInfo.gameObject.SetActive(true));
		Prefab("GlobalRankViewItem", typeof(GlobalRankListItem));
		foreach (string name in new[] { "LeagueRewardUI_Ace", "LeagueRewardUI_Join", "LeagueRewardUI_GP" })
		{
			Prefab(name, typeof(LeagueRewardListItem), script =>
			{
				// Three rewards a row, and the marker of each (RewardSprite[i + 3]).
				LeagueRewardListItem row = (LeagueRewardListItem)script;
				row.RewardLabel = Widgets<UILabel>(row, "RewardLabel", 3);
				row.RewardSprite = Widgets<UISprite>(row, "RewardSprite", 6);
			});
		}
		Prefab("WeeklyRewardListItem", typeof(WeeklyRewardListItem));
		Prefab("EventNoticeUI", typeof(EventNoticeUI), script =>
		{
			EventNoticeUI notice = (EventNoticeUI)script;
			Tap(notice.ConfirmButton, notice.gameObject, "ShowNoticeContents");
			Tap(notice.ContentsLinkButton, notice.gameObject, "ContentsLink");
			Toggle(notice.Notice_CheckBox, notice, "OnEventNoticeSkip");
		});
	}

	static partial void SceneSocial(SceneBuilder scene)
	{
		MainUI mainUI = (MainUI)scene.Get(typeof(MainUI));

		// The friends panel opens over the lobby; its rows and buttons show while it is open.
		LobbySocialUI social = mainUI.LobbyUI.LobbySocialUI;
		social.PlayerRankListViewItem.gameObject.SetActive(true);
		social.SocialPanel.SetActive(false);
		social.RankListGrid.transform.parent = social.SocialPanel.transform;
		social.GiftSwitchCheckbox.transform.parent = social.SocialPanel.transform;
		Toggle(social.GiftSwitchCheckbox, social, "PushGiftSwitchButton").startsChecked = true;
		Button(social, "OpenButton", "PushOpenButton");
		Button(social, "CloseButton", "PushCloseButton").transform.parent = social.SocialPanel.transform;
		Button(social, "InviteButton", "PushInviteButton").transform.parent = social.SocialPanel.transform;

		// A rank row's tap opens the user info popup: its VS button (with its label and image)
		// challenges the user; its level, picture, turret and straight wins show in its tooltip's
		// label, which fades in its Update.
		UserInfoDisply info = mainUI.LobbyUI.UserInfoDisplyUI;
		info.VSButtonLabel.transform.parent = info.VSButton.transform;
		info.VSButtonImage.transform.parent = info.VSButton.transform;
		Tap(info.VSButton, info.gameObject, "PushVSButton");
		Tap(info.LevelSprite, info.gameObject, "PushUserInfo_Level");
		Tap(info.UserProfileImage, info.gameObject, "PushUserInfo_Profile");
		Tap(info.TurretImage, info.gameObject, "PushUserInfo_Turret");
		Tap(info.ContinueWin, info.gameObject, "PushUserInfo_Win");
		info.UserInfoTooltip.gameObject.SetActive(true);
		info.UserInfoTooltip.m_Label = Label(info.UserInfoTooltip, "m_Label");

		// The invitation list's rows show while they are in its panel's view.
		InvitationUI invitation = mainUI.InvitationUI;
		invitation.FriendListPanel.gameObject.AddComponent<UIPanel>();
		invitation.FriendListGrid.transform.parent = invitation.FriendListPanel.transform;
		Button(invitation, "CloseButton", "PushCloseButton");

		// Each game mode's ranking button.
		foreach (GameModeListItem item in ((GameModeUI)scene.Get(typeof(GameModeUI))).GameModeList)
			Button(item, "RankingButton", "PushRankingButton");

		LeagueRankUI leagueRank = mainUI.LeagueRankUI;
		leagueRank.PlayerRankInfo.gameObject.SetActive(true);
		Button(leagueRank, "CloseButton", "PushCloseButton");
		Button(leagueRank, "RewardButton", scene.Get(typeof(ServerManager)).gameObject, "SetRegularLeagueRewardList");

		Button(mainUI.LeaguePopupUI, "OkButton", "PushOkButton");

		// The league rewards' two tabs, named as OnTab reads them; a tap lists the tab's rewards.
		LeagueRewardUI leagueReward = mainUI.LeagueRewardUI;
		leagueReward.TapLabelSet = Widgets<UILabel>(leagueReward, "TapLabel", 2);
		foreach (UICheckbox tab in new[] { leagueReward.cbAce, leagueReward.cbInvolve })
		{
			tab.name = tab == leagueReward.cbAce ? "Tab_Ace" : "Tab_Join";
			tab.transform.parent = leagueReward.CheckBoxObject.transform;
			tab.radioButtonRoot = leagueReward.CheckBoxObject.transform;
			Toggle(tab, leagueReward, "OnTab").startsChecked = tab == leagueReward.cbAce;
		}
		Button(leagueReward, "CancelButton", "PushCancelButton");
		// The contribution (GP) rewards' tab beside the two, which hides them and shows the war's name.
		Button(leagueReward, "ShowGP", "ShowGP");
		leagueReward.WarNameLabel.transform.parent = leagueReward.WarNameObject.transform;

		Button(mainUI.WeeklyRewardUI, "CloseButton", "Hide");

		NoticeUI notice = mainUI.NoticeUI;
		Tap(notice.ConfirmButton, notice.gameObject, "ShowNoticeContents");
		Tap(notice.ContentsLinkButton, notice.gameObject, "ContentsLink");
		Toggle(Child(notice, "SkipCheckbox").AddComponent<UICheckbox>(), notice, "OnEventNoticeSkip");
	}

	// A checkbox whose taps send function to owner: the handler reads or toggles its state itself,
	// so the checkbox sends nothing of its own (not its first state at its start).
	static UICheckbox Toggle(UICheckbox checkbox, Component owner, string function)
	{
		checkbox.functionName = null;
		checkbox.startsChecked = false;
		Tap(checkbox, owner.gameObject, function);
		return checkbox;
	}

	// count blank widgets of the kind T under owner, named name0, name1 ...: the entries of a
	// widget array that the code indexes.
	static T[] Widgets<T>(Component owner, string name, int count) where T : UIWidget
	{
		T[] widgets = new T[count];
		for (int i = 0; i < count; i++)
			widgets[i] = Child(owner, name + i).AddComponent<T>();
		return widgets;
	}
}
