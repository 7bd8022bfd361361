using Nettention.Proud;

namespace C2S
{
	/////////////////////////////////////////////////////////////////
	// DEFINITIONS

	public class Common
	{
		///////////////////////////////////////////////////////////////
		// RmiID array

		public static Nettention.Proud.RmiID[] RmiIDList = new Nettention.Proud.RmiID[]
		{
		(Nettention.Proud.RmiID)4001,
		(Nettention.Proud.RmiID)4002,
		(Nettention.Proud.RmiID)4003,
		(Nettention.Proud.RmiID)4004,
		(Nettention.Proud.RmiID)4005,
		(Nettention.Proud.RmiID)4006,
		(Nettention.Proud.RmiID)4007,
		(Nettention.Proud.RmiID)4008,
		(Nettention.Proud.RmiID)4009,
		(Nettention.Proud.RmiID)4010,
		(Nettention.Proud.RmiID)4011,
		(Nettention.Proud.RmiID)4012,
		(Nettention.Proud.RmiID)4013,
		(Nettention.Proud.RmiID)4014,
		(Nettention.Proud.RmiID)4015,
		(Nettention.Proud.RmiID)4016,
		(Nettention.Proud.RmiID)4017,
		(Nettention.Proud.RmiID)4018,
		(Nettention.Proud.RmiID)4019,
		(Nettention.Proud.RmiID)4020,
		};

		/// <summary>
		/// Must equal the number of entries in RmiIDList; the proxy reports both values to the base
		/// class, so adding an ID without bumping this leaves it unregistered.
		/// </summary>
		public static int RmiIDListCount = 20;
	}
}; // end of C2S

/////////////////////////////////////////////////////////////////
