using Xunit;

// Battle and sign-in rules of GameManager: the player's gear cost from the tables and the equipped
// items, and an enemy's boost as the P2P path hands it on.
[Collection("Engine")]
public class GameManagerTests
{
	[Fact]
	public void GearCostAddsLevelFighterAndTurretStats()
	{
		using (GameWorld world = new GameWorld())
		{
			ShopTests.SignIn(world, 1000, 0, record =>
			{
				record.Level = 2;
				record.InvenOf(1000000).Values["HPLevel"] = 3;
				record.InvenOf(1000000).Values["MOVLevel"] = 2;
				record.InvenOf(2000000).Values["TDDMGLevel"] = 4;
			});

			// As a battle's start (StartRandomBattle) calculates it.
			GameManager.Instance.CalcGearCost(PlayerInfomation.Instance.EquipAircraft);

			// GunMan level 2: GearCoast 150, Hp 1100, TurretDmg 11. Trainer: Hp 1000 + 50 x 3,
			// Movement 100 + 5 x 2. Machine gun: TurretDmg 10 + 1 x 4.
			Assert.Equal(150f + (1100 + 1000 + 150) + (100 + 10) + (10 + 4 + 11), PlayerInfomation.Instance.UserGearCoast);
		}
	}

	[Fact]
	public void EnemyBoostSpeedsUpTheDodgersTurn()
	{
		using (GameWorld world = new GameWorld())
		{
			ShopTests.SignIn(world, 1000, 0);
			GameManager game = GameManager.Instance;
			game.PlayerMovement = 1000f;
			game.EnemyMovement = 1000;
			// The enemy's aircraft and its boost effect's art belong to the battle scene, not here.
			game.EnemyAircraftScript = null;

			// NetworkManager.OnNotifyUseBoost(remote, context, 1500, 3000) passes thousandths on.
			game.OnUseBoost(1500 * 0.001f, 3000 * 0.001f);

			Assert.True(game.IsEnemyUsingBoost);
			// The enemy's movement 1000 x 1.5 against the player's 1000: 35 + 500 / 100.
			Assert.Equal(40f, game.DodgerController.TurnSpeed, 3);
		}
	}
}
