// The P2P server of the servers stand-in: the ProudNet stand-in's NetServer with the game's own
// C2S.Stub receiving and S2C.Proxy answering. The protocol version is the one the client connects
// with (NetworkManager.P2PProtocolVersion), from Server.txt.
//  - logon and my info;
//  - random battle: register, matching (two waiting clients of one matching type are paired into
//    a room, a P2P group of the two), cancel; with nobody waiting a client is kept waiting and its
//    own time limit (GameManager.Update, WaitEnemyTimeLimit) turns it to the NPC battle, which
//    cancels the register;
//  - appointed battle: a challenge to a user, its answer, its cancel; player find;
//  - the battle of a room: game ready, web ready, start, result, leave or revenge;
//  - player status and global messages.
// The C2C messages between the two clients of a room (user and battle information, keep-hole,
// fire, damage ...) are relayed by the NetServer itself, to the peer's HostID or to the group; the
// server reads from them which side of a battle is shot down or retreats.
using System;
using System.Collections.Generic;
using Nettention.Proud;

namespace GameServer
{
	public class P2PServer
	{
		/// <summary>The result code NetworkManager.OnResponseLogon takes as success.</summary>
		const int ResultOk = 5;
		/// <summary>ResponseRandomBattleRegister: registered, ask for the matching (OnResponseRandomBattleRegister).</summary>
		const int RegisterWaiting = 1;
		/// <summary>ResponseRandomBattleMatching: the room is made (OnResponseRandomBattleMatching).</summary>
		const int MatchingDone = 4;
		/// <summary>ResponseRandomBattleMatching: nobody to pair with yet; the client asks again.</summary>
		const int MatchingWaiting = 1;
		/// <summary>NotifyBattleResult: this client won / lost (OnNotifyBattleResult).</summary>
		const int BattleWin = 6;
		const int BattleLose = 7;
		/// <summary>ResponsePlayerFind: 1 the user can be challenged, 0 not (UserInfoDisply.AppointBattleTry).</summary>
		const int FindPlayable = 1;
		const int FindNotPlayable = 0;
		/// <summary>NotifyChangeStatus: in the lobby screens (C_PlayerStatus.Menu).</summary>
		const int StatusMenu = 1;
		/// <summary>RequestBattleLeaveOrRevenge / NotifyBattleRoomLeaveOrRevenge: 1 revenge, 0 leave.</summary>
		const int Revenge = 1;
		const int Leave = 0;

		/// <summary>A connected client and who it said it is.</summary>
		class Session
		{
			public HostID Host;
			public string UserId = string.Empty;
			public string Nickname = string.Empty;
			public int Level;
			public int Status = StatusMenu;
			/// <summary>The matching type it waits for a partner of; -1 when not waiting.</summary>
			public int WaitingType = -1;
			public Room Room;
			/// <summary>0: the room's master (first in), 1: the other.</summary>
			public int Position;
			/// <summary>The user it challenged and waits for the answer of.</summary>
			public string AppointTarget = string.Empty;
		}

		/// <summary>Two clients paired for a battle, and where their battle is.</summary>
		class Room
		{
			public HostID Group;
			public readonly Session[] Members = new Session[2];
			public readonly bool[] GameReady = new bool[2];
			public readonly bool[] WebReady = new bool[2];
			public readonly bool[] WantsRevenge = new bool[2];
			public bool Started;
			public bool Decided;
			/// <summary>The member who asked for the result first, before the battle showed its loser.</summary>
			public Session Asked;
			/// <summary>The member shot down or retreating, as the relayed messages show.</summary>
			public Session Loser;

			public Session Partner(Session session)
			{
				return Members[0] == session ? Members[1] : Members[0];
			}

			public void ResetBattle()
			{
				for (int i = 0; i < 2; i++)
				{
					GameReady[i] = false;
					WebReady[i] = false;
					WantsRevenge[i] = false;
				}
				Started = false;
				Decided = false;
				Asked = null;
				Loser = null;
			}
		}

