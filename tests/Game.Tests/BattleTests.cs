extern alias server;
using System;
using UnityEngine;
using Xunit;

// Battle job: from the lobby's buttons through the matching screen's ready button into the battle
// screen and the aircraft, turret, bullets and missiles that the host's views hold. The player
// fires by taps on the screen and the missile button, the opponent as the game has it; the battle
// ends with an aircraft shot down, and its result screen shows what the game end gave. The pause
// button's popup goes on or leaves; a win streak's board goes on to its boss.
[Collection("Engine")]
public class BattleTests
{
	/// <summary>
	/// The random battle from the lobby, ready at the matching screen: the battle begins. each runs
	/// every frame (a second game's side).
	/// </summary>
	internal static void StartBattle(GameWorld world, Action each = null)
	{
		MatchingTests.StartRandomBattle();
		ReadyForBattle(world, each);
	}

	/// <summary>At the matching screen: the opponent shown, its ready button; the battle begins.</summary>
	internal static void ReadyForBattle(GameWorld world, Action each = null)
	{
		each = each ?? (() => { });
		// The opponent shown, the matching screen counts down.
		Assert.True(world.RunUntil(() => { each(); return GameManager.Instance.ReadyCountdownStarted; }, 30), "no opponent");
		Program.Handle("send MatchingUI/ReadyForBattleButton OnClick");
		Assert.True(world.RunUntil(() => { each(); return GameManager.Instance.IsPlayingBattleScene && GameManager.Instance.BattleElapsedTime > 0; }, 30), "no battle");
	}

	/// <summary>After the result's button, a win streak's reward popup: a box, then its confirm.</summary>
	internal static void TakeStreakReward(GameWorld world)
	{
		Assert.True(world.RunUntil(() => GameObject.Find("ThreeBoxButton1") != null, 10), "no reward popup");
		Program.Handle("send ThreeBoxButton1 OnClick");
		Assert.True(world.RunUntil(() => GameObject.Find("ThreeBoxConfirmButton") != null, 5), "no reward shown");
		Program.Handle("send ThreeBoxConfirmButton OnClick");
	}

	/// <summary>
	/// Fights on until the battle's result is shown: a tap on the screen every other frame (the
	/// machine gun's trigger) and the missile button (it takes the tap once the lock-on is charged).
	/// </summary>
	internal static bool Fight(GameWorld world, Action each = null)
	{
		int frame = 0;
		return world.RunUntil(() =>
		{
			if (++frame % 2 == 0)
				Program.Handle("key Fire1");
			if (GameObject.Find("BattleUI/DefaultMissileButtonUI") != null)
				Program.Handle("send BattleUI/DefaultMissileButtonUI OnClick");
			if (each != null)
				each();
			return GameManager.Instance.BattleUI != null && GameManager.Instance.BattleUI.IsShowBattleResult;
		}, 180);
	}

