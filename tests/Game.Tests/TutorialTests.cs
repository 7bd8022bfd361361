using Xunit;

// Tutorials job: the tutorial's overlays in the lobby, each tapped, go a step on, and the servers
// stand-in keeps the step; the third step starts the tutorial's battle.
[Collection("Engine")]
public class TutorialTests
{
	[Fact]
	public void OverlaysGoOnToTheTutorialsBattle()
	{
		using (GameWorld world = new GameWorld())
		{
			// Sign-in starts the tutorial at its first step (101, 1), which reports the next (101, 2).
			ShopTests.SignIn(world, 0, 0, record => record.SetOther("TutorialFlag", 0));
			Assert.Contains("[MainUI/TutorialManager] label Desc: FTE_Tutorial_101_001", Views.Screen());

			Program.Handle("send Tutorial1011 OnClick");
			Assert.Contains("[MainUI/TutorialManager] label Desc: FTE_Tutorial_101_002", Views.Screen());
			Assert.Equal("102", ShopTests.Record(world).OtherValue("TutorialStepCategory"));
			Assert.Equal("1", ShopTests.Record(world).OtherValue("TutorialStepIndex"));

			Program.Handle("send Tutorial1012 OnClick");
			Assert.True(GameManager.Instance.IsTutorial, "the tutorial's battle did not start");
			Assert.Equal(GameManager.BattleTypeTAG.Tutorial, GameManager.Instance.BattleType);
		}
	}
}
