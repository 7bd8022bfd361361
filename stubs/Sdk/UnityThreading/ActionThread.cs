// Stand-in for the UnityThreading library's ActionThread: a thread (see ThreadBase) that runs one
// action.
using System;
using System.Collections;

namespace UnityThreading
{
	public class ActionThread : ThreadBase
	{
		private Action action;

		public ActionThread(Action action, bool autoStartThread) : base(Dispatcher.Current, false)
		{
			// Started only once the action is set.
			this.action = action;
			if (autoStartThread)
			{
				Start();
			}
		}

		protected override IEnumerator Do()
		{
			action();
			return null;
		}
	}
}
