// Stand-in for the UnityThreading library's DispatcherBase: a queue of tasks that any thread may
// add to; the subclass decides which thread runs them.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UnityThreading
{
	public abstract class DispatcherBase
	{
		private readonly Queue<TaskBase> taskQueue = new Queue<TaskBase>();

		/// <summary>
		/// Queues the action as a Task, to be run later on the dispatcher's thread.
		/// </summary>
		public Task Dispatch(Action action)
		{
			Task task = new Task(action);
			lock (taskQueue)
			{
				taskQueue.Enqueue(task);
			}
			TaskAdded();
			return task;
		}

		protected virtual void TaskAdded()
		{
		}

		protected int QueuedTaskCount
		{
			get
			{
				lock (taskQueue)
				{
					return taskQueue.Count;
				}
			}
		}

		protected bool TryDequeue(out TaskBase task)
		{
			lock (taskQueue)
			{
				if (taskQueue.Count == 0)
				{
					task = null;
					return false;
				}

				task = taskQueue.Dequeue();
				return true;
			}
		}

		/// <summary>
		/// Runs one task; its exception is logged, as a script's exception in the engine, and the
		/// next task runs.
		/// </summary>
		protected static void RunTask(TaskBase task)
		{
			try
			{
				task.Run();
			}
			catch (Exception e)
			{
				Debug.LogError("UnityThreading task: " + e);
			}
		}
	}
}
