// Stand-in for the Unity engine's AssetBundle: a downloaded bundle. No bundle content is read
// here: an asset is looked up as Resources.Load finds it (a blank placeholder or null).
using System;

namespace UnityEngine
{
	public sealed class AssetBundle : Object
	{
		internal AssetBundle(string name)
		{
			this.name = name;
		}

		public Object Load(string name)
		{
			return m_Destroyed ? null : Resources.Load(name);
		}

		public Object Load(string name, Type type)
		{
			return m_Destroyed ? null : Resources.Load(name, type);
		}

		public void Unload(bool unloadAllLoadedObjects)
		{
			m_Destroyed = true;
		}
	}
}
