// Stand-in for ProudNet's host and RMI ids: HostID names a party of the network (the server, a
// client, or a P2P group); RmiID numbers a remote call, written first in every RMI message.
namespace Nettention.Proud
{
	/// <summary>
	/// Who a message goes to or comes from. 0 is nobody, 1 the server; the server gives clients
	/// and P2P groups the numbers from 3 upward, from one counter, so they never overlap.
	/// </summary>
	public enum HostID
	{
		HostID_None = 0,
		HostID_Server = 1,
	}

	/// <summary>
	/// The number of a remote call. The generated proxies and stubs cast their numbers to it.
	/// </summary>
	public enum RmiID : ushort
	{
	}
}
