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
			modes.GameModeList.Add(item);
		}
		scene.Wire();
	}

	// Sets up a scene's objects: one root object per script the scene holds, and for each script's
	// empty public field what the scene file would have put there: a serialized value is never null
	// (an empty string, list or array, a new [Serializable] object); a reference to an object or
	// component is a blank child object with that component. A screen or manager is one shared object of its
	// type (screens start hidden), so the references between them meet; a widget or engine
	// component is a child of its own per field.
	sealed class SceneBuilder
	{
		const int MaxDepth = 3;
		readonly Dictionary<Type, Component> shared = new Dictionary<Type, Component>();
		readonly Queue<KeyValuePair<Component, int>> toWire = new Queue<KeyValuePair<Component, int>>();

		public Component Add(Type type)
		{
			Component component = new GameObject(type.Name).AddComponent(type);
			shared[type] = component;
			toWire.Enqueue(new KeyValuePair<Component, int>(component, 0));
			return component;
		}

		public Component Get(Type type)
		{
			return shared[type];
		}

		public Component AddChild(Component owner, Type type, string name)
		{
			Component component = Child(owner, name).gameObject.AddComponent(type);
			toWire.Enqueue(new KeyValuePair<Component, int>(component, 1));
			return component;
		}

		public void Wire()
		{
			while (toWire.Count > 0)
			{
				KeyValuePair<Component, int> next = toWire.Dequeue();
				if (next.Value < MaxDepth)
					WireFields(next.Key, next.Value);
			}
		}

		void WireFields(Component owner, int depth)
		{
			foreach (FieldInfo field in owner.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
			{
				Type type = field.FieldType;
				if (field.IsInitOnly || field.DeclaringType.Assembly == typeof(GameObject).Assembly)
					continue;
				object value = field.GetValue(owner);
				if (value is UnityEngine.Object ? (UnityEngine.Object)value != null : value != null)
					continue;
				if (type == typeof(string))
					field.SetValue(owner, string.Empty);
				else if (type.IsArray)
					field.SetValue(owner, Array.CreateInstance(type.GetElementType(), 0));
				else if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
					field.SetValue(owner, Activator.CreateInstance(type));
				else if (!typeof(UnityEngine.Object).IsAssignableFrom(type) && (type.IsDefined(typeof(SerializableAttribute), false) || type == typeof(GUIStyle)) && type.IsClass && !type.IsAbstract)
					field.SetValue(owner, Activator.CreateInstance(type, true));
				else if (type == typeof(GameObject))
					field.SetValue(owner, Child(owner, field.Name).gameObject);
				else if (type == typeof(Transform))
					field.SetValue(owner, Child(owner, field.Name));
				else if (typeof(Component).IsAssignableFrom(type) && !type.IsAbstract)
					field.SetValue(owner, IsWidget(type) ? Widget(owner, field.Name, type) : Shared(owner, type, depth));
			}
		}

		// A widget that takes taps has the collider through which NGUI finds it; a sprite or a
		// label draws from the scene's one blank atlas or font (the art is not here).
		Component Widget(Component owner, string name, Type type)
		{
			GameObject child = Child(owner, name).gameObject;
			if (type.Name.Contains("Button") || type == typeof(UIInput) || type == typeof(UICheckbox) || type == typeof(UISlider) || type == typeof(UIScrollBar))
				child.AddComponent<BoxCollider>();
			Component widget = child.AddComponent(type);
			if (widget is UISprite)
				((UISprite)widget).atlas = (UIAtlas)Shared(owner, typeof(UIAtlas), MaxDepth);
			else if (widget is UILabel)
				((UILabel)widget).font = (UIFont)Shared(owner, typeof(UIFont), MaxDepth);
			// A scroll bar's or input's own sprites and label; a scroll bar's take drags.
			foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public))
				if (typeof(UIWidget).IsAssignableFrom(field.FieldType) && field.GetValue(widget) == null)
				{
					Component part = Widget(widget, field.Name, field.FieldType);
					if (widget is UIScrollBar)
						part.gameObject.AddComponent<BoxCollider>();
					field.SetValue(widget, part);
				}
			return widget;
		}

		Component Shared(Component owner, Type type, int depth)
		{
			Component component;
			if (shared.TryGetValue(type, out component))
				return component;
			Transform child = Child(owner, type.Name);
			child.gameObject.SetActive(false);
			component = child.gameObject.AddComponent(type);
			shared[type] = component;
			toWire.Enqueue(new KeyValuePair<Component, int>(component, depth + 1));
			return component;
		}

		static Transform Child(Component owner, string name)
		{
			GameObject child = new GameObject(name);
			child.transform.parent = owner.transform;
			return child.transform;
		}

		// The engine's own components and NGUI's widgets, tweens and panels.
		static bool IsWidget(Type type)
		{
			return type.Assembly == typeof(GameObject).Assembly || type.Name.StartsWith("UI") || type.Name.StartsWith("Tween") || type.Name.StartsWith("Spring");
		}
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
		case "quit":
			Application.Quit();
			return;
		}
		Debug.Log("host: commands are: key NAME | send OBJECT FUNCTION [ARG] | gui TEXT | quit");
	}
}
