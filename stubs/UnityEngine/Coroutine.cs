// Stand-in for the Unity engine's Coroutine: a running coroutine, as StartCoroutine returns it;
// yielding it waits until it ends.
using System.Collections;

namespace UnityEngine
{
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_Owner;
		internal IEnumerator m_Routine;
		internal string m_MethodName;
		internal bool m_Done;
		internal object m_Waiting;		// what the routine last yielded
		internal int m_ResumeFrame;
		internal double m_ResumeTime;

		internal Coroutine() { }
	}
}
