extern alias server;
using System;
using Nettention.Proud;
using UnityEngine;
using Xunit;

// Matching job: a random battle from the lobby, paired by the servers stand-in with a second
// client, or given the NPC battle when nobody waits. The engine is static, so the second client is
// played here with the game's own C2S proxy, S2C stub and C2C proxy and stub over the ProudNet
// stand-in's NetClient. The matching screen's six player/enemy panels are the ones its prefab holds.
[Collection("Engine")]
public class MatchingTests
{
	[Fact]
	public void TwoWaitingGamesArePairedAndSeeEachOther()
	{
		using (GameWorld world = new GameWorld())
		using (Peer peer = new Peer(world, "PEER_GOOSE", "Goose", 7))
		{
			ShopTests.SignIn(world, 1000, 0);
			Assert.True(world.RunUntil(() => { peer.FrameMove(); return peer.LoggedOn; }, 10), "peer not logged on");
			peer.RegisterRandomBattle();
			Assert.True(world.RunUntil(() => { peer.FrameMove(); return peer.RegisterCode == 1; }, 10), "peer not waiting");

			StartRandomBattle();
			Assert.True(world.RunUntil(() => { peer.FrameMove(); return GameManager.Instance.IsGameStart && peer.CompleteUserInfo; }, 10), "not paired");

			// Each sees the other's nickname and level; the game took no NPC.
			Assert.Equal("Goose", GameManager.Instance.EnemyUserNickName);
			Assert.Equal(7, GameManager.Instance.CurrentEnemyLevel);
			Assert.Equal("PEER_GOOSE", GameManager.Instance.CurrentEnemyUserID);
			Assert.Equal("Maverick", peer.EnemyNickname);
			Assert.Equal(PlayerInfomation.Instance.Level, peer.EnemyLevel);
			Assert.False(NetworkManager.Instance.IsAlternativeNPCBattle);
			// The matching screen shows the upgrades the peer's fighter and turret have.
			Assert.True(world.RunUntil(() => { peer.FrameMove(); return GameManager.Instance.ReadyCountdownStarted; }, 10), "no matching screen");
			string screen = Views.Screen();
			Assert.Contains("label DisplayFighterLevelLabel: 3", screen);
			Assert.Contains("label DisplayTurretLevelLabel: 2", screen);
		}
	}

	[Fact]
	public void AloneTheGameGetsTheNpcBattle()
	{
		using (GameWorld world = new GameWorld())
		{
			ShopTests.SignIn(world, 1000, 0);

			StartRandomBattle();
			// The game waits (registered, asking for the matching) until its time limit.
			Assert.True(world.RunUntil(() => NetworkManager.Instance.IsAlternativeNPCBattle, 20), "no NPC battle");
			Assert.True(world.RunUntil(() => GameManager.Instance.IsAlternativeNPCGamemode && GameManager.Instance.IsGameStart, 5));
			Assert.Equal("ALTERNATIVE_NPC", GameManager.Instance.CurrentEnemyUserID);

			// The menu bar's home button leaves the matching screen as its retreat does: the next
			// matching gets its NPC again.
			Assert.True(world.RunUntil(() => GameManager.Instance.ReadyCountdownStarted, 10), "no matching screen");
			Program.Handle("send MenuUI/MainButton OnClick");
			Assert.True(world.RunUntil(() => !GameManager.Instance.IsGameStart, 5), "the battle's flags stay");
			StartRandomBattle();
			Assert.True(world.RunUntil(() => GameManager.Instance.IsAlternativeNPCGamemode && GameManager.Instance.IsGameStart, 25), "no NPC the second time");
		}
	}

	[Fact]
	public void EquipPopupReleasesTheItemsAndSendsTheListAsItCloses()
	{
		using (GameWorld world = new GameWorld())
		{
			ShopTests.SignIn(world, 1000, 0);
			Assert.Equal(4000000, ShopTests.Record(world).EquipOf("Item1"));

			StartRandomBattle();
			Assert.True(world.RunUntil(() => GameObject.Find("EquipItemUI/ReleaseItem") != null, 20), "no equip popup");
			Program.Handle("send EquipItemUI/ReleaseItem OnClick");
			Assert.Equal(-1, PlayerInfomation.Instance.EquipItem1);
			Program.Handle("send EquipPopup/EquipPopupHide OnClick");
			// The popup is gone, and the server keeps the emptied slot.
			Assert.Null(GameObject.Find("EquipItemUI/ReleaseItem"));
			Assert.True(world.RunUntil(() => ShopTests.Record(world).EquipOf("Item1") == 0, 10), "the equipped list was not sent");
		}
	}

	/// <summary>The menu bar's multiplayer button, then the game mode list's random battle button.</summary>
	internal static void StartRandomBattle()
	{
		Program.Handle("send MenuUI/MultiplayerButton OnClick");
		Program.Handle("send GameMode_ConsecutiveVictoriesBattle/BattleButton OnClick");
	}
}

/// <summary>
/// A second game's network side: connects to the servers stand-in's P2P server, logs on, registers
/// for a random battle (or answers a challenge) and, once paired, exchanges user and battle
/// information with its partner as NetworkManager does, recording what it is told.
/// </summary>
public sealed class Peer : IDisposable
{
	readonly NetClient client = new NetClient();
	readonly C2S.Proxy c2s = new C2S.Proxy();
	readonly C2C.Proxy c2c = new C2C.Proxy();
	readonly S2C.Stub s2c = new S2C.Stub();
	readonly C2C.Stub c2cStub = new C2C.Stub();
	readonly string userId;
	readonly string nickname;
	readonly int level;
	HostID partner;

