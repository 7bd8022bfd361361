extern alias server;
using System;
using Xunit;

// Notices job: the login's notice (Data/Notices.txt of the servers stand-in) and the events'
// notice (Data/Events.txt) show in the lobby; the notice's skip checkbox and confirm button close
// it and skip it for the day, so the next start of the game the same day does not show it, and a
// returning player then sees last week's ranking, once a week.
[Collection("Engine")]
public class NoticeTests
{
	[Fact]
	public void SkippedNoticeDoesNotShowAgainAtTheNextStart()
	{
		using (GameWorld world = new GameWorld())
		{
			ShopTests.SignIn(world, 1000, 0);
			Assert.True(world.RunUntil(() => NextStart.InLobby() && GameManager.Instance.MainUI.NoticeUI.GameObjectActivity, 5), "no notice in the lobby");
			string screen = Views.Screen();
			Assert.Contains("NoticeUI] label NoticeTitleLabel: Welcome", screen);
			Assert.Contains("NoticeUI] label MainNoticeLabel: Servers are open.", screen);

			Program.Handle("send NoticeUI/SkipCheckbox OnClick");
			Program.Handle("send NoticeUI/ConfirmButton OnClick");
			Assert.True(world.RunUntil(() => Views.Screen().Contains("EventNoticeUI] label NoticeTitleLabel: Daily bonus"), 5), "no event notice");
			Assert.NotEqual(0UL, PlayerInfomation.Instance.SkipNoticeAlarm);
			Program.Handle("send EventNoticeUI/ConfirmButton OnClick");
			Assert.True(world.RunUntil(() => GameManager.Instance.MainUI.bMainUIResetProcessComplete, 5), "the lobby's start did not finish");

			// The next start: the event notice, not skipped, then last week's ranking.
			world.Restart();
			Assert.True(world.RunUntil(() => Views.Screen().Contains("EventNoticeUI] label NoticeTitleLabel: Daily bonus"), 20), "no event notice at the next start");
			Assert.DoesNotContain("NoticeUI] label NoticeTitleLabel: Welcome", Views.Screen());
			Program.Handle("send EventNoticeUI/ConfirmButton OnClick");
			Assert.True(world.RunUntil(() => Views.Screen().Contains("WeeklyRewardUI] label MyrankLabel"), 5), "no last week's ranking");
			Program.Handle("send WeeklyRewardUI/CloseButton OnClick");
			Assert.True(world.RunUntil(() => GameManager.Instance.MainUI.bMainUIResetProcessComplete, 5), "the lobby's start did not finish");

			// Seen this week: the start after that shows it no more.
			world.Restart();
			Assert.True(world.RunUntil(() => Views.Screen().Contains("EventNoticeUI] label NoticeTitleLabel: Daily bonus"), 20), "no event notice at the third start");
			Program.Handle("send EventNoticeUI/ConfirmButton OnClick");
			Assert.True(world.RunUntil(() => GameManager.Instance.MainUI.bMainUIResetProcessComplete, 5), "the lobby's start did not finish");
			Assert.DoesNotContain("WeeklyRewardUI", Views.Screen());
		}
	}
}