		readonly GameData data;
		readonly PlayerStore players;
		readonly NetServer server = new NetServer();
		readonly C2S.Stub stub = new C2S.Stub();
		readonly S2C.Proxy proxy = new S2C.Proxy();
		readonly Dictionary<HostID, Session> sessions = new Dictionary<HostID, Session>();
		/// <summary>Clients registered for a random battle, in the order they came.</summary>
		readonly List<Session> waiting = new List<Session>();

		public P2PServer(GameData data, PlayerStore players)
		{
			this.data = data;
			this.players = players;
		}

		/// <summary>The port listened on.</summary>
		public int Port
		{
			get { return server.ListenPort; }
		}

		public void Start(int port)
		{
			server.AttachStub(stub);
			server.AttachProxy(proxy);
			server.ClientJoinHandler = OnClientJoin;
			server.ClientLeaveHandler = OnClientLeave;
			server.RelayHandler = OnRelayed;
			server.WarningHandler = info => Log.Line("p2p", "warning: " + info);
			server.ErrorHandler = info => Log.Line("p2p", "error: " + info);
			server.ExceptionHandler = (host, ex) => Log.Line("p2p", "error in a handler for " + host + ": " + ex);

			stub.RequestLogon = OnRequestLogon;
			stub.RequestMyInfo = OnRequestMyInfo;
			stub.RequestRandomBattleRegister = OnRequestRandomBattleRegister;
			stub.RequestRandomBattleMatching = OnRequestRandomBattleMatching;
			stub.RequestRandomBattleCancel = OnRequestRandomBattleCancel;
			stub.RequestBattleGameReady = OnRequestBattleGameReady;
			stub.RequestBattleWebReady = OnRequestBattleWebReady;
			stub.RequestBattleResult = OnRequestBattleResult;
			stub.RequestBattleLeaveOrRevenge = OnRequestBattleLeaveOrRevenge;
			stub.RequestAppointBattle = OnRequestAppointBattle;
			stub.ResponseAppointBattle = OnResponseAppointBattle;
			stub.RequestAppointBattleCancel = OnRequestAppointBattleCancel;
			stub.RequestPlayerFind = OnRequestPlayerFind;
			stub.NotifyChangeStatus = OnNotifyChangeStatus;
			stub.RequestRefreshStatus = OnRequestRefreshStatus;
			stub.RequestTypeGlobalMessage = OnRequestTypeGlobalMessage;
			stub.RequestTypeGlobalMessage_New = OnRequestTypeGlobalMessage_New;

			server.Start(port, data.P2PProtocolVersion);
		}

		public void FrameMove()
		{
			server.FrameMove();
		}

		public void Stop()
		{
			server.Stop();
		}

		void OnClientJoin(HostID host)
		{
			Session session = new Session();
			session.Host = host;
			sessions[host] = session;
			Log.Line("p2p", "client " + (int)host + " joined");
		}

		void OnClientLeave(HostID host, ErrorInfo info)
		{
			Session session;
			if (sessions.TryGetValue(host, out session))
			{
				sessions.Remove(host);
				waiting.Remove(session);
				LeaveRoom(session);
				Log.Line("p2p", "client " + (int)host + " (" + session.UserId + ") left");
			}
		}

		Session SessionOf(HostID host)
		{
			Session session;
			if (!sessions.TryGetValue(host, out session))
			{
				session = new Session();
				session.Host = host;
				sessions[host] = session;
			}
			return session;
		}

		/// <summary>The logged-on client of a user, or null.</summary>
		Session SessionOfUser(string userId)
		{
			if (string.IsNullOrEmpty(userId))
				return null;
			foreach (Session session in sessions.Values)
			{
				if (session.UserId == userId)
					return session;
			}
			return null;
		}

		static string Name(Session session)
		{
			return (int)session.Host + " (" + session.UserId + ")";
		}

		/// <summary>
		/// RequestLogon(userID) -> ResponseLogon(5). A user already logged on from another connection
		/// is moved to this one (the client retries on any other code, so it always gets 5).
		/// </summary>
		bool OnRequestLogon(HostID remote, RmiContext rmiContext, string userID)
		{
			Log.Line("p2p", "<- " + (int)remote + " RequestLogon(" + userID + ")");
			foreach (Session other in sessions.Values)
			{
				if (other.Host != remote && other.UserId == userID)
				{
					Log.Line("p2p", "   " + userID + " was logged on from client " + (int)other.Host + "; moved to " + (int)remote);
					other.UserId = string.Empty;
				}
			}
			SessionOf(remote).UserId = userID;
			proxy.ResponseLogon(remote, RmiContext.ReliableSend, ResultOk);
			Log.Line("p2p", "-> " + (int)remote + " ResponseLogon(" + ResultOk + ")");
			return true;
		}

