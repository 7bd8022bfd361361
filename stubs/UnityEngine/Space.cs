// Stand-in for the Unity engine's Space: the frame a Transform's Translate/Rotate works in.
namespace UnityEngine
{
	public enum Space
	{
		World = 0,
		Self = 1
	}
}
