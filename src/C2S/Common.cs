/*
 * Defines the numeric message identifiers for the C2S remote calls, both as named constants and as
 * a flat array that the Proxy hands to its RmiProxy base through GetRmiIDList and
 * GetRmiIDListCount. The identifiers run without gaps from 4001 to 4020, one per remote call.
 * RmiID_None, with value 0, sits outside that block and is not in the array.
 */
using Nettention.Proud;

namespace C2S
{
	/////////////////////////////////////////////////////////////////
	// DEFINITIONS

	public class Common
	{
		///////////////////////////////////////////////////////////////
		// RmiID constants, as Proxy sends them and Stub's switch reads them

		public const Nettention.Proud.RmiID RmiID_None = (Nettention.Proud.RmiID)0;
		/// <summary>
		/// The lowest ID in the block. Each Proxy method also writes its ID as a cast literal
		/// rather than through these constants. Changing a value here alone would leave the Proxy
		/// sending the old number.
		/// </summary>
		public const Nettention.Proud.RmiID RmiID_ResponseEcho = (Nettention.Proud.RmiID)4001;
		public const Nettention.Proud.RmiID RmiID_RequestRefreshStatus = (Nettention.Proud.RmiID)4002;
		public const Nettention.Proud.RmiID RmiID_RequestLogon = (Nettention.Proud.RmiID)4003;
		public const Nettention.Proud.RmiID RmiID_RequestMyInfo = (Nettention.Proud.RmiID)4004;
		public const Nettention.Proud.RmiID RmiID_RequestRandomBattleRegister = (Nettention.Proud.RmiID)4005;
		public const Nettention.Proud.RmiID RmiID_RequestRandomBattleMatching = (Nettention.Proud.RmiID)4006;
		public const Nettention.Proud.RmiID RmiID_RequestRandomBattleCancel = (Nettention.Proud.RmiID)4007;
		public const Nettention.Proud.RmiID RmiID_RequestBattleGameReady = (Nettention.Proud.RmiID)4008;
		public const Nettention.Proud.RmiID RmiID_RequestBattleWebReady = (Nettention.Proud.RmiID)4009;
		public const Nettention.Proud.RmiID RmiID_RequestBattleResult = (Nettention.Proud.RmiID)4010;
		public const Nettention.Proud.RmiID RmiID_RequestBattleLeaveOrRevenge = (Nettention.Proud.RmiID)4011;
		public const Nettention.Proud.RmiID RmiID_RequestAppointBattle = (Nettention.Proud.RmiID)4012;
		public const Nettention.Proud.RmiID RmiID_ResponseAppointBattle = (Nettention.Proud.RmiID)4013;
		public const Nettention.Proud.RmiID RmiID_RequestAppointBattleCancel = (Nettention.Proud.RmiID)4014;
		public const Nettention.Proud.RmiID RmiID_RequestPlayerFind = (Nettention.Proud.RmiID)4015;
		public const Nettention.Proud.RmiID RmiID_NotifyChangeStatus = (Nettention.Proud.RmiID)4016;
		public const Nettention.Proud.RmiID RmiID_RequestRandomBattleRegister_New = (Nettention.Proud.RmiID)4017;
		public const Nettention.Proud.RmiID RmiID_RequestRandomBattleChecker = (Nettention.Proud.RmiID)4018;
		public const Nettention.Proud.RmiID RmiID_RequestTypeGlobalMessage = (Nettention.Proud.RmiID)4019;
		/// <summary>
		/// The highest ID in the block. A call added after this one needs its ID appended to
		/// RmiIDList, and RmiIDListCount raised, as well as a constant here.
		/// </summary>
		public const Nettention.Proud.RmiID RmiID_RequestTypeGlobalMessage_New = (Nettention.Proud.RmiID)4020;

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
		/// A separate literal, not derived from RmiIDList.Length, so it must be changed together
		/// with the array. The array holds 20 entries, 4001 through 4020, which gives 20 here.
		/// </summary>
		public static int RmiIDListCount = 20;
	}
}; // end of C2S

/////////////////////////////////////////////////////////////////
