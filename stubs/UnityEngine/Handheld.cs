// Stand-in for the Unity engine's Handheld: a device without a vibrator motor.
namespace UnityEngine
{
	public static class Handheld
	{
		public static void Vibrate() { }
	}
}
