using UnityEngine;
using Xunit;

// Achievements job: the battle's mission, won, reports its achievement through SocialManager to
// the platform plugin (the Android bridge). The battle scene's prefab is not here: its mission
// panel is the object the prefab holds, started as the battle scene starts it, and the battle's
// end is reported as GameOver reports it.
[Collection("Engine")]
public class AchievementTests
{
	[Fact]
	public void MissionWonInBattleReachesThePluginWithItsId()
	{
		using (GameWorld world = new GameWorld())
		{
			ShopTests.Register(world);
			world.Start();
			Assert.True(world.RunUntil(NextStart.InLobby), "no lobby");

			GameObject battleObject = new GameObject("BattleUI");
			battleObject.SetActive(false);
			BattleUI battleUI = battleObject.AddComponent<BattleUI>();
			battleUI.MissionUI = new GameObject("MissionUI").AddComponent<MissionUI>();
			battleUI.MissionUI.transform.parent = battleObject.transform;
			battleUI.MissionUI.MissionLabel = new GameObject("MissionLabel").AddComponent<UILabel>();
			battleUI.MissionUI.SuccessObj = new GameObject("SuccessObj");
			GameManager.Instance.BattleUI = battleUI;

			// Mission 14: win the battle (its achievement ACHIEVEMENT_ID_013).
			battleUI.MissionUI.ForceMissionNumber = 14;
			battleUI.MissionUI.MissionStart(false);
			GameManager.Instance.OnGameOver(true, true, true);

			Assert.True(battleUI.MissionUI.IsWin());
			Assert.Contains(AndroidJavaObject.Calls, call => call.EndsWith(".mainActivity.SetAchievements(ACHIEVEMENT_ID_013)"));
		}
	}
}
