// Stand-in for the part of ProudNet common to client and server (the "core" that proxies and
// stubs are attached to): attaching proxies and stubs, the error/warning/information/exception
// handlers, and delivering received messages and events from a queue on the thread that calls
// FrameMove.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace Nettention.Proud
{
	public abstract class NetCore
	{
		public Action<ErrorInfo> ErrorHandler;
		public Action<ErrorInfo> WarningHandler;
		public Action<ErrorInfo> InformationHandler;
		/// <summary>
		/// Called when a handler run by FrameMove throws; without it the exception leaves FrameMove.
		/// </summary>
		public Action<HostID, Exception> ExceptionHandler;

		readonly List<RmiProxy> proxies = new List<RmiProxy>();
		readonly List<RmiStub> stubs = new List<RmiStub>();

		struct QueuedEvent
		{
			public object owner;
			public HostID remote;
			public Action action;
		}

		readonly ConcurrentQueue<QueuedEvent> events = new ConcurrentQueue<QueuedEvent>();

		public void AttachProxy(RmiProxy proxy)
		{
			proxy.core = this;
			proxies.Add(proxy);
		}

		public void AttachStub(RmiStub stub)
		{
			stub.core = this;
			stubs.Add(stub);
		}

		/// <summary>
		/// Called by a stub after it read a message's arguments: bytes left over mean the sender
		/// wrote other arguments than the stub reads; that is reported as a warning.
		/// </summary>
		public void PostCheckReadMessage(Message msg, string rmiName)
		{
			if (msg.ReadOffset != msg.Length)
			{
				ReportWarning(new ErrorInfo(ErrorType.InvalidPacketFormat,
					rmiName + ": " + (msg.Length - msg.ReadOffset) + " bytes of the message were not read"));
			}
		}

		/// <summary>Called by a stub whose handler returned false.</summary>
		public void ShowNotImplementedRmiWarning(string rmiName)
		{
			ReportWarning(new ErrorInfo(ErrorType.NotImplemented, rmiName + ": no handler is assigned"));
		}

		internal void ReportWarning(ErrorInfo info)
		{
			if (WarningHandler != null)
				WarningHandler(info);
		}

		/// <summary>Sends an RMI message to each remote; see NetClient and NetServer.</summary>
		internal abstract bool Send(HostID[] remotes, Message msg);

		/// <summary>Queues an action for FrameMove. owner ties it to a connection (see IsCurrent).</summary>
		internal void Enqueue(object owner, HostID remote, Action action)
		{
			QueuedEvent e = new QueuedEvent();
			e.owner = owner;
			e.remote = remote;
			e.action = action;
			events.Enqueue(e);
		}

		/// <summary>Whether an event queued for this owner is still to be delivered.</summary>
		internal virtual bool IsCurrent(object owner)
		{
			return true;
		}

		/// <summary>Hands a received RMI message to the attached stubs, in attach order.</summary>
		internal void Dispatch(Message msg, HostID remote, bool relayed)
		{
			ReceivedMessage received = new ReceivedMessage(msg, remote, relayed);
			foreach (RmiStub stub in stubs.ToArray())
			{
				if (stub.ProcessReceivedMessage(received, null))
					return;
			}
			RmiID rmiID;
			msg.ReadOffset = 0;
			msg.Read(out rmiID);
			ReportWarning(new ErrorInfo(ErrorType.InvalidPacketFormat,
				"no attached stub takes RMI " + (int)rmiID + " from " + remote));
		}

		/// <summary>Runs the queued events and RMIs on the calling thread.</summary>
		public virtual void FrameMove()
		{
			QueuedEvent e;
			while (events.TryDequeue(out e))
			{
				if (!IsCurrent(e.owner))
					continue;
				try
				{
					e.action();
				}
				catch (Exception ex)
				{
					if (ExceptionHandler == null)
						throw;
					ExceptionHandler(e.remote, ex);
				}
			}
		}
	}
}
