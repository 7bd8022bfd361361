// Stand-in for the Unity engine's Object: the base of every engine object. A destroyed object
// (or a component made with new) compares equal to null; Instantiate clones a GameObject with its components and children;
// Destroy takes effect at the end of the frame (see Engine).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		string m_Name = "";
		internal bool m_Destroyed;
		internal bool m_DestroyPending;
		static int s_NextId = 1;
		readonly int m_InstanceId = System.Threading.Interlocked.Increment(ref s_NextId);

		public string name
		{
			get
			{
				Component component = this as Component;
				if (component != null && component.m_GameObject != null)
					return component.m_GameObject.name;
				return m_Name;
			}
			set
			{
				Component component = this as Component;
				if (component != null && component.m_GameObject != null)
					component.m_GameObject.name = value;
				else
					m_Name = value;
			}
		}

		public int GetInstanceID() { return m_InstanceId; }

		public override string ToString()
		{
			return m_Destroyed ? "null" : name + " (" + GetType().FullName + ")";
		}

		public override bool Equals(object other)
		{
			Object o = other as Object;
			if (o == null && other != null)
				return false;
			return this == o;
		}

		public override int GetHashCode() { return m_InstanceId; }

		// As in the engine, a component made with new rather than AddComponent is no live object.
		static bool IsAlive(Object o)
		{
			return (object)o != null && !o.m_Destroyed && !(o is Component && ((Component)o).m_GameObject == null);
		}

		public static bool operator ==(Object x, Object y)
		{
			bool xAlive = IsAlive(x);
			bool yAlive = IsAlive(y);
			if (!xAlive && !yAlive)
				return true;
			if (!xAlive || !yAlive)
				return false;
			return ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y)
		{
			return !(x == y);
		}

		public static implicit operator bool(Object exists)
		{
			return IsAlive(exists);
		}

		// ---- Instantiate ----

		public static Object Instantiate(Object original)
		{
			return Engine.Instantiate(original, null, null);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Engine.Instantiate(original, position, rotation);
		}

		internal Object CloneShallow()
		{
			Object copy = (Object)MemberwiseClone();
			copy.m_Destroyed = false;
			copy.m_DestroyPending = false;
			return copy;
		}

		// ---- Destroy ----

		public static void Destroy(Object obj)
		{
			Engine.Destroy(obj, 0f);
		}

		public static void Destroy(Object obj, float t)
		{
			Engine.Destroy(obj, t);
		}

		public static void DestroyObject(Object obj)
		{
			Engine.Destroy(obj, 0f);
		}

		public static void DestroyObject(Object obj, float t)
		{
			Engine.Destroy(obj, t);
		}

		public static void DestroyImmediate(Object obj)
		{
			Engine.DestroyNow(obj);
		}

		public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
		{
			// The allowDestroyingAssets flag is ignored here, unlike Unity, which refuses to
			// destroy an asset unless it is true.
			Engine.DestroyNow(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject;
			if ((object)go == null)
			{
				Component component = target as Component;
				if ((object)component != null)
					go = component.m_GameObject;
			}
			// Any object is marked here, unlike Unity, where this only works on a root object or a
			// component on one, and which warns otherwise.
			if ((object)go != null)
				go.m_DontDestroyOnLoad = true;
		}

		// ---- Find ----

		public static Object FindObjectOfType(Type type)
		{
			foreach (Object o in Engine.FindObjects(type))
				return o;
			return null;
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			return new List<Object>(Engine.FindObjects(type)).ToArray();
		}
	}
}
