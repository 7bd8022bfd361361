// Stand-in for the Unity engine's Time: game time advanced by Engine one fixed host step a frame.
using System.Diagnostics;

namespace UnityEngine
{
	public static class Time
	{
		internal static double s_Time;
		internal static double s_LevelLoadTime;
		internal static int s_FrameCount;
		internal static float s_TimeScale = 1f;
		static readonly Stopwatch s_Clock = Stopwatch.StartNew();

		// The host's fixed frame step, scaled by timeScale.
		public static float deltaTime { get { return Engine.FrameStep * s_TimeScale; } }
		public static float fixedDeltaTime { get { return Engine.FrameStep; } set { } }

		public static float time { get { return (float)s_Time; } }
		public static float timeSinceLevelLoad { get { return (float)(s_Time - s_LevelLoadTime); } }
		public static float realtimeSinceStartup { get { return (float)s_Clock.Elapsed.TotalSeconds; } }
		public static int frameCount { get { return s_FrameCount; } }

		public static float timeScale
		{
			get { return s_TimeScale; }
			set { s_TimeScale = value < 0f ? 0f : value; }
		}
	}
}