	[Fact]
	public void NpcBattleIsWonOnItsResultScreenAndLeftForTheLobby()
	{
		using (GameWorld world = new GameWorld())
		{
			ShopTests.SignIn(world, 1000, 0);
			StartBattle(world);
			Assert.True(GameManager.Instance.IsAlternativeNPCGamemode);
			AirCraft enemy = GameManager.Instance.EnemyAircraftScript;
			int enemyMaxHP = enemy.AirCraftMaxHP;
			// The fight's screen holds none of the final board's parts.
			Assert.DoesNotContain("button FinalOKButton", Views.Screen());
			// The device tilted, the aim turns the lock-on box off the turret's heading; level again.
			Transform lockOn = GameManager.Instance.PlayerLockOnBoxScript.transform;
			Program.Handle("tilt 0.2 0 -1");
			Assert.True(world.RunUntil(() => Quaternion.Angle(lockOn.rotation, GameManager.Instance.PlayerTurretScript.transform.rotation) > 10, 5), "the aim did not turn");
			Program.Handle("tilt 0 0 -1");

			Assert.True(Fight(world), "no result");
			Assert.True(GameManager.Instance.IsPlayerWinOnBattle);
			Assert.Equal(0, enemy.AirCraftHP);
			Assert.Equal(enemyMaxHP, enemy.TurretACCDamage + enemy.MissileACCDamage);
			// The machine gun hit too, at its rate: its volleys overheated it, and after it cooled, again
			// and again.
			Assert.True(enemy.TurretACCDamage > 0);
			Assert.True(GameManager.Instance.BattleUI.HeatGaugeBarUI.OverheatCount > 10);

			// The gains appear after three seconds: what the game end added to the player.
			BattleUI battle = GameManager.Instance.BattleUI;
			Assert.True(world.RunUntil(() => battle.ResultTitleUI.text.Length > 0, 10), "no gains shown");
			Assert.Equal(1000 + GameManager.Instance.GoldGain + GameManager.Instance.MissionGoldGain, PlayerInfomation.Instance.Money);
			Assert.True(GameManager.Instance.GoldGain > 0);
			string screen = Views.Screen();
			Assert.Contains("label ResultTitleUI: Victory", screen);
			Assert.Contains("label GoldLabelUI: " + string.Format("{0:n0}", GameManager.Instance.GoldGain), screen);
			Assert.Contains("label XPLabelUI: " + string.Format("{0:n0}", GameManager.Instance.ExpGain), screen);
			Assert.Equal("1", ShopTests.Record(world).OtherValue("TotalVictoryCount"));

			// The first win's reward, the final board, then its button back to the lobby.
			Program.Handle("send ShowFinalResultButton OnClick");
			TakeStreakReward(world);
			Assert.True(world.RunUntil(() => battle.FinalOKButton.gameObject.activeInHierarchy && battle.FinalBattleResultUI.activeSelf, 10), "no final board");
			Program.Handle("send FinalBattleResultUI/FinalOKButton OnClick");
			Assert.True(world.RunUntil(() => NextStart.InLobby() && GameManager.Instance.BattleUI == null, 10), "not back in the lobby");
			Assert.False(GameManager.Instance.IsPlayingBattleScene);
		}
	}

	[Fact]
	public void AWinThatLevelsUpShowsTheLevelUpPopupWithItsRewardBeforeTheBoard()
	{
		using (GameWorld world = new GameWorld())
		{
			// One short of level 1's 100 experience: the win's 60 reach level 2 (its reward 150 gold).
			ShopTests.SignIn(world, 1000, 0, record => record.Exp = 99);
			StartBattle(world);
			Assert.True(Fight(world), "no result");
			BattleUI battle = GameManager.Instance.BattleUI;
			Assert.True(world.RunUntil(() => battle.ResultTitleUI.text.Length > 0, 10), "no gains shown");
			Assert.Equal(2, PlayerInfomation.Instance.Level);

			Program.Handle("send ShowFinalResultButton OnClick");
			TakeStreakReward(world);
			Assert.True(world.RunUntil(() => battle.LevelUpPopupUI.GameObjectActive, 10), "no level-up popup");
			string screen = Views.Screen();
			Assert.Contains("LevelUpPopupUI] label LvUprewardLabel: 150 Gold", screen);
			// The reward waits in the mailbox, as the battle screen's popup tells; a tap closes it.
			Assert.Contains("label CharLabel: " + StringDictionary.GetString(100900), screen);
			Assert.Contains(ShopTests.Record(world).Mails, mail => mail.Type == "Gold" && mail.Amount == 150);
			Program.Handle("send CharPopup OnClick");
			Program.Handle("send LevelUpPopupUI/ConfirmButton OnClick");
			Assert.True(world.RunUntil(() => battle.FinalBattleResultUI.activeSelf, 10), "no final board");
		}
	}

	[Fact]
	public void ThePauseButtonsPopupGoesOnWithTheBattleOrLeavesItLostForTheLobby()
	{
		using (GameWorld world = new GameWorld())
		{
			ShopTests.SignIn(world, 1000, 0);
			StartBattle(world);
			// The popup's cancel goes on with the battle; its OK leaves it, lost, for the lobby.
			Program.Handle("send BattleUI/PauseButtonUI OnClick");
			Assert.True(world.RunUntil(() => GameObject.Find("BattlePopupUI/SmallSize/SmallCancelButton") != null, 5), "no pause popup");
			Assert.DoesNotContain("BigOkButton", Views.Screen());
			Program.Handle("send BattlePopupUI/SmallSize/SmallCancelButton OnClick");
			float elapsed = GameManager.Instance.BattleElapsedTime;
			Assert.True(world.RunUntil(() => GameManager.Instance.BattleElapsedTime > elapsed + 1, 5), "the battle did not go on");
			Assert.False(GameManager.Instance.BattleUI.BattlePopupUI.gameObject.activeSelf);
			Program.Handle("send BattleUI/PauseButtonUI OnClick");
			Assert.True(world.RunUntil(() => GameObject.Find("BattlePopupUI/SmallSize/SmallOkButton") != null, 5), "no pause popup");
			Program.Handle("send BattlePopupUI/SmallSize/SmallOkButton OnClick");
			Assert.True(world.RunUntil(() => NextStart.InLobby() && GameManager.Instance.BattleUI == null, 10), "not back in the lobby");
			// The game end, sent as the battle is left, reaches the servers.
			Assert.True(world.RunUntil(() => ShopTests.Record(world).OtherValue("TotalDefeatCount") == "1", 5), "no lost game end");
		}
	}

