// The engine stand-in's runtime, driven by the host (not an engine type): the scenes the host
// registers, the objects alive in the scene, and one frame of the engine's loop: Start, FixedUpdate
// and the triggers of colliders that meet, Update, Invoke timers, coroutines, what other threads
// posted to the frame thread's SynchronizationContext (a web reply's handler, as the engine's
// context runs it between frames), LateUpdate, OnGUI, end-of-frame coroutines, the destroys of the
// frame, a pending level load, then time moves on by the fixed step. A script callback that throws
// is logged and the frame goes on. Messages are found by name through reflection, private ones
// included, with or without the engine's argument.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
	public static class Engine
	{
		// ---- settings the host may change ----

		// The fixed length of a frame in seconds (Time.deltaTime at timeScale 1).
		public static float FrameStep = 1f / 30f;

		/// <summary>
		/// Fixed by the host here rather than read from the device, as Unity's Application.platform
		/// is; Reset sets it back to Android.
		/// </summary>
		public static RuntimePlatform Platform = RuntimePlatform.Android;

		/// <summary>
		/// Fixed by the host here; Unity's Application.systemLanguage reports the operating
		/// system's language, and Reset sets this back to English.
		/// </summary>
		public static SystemLanguage SystemLanguage = SystemLanguage.English;

		static string s_PersistentDataPath;

		// Application.persistentDataPath: by default a folder beside the program.
		public static string PersistentDataPath
		{
			get
			{
				if (s_PersistentDataPath == null)
					s_PersistentDataPath = Path.Combine(AppContext.BaseDirectory, "PersistentData");
				return s_PersistentDataPath;
			}
			// Unity's Application.persistentDataPath is a read-only folder chosen per platform;
			// here the host may move it, and moving it calls PlayerPrefs.Reset.
			set
			{
				s_PersistentDataPath = value;
				PlayerPrefs.Reset();
			}
		}

		static string s_ResourcesRoot;
		static bool s_ResourcesRootSearched;

		// The folder Resources.Load reads: by default the src/Resources found by walking up from
		// the program's folder.
		public static string ResourcesRoot
		{
			get
			{
				// A built Unity player reads Resources from packed assets; here plain files are
				// read from this folder. The search runs only once, so a failed search leaves the
				// root null until the host sets it.
				if (s_ResourcesRoot == null && !s_ResourcesRootSearched)
				{
					s_ResourcesRootSearched = true;
					for (DirectoryInfo dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent)
					{
						string candidate = Path.Combine(dir.FullName, "src", "Resources");
						if (Directory.Exists(candidate))
						{
							s_ResourcesRoot = candidate;
							break;
						}
					}
				}
				return s_ResourcesRoot;
			}
			set
			{
				s_ResourcesRoot = value;
				Resources.Reset();
			}
		}

		// Set once Application.Quit was called; Run stops.
		public static bool QuitRequested { get { return s_QuitRequested; } }

		// ---- state ----

		static readonly List<KeyValuePair<string, Action>> s_Scenes = new List<KeyValuePair<string, Action>>();
		static readonly Dictionary<string, Func<Object>> s_Resources = new Dictionary<string, Func<Object>>(StringComparer.OrdinalIgnoreCase);
		internal static string s_LoadedScene = "";
		internal static string s_PendingScene;
		static bool s_QuitRequested;
		static bool s_InFrame;
		static bool s_Loading;
		static int s_Deferring;

		static readonly List<GameObject> s_Objects = new List<GameObject>();
		static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
		static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
		static readonly List<InvokeEntry> s_Invokes = new List<InvokeEntry>();
		static readonly List<PendingDestroy> s_Destroys = new List<PendingDestroy>();
		static readonly FrameContext s_Context = new FrameContext();
		static readonly Dictionary<(Type, string), MethodInfo[]> s_Methods = new Dictionary<(Type, string), MethodInfo[]>();

		sealed class InvokeEntry
		{
			public MonoBehaviour Owner;
			public string Method;
			public double Time;
			public float Repeat;
		}

		// The frame thread's SynchronizationContext: a post waits for the thread's next frame.
		sealed class FrameContext : SynchronizationContext
		{
			internal readonly ConcurrentQueue<(SendOrPostCallback, object)> Posts = new ConcurrentQueue<(SendOrPostCallback, object)>();

			public override void Post(SendOrPostCallback d, object state)
			{
				Posts.Enqueue((d, state));
			}
		}

		sealed class PendingDestroy
		{
			public Object Target;
			public double Time;
		}

		// ---- scenes ----

		public static void RegisterScene(string name, Action build)
		{
			for (int i = 0; i < s_Scenes.Count; i++)
			{
				if (s_Scenes[i].Key == name)
				{
					s_Scenes[i] = new KeyValuePair<string, Action>(name, build);
					return;
				}
			}
			s_Scenes.Add(new KeyValuePair<string, Action>(name, build));
		}

		// ---- prefabs and other assets (what the engine's asset files would hold) ----

		// Resources.Load(name) gives what load() makes, once, when no file under ResourcesRoot
		// has that name.
		public static void RegisterResource(string name, Func<Object> load)
		{
			s_Resources[name] = load;
		}

		internal static Object LoadRegistered(string name)
		{
			Func<Object> load;
			return s_Resources.TryGetValue(name, out load) ? load() : null;
		}

		// A prefab: a GameObject kept out of the scene, built by build; its scripts do not run
		// until Instantiate clones it.
		public static GameObject Prefab(string name, Action<GameObject> build)
		{
			GameObject root = new GameObject(name, true);
			s_Deferring++;
			try
			{
				build(root);
			}
			finally
			{
				s_Deferring--;
			}
			List<GameObject> tree = new List<GameObject>();
			CollectTree(root, tree);
			foreach (GameObject go in tree)
			{
				go.m_IsAsset = true;
				RemoveRef(s_Objects, go);
				foreach (Component c in go.m_Components)
					if (c is MonoBehaviour)
						RemoveRef(s_Behaviours, (MonoBehaviour)c);
			}
			return root;
		}

		// Loads a registered scene: from a script at the end of the frame, from the host at once.
		public static void LoadScene(string name)
		{
			if (s_InFrame || s_Deferring > 0 || s_Loading)
				s_PendingScene = name;
			else
				ApplySceneLoad(name);
		}

		internal static string SceneName(int index)
		{
			return index >= 0 && index < s_Scenes.Count ? s_Scenes[index].Key : null;
		}

		static void ApplySceneLoad(string name)
		{
			int index = s_Scenes.FindIndex(s => s.Key == name);
			if (index < 0)
			{
				Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
				return;
			}

			s_Loading = true;
			try
			{
				LoadRegisteredScene(name, index);
			}
			finally
			{
				s_Loading = false;
			}
		}

		static void LoadRegisteredScene(string name, int index)
		{
			foreach (GameObject go in s_Objects.ToArray())
			{
				if (!go.m_Destroyed && go.m_Transform.m_Parent == null && !go.m_DontDestroyOnLoad)
					DestroyNow(go);
			}

			s_LoadedScene = name;
			Time.s_LevelLoadTime = Time.s_Time;

			// As a scene file does, the builder sets up its objects and the references between
			// them before any of them is woken.
			s_Deferring++;
			try
			{
				s_Scenes[index].Value();
			}
			catch (Exception e)
			{
				LogException(e);
			}
			finally
			{
				s_Deferring--;
			}

			foreach (GameObject go in s_Objects.ToArray())
			{
				if (!go.m_Destroyed && go.m_Transform.m_Parent == null)
					RefreshTree(go);
			}

			foreach (MonoBehaviour mb in s_Behaviours.ToArray())
			{
				if (IsRunning(mb))
					CallMessage(mb, "OnLevelWasLoaded", index, true);
			}
		}

		// ---- the frame loop ----

		public static void Frame()
		{
			if (SynchronizationContext.Current != s_Context)
				SynchronizationContext.SetSynchronizationContext(s_Context);
			s_InFrame = true;
			try
			{
				Time.s_FrameCount++;

				// FixedUpdate runs exactly once per frame here, right after the Starts. Unity runs
				// it zero or more times per frame to keep pace with its fixed timestep.
				RunStarts();

				foreach (MonoBehaviour mb in s_Behaviours.ToArray())
				{
					if (mb.m_Started && IsRunning(mb))
						CallMessage(mb, "FixedUpdate", null, false);
				}
				RunTriggers();

				foreach (MonoBehaviour mb in s_Behaviours.ToArray())
				{
					if (mb.m_Started && IsRunning(mb))
						CallMessage(mb, "Update", null, false);
				}

				RunInvokes();
				StepCoroutines(false);
				RunPosts();

				foreach (MonoBehaviour mb in s_Behaviours.ToArray())
				{
					if (mb.m_Started && IsRunning(mb))
						CallMessage(mb, "LateUpdate", null, false);
				}

				// Unity may call OnGUI several times in one frame, once per GUI event such as
				// layout and repaint; here it is called once per frame.
				foreach (MonoBehaviour mb in s_Behaviours.ToArray())
				{
					if (mb.m_Started && IsRunning(mb))
						CallMessage(mb, "OnGUI", null, false);
				}

				StepCoroutines(true);
				// Unity carries out pending destroys after the Update loop and before rendering,
				// so its end-of-frame coroutines no longer see those objects. Here the destroys
				// come last, after those coroutines have run.
				RunDestroys();
			}
			finally
			{
				s_InFrame = false;
			}

			if (s_PendingScene != null)
			{
				string scene = s_PendingScene;
				s_PendingScene = null;
				ApplySceneLoad(scene);
			}

			// Time always moves on by one deltaTime per frame, whatever real time has passed. In
			// Unity, deltaTime is the measured time since the last frame; here Run only sleeps to
			// keep pace and never catches up with extra steps.
			Time.s_Time += Time.deltaTime;
			Input.EndFrame();
		}

		// Runs frames at the pace of the fixed step until stop() answers true or the game quits.
		public static void Run(Func<bool> stop)
		{
			Stopwatch clock = Stopwatch.StartNew();
			long frames = 0;
			while (!s_QuitRequested && (stop == null || !stop()))
			{
				Frame();
				frames++;
				double ahead = frames * FrameStep - clock.Elapsed.TotalSeconds;
				if (ahead > 0)
					Thread.Sleep(TimeSpan.FromSeconds(ahead));
			}
		}

		// Calls a message (e.g. OnApplicationPause with true) on every running script.
		public static void SendToAll(string methodName, object value)
		{
			foreach (MonoBehaviour mb in s_Behaviours.ToArray())
			{
				if (IsRunning(mb))
					CallMessage(mb, methodName, value, true);
			}
		}

		// Forgets every object, scene, coroutine and timer and sets time back to 0 (between tests).
		// The folders (PersistentDataPath, ResourcesRoot) stay as set.
		public static void Reset()
		{
			foreach (GameObject go in s_Objects.ToArray())
			{
				go.m_Destroyed = true;
				foreach (Component c in go.m_Components)
					c.m_Destroyed = true;
			}
			s_Objects.Clear();
			s_Touching.Clear();
			s_Behaviours.Clear();
			s_Coroutines.Clear();
			s_Invokes.Clear();
			s_Destroys.Clear();
			s_Context.Posts.Clear();
			s_Scenes.Clear();
			s_Resources.Clear();
			s_LoadedScene = "";
			s_PendingScene = null;
			s_QuitRequested = false;
			s_InFrame = false;
			s_Loading = false;
			s_Deferring = 0;
			FrameStep = 1f / 30f;
			Platform = RuntimePlatform.Android;
			SystemLanguage = SystemLanguage.English;
			Time.s_Time = 0;
			Time.s_LevelLoadTime = 0;
			Time.s_FrameCount = 0;
			Time.s_TimeScale = 1f;
			Resources.Reset();
			PlayerPrefs.Reset();
			Input.EndFrame();
			Input.EndFrame();
			Input.acceleration = Input.AtRest;
		}

		internal static void Quit()
		{
			if (s_QuitRequested)
				return;
			// When an application quits, Unity also disables and destroys every object, calling
			// OnDisable and OnDestroy. Here only OnApplicationQuit is sent, and the objects remain
			// until Reset.
			s_QuitRequested = true;
			foreach (MonoBehaviour mb in s_Behaviours.ToArray())
			{
				if (!mb.m_Destroyed)
					CallMessage(mb, "OnApplicationQuit", null, false);
			}
		}

		static void RunStarts()
		{
			// Scripts added by another's Start get theirs in the same frame.
			for (int pass = 0; pass < 10; pass++)
			{
				bool any = false;
				foreach (MonoBehaviour mb in s_Behaviours.ToArray())
				{
					if (mb.m_Started || !IsRunning(mb))
						continue;
					mb.m_Started = true;
					any = true;
					CallMessage(mb, "Start", null, false);
				}
				if (!any)
					break;
			}
		}

		static bool IsRunning(MonoBehaviour mb)
		{
			return !mb.m_Destroyed && mb.m_OnEnableCalled;
		}

		// ---- triggers ----

		// The colliders touching a body's collider in the last frame.
		static readonly HashSet<(Collider, Collider)> s_Touching = new HashSet<(Collider, Collider)>();

		// One physics step after FixedUpdate: a collider of a body (an object with a Rigidbody)
		// and another collider touch when a sphere round one meets the other's box or sphere;
		// as they begin and stop touching, OnTriggerEnter and OnTriggerExit go to the scripts of
		// both objects, each given the other's collider.
		static void RunTriggers()
		{
			// Unity's physics tests the colliders' real shapes. Here only Box and Capsule
			// colliders take part: a capsule counts as a sphere of radius max(radius, half height)
			// times its largest scale, and a box against a box is tested only along each box's own
			// axes. Enter and Exit are sent whenever the shapes meet or part, with no trigger flag
			// looked at and no OnTriggerStay. Unity sends trigger messages only when one of the
			// two colliders is a trigger.
			List<Collider> colliders = new List<Collider>();
			HashSet<Collider> bodies = new HashSet<Collider>();
			foreach (GameObject go in s_Objects.ToArray())
			{
				if (!go.m_Destroyed && go.activeInHierarchy)
					foreach (Component c in go.m_Components)
						if (c is Collider && ((Collider)c).enabled && (c is BoxCollider || c is CapsuleCollider))
						{
							colliders.Add((Collider)c);
							if (go.GetComponent<Rigidbody>() != null)
								bodies.Add((Collider)c);
						}
			}
			HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
			foreach (Collider body in colliders)
			{
				if (!bodies.Contains(body))
					continue;
				foreach (Collider other in colliders)
				{
					if (other.gameObject == body.gameObject || (bodies.Contains(other) && touching.Contains((other, body))) || !Touch(body, other))
						continue;
					touching.Add((body, other));
					if (!s_Touching.Contains((body, other)) && !s_Touching.Contains((other, body)))
						SendTrigger("OnTriggerEnter", body, other);
				}
			}
			foreach ((Collider, Collider) pair in s_Touching)
			{
				if (!touching.Contains(pair) && !touching.Contains((pair.Item2, pair.Item1)) && !pair.Item1.m_Destroyed && !pair.Item2.m_Destroyed)
					SendTrigger("OnTriggerExit", pair.Item1, pair.Item2);
			}
			s_Touching.Clear();
			s_Touching.UnionWith(touching);
		}

		static void SendTrigger(string name, Collider a, Collider b)
		{
			foreach (Component c in a.gameObject.m_Components.ToArray())
				if (c is MonoBehaviour && IsRunning((MonoBehaviour)c))
					CallMessage((MonoBehaviour)c, name, b, true);
			foreach (Component c in b.gameObject.m_Components.ToArray())
				if (c is MonoBehaviour && IsRunning((MonoBehaviour)c))
					CallMessage((MonoBehaviour)c, name, a, true);
		}

		static bool Touch(Collider a, Collider b)
		{
			if (a is BoxCollider && b is BoxCollider)
				return InBox((BoxCollider)a, b) && InBox((BoxCollider)b, a);
			if (b is BoxCollider)
				return InBox((BoxCollider)b, a);
			if (a is BoxCollider)
				return InBox((BoxCollider)a, b);
			return (Centre(a) - Centre(b)).magnitude <= Radius(a) + Radius(b);
		}

		// A sphere round collider (its centre, its size in the world) meets the box; another box
		// reaches along the box's axes as far as its turned half size does.
		static bool InBox(BoxCollider box, Collider collider)
		{
			Vector3 scale = box.transform.lossyScale;
			Vector3 local = box.transform.InverseTransformPoint(Centre(collider)) - box.center;
			Vector3 r = Radius(collider) * Vector3.one;
			if (collider is BoxCollider)
			{
				Vector3 half = Vector3.Scale(((BoxCollider)collider).size * 0.5f, collider.transform.lossyScale);
				Transform t = collider.transform;
				Vector3[] axes = { box.transform.right, box.transform.up, box.transform.forward };
				for (int i = 0; i < 3; i++)
					r[i] = Mathf.Abs(Vector3.Dot(axes[i], t.right) * half.x) + Mathf.Abs(Vector3.Dot(axes[i], t.up) * half.y) + Mathf.Abs(Vector3.Dot(axes[i], t.forward) * half.z);
			}
			r = Vector3.Scale(r, new Vector3(1f / Mathf.Max(Mathf.Abs(scale.x), 1e-4f), 1f / Mathf.Max(Mathf.Abs(scale.y), 1e-4f), 1f / Mathf.Max(Mathf.Abs(scale.z), 1e-4f)));
			return Mathf.Abs(local.x) <= box.size.x * 0.5f + r.x && Mathf.Abs(local.y) <= box.size.y * 0.5f + r.y && Mathf.Abs(local.z) <= box.size.z * 0.5f + r.z;
		}

		static Vector3 Centre(Collider collider)
		{
			Vector3 centre = collider is BoxCollider ? ((BoxCollider)collider).center : ((CapsuleCollider)collider).center;
			return collider.transform.TransformPoint(centre);
		}

		static float Radius(Collider collider)
		{
			Vector3 scale = collider.transform.lossyScale;
			float size = Mathf.Max(Mathf.Abs(scale.x), Mathf.Max(Mathf.Abs(scale.y), Mathf.Abs(scale.z)));
			if (collider is BoxCollider)
				return size * 0.5f * ((BoxCollider)collider).size.magnitude;
			CapsuleCollider capsule = (CapsuleCollider)collider;
			return size * Mathf.Max(capsule.radius, capsule.height * 0.5f);
		}

		// ---- objects ----

		internal static void Register(GameObject go)
		{
			s_Objects.Add(go);
		}

		// The scene's objects that have no parent (for the host's look at the screen).
		public static IEnumerable<GameObject> Roots()
		{
			foreach (GameObject go in s_Objects.ToArray())
				if (!go.m_Destroyed && go.m_Transform.m_Parent == null)
					yield return go;
		}

		internal static IEnumerable<GameObject> AllObjects()
		{
			return s_Objects;
		}

		internal static IEnumerable<Object> FindObjects(Type type)
		{
			foreach (GameObject go in s_Objects.ToArray())
			{
				if (go.m_Destroyed || !go.activeInHierarchy)
					continue;
				if (type.IsInstanceOfType(go))
					yield return go;
				foreach (Component c in go.m_Components)
				{
					if (!c.m_Destroyed && type.IsInstanceOfType(c))
						yield return c;
				}
			}
		}

		internal static Component AddComponent(GameObject go, Type type)
		{
			if (go.m_Destroyed)
				throw new InvalidOperationException("AddComponent on a destroyed GameObject");
			if (type == null || type.IsAbstract || !typeof(Component).IsAssignableFrom(type) || type == typeof(Transform))
			{
				Debug.LogError("AddComponent: " + (type == null ? "null" : type.Name) + " cannot be added");
				return null;
			}
			Component component = CreateComponent(go, type);
			RefreshState(component);
			return component;
		}

		static Component CreateComponent(GameObject go, Type type)
		{
			Component component = (Component)Activator.CreateInstance(type, true);
			component.m_GameObject = go;
			go.m_Components.Add(component);
			MonoBehaviour mb = component as MonoBehaviour;
			if (mb != null && !go.m_IsAsset)
				s_Behaviours.Add(mb);
			return component;
		}

		// Brings a script's state in line with its object's activity and its own enabled flag:
		// Awake once its object is active, then OnEnable / OnDisable as it starts or stops running.
		internal static void RefreshState(Component component)
		{
			if (s_Deferring > 0)
				return;
			MonoBehaviour mb = component as MonoBehaviour;
			if (mb == null || mb.m_Destroyed || mb.m_GameObject.m_IsAsset)
				return;
			GameObject go = mb.m_GameObject;
			if (!mb.m_Awoken && go.activeInHierarchy)
			{
				mb.m_Awoken = true;
				CallMessage(mb, "Awake", null, false);
				if (mb.m_Destroyed)
					return;
			}
			bool active = go.activeInHierarchy;
			bool run = active && mb.m_Enabled && mb.m_Awoken;
			if (run && !mb.m_OnEnableCalled)
			{
				mb.m_OnEnableCalled = true;
				CallMessage(mb, "OnEnable", null, false);
			}
			else if (!run && mb.m_OnEnableCalled)
			{
				mb.m_OnEnableCalled = false;
				CallMessage(mb, "OnDisable", null, false);
			}
			if (!active)
				StopCoroutines(mb, null, null, null);
		}

		internal static void RefreshTree(GameObject go)
		{
			if (s_Deferring > 0 || go.m_Destroyed)
				return;
			foreach (Component c in go.m_Components.ToArray())
				RefreshState(c);
			foreach (Transform child in go.m_Transform.m_Children.ToArray())
				RefreshTree(child.m_GameObject);
		}

		// ---- destroy ----

		internal static void Destroy(Object obj, float t)
		{
			if ((object)obj == null || obj.m_Destroyed)
				return;
			obj.m_DestroyPending = true;
			s_Destroys.Add(new PendingDestroy { Target = obj, Time = Time.s_Time + Math.Max(0f, t) });
		}

		static void RunDestroys()
		{
			foreach (PendingDestroy pending in s_Destroys.ToArray())
			{
				if (pending.Time > Time.s_Time + 1e-6)
					continue;
				s_Destroys.Remove(pending);
				DestroyNow(pending.Target);
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if ((object)obj == null || obj.m_Destroyed)
				return;

			GameObject go = obj as GameObject;
			if ((object)go != null)
			{
				List<GameObject> tree = new List<GameObject>();
				CollectTree(go, tree);
				foreach (GameObject g in tree)
				{
					foreach (Component c in g.m_Components.ToArray())
					{
						MonoBehaviour mb = c as MonoBehaviour;
						if (mb != null && mb.m_OnEnableCalled && !mb.m_Destroyed)
						{
							mb.m_OnEnableCalled = false;
							CallMessage(mb, "OnDisable", null, false);
						}
					}
				}
				foreach (GameObject g in tree)
				{
					foreach (Component c in g.m_Components.ToArray())
					{
						MonoBehaviour mb = c as MonoBehaviour;
						if (mb != null && mb.m_Awoken && !mb.m_Destroyed)
							CallMessage(mb, "OnDestroy", null, false);
					}
				}
				foreach (GameObject g in tree)
				{
					foreach (Component c in g.m_Components)
						ForgetComponent(c);
					g.m_Destroyed = true;
					RemoveRef(s_Objects, g);
				}
				Transform parent = go.m_Transform.m_Parent;
				if (parent != null)
				{
					RemoveRef(parent.m_Children, go.m_Transform);
					go.m_Transform.m_Parent = null;
				}
				return;
			}

			Component component = obj as Component;
			if ((object)component != null)
			{
				if (component is Transform)
				{
					Debug.LogError("Can't destroy Transform component of '" + component.name + "'.");
					component.m_DestroyPending = false;
					return;
				}
				MonoBehaviour mb = component as MonoBehaviour;
				if (mb != null)
				{
					if (mb.m_OnEnableCalled)
					{
						mb.m_OnEnableCalled = false;
						CallMessage(mb, "OnDisable", null, false);
					}
					if (mb.m_Awoken)
						CallMessage(mb, "OnDestroy", null, false);
				}
				ForgetComponent(component);
				if (component.m_GameObject != null)
					RemoveRef(component.m_GameObject.m_Components, component);
				return;
			}

			obj.m_Destroyed = true;
		}

		// Removes by reference (two destroyed objects compare equal).
		internal static void RemoveRef<T>(List<T> list, T item) where T : class
		{
			int index = list.FindIndex(x => ReferenceEquals(x, item));
			if (index >= 0)
				list.RemoveAt(index);
		}

		static void ForgetComponent(Component c)
		{
			c.m_Destroyed = true;
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null)
				return;
			RemoveRef(s_Behaviours, mb);
			StopCoroutines(mb, null, null, null);
			CancelInvoke(mb, null);
		}

		static void CollectTree(GameObject go, List<GameObject> tree)
		{
			tree.Add(go);
			foreach (Transform child in go.m_Transform.m_Children)
				CollectTree(child.m_GameObject, tree);
		}

		// ---- instantiate ----

		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			if ((object)original == null)
				throw new ArgumentException("The thing you want to instantiate is null.");

			GameObject go = original as GameObject;
			Component component = original as Component;
			if ((object)go == null && (object)component != null)
				go = component.m_GameObject;

			if ((object)go == null)
			{
				Object copy = original.CloneShallow();
				copy.name = original.name + "(Clone)";
				return copy;
			}

			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject clone;
			s_Deferring++;
			try
			{
				clone = CloneTree(go, map);
				clone.name = go.name + "(Clone)";
				clone.m_Transform.localPosition = position ?? go.m_Transform.position;
				clone.m_Transform.localRotation = rotation ?? go.m_Transform.rotation;
				foreach (KeyValuePair<object, object> pair in map)
				{
					if (pair.Key is Component && !(pair.Key is Transform))
						CopyFields(pair.Key, pair.Value, map, 0);
				}
			}
			finally
			{
				s_Deferring--;
			}
			RefreshTree(clone);

			if ((object)component != null)
				return (Object)map[component];
			return clone;
		}

		static GameObject CloneTree(GameObject source, Dictionary<object, object> map)
		{
			GameObject clone = new GameObject(source.name);
			map[source] = clone;
			map[source.m_Transform] = clone.m_Transform;
			clone.tag = source.tag;
			clone.layer = source.layer;
			clone.m_ActiveSelf = source.m_ActiveSelf;
			clone.m_Transform.localPosition = source.m_Transform.localPosition;
			clone.m_Transform.localRotation = source.m_Transform.localRotation;
			clone.m_Transform.localScale = source.m_Transform.localScale;
			foreach (Component c in source.m_Components)
			{
				if (c is Transform || c.m_Destroyed)
					continue;
				Component copy = CreateComponent(clone, c.GetType());
				Behaviour behaviour = c as Behaviour;
				if (behaviour != null)
					((Behaviour)copy).m_Enabled = behaviour.m_Enabled;
				map[c] = copy;
			}
			foreach (Transform child in source.m_Transform.m_Children)
			{
				GameObject childClone = CloneTree(child.m_GameObject, map);
				childClone.m_Transform.m_Parent = clone.m_Transform;
				clone.m_Transform.m_Children.Add(childClone.m_Transform);
			}
			return clone;
		}

		// Copies what the engine would serialize: the public fields of the game's scripts (values,
		// engine objects, arrays and lists of them, [Serializable] classes), references into the
		// cloned tree pointing at the clone's counterparts; for the engine's own components every
		// field that is not read-only. Other fields keep the values the new object starts with.
		static void CopyFields(object source, object target, Dictionary<object, object> map, int depth)
		{
			Assembly engine = typeof(Engine).Assembly;
			for (Type t = source.GetType(); t != null && t != typeof(object); t = t.BaseType)
			{
				if (t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour))
					break;
				bool engineType = t.Assembly == engine;
				foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (field.IsInitOnly || field.IsDefined(typeof(NonSerializedAttribute), false))
						continue;
					if (!engineType && !field.IsPublic && !field.IsDefined(typeof(SerializeField), false))
						continue;
					object value = field.GetValue(source);
					object copy;
					if (engineType && !IsSerializable(field.FieldType))
						copy = Remap(value, map);
					else if (!CloneValue(value, field.FieldType, map, depth, out copy))
						continue;
					field.SetValue(target, copy);
				}
			}
		}

		static object Remap(object value, Dictionary<object, object> map)
		{
			object mapped;
			if (value != null && map.TryGetValue(value, out mapped))
				return mapped;
			return value;
		}

		static bool IsSerializable(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string))
				return true;
			if (typeof(Object).IsAssignableFrom(t))
				return true;
			if (t.IsArray)
				return t.GetArrayRank() == 1 && IsElementSerializable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
				return IsElementSerializable(t.GetGenericArguments()[0]);
			if (t.Assembly == typeof(Engine).Assembly)
				return t.IsValueType;
			if (t.Assembly == typeof(object).Assembly || t.IsAbstract || t.IsInterface || t.IsGenericType)
				return false;
			return t.IsDefined(typeof(SerializableAttribute), false);
		}

		static bool IsElementSerializable(Type t)
		{
			if (t.IsArray || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)))
				return false;
			return IsSerializable(t);
		}

		static bool CloneValue(object value, Type type, Dictionary<object, object> map, int depth, out object copy)
		{
			copy = null;
			if (depth > 7 || !IsSerializable(type))
				return false;
			if (value == null)
				return true;
			if (value is Object)
			{
				copy = Remap(value, map);
				return true;
			}
			if (type.IsPrimitive || type.IsEnum || type == typeof(string) || type.IsValueType)
			{
				copy = value;
				return true;
			}
			if (type.IsArray)
			{
				Array source = (Array)value;
				Type element = type.GetElementType();
				Array array = Array.CreateInstance(element, source.Length);
				for (int i = 0; i < source.Length; i++)
				{
					object item;
					if (CloneValue(source.GetValue(i), element, map, depth + 1, out item))
						array.SetValue(item, i);
				}
				copy = array;
				return true;
			}
			if (value is IList && type.IsGenericType)
			{
				Type element = type.GetGenericArguments()[0];
				IList list = (IList)Activator.CreateInstance(type);
				foreach (object entry in (IList)value)
				{
					object item;
					CloneValue(entry, element, map, depth + 1, out item);
					list.Add(item);
				}
				copy = list;
				return true;
			}
			object instance;
			try { instance = Activator.CreateInstance(value.GetType(), true); }
			catch (MissingMethodException) { instance = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(value.GetType()); }
			CopyFields(value, instance, map, depth + 1);
			copy = instance;
			return true;
		}

		// ---- messages ----

		static MethodInfo[] FindMethods(Type type, string name)
		{
			(Type, string) key = (type, name);
			MethodInfo[] methods;
			lock (s_Methods)
			{
				if (s_Methods.TryGetValue(key, out methods))
					return methods;
			}
			List<MethodInfo> found = new List<MethodInfo>();
			HashSet<string> seen = new HashSet<string>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != name || m.IsGenericMethodDefinition || m.GetParameters().Length > 1)
						continue;
					// A method overridden lower down is found once, the most derived.
					string signature = m.GetParameters().Length == 0 ? "" : m.GetParameters()[0].ParameterType.FullName;
					if (seen.Add(signature))
						found.Add(m);
				}
			}
			methods = found.ToArray();
			lock (s_Methods)
				s_Methods[key] = methods;
			return methods;
		}

		// Calls the named method on a script. With a value, a method taking one parameter that
		// accepts it is preferred, else one taking none. Returns false when the script has no such
		// method. A method returning IEnumerator is started as a coroutine only for Start.
		static bool CallMessage(MonoBehaviour mb, string name, object value, bool hasValue)
		{
			MethodInfo[] methods = FindMethods(mb.GetType(), name);
			if (methods.Length == 0)
				return false;

			MethodInfo chosen = null;
			object[] args = null;
			if (hasValue)
			{
				foreach (MethodInfo m in methods)
				{
					ParameterInfo[] ps = m.GetParameters();
					if (ps.Length == 1 && Accepts(ps[0].ParameterType, value))
					{
						chosen = m;
						args = new object[] { value };
						break;
					}
				}
			}
			if (chosen == null)
			{
				foreach (MethodInfo m in methods)
				{
					if (m.GetParameters().Length == 0)
					{
						chosen = m;
						break;
					}
				}
			}
			if (chosen == null)
			{
				Debug.LogError("Failed to call function " + name + " of class " + mb.GetType().Name + (hasValue ? " with the value given" : ": calling it with no parameters but the function requires 1."));
				return true;
			}

			try
			{
				object result = chosen.Invoke(mb, args);
				if (name == "Start" && result is IEnumerator)
					StartCoroutine(mb, (IEnumerator)result);
			}
			catch (TargetInvocationException e)
			{
				LogException(e.InnerException ?? e);
			}
			catch (Exception e)
			{
				LogException(e);
			}
			return true;
		}

		static bool Accepts(Type parameter, object value)
		{
			if (value == null)
				return !parameter.IsValueType || Nullable.GetUnderlyingType(parameter) != null;
			return parameter.IsInstanceOfType(value);
		}

		internal static void LogException(Exception e)
		{
			Debug.LogException(e);
		}

		internal static void SendMessage(GameObject go, string name, object value, bool hasValue, SendMessageOptions options)
		{
			bool received = false;
			if (!go.m_Destroyed && go.activeInHierarchy)
				received = SendToObject(go, name, value, hasValue);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + name + " has no receiver!");
		}

		internal static void BroadcastMessage(GameObject go, string name, object value, bool hasValue, SendMessageOptions options)
		{
			bool received = false;
			if (!go.m_Destroyed && go.activeInHierarchy)
			{
				List<GameObject> tree = new List<GameObject>();
				CollectTree(go, tree);
				foreach (GameObject g in tree)
				{
					if (!g.m_Destroyed && g.activeInHierarchy && SendToObject(g, name, value, hasValue))
						received = true;
				}
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("BroadcastMessage " + name + " has no receiver!");
		}

		internal static void SendMessageUpwards(GameObject go, string name, object value, bool hasValue, SendMessageOptions options)
		{
			bool received = false;
			for (Transform t = go.m_Transform; t != null; t = t.m_Parent)
			{
				GameObject g = t.m_GameObject;
				if (!g.m_Destroyed && g.activeInHierarchy && SendToObject(g, name, value, hasValue))
					received = true;
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + name + " has no receiver!");
		}

		static bool SendToObject(GameObject go, string name, object value, bool hasValue)
		{
			bool received = false;
			foreach (Component c in go.m_Components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && !mb.m_Destroyed && CallMessage(mb, name, value, hasValue))
					received = true;
			}
			return received;
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine == null)
			{
				Debug.LogError("StartCoroutine: the routine is null");
				return null;
			}
			if (owner.m_Destroyed || owner.m_GameObject == null || !owner.m_GameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine();
			co.m_Owner = owner;
			co.m_Routine = routine;
			s_Coroutines.Add(co);
			Step(co);
			return co;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, string methodName, object value, bool hasValue)
		{
			MethodInfo[] methods = FindMethods(owner.GetType(), methodName);
			foreach (MethodInfo m in methods)
			{
				if (!typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
					continue;
				int count = m.GetParameters().Length;
				object[] args;
				if (count == 0)
					args = null;
				else if (hasValue && Accepts(m.GetParameters()[0].ParameterType, value))
					args = new object[] { value };
				else
					continue;
				IEnumerator routine;
				try
				{
					routine = (IEnumerator)m.Invoke(owner, args);
				}
				catch (TargetInvocationException e)
				{
					LogException(e.InnerException ?? e);
					return null;
				}
				if (owner.m_Destroyed || !owner.m_GameObject.activeInHierarchy)
				{
					Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
					return null;
				}
				Coroutine co = new Coroutine();
				co.m_Owner = owner;
				co.m_Routine = routine;
				co.m_MethodName = methodName;
				s_Coroutines.Add(co);
				Step(co);
				return co;
			}
			Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
			return null;
		}

		internal static void StopCoroutines(MonoBehaviour owner, string methodName, IEnumerator routine, Coroutine coroutine)
		{
			for (int i = s_Coroutines.Count - 1; i >= 0; i--)
			{
				Coroutine co = s_Coroutines[i];
				if (co.m_Owner != (object)owner)
					continue;
				if (methodName != null && co.m_MethodName != methodName)
					continue;
				if (routine != null && co.m_Routine != routine)
					continue;
				if (coroutine != null && co != coroutine)
					continue;
				co.m_Done = true;
				s_Coroutines.RemoveAt(i);
			}
		}

		// Runs a coroutine to its next yield and notes what it waits for.
		static void Step(Coroutine co)
		{
			if (co.m_Done)
				return;
			bool moved;
			try
			{
				moved = co.m_Routine.MoveNext();
			}
			catch (Exception e)
			{
				LogException(e);
				moved = false;
			}
			if (co.m_Done)
				return;		// stopped from inside
			if (!moved)
			{
				Finish(co);
				return;
			}

			object current = co.m_Routine.Current;
			co.m_ResumeFrame = Time.s_FrameCount + 1;
			WaitForSeconds wait = current as WaitForSeconds;
			if (wait != null)
				co.m_ResumeTime = Time.s_Time + wait.m_Seconds;
			IEnumerator nested = current as IEnumerator;
			if (nested != null)
				current = StartCoroutine(co.m_Owner, nested);
			co.m_Waiting = current;
		}

		static void Finish(Coroutine co)
		{
			co.m_Done = true;
			s_Coroutines.Remove(co);
			// One that waits for this one goes on at once.
			foreach (Coroutine waiter in s_Coroutines.ToArray())
			{
				if (waiter.m_Waiting == co && !waiter.m_Done)
					Step(waiter);
			}
		}

		static bool IsReady(Coroutine co)
		{
			object waiting = co.m_Waiting;
			if (waiting == null)
				return Time.s_FrameCount >= co.m_ResumeFrame;
			if (waiting is WaitForSeconds)
				return Time.s_Time + 1e-6 >= co.m_ResumeTime;
			WWW www = waiting as WWW;
			if (www != null)
				return www.isDone;
			Coroutine other = waiting as Coroutine;
			if (other != null)
				return other.m_Done;
			return Time.s_FrameCount >= co.m_ResumeFrame;
		}

		static void StepCoroutines(bool endOfFrame)
		{
			foreach (Coroutine co in s_Coroutines.ToArray())
			{
				if (co.m_Done)
					continue;
				if (co.m_Owner.m_Destroyed)
				{
					co.m_Done = true;
					s_Coroutines.Remove(co);
					continue;
				}
				if ((co.m_Waiting is WaitForEndOfFrame) != endOfFrame)
					continue;
				if (endOfFrame || IsReady(co))
					Step(co);
			}
		}

		// ---- Invoke timers ----

		internal static void AddInvoke(MonoBehaviour owner, string methodName, float time, float repeatRate)
		{
			s_Invokes.Add(new InvokeEntry { Owner = owner, Method = methodName, Time = Time.s_Time + time, Repeat = repeatRate });
		}

		internal static void CancelInvoke(MonoBehaviour owner, string methodName)
		{
			s_Invokes.RemoveAll(e => e.Owner == (object)owner && (methodName == null || e.Method == methodName));
		}

		internal static bool IsInvoking(MonoBehaviour owner, string methodName)
		{
			return s_Invokes.Exists(e => e.Owner == (object)owner && (methodName == null || e.Method == methodName));
		}

		static void RunPosts()
		{
			for (int n = s_Context.Posts.Count; n > 0 && s_Context.Posts.TryDequeue(out (SendOrPostCallback, object) post); n--)
			{
				try
				{
					post.Item1(post.Item2);
				}
				catch (Exception e)
				{
					LogException(e);
				}
			}
		}

		static void RunInvokes()
		{
			foreach (InvokeEntry entry in s_Invokes.ToArray())
			{
				if (!s_Invokes.Contains(entry) || entry.Time > Time.s_Time + 1e-6)
					continue;
				if (entry.Owner.m_Destroyed)
				{
					s_Invokes.Remove(entry);
					continue;
				}
				if (entry.Repeat < 0f)
					s_Invokes.Remove(entry);
				else
					entry.Time += entry.Repeat > 0f ? entry.Repeat : FrameStep;
				if (!CallMessage(entry.Owner, entry.Method, null, false))
					Debug.LogError("Trying to Invoke method: " + entry.Owner.GetType().Name + "." + entry.Method + " couldn't be called.");
			}
		}
	}
}
