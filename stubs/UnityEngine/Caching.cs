// Stand-in for the Unity engine's Caching: the download cache of asset bundles, always ready.
namespace UnityEngine
{
	public static class Caching
	{
		public static bool ready { get { return true; } }

		public static bool CleanCache()
		{
			return true;
		}
	}
}
