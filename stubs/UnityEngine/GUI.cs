// Stand-in for the Unity engine's immediate-mode GUI: nothing is drawn; each frame's labels,
// buttons and fields are recorded in Drawn, and a Button returns true once after the host has
// pressed a button with its text.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class GUI
	{
		static readonly object s_Lock = new object();
		static List<string> s_Current = new List<string>();
		static List<string> s_Drawn = new List<string>();
		static readonly List<string> s_Pressed = new List<string>();

		// What the last finished frame drew, one entry a call, e.g. "Button: Game Log".
		public static List<string> Drawn
		{
			get { lock (s_Lock) return new List<string>(s_Drawn); }
		}

		// Makes the next Button call with this text return true.
		public static void Press(string text)
		{
			lock (s_Lock) s_Pressed.Add(text);
		}

		// Ends the frame's record (called by Input.EndFrame after each frame).
		internal static void EndFrame()
		{
			lock (s_Lock)
			{
				s_Drawn = s_Current;
				s_Current = new List<string>();
			}
		}

		static void Record(string kind, string text)
		{
			lock (s_Lock) s_Current.Add(kind + ": " + text);
		}

		// A button's line breaks are spaces in the record and in the text pressed.
		public static bool Button(Rect position, string text)
		{
			text = text.Replace('\n', ' ');
			Record("Button", text);
			lock (s_Lock) return s_Pressed.Remove(text);
		}

		public static bool Button(Rect position, string text, GUIStyle style) { return Button(position, text); }

		public static void Label(Rect position, string text) { Record("Label", text); }
		public static void Label(Rect position, string text, GUIStyle style) { Record("Label", text); }

		public static void Box(Rect position, string text) { Record("Box", text); }

		// Nobody types into a field in a headless run: the text comes back as it went in.
		public static string TextField(Rect position, string text)
		{
			Record("TextField", text);
			return text;
		}

		public static string TextField(Rect position, string text, int maxLength) { return TextField(position, text); }
		public static string TextField(Rect position, string text, GUIStyle style) { return TextField(position, text); }
	}
}
