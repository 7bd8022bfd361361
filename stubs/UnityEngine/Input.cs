// Stand-in for the Unity engine's Input: a device at rest (no touches, the pointer at the screen's
// centre), except for keys and buttons that the host presses by name for one frame and the tilt
// that the host sets.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		static readonly object s_Lock = new object();
		// Down until the end of the next frame.
		static readonly HashSet<string> s_Down = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
		// Released during this frame (down during the last one).
		static readonly HashSet<string> s_Up = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

		// Presses a key or button by name (a KeyCode name such as "Escape", or a button name such
		// as "Fire1") for the next frame; the frame after, it reads as released.
		public static void PressKey(string name)
		{
			if (string.IsNullOrEmpty(name)) return;
			lock (s_Lock) s_Down.Add(name);
		}

		// Called by the frame loop after each frame: this frame's presses become the next frame's
		// releases. It also ends the frame of GUI's record of what was drawn.
		public static void EndFrame()
		{
			lock (s_Lock)
			{
				s_Up.Clear();
				foreach (string name in s_Down) s_Up.Add(name);
				s_Down.Clear();
			}
			GUI.EndFrame();
		}

		static bool IsIn(HashSet<string> set, string name)
		{
			lock (s_Lock) return set.Contains(name);
		}

		// The engine's default "Fire1" is also the left mouse button.
		static bool IsIn(HashSet<string> set, int mouseButton)
		{
			if (IsIn(set, "Mouse" + mouseButton)) return true;
			return mouseButton == 0 && IsIn(set, "Fire1");
		}

		static bool IsButtonIn(HashSet<string> set, string buttonName)
		{
			if (IsIn(set, buttonName)) return true;
			return string.Equals(buttonName, "Fire1", StringComparison.OrdinalIgnoreCase) && IsIn(set, "Mouse0");
		}

		public static bool GetKey(KeyCode key) { return IsIn(s_Down, key.ToString()); }
		public static bool GetKey(string name) { return IsIn(s_Down, name); }
		public static bool GetKeyDown(KeyCode key) { return IsIn(s_Down, key.ToString()); }
		public static bool GetKeyDown(string name) { return IsIn(s_Down, name); }
		public static bool GetKeyUp(KeyCode key) { return IsIn(s_Up, key.ToString()); }
		public static bool GetKeyUp(string name) { return IsIn(s_Up, name); }

		public static bool GetButton(string buttonName) { return IsButtonIn(s_Down, buttonName); }
		public static bool GetButtonDown(string buttonName) { return IsButtonIn(s_Down, buttonName); }
		public static bool GetButtonUp(string buttonName) { return IsButtonIn(s_Up, buttonName); }

		public static bool GetMouseButton(int button) { return IsIn(s_Down, button); }
		public static bool GetMouseButtonDown(int button) { return IsIn(s_Down, button); }
		public static bool GetMouseButtonUp(int button) { return IsIn(s_Up, button); }

		public static Vector3 mousePosition { get { return new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, 0f); } }

		// Lying flat, face up (gravity along -Z), until the host tilts it.
		internal static readonly Vector3 AtRest = new Vector3(0f, 0f, -1f);
		public static Vector3 acceleration { get; set; } = AtRest;
		public static DeviceOrientation deviceOrientation { get { return DeviceOrientation.LandscapeLeft; } }
	}
}
