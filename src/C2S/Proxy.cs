/*
 * Builds and sends the C2S remote calls. Each public method creates a new Message, writes the
 * call's RmiID, and marshals the arguments in a fixed order. It then passes the message, the
 * call's name and its ID to RmiProxy.RmiSend. Every call comes as a pair of overloads: one takes a
 * single HostID and wraps it in a one-element array, the other takes an array of HostIDs, so both
 * reach the same RmiSend path. Apart from its name constants the class holds no state, and the
 * bool each method returns is whatever RmiSend gives back.
 */
using Nettention.Proud;

namespace C2S
{
	/////////////////////////////////////////////////////////////////
	// PROXY DEFINITIONS


	// Proxy class of C2S
	public class Proxy : RmiProxy
	{
		
		/// <summary>
		/// Names passed to RmiSend beside each RmiID, one per call. Each string is the same as its
		/// method name, so a call can be reported by name as well as by number.
		/// </summary>
		private const string RmiName_ResponseEcho = "ResponseEcho";
		/// <summary>
		/// Holds the same text as the ResponseEcho name, which belongs to the call with the lowest
		/// ID, 4001.
		/// </summary>
		private const string RmiName_First = "ResponseEcho";
		private const string RmiName_RequestRefreshStatus = "RequestRefreshStatus";
		private const string RmiName_RequestLogon = "RequestLogon";
		private const string RmiName_RequestMyInfo = "RequestMyInfo";
		private const string RmiName_RequestRandomBattleRegister = "RequestRandomBattleRegister";
		private const string RmiName_RequestRandomBattleMatching = "RequestRandomBattleMatching";
		private const string RmiName_RequestRandomBattleCancel = "RequestRandomBattleCancel";
		private const string RmiName_RequestBattleGameReady = "RequestBattleGameReady";
		private const string RmiName_RequestBattleWebReady = "RequestBattleWebReady";
		private const string RmiName_RequestBattleResult = "RequestBattleResult";
		private const string RmiName_RequestBattleLeaveOrRevenge = "RequestBattleLeaveOrRevenge";
		private const string RmiName_RequestAppointBattle = "RequestAppointBattle";
		private const string RmiName_ResponseAppointBattle = "ResponseAppointBattle";
		private const string RmiName_RequestAppointBattleCancel = "RequestAppointBattleCancel";
		private const string RmiName_RequestPlayerFind = "RequestPlayerFind";
		private const string RmiName_NotifyChangeStatus = "NotifyChangeStatus";
		private const string RmiName_RequestRandomBattleRegister_New = "RequestRandomBattleRegister_New";
		private const string RmiName_RequestRandomBattleChecker = "RequestRandomBattleChecker";
		private const string RmiName_RequestTypeGlobalMessage = "RequestTypeGlobalMessage";
		private const string RmiName_RequestTypeGlobalMessage_New = "RequestTypeGlobalMessage_New";
		
		/// <summary>
		/// Adds nothing to the base constructor; any per-instance data comes from RmiProxy.
		/// </summary>
		public Proxy() : base()
		{
		}

	
		// index=0
		public bool ResponseEcho(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, int nRetCode)
		{
			// A fresh Message per call, so one send never picks up fields left by another.
			Nettention.Proud.Message __msg = new Nettention.Proud.Message();
			// The ID goes in before any argument, and the receiving side reads it first to choose
			// which call's fields follow. The comment's index plus 4001 gives the ID; here index 0
			// gives 4001.
			Nettention.Proud.RmiID __msg_rmiid = (Nettention.Proud.RmiID)4001;
			__msg.Write(__msg_rmiid);
			// nRetCode is the only payload field, so the message is the ID followed by one int.
			Nettention.Proud.Marshaler.Write( __msg , nRetCode);
			// RmiSend takes a list of hosts, so the single target is wrapped in a one-element
			// array. This keeps the single-target and multi-target overloads on one send path.
			Nettention.Proud.HostID[] __remote_list = new Nettention.Proud.HostID[1];
			__remote_list[0] = remote;
			// The ID passed here must equal the one written into the message above. The name only
			// labels the call; the written ID is what decides its handling.
			return base.RmiSend( __remote_list, rmiContext, __msg, RmiName_ResponseEcho, (Nettention.Proud.RmiID)4001);
		}


		// index=0
		public bool ResponseEcho(Nettention.Proud.HostID[] remotes, Nettention.Proud.RmiContext rmiContext, int nRetCode)
		{
			// Multi-target form: it builds the same message content as the overload above and
			// addresses it to every host in remotes with one RmiSend call, with no wrapping step.
			Nettention.Proud.Message __msg = new Nettention.Proud.Message();
			Nettention.Proud.RmiID __msg_rmiid = (Nettention.Proud.RmiID)4001;
			__msg.Write(__msg_rmiid);
			Nettention.Proud.Marshaler.Write( __msg , nRetCode);
			// remotes is handed on unchanged, so the caller's array itself is what RmiSend
			// receives.
			return base.RmiSend( remotes, rmiContext, __msg, RmiName_ResponseEcho, (Nettention.Proud.RmiID)4001);
		}
	
