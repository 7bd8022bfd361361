// Stand-in for the Unity engine's AsyncOperation: an operation that here is done at once.
namespace UnityEngine
{
	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get { return true; } }
		public float progress { get { return 1f; } }
	}
}
