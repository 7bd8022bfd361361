// Stand-in for the UnityThreading library's UnityThreadHelper: the entry point of the threading
// helpers. On first use it makes a game object that survives scene loads, whose component drains
// the main thread's dispatcher each frame, and it holds the task distributor for work off the main
// thread. It is first used from the main thread (a script's Start or a call from it).
using System;
using UnityEngine;
using UnityThreading;

public class UnityThreadHelper : MonoBehaviour
{
	private static UnityThreadHelper instance = null;

	private UnityThreading.Dispatcher dispatcher;
	private UnityThreading.TaskDistributor taskDistributor;

	private static UnityThreadHelper Instance
	{
		get
		{
			if (instance == null)
			{
				GameObject helperObject = new GameObject("[UnityThreadHelper]");
				GameObject.DontDestroyOnLoad(helperObject);
				UnityThreadHelper helper = helperObject.AddComponent<UnityThreadHelper>();
				helper.dispatcher = new UnityThreading.Dispatcher();
				helper.taskDistributor = new UnityThreading.TaskDistributor();
				instance = helper;
			}
			return instance;
		}
	}

	/// <summary>
	/// The main thread's dispatcher: what is dispatched to it runs in a coming frame.
	/// </summary>
	public static UnityThreading.Dispatcher Dispatcher
	{
		get { return Instance.dispatcher; }
	}

	/// <summary>
	/// Runs dispatched work off the main thread.
	/// </summary>
	public static UnityThreading.TaskDistributor TaskDistributor
	{
		get { return Instance.taskDistributor; }
	}

	/// <summary>
	/// Starts a new thread that runs the action.
	/// </summary>
	public static ActionThread CreateThread(Action action)
	{
		// The helper is made first, so the thread's dispatcher (Dispatcher.Current) is the main
		// thread's one.
		UnityThreadHelper helper = Instance;
		return new ActionThread(action, true);
	}

	void Update()
	{
		if (dispatcher != null)
		{
			dispatcher.ProcessTasks();
		}
	}
}
