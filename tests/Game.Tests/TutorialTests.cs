using Xunit;

// Tutorials job: a new player's first tutorial, started at sign-in, goes a step on; the step is
// kept by the servers stand-in and read back when the game starts again.
[Collection("Engine")]
public class TutorialTests
{
	[Fact]
	public void TutorialStepIsSavedAndReadBackAtNextStart()
	{
		using (GameWorld world = new GameWorld())
		{
			// Sign-in starts the tutorial at its first step (101, 1), which reports the next (101, 2).
			ShopTests.SignIn(world, 0, 0, record => record.SetOther("TutorialFlag", 0));
			Assert.Equal(101, PlayerInfomation.Instance.nTutorialCategory);
			Assert.Equal(2, PlayerInfomation.Instance.nTutorialSequence);

			// A tap on the tutorial's overlay: step (101, 2) shows and reports (102, 1).
			GameManager.Instance.MainUI.TutorialManager.DoAction();
			Assert.Equal("102", ShopTests.Record(world).OtherValue("TutorialStepCategory"));
			Assert.Equal("1", ShopTests.Record(world).OtherValue("TutorialStepIndex"));

			world.Restart();
			Assert.True(world.RunUntil(() => PlayerInfomation.Instance != null && PlayerInfomation.Instance.Nickname == "Maverick"
				&& PlayerInfomation.Instance.nTutorialCategory != 0 && PlayerInfomation.Instance.nTutorialSequence != 0), "not signed in again");
			Assert.Equal(102, PlayerInfomation.Instance.nTutorialCategory);
			Assert.Equal(1, PlayerInfomation.Instance.nTutorialSequence);
		}
	}
}
