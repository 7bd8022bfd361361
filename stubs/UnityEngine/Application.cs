// Stand-in for the Unity engine's Application: level loading through Engine's registered scenes,
// the run's folders and the platform facts (settable by the host through Engine).
using System;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		public static void LoadLevel(string name)
		{
			Engine.LoadScene(name);
		}

		public static void LoadLevel(int index)
		{
			string name = Engine.SceneName(index);
			if (name == null)
			{
				Debug.LogError("Application.LoadLevel: no level with index " + index);
				return;
			}
			Engine.LoadScene(name);
		}

		public static string loadedLevelName { get { return Engine.s_LoadedScene; } }
		public static bool isLoadingLevel { get { return Engine.s_PendingScene != null; } }

		public static string persistentDataPath
		{
			get
			{
				string path = Engine.PersistentDataPath;
				Directory.CreateDirectory(path);
				return path;
			}
		}

		public static string temporaryCachePath
		{
			get
			{
				string path = Path.Combine(Engine.PersistentDataPath, "Cache");
				Directory.CreateDirectory(path);
				return path;
			}
		}

		public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); } }

		public static RuntimePlatform platform { get { return Engine.Platform; } }
		/// <summary>
		/// Always true in this stub, unlike Unity, which gives false in the editor outside Play
		/// mode.
		/// </summary>
		public static bool isPlaying { get { return true; } }
		public static SystemLanguage systemLanguage { get { return Engine.SystemLanguage; } }

		public static int targetFrameRate { get; set; } = -1;
		public static bool runInBackground { get; set; }

		public static void Quit()
		{
			Engine.Quit();
		}

		public static void OpenURL(string url)
		{
			// Only logs the URL in this stub, unlike Unity, which opens it in the default browser.
			Debug.Log("Application.OpenURL: " + url);
		}
	}
}
