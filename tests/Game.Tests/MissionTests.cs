using System;
using UnityEngine;
using Xunit;

// Missions job: a stage entered from the stage screen, its battle started and ended, against the
// servers stand-in. The screens' prefabs are not here: the stage screen gets the three airfields
// its scene holds and the matching screen its six modes; a stage's list item is the object the
// list would make from its prefab, and the fighter choice's confirm button is its request.
[Collection("Engine")]
public class MissionTests
{
	[Fact]
	public void EnteringStageTakesItsFuelAndWinningAddsItsReward()
	{
		using (GameWorld world = new GameWorld())
		{
			ShopTests.SignIn(world, 1000, 0);
			MissionStageData stage = DataTable.Instance.m_dicMissionStageData[1];
			int fuel = PlayerInfomation.Instance.Life;

			MissionStageUI screen = GameManager.Instance.MainUI.MissionStageUI;
			for (int i = 0; i < 3; i++)
				screen.AirFieldsList.Add(new GameObject("AirField" + i));
			// The lobby's mission button, then the first map's tab (MissionStageTabUI.OnClick).
			GameManager.Instance.MainUI.StartMissionStageUI();
			world.RunUntil(() => false, 1);
			screen.Active(1);
			world.RunUntil(() => false, 1);

			// The stage's enter button.
			MissionStageListItem item = new GameObject("MissionStageListItem").AddComponent<MissionStageListItem>();
			item.StageIndex = 1;
			item.SendMessage("EntryStage");
			world.RunUntil(() => false, 1);
			// The fighter choice's confirm button (FighterEquipmentUI.StartMissionStage), with the
			// fighters the player has.
			ServerManager.Instance.MissionStageEquipFighter(PlayerInfomation.Instance.arEquipAircraft, PlayerInfomation.Instance.arEquipSkin);
			Assert.True(world.RunUntil(() => GameManager.Instance.lstNPCIndex.Count > 0, 10), "no game start");

			// The matching screen's ready button; the battle scene then stops where its prefabs are
			// missing, and its end is reported as GameOver reports a single game's.
			GameManager.Instance.MainUI.MatchingUI.SendMessage("GameControlUI_ReadyButton");
			Assert.Equal(fuel - stage.iEntryOil, PlayerInfomation.Instance.Life);
			Assert.Equal(fuel - stage.iEntryOil, ShopTests.Record(world).Fuel);

			GameManager.Instance.OnGameOver(true, true, true);
			// The answer's stage clears count the first.
			Assert.True(world.RunUntil(() => GameManager.Instance.iPlayCount == 1 && PlayerInfomation.Instance.Money == 1000 + stage.iFRValue[0], 10), "no result");
			Assert.Equal(1000 + stage.iFRValue[0], PlayerInfomation.Instance.Money);
			Assert.Equal(1000 + stage.iFRValue[0], ShopTests.Record(world).Gold);
		}
	}

	[Fact]
	public void EnteringStageWithoutItsFuelIsRefused()
	{
		using (GameWorld world = new GameWorld())
		{
			ShopTests.SignIn(world, 1000, 0, record => record.Fuel = 0);

			MissionStageListItem item = new GameObject("MissionStageListItem").AddComponent<MissionStageListItem>();
			item.StageIndex = 1;
			item.SendMessage("EntryStage");

			// The low fuel popup instead of the fighter choice.
			Assert.Equal(StringDictionary.GetString(2907), GameManager.Instance.MainUI.PopupUI.SmallDesc.text);
			Assert.Equal(0, PlayerInfomation.Instance.Life);
		}
	}
}
