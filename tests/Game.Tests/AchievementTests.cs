using UnityEngine;
using Xunit;

// Achievements job: the battle's mission, won in an NPC battle played from the lobby through the
// views, reports its achievement through SocialManager to the platform plugin (the Android bridge),
// and its reward comes with the game end.
[Collection("Engine")]
public class AchievementTests
{
	[Fact]
	public void MissionWonInBattleReachesThePluginWithItsId()
	{
		using (GameWorld world = new GameWorld())
		{
			ShopTests.SignIn(world, 1000, 0);
			// The battle screen's mission chooser set, as its inspector field allows, to mission 14:
			// win the battle (its achievement ACHIEVEMENT_ID_013).
			((GameObject)Resources.Load("BattleUI")).GetComponent<BattleUI>().MissionUI.ForceMissionNumber = 14;
			BattleTests.StartBattle(world);
			Assert.True(BattleTests.Fight(world), "no result");

			Assert.True(GameManager.Instance.BattleUI.MissionUI.IsWin());
			Assert.Contains(AndroidJavaObject.Calls, call => call.EndsWith(".mainActivity.SetAchievements(ACHIEVEMENT_ID_013)"));
			Assert.Equal(100, GameManager.Instance.MissionGoldGain);
			Assert.Equal(1000 + GameManager.Instance.GoldGain + 100, PlayerInfomation.Instance.Money);
		}
	}
}
