using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Tutorials job: the tutorial's overlays in the lobby, each showing its step's line and tapped,
// go a step on, and the servers stand-in keeps the step; the third step starts the tutorial's
// battle, played through its reward's line to its end, which reports the next step (103, 1); the
// shop's, purchase and fuel steps lead to the lobby; the next start is the plain lobby with its
// arrival's notice.
[Collection("Engine")]
public class TutorialTests
{
	[Fact]
	public void OverlaysAndTheTutorialsBattleLeadToTheLobby()
	{
		using (GameWorld world = new GameWorld())
		{
			// Sign-in starts the tutorial at its first step (101, 1), which reports the next (101, 2).
			ShopTests.SignIn(world, 3000, 30, record => record.SetOther("TutorialFlag", 0));
			Assert.Contains("[MainUI/TutorialManager] label Desc: Welcome, Maverick! This lobby is your base.", Views.Screen());

			Program.Handle("send Tutorial1011 OnClick");
			Assert.Contains("[MainUI/TutorialManager] label Desc: Tap to start your first training flight.", Views.Screen());
			Assert.Equal("102", ShopTests.Record(world).OtherValue("TutorialStepCategory"));

			Program.Handle("send Tutorial1012 OnClick");
			Assert.True(world.RunUntil(() => Views.Screen().Contains("[TutorialUI(Clone)] label PopupLabel: Welcome to the training field, Maverick!"), 20), "no tutorial battle");
			Assert.Equal(GameManager.BattleTypeTAG.Tutorial, GameManager.Instance.BattleType);
			// Played through as BattleTests.Fight plays: the popups and the machine gun by taps on the
			// screen, the item, missile and dodge buttons; its end goes on to the next step (103, 1).
			int frame = 0;
			bool rewardShown = false;
			Assert.True(world.RunUntil(() =>
			{
				BattleUI battle = GameManager.Instance.BattleUI;
				rewardShown |= battle != null && battle.TutorialUI != null && battle.TutorialUI.PopupLabel.text == "Training complete! You earned 2000 gold.";
				if (++frame % 2 == 0)
					Program.Handle("key Fire1");
				foreach (string button in new[] { "Item1ButtonUI", "DefaultMissileButtonUI", "SpecialMissileButtonUI", "DodgeButtonUI" })
					if (GameObject.Find("BattleUI/" + button) != null)
						Program.Handle("send BattleUI/" + button + " OnClick");
				return frame % 30 == 0 && Views.Screen().Contains("button Tutorial1031");
			}, 480), "the tutorial's battle did not end");
			Assert.True(rewardShown, "no reward line");
			List<int> steps = new List<int> { 1031, 1191, 1211 };
			for (int i = 1; i <= 16; i++)
				steps.Insert(steps.Count - 1, int.Parse("120" + i));
			for (int i = 1; i <= 6; i++)
				steps.Add(int.Parse("122" + i));
			foreach (int step in steps)
			{
				Assert.True(world.RunUntil(() => Views.Screen().Contains("button Tutorial" + step), 10), "no step " + step);
				Assert.DoesNotContain("FTE_Tutorial_", Views.Screen());
				Program.Handle("send Tutorial" + step + " OnClick");
				// As a player taps: the lobby's own refresh of the player info is answered first.
				world.RunUntil(() => false, 0.5);
			}
			Assert.True(world.RunUntil(() => NextStart.InLobby() && GameManager.Instance.MainUI.TutorialManager == null, 10), "not in the lobby");
			Assert.Equal("7", ShopTests.Record(world).OtherValue("TutorialStepIndex"));

			// The next start is the plain lobby, whose arrival shows the login's notice.
			world.Restart();
			Assert.True(world.RunUntil(() => NextStart.InLobby() && Views.Screen().Contains("NoticeUI] label NoticeTitleLabel: Welcome")), "no notice at the lobby's arrival");
			Assert.DoesNotContain("TutorialManager", Views.Screen());
		}
	}

	[Fact]
	public void AStepKeptByTheServersShowsItsLine()
	{
		using (GameWorld world = new GameWorld())
		{
			// At step (120, 5) the start goes on at its overlay in the shop, whose text is the step's
			// line in the English table.
			ShopTests.SignIn(world, 3000, 30, record =>
			{
				record.SetOther("TutorialFlag", 0);
				record.SetOther("TutorialStepCategory", 120);
				record.SetOther("TutorialStepIndex", 5);
			});
			Assert.True(world.RunUntil(() => Views.Screen().Contains("[MainUI/TutorialManager] label Desc: Fuel refills over time."), 5), "no step's line");
		}
	}
}
