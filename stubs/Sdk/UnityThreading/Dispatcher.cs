// Stand-in for the UnityThreading library's Dispatcher: a task queue that the thread owning it
// drains with ProcessTasks. The main thread's one is drained once a frame by UnityThreadHelper.
namespace UnityThreading
{
	public class Dispatcher : DispatcherBase
	{
		[System.ThreadStatic]
		private static Dispatcher currentDispatcher;

		private static Dispatcher mainDispatcher;

		/// <summary>
		/// The dispatcher made on the calling thread; on a thread that made none, the main
		/// thread's (the first one made). Null before any was made.
		/// </summary>
		public static Dispatcher Current
		{
			get { return currentDispatcher ?? mainDispatcher; }
		}

		public Dispatcher()
		{
			currentDispatcher = this;
			if (mainDispatcher == null)
			{
				mainDispatcher = this;
			}
		}

		/// <summary>
		/// Runs the tasks queued so far, in order; tasks they queue wait for the next call.
		/// </summary>
		public void ProcessTasks()
		{
			int count = QueuedTaskCount;
			TaskBase task;
			while (count > 0 && TryDequeue(out task))
			{
				RunTask(task);
				count--;
			}
		}
	}
}
