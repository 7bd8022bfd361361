// Stand-in for ProudNet's client: NetClient connects to a NetServer of this stand-in over TCP,
// sends the RMIs of its attached proxies (to the server, or to a peer through the server, which
// relays them) and, in FrameMove, delivers received RMIs to its attached stubs and its events to
// the handlers, on the thread that calls FrameMove. Receiving runs on a background thread.
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Nettention.Proud
{
	public class NetConnectionParam
	{
		public string serverIP;
		public ushort serverPort;
		/// <summary>Must equal the server's, or the join fails with ProtocolVersionMismatch.</summary>
		public Guid protocolVersion;
	}

	/// <summary>What GetDirectP2PInfo gives about a peer.</summary>
	public class DirectP2PInfo
	{
		/// <summary>
		/// The local address the peer's messages travel through. Peers here are always relayed by
		/// the server, so this is the local end of the connection to the server.
		/// </summary>
		public IPEndPoint localUdpSocketAddr;
	}

	public class NetClient : NetCore
	{
		/// <summary>The outcome of Connect: errorType Ok once the server accepted the client.</summary>
		public Action<ErrorInfo, ByteArray> JoinServerCompleteHandler;
		/// <summary>The server closed a joined connection (not called for Disconnect).</summary>
		public Action<ErrorInfo> LeaveServerHandler;
		/// <summary>(member, group, member count, custom field): a member of a P2P group of this client.</summary>
		public Action<HostID, HostID, int, ByteArray> P2PMemberJoinHandler;
		/// <summary>(member, group, member count left): a member left a P2P group of this client.</summary>
		public Action<HostID, HostID, int> P2PMemberLeaveHandler;

		class Connection
		{
			public TcpClient tcp;
			public NetworkStream stream;
			public readonly object writeLock = new object();
			public volatile bool closed;
		}

		readonly object sync = new object();
		Connection connection;
		volatile ConnectionState state = ConnectionState.Disconnected;
		volatile int localHostID;

		/// <summary>This client's HostID, given by the server on joining; HostID_None before.</summary>
		public HostID LocalHostID
		{
			get { return (HostID)localHostID; }
		}

		public bool HasServerConnection
		{
			get { return state == ConnectionState.Connected; }
		}

		public ConnectionState GetServerConnectionState(ref ServerConnectionState output)
		{
			return state;
		}

		/// <summary>
		/// Starts connecting in the background and returns true; the outcome comes to
		/// JoinServerCompleteHandler in a later FrameMove. False when already connecting or
		/// connected, or when the parameters name no server.
		/// </summary>
		public bool Connect(NetConnectionParam param)
		{
			if (param == null || string.IsNullOrEmpty(param.serverIP))
				return false;
			Connection conn;
			lock (sync)
			{
				if (state != ConnectionState.Disconnected)
					return false;
				conn = new Connection();
				connection = conn;
				state = ConnectionState.Connecting;
			}
			string ip = param.serverIP;
			int port = param.serverPort;
			Guid version = param.protocolVersion;
			Thread thread = new Thread(() => Run(conn, ip, port, version));
			thread.IsBackground = true;
			thread.Name = "NetClient receive";
			thread.Start();
			return true;
		}

		/// <summary>
		/// Closes the connection at once. Events not yet delivered are dropped, and no
		/// LeaveServerHandler is called.
		/// </summary>
		public void Disconnect()
		{
			Connection conn;
			lock (sync)
			{
				conn = connection;
				connection = null;
				state = ConnectionState.Disconnected;
				localHostID = 0;
			}
			if (conn != null)
				Close(conn);
		}

		public DirectP2PInfo GetDirectP2PInfo(HostID remotePeerID)
		{
			DirectP2PInfo info = new DirectP2PInfo();
			Connection conn = connection;
			IPEndPoint local = null;
			try
			{
				if (conn != null && conn.tcp != null)
					local = conn.tcp.Client.LocalEndPoint as IPEndPoint;
			}
			catch (ObjectDisposedException)
			{
			}
			info.localUdpSocketAddr = local ?? new IPEndPoint(IPAddress.Loopback, 0);
			return info;
		}

		internal override bool IsCurrent(object owner)
		{
			return owner == connection;
		}

		/// <summary>
		/// Sends to the server, to a peer or a P2P group (the server relays those), or to this
		/// client itself (delivered by its own next FrameMove).
		/// </summary>
		internal override bool Send(HostID[] remotes, Message msg)
		{
			Connection conn = connection;
			if (conn == null || state != ConnectionState.Connected)
				return false;
			bool ok = true;
			foreach (HostID remote in remotes)
			{
				if (remote == HostID.HostID_None)
				{
					ok = false;
				}
				else if (remote == LocalHostID)
				{
					Message copy = new Message(msg.Data, 0, msg.Length);
					Enqueue(conn, remote, () => Dispatch(copy, remote, false));
				}
				else
				{
					try
					{
						lock (conn.writeLock)
							Wire.Write(conn.stream, FrameKind.Rmi, remote, HostID.HostID_None, msg.Data, msg.Length);
					}
					catch (Exception)
					{
						// The receive thread sees the broken connection and reports it.
						ok = false;
					}
				}
			}
			return ok;
		}

		void Run(Connection conn, string ip, int port, Guid version)
		{
			TcpClient tcp = new TcpClient(AddressFamily.InterNetwork);
			try
			{
				tcp.NoDelay = true;
				tcp.Connect(ip, port);
			}
			catch (Exception e)
			{
				tcp.Dispose();
				Failed(conn, ErrorType.TCPConnectFailure, e.Message);
				return;
			}
			lock (sync)
			{
				if (conn.closed)
				{
					tcp.Dispose();
					return;
				}
				conn.tcp = tcp;
				conn.stream = tcp.GetStream();
			}

			bool joined = false;
			try
			{
				byte[] hello = version.ToByteArray();
				lock (conn.writeLock)
					Wire.Write(conn.stream, FrameKind.Hello, HostID.HostID_None, HostID.HostID_None, hello, hello.Length);

				Frame frame;
				while (Wire.Read(conn.stream, out frame))
				{
					switch (frame.kind)
					{
					case FrameKind.Welcome:
						lock (sync)
						{
							if (conn.closed)
								return;
							localHostID = (int)frame.a;
							state = ConnectionState.Connected;
						}
						joined = true;
						Enqueue(conn, HostID.HostID_Server, () =>
						{
							if (JoinServerCompleteHandler != null)
								JoinServerCompleteHandler(new ErrorInfo(), new ByteArray());
						});
						break;
					case FrameKind.Refuse:
						Close(conn);
						Failed(conn, ErrorType.ProtocolVersionMismatch, "the server runs another protocol version");
						return;
					case FrameKind.Rmi:
						{
							Message msg = new Message(frame.payload, 0, frame.payload.Length);
							HostID from = frame.a;
							bool relayed = frame.b != HostID.HostID_None;
							Enqueue(conn, from, () => Dispatch(msg, from, relayed));
						}
						break;
					case FrameKind.MemberJoin:
						{
							HostID member = frame.a;
							HostID group = frame.b;
							int count = Wire.ReadIntPayload(frame.payload);
							Enqueue(conn, member, () =>
							{
								if (P2PMemberJoinHandler != null)
									P2PMemberJoinHandler(member, group, count, new ByteArray());
							});
						}
						break;
					case FrameKind.MemberLeave:
						{
							HostID member = frame.a;
							HostID group = frame.b;
							int count = Wire.ReadIntPayload(frame.payload);
							Enqueue(conn, member, () =>
							{
								if (P2PMemberLeaveHandler != null)
									P2PMemberLeaveHandler(member, group, count);
							});
						}
						break;
					}
				}
			}
			catch (Exception)
			{
				// A closed or broken connection; reported below.
			}

			if (conn.closed)
				return;
			Close(conn);
			if (!joined)
			{
				Failed(conn, ErrorType.DisconnectFromRemote, "the server closed the connection before accepting it");
				return;
			}
			if (!Disconnected(conn))
				return;
			Enqueue(conn, HostID.HostID_Server, () =>
			{
				if (LeaveServerHandler != null)
					LeaveServerHandler(new ErrorInfo(ErrorType.DisconnectFromRemote, "the server closed the connection"));
			});
		}

		// Marks the client disconnected, unless conn is no longer its connection.
		bool Disconnected(Connection conn)
		{
			lock (sync)
			{
				if (connection != conn)
					return false;
				state = ConnectionState.Disconnected;
				localHostID = 0;
			}
			return true;
		}

		void Failed(Connection conn, ErrorType errorType, string comment)
		{
			if (!Disconnected(conn))
				return;
			Enqueue(conn, HostID.HostID_Server, () =>
			{
				if (JoinServerCompleteHandler != null)
					JoinServerCompleteHandler(new ErrorInfo(errorType, comment), new ByteArray());
			});
		}

		void Close(Connection conn)
		{
			lock (sync)
			{
				conn.closed = true;
				if (conn.tcp != null)
					conn.tcp.Dispose();
			}
		}
	}
}
