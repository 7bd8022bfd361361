extern alias server;
using System;
using Xunit;

// Rankings job: the global ranking asked for as the game mode screen's ranking button asks for it
// (SetGlobalRankList(1, 100)), against the servers stand-in, where every registered player ranks
// by top score.
[Collection("Engine")]
public class RankingTests
{
	[Fact]
	public void GlobalRankListArrivesWithThePlayerInIt()
	{
		using (GameWorld world = new GameWorld())
		{
			lock (world.Players.Sync)
			{
				server::GameServer.PlayerRecord other = world.Players.Register("FB_2002", DateTimeOffset.UtcNow.ToUnixTimeSeconds());
				other.Nickname = "Iceman";
				other.SetOther("TopScore", 5000);
			}
			ShopTests.SignIn(world, 1000, 0, record => record.SetOther("TopScore", 1200));
			DataTable.Instance.m_GlobalRankList.Clear();

			ServerManager.Instance.SetGlobalRankList(1, 100);

			// The reply's handler (on the web client's thread) fills the list, then the player's rank.
			Assert.True(world.RunUntil(() => DataTable.Instance.m_GlobalRankList.Count == 2 && !string.IsNullOrEmpty(PlayerInfomation.Instance.GlobalRank), 5), "no global ranking");
			FriendData first = DataTable.Instance.m_GlobalRankList[0];
			FriendData mine = DataTable.Instance.m_GlobalRankList[1];
			Assert.Equal("Iceman", first.UserNickname);
			Assert.Equal(1, first.GRank);
			Assert.Equal("Maverick", mine.UserNickname);
			Assert.Equal(GameWorld.DeviceUid, mine.UID);
			Assert.Equal(2, mine.GRank);
			Assert.Equal(1200, mine.GScore);
			Assert.Equal("2", PlayerInfomation.Instance.GlobalRank);
		}
	}
}
