extern alias server;
using System;
using Xunit;

// Friends job: the device signed in to the platform account Rooster (1000) of the servers
// stand-in's Data/Platform.txt, whose friends Hangman and Phoenix play; the lobby's friends panel
// lists them, a fuel gift goes from a friend's rank row (its send button, the popup's OK), the
// platform answers that the message went, and the gift reaches the friend's mailbox. A friend's
// row opens the user info popup, whose VS button challenges him (the Peer plays his game).
[Collection("Engine")]
public class FriendsTests : IDisposable
{
	/// <summary>Signs in to the platform account, past the notices, and opens the friends panel.</summary>
	static void OpenFriendsPanel(GameWorld world)
	{
		Environment.SetEnvironmentVariable("GAME_PLATFORM_ID", "1000");
		ShopTests.Register(world, "FB_1000");
		world.Start();
		Assert.True(world.RunUntil(() => NextStart.InLobby() && GameManager.Instance.MainUI.NoticeUI.GameObjectActivity), "no notice in the lobby");
		Program.Handle("send NoticeUI/ConfirmButton OnClick");
		Assert.True(world.RunUntil(() => UnityEngine.GameObject.Find("EventNoticeUI") != null, 5), "no event notice");
		Program.Handle("send EventNoticeUI/ConfirmButton OnClick");
		// The platform's friend list is read over frames after the sign-in; the panel's ranking
		// names the friends it has read by then.
		Assert.True(world.RunUntil(() => SocialManager.Instance.AppFriendInfoDictionary.ContainsKey("1002")), "no platform friends");
		Program.Handle("send LobbySocialUI/OpenButton OnClick");
		Assert.True(world.RunUntil(() => Views.Screen().Contains("NickNameLabel: Phoenix"), 5), "no friends' rows");
		// The rows of the lobby's ranking may still be made again from the panel's.
		world.RunUntil(() => false, 0.5);
	}

	static int FuelMails(GameWorld world)
	{
		lock (world.Players.Sync)
			return world.Players.Find("FB_1001").Mails.FindAll(mail => mail.Type == "Life" && mail.SenderId == "FB_1000").Count;
	}

	public void Dispose()
	{
		Environment.SetEnvironmentVariable("GAME_PLATFORM_ID", null);
	}

	[Fact]
	public void FuelGiftGoesOnceAnIntervalAndFriendsAreInvited()
	{
		using (GameWorld world = new GameWorld())
		{
			OpenFriendsPanel(world);
			string screen = Views.Screen();
			Assert.Contains("RankListViewItem(Clone)] label NickNameLabel: Hangman", screen);
			Assert.Contains("RankListViewItem(Clone)] label ScoreLabel: 5,000", screen);

			// The first row is Hangman's (the best score).
			Program.Handle("send RankListViewItem(Clone)/SendFuelButton OnClick");
			Assert.True(world.RunUntil(() => Views.Screen().Contains("PopupUI] button SmallOkButton"), 2), "no gift popup");
			Program.Handle("send SmallSize/SmallOkButton OnClick");
			Assert.True(world.RunUntil(() => PlayerInfomation.Instance.Friendship == 10 && Views.Screen().Contains("label SentTimeLabel: 00:59"), 5), "the gift did not go");
			Assert.Equal(1, FuelMails(world));

			// Before its interval the row's button takes no second gift.
			Program.Handle("send SmallSize/SmallOkButton OnClick");
			Program.Handle("send RankListViewItem(Clone)/SendFuelButton OnClick");
			Assert.False(GameManager.Instance.MainUI.bShowPopup, "the button took a second gift");

			// The platform friends, invited from the invitation list.
			Program.Handle("send SocialPanel/InviteButton OnClick");
			Assert.True(world.RunUntil(() => Views.Screen().Contains("FriendListViewItem(Clone)] button InviteButton"), 5), "no invitation list");
			Program.Handle("send FriendListViewItem(Clone)/InviteButton OnClick");
			world.RunUntil(() => false, 0.2);
			Program.Handle("send SmallSize/SmallOkButton OnClick");
			Assert.True(world.RunUntil(() => Views.Screen().Contains("SmallDesc: " + StringDictionary.GetString("초대메세지전송성공")), 2), "no invitation sent");
		}
	}

