// Stand-in for the Unity engine's AnimationClip: a named animation of some length (no keys).
namespace UnityEngine
{
	public class AnimationClip : Object
	{
		public float length { get; set; }
	}
}
