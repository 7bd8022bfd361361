// Stand-in for the Unity engine's (legacy) Network: only the local player's address is read.
namespace UnityEngine
{
	public static class Network
	{
		public static NetworkPlayer player { get { return new NetworkPlayer("127.0.0.1", 0); } }
	}
}
