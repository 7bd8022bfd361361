// The start of the game: plays the engine's host part, headless. It registers the game's two
// scenes as the engine's scene files would hold them (the logo scene, then "GameScene"), loads
// the first and runs frames until Ctrl-C or `quit`. The game's log goes to the console.
// As a device would, it hands on the user's input from typed lines (read on another thread,
// handled on the frame thread between frames):
//   key NAME                    a key pressed for one frame (e.g. key Escape)
//   send OBJECT FUNCTION [ARG]  a tap: FUNCTION sent to the object named OBJECT, as NGUI sends a
//                               button's message (with ARG, a number or text, in place of the
//                               button's object)
//   gui TEXT                    a tap on the OnGUI button labelled TEXT
//   screen                      prints what the visible screens show (Views.Screen)
//   tilt X Y Z                  the device's tilt: Input.acceleration, in g (at rest: 0 0 -1)
//   quit                        quits the game
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using UnityEngine;

public static class Scenes
{
	public const string Logo = "LogoScene";
	public const string Game = "GameScene";

	// The objects of GameScene whose scripts the code reaches through Instance or by name.
	static readonly Type[] GameSceneObjects =
	{
		typeof(GameManager), typeof(NetworkManager), typeof(ServerManager), typeof(SoundManager),
		typeof(SocialManager), typeof(PlayerInfomation), typeof(MainUI), typeof(GlobalMsgMgr),
		typeof(BillingServiceManager), typeof(MethodLogManager),
	};

	public static void Register()
	{
		Engine.RegisterScene(Logo, BuildLogo);
		Engine.RegisterScene(Game, BuildGameScene);
		Views.Register();
	}

	// The scene's managers and MainUI's screens, which a prefab can't refer to.
	public static bool InScene(Type type)
	{
		return Array.IndexOf(GameSceneObjects, type) >= 0 || Array.Exists(typeof(MainUI).GetFields(), field => field.FieldType == type);
	}

	static void BuildLogo()
	{
		SceneBuilder scene = new SceneBuilder();
		scene.Add(typeof(LogoManager));
		AssetBundleManager assets = (AssetBundleManager)scene.Add(typeof(AssetBundleManager));
		// The server addresses come through the gate info (the broker's GAME_GATE setting).
		assets.TargetServer = ReleaseTargetServer.BETA_SERVER;
		// The key tokens are not here: requests and replies go as plain text.
		assets.IsUsingEncrypt = false;
		scene.Wire();
		// The update popup holds its message and buttons, hidden until the code shows it.
		foreach (Component part in new Component[] { assets.ABPopupMsgLabel, assets.ABPopupConfirmBtton, assets.ABPopupCancleBtton })
			part.transform.parent = assets.AssetBundlePopupPanel.transform;
		assets.ABPopupConfirmBtnLabel.transform.parent = assets.ABPopupConfirmBtton.transform;
		Views.Tap(assets.ABPopupConfirmBtton, assets.gameObject, "OnPopupMsg_OK");
		Views.Tap(assets.ABPopupCancleBtton, assets.gameObject, "OnPopupMsg_Cancle");
		assets.AssetBundlePopupPanel.gameObject.SetActive(false);
	}

	static void BuildGameScene()
	{
		SceneBuilder scene = new SceneBuilder();
		foreach (Type type in GameSceneObjects)
			scene.Add(type);
		scene.Wire();
		// The matching screen's prefab holds one panel per matching mode.
		MatchingUI matching = (MatchingUI)scene.Get(typeof(MatchingUI));
		foreach (MatchingUI.MatchingModeTag tag in Enum.GetValues(typeof(MatchingUI.MatchingModeTag)))
		{
			MatchingMode mode = (MatchingMode)scene.AddChild(matching, typeof(MatchingMode), tag.ToString());
			mode.MatchingIndex = tag;
			matching.MatchingInfoList.Add(mode);
		}
		// The game mode screen's prefab holds one list item per game mode, named after it.
		GameModeUI modes = (GameModeUI)scene.Get(typeof(GameModeUI));
		for (GameMode gameMode = GameMode.GameMode_ConsecutiveVictoriesBattle; gameMode < GameMode.GameMode_Count; gameMode++)
		{
			GameModeListItem item = (GameModeListItem)scene.AddChild(modes, typeof(GameModeListItem), gameMode.ToString());
			item.Mode = gameMode;
			// A league's help text, which its shut battle button shows.
			if (gameMode == GameMode.GameMode_RegularLeagueBattle)
				item.HelpKey = "정규리그설명";
			else if (gameMode == GameMode.GameMode_TopgunLeagueBattle)
				item.HelpKey = "탑건리그설명";
			modes.GameModeList.Add(item);
		}
		Views.BuildGameScene(scene);
		scene.Wire();
	}
}

public static class Program
{
	static readonly ConcurrentQueue<string> s_Lines = new ConcurrentQueue<string>();
	static volatile bool s_Stop;

	public static int Main(string[] args)
	{
		Console.CancelKeyPress += (sender, e) =>
		{
			e.Cancel = true;
			s_Stop = true;
		};
		Thread reader = new Thread(ReadLines);
		reader.IsBackground = true;
		reader.Start();

		Scenes.Register();
		Engine.LoadScene(Scenes.Logo);
		Engine.Run(() =>
		{
			string line;
			while (s_Lines.TryDequeue(out line))
				Handle(line);
			Device.AnswerPluginCalls();
			return s_Stop;
		});
		Application.Quit();
		return 0;
	}

	static void ReadLines()
	{
		string line;
		while ((line = Console.In.ReadLine()) != null)
			s_Lines.Enqueue(line);
	}

	// Hands on one typed line; runs on the frame thread.
	public static void Handle(string line)
	{
		string[] words = line.Trim().Split((char[])null, 4, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return;
		switch (words[0])
		{
		case "key":
			if (words.Length > 1)
				Input.PressKey(words[1]);
			return;
		case "gui":
			GUI.Press(line.Trim().Substring(3).Trim());
			return;
		case "send":
			if (words.Length < 3)
				break;
			GameObject target = GameObject.Find(words[1]);
			if (target == null)
			{
				Debug.Log("host: no active object " + words[1]);
				return;
			}
			int number;
			object value = words.Length < 4 ? (object)target : int.TryParse(words[3], out number) ? (object)number : words[3];
			target.SendMessage(words[2], value, SendMessageOptions.DontRequireReceiver);
			return;
		case "screen":
			Console.Write(Views.Screen());
			return;
		case "tilt":
			float[] g = new float[3];
			if (words.Length < 4 || !float.TryParse(words[1], out g[0]) || !float.TryParse(words[2], out g[1]) || !float.TryParse(words[3], out g[2]))
				break;
			Input.acceleration = new Vector3(g[0], g[1], g[2]);
			return;
		case "quit":
			Application.Quit();
			return;
		}
		Debug.Log("host: commands are: key NAME | send OBJECT FUNCTION [ARG] | gui TEXT | screen | tilt X Y Z | quit");
	}
}
