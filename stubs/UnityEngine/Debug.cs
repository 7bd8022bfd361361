// Stand-in for the Unity engine's Debug: log lines go to the console (stdout).
using System;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message) { Write(null, message); }
		/// <summary>
		/// The context object is ignored here; in Unity it links the console entry to that object
		/// in the Editor.
		/// </summary>
		public static void Log(object message, Object context) { Write(null, message); }
		public static void LogWarning(object message) { Write("Warning: ", message); }
		public static void LogWarning(object message, Object context) { Write("Warning: ", message); }
		public static void LogError(object message) { Write("Error: ", message); }
		public static void LogError(object message, Object context) { Write("Error: ", message); }
		public static void LogException(Exception exception) { Write("Exception: ", exception); }
		public static void LogException(Exception exception, Object context) { Write("Exception: ", exception); }

		static void Write(string prefix, object message)
		{
			string text = message == null ? "Null" : message.ToString();
			Console.Out.WriteLine(prefix == null ? text : prefix + text);
		}
	}
}