		// index=1
		public bool RequestRefreshStatus(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext)
		{
			// RequestRefreshStatus carries no arguments. The message holds only ID 4002, which is
			// index 1 plus 4001.
			Nettention.Proud.Message __msg = new Nettention.Proud.Message();
			Nettention.Proud.RmiID __msg_rmiid = (Nettention.Proud.RmiID)4002;
			__msg.Write(__msg_rmiid);
			Nettention.Proud.HostID[] __remote_list = new Nettention.Proud.HostID[1];
			__remote_list[0] = remote;
			// The call name and ID passed here match the ID already written, as in every method in
			// this class.
			return base.RmiSend( __remote_list, rmiContext, __msg, RmiName_RequestRefreshStatus, (Nettention.Proud.RmiID)4002);
		}


		// index=1
		public bool RequestRefreshStatus(Nettention.Proud.HostID[] remotes, Nettention.Proud.RmiContext rmiContext)
		{
			// Apart from the target list, this builds exactly the two-step message of the
			// single-host form.
			Nettention.Proud.Message __msg = new Nettention.Proud.Message();
			Nettention.Proud.RmiID __msg_rmiid = (Nettention.Proud.RmiID)4002;
			__msg.Write(__msg_rmiid);
			return base.RmiSend( remotes, rmiContext, __msg, RmiName_RequestRefreshStatus, (Nettention.Proud.RmiID)4002);
		}
	
		// index=2
		public bool RequestLogon(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, string userID)
		{
			// userID is the only field after ID 4003. The Marshaler.Write overload is chosen by
			// the argument's static type, so a string argument is written through the string
			// overload.
			Nettention.Proud.Message __msg = new Nettention.Proud.Message();
			Nettention.Proud.RmiID __msg_rmiid = (Nettention.Proud.RmiID)4003;
			__msg.Write(__msg_rmiid);
			Nettention.Proud.Marshaler.Write( __msg , userID);
			Nettention.Proud.HostID[] __remote_list = new Nettention.Proud.HostID[1];
			__remote_list[0] = remote;
			return base.RmiSend( __remote_list, rmiContext, __msg, RmiName_RequestLogon, (Nettention.Proud.RmiID)4003);
		}


		// index=2
		public bool RequestLogon(Nettention.Proud.HostID[] remotes, Nettention.Proud.RmiContext rmiContext, string userID)
		{
			// Same layout as the single-host form, with the string written straight after the ID.
			Nettention.Proud.Message __msg = new Nettention.Proud.Message();
			Nettention.Proud.RmiID __msg_rmiid = (Nettention.Proud.RmiID)4003;
			__msg.Write(__msg_rmiid);
			Nettention.Proud.Marshaler.Write( __msg , userID);
			return base.RmiSend( remotes, rmiContext, __msg, RmiName_RequestLogon, (Nettention.Proud.RmiID)4003);
		}
	
		// index=3
		public bool RequestMyInfo(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, string userID, string userNickname, int nLevel)
		{
			Nettention.Proud.Message __msg = new Nettention.Proud.Message();
			Nettention.Proud.RmiID __msg_rmiid = (Nettention.Proud.RmiID)4004;
			__msg.Write(__msg_rmiid);
			// The field order is userID, userNickname, nLevel. A reader must take two strings and
			// then an int in that order, or every later field is misread.
			Nettention.Proud.Marshaler.Write( __msg , userID);
			Nettention.Proud.Marshaler.Write( __msg , userNickname);
			Nettention.Proud.Marshaler.Write( __msg , nLevel);
			Nettention.Proud.HostID[] __remote_list = new Nettention.Proud.HostID[1];
			__remote_list[0] = remote;
			return base.RmiSend( __remote_list, rmiContext, __msg, RmiName_RequestMyInfo, (Nettention.Proud.RmiID)4004);
		}


		// index=3
		public bool RequestMyInfo(Nettention.Proud.HostID[] remotes, Nettention.Proud.RmiContext rmiContext, string userID, string userNickname, int nLevel)
		{
			Nettention.Proud.Message __msg = new Nettention.Proud.Message();
			Nettention.Proud.RmiID __msg_rmiid = (Nettention.Proud.RmiID)4004;
			__msg.Write(__msg_rmiid);
			// Same three fields in the same order as the single-host form; the two overloads must
			// stay in step, or the same ID would carry two layouts.
			Nettention.Proud.Marshaler.Write( __msg , userID);
			Nettention.Proud.Marshaler.Write( __msg , userNickname);
			Nettention.Proud.Marshaler.Write( __msg , nLevel);
			return base.RmiSend( remotes, rmiContext, __msg, RmiName_RequestMyInfo, (Nettention.Proud.RmiID)4004);
		}
	
