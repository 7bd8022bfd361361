extern alias server;
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using UnityEngine;
using Xunit;

// The engine stand-in is static: every test class that runs the game is in this collection, one
// test at a time.
[CollectionDefinition("Engine", DisableParallelization = true)]
public class EngineCollection
{
}

/// <summary>
/// The servers stand-in, in-process on free loopback ports, and the host's scenes started against
/// it (GAME_GATE points at it), with a fresh engine and persistent data folder.
/// </summary>
public sealed class GameWorld : IDisposable
{
	public readonly server::GameServer.GameData Data;
	public readonly server::GameServer.PlayerStore Players;
	readonly server::GameServer.WebServer web;
	readonly server::GameServer.P2PServer p2p;
	readonly Thread pump;
	readonly string dataPath;
	volatile bool stopping;

	public GameWorld()
	{
		int webPort = FreePort();
		int p2pPort = FreePort();
		Data = server::GameServer.GameData.Load(Path.Combine(AppContext.BaseDirectory, "Data"));
		Players = new server::GameServer.PlayerStore(Data);
		web = new server::GameServer.WebServer(webPort, Data, Players);
		web.Start();
		p2p = new server::GameServer.P2PServer(Data, Players);
		p2p.Start(p2pPort);
		pump = new Thread(() =>
		{
			while (!stopping)
			{
				p2p.FrameMove();
				Thread.Sleep(5);
			}
		});
		pump.IsBackground = true;
		pump.Start();
		Environment.SetEnvironmentVariable("GAME_GATE", "127.0.0.1:" + webPort + ";127.0.0.1:" + p2pPort);

		NewProcess();
		dataPath = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dataPath);
		Engine.PersistentDataPath = dataPath;
	}

	/// <summary>The uid the game signs in with on this machine (the host's device id).</summary>
	public static string DeviceUid
	{
		get { return "A_" + SystemInfo.deviceUniqueIdentifier; }
	}

	/// <summary>
	/// The engine's objects go, and the game's static state is as a new process has it (the platform
	/// SDK starts once a process).
	/// </summary>
	static void NewProcess()
	{
		Engine.Reset();
		StringDictionary.LanguageCode = "en";
		StringDictionary.ClearDictionary();
		AssetBundleManager.PrivetorInfo = new PrivetorInfoData();
		BackButtonManager.Clear();
		typeof(WmCore).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
	}

	/// <summary>Quits and starts the game again on the same device (persistent data folder and server).</summary>
	public void Restart()
	{
		NewProcess();
		Start();
	}

	/// <summary>Registers the host's scenes and loads the logo scene, as the host starts.</summary>
	public void Start()
	{
		Scenes.Register();
		Engine.LoadScene(Scenes.Logo);
	}

	/// <summary>Runs frames, as the host does, until done() or the time is up.</summary>
	public bool RunUntil(Func<bool> done, double seconds = 20)
	{
		Stopwatch clock = Stopwatch.StartNew();
		while (clock.Elapsed.TotalSeconds < seconds)
		{
			Engine.Frame();
			Device.AnswerPluginCalls();
			if (done())
				return true;
			Thread.Sleep(2);
		}
		return false;
	}

	public void Dispose()
	{
		Application.Quit();
		Engine.Reset();
		stopping = true;
		pump.Join();
		p2p.Stop();
		web.Stop();
		Environment.SetEnvironmentVariable("GAME_GATE", null);
		try { Directory.Delete(dataPath, true); } catch (IOException) { }
	}

	static int FreePort()
	{
		TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		int port = ((IPEndPoint)listener.LocalEndpoint).Port;
		listener.Stop();
		return port;
	}
}
