// Stand-in for the Unity engine's DeviceOrientation: how the device is held.
namespace UnityEngine
{
	public enum DeviceOrientation
	{
		Unknown = 0,
		Portrait = 1,
		PortraitUpsideDown = 2,
		LandscapeLeft = 3,
		LandscapeRight = 4,
		FaceUp = 5,
		FaceDown = 6
	}
}