		// index=4
		public bool RequestRandomBattleRegister(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, int nMatchingType, int nLevel, int nCWinCount, int nRegularLeagueGrade, int nLegion, int nGearCost, int nGearMinPer, int nGearMaxPer)
		{
			Nettention.Proud.Message __msg = new Nettention.Proud.Message();
			Nettention.Proud.RmiID __msg_rmiid = (Nettention.Proud.RmiID)4005;
			__msg.Write(__msg_rmiid);
			// Eight int fields follow in a fixed order, from nMatchingType to nGearMaxPer. All
			// share one type, so swapping two arguments at the call site still compiles but sends
			// each value under the other's field.
			Nettention.Proud.Marshaler.Write( __msg , nMatchingType);
			Nettention.Proud.Marshaler.Write( __msg , nLevel);
			Nettention.Proud.Marshaler.Write( __msg , nCWinCount);
			Nettention.Proud.Marshaler.Write( __msg , nRegularLeagueGrade);
			Nettention.Proud.Marshaler.Write( __msg , nLegion);
			Nettention.Proud.Marshaler.Write( __msg , nGearCost);
			Nettention.Proud.Marshaler.Write( __msg , nGearMinPer);
			Nettention.Proud.Marshaler.Write( __msg , nGearMaxPer);
			Nettention.Proud.HostID[] __remote_list = new Nettention.Proud.HostID[1];
			__remote_list[0] = remote;
			return base.RmiSend( __remote_list, rmiContext, __msg, RmiName_RequestRandomBattleRegister, (Nettention.Proud.RmiID)4005);
		}


		// index=4
		public bool RequestRandomBattleRegister(Nettention.Proud.HostID[] remotes, Nettention.Proud.RmiContext rmiContext, int nMatchingType, int nLevel, int nCWinCount, int nRegularLeagueGrade, int nLegion, int nGearCost, int nGearMinPer, int nGearMaxPer)
		{
			Nettention.Proud.Message __msg = new Nettention.Proud.Message();
			Nettention.Proud.RmiID __msg_rmiid = (Nettention.Proud.RmiID)4005;
			__msg.Write(__msg_rmiid);
			// Mirrors the single-host form field by field. A field added to one overload must be
			// added at the same position in the other.
			Nettention.Proud.Marshaler.Write( __msg , nMatchingType);
			Nettention.Proud.Marshaler.Write( __msg , nLevel);
			Nettention.Proud.Marshaler.Write( __msg , nCWinCount);
			Nettention.Proud.Marshaler.Write( __msg , nRegularLeagueGrade);
			Nettention.Proud.Marshaler.Write( __msg , nLegion);
			Nettention.Proud.Marshaler.Write( __msg , nGearCost);
			Nettention.Proud.Marshaler.Write( __msg , nGearMinPer);
			Nettention.Proud.Marshaler.Write( __msg , nGearMaxPer);
			return base.RmiSend( remotes, rmiContext, __msg, RmiName_RequestRandomBattleRegister, (Nettention.Proud.RmiID)4005);
		}
	
		// index=5
		public bool RequestRandomBattleMatching(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext)
		{
			Nettention.Proud.Message __msg = new Nettention.Proud.Message();
			// ID 4006 is 4001 plus index 5. As with the other calls without arguments, only the ID
			// is written.
			Nettention.Proud.RmiID __msg_rmiid = (Nettention.Proud.RmiID)4006;
			__msg.Write(__msg_rmiid);
			Nettention.Proud.HostID[] __remote_list = new Nettention.Proud.HostID[1];
			__remote_list[0] = remote;
			return base.RmiSend( __remote_list, rmiContext, __msg, RmiName_RequestRandomBattleMatching, (Nettention.Proud.RmiID)4006);
		}


		// index=5
		public bool RequestRandomBattleMatching(Nettention.Proud.HostID[] remotes, Nettention.Proud.RmiContext rmiContext)
		{
			// Multi-target form of the call without arguments; the message is the ID alone.
			Nettention.Proud.Message __msg = new Nettention.Proud.Message();
			Nettention.Proud.RmiID __msg_rmiid = (Nettention.Proud.RmiID)4006;
			__msg.Write(__msg_rmiid);
			return base.RmiSend( remotes, rmiContext, __msg, RmiName_RequestRandomBattleMatching, (Nettention.Proud.RmiID)4006);
		}
	
