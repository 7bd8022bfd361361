// Stand-in for the Unity engine's AndroidJNIHelper: only its debug switch is set.
namespace UnityEngine
{
	public static class AndroidJNIHelper
	{
		public static bool debug { get; set; }
	}
}
