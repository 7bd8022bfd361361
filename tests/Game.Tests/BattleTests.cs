extern alias server;
using UnityEngine;
using Xunit;

// Battle job: a random battle of two paired games, from the ready buttons through the start to the
// result that the P2P server sends each side, and the game end that the game then reports to the
// web server. The second game is the Peer (see MatchingTests). The battle scene's prefabs (the
// battle screen, aircraft, weapons, effects) are not here: the scene stops where they are missing,
// so the aircraft's and the damage handler's calls are made here as they would make them.
[Collection("Engine")]
public class BattleTests
{
	[Fact]
	public void BothSidesGetTheOutcomeAndTheWinIsRecorded()
	{
		using (GameWorld world = new GameWorld())
		using (Peer peer = new Peer(world, "PEER_ICEMAN", "Iceman", 3))
		{
			ShopTests.SignIn(world, 1000, 0);
			Assert.True(world.RunUntil(() => { peer.FrameMove(); return peer.LoggedOn; }, 10), "peer not logged on");
			peer.RegisterRandomBattle();
			MatchingTests.StartRandomBattle();
			Assert.True(world.RunUntil(() => { peer.FrameMove(); return GameManager.Instance.IsGameStart && peer.CompleteUserInfo; }, 10), "not paired");

			// The ready buttons of both matching screens; then each sends its battle information
			// and the server starts the battle on both sides.
			GameManager.Instance.MainUI.MatchingUI.SendMessage("GameControlUI_ReadyButton");
			Assert.True(world.RunUntil(() => { peer.FrameMove(); return peer.PartnerReady; }, 10), "partner ready not told");
			peer.ReadyForBattle();
			Assert.True(world.RunUntil(() => { peer.FrameMove(); return peer.BattleStarted && peer.BattleInfoIn
				&& NetworkManager.Instance.NetworkMessage.Contains("OnNotifyBattleStart()"); }, 10), "no battle start");

			// The game shoots the peer's aircraft down (AirCraft.DamageEffectProcess asks first):
			// the game wins, the peer loses.
			NetworkManager.Instance.RequestBattleResult(true, true, true);
			Assert.True(world.RunUntil(() => { peer.FrameMove(); return peer.BattleResult >= 0
				&& NetworkManager.Instance.NetworkMessage.Contains("OnNotifyBattleResult( 6 )"); }, 10), "no result");
			Assert.Equal(7, peer.BattleResult);

			// The peer's damage closes the game's battle (NetworkManager.OnNotifyDamageInfo): the game
			// end goes to the web server, which counts the win.
			GameManager.Instance.OnGameOver(true, true, true);
			Assert.True(world.RunUntil(() => PlayerInfomation.Instance.PVP_ConsecutiveVictory == 1, 10), "no game end");
			Assert.True(GameManager.Instance.IsPlayerWinOnBattle);
			Assert.Equal("1", ShopTests.Record(world).OtherValue("TotalVictoryCount"));
			Assert.Equal(1000 + 100, PlayerInfomation.Instance.Money);
		}
	}
}
