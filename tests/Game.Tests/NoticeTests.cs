extern alias server;
using System;
using Xunit;

// Notices job: the login's notice (Data/Server.txt of the servers stand-in) shows in the lobby;
// its skip toggle and confirm button close it and skip the notices for the day, so the next start
// of the game the same day does not show it.
[Collection("Engine")]
public class NoticeTests
{
	[Fact]
	public void NoticeShowsAndAfterSkippingDoesNotShowAgain()
	{
		using (GameWorld world = new GameWorld())
		{
			ShopTests.SignIn(world, 1000, 0);
			Assert.True(world.RunUntil(() => NextStart.InLobby() && GameManager.Instance.MainUI.NoticeUI.GameObjectActivity, 5), "no notice in the lobby");
			NoticeUI noticeUI = GameManager.Instance.MainUI.NoticeUI;
			Assert.Equal("Welcome", noticeUI.NoticeTitleLabel.text);
			Assert.Equal("Servers are open.", noticeUI.MainNoticeLabel.text);

			noticeUI.OnEventNoticeSkip();
			noticeUI.ShowNoticeContents();
			Assert.False(noticeUI.GameObjectActivity, "the notice did not close");
			Assert.NotEqual(0UL, PlayerInfomation.Instance.SkipNoticeAlarm);
			Assert.True(world.RunUntil(() => GameManager.Instance.MainUI.bMainUIResetProcessComplete, 5), "the lobby's start did not finish");

			// The next start: after the notices, a returning player gets last week's ranking.
			world.Restart();
			MainUI mainUI = null;
			Assert.True(world.RunUntil(() => NextStart.InLobby() && (mainUI = GameManager.Instance.MainUI).NoticeUI != null
				&& (mainUI.NoticeUI.GameObjectActivity || mainUI.WeeklyRewardUI.gameObject.activeSelf), 20), "not back in the lobby");
			Assert.False(mainUI.NoticeUI.GameObjectActivity, "the skipped notice showed again");
			Assert.Equal(1, DataTable.Instance.m_NoticeData.Count);
			mainUI.WeeklyRewardUI.Hide();
			Assert.True(world.RunUntil(() => mainUI.bMainUIResetProcessComplete, 5), "the lobby's start did not finish");
		}
	}
}