		// index=6
		public bool RequestRandomBattleCancel(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext)
		{
			Nettention.Proud.Message __msg = new Nettention.Proud.Message();
			// RequestRandomBattleCancel has no payload either: the message is just ID 4007.
			Nettention.Proud.RmiID __msg_rmiid = (Nettention.Proud.RmiID)4007;
			__msg.Write(__msg_rmiid);
			Nettention.Proud.HostID[] __remote_list = new Nettention.Proud.HostID[1];
			__remote_list[0] = remote;
			return base.RmiSend( __remote_list, rmiContext, __msg, RmiName_RequestRandomBattleCancel, (Nettention.Proud.RmiID)4007);
		}


		// index=6
		public bool RequestRandomBattleCancel(Nettention.Proud.HostID[] remotes, Nettention.Proud.RmiContext rmiContext)
		{
			// Same ID-only message, sent to each host in remotes.
			Nettention.Proud.Message __msg = new Nettention.Proud.Message();
			Nettention.Proud.RmiID __msg_rmiid = (Nettention.Proud.RmiID)4007;
			__msg.Write(__msg_rmiid);
			return base.RmiSend( remotes, rmiContext, __msg, RmiName_RequestRandomBattleCancel, (Nettention.Proud.RmiID)4007);
		}
	
		// index=7
		public bool RequestBattleGameReady(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext)
		{
			// ID 4008, index 7; no fields follow the ID.
			Nettention.Proud.Message __msg = new Nettention.Proud.Message();
			Nettention.Proud.RmiID __msg_rmiid = (Nettention.Proud.RmiID)4008;
			__msg.Write(__msg_rmiid);
			Nettention.Proud.HostID[] __remote_list = new Nettention.Proud.HostID[1];
			__remote_list[0] = remote;
			return base.RmiSend( __remote_list, rmiContext, __msg, RmiName_RequestBattleGameReady, (Nettention.Proud.RmiID)4008);
		}


		// index=7
		public bool RequestBattleGameReady(Nettention.Proud.HostID[] remotes, Nettention.Proud.RmiContext rmiContext)
		{
			// Multi-target form of the ID-only message.
			Nettention.Proud.Message __msg = new Nettention.Proud.Message();
			Nettention.Proud.RmiID __msg_rmiid = (Nettention.Proud.RmiID)4008;
			__msg.Write(__msg_rmiid);
			return base.RmiSend( remotes, rmiContext, __msg, RmiName_RequestBattleGameReady, (Nettention.Proud.RmiID)4008);
		}
	
		// index=8
		public bool RequestBattleWebReady(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext)
		{
			// ID 4009, index 8; RequestBattleWebReady also carries nothing beyond its ID.
			Nettention.Proud.Message __msg = new Nettention.Proud.Message();
			Nettention.Proud.RmiID __msg_rmiid = (Nettention.Proud.RmiID)4009;
			__msg.Write(__msg_rmiid);
			Nettention.Proud.HostID[] __remote_list = new Nettention.Proud.HostID[1];
			__remote_list[0] = remote;
			return base.RmiSend( __remote_list, rmiContext, __msg, RmiName_RequestBattleWebReady, (Nettention.Proud.RmiID)4009);
		}


		// index=8
		public bool RequestBattleWebReady(Nettention.Proud.HostID[] remotes, Nettention.Proud.RmiContext rmiContext)
		{
			// Same ID-only message, sent to each listed host.
			Nettention.Proud.Message __msg = new Nettention.Proud.Message();
			Nettention.Proud.RmiID __msg_rmiid = (Nettention.Proud.RmiID)4009;
			__msg.Write(__msg_rmiid);
			return base.RmiSend( remotes, rmiContext, __msg, RmiName_RequestBattleWebReady, (Nettention.Proud.RmiID)4009);
		}
	
		// index=9
		public bool RequestBattleResult(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext)
		{
			// No data travels with this call; the message is ID 4010 alone.
			Nettention.Proud.Message __msg = new Nettention.Proud.Message();
			Nettention.Proud.RmiID __msg_rmiid = (Nettention.Proud.RmiID)4010;
			__msg.Write(__msg_rmiid);
			Nettention.Proud.HostID[] __remote_list = new Nettention.Proud.HostID[1];
			__remote_list[0] = remote;
			return base.RmiSend( __remote_list, rmiContext, __msg, RmiName_RequestBattleResult, (Nettention.Proud.RmiID)4010);
		}