	[Fact]
	public void AFourthStraightWinsBoardGoesOnToTheBossPopupWhoseButtonFightsTheBoss()
	{
		using (GameWorld world = new GameWorld())
		{
			// The servers stand-in's matching rules have the boss at four straight wins.
			ShopTests.SignIn(world, 1000, 0, record => record.SetOther("PVPConsecutiveVictory", 3));
			StartBattle(world);
			Assert.True(Fight(world), "no result");
			BattleUI battle = GameManager.Instance.BattleUI;
			Assert.True(world.RunUntil(() => battle.ResultTitleUI.text.Length > 0, 10), "no gains shown");
			Program.Handle("send ShowFinalResultButton OnClick");
			TakeStreakReward(world);
			Assert.True(world.RunUntil(() => battle.FinalBattleResultUI.activeSelf, 10), "no final board");
			Program.Handle("send FinalBattleResultUI/ContinueBattle OnClick");
			Assert.Contains("label BossNameLabel: Falcon", Views.Screen());

			Program.Handle("send BossPopUpUI/VSBossButton OnClick");
			ReadyForBattle(world);
			Assert.True(GameManager.Instance.IsBossNPCBattle);
			Assert.Equal("Falcon", GameManager.Instance.EnemyUserNickName);
			Assert.True(Fight(world), "no result");
			// Won or lost, its end is the player's second battle on the servers.
			battle = GameManager.Instance.BattleUI;
			Assert.True(world.RunUntil(() => battle.ResultTitleUI.text.Length > 0, 10), "no gains shown");
			Assert.Equal("2", ShopTests.Record(world).OtherValue("TotalPlayCount"));
		}
	}

	/// <summary>A second game (the Peer) paired, ready once told the game is; the battle begins.</summary>
	static Peer StartBattleOfTwo(GameWorld world)
	{
		Peer peer = new Peer(world, "PEER_ICEMAN", "Iceman", 3);
		ShopTests.SignIn(world, 1000, 0);
		Assert.True(world.RunUntil(() => { peer.FrameMove(); return peer.LoggedOn; }, 10), "peer not logged on");
		peer.RegisterRandomBattle();
		bool ready = false;
		StartBattle(world, () =>
		{
			peer.FrameMove();
			if (peer.PartnerReady && !ready)
			{
				ready = true;
				peer.ReadyForBattle();
			}
		});
		Assert.False(GameManager.Instance.IsSingleGameMode);
		return peer;
	}

	[Fact]
	public void BattleOfTwoEndsWithTheWinnerAndTheLoserOnBothSides()
	{
		using (GameWorld world = new GameWorld())
		using (Peer peer = StartBattleOfTwo(world))
		{
			// The partner's aircraft has the HP it told.
			Assert.Equal(1000, GameManager.Instance.EnemyAircraftScript.AirCraftMaxHP);
			Assert.True(Fight(world, peer.FrameMove), "no result");
			Assert.True(peer.DamageInfoIn, "the partner was not told the damage");
			Assert.Equal(7, peer.BattleResult);
			Assert.True(GameManager.Instance.IsPlayerWinOnBattle);
			Assert.Equal("1", ShopTests.Record(world).OtherValue("TotalVictoryCount"));
		}
	}

	[Fact]
	public void TheSideThatRetreatsLosesThoughItAsksFirst()
	{
		using (GameWorld world = new GameWorld())
		using (Peer peer = StartBattleOfTwo(world))
		{
			peer.Retreat();
			Assert.True(world.RunUntil(() => { peer.FrameMove(); return peer.BattleResult >= 0 && GameManager.Instance.BattleUI.ResultTitleUI.text.Length > 0; }, 20), "no result");
			Assert.Equal(7, peer.BattleResult);
			Assert.True(GameManager.Instance.IsPlayerWinOnBattle);
			Assert.Contains("label ResultTitleUI: Victory", Views.Screen());
		}
	}
}
