// Stand-in for the Unity engine's BoxCollider: a box shape, in the object's own frame.
namespace UnityEngine
{
	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;
	}
}
