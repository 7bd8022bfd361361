// Stand-in for the Unity engine's Rigidbody: a physics body, held (no physics runs).
namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity { get; set; }

		public void WakeUp() { }
	}
}