		/// <summary>
		/// RequestMyInfo(userID, nickname, level) -> ResponseMyInfo(5); NetworkManager.OnResponseMyInfo
		/// then counts the join as complete. The web server's record is not changed by it.
		/// </summary>
		bool OnRequestMyInfo(HostID remote, RmiContext rmiContext, string userID, string userNickname, int nLevel)
		{
			Log.Line("p2p", "<- " + (int)remote + " RequestMyInfo(" + userID + ", " + userNickname + ", " + nLevel + ")");
			Session session = SessionOf(remote);
			session.UserId = userID;
			session.Nickname = userNickname;
			session.Level = nLevel;
			bool known;
			lock (players.Sync)
				known = players.Find(userID) != null;
			if (!known)
				Log.Line("p2p", "   " + userID + " has not signed in on the web server");
			proxy.ResponseMyInfo(remote, RmiContext.ReliableSend, ResultOk);
			Log.Line("p2p", "-> " + (int)remote + " ResponseMyInfo(" + ResultOk + ")");
			return true;
		}

		#region Random battle

		/// <summary>
		/// RequestRandomBattleRegister(type, level, win streak, league grade, legion, gear cost, gear
		/// range) -> ResponseRandomBattleRegister(1): the client then asks for the matching every
		/// second. A client of the same matching type that already waits becomes its partner: the
		/// two are put in a room (see MakeRoom). Otherwise it waits.
		/// </summary>
		bool OnRequestRandomBattleRegister(HostID remote, RmiContext rmiContext, int nMatchingType, int nLevel, int nCWinCount, int nRegularLeagueGrade, int nLegion, int nGearCost, int nGearMinPer, int nGearMaxPer)
		{
			Session session = SessionOf(remote);
			Log.Line("p2p", "<- " + Name(session) + " RequestRandomBattleRegister(type " + nMatchingType + ", level " + nLevel
				+ ", streak " + nCWinCount + ", grade " + nRegularLeagueGrade + ", legion " + nLegion + ", gear " + nGearCost
				+ " " + nGearMinPer + ".." + nGearMaxPer + ")");

			waiting.Remove(session);
			LeaveRoom(session);
			session.Level = nLevel;

			Session partner = null;
			foreach (Session other in waiting)
			{
				if (other.WaitingType == nMatchingType && other.UserId != session.UserId)
				{
					partner = other;
					break;
				}
			}

			proxy.ResponseRandomBattleRegister(remote, RmiContext.ReliableSend, RegisterWaiting);
			Log.Line("p2p", "-> " + Name(session) + " ResponseRandomBattleRegister(" + RegisterWaiting + ")");

			if (partner == null)
			{
				session.WaitingType = nMatchingType;
				waiting.Add(session);
				Log.Line("p2p", "   " + Name(session) + " waits for a partner (" + waiting.Count + " waiting)");
			}
			else
			{
				waiting.Remove(partner);
				partner.WaitingType = -1;
				session.WaitingType = -1;
				MakeRoom(partner, session);
			}
			return true;
		}

		/// <summary>
		/// RequestRandomBattleMatching -> ResponseRandomBattleMatching(4, position in the room: 0 the
		/// master) once the client is in a room, else (1, 0): it asks again.
		/// </summary>
		bool OnRequestRandomBattleMatching(HostID remote, RmiContext rmiContext)
		{
			Session session = SessionOf(remote);
			if (session.Room != null)
			{
				proxy.ResponseRandomBattleMatching(remote, RmiContext.ReliableSend, MatchingDone, session.Position);
				Log.Line("p2p", "<- " + Name(session) + " RequestRandomBattleMatching -> (" + MatchingDone + ", " + session.Position + ")");
			}
			else
			{
				proxy.ResponseRandomBattleMatching(remote, RmiContext.ReliableSend, MatchingWaiting, 0);
			}
			return true;
		}