	public bool LoggedOn;
	public int RegisterCode = -1;
	public int MatchingCode = -1;
	public string EnemyNickname;
	public int EnemyLevel;
	public bool CompleteUserInfo;
	public bool PartnerReady;
	public bool AllReady;
	public bool BattleInfoIn;
	public bool BattleStarted;
	public int BattleResult = -1;
	public bool DamageInfoIn;
	public string Challenger;

	public Peer(GameWorld world, string userId, string nickname, int level)
	{
		this.userId = userId;
		this.nickname = nickname;
		this.level = level;

		client.AttachProxy(c2s);
		client.AttachProxy(c2c);
		client.AttachStub(s2c);
		client.AttachStub(c2cStub);
		client.JoinServerCompleteHandler = (info, reply) =>
		{
			if (info.errorType == ErrorType.Ok)
				c2s.RequestLogon(HostID.HostID_Server, RmiContext.ReliableSend, userId);
		};
		client.P2PMemberJoinHandler = (member, group, count, field) =>
		{
			if (member != client.LocalHostID)
			{
				partner = member;
				SendUserInfos();
			}
		};
		s2c.ResponseLogon = (remote, context, code) =>
		{
			c2s.RequestMyInfo(HostID.HostID_Server, RmiContext.ReliableSend, userId, nickname, level);
			return true;
		};
		s2c.ResponseMyInfo = (remote, context, code) => LoggedOn = code == 5;
		s2c.ResponseRandomBattleRegister = (remote, context, code) => { RegisterCode = code; return true; };
		s2c.ResponseRandomBattleMatching = (remote, context, code, position) => { MatchingCode = code; return true; };
		s2c.RequestAppointBattle = (remote, context, id, nick) => { Challenger = id; return true; };
		s2c.NotifyBattlePartnerReady = (remote, context) => PartnerReady = true;
		s2c.NotifyBattleAllReady = (remote, context) =>
		{
			AllReady = true;
			c2c.NotifyMaxHP(partner, RmiContext.ReliableSend, 1000, 1000);
			c2c.NotifyCompleteBattleInfoSending(partner, RmiContext.ReliableSend);
			return true;
		};
		s2c.NotifyBattleStart = (remote, context) => BattleStarted = true;
		// Its battle over, it tells the damage it dealt (GameManager.GameOver).
		s2c.NotifyBattleResult = (remote, context, code) =>
		{
			BattleResult = code;
			c2c.NotifyDamageInfo(partner, RmiContext.ReliableSend, 0, 0);
			return true;
		};

		c2cStub.KeepHole = (remote, context) => true;
		c2cStub.NotifyUserNickName = (remote, context, nick) => { EnemyNickname = nick; return true; };
		c2cStub.NotifyCurrentLevel = (remote, context, enemyLevel) => { EnemyLevel = enemyLevel; return true; };
		c2cStub.NotifyCompleteUserInfoSending = (remote, context) => CompleteUserInfo = true;
		c2cStub.NotifyCompleteBattleInfoSending = (remote, context) =>
		{
			BattleInfoIn = true;
			c2s.RequestBattleWebReady(HostID.HostID_Server, RmiContext.ReliableSend);
			return true;
		};
		c2cStub.NotifyDamageInfo = (remote, context, turret, missile) => DamageInfoIn = true;

		// GAME_GATE is "web;p2p", set by the GameWorld.
		string[] p2p = Environment.GetEnvironmentVariable("GAME_GATE").Split(';')[1].Split(':');
		NetConnectionParam param = new NetConnectionParam();
		param.serverIP = p2p[0];
		param.serverPort = ushort.Parse(p2p[1]);
		param.protocolVersion = world.Data.P2PProtocolVersion;
		client.Connect(param);
	}

	public void FrameMove()
	{
		client.FrameMove();
		if (partner != HostID.HostID_None)
			c2c.KeepHole(partner, RmiContext.ReliableSend);
	}

	public void RegisterRandomBattle()
	{
		c2s.RequestRandomBattleRegister(HostID.HostID_Server, RmiContext.ReliableSend, 0, level, 0, 0, 0, 100, 0, 500);
	}

	public void ReadyForBattle()
	{
		c2s.RequestBattleGameReady(HostID.HostID_Server, RmiContext.ReliableSend);
	}

	/// <summary>Answers the challenge as the challenged game's popup does: its OK accepts, its cancel refuses.</summary>
	public void AnswerChallenge(bool accept)
	{
		c2s.ResponseAppointBattle(HostID.HostID_Server, RmiContext.ReliableSend, Challenger, accept);
	}

	/// <summary>This side leaves the battle (GameManager.RetreatBattle): it tells its partner, then asks for the result.</summary>
	public void Retreat()
	{
		c2c.NotifyRetreatBattle(partner, RmiContext.ReliableSend);
		c2s.RequestBattleResult(HostID.HostID_Server, RmiContext.ReliableSend);
	}

	void SendUserInfos()
	{
		c2c.NotifyUserID(partner, RmiContext.ReliableSend, userId);
		c2c.NotifyUserNickName(partner, RmiContext.ReliableSend, nickname);
		c2c.NotifyCurrentLevel(partner, RmiContext.ReliableSend, level);
		// Its fighter and turret, each with the sum of its two upgrade levels (a fresh one's is 2).
		c2c.NotifySelectAircraftSkin(partner, RmiContext.ReliableSend, 1000000, 5, 0);
		c2c.NotifySelectMachinegun(partner, RmiContext.ReliableSend, 2000000, 4, 2);
		c2c.NotifyCompleteUserInfoSending(partner, RmiContext.ReliableSend);
	}

	public void Dispose()
	{
		client.Disconnect();
	}
}
