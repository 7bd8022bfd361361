using System;
using System.Collections;

namespace UnityThreading
{
	/// <summary>
	/// Represents a task that can be executed synchronously or asynchronously.
	/// </summary>
	public class Task : TaskBase
	{
		private Action action;

		/// <summary>
		/// Initializes a new instance of the <see cref="Task"/> class.
		/// </summary>
		/// <param name="action">The action which is executed via the task.</param>
		public Task(Action action)
		{
			this.action = action;
		}

		protected override IEnumerator Do()
		{
			action();

			// The whole action runs inside this one call, and null is returned because there are
			// no yield steps left to continue.
			return null;
		}
	}
}
