// Stand-in for the Unity engine's Collider: a physics shape, held (no physics runs).
namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
	}
}
