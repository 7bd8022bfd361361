// Stand-in for the Unity engine's Resources: loads the files under the project's src/Resources
// (Engine.ResourcesRoot). A text file becomes a TextAsset; an image a Texture2D; a sound a blank
// AudioClip; a prefab a blank GameObject named after it (kept out of the scene, as an asset is).
// A name with no file gives what the host registered under it (Engine.RegisterResource): the
// prefabs and blank art that the engine's asset files would hold. What is not there loads as null.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly Dictionary<string, Object> s_Loaded = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);

		static readonly string[] s_TextExtensions = { ".txt", ".bytes", ".json", ".xml", ".csv", ".html", ".htm", ".yaml", ".fnt" };
		static readonly string[] s_ImageExtensions = { ".png", ".jpg", ".jpeg", ".tga", ".psd", ".bmp", ".gif", ".tif", ".tiff", ".exr" };
		static readonly string[] s_AudioExtensions = { ".wav", ".mp3", ".ogg", ".aif", ".aiff" };

		internal static void Reset()
		{
			s_Loaded.Clear();
		}

		public static Object Load(string path)
		{
			return Load(path, typeof(Object));
		}

		public static Object Load(string path, Type systemTypeInstance)
		{
			if (path == null)
				return null;
			foreach (Object o in LoadFiles(path))
			{
				if (systemTypeInstance.IsInstanceOfType(o))
					return o;
			}
			Object registered;
			if (!s_Loaded.TryGetValue(path, out registered) || registered == null)
			{
				registered = Engine.LoadRegistered(path);
				if (registered == null)
					return null;
				s_Loaded[path] = registered;
			}
			return systemTypeInstance.IsInstanceOfType(registered) ? registered : null;
		}

		public static T Load<T>(string path) where T : Object
		{
			return (T)Load(path, typeof(T));
		}

		public static AsyncOperation UnloadUnusedAssets()
		{
			return new AsyncOperation();
		}

		// Every asset whose file is named by the path (one name may have files of several kinds).
		static IEnumerable<Object> LoadFiles(string path)
		{
			string root = Engine.ResourcesRoot;
			if (root == null)
				yield break;
			string relative = path.Replace('\\', '/').Trim('/');
			string full = Path.Combine(root, relative.Replace('/', Path.DirectorySeparatorChar));
			string folder = Path.GetDirectoryName(full);
			string name = Path.GetFileName(full);
			if (!Directory.Exists(folder))
				yield break;
			string[] files = Directory.GetFiles(folder, name + ".*");
			Array.Sort(files, StringComparer.Ordinal);
			foreach (string file in files)
			{
				if (Path.GetFileNameWithoutExtension(file) != name || file.EndsWith(".meta", StringComparison.OrdinalIgnoreCase))
					continue;
				Object asset;
				if (!s_Loaded.TryGetValue(file, out asset) || asset == null)
				{
					asset = LoadFile(file, name);
					if (asset == null)
						continue;
					s_Loaded[file] = asset;
				}
				yield return asset;
			}
		}

		static Object LoadFile(string file, string name)
		{
			string ext = Path.GetExtension(file).ToLowerInvariant();
			if (Array.IndexOf(s_TextExtensions, ext) >= 0)
				return new TextAsset(name, File.ReadAllBytes(file));
			if (Array.IndexOf(s_ImageExtensions, ext) >= 0)
			{
				Texture2D texture = new Texture2D(2, 2);
				texture.LoadImage(File.ReadAllBytes(file));
				texture.name = name;
				return texture;
			}
			if (Array.IndexOf(s_AudioExtensions, ext) >= 0)
			{
				AudioClip clip = new AudioClip();
				clip.name = name;
				return clip;
			}
			if (ext == ".prefab")
				return new GameObject(name, true);
			return null;
		}
	}
}