		// index=9
		public bool RequestBattleResult(Nettention.Proud.HostID[] remotes, Nettention.Proud.RmiContext rmiContext)
		{
			// Multi-target form of the ID-only call.
			Nettention.Proud.Message __msg = new Nettention.Proud.Message();
			Nettention.Proud.RmiID __msg_rmiid = (Nettention.Proud.RmiID)4010;
			__msg.Write(__msg_rmiid);
			return base.RmiSend( remotes, rmiContext, __msg, RmiName_RequestBattleResult, (Nettention.Proud.RmiID)4010);
		}
	
		// index=10
		public bool RequestBattleLeaveOrRevenge(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, int nRetCode)
		{
			Nettention.Proud.Message __msg = new Nettention.Proud.Message();
			Nettention.Proud.RmiID __msg_rmiid = (Nettention.Proud.RmiID)4011;
			__msg.Write(__msg_rmiid);
			// nRetCode is the one int after ID 4011. ResponseEcho has the same layout, so only the
			// written ID tells the two calls apart.
			Nettention.Proud.Marshaler.Write( __msg , nRetCode);
			Nettention.Proud.HostID[] __remote_list = new Nettention.Proud.HostID[1];
			__remote_list[0] = remote;
			return base.RmiSend( __remote_list, rmiContext, __msg, RmiName_RequestBattleLeaveOrRevenge, (Nettention.Proud.RmiID)4011);
		}


		// index=10
		public bool RequestBattleLeaveOrRevenge(Nettention.Proud.HostID[] remotes, Nettention.Proud.RmiContext rmiContext, int nRetCode)
		{
			// Same single-int layout as the one-host form.
			Nettention.Proud.Message __msg = new Nettention.Proud.Message();
			Nettention.Proud.RmiID __msg_rmiid = (Nettention.Proud.RmiID)4011;
			__msg.Write(__msg_rmiid);
			Nettention.Proud.Marshaler.Write( __msg , nRetCode);
			return base.RmiSend( remotes, rmiContext, __msg, RmiName_RequestBattleLeaveOrRevenge, (Nettention.Proud.RmiID)4011);
		}
	
		// index=11
		public bool RequestAppointBattle(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, string DstUserID)
		{
			Nettention.Proud.Message __msg = new Nettention.Proud.Message();
			Nettention.Proud.RmiID __msg_rmiid = (Nettention.Proud.RmiID)4012;
			__msg.Write(__msg_rmiid);
			// DstUserID is the only field after ID 4012.
			Nettention.Proud.Marshaler.Write( __msg , DstUserID);
			Nettention.Proud.HostID[] __remote_list = new Nettention.Proud.HostID[1];
			__remote_list[0] = remote;
			return base.RmiSend( __remote_list, rmiContext, __msg, RmiName_RequestAppointBattle, (Nettention.Proud.RmiID)4012);
		}


		// index=11
		public bool RequestAppointBattle(Nettention.Proud.HostID[] remotes, Nettention.Proud.RmiContext rmiContext, string DstUserID)
		{
			Nettention.Proud.Message __msg = new Nettention.Proud.Message();
			Nettention.Proud.RmiID __msg_rmiid = (Nettention.Proud.RmiID)4012;
			__msg.Write(__msg_rmiid);
			// Same single string after the ID as the one-host form.
			Nettention.Proud.Marshaler.Write( __msg , DstUserID);
			return base.RmiSend( remotes, rmiContext, __msg, RmiName_RequestAppointBattle, (Nettention.Proud.RmiID)4012);
		}
	
		// index=12
		public bool ResponseAppointBattle(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, string DstUserID, bool bRetCode)
		{
			Nettention.Proud.Message __msg = new Nettention.Proud.Message();
			Nettention.Proud.RmiID __msg_rmiid = (Nettention.Proud.RmiID)4013;
			__msg.Write(__msg_rmiid);
			// A string and then a bool. ResponseAppointBattle is the one call in this set with a
			// bool in its payload, so its reader must take a bool after the string.
			Nettention.Proud.Marshaler.Write( __msg , DstUserID);
			Nettention.Proud.Marshaler.Write( __msg , bRetCode);
			Nettention.Proud.HostID[] __remote_list = new Nettention.Proud.HostID[1];
			__remote_list[0] = remote;
			return base.RmiSend( __remote_list, rmiContext, __msg, RmiName_ResponseAppointBattle, (Nettention.Proud.RmiID)4013);
		}


		// index=12
		public bool ResponseAppointBattle(Nettention.Proud.HostID[] remotes, Nettention.Proud.RmiContext rmiContext, string DstUserID, bool bRetCode)
		{
			Nettention.Proud.Message __msg = new Nettention.Proud.Message();
			Nettention.Proud.RmiID __msg_rmiid = (Nettention.Proud.RmiID)4013;
			__msg.Write(__msg_rmiid);
			// Same string-then-bool order as the single-host form.
			Nettention.Proud.Marshaler.Write( __msg , DstUserID);
			Nettention.Proud.Marshaler.Write( __msg , bRetCode);
			return base.RmiSend( remotes, rmiContext, __msg, RmiName_ResponseAppointBattle, (Nettention.Proud.RmiID)4013);
		}
	
