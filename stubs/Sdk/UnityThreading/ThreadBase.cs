// Stand-in for the UnityThreading library's ThreadBase: a real background thread that runs the
// subclass's Do. When Do returns an enumerator, the thread steps it, and Stop ends it between two
// steps.
using System;
using System.Collections;
using System.Threading;
using UnityEngine;

namespace UnityThreading
{
	public abstract class ThreadBase
	{
		/// <summary>
		/// The dispatcher of the thread that made this one (see Dispatcher.Current).
		/// </summary>
		protected Dispatcher targetDispatcher;

		private Thread thread = null;
		private volatile bool stopRequested = false;

		public ThreadBase(Dispatcher targetDispatcher, bool autoStartThread)
		{
			this.targetDispatcher = targetDispatcher;
			if (autoStartThread)
			{
				Start();
			}
		}

		/// <summary>
		/// Starts the thread; a thread already running is left as it is.
		/// </summary>
		public void Start()
		{
			if (thread != null && thread.IsAlive)
			{
				return;
			}

			stopRequested = false;
			thread = new Thread(DoInternal);
			thread.IsBackground = true;
			thread.Name = GetType().Name;
			thread.Start();
		}

		/// <summary>
		/// Asks the thread to end; it ends before its next step.
		/// </summary>
		public void Stop()
		{
			stopRequested = true;
		}

		protected abstract IEnumerator Do();

		private void DoInternal()
		{
			try
			{
				IEnumerator steps = Do();
				if (steps == null)
				{
					return;
				}

				while (!stopRequested && steps.MoveNext())
				{
				}
			}
			catch (Exception e)
			{
				// As a script's exception in the engine: logged, and the game goes on.
				Debug.LogError(GetType().Name + ": " + e);
			}
		}
	}
}
