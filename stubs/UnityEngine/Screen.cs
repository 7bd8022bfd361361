// Stand-in for the Unity engine's Screen: the host's screen size (1280x720 unless the host or
// SetResolution sets another) and orientation.
namespace UnityEngine
{
	public static class Screen
	{
		static int s_Width = 1280;
		static int s_Height = 720;

		public static int width { get { return s_Width; } }
		public static int height { get { return s_Height; } }
		public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			s_Width = width;
			s_Height = height;
		}

		public static void SetResolution(int width, int height, bool fullscreen, int preferredRefreshRate)
		{
			SetResolution(width, height, fullscreen);
		}
	}
}
