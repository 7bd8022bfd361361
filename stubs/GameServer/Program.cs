// Stand-in for the game's servers: one console program that runs the web server (HTTP, the
// requests of ServerManager and AssetBundleManager) and the P2P server (ProudNet, the C2S/S2C
// RMIs of NetworkManager) on 127.0.0.1. Every answer is computed from the plain text files under
// Data/ and from the players' in-memory records; each request and answer is logged to the console.
//
// Settings (environment):
//   GAME_WEB_PORT  port of the web server, default 8080
//   GAME_P2P_PORT  port of the P2P server, default 9090
// The client learns both addresses from the gate info ("127.0.0.1:8080;127.0.0.1:9090" by
// default, the setting GAME_GATE of the broker stand-in), so the defaults agree.
using System;
using System.IO;
using System.Threading;

namespace GameServer
{
	public static class Program
	{
		public const int DefaultWebPort = 8080;
		public const int DefaultP2PPort = 9090;

		public static int Main(string[] args)
		{
			int webPort = PortSetting("GAME_WEB_PORT", DefaultWebPort);
			int p2pPort = PortSetting("GAME_P2P_PORT", DefaultP2PPort);

			string dataDir = Path.Combine(AppContext.BaseDirectory, "Data");
			GameData data = GameData.Load(dataDir);
			PlayerStore players = new PlayerStore(data);

			WebServer web = new WebServer(webPort, data, players);
			web.Start();
			Log.Line("web", "listening on http://127.0.0.1:" + webPort + "/");

			P2PServer p2p = new P2PServer(data, players);
			p2p.Start(p2pPort);
			Log.Line("p2p", "listening on 127.0.0.1:" + p2pPort + " (protocol " + data.P2PProtocolVersion + ")");

			bool stopping = false;
			Console.CancelKeyPress += (sender, e) =>
			{
				e.Cancel = true;
				stopping = true;
			};

			// The P2P server's events and RMIs are delivered on the thread that calls FrameMove.
			while (!stopping)
			{
				p2p.FrameMove();
				Thread.Sleep(10);
			}

			p2p.Stop();
			web.Stop();
			Log.Line("main", "stopped");
			return 0;
		}

		static int PortSetting(string name, int fallback)
		{
			string value = Environment.GetEnvironmentVariable(name);
			int port;
			if (!string.IsNullOrEmpty(value) && int.TryParse(value, out port) && port > 0 && port < 65536)
				return port;
			return fallback;
		}
	}

	/// <summary>Console log, one line per event, safe from several threads.</summary>
	public static class Log
	{
		static readonly object sync = new object();
		const int MaxLine = 2000;

		public static void Line(string who, string text)
		{
			if (text.Length > MaxLine)
				text = text.Substring(0, MaxLine) + " ...(" + text.Length + " chars)";
			lock (sync)
				Console.WriteLine(DateTime.Now.ToString("HH:mm:ss.fff") + " [" + who + "] " + text);
		}
	}
}
