// What the engine's scene and prefab files would hold that a job needs, in its plainest working
// form: the prefabs that the code loads by name (Resources.Load, LoadResourceOfAssetBundle),
// registered with the engine as the scenes are, and the parts of GameScene's screens that the code
// looks up, indexes or needs tapped. Each job's views are in a Views.JOB.cs of their own. A view
// holds its script(s), the blank widgets of their fields, and besides only what the code needs:
// children found by name, the entries that the code indexes, and the buttons and checkboxes that
// send the screen's own handlers. Models, textures and sounds are blank placeholders.
// Screen() is what the typed line `screen` prints: what the visible screens show.
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public static partial class Views
{
	// Registers the prefabs and the blank art with the engine (with the scenes).
	public static void Register()
	{
		RegisterMail();
		RegisterBattle();
		RegisterSignIn();
		RegisterHangar();
		RegisterShop();
		RegisterSocial();
		RegisterMissions();
		RegisterSettings();
	}

	// GameScene's screens' parts, once the scene's objects are set up.
	public static void BuildGameScene(SceneBuilder scene)
	{
		// The lobby's and the menu bar's buttons, each named after the handler it sends.
		Buttons(scene.Get(typeof(LobbyUI)), "PushMailButton", "PushShopButton", "PushHangarButton", "PushTurretHangarButton", "PushSettingButton", "PushFuelButton");
		Buttons(scene.Get(typeof(MenuUI)), "PushMainButton", "PushMultiplayerButton", "PushMissionButton", "PushShopButton", "PushHangarButton", "PushGoldButton", "PushMedalButton", "PushFuelButton");
		SceneBattle(scene);
		SceneSignIn(scene);
		SceneHangar(scene);
		SceneShop(scene);
		SceneSocial(scene);
		SceneMissions(scene);
		SceneSettings(scene);
	}

	static partial void RegisterBattle();
	static partial void RegisterSignIn();
	static partial void RegisterHangar();
	static partial void RegisterShop();
	static partial void RegisterSocial();
	static partial void RegisterMissions();
	static partial void RegisterSettings();
	static partial void SceneBattle(SceneBuilder scene);
	static partial void SceneSignIn(SceneBuilder scene);
	static partial void SceneHangar(SceneBuilder scene);
	static partial void SceneShop(SceneBuilder scene);
	static partial void SceneSocial(SceneBuilder scene);
	static partial void SceneMissions(SceneBuilder scene);
	static partial void SceneSettings(SceneBuilder scene);

	// A prefab named name whose root holds script, its fields set up as a scene's are; build, if
	// given, adds what the code needs beside them.
	public static void Prefab(string name, Type script, Action<Component> build = null)
	{
		Engine.RegisterResource(name, () => Engine.Prefab(name, root =>
		{
			SceneBuilder builder = new SceneBuilder(root);
			Component component = builder.Add(script);
			builder.Wire();
			if (build != null)
				build(component);
		}));
	}

	// Blank models: prefabs with nothing but their name (and the script, if given, that the code
	// takes from them).
	public static void Models(Type script, params string[] names)
	{
		foreach (string name in names)
		{
			if (script == null)
				Engine.RegisterResource(name, () => Engine.Prefab(name, root => { }));
			else
				Prefab(name, script);
		}
	}

	// Blank art of the kind T (a texture, a sound, a material ...).
	public static void Art<T>(params string[] names) where T : UnityEngine.Object, new()
	{
		foreach (string name in names)
			Engine.RegisterResource(name, () => new T { name = name });
	}

	// A child object named name, found by the code under owner.
	public static GameObject Child(Component owner, string name)
	{
		return SceneBuilder.Child(owner, name).gameObject;
	}

	// A button named name under owner that sends function to owner's object when tapped.
	public static UIButtonMessage Button(Component owner, string name, string function)
	{
		return Button(owner, name, owner.gameObject, function);
	}

	public static UIButtonMessage Button(Component owner, string name, GameObject target, string function)
	{
		GameObject button = Child(owner, name);
		button.AddComponent<UIButton>();
		return Tap(button, target, function);
	}

	// Makes a button that the prefab holds (a field's object) send function to target when tapped.
	public static UIButtonMessage Tap(Component button, GameObject target, string function)
	{
		return Tap(button.gameObject, target, function);
	}

	public static UIButtonMessage Tap(GameObject button, GameObject target, string function)
	{
		if (button.GetComponent<Collider>() == null)
			button.AddComponent<BoxCollider>();
		UIButtonMessage message = button.AddComponent<UIButtonMessage>();
		message.target = target;
		message.functionName = function;
		return message;
	}

	// Buttons under screen, one for each handler, named after it less its "Push" ("PushMailButton":
	// MailButton).
	public static void Buttons(Component screen, params string[] functions)
	{
		Buttons(screen, screen.gameObject, functions);
	}

	// The same, the buttons under owner sending their handlers to target.
	public static void Buttons(Component owner, GameObject target, params string[] functions)
	{
		foreach (string function in functions)
			Button(owner, function.StartsWith("Push") ? function.Substring(4) : function, target, function);
	}

	// A checkbox named name under owner that sends function to owner's object as it changes.
	public static UICheckbox Checkbox(Component owner, string name, string function)
	{
		GameObject child = Child(owner, name);
		child.AddComponent<BoxCollider>();
		UICheckbox checkbox = child.AddComponent<UICheckbox>();
		checkbox.eventReceiver = owner.gameObject;
		checkbox.functionName = function;
		return checkbox;
	}

	// What the visible screens show: under each object holding a screen's script, its active
	// labels' text and its active buttons' and checkboxes' names; then what the GUI drew in the
	// last frame.
	public static string Screen()
	{
		StringBuilder text = new StringBuilder();
		foreach (GameObject go in new List<GameObject>(Engine.Roots()))
			Describe(go, null, text);
		foreach (string drawn in GUI.Drawn)
			text.Append("[GUI] ").Append(drawn).Append('\n');
		return text.ToString();
	}

	static void Describe(GameObject go, string screen, StringBuilder text)
	{
		if (!go.activeInHierarchy)
			return;
		foreach (Component c in go.GetComponents<MonoBehaviour>())
		{
			if (!SceneBuilder.IsWidget(c.GetType()) && c.GetType().Assembly == typeof(MainUI).Assembly)
			{
				screen = Path(go);
				break;
			}
		}
		UILabel label = go.GetComponent<UILabel>();
		if (label != null && label.enabled && !string.IsNullOrEmpty(label.text))
			Line(text, screen, "label " + go.name + ": " + label.text);
		UICheckbox checkbox = go.GetComponent<UICheckbox>();
		if (checkbox != null)
			Line(text, screen, "checkbox " + go.name + (checkbox.isChecked ? " [x]" : " [ ]"));
		else if (go.GetComponent<UIButtonMessage>() != null || go.GetComponent<UIButton>() != null || go.GetComponent<UIImageButton>() != null)
			Line(text, screen, "button " + go.name);
		for (int i = 0; i < go.transform.childCount; i++)
			Describe(go.transform.GetChild(i).gameObject, screen, text);
	}

	static void Line(StringBuilder text, string screen, string line)
	{
		text.Append('[').Append(screen ?? "-").Append("] ").Append(line).Append('\n');
	}

	static string Path(GameObject go)
	{
		Transform parent = go.transform.parent;
		return parent == null ? go.name : Path(parent.gameObject) + "/" + go.name;
	}
}