		// index=13
		public bool RequestAppointBattleCancel(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext)
		{
			// ID 4014, index 13; the message is the ID alone.
			Nettention.Proud.Message __msg = new Nettention.Proud.Message();
			Nettention.Proud.RmiID __msg_rmiid = (Nettention.Proud.RmiID)4014;
			__msg.Write(__msg_rmiid);
			Nettention.Proud.HostID[] __remote_list = new Nettention.Proud.HostID[1];
			__remote_list[0] = remote;
			return base.RmiSend( __remote_list, rmiContext, __msg, RmiName_RequestAppointBattleCancel, (Nettention.Proud.RmiID)4014);
		}


		// index=13
		public bool RequestAppointBattleCancel(Nettention.Proud.HostID[] remotes, Nettention.Proud.RmiContext rmiContext)
		{
			// Multi-target form of the ID-only call.
			Nettention.Proud.Message __msg = new Nettention.Proud.Message();
			Nettention.Proud.RmiID __msg_rmiid = (Nettention.Proud.RmiID)4014;
			__msg.Write(__msg_rmiid);
			return base.RmiSend( remotes, rmiContext, __msg, RmiName_RequestAppointBattleCancel, (Nettention.Proud.RmiID)4014);
		}
	
		// index=14
		public bool RequestPlayerFind(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, string DstUserID)
		{
			Nettention.Proud.Message __msg = new Nettention.Proud.Message();
			Nettention.Proud.RmiID __msg_rmiid = (Nettention.Proud.RmiID)4015;
			__msg.Write(__msg_rmiid);
			// DstUserID is the only field, the same layout as RequestAppointBattle but under ID
			// 4015.
			Nettention.Proud.Marshaler.Write( __msg , DstUserID);
			Nettention.Proud.HostID[] __remote_list = new Nettention.Proud.HostID[1];
			__remote_list[0] = remote;
			return base.RmiSend( __remote_list, rmiContext, __msg, RmiName_RequestPlayerFind, (Nettention.Proud.RmiID)4015);
		}


		// index=14
		public bool RequestPlayerFind(Nettention.Proud.HostID[] remotes, Nettention.Proud.RmiContext rmiContext, string DstUserID)
		{
			Nettention.Proud.Message __msg = new Nettention.Proud.Message();
			Nettention.Proud.RmiID __msg_rmiid = (Nettention.Proud.RmiID)4015;
			__msg.Write(__msg_rmiid);
			// Same single-string layout as the one-host form.
			Nettention.Proud.Marshaler.Write( __msg , DstUserID);
			return base.RmiSend( remotes, rmiContext, __msg, RmiName_RequestPlayerFind, (Nettention.Proud.RmiID)4015);
		}
	
		// index=15
		public bool NotifyChangeStatus(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, int nPlayerStatus)
		{
			Nettention.Proud.Message __msg = new Nettention.Proud.Message();
			Nettention.Proud.RmiID __msg_rmiid = (Nettention.Proud.RmiID)4016;
			__msg.Write(__msg_rmiid);
			// nPlayerStatus is a single int after ID 4016.
			Nettention.Proud.Marshaler.Write( __msg , nPlayerStatus);
			Nettention.Proud.HostID[] __remote_list = new Nettention.Proud.HostID[1];
			__remote_list[0] = remote;
			return base.RmiSend( __remote_list, rmiContext, __msg, RmiName_NotifyChangeStatus, (Nettention.Proud.RmiID)4016);
		}


		// index=15
		public bool NotifyChangeStatus(Nettention.Proud.HostID[] remotes, Nettention.Proud.RmiContext rmiContext, int nPlayerStatus)
		{
			Nettention.Proud.Message __msg = new Nettention.Proud.Message();
			Nettention.Proud.RmiID __msg_rmiid = (Nettention.Proud.RmiID)4016;
			__msg.Write(__msg_rmiid);
			// Same single-int layout as the one-host form.
			Nettention.Proud.Marshaler.Write( __msg , nPlayerStatus);
			return base.RmiSend( remotes, rmiContext, __msg, RmiName_NotifyChangeStatus, (Nettention.Proud.RmiID)4016);
		}
	
