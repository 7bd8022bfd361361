extern alias server;
using System;
using Xunit;

// Rankings job: the game mode screen's ranking buttons open the global ranking (every registered
// player by top score: the servers stand-in's Hangman and Phoenix of Data/Platform.txt, and the
// player) and the league ranking, whose reward button lists the league's rewards.
[Collection("Engine")]
public class RankingTests
{
	[Fact]
	public void GlobalAndLeagueRankingsAndTheLeagueRewards()
	{
		using (GameWorld world = new GameWorld())
		{
			ShopTests.SignIn(world, 1000, 0, record => record.SetOther("TopScore", 1200));
			Program.Handle("send MenuUI PushMultiplayerButton");
			Program.Handle("send GameMode_ConsecutiveVictoriesBattle/RankingButton OnClick");
			Assert.True(world.RunUntil(() => Views.Screen().Contains("GlobalRankViewItem(Clone)] label UserNickNameLabel: Phoenix"), 5), "no global ranking");
			string screen = Views.Screen();
			Assert.Contains("GlobalRankViewItem(Clone)] label ScoreLabel: 5,000", screen);
			Assert.Contains("GlobalRankViewItem(Clone)] label ScoreLabel: 1,200", screen);
			// The player's own row.
			Assert.Contains("GlobalRankUI/GlobalRankListItem] label UserNickNameLabel: Maverick", screen);
			Assert.Contains("GlobalRankUI/GlobalRankListItem] label RankLabel: 2", screen);

			Program.Handle("send MenuUI PushMultiplayerButton");
			Program.Handle("send GameMode_RegularLeagueBattle/RankingButton OnClick");
			Assert.True(world.RunUntil(() => Views.Screen().Contains("LeagueRankUI/LeagueRankGrid/GlobalRankViewItem(Clone)] label UserNickNameLabel: Maverick"), 5), "no league ranking");
			Program.Handle("send LeagueRankUI/RewardButton OnClick");
			Assert.True(world.RunUntil(() => Views.Screen().Contains("checkbox Tab_Ace"), 5), "no league rewards");
			world.RunUntil(() => false, 0.2);
			Program.Handle("send Tab_Ace OnClick");
			Assert.True(world.RunUntil(() => Views.Screen().Contains("LeagueRewardUI_Ace(Clone)] label TitleLabel: 2~10"), 5), "no rank rewards");
			Program.Handle("send Tab_Join OnClick");
			Assert.True(world.RunUntil(() => Views.Screen().Contains("LeagueRewardUI_Join(Clone)]"), 5), "no participation rewards");

			// Tabs switched before the first tab's list is built: the list holds the second tab's rows alone.
			Program.Handle("send Tab_Ace OnClick");
			Program.Handle("send Tab_Join OnClick");
			world.RunUntil(() => false, 0.5);
			Assert.DoesNotContain("LeagueRewardUI_Ace(Clone)]", Views.Screen());
			Assert.Contains("LeagueRewardUI_Join(Clone)]", Views.Screen());
		}
	}
}
