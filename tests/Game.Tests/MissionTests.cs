using System;
using UnityEngine;
using Xunit;

// Missions job: the stage screen opened by the menu bar's mission button, a map's tab, a stage's
// row with its entry cost, its enter button, the fighter choice's confirm button and the matching
// screen's ready button, the stage battle fought through the battle's views to its result, its
// reward popup and final board, against the servers stand-in, through the views that the host
// registers and what the screen shows.
[Collection("Engine")]
public class MissionTests
{
	/// <summary>Opens the stage screen by the menu bar's mission button and waits for its rows.</summary>
	static void OpenStages(GameWorld world)
	{
		Program.Handle("send MenuUI/MissionButton OnClick");
		Assert.True(world.RunUntil(() => Views.Screen().Contains("label StageTitle: Second flight"), 10), "no stage rows");
	}

	/// <summary>Enters the first stage by its row's enter button, confirms the fighters, readies
	/// at the matching screen and fights the stage battle to its result.</summary>
	static void PlayFirstStage(GameWorld world)
	{
		Program.Handle("send EnterBtn OnClick");
		Assert.True(world.RunUntil(() => Views.Screen().Contains("FighterEquipmentListItem(Clone)] label NameLabel: Trainer"), 5), "no fighter choice");
		Program.Handle("send OKBtn OnClick");
		Assert.True(world.RunUntil(() => GameObject.Find("MatchingUI/ReadyForBattleButton") != null && GameManager.Instance.MainUI.FighterEquipmentUI == null, 10), "no matching screen");
		Program.Handle("send MatchingUI/ReadyForBattleButton OnClick");
		Assert.True(world.RunUntil(() => GameManager.Instance.IsPlayingBattleScene && GameManager.Instance.BattleElapsedTime > 0, 30), "no battle");
		Assert.True(BattleTests.Fight(world), "no result");
		Assert.Equal(1, GameManager.Instance.iStageIndex);
	}

	[Fact]
	public void StageBattleGivesItsFirstRewardThenItsRepeatReward()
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

			// The first clear: the stage's fuel taken, its first reward in a box of the reward popup.
			PlayFirstStage(world);
			Assert.Equal(fuel - stage.iEntryOil, ShopTests.Record(world).Fuel);
			Assert.True(world.RunUntil(() => GameManager.Instance.BattleUI.DisplyGainResultObject.activeSelf, 10), "no gains shown");
			Assert.Contains("label GoldLabelUI: " + stage.iFRValue[0], Views.Screen());
			Assert.Equal(1000 + stage.iFRValue[0], PlayerInfomation.Instance.Money);
			Assert.Equal(1000 + stage.iFRValue[0], ShopTests.Record(world).Gold);
			Program.Handle("send ShowFinalResultButton OnClick");
			Assert.True(world.RunUntil(() => GameObject.Find("ThreeBoxButton1") != null, 10), "no reward popup");
			Program.Handle("send ThreeBoxButton1 OnClick");
			Assert.True(world.RunUntil(() => GameObject.Find("ThreeBoxConfirmButton") != null, 5), "no reward shown");
			Assert.Contains("label ThreeBoxItemnAmountLabel1:   +" + stage.iFRValue[0], Views.Screen());
			Program.Handle("send ThreeBoxConfirmButton OnClick");

			// The final board's stage button goes back to the stages; the second clear pays the repeat reward.
			Assert.True(world.RunUntil(() => GameObject.Find("FinalBattleResultUI/MissionStageButton") != null, 10), "no final board");
			Program.Handle("send FinalBattleResultUI/MissionStageButton OnClick");
			Assert.True(world.RunUntil(() => GameManager.Instance.BattleUI == null && Views.Screen().Contains("label StageTitle: Second flight"), 10), "not back at the stages");
			PlayFirstStage(world);
			Assert.True(world.RunUntil(() => PlayerInfomation.Instance.Money == 1000 + stage.iFRValue[0] + stage.iRRValue[0], 10), "no repeat reward");
			Assert.Equal(1000 + stage.iFRValue[0] + stage.iRRValue[0], ShopTests.Record(world).Gold);
			Assert.Equal(fuel - 2 * stage.iEntryOil, ShopTests.Record(world).Fuel);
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
