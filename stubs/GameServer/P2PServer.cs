// The P2P server of the servers stand-in: the ProudNet stand-in's NetServer with the game's own
// C2S.Stub receiving and S2C.Proxy answering. The protocol version is the one the client connects
// with (NetworkManager.P2PProtocolVersion), from Server.txt. This round: logon and my info.
using System;
using System.Collections.Generic;
using Nettention.Proud;

namespace GameServer
{
	public class P2PServer
	{
		/// <summary>The result code NetworkManager.OnResponseLogon takes as success.</summary>
		const int ResultOk = 5;

		/// <summary>A connected client and who it said it is.</summary>
		class Session
		{
			public HostID Host;
			public string UserId = string.Empty;
			public string Nickname = string.Empty;
			public int Level;
		}

		readonly GameData data;
		readonly PlayerStore players;
		readonly NetServer server = new NetServer();
		readonly C2S.Stub stub = new C2S.Stub();
		readonly S2C.Proxy proxy = new S2C.Proxy();
		readonly Dictionary<HostID, Session> sessions = new Dictionary<HostID, Session>();

		public P2PServer(GameData data, PlayerStore players)
		{
			this.data = data;
			this.players = players;
		}

		public void Start(int port)
		{
			server.AttachStub(stub);
			server.AttachProxy(proxy);
			server.ClientJoinHandler = OnClientJoin;
			server.ClientLeaveHandler = OnClientLeave;
			server.WarningHandler = info => Log.Line("p2p", "warning: " + info);
			server.ErrorHandler = info => Log.Line("p2p", "error: " + info);
			server.ExceptionHandler = (host, ex) => Log.Line("p2p", "error in a handler for " + host + ": " + ex);

			stub.RequestLogon = OnRequestLogon;
			stub.RequestMyInfo = OnRequestMyInfo;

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
	}
}
