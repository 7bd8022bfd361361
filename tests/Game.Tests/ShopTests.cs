extern alias server;
using System;
using Xunit;

// Shop job: buying an item from the shop's screen (ShopUI.BuyItem, as its buy button does),
// against the servers stand-in.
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

	/// <summary>Registers the device's player as one past the sign-in's screens: named Maverick, the
	/// terms read, a pilot chosen (with its card) and the tutorial done.</summary>
	public static server::GameServer.PlayerRecord Register(GameWorld world)
	{
		lock (world.Players.Sync)
		{
			server::GameServer.PlayerRecord record = world.Players.Register(GameWorld.DeviceUid, DateTimeOffset.UtcNow.ToUnixTimeSeconds());
			foreach (string field in new[] { "Nickname:Maverick", "TosRead:1", "TutorialFlag:1", "EquipPilot:3000100", "EquipPCard:3500100", "Inven:Item_3000100_1", "Inven:PCard_3500100_0" })
				record.ApplyField(field.Remove(field.IndexOf(':')), field.Substring(field.IndexOf(':') + 1), record.RegTime);
			return record;
		}
	}

	public static server::GameServer.PlayerRecord Record(GameWorld world)
	{
		lock (world.Players.Sync)
			return world.Players.Find(GameWorld.DeviceUid);
	}

	[Fact]
	public void BuyingWithGoldLowersGoldByPriceAndAddsItem()
	{
		using (GameWorld world = new GameWorld())
		{
			SignIn(world, 1000, 0);

			// Shield: GPrice 150.
			GameManager.Instance.MainUI.ShopUI.BuyItem(4000100);

			Assert.True(world.RunUntil(() => PlayerInfomation.Instance.Inven.ContainsKey(4000100) && PlayerInfomation.Instance.Money == 850, 10), "no item");
			Assert.Equal(1, PlayerInfomation.Instance.Inven[4000100].Amount);
			Assert.Equal(850, PlayerInfomation.Instance.Money);
			Assert.Equal(850, Record(world).Gold);
		}
	}

	[Fact]
	public void BuyingWithTooLittleGoldIsRefused()
	{
		using (GameWorld world = new GameWorld())
		{
			SignIn(world, 100, 0);
			GameManager.Instance.MainUI.bShowPopup = false;

			GameManager.Instance.MainUI.ShopUI.BuyItem(4000100);
			world.RunUntil(() => false, 1);

			Assert.True(GameManager.Instance.MainUI.bShowPopup, "no refusal shown");
			Assert.False(PlayerInfomation.Instance.Inven.ContainsKey(4000100));
			Assert.Equal(100, PlayerInfomation.Instance.Money);
			Assert.False(Record(world).Owns(4000100));
		}
	}
}
