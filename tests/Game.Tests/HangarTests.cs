extern alias server;
using Xunit;

// Hangar job: the requests the upgrade window's HP button (HangarUpgradeWindow.UpgradeHP) and the
// hangar's equip button make, against the servers stand-in.
[Collection("Engine")]
public class HangarTests
{
	[Fact]
	public void UpgradingFighterHpCostsItsPriceAndEquippingTurretChangesEquipment()
	{
		using (GameWorld world = new GameWorld())
		{
			ShopTests.SignIn(world, 1000, 0, record =>
			{
				// A second turret, owned: the Twin cannon.
				server::GameServer.InvenItem turret = record.InvenOf(2000100);
				turret.Values["Item"] = 1;
				turret.Values["TDDMGLevel"] = 1;
				turret.Values["CDGLevel"] = 1;
			});
			Assert.Equal(1, PlayerInfomation.Instance.Inven[1000000].HPLevel);

			// The Trainer's HP from level 1: HPLvUpGold1 100.
			ServerManager.Instance.UpgradeFighter("100", "HP", "1000000", "2", "0", PlayerInfomation.Instance.Inven[1000000].Type, 0);
			Assert.True(world.RunUntil(() => PlayerInfomation.Instance.Inven[1000000].HPLevel == 2 && PlayerInfomation.Instance.Money == 900, 10), "no upgrade");
			Assert.Equal(900, PlayerInfomation.Instance.Money);

			ServerManager.Instance.EquipBaseItem(2000100, 0, false);
			Assert.True(world.RunUntil(() => PlayerInfomation.Instance.EquipTurret == 2000100, 10), "not equipped");
			Assert.Equal(2000100, ShopTests.Record(world).EquipOf("Turret"));
		}
	}
}
