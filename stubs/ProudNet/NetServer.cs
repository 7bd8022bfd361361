// Stand-in for ProudNet's server: NetServer listens on 127.0.0.1, accepts NetClients of this
// stand-in (HostIDs from 3 upward), receives their RMIs for its attached stubs, sends RMIs of its
// attached proxies to client HostIDs, keeps P2P groups and relays the RMIs that clients send to a
// peer or a group (RelayHandler sees them).
//
// Threads: accepting and receiving run on background threads. Client join/leave events and the
// RMIs sent to the server are queued and delivered on the thread that calls FrameMove, so a server
// program calls FrameMove in a loop. Relaying between clients needs no FrameMove: it happens at
// once on the receiving thread. The server's methods (RMI sends through its proxies,
// CreateP2PGroup, DestroyP2PGroup ...) may be called from any thread.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Nettention.Proud
{
	public class NetServer : NetCore
	{
		/// <summary>A client was accepted and given this HostID.</summary>
		public Action<HostID> ClientJoinHandler;
		/// <summary>A client's connection ended; it has left its P2P groups.</summary>
		public Action<HostID, ErrorInfo> ClientLeaveHandler;
		/// <summary>A client's RMI to a peer or group was relayed: its sender and message (on FrameMove's thread).</summary>
		public Action<HostID, Message> RelayHandler;

		class Client
		{
			public HostID hostID;
			public TcpClient tcp;
			public NetworkStream stream;
			public readonly object writeLock = new object();
		}

		readonly object sync = new object();
		readonly Dictionary<HostID, Client> clients = new Dictionary<HostID, Client>();
		readonly Dictionary<HostID, List<HostID>> groups = new Dictionary<HostID, List<HostID>>();
		int nextHostID = 3;
		TcpListener listener;
		Guid protocolVersion;
		volatile bool stopped;

		/// <summary>The port listened on (useful when Start was given port 0).</summary>
		public int ListenPort { get; private set; }

		/// <summary>
		/// Listens on 127.0.0.1 at the port (0 picks a free one). Clients must connect with the same
		/// protocol version. Throws a SocketException when the port cannot be used.
		/// </summary>
		public void Start(int port, Guid protocolVersion)
		{
			this.protocolVersion = protocolVersion;
			stopped = false;
			listener = new TcpListener(IPAddress.Loopback, port);
			listener.Start();
			ListenPort = ((IPEndPoint)listener.LocalEndpoint).Port;
			TcpListener current = listener;
			Thread thread = new Thread(() => AcceptLoop(current));
			thread.IsBackground = true;
			thread.Name = "NetServer accept";
			thread.Start();
		}

		/// <summary>Stops listening and closes every client connection, without leave events.</summary>
		public void Stop()
		{
			Client[] all;
			lock (sync)
			{
				stopped = true;
				if (listener != null)
					listener.Stop();
				listener = null;
				all = new Client[clients.Count];
				clients.Values.CopyTo(all, 0);
				clients.Clear();
				groups.Clear();
			}
			foreach (Client client in all)
				client.tcp.Dispose();
		}

		/// <summary>The HostIDs of the clients connected now.</summary>
		public HostID[] GetClientHostIDs()
		{
			lock (sync)
			{
				HostID[] ids = new HostID[clients.Count];
				clients.Keys.CopyTo(ids, 0);
				return ids;
			}
		}

		/// <summary>
		/// Makes a P2P group of the connected clients among members and returns its HostID. Each
		/// member is told of every member, itself included: P2PMemberJoinHandler(member, group,
		/// member count). Members may then send RMIs to each other's HostID, or to the group's
		/// HostID (every other member receives it); the server relays them.
		/// </summary>
		public HostID CreateP2PGroup(HostID[] members)
		{
			lock (sync)
			{
				HostID group = (HostID)nextHostID++;
				List<HostID> list = new List<HostID>();
				foreach (HostID member in members)
				{
					if (clients.ContainsKey(member) && !list.Contains(member))
						list.Add(member);
				}
				groups[group] = list;
				byte[] count = Wire.IntPayload(list.Count);
				foreach (HostID receiver in list)
				{
					foreach (HostID member in list)
						SendFrame(clients[receiver], FrameKind.MemberJoin, member, group, count);
				}
				return group;
			}
		}

		/// <summary>
		/// Ends a P2P group. Each member is told of every member's leaving, the others first and
		/// itself last: P2PMemberLeaveHandler(member, group, members left). False for an unknown group.
		/// </summary>
		public bool DestroyP2PGroup(HostID group)
		{
			lock (sync)
			{
				List<HostID> list;
				if (!groups.TryGetValue(group, out list))
					return false;
				groups.Remove(group);
				foreach (HostID receiver in list)
				{
					Client client;
					if (!clients.TryGetValue(receiver, out client))
						continue;
					int left = list.Count;
					foreach (HostID member in list)
					{
						if (member == receiver)
							continue;
						left--;
						SendFrame(client, FrameKind.MemberLeave, member, group, Wire.IntPayload(left));
					}
					SendFrame(client, FrameKind.MemberLeave, receiver, group, Wire.IntPayload(0));
				}
				return true;
			}
		}

		/// <summary>Sends to clients and to the members of P2P groups; false if a remote is unknown.</summary>
		internal override bool Send(HostID[] remotes, Message msg)
		{
			bool ok = true;
			lock (sync)
			{
				foreach (HostID remote in remotes)
				{
					if (!Forward(HostID.HostID_Server, remote, msg.Data, msg.Length, false))
						ok = false;
				}
			}
			return ok;
		}

		/// <summary>Sends an RMI frame to a client or to a group's members but from. Under sync.</summary>
		bool Forward(HostID from, HostID target, byte[] bytes, int count, bool relayed)
		{
			HostID flag = relayed ? (HostID)1 : HostID.HostID_None;
			Client client;
			if (clients.TryGetValue(target, out client))
			{
				SendFrame(client, FrameKind.Rmi, from, flag, bytes, count);
				return true;
			}
			List<HostID> list;
			if (groups.TryGetValue(target, out list))
			{
				foreach (HostID member in list)
				{
					if (member != from && clients.TryGetValue(member, out client))
						SendFrame(client, FrameKind.Rmi, from, flag, bytes, count);
				}
				return true;
			}
			return false;
		}

		void SendFrame(Client client, FrameKind kind, HostID a, HostID b, byte[] payload)
		{
			SendFrame(client, kind, a, b, payload, payload.Length);
		}

		void SendFrame(Client client, FrameKind kind, HostID a, HostID b, byte[] payload, int count)
		{
			try
			{
				lock (client.writeLock)
					Wire.Write(client.stream, kind, a, b, payload, count);
			}
			catch (Exception)
			{
				// The client's receiving thread sees the broken connection and ends it.
			}
		}

		void AcceptLoop(TcpListener current)
		{
			while (true)
			{
				TcpClient tcp;
				try
				{
					tcp = current.AcceptTcpClient();
				}
				catch (Exception)
				{
					return;
				}
				tcp.NoDelay = true;
				Thread thread = new Thread(() => ClientLoop(tcp));
				thread.IsBackground = true;
				thread.Name = "NetServer receive";
				thread.Start();
			}
		}

		void ClientLoop(TcpClient tcp)
		{
			Client client = new Client();
			client.tcp = tcp;
			client.stream = tcp.GetStream();
			bool joined = false;
			try
			{
				Frame frame;
				if (!Wire.Read(client.stream, out frame) || frame.kind != FrameKind.Hello)
				{
					tcp.Dispose();
					return;
				}
				if (frame.payload.Length != 16 || new Guid(frame.payload) != protocolVersion)
				{
					SendFrame(client, FrameKind.Refuse, HostID.HostID_None, HostID.HostID_None, new byte[0]);
					tcp.Dispose();
					return;
				}
				lock (sync)
				{
					if (stopped)
					{
						tcp.Dispose();
						return;
					}
					client.hostID = (HostID)nextHostID++;
					clients[client.hostID] = client;
					SendFrame(client, FrameKind.Welcome, client.hostID, HostID.HostID_None, new byte[0]);
				}
				joined = true;
				HostID id = client.hostID;
				Enqueue(this, id, () =>
				{
					if (ClientJoinHandler != null)
						ClientJoinHandler(id);
				});

				while (Wire.Read(client.stream, out frame))
				{
					if (frame.kind != FrameKind.Rmi)
						continue;
					if (frame.a == HostID.HostID_Server)
					{
						Message msg = new Message(frame.payload, 0, frame.payload.Length);
						Enqueue(this, id, () => Dispatch(msg, id, false));
					}
					else
					{
						if (RelayHandler != null)
						{
							Message msg = new Message(frame.payload, 0, frame.payload.Length);
							Enqueue(this, id, () => RelayHandler(id, msg));
						}
						lock (sync)
							Forward(id, frame.a, frame.payload, frame.payload.Length, true);
					}
				}
			}
			catch (Exception)
			{
				// A closed or broken connection; handled below.
			}
			tcp.Dispose();
			if (joined)
				Left(client.hostID);
		}

		/// <summary>Removes a gone client from the server and its groups, telling the members left.</summary>
		void Left(HostID id)
		{
			lock (sync)
			{
				if (!clients.Remove(id))
					return;
				List<HostID> emptied = new List<HostID>();
				foreach (KeyValuePair<HostID, List<HostID>> pair in groups)
				{
					List<HostID> list = pair.Value;
					if (!list.Remove(id))
						continue;
					byte[] count = Wire.IntPayload(list.Count);
					foreach (HostID member in list)
					{
						Client client;
						if (clients.TryGetValue(member, out client))
							SendFrame(client, FrameKind.MemberLeave, id, pair.Key, count);
					}
					if (list.Count == 0)
						emptied.Add(pair.Key);
				}
				foreach (HostID group in emptied)
					groups.Remove(group);
			}
			Enqueue(this, id, () =>
			{
				if (ClientLeaveHandler != null)
					ClientLeaveHandler(id, new ErrorInfo(ErrorType.DisconnectFromRemote, "the client closed the connection"));
			});
		}
	}
}
