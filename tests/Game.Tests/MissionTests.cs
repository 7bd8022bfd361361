using System;
using UnityEngine;
using Xunit;

// Missions job: the stage screen opened by the menu bar's mission button, a map's tab, a stage's
// row with its entry cost, its enter button, the fighter choice's confirm button and the matching
// screen's ready button, against the servers stand-in, through the views that the host registers
// and what the screen shows. The battle's views are not here yet: its end is reported as GameOver
// reports a single game's.
[Collection("Engine")]
public class MissionTests
{
	/// <summary>Opens the stage screen by the menu bar's mission button and waits for its rows.</summary>
	static void OpenStages(GameWorld world)
	{
		Program.Handle("send MenuUI/MissionButton OnClick");
		Assert.True(world.RunUntil(() => Views.Screen().Contains("label StageTitle: Second flight"), 10), "no stage rows");
	}

	[Fact]
	public void EnteringStageTakesItsFuelAndWinningAddsItsReward()
	{
		using (GameWorld world = new GameWorld())
		{
			ShopTests.SignIn(world, 1000, 0);
			MissionStageData stage = DataTable.Instance.m_dicMissionStageData[1];
			int fuel = PlayerInfomation.Instance.Life;

			OpenStages(world);
			Program.Handle("send MissionStageTab(Clone) OnClick");
			world.RunUntil(() => false, 1);
			Assert.True(world.RunUntil(() => Views.Screen().Contains("label StageTitle: Second flight"), 10), "no stage rows on the map's tab");
			string screen = Views.Screen();
			Assert.Contains("MissionStageListItem(Clone)] label StageTitle: First flight", screen);
			Assert.Contains("MissionStageListItem(Clone)] label EntryOil: - " + stage.iEntryOil, screen);

			// The first stage's enter button, then the fighter choice with the player's fighter.
			Program.Handle("send EnterBtn OnClick");
			Assert.True(world.RunUntil(() => Views.Screen().Contains("FighterEquipmentListItem(Clone)] label NameLabel: Trainer"), 5), "no fighter choice");
			Program.Handle("send OKBtn OnClick");
			Assert.True(world.RunUntil(() => GameManager.Instance.lstNPCIndex.Count > 0, 10), "no game start");
			Assert.True(GameManager.Instance.MainUI.FighterEquipmentUI == null, "the fighter choice is still open");

			// The matching screen's ready button takes the stage's fuel; the battle scene then stops
			// where its views are missing.
			Program.Handle("send MatchingUI GameControlUI_ReadyButton");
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
	public void StageScreenClosesToTheLobbyAndRefusesEntryWithoutFuel()
	{
		using (GameWorld world = new GameWorld())
		{
			ShopTests.SignIn(world, 1000, 0, record => record.Fuel = 0);
			MainUI mainUI = GameManager.Instance.MainUI;

			OpenStages(world);
			Input.PressKey("Escape");
			Assert.True(world.RunUntil(() => Views.Screen().Contains("[MainUI/LobbyUI] button MailButton"), 2), "the back key did not return to the lobby");
			Assert.False(mainUI.MissionStageUI.gameObject.activeSelf);

			// The low fuel popup instead of the fighter choice.
			OpenStages(world);
			Program.Handle("send EnterBtn OnClick");
			Assert.Equal(StringDictionary.GetString(2907), mainUI.PopupUI.SmallDesc.text);
			Assert.Null(mainUI.FighterEquipmentUI);
			Assert.Equal(0, PlayerInfomation.Instance.Life);

			Program.Handle("send MissionStageUI/CloseButton OnClick");
			Assert.Equal("LobbyUI", mainUI.CurrentActiveUI);
			Assert.Contains("[MainUI/LobbyUI] button MailButton", Views.Screen());
		}
	}
}