	[Fact]
	public void GiftSwitchedOffIsRefused()
	{
		using (GameWorld world = new GameWorld())
		{
			lock (world.Players.Sync)
				world.Players.Find("FB_1001").SetOther("GiftRecvSwitch", 0);
			OpenFriendsPanel(world);
			Program.Handle("send RankListViewItem(Clone)/SendFuelButton OnClick");
			world.RunUntil(() => false, 0.2);
			Program.Handle("send SmallSize/SmallOkButton OnClick");
			Assert.True(world.RunUntil(() => Views.Screen().Contains("SmallDesc: " + StringDictionary.GetString(100001)), 5), "no refusal");
			Assert.Equal(0, FuelMails(world));
			Assert.Equal(0, PlayerInfomation.Instance.Friendship);

			// The player's own switch, off by the panel's checkbox and the popup's OK.
			Program.Handle("send SmallSize/SmallOkButton OnClick");
			Program.Handle("send GiftSwitchCheckbox OnClick");
			world.RunUntil(() => false, 0.2);
			Program.Handle("send SmallSize/SmallOkButton OnClick");
			Assert.True(world.RunUntil(() => { lock (world.Players.Sync) return world.Players.Find("FB_1000").OtherValue("GiftRecvSwitch") == "0"; }, 5), "the switch did not go off");

			// An NPC battle won, the first level up and the tenth straight win: the brag buttons of
			// the level-up popup and of the final board, the platform's answers, the brags' points.
			lock (world.Players.Sync)
			{
				world.Players.Find("FB_1000").SetOther("PVPConsecutiveVictory", 9);
				world.Players.Find("FB_1000").Exp = 90;
			}
			BattleTests.StartBattle(world);
			Assert.True(BattleTests.Fight(world), "no result");
			Program.Handle("send ShowFinalResultButton OnClick");
			Assert.True(world.RunUntil(() => GameManager.Instance.BattleUI.LevelUpPopupUI.BragButton.activeInHierarchy, 10), "no level up");
			Program.Handle("send LevelUpPopupUI/BragButton OnClick");
			Assert.True(world.RunUntil(() => PlayerInfomation.Instance.Friendship == 5 && Views.Screen().Contains("SmallDesc: " + StringDictionary.GetString("자랑하기성공")), 5), "no brag");
			Program.Handle("send BattlePopupUI/SmallSize/SmallOkButton OnClick");
			Program.Handle("send LevelUpPopupUI/ConfirmButton OnClick");
			Assert.True(world.RunUntil(() => GameManager.Instance.BattleUI.BragButton.activeInHierarchy, 10), "no brag button");
			Program.Handle("send FinalBattleResultUI/BragButton OnClick");
			Assert.True(world.RunUntil(() => PlayerInfomation.Instance.Friendship == 10, 5), "no second brag");
		}
	}

	[Fact]
	public void AFriendWhoseGameIsOffIsTauntedOnceIn30Minutes()
	{
		using (GameWorld world = new GameWorld())
		{
			OpenFriendsPanel(world);
			Program.Handle("send RankListViewItem(Clone) OnClick");
			Assert.True(world.RunUntil(() => Views.Screen().Contains("VSButtonLabel: " + StringDictionary.GetString("taunt")), 5), "no taunt button");
			// The platform's message goes to Hangman: the code's popup says so.
			Program.Handle("send UserInfoDisply/VSButton OnClick");
			Assert.True(world.RunUntil(() => Views.Screen().Contains("SmallDesc: " + StringDictionary.GetString("도전메세지전송성공")), 5), "no taunt sent");
			Program.Handle("send SmallSize/SmallOkButton OnClick");
			Program.Handle("send UserInfoDisply/VSButton OnClick");
			Assert.True(world.RunUntil(() => Views.Screen().Contains("SmallDesc: " + StringDictionary.GetString(13176)), 5), "a second taunt within 30 minutes");
		}
	}

