extern alias server;
using Xunit;

// Hangar job: the fighter and turret hangars opened by the lobby's buttons, an upgrade by the
// upgrade window's row, a skin shown by the arrow, a turret chosen by its rank
// tab and equipped by the equip button, an upgrade with too little gold refused, and a skin
// received again by mail enchanted, against the servers stand-in, through the views that the
// host registers and what the screen shows.
[Collection("Engine")]
public class HangarTests
{
	static void Send(GameWorld world, string line)
	{
		Program.Handle(line);
		world.RunUntil(() => false, 0.5);
	}

	[Fact]
	public void UpgradingFighterHpCostsItsPriceAndEquippingTurretChangesEquipment()
	{
		using (GameWorld world = new GameWorld())
		{
			ShopTests.SignIn(world, 1000, 0, record =>
			{
				// A second turret, owned: the Twin cannon (rank B).
				server::GameServer.InvenItem turret = record.InvenOf(2000100);
				turret.Values["Item"] = 1;
				turret.Values["TDDMGLevel"] = 1;
				turret.Values["CDGLevel"] = 1;
				// And the Trainer's Desert skin, at level 1.
				record.InvenOf(1500000).Values["Skin"] = 1;
			});
			Send(world, "send LobbyUI/HangarButton OnClick");
			Assert.Contains("HangarFighterUI/HangarWindow] label itemname: Trainer", Views.Screen());

			// The Trainer's HP from level 1: HPLvUpGold1 100.
			Send(world, "send HangarWindow/UpgradeButton OnClick");
			Assert.Contains("label CostLabel: 100", Views.Screen());
			Program.Handle("send UpgradeHPButton OnClick");
			Assert.True(world.RunUntil(() => PlayerInfomation.Instance.Inven[1000000].HPLevel == 2 && PlayerInfomation.Instance.Money == 900, 10), "no upgrade");
			Assert.Equal(2, ShopTests.Record(world).InvenOf(1000000).Values["HPLevel"]);

			// The list's row (closing the upgrade window), then the skin panel.
			Send(world, "send HangarListViewItem(Clone)/ItemButton OnClick");
			Send(world, "send RightArrowButton OnClick");
			Assert.Contains("label SkinLevelLabel: Lv.1/3", Views.Screen());

			Send(world, "send MenuUI/MainButton OnClick");
			Send(world, "send LobbyUI/TurretHangarButton OnClick");
			Send(world, "send TabB OnClick");
			Assert.Contains("HangarTurretUI/HangarWindow] label itemname: Twin cannon", Views.Screen());
			Program.Handle("send EquipButton OnClick");
			Assert.True(world.RunUntil(() => ShopTests.Record(world).EquipOf("Turret") == 2000100, 10), "not equipped");
			world.RunUntil(() => false, 0.5);
			Assert.Contains("HangarTurretUI/HangarWindow] button EquippedButton", Views.Screen());
		}
	}

	[Fact]
	public void UpgradeWithTooLittleGoldIsRefused()
	{
		using (GameWorld world = new GameWorld())
		{
			ShopTests.SignIn(world, 50, 0);
			Send(world, "send LobbyUI/TurretHangarButton OnClick");
			Send(world, "send HangarWindow/UpgradeButton OnClick");
			Send(world, "send UpgradeTDMButton OnClick");
			// The code's own refusal: the popup of too little gold (string 2909).
			Assert.Contains("PopupUI] label SmallDesc: " + StringDictionary.GetString(2909), Views.Screen());
			Assert.Equal(1, ShopTests.Record(world).InvenOf(2000000).Values["TDDMGLevel"]);
			Assert.Equal(50, PlayerInfomation.Instance.Money);
		}
	}

	[Fact]
	public void SkinReceivedAgainByMailIsEnchanted()
	{
		using (GameWorld world = new GameWorld())
		{
			// Two Desert skins: the first is new, the second's experience (SkinDuplicateExp 50) enchants it.
			MailTests.OpenMailbox(world, MailTests.Mail("1500000", 2));
			Program.Handle("send MailListViewItem(Clone)/IndividualReceiveButtonUI OnClick");
			Assert.True(world.RunUntil(() => GameManager.Instance.MainUI.EnchantWindowPopup != null, 10), "no enchant");
			world.RunUntil(() => false, 3);
			Assert.Contains("EnchantWindowUI] label SkinNameLabel: Desert skin", Views.Screen());
			Assert.Equal(50, ShopTests.Record(world).InvenOf(1500000).Values["SkinExp"]);
			Send(world, "send EnchantWindowUI/CancelButton OnClick");
			Assert.DoesNotContain("EnchantWindowUI]", Views.Screen());
		}
	}
}
