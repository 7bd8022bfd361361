using System;
using Xunit;

// Start job: the gate info that WmCore gets through the Cyronex broker gives
// AssetBundleManager.RefreshGateInfo the servers' addresses of the setting GAME_GATE, and
// NetworkManager takes them from there.
[Collection("Engine")]
public class StartTests
{
	[Fact]
	public void GateInfoGivesTheAddressesOfTheSetting()
	{
		using (GameWorld world = new GameWorld())
		{
			// "127.0.0.1:WEBPORT;127.0.0.1:P2PPORT", the stand-in's free ports.
			string[] gate = Environment.GetEnvironmentVariable("GAME_GATE").Split(';');
			world.Start();

			Assert.True(world.RunUntil(() => NetworkManager.Instance != null && !string.IsNullOrEmpty(NetworkManager.Instance.P2PServerIP) && !string.IsNullOrEmpty(NetworkManager.Instance.WebServerURL)), "no server addresses");
			Assert.Equal(gate[1], AssetBundleManager.Instance.P2PServerURL);
			Assert.Equal("http://" + gate[0], NetworkManager.Instance.WebServerURL);
			Assert.Equal("127.0.0.1", NetworkManager.Instance.P2PServerIP);
			Assert.Equal(int.Parse(gate[1].Split(':')[1]), NetworkManager.Instance.P2PServerPort);
		}
	}
}
