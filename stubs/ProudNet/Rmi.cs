// Stand-in for ProudNet's RMI base classes: RmiContext (how a call is sent, and on the receiving
// side who sent it), RmiProxy (the base of the generated senders), RmiStub (the base of the
// generated receivers) and the profiling summaries a stub hands to BeforeRmiInvocation and
// AfterRmiInvocation.
using System;

namespace Nettention.Proud
{
	/// <summary>
	/// Given to a proxy call to say how to send it, and built by a stub for each received call to
	/// say where it came from. Everything in this stand-in travels reliably over the TCP
	/// connection to the server, so the sending contexts differ only in name.
	/// </summary>
	public class RmiContext
	{
		public static readonly RmiContext ReliableSend = new RmiContext();
		public static readonly RmiContext UnreliableSend = new RmiContext();
		public static readonly RmiContext FastEncryptedReliableSend = new RmiContext();

		/// <summary>Receiving side: the host that sent the call.</summary>
		public HostID sentFrom = HostID.HostID_None;
		/// <summary>Receiving side: true when the server relayed the call from a peer.</summary>
		public bool relayed;
		/// <summary>Receiving side: the tag given to ProcessReceivedMessage.</summary>
		public object hostTag;
	}

	public class BeforeRmiSummary
	{
		public RmiID rmiID;
		public string rmiName;
		public HostID hostID;
		public object hostTag;
	}

	public class AfterRmiSummary
	{
		public RmiID rmiID;
		public string rmiName;
		public HostID hostID;
		public object hostTag;
		/// <summary>Milliseconds the handler took.</summary>
		public uint elapsedTime;
	}

	/// <summary>
	/// Base of a generated proxy. Attach it to a NetClient or NetServer (AttachProxy); its
	/// methods then send through that host.
	/// </summary>
	public abstract class RmiProxy
	{
		/// <summary>The client or server this proxy is attached to, or null.</summary>
		public NetCore core { get; internal set; }

		public abstract RmiID[] GetRmiIDList { get; }

		public abstract int GetRmiIDListCount { get; }

		/// <summary>
		/// Sends the message to each of the remotes. False when the proxy is attached to nothing,
		/// the host is not connected, or a remote is unknown.
		/// </summary>
		protected bool RmiSend(HostID[] remotes, RmiContext rmiContext, Message msg, string rmiName, RmiID rmiID)
		{
			if (core == null)
				return false;
			return core.Send(remotes, msg);
		}
	}

	/// <summary>
	/// Base of a generated stub. Attach it to a NetClient or NetServer (AttachStub); that host's
	/// FrameMove then hands each received message to ProcessReceivedMessage of its stubs, in the
	/// order they were attached, until one takes it.
	/// </summary>
	public abstract class RmiStub
	{
		/// <summary>When set, the generated code fills summaries for Before/AfterRmiInvocation.</summary>
		public bool enableStubProfiling;
		/// <summary>When set, the generated code reports each call's arguments to NotifyCallFromStub.</summary>
		public bool enableNotifyCallFromStub;

		/// <summary>The client or server this stub is attached to, or null.</summary>
		public NetCore core { get; internal set; }

		public abstract RmiID[] GetRmiIDList { get; }

		public abstract int GetRmiIDListCount { get; }

		/// <summary>
		/// Decodes one message and calls its handler. True when the message's id belongs to this
		/// stub; false, with the read position restored, when it does not.
		/// </summary>
		public abstract bool ProcessReceivedMessage(ReceivedMessage pa, object hostTag);

		/// <summary>Override to log each call; text is its arguments, each followed by a comma.</summary>
		public virtual void NotifyCallFromStub(RmiID rmiID, string rmiName, string text)
		{
		}

		/// <summary>Override to profile calls; called before the handler when profiling is on.</summary>
		public virtual void BeforeRmiInvocation(BeforeRmiSummary summary)
		{
		}

		/// <summary>Override to profile calls; called after the handler when profiling is on.</summary>
		public virtual void AfterRmiInvocation(AfterRmiSummary summary)
		{
		}

		/// <summary>Reports a message whose sender is unknown as a warning of the host.</summary>
		public void ShowUnknownHostIDWarning(HostID remote)
		{
			if (core != null)
				core.ReportWarning(new ErrorInfo(ErrorType.Unexpected, "RMI message from an unknown host (" + remote + ")"));
		}
	}
}