		/// <summary>
		/// RequestRandomBattleCancel: the client stops waiting (the retreat button, or its own NPC
		/// alternative). A room it is in before its battle started is closed. No answer.
		/// </summary>
		bool OnRequestRandomBattleCancel(HostID remote, RmiContext rmiContext)
		{
			Session session = SessionOf(remote);
			Log.Line("p2p", "<- " + Name(session) + " RequestRandomBattleCancel");
			waiting.Remove(session);
			session.WaitingType = -1;
			if (session.Room != null && !session.Room.Started)
				LeaveRoom(session);
			return true;
		}

		/// <summary>
		/// Puts two clients in a room: a P2P group of the two. Each is told of the other's joining
		/// (NetworkManager.OnP2PMemberJoin), which starts the C2C exchange of user information and
		/// the keep-hole between them. master comes first (position 0).
		/// </summary>
		void MakeRoom(Session master, Session other)
		{
			Room room = new Room();
			room.Members[0] = master;
			room.Members[1] = other;
			master.Room = room;
			master.Position = 0;
			other.Room = room;
			other.Position = 1;
			master.AppointTarget = string.Empty;
			other.AppointTarget = string.Empty;
			room.Group = server.CreateP2PGroup(new HostID[] { master.Host, other.Host });
			Log.Line("p2p", "   room " + (int)room.Group + ": " + Name(master) + " " + master.Nickname
				+ " and " + Name(other) + " " + other.Nickname);
		}

		/// <summary>
		/// Takes a client out of its room. The room ends: its group is destroyed, so the partner is
		/// told of the leaving (NetworkManager.OnP2PMemberLeave).
		/// </summary>
		void LeaveRoom(Session session)
		{
			Room room = session.Room;
			if (room == null)
				return;
			foreach (Session member in room.Members)
			{
				if (member.Room == room)
					member.Room = null;
			}
			server.DestroyP2PGroup(room.Group);
			Log.Line("p2p", "   room " + (int)room.Group + " closed (" + Name(session) + " left it)");
		}

		#endregion

		#region Battle

		/// <summary>
		/// RequestBattleGameReady (the ready button of the matching screen): the first one ready
		/// makes the partner get NotifyBattlePartnerReady; when both are, both get
		/// NotifyBattleAllReady and send each other their battle information (C2C).
		/// </summary>
		bool OnRequestBattleGameReady(HostID remote, RmiContext rmiContext)
		{
			Session session = SessionOf(remote);
			Log.Line("p2p", "<- " + Name(session) + " RequestBattleGameReady");
			Room room = session.Room;
			if (room == null)
			{
				Log.Line("p2p", "   not in a room");
				return true;
			}
			room.GameReady[session.Position] = true;
			Session partner = room.Partner(session);
			if (room.GameReady[partner.Position])
			{
				proxy.NotifyBattleAllReady(new HostID[] { session.Host, partner.Host }, RmiContext.ReliableSend);
				Log.Line("p2p", "-> room " + (int)room.Group + " NotifyBattleAllReady");
			}
			else
			{
				proxy.NotifyBattlePartnerReady(partner.Host, RmiContext.ReliableSend);
				Log.Line("p2p", "-> " + Name(partner) + " NotifyBattlePartnerReady");
			}
			return true;
		}

		/// <summary>
		/// RequestBattleWebReady (sent when the partner's battle information is all in): when both
		/// are, both get NotifyBattleStart and the battle begins.
		/// </summary>
		bool OnRequestBattleWebReady(HostID remote, RmiContext rmiContext)
		{
			Session session = SessionOf(remote);
			Log.Line("p2p", "<- " + Name(session) + " RequestBattleWebReady");
			Room room = session.Room;
			if (room == null)
			{
				Log.Line("p2p", "   not in a room");
				return true;
			}
			room.WebReady[session.Position] = true;
			if (room.WebReady[0] && room.WebReady[1] && !room.Started)
			{
				room.Started = true;
				proxy.NotifyBattleStart(new HostID[] { room.Members[0].Host, room.Members[1].Host }, RmiContext.ReliableSend);
				Log.Line("p2p", "-> room " + (int)room.Group + " NotifyBattleStart");
			}
			return true;
		}