	[Fact]
	public void ATooltipClosedWithItsPopupIsGoneAtTheNextOpening()
	{
		using (GameWorld world = new GameWorld())
		{
			OpenFriendsPanel(world);
			UserInfoDisply info = GameManager.Instance.MainUI.LobbyUI.UserInfoDisplyUI;
			Program.Handle("send RankListViewItem(Clone) OnClick");
			Assert.True(world.RunUntil(() => info.gameObject.activeInHierarchy, 5), "no user info");
			Program.Handle("send UserInfoDisply/LevelSprite OnClick");
			Assert.Equal(1f, info.UserInfoTooltip.m_Label.color.a);

			// The lobby shown again, by the shop and the home button, closes the popup while its
			// tooltip shows; the popup opened again shows no tooltip.
			Program.Handle("send LobbyUI/ShopButton OnClick");
			Program.Handle("send MenuUI/MainButton OnClick");
			Assert.True(world.RunUntil(() => !info.gameObject.activeInHierarchy, 5), "the popup stayed");
			Program.Handle("send LobbySocialUI/OpenButton OnClick");
			Assert.True(world.RunUntil(() => Views.Screen().Contains("NickNameLabel: Hangman"), 5), "no friends' rows");
			Program.Handle("send RankListViewItem(Clone) OnClick");
			Assert.True(world.RunUntil(() => info.gameObject.activeInHierarchy, 5), "no user info again");
			Assert.Equal(0f, info.UserInfoTooltip.m_Label.color.a);
		}
	}

	[Fact]
	public void AFriendIsChallengedFromTheUserInfoPopupRefusesThenAccepts()
	{
		using (GameWorld world = new GameWorld())
		using (Peer hangman = new Peer(world, "FB_1001", "Hangman", 1))
		{
			OpenFriendsPanel(world);
			Assert.True(world.RunUntil(() => { hangman.FrameMove(); return hangman.LoggedOn; }, 10), "Hangman not logged on");
			Action challenge = () =>
			{
				hangman.Challenger = null;
				Program.Handle("send RankListViewItem(Clone) OnClick");
				Assert.True(world.RunUntil(() => { hangman.FrameMove(); return Views.Screen().Contains("VSButtonLabel: Challenge"); }, 5), "not challengeable");
				Program.Handle("send UserInfoDisply/VSButton OnClick");
				Assert.True(world.RunUntil(() => { hangman.FrameMove(); return hangman.Challenger == "FB_1000"; }, 5), "no challenge");
			};

			// His cancel: the code's refusal, back in the lobby, where the panel opens again.
			challenge();
			hangman.AnswerChallenge(false);
			Assert.True(world.RunUntil(() => { hangman.FrameMove(); return Views.Screen().Contains("SmallDesc: " + string.Format(StringDictionary.GetString(1042), "Hangman")); }, 5), "no refusal");
			Program.Handle("send SmallSize/SmallOkButton OnClick");
			Program.Handle("send LobbySocialUI/OpenButton OnClick");
			Assert.True(world.RunUntil(() => { hangman.FrameMove(); return Views.Screen().Contains("NickNameLabel: Hangman"); }, 5), "no friends' rows");

			// His OK: both in the matching screen, ready, then in the battle.
			challenge();
			hangman.AnswerChallenge(true);
			Assert.True(world.RunUntil(() => { hangman.FrameMove(); return GameManager.Instance.ReadyCountdownStarted; }, 10), "no opponent");
			Program.Handle("send MatchingUI/ReadyForBattleButton OnClick");
			Assert.True(world.RunUntil(() => { hangman.FrameMove(); return hangman.PartnerReady; }, 10), "not ready");
			hangman.ReadyForBattle();
			Assert.True(world.RunUntil(() => { hangman.FrameMove(); return hangman.BattleStarted && GameManager.Instance.BattleElapsedTime > 0; }, 30), "no battle");
			Assert.Equal(GameManager.BattleTypeTAG.Appoint, GameManager.Instance.BattleType);
		}
	}
}
