// Stand-in for the Unity engine's AudioClip: a sound asset of some length (no samples).
namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length { get; set; }
	}
}
