using System;
using System.Collections;

namespace UnityThreading
{
	/// <summary>
	/// Represents an thread where the thread action can be canceled via <see cref="ThreadBase.Stop"/> between the yield returns of the user function.
	/// </summary>
	public class EnumeratableActionThread : ThreadBase
	{
		private Func<ThreadBase, IEnumerator> enumeratableAction;

		/// <summary>
		/// Initializes a new instance of the <see cref="EnumeratableActionThread"/> class and immediately starts the thread.
		/// </summary>
		/// <param name="enumeratableAction">The user function which should be called in an thread.</param>
		public EnumeratableActionThread(Func<ThreadBase, IEnumerator> enumeratableAction) : this(enumeratableAction, true) { }
		/// <summary>
		/// Initializes a new instance of the <see cref="EnumeratableActionThread"/> class.
		/// </summary>
		/// <param name="enumeratableAction">The user function which should be called in an thread.</param>
		/// <param name="autoStartThread">
		/// If set to <c>true</c> the thread gets automatically started.<br />
		/// If set to <c>false</c> the thread has to be explicitly started via Start().
		/// </param>
		public EnumeratableActionThread(Func<ThreadBase, IEnumerator> enumeratableAction, bool autoStartThread) : base(Dispatcher.Current, false)
		{
			this.enumeratableAction = enumeratableAction;

			// Start is called only after the field is set, so Do never sees a null delegate even
			// when the thread starts at once.
			if (autoStartThread)
			{
				Start();
			}
		}

		protected override IEnumerator Do()
		{
			// The thread passes itself in, so the user function can see it and end between its
			// yields after Stop.
			return enumeratableAction(this);
		}
	}
}