		// index=16
		public bool RequestRandomBattleRegister_New(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, int nMatchingType, int nLevel, int GearCost, int AvgGearCost, int TotalWin, int TotalLose, int WeekWin, int WeekLose, int CWinCount)
		{
			Nettention.Proud.Message __msg = new Nettention.Proud.Message();
			Nettention.Proud.RmiID __msg_rmiid = (Nettention.Proud.RmiID)4017;
			__msg.Write(__msg_rmiid);
			// Nine int fields, from nMatchingType to CWinCount, in a different count and order
			// from RequestRandomBattleRegister. They go under their own ID, 4017, so the two
			// layouts never share an ID.
			Nettention.Proud.Marshaler.Write( __msg , nMatchingType);
			Nettention.Proud.Marshaler.Write( __msg , nLevel);
			Nettention.Proud.Marshaler.Write( __msg , GearCost);
			Nettention.Proud.Marshaler.Write( __msg , AvgGearCost);
			Nettention.Proud.Marshaler.Write( __msg , TotalWin);
			Nettention.Proud.Marshaler.Write( __msg , TotalLose);
			Nettention.Proud.Marshaler.Write( __msg , WeekWin);
			Nettention.Proud.Marshaler.Write( __msg , WeekLose);
			Nettention.Proud.Marshaler.Write( __msg , CWinCount);
			Nettention.Proud.HostID[] __remote_list = new Nettention.Proud.HostID[1];
			__remote_list[0] = remote;
			return base.RmiSend( __remote_list, rmiContext, __msg, RmiName_RequestRandomBattleRegister_New, (Nettention.Proud.RmiID)4017);
		}


		// index=16
		public bool RequestRandomBattleRegister_New(Nettention.Proud.HostID[] remotes, Nettention.Proud.RmiContext rmiContext, int nMatchingType, int nLevel, int GearCost, int AvgGearCost, int TotalWin, int TotalLose, int WeekWin, int WeekLose, int CWinCount)
		{
			Nettention.Proud.Message __msg = new Nettention.Proud.Message();
			Nettention.Proud.RmiID __msg_rmiid = (Nettention.Proud.RmiID)4017;
			__msg.Write(__msg_rmiid);
			// Mirrors the nine-field order of the single-host form exactly, because a reader of ID
			// 4017 expects one layout whichever overload sent it.
			Nettention.Proud.Marshaler.Write( __msg , nMatchingType);
			Nettention.Proud.Marshaler.Write( __msg , nLevel);
			Nettention.Proud.Marshaler.Write( __msg , GearCost);
			Nettention.Proud.Marshaler.Write( __msg , AvgGearCost);
			Nettention.Proud.Marshaler.Write( __msg , TotalWin);
			Nettention.Proud.Marshaler.Write( __msg , TotalLose);
			Nettention.Proud.Marshaler.Write( __msg , WeekWin);
			Nettention.Proud.Marshaler.Write( __msg , WeekLose);
			Nettention.Proud.Marshaler.Write( __msg , CWinCount);
			return base.RmiSend( remotes, rmiContext, __msg, RmiName_RequestRandomBattleRegister_New, (Nettention.Proud.RmiID)4017);
		}
	
		// index=17
		public bool RequestRandomBattleChecker(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, string userID, int nVictory, int nPlayTime, int nLevel, int nRank, int nCheckMode)
		{
			Nettention.Proud.Message __msg = new Nettention.Proud.Message();
			Nettention.Proud.RmiID __msg_rmiid = (Nettention.Proud.RmiID)4018;
			__msg.Write(__msg_rmiid);
			// The userID string comes first, then five ints ending in nCheckMode. A reader must
			// take the string before the ints, because the mixed types leave no other way to line
			// them up.
			Nettention.Proud.Marshaler.Write( __msg , userID);
			Nettention.Proud.Marshaler.Write( __msg , nVictory);
			Nettention.Proud.Marshaler.Write( __msg , nPlayTime);
			Nettention.Proud.Marshaler.Write( __msg , nLevel);
			Nettention.Proud.Marshaler.Write( __msg , nRank);
			Nettention.Proud.Marshaler.Write( __msg , nCheckMode);
			Nettention.Proud.HostID[] __remote_list = new Nettention.Proud.HostID[1];
			__remote_list[0] = remote;
			return base.RmiSend( __remote_list, rmiContext, __msg, RmiName_RequestRandomBattleChecker, (Nettention.Proud.RmiID)4018);
		}


		// index=17
		public bool RequestRandomBattleChecker(Nettention.Proud.HostID[] remotes, Nettention.Proud.RmiContext rmiContext, string userID, int nVictory, int nPlayTime, int nLevel, int nRank, int nCheckMode)
		{
			Nettention.Proud.Message __msg = new Nettention.Proud.Message();
			Nettention.Proud.RmiID __msg_rmiid = (Nettention.Proud.RmiID)4018;
			__msg.Write(__msg_rmiid);
			// Same string-then-five-ints order as the single-host form.
			Nettention.Proud.Marshaler.Write( __msg , userID);
			Nettention.Proud.Marshaler.Write( __msg , nVictory);
			Nettention.Proud.Marshaler.Write( __msg , nPlayTime);
			Nettention.Proud.Marshaler.Write( __msg , nLevel);
			Nettention.Proud.Marshaler.Write( __msg , nRank);
			Nettention.Proud.Marshaler.Write( __msg , nCheckMode);
			return base.RmiSend( remotes, rmiContext, __msg, RmiName_RequestRandomBattleChecker, (Nettention.Proud.RmiID)4018);
		}
	
