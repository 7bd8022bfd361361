// Stand-in for the Unity engine's Shader: a shader known by name; Find hands out one object per
// name.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Shader : Object
	{
		static readonly Dictionary<string, Shader> s_Shaders = new Dictionary<string, Shader>();

		public static Shader Find(string name)
		{
			if (name == null) return null;
			lock (s_Shaders)
			{
				Shader shader;
				if (!s_Shaders.TryGetValue(name, out shader))
				{
					shader = new Shader();
					shader.name = name;
					s_Shaders[name] = shader;
				}
				return shader;
			}
		}
	}
}
