// Stand-in for the Unity engine's GameObject: a named object in the scene holding a Transform and
// other components; found by name, path or tag; activated and deactivated with its children;
// receives messages by name (see Engine for the lifecycle).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_Components = new List<Component>();
		internal Transform m_Transform;
		internal bool m_ActiveSelf = true;
		internal bool m_DontDestroyOnLoad;
		internal bool m_IsAsset;		// a loaded resource (prefab): not part of the scene
		string m_Tag = "Untagged";

		public GameObject() : this("New Game Object") { }

		public GameObject(string name) : this(name, false) { }

		public GameObject(string name, params Type[] components) : this(name, false)
		{
			foreach (Type type in components)
				AddComponent(type);
		}

		internal GameObject(string name, bool isAsset)
		{
			this.name = name;
			m_IsAsset = isAsset;
			m_Transform = new Transform();
			m_Transform.m_GameObject = this;
			m_Components.Add(m_Transform);
			if (!isAsset)
				Engine.Register(this);
		}

		public GameObject gameObject { get { return this; } }

		public Transform transform { get { return m_Transform; } }

		public string tag
		{
			get { return m_Tag; }
			// Any string is accepted here because this stub has no list of defined tags, unlike
			// Unity, which throws a UnityException when the tag is not defined.
			set { m_Tag = value ?? "Untagged"; }
		}

		/// <summary>
		/// Any int is stored here, unlike Unity, which rejects a layer outside 0 to 31 with an
		/// error.
		/// </summary>
		public int layer { get; set; }

		// ---- activation ----

		public bool activeSelf { get { return m_ActiveSelf; } }

		public bool activeInHierarchy
		{
			get
			{
				if (!m_ActiveSelf || m_IsAsset)
					return false;
				Transform parent = m_Transform.m_Parent;
				return parent == null || parent.m_GameObject.activeInHierarchy;
			}
		}

		public void SetActive(bool value)
		{
			if (m_ActiveSelf == value)
				return;
			m_ActiveSelf = value;
			Engine.RefreshTree(this);
		}

		// ---- components ----

		public Component AddComponent(Type componentType)
		{
			return Engine.AddComponent(this, componentType);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)Engine.AddComponent(this, typeof(T));
		}

		public Component GetComponent(Type type)
		{
			if (type == null)
				return null;
			foreach (Component component in m_Components)
			{
				if (type.IsInstanceOfType(component) && !component.m_Destroyed)
					return component;
			}
			return null;
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)GetComponent(typeof(T));
		}

		public Component GetComponent(string type)
		{
			foreach (Component component in m_Components)
			{
				if (component.GetType().Name == type && !component.m_Destroyed)
					return component;
			}
			return null;
		}

		public Component[] GetComponents(Type type)
		{
			List<Component> found = new List<Component>();
			foreach (Component component in m_Components)
			{
				if (type.IsInstanceOfType(component) && !component.m_Destroyed)
					found.Add(component);
			}
			return found.ToArray();
		}

		public T[] GetComponents<T>() where T : Component
		{
			List<T> found = new List<T>();
			foreach (Component component in m_Components)
			{
				T t = component as T;
				if (t != null && !component.m_Destroyed)
					found.Add(t);
			}
			return found.ToArray();
		}

		public Component GetComponentInChildren(Type type)
		{
			// Active objects only, the object itself first, then depth first.
			if (!activeInHierarchy)
				return null;
			Component found = GetComponent(type);
			if (found != null)
				return found;
			foreach (Transform child in m_Transform.m_Children)
			{
				found = child.m_GameObject.GetComponentInChildren(type);
				if (found != null)
					return found;
			}
			return null;
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			return (T)GetComponentInChildren(typeof(T));
		}

		public Component GetComponentInParent(Type type)
		{
			for (Transform t = m_Transform; t != null; t = t.m_Parent)
			{
				if (!t.m_GameObject.activeInHierarchy)
					continue;
				Component found = t.m_GameObject.GetComponent(type);
				if (found != null)
					return found;
			}
			return null;
		}

		public T GetComponentInParent<T>() where T : Component
		{
			return (T)GetComponentInParent(typeof(T));
		}

		public Component[] GetComponentsInChildren(Type type)
		{
			return GetComponentsInChildren(type, false);
		}

		public Component[] GetComponentsInChildren(Type type, bool includeInactive)
		{
			List<Component> found = new List<Component>();
			CollectInChildren(type, includeInactive, found);
			return found.ToArray();
		}

		public T[] GetComponentsInChildren<T>() where T : Component
		{
			return GetComponentsInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component
		{
			List<Component> found = new List<Component>();
			CollectInChildren(typeof(T), includeInactive, found);
			T[] result = new T[found.Count];
			for (int i = 0; i < found.Count; i++)
				result[i] = (T)found[i];
			return result;
		}

		void CollectInChildren(Type type, bool includeInactive, List<Component> found)
		{
			if (!includeInactive && !activeInHierarchy)
				return;
			found.AddRange(GetComponents(type));
			foreach (Transform child in m_Transform.m_Children)
				child.m_GameObject.CollectInChildren(type, includeInactive, found);
		}

		// Legacy shortcuts to the object's components (null when it has none).
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

		// ---- messages ----

		public void SendMessage(string methodName) { Engine.SendMessage(this, methodName, null, false, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { Engine.SendMessage(this, methodName, value, true, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { Engine.SendMessage(this, methodName, null, false, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { Engine.SendMessage(this, methodName, value, true, options); }

		public void BroadcastMessage(string methodName) { Engine.BroadcastMessage(this, methodName, null, false, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string methodName, object parameter) { Engine.BroadcastMessage(this, methodName, parameter, true, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { Engine.BroadcastMessage(this, methodName, null, false, options); }
		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options) { Engine.BroadcastMessage(this, methodName, parameter, true, options); }

		public void SendMessageUpwards(string methodName) { Engine.SendMessageUpwards(this, methodName, null, false, SendMessageOptions.RequireReceiver); }
		public void SendMessageUpwards(string methodName, object value) { Engine.SendMessageUpwards(this, methodName, value, true, SendMessageOptions.RequireReceiver); }
		public void SendMessageUpwards(string methodName, SendMessageOptions options) { Engine.SendMessageUpwards(this, methodName, null, false, options); }
		public void SendMessageUpwards(string methodName, object value, SendMessageOptions options) { Engine.SendMessageUpwards(this, methodName, value, true, options); }

		// ---- finding ----

		public static GameObject Find(string name)
		{
			if (name == null)
				return null;
			if (name.IndexOf('/') < 0)
			{
				foreach (GameObject go in Engine.AllObjects())
				{
					if (go.name == name && go.activeInHierarchy)
						return go;
				}
				return null;
			}

			bool rootOnly = name.StartsWith("/");
			string path = rootOnly ? name.Substring(1) : name;
			int slash = path.IndexOf('/');
			string first = slash < 0 ? path : path.Substring(0, slash);
			string rest = slash < 0 ? null : path.Substring(slash + 1);
			foreach (GameObject go in Engine.AllObjects())
			{
				if (go.name != first || (rootOnly && go.m_Transform.m_Parent != null))
					continue;
				Transform t = rest == null ? go.m_Transform : go.m_Transform.Find(rest);
				if (t != null && t.m_GameObject.activeInHierarchy)
					return t.m_GameObject;
			}
			return null;
		}

		public static GameObject FindWithTag(string tag)
		{
			return FindGameObjectWithTag(tag);
		}

		/// <summary>
		/// A tag that is not defined gives null in this stub, unlike Unity, which throws a
		/// UnityException.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag)
		{
			foreach (GameObject go in Engine.AllObjects())
			{
				if (go.m_Tag == tag && go.activeInHierarchy)
					return go;
			}
			return null;
		}

		/// <summary>
		/// A tag that is not defined gives an empty array here, unlike Unity, which throws a
		/// UnityException.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> found = new List<GameObject>();
			foreach (GameObject go in Engine.AllObjects())
			{
				if (go.m_Tag == tag && go.activeInHierarchy)
					found.Add(go);
			}
			return found.ToArray();
		}
	}
}
