// Stand-in for the Unity engine's CapsuleCollider: a capsule shape, in the object's own frame.
namespace UnityEngine
{
	public class CapsuleCollider : Collider
	{
		public Vector3 center { get; set; }
		public float radius { get; set; } = 0.5f;
		public float height { get; set; } = 2f;
		// 0, 1, 2: the capsule lies along X, Y, Z.
		public int direction { get; set; } = 1;
	}
}