		/// <summary>
		/// RequestBattleResult: a client asks when it has shot the partner's aircraft down
		/// (AirCraft.DamageEffectProcess), when the partner retreated or left, or when it ends the
		/// battle itself (GameManager.GameOver). The request carries no outcome: the battle gives
		/// it. The side whose aircraft the partner reports shot down (C2C NotifyCurrentHP of 0) or
		/// that retreats (C2C NotifyRetreatBattle), as the server relays them, loses: the winner
		/// gets NotifyBattleResult(6), the loser (7), once the loser is known and one has asked.
		/// With no loser shown by the time both asked, the first to ask wins. Later requests of
		/// the same battle are not answered again.
		/// </summary>
		bool OnRequestBattleResult(HostID remote, RmiContext rmiContext)
		{
			Session session = SessionOf(remote);
			Log.Line("p2p", "<- " + Name(session) + " RequestBattleResult");
			Room room = session.Room;
			if (room == null)
			{
				// The partner is gone: the one left wins.
				proxy.NotifyBattleResult(remote, RmiContext.ReliableSend, BattleWin);
				Log.Line("p2p", "-> " + Name(session) + " NotifyBattleResult(" + BattleWin + "), no partner");
				return true;
			}
			if (room.Decided)
			{
				Log.Line("p2p", "   room " + (int)room.Group + " is decided already");
				return true;
			}
			if (room.Loser != null)
				Decide(room, room.Partner(room.Loser));
			else if (room.Asked != null && room.Asked != session)
				Decide(room, room.Asked);
			else
				room.Asked = session;
			return true;
		}

		void Decide(Room room, Session winner)
		{
			room.Decided = true;
			Session loser = room.Partner(winner);
			proxy.NotifyBattleResult(winner.Host, RmiContext.ReliableSend, BattleWin);
			proxy.NotifyBattleResult(loser.Host, RmiContext.ReliableSend, BattleLose);
			Log.Line("p2p", "-> " + Name(winner) + " NotifyBattleResult(" + BattleWin + "), "
				+ Name(loser) + " NotifyBattleResult(" + BattleLose + ")");
		}

		/// <summary>
		/// A C2C message relayed between the members of a room: a retreat (NotifyRetreatBattle)
		/// shows its sender the loser, the partner's HP reported at 0 (NotifyCurrentHP) the partner.
		/// </summary>
		void OnRelayed(HostID from, Message msg)
		{
			Session session;
			if (!sessions.TryGetValue(from, out session) || session.Room == null || session.Room.Decided || session.Room.Loser != null)
				return;
			RmiID id;
			int hp;
			msg.Read(out id);
			if ((int)id == C2C.RmiIDList.RmiID_NotifyRetreatBattle)
				session.Room.Loser = session;
			else if ((int)id == C2C.RmiIDList.RmiID_NotifyCurrentHP && msg.Read(out hp) && hp <= 0)
				session.Room.Loser = session.Room.Partner(session);
			else
				return;
			Log.Line("p2p", "   room " + (int)session.Room.Group + ": " + Name(session.Room.Loser) + " is shot down or retreats");
			if (session.Room.Asked != null)
				Decide(session.Room, session.Room.Partner(session.Room.Loser));
		}

		/// <summary>
		/// RequestBattleLeaveOrRevenge(1 revenge, 0 leave), from the result screen: the partner gets
		/// NotifyBattleRoomLeaveOrRevenge with the same code. When both ask for revenge, both get
		/// NotifyRandomBattleRevenge and the room's battle starts again from the matching screen. A
		/// leave closes the room.
		/// </summary>
		bool OnRequestBattleLeaveOrRevenge(HostID remote, RmiContext rmiContext, int nRetCode)
		{
			Session session = SessionOf(remote);
			Log.Line("p2p", "<- " + Name(session) + " RequestBattleLeaveOrRevenge(" + nRetCode + ")");
			Room room = session.Room;
			if (room == null)
				return true;
			Session partner = room.Partner(session);
			proxy.NotifyBattleRoomLeaveOrRevenge(partner.Host, RmiContext.ReliableSend, nRetCode);
			Log.Line("p2p", "-> " + Name(partner) + " NotifyBattleRoomLeaveOrRevenge(" + nRetCode + ")");
			if (nRetCode == Revenge)
			{
				room.WantsRevenge[session.Position] = true;
				if (room.WantsRevenge[partner.Position])
				{
					room.ResetBattle();
					proxy.NotifyRandomBattleRevenge(new HostID[] { session.Host, partner.Host }, RmiContext.ReliableSend);
					Log.Line("p2p", "-> room " + (int)room.Group + " NotifyRandomBattleRevenge");
				}
			}
			else if (nRetCode == Leave)
			{
				LeaveRoom(session);
			}
			return true;
		}

