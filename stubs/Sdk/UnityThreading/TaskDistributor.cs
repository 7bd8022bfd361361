// Stand-in for the UnityThreading library's TaskDistributor: runs dispatched tasks off the main
// thread, on one background worker thread, in the order they came.
using System.Threading;

namespace UnityThreading
{
	public class TaskDistributor : DispatcherBase
	{
		private readonly AutoResetEvent taskAdded = new AutoResetEvent(false);
		private readonly Thread worker;

		public TaskDistributor()
		{
			worker = new Thread(Work);
			worker.IsBackground = true;
			worker.Name = "TaskDistributor";
			worker.Start();
		}

		protected override void TaskAdded()
		{
			taskAdded.Set();
		}

		private void Work()
		{
			while (true)
			{
				TaskBase task;
				while (TryDequeue(out task))
				{
					RunTask(task);
				}

				taskAdded.WaitOne();
			}
		}
	}
}
