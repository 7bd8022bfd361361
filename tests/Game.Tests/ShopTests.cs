extern alias server;
using System;
using UnityEngine;
using Xunit;

// Shop job: buying items by the shop's tabs, item slots and buy buttons, against the servers
// stand-in, through the views that the host registers and what the screen shows.
[Collection("Engine")]
public class ShopTests
{
	/// <summary>Signs a new player in with this gold and these medals and runs until the game's
	/// tables and the player's record have arrived.</summary>
	public static void SignIn(GameWorld world, int gold, int medal, Action<server::GameServer.PlayerRecord> prepare = null)
	{
		lock (world.Players.Sync)
		{
			server::GameServer.PlayerRecord record = Register(world);
			record.Gold = gold;
			record.Medal = medal;
			if (prepare != null)
				prepare(record);
		}
		world.Start();
		Assert.True(world.RunUntil(() => PlayerInfomation.Instance != null && PlayerInfomation.Instance.Nickname == "Maverick"
			&& DataTable.Instance != null && DataTable.Instance.m_mapItemBase.ContainsKey(4300000)), "not signed in: " + (PlayerInfomation.Instance == null ? "no player" : PlayerInfomation.Instance.Nickname) + " items " + (DataTable.Instance == null ? -1 : DataTable.Instance.m_mapItemBase.Count));
		world.RunUntil(() => false, 1);
	}

	/// <summary>Registers the device's player (or uid's) as one past the sign-in's screens: named Maverick, the
	/// terms read, a pilot chosen (with its card) and the tutorial done.</summary>
	public static server::GameServer.PlayerRecord Register(GameWorld world, string uid = null)
	{
		lock (world.Players.Sync)
		{
			server::GameServer.PlayerRecord record = world.Players.Register(uid ?? GameWorld.DeviceUid, DateTimeOffset.UtcNow.ToUnixTimeSeconds());
			foreach (string field in new[] { "Nickname:Maverick", "TosRead:1", "TutorialFlag:1", "EquipPilot:3000100", "EquipPCard:3500100", "Inven:Item_3000100_1", "Inven:EvadeLevel_3000100_1", "Inven:PCard_3500100_0" })
				record.ApplyField(field.Remove(field.IndexOf(':')), field.Substring(field.IndexOf(':') + 1), record.RegTime);
			return record;
		}
	}

	public static server::GameServer.PlayerRecord Record(GameWorld world)
	{
		lock (world.Players.Sync)
			return world.Players.Find(GameWorld.DeviceUid);
	}

	/// <summary>Opens the shop by the lobby's shop button and its consumables' tab.</summary>
	static void OpenConsumables(GameWorld world)
	{
		Program.Handle("send LobbyUI/ShopButton OnClick");
		Assert.True(world.RunUntil(() => GameObject.Find("Consumption") != null, 5), "no shop");
		Program.Handle("send Consumption OnClick");
		Assert.True(world.RunUntil(() => GameObject.Find("ShopItem1") != null, 5), "no consumables");
	}

	[Fact]
	public void ItemsAreBoughtWithGoldAndMedalsByTheirSlotsAndBuyButtons()
	{
		using (GameWorld world = new GameWorld())
		{
			SignIn(world, 1000, 30);
			OpenConsumables(world);

			// The Repair kit (slot 1, GPrice 100; a new player holds 3), then the Gold booster
			// (slot 3, MPrice 10).
			Program.Handle("send ShopItem1 OnClick");
			Assert.Contains("ShopItemInfoWindowUI] label ImageName: Repair kit", Views.Screen());
			Program.Handle("send GoldBuyButton OnClick");
			Assert.True(world.RunUntil(() => PlayerInfomation.Instance.Money == 900 && Views.Screen().Contains("ShopItem1] label QuantityLabel: 4"), 10), "the repair kit was not bought");
			Program.Handle("send ShopItem3 OnClick");
			Program.Handle("send MedalBuyButton OnClick");
			Assert.True(world.RunUntil(() => PlayerInfomation.Instance.Medal == 20 && PlayerInfomation.Instance.Inven.ContainsKey(4100000), 10), "the gold booster was not bought");
			world.RunUntil(() => false, 1);
			Assert.Contains("label GoldLabel: 900", Views.Screen());
			Assert.Equal(900, Record(world).Gold);
			Assert.Equal(20, Record(world).Medal);
		}
	}

	[Fact]
	public void BuyingWithTooLittleGoldIsRefused()
	{
		using (GameWorld world = new GameWorld())
		{
			SignIn(world, 50, 0);
			OpenConsumables(world);

			Program.Handle("send ShopItem1 OnClick");
			Program.Handle("send GoldBuyButton OnClick");
			world.RunUntil(() => false, 1);

			Assert.Contains("PopupUI] label SmallDesc: Not enough gold.", Views.Screen());
			Assert.Equal(3, PlayerInfomation.Instance.Inven[4000000].Amount);
			Assert.Equal(50, PlayerInfomation.Instance.Money);
			Assert.Equal(50, Record(world).Gold);
		}
	}
}
