// Stand-in for the UnityThreading library's TaskBase: a piece of work that a dispatcher or the
// task distributor runs once, on the thread that takes it from its queue.
using System.Collections;

namespace UnityThreading
{
	public abstract class TaskBase
	{
		/// <summary>
		/// The work. A returned enumerator is stepped to its end within the same run.
		/// </summary>
		protected abstract IEnumerator Do();

		internal void Run()
		{
			IEnumerator steps = Do();
			if (steps == null)
			{
				return;
			}

			while (steps.MoveNext())
			{
			}
		}
	}
}
