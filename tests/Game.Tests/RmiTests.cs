/*
 * One test starts a server and two clients on loopback with a fresh protocol version. It then
 * sends one client-to-server, one server-to-client and one client-to-client RMI through the
 * generated proxies. Each send is followed by Pump, which drives FrameMove on the hosts until the
 * handler has stored its arguments. The stored arguments, sender and flags are compared with what
 * was sent.
 */
using System;
using System.Threading;
using Nettention.Proud;
using Xunit;

// Matching job: one RMI of each direction through the game's own proxies and stubs over the
// ProudNet stand-in, its arguments read back intact.
public class RmiTests
{
	/// <summary>
	/// Calls FrameMove on every given host, then checks done, repeating every 5 ms. It returns
	/// false after 5 seconds so the caller's Assert fails instead of the test hanging.
	/// </summary>
	static bool Pump(Func<bool> done, params NetCore[] hosts)
	{
		DateTime end = DateTime.Now.AddSeconds(5);
		while (DateTime.Now < end)
		{
			foreach (NetCore h in hosts) h.FrameMove();
			if (done()) return true;
			Thread.Sleep(5);
		}
		return false;
	}

	static NetClient Join(NetServer server, Guid version, params object[] parts)
	{
		NetClient client = new NetClient();
		foreach (object part in parts)
		{
			if (part is RmiProxy) client.AttachProxy((RmiProxy)part);
			else client.AttachStub((RmiStub)part);
		}
		ErrorInfo joined = null;
		client.JoinServerCompleteHandler = (e, reply) => joined = e;
		client.Connect(new NetConnectionParam { serverIP = "127.0.0.1", serverPort = (ushort)server.ListenPort, protocolVersion = version });
		Assert.True(Pump(() => joined != null, client, server));
		Assert.Equal(ErrorType.Ok, joined.errorType);
		return client;
	}

	[Fact]
	public void EachDirectionCarriesItsArgumentsIntact()
	{
		Guid version = Guid.NewGuid();
		NetServer server = new NetServer();
		C2S.Stub c2sStub = new C2S.Stub();
		S2C.Proxy s2cProxy = new S2C.Proxy();
		server.AttachStub(c2sStub);
		server.AttachProxy(s2cProxy);
		// Join reads the port in use from ListenPort, so the test never relies on a fixed port.
		// The server and every client share this one Guid as the protocol version.
		server.Start(0, version);
		try
		{
			C2S.Proxy aC2S = new C2S.Proxy(); C2C.Proxy aC2C = new C2C.Proxy(); S2C.Stub aS2C = new S2C.Stub();
			NetClient a = Join(server, version, aC2S, aC2C, aS2C);
			C2C.Stub bC2C = new C2C.Stub();
			NetClient b = Join(server, version, bC2C);

			object[] got = null;
			c2sStub.RequestMyInfo = (remote, ctx, id, nick, lvl) => { got = new object[] { id, nick, lvl, ctx.sentFrom }; return true; };
			aC2S.RequestMyInfo(HostID.HostID_Server, RmiContext.FastEncryptedReliableSend, "user-1", "닉네임", 42);
			Assert.True(Pump(() => got != null, a, server));
			// The Korean nickname checks that non-ASCII strings arrive intact. sentFrom must equal
			// client a's host id.
			Assert.Equal(new object[] { "user-1", "닉네임", 42, a.LocalHostID }, got);

			got = null;
			aS2C.ResponsePlayerFind = (remote, ctx, st, ip, port) => { got = new object[] { st, ip, port, remote }; return true; };
			s2cProxy.ResponsePlayerFind(a.LocalHostID, RmiContext.ReliableSend, 5, "127.0.0.1", 10001);
			Assert.True(Pump(() => got != null, a, server));
			Assert.Equal(new object[] { 5, "127.0.0.1", 10001, HostID.HostID_Server }, got);

			// The P2P group of a and b is made before the client-to-client call. All three hosts
			// are pumped because b's handler must see the message marked relayed, with a as the
			// remote.
			server.CreateP2PGroup(new HostID[] { a.LocalHostID, b.LocalHostID });
			got = null;
			bC2C.NotifyUserWinlossInformation = (remote, ctx, w1, l1, w2, l2) => { got = new object[] { w1, l1, w2, l2, remote, ctx.relayed }; return true; };
			aC2C.NotifyUserWinlossInformation(b.LocalHostID, RmiContext.FastEncryptedReliableSend, 10, 20, 30, -40);
			Assert.True(Pump(() => got != null, a, b, server));
			Assert.Equal(new object[] { 10, 20, 30, -40, a.LocalHostID, true }, got);
		}
		finally
		{
			// Stopping in finally shuts the server down even when an assertion above throws.
			server.Stop();
		}
	}
}