		#endregion

		#region Appointed battle

		/// <summary>
		/// RequestPlayerFind(user) -> ResponsePlayerFind(1 when the user is logged on here and free
		/// to be challenged, else 0; the address of this server, which the client compares with the
		/// one it is connected to).
		/// </summary>
		bool OnRequestPlayerFind(HostID remote, RmiContext rmiContext, string DstUserID)
		{
			Session target = SessionOfUser(DstUserID);
			int result = IsFree(target) && target.Host != remote ? FindPlayable : FindNotPlayable;
			proxy.ResponsePlayerFind(remote, RmiContext.ReliableSend, result, "127.0.0.1", server.ListenPort);
			Log.Line("p2p", "<- " + (int)remote + " RequestPlayerFind(" + DstUserID + ") -> " + result);
			return true;
		}

		/// <summary>Logged on, in the lobby screens, neither waiting nor in a room.</summary>
		bool IsFree(Session session)
		{
			return session != null && session.Status <= StatusMenu && session.WaitingType < 0 && session.Room == null;
		}

		/// <summary>
		/// RequestAppointBattle(user): the user, when free, gets S2C RequestAppointBattle(challenger's
		/// id, nickname) and answers with ResponseAppointBattle; else the challenger gets
		/// ResponseAppointBattle(user, false).
		/// </summary>
		bool OnRequestAppointBattle(HostID remote, RmiContext rmiContext, string DstUserID)
		{
			Session session = SessionOf(remote);
			Log.Line("p2p", "<- " + Name(session) + " RequestAppointBattle(" + DstUserID + ")");
			waiting.Remove(session);
			LeaveRoom(session);
			Session target = SessionOfUser(DstUserID);
			if (!IsFree(target) || target == session)
			{
				proxy.ResponseAppointBattle(remote, RmiContext.ReliableSend, DstUserID, false);
				Log.Line("p2p", "-> " + Name(session) + " ResponseAppointBattle(" + DstUserID + ", False): not free");
				return true;
			}
			session.AppointTarget = DstUserID;
			string nickname = NicknameOf(session);
			proxy.RequestAppointBattle(target.Host, RmiContext.ReliableSend, session.UserId, nickname);
			Log.Line("p2p", "-> " + Name(target) + " RequestAppointBattle(" + session.UserId + ", " + nickname + ")");
			return true;
		}

		// A session's name is the one its record keeps: its logon may have come before the nickname
		// was chosen.
		string NicknameOf(Session session)
		{
			lock (players.Sync)
			{
				PlayerRecord record = players.Find(session.UserId);
				if (record != null && record.Nickname.Length > 0)
					return record.Nickname;
			}
			return session.Nickname;
		}

