extern alias server;
using System;
using UnityEngine;
using Xunit;

// Friends job: the platform's friend list registered with the servers stand-in (RegistFriendList,
// then the lobby's ranking refresh), and a fuel gift from a friend's ranking row (its send button,
// the popup's OK, and the platform plugin's answer that the message went). A guest has no platform
// session, so the test hands over what the plugin would: the friend list and the message's answer.
// The ranking row's prefab is not here: the row is the object the list makes for the friend.
[Collection("Engine")]
public class FriendsTests
{
	const string FriendFacebookId = "1001";

	/// <summary>Signs in with a registered player "Goose" (FB_1001) among the platform friends, up to
	/// the friend's row in the lobby ranking.</summary>
	static RankListViewItem FriendRow(GameWorld world)
	{
		lock (world.Players.Sync)
		{
			server::GameServer.PlayerRecord friend = world.Players.Register("FB_" + FriendFacebookId, DateTimeOffset.UtcNow.ToUnixTimeSeconds());
			friend.Nickname = "Goose";
			friend.Mails.Clear();
		}
		ShopTests.SignIn(world, 1000, 0);

		SocialManager.Instance.ResultFriendsInfo("[{\"FacebookId\":\"" + FriendFacebookId + "\",\"Name\":\"Goose\",\"PictureUrl\":\"\"}]");
		Assert.True(world.RunUntil(() => SocialManager.Instance.AppFriendInfoDictionary.ContainsKey(FriendFacebookId), 5), "no platform friend");
		ServerManager.Instance.RegistFriendList();
		Assert.True(world.RunUntil(() => DataTable.Instance.m_FriendsData.ContainsKey("FB_" + FriendFacebookId), 5), "the friend was not registered");
		GameManager.Instance.m_RankListViewItemList.Clear();
		ServerManager.Instance.RefreshRankList(false);
		Assert.True(world.RunUntil(() => GameManager.Instance.m_RankListViewItemList.Exists(info => info.UserUniqueID == "FB_" + FriendFacebookId), 5), "the friend is not in the ranking");

		RankListViewItem row = new GameObject("RankListViewItem").AddComponent<RankListViewItem>();
		row.SetUserInfo(GameManager.Instance.m_RankListViewItemList.Find(info => info.UserUniqueID == "FB_" + FriendFacebookId));
		return row;
	}

	/// <summary>The row's send button, the popup's OK and the plugin's answer that the message went.</summary>
	static void SendFuel(RankListViewItem row)
	{
		row.gameObject.SendMessage("PushSendFuelButton");
		Assert.True(GameManager.Instance.MainUI.bShowPopup, "no gift popup");
		GameManager.Instance.MainUI.PopupUI.PushOkButton();
		SocialManager.Instance.ResultSendMessage(FriendFacebookId);
	}

	static int FuelMails(GameWorld world)
	{
		lock (world.Players.Sync)
			return world.Players.Find("FB_" + FriendFacebookId).Mails.FindAll(mail => mail.Type == "Life" && mail.SenderId == GameWorld.DeviceUid).Count;
	}

	[Fact]
	public void FuelGiftReachesTheFriendsMailbox()
	{
		using (GameWorld world = new GameWorld())
		{
			RankListViewItem row = FriendRow(world);
			Assert.Equal("Goose", row.UserInfo.UserNickName);

			SendFuel(row);
			Assert.True(world.RunUntil(() => row.fSentTime > 0 && PlayerInfomation.Instance.Friendship == 10, 5), "the gift did not go");
			Assert.Equal(1, FuelMails(world));
			Assert.Equal(10, PlayerInfomation.Instance.Friendship);
		}
	}

	[Fact]
	public void FuelGiftIsRefusedAgainBeforeItsInterval()
	{
		using (GameWorld world = new GameWorld())
		{
			RankListViewItem row = FriendRow(world);
			SendFuel(row);
			Assert.True(world.RunUntil(() => row.fSentTime > 0, 5), "the gift did not go");

			// The row's button waits out the interval.
			GameManager.Instance.MainUI.bShowPopup = false;
			row.gameObject.SendMessage("PushSendFuelButton");
			Assert.False(GameManager.Instance.MainUI.bShowPopup, "the button took a second gift");

			// A second message to the friend: the server refuses the gift.
			SocialManager.Instance.ResultSendMessage(FriendFacebookId);
			world.RunUntil(() => false, 1);
			Assert.Equal(1, FuelMails(world));
			Assert.Equal(10, PlayerInfomation.Instance.Friendship);
		}
	}
}
