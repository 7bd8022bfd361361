extern alias server;
using System;
using UnityEngine;
using Xunit;

// League battles job: the multiplayer menu's league buttons, each open as the servers stand-in's
// stage-entry check answers (the level limits of its service flags), and a league battle from its
// button through the league's matching (the NPC in the rival's place) to its result, whose league
// ranking popup shows the league's score and the player's new rank, and whose board goes on to the
// league's next matching.
[Collection("Engine")]
public class LeagueTests
{
	[Fact]
	public void AtLevelThreeTheTopGunLeagueIsShutAndARegularLeagueBattleEndsWithItsScoreAndRank()
	{
		using (GameWorld world = new GameWorld())
		{
			ShopTests.SignIn(world, 1000, 0, record => record.Level = 3);
			Program.Handle("send MenuUI/MultiplayerButton OnClick");
			Program.Handle("send GameMode_TopgunLeagueBattle/BattleButton OnClick");
			Assert.Contains("ToastUI] label MessageLabel: The top gun league opens at level 5.", Views.Screen());
			Assert.False(GameManager.Instance.MainUI.MatchingUI.gameObject.activeSelf);

			Program.Handle("send GameMode_RegularLeagueBattle/BattleButton OnClick");
			BattleTests.ReadyForBattle(world);
			Assert.Equal(GameManager.BattleTypeTAG.RegularLeague, GameManager.Instance.BattleType);
			Assert.True(BattleTests.Fight(world), "no result");
			BattleUI battle = GameManager.Instance.BattleUI;
			Assert.True(world.RunUntil(() => battle.ResultTitleUI.text.Length > 0, 10), "no gains shown");
			Assert.Contains("label ResultTitleUI: Victory", Views.Screen());

			// The league's score (the battle's rank and the level's points) is the player's rating,
			// which takes the player from the last rank to the first.
			Program.Handle("send ShowFinalResultButton OnClick");
			BattleTests.TakeStreakReward(world);
			Assert.True(world.RunUntil(() => battle.RankChgPopup.IsActivity(), 10), "no league ranking");
			int rating = int.Parse(ShopTests.Record(world).OtherValue("RegularLeagueRating"));
			Assert.True(rating > 30);
			string screen = Views.Screen();
			Assert.Contains("label Score: " + string.Format("{0:n0}", rating) + " points", screen);
			Assert.Contains("label Rank: Up to rank 1", screen);

			// The popup's button, then the board's continue: the league's next matching.
			Program.Handle("send ConfirmLeagueRankChange OnClick");
			Assert.True(world.RunUntil(() => battle.FinalBattleResultUI.activeSelf, 10), "no final board");
			Program.Handle("send FinalBattleResultUI/ContinueBattle OnClick");
			Assert.True(world.RunUntil(() => GameManager.Instance.ReadyCountdownStarted, 30), "no next league battle");
			Assert.Equal(GameManager.BattleTypeTAG.RegularLeague, GameManager.Instance.BattleType);
		}
	}
}
