extern alias server;
using System;
using Xunit;

// Sign-in job: from the host's scenes against the servers stand-in, the player's record arrives
// in PlayerInfomation.
[Collection("Engine")]
public class SignInTests
{
	[Fact]
	public void PlayerRecordArrivesInPlayerInfomation()
	{
		using (GameWorld world = new GameWorld())
		{
			lock (world.Players.Sync)
			{
				server::GameServer.PlayerRecord record = ShopTests.Register(world);
				record.Level = 7;
				record.Gold = 12345;
				record.Fuel = 3;
			}
			world.Start();

			Assert.True(world.RunUntil(NextStart.InLobby), "no lobby");
			Assert.Equal("Maverick", PlayerInfomation.Instance.Nickname);
			Assert.Equal(7, PlayerInfomation.Instance.Level);
			Assert.Equal(12345, PlayerInfomation.Instance.Money);
			Assert.Equal(3, PlayerInfomation.Instance.Life);
		}
	}
}