		/// <summary>
		/// ResponseAppointBattle(challenger, accepted) from the challenged user: the challenger gets
		/// ResponseAppointBattle(user, accepted); when accepted the two are put in a room, the
		/// challenger first.
		/// </summary>
		bool OnResponseAppointBattle(HostID remote, RmiContext rmiContext, string DstUserID, bool bRetCode)
		{
			Session session = SessionOf(remote);
			Log.Line("p2p", "<- " + Name(session) + " ResponseAppointBattle(" + DstUserID + ", " + bRetCode + ")");
			Session challenger = SessionOfUser(DstUserID);
			if (challenger == null || challenger.AppointTarget != session.UserId)
			{
				Log.Line("p2p", "   " + DstUserID + " does not wait for this answer");
				if (bRetCode)
				{
					proxy.ResponseAppointBattleCancel(remote, RmiContext.ReliableSend, true);
					Log.Line("p2p", "-> " + Name(session) + " ResponseAppointBattleCancel(True)");
				}
				return true;
			}
			challenger.AppointTarget = string.Empty;
			proxy.ResponseAppointBattle(challenger.Host, RmiContext.ReliableSend, session.UserId, bRetCode);
			Log.Line("p2p", "-> " + Name(challenger) + " ResponseAppointBattle(" + session.UserId + ", " + bRetCode + ")");
			if (bRetCode)
			{
				waiting.Remove(session);
				session.WaitingType = -1;
				LeaveRoom(session);
				MakeRoom(challenger, session);
			}
			return true;
		}

		/// <summary>
		/// RequestAppointBattleCancel (the challenger's matching screen gave up waiting): the other
		/// side, if it was challenged or is in the room, gets ResponseAppointBattleCancel(true).
		/// </summary>
		bool OnRequestAppointBattleCancel(HostID remote, RmiContext rmiContext)
		{
			Session session = SessionOf(remote);
			Log.Line("p2p", "<- " + Name(session) + " RequestAppointBattleCancel");
			Session other = null;
			if (session.Room != null)
				other = session.Room.Partner(session);
			else if (session.AppointTarget.Length > 0)
				other = SessionOfUser(session.AppointTarget);
			session.AppointTarget = string.Empty;
			if (session.Room != null && !session.Room.Started)
				LeaveRoom(session);
			if (other != null)
			{
				proxy.ResponseAppointBattleCancel(other.Host, RmiContext.ReliableSend, true);
				Log.Line("p2p", "-> " + Name(other) + " ResponseAppointBattleCancel(True)");
			}
			return true;
		}

		#endregion

		#region Status and global messages

		/// <summary>NotifyChangeStatus(status): kept for the player find (1 lobby, 6 in a battle with an NPC).</summary>
		bool OnNotifyChangeStatus(HostID remote, RmiContext rmiContext, int nPlayerStatus)
		{
			Session session = SessionOf(remote);
			session.Status = nPlayerStatus;
			Log.Line("p2p", "<- " + Name(session) + " NotifyChangeStatus(" + nPlayerStatus + ")");
			return true;
		}

		/// <summary>RequestRefreshStatus -> ResponseRefreshStatus(the status kept).</summary>
		bool OnRequestRefreshStatus(HostID remote, RmiContext rmiContext)
		{
			Session session = SessionOf(remote);
			proxy.ResponseRefreshStatus(remote, RmiContext.ReliableSend, session.Status);
			Log.Line("p2p", "<- " + Name(session) + " RequestRefreshStatus -> " + session.Status);
			return true;
		}

		/// <summary>RequestTypeGlobalMessage(type, value): every client gets NotifyTypeGlobalMessage(sender's nickname, type, value).</summary>
		bool OnRequestTypeGlobalMessage(HostID remote, RmiContext rmiContext, int nType, int nValue)
		{
			Session session = SessionOf(remote);
			Log.Line("p2p", "<- " + Name(session) + " RequestTypeGlobalMessage(" + nType + ", " + nValue + ")");
			proxy.NotifyTypeGlobalMessage(server.GetClientHostIDs(), RmiContext.ReliableSend, NicknameOf(session), nType, nValue);
			return true;
		}

		/// <summary>
		/// RequestTypeGlobalMessage_New(type, value, view type): every client gets
		/// NotifyTypeGlobalMessage_New(sender's nickname, type, value, view type).
		/// </summary>
		bool OnRequestTypeGlobalMessage_New(HostID remote, RmiContext rmiContext, int nType, int nValue, int nViewType)
		{
			Session session = SessionOf(remote);
			Log.Line("p2p", "<- " + Name(session) + " RequestTypeGlobalMessage_New(" + nType + ", " + nValue + ", " + nViewType + ")");
			proxy.NotifyTypeGlobalMessage_New(server.GetClientHostIDs(), RmiContext.ReliableSend, NicknameOf(session), nType, nValue, nViewType);
			return true;
		}

		#endregion
	}
}
