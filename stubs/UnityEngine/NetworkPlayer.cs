// Stand-in for the Unity engine's NetworkPlayer: a player's address in the legacy networking.
namespace UnityEngine
{
	public struct NetworkPlayer
	{
		readonly string m_IpAddress;
		readonly int m_Port;

		public NetworkPlayer(string ip, int port)
		{
			m_IpAddress = ip;
			m_Port = port;
		}

		public string ipAddress { get { return m_IpAddress; } }
		public int port { get { return m_Port; } }

		public override string ToString() { return "0"; }
	}
}