		// index=18
		public bool RequestTypeGlobalMessage(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, int nType, int nValue)
		{
			Nettention.Proud.Message __msg = new Nettention.Proud.Message();
			Nettention.Proud.RmiID __msg_rmiid = (Nettention.Proud.RmiID)4019;
			__msg.Write(__msg_rmiid);
			// Two ints, nType and then nValue, after ID 4019.
			Nettention.Proud.Marshaler.Write( __msg , nType);
			Nettention.Proud.Marshaler.Write( __msg , nValue);
			Nettention.Proud.HostID[] __remote_list = new Nettention.Proud.HostID[1];
			__remote_list[0] = remote;
			return base.RmiSend( __remote_list, rmiContext, __msg, RmiName_RequestTypeGlobalMessage, (Nettention.Proud.RmiID)4019);
		}


		// index=18
		public bool RequestTypeGlobalMessage(Nettention.Proud.HostID[] remotes, Nettention.Proud.RmiContext rmiContext, int nType, int nValue)
		{
			Nettention.Proud.Message __msg = new Nettention.Proud.Message();
			Nettention.Proud.RmiID __msg_rmiid = (Nettention.Proud.RmiID)4019;
			__msg.Write(__msg_rmiid);
			// Same two-int layout as the one-host form.
			Nettention.Proud.Marshaler.Write( __msg , nType);
			Nettention.Proud.Marshaler.Write( __msg , nValue);
			return base.RmiSend( remotes, rmiContext, __msg, RmiName_RequestTypeGlobalMessage, (Nettention.Proud.RmiID)4019);
		}
	
		// index=19
		public bool RequestTypeGlobalMessage_New(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, int nType, int nValue, int nViewType)
		{
			Nettention.Proud.Message __msg = new Nettention.Proud.Message();
			Nettention.Proud.RmiID __msg_rmiid = (Nettention.Proud.RmiID)4020;
			__msg.Write(__msg_rmiid);
			// Starts with the same two ints as RequestTypeGlobalMessage and adds nViewType as a
			// third. It is sent under ID 4020 rather than 4019, so a reader expecting three ints
			// sees only this ID.
			Nettention.Proud.Marshaler.Write( __msg , nType);
			Nettention.Proud.Marshaler.Write( __msg , nValue);
			Nettention.Proud.Marshaler.Write( __msg , nViewType);
			Nettention.Proud.HostID[] __remote_list = new Nettention.Proud.HostID[1];
			__remote_list[0] = remote;
			return base.RmiSend( __remote_list, rmiContext, __msg, RmiName_RequestTypeGlobalMessage_New, (Nettention.Proud.RmiID)4020);
		}


		// index=19
		public bool RequestTypeGlobalMessage_New(Nettention.Proud.HostID[] remotes, Nettention.Proud.RmiContext rmiContext, int nType, int nValue, int nViewType)
		{
			Nettention.Proud.Message __msg = new Nettention.Proud.Message();
			Nettention.Proud.RmiID __msg_rmiid = (Nettention.Proud.RmiID)4020;
			__msg.Write(__msg_rmiid);
			// Same three-int layout as the single-host form.
			Nettention.Proud.Marshaler.Write( __msg , nType);
			Nettention.Proud.Marshaler.Write( __msg , nValue);
			Nettention.Proud.Marshaler.Write( __msg , nViewType);
			return base.RmiSend( remotes, rmiContext, __msg, RmiName_RequestTypeGlobalMessage_New, (Nettention.Proud.RmiID)4020);
		}

		/// <summary>
		/// Lets the base class know every ID this proxy sends. It returns the shared Common array
		/// itself, not a copy, so changes to Common.RmiIDList show up here.
		/// </summary>
		public override RmiID[] GetRmiIDList
		{
			get
			{
				return Common.RmiIDList;
			}
		}

		/// <summary>
		/// Returns Common's separate count literal, which must stay equal to the array's length;
		/// with 20 IDs, 4001 to 4020, that is 20.
		/// </summary>
		public override int GetRmiIDListCount
		{
			get
			{
				return Common.RmiIDListCount;
			}
		}

	}; // end of Proxy

}; // end of C2S

/////////////////////////////////////////////////////////////////
