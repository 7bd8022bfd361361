using System;
using Xunit;

// Lobby job: the lobby shows the player's fuel, and fuel below the maximum comes back one unit
// per recharge interval (ServerManager's one-second tick), counted from the last use.
[Collection("Engine")]
public class LobbyTests
{
	[Fact]
	public void FuelBelowMaxComesBackOneUnitPerInterval()
	{
		using (GameWorld world = new GameWorld())
		{
			// Fuel 3 of 5, used one interval (600 s) and 540 s ago: one unit is back, the next
			// comes in 60 s.
			ShopTests.SignIn(world, 1000, 0, record =>
			{
				record.Fuel = 3;
				record.SetOther("LifeUseDateTime", (DateTimeOffset.UtcNow.ToUnixTimeSeconds() - 1140).ToString());
			});
			Assert.True(world.RunUntil(NextStart.InLobby), "no lobby");
			Assert.Equal(4, PlayerInfomation.Instance.Life);

			// The game's clock runs by frames (1/30 s each).
			Assert.True(world.RunUntil(() => PlayerInfomation.Instance.Life == 5, 30), "no fuel came back");
			world.RunUntil(() => false, 1);
			Assert.Equal(5, PlayerInfomation.Instance.Life);
			Assert.Equal(0f, ServerManager.Instance.m_tmChargeLifeTime);
		}
	}
}
