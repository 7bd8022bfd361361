/*
 * Builds and sends server-to-client remote calls over the Nettention ProudNet RMI layer, with one
 * send method per call ID from 2001 to 2021. Each method creates a new Message, writes the call's
 * numeric RmiID, then writes each argument through Marshaler in parameter order, and passes the
 * result to the inherited RmiSend with a name constant and the same ID. Each call has two
 * overloads: one wraps a single HostID into a one-element array, and the other forwards a
 * caller-supplied array unchanged. Common holds the ID table that Proxy reports through
 * GetRmiIDList and GetRmiIDListCount, so the table, the count and the methods have to stay in
 * step.
 */
namespace S2C
{
	using Nettention.Proud;

    // For best performance, you should set each value to successive
    // and start with the very small number.
    // It helps compiler optimization.
    public class Common
    {
        /// <summary>
        /// One entry per send method below, 2001 through 2021 in ascending order with no gaps. The
        /// comment above asks for consecutive values that start small. A new call needs a new entry
        /// here, a higher RmiIDListCount and a matching pair of send methods.
        /// </summary>
        public static RmiID[] RmiIDList = new RmiID[] {
			(RmiID)2001,
			(RmiID)2002,
			(RmiID)2003,
			(RmiID)2004,
			(RmiID)2005,
			(RmiID)2006,
			(RmiID)2007,
			(RmiID)2008,
			(RmiID)2009,
			(RmiID)2010,
			(RmiID)2011,
			(RmiID)2012,
			(RmiID)2013,
			(RmiID)2014,
			(RmiID)2015,
			(RmiID)2016,
			(RmiID)2017,
			(RmiID)2018,
			(RmiID)2019,
			(RmiID)2020,
			(RmiID)2021,
        };
        /// <summary>
        /// Has to equal the length of RmiIDList, which is 21 for IDs 2001 to 2021. It is a separate
        /// literal rather than RmiIDList.Length, so it has to be raised by hand whenever an ID is
        /// added.
        /// </summary>
        public static int RmiIDListCount = 21;

    }

	/// <summary>
	/// Every public method returns the bool from RmiSend unchanged and keeps no state between
	/// calls. Each method always builds a fresh Message, so concurrent calls never share a buffer.
	/// </summary>
	public class Proxy : RmiProxy
	{
		// RequestEcho
        public bool RequestEcho(HostID remote, RmiContext rmiContext, int nRetCode)
        {
            // A new Message is created on every call, so the ID and the arguments written below
            // are the whole payload.
            Message msg = new Message();

            // The ID written into the payload is the same value passed to RmiSend below. The
            // receiver reads this ID first to decide how to decode the rest, so the two values
            // must match.
            RmiID localRmiID = (RmiID)2001;
            msg.Write(localRmiID);
			// The payload is the 2001 ID followed by one int. Whatever reads it has to read the
			// fields in that same order and type.
			Marshaler.Write(msg, nRetCode);

            // RmiSend takes an array of targets, so the single remote is wrapped into a
            // one-element array. This is the only difference from the array overload below.
            HostID[] remotes = new HostID[1];
            remotes[0] = remote;
            // The name constant and the ID passed here must belong to the same call. The bool
            // comes straight from RmiSend.
            return base.RmiSend(remotes, rmiContext, msg, RmiName_RequestEcho, (RmiID)2001);
        }

        /// <summary>
        /// Writes the same bytes as the single-target overload and hands the caller's array to
        /// RmiSend as given. Whatever happens with a null or empty array is decided by RmiSend.
        /// </summary>
        public bool RequestEcho(HostID[] remotes, RmiContext rmiContext, int nRetCode)
        {
            Message msg = new Message();

            RmiID localRmiID = (RmiID)2001;
            msg.Write(localRmiID);
			Marshaler.Write(msg, nRetCode);

            return base.RmiSend(remotes, rmiContext, msg, RmiName_RequestEcho, (RmiID)2001);
        }


		// ResponseRefreshStatus
        public bool ResponseRefreshStatus(HostID remote, RmiContext rmiContext, int nRetCode)
        {
            Message msg = new Message();

            // The payload is ID 2002 followed by a single int result code, the same layout as 2001
            // under a different ID.
            RmiID localRmiID = (RmiID)2002;
            msg.Write(localRmiID);
			Marshaler.Write(msg, nRetCode);

            HostID[] remotes = new HostID[1];
            remotes[0] = remote;
            return base.RmiSend(remotes, rmiContext, msg, RmiName_ResponseRefreshStatus, (RmiID)2002);
        }

        public bool ResponseRefreshStatus(HostID[] remotes, RmiContext rmiContext, int nRetCode)
        {
            Message msg = new Message();

            RmiID localRmiID = (RmiID)2002;
            msg.Write(localRmiID);
			Marshaler.Write(msg, nRetCode);

            return base.RmiSend(remotes, rmiContext, msg, RmiName_ResponseRefreshStatus, (RmiID)2002);
        }


		// ResponseGateLogonResult
        public bool ResponseGateLogonResult(HostID remote, RmiContext rmiContext, int nRetCode, string GameSvrIP, int GameSvrPort)
        {
            Message msg = new Message();

            // The payload for ID 2003 carries three fields, so the order of the writes below is
            // part of the wire format.
            RmiID localRmiID = (RmiID)2003;
            msg.Write(localRmiID);
			Marshaler.Write(msg, nRetCode);
			// The order is int, string, int. Swapping GameSvrIP and GameSvrPort would shift every
			// field the receiver reads after the code.
			Marshaler.Write(msg, GameSvrIP);
			Marshaler.Write(msg, GameSvrPort);

            HostID[] remotes = new HostID[1];
            remotes[0] = remote;
            return base.RmiSend(remotes, rmiContext, msg, RmiName_ResponseGateLogonResult, (RmiID)2003);
        }

        public bool ResponseGateLogonResult(HostID[] remotes, RmiContext rmiContext, int nRetCode, string GameSvrIP, int GameSvrPort)
        {
            Message msg = new Message();

            RmiID localRmiID = (RmiID)2003;
            msg.Write(localRmiID);
			Marshaler.Write(msg, nRetCode);
			Marshaler.Write(msg, GameSvrIP);
			Marshaler.Write(msg, GameSvrPort);

            return base.RmiSend(remotes, rmiContext, msg, RmiName_ResponseGateLogonResult, (RmiID)2003);
        }


		// NotifyConnectionRefuse
        public bool NotifyConnectionRefuse(HostID remote, RmiContext rmiContext, int nRetCode)
        {
            Message msg = new Message();

            // ID 2004 has the same one-int layout as 2001, 2002, 2005 and 2006. Only the ID tells
            // them apart at the receiver.
            RmiID localRmiID = (RmiID)2004;
            msg.Write(localRmiID);
			Marshaler.Write(msg, nRetCode);

            HostID[] remotes = new HostID[1];
            remotes[0] = remote;
            return base.RmiSend(remotes, rmiContext, msg, RmiName_NotifyConnectionRefuse, (RmiID)2004);
        }

        public bool NotifyConnectionRefuse(HostID[] remotes, RmiContext rmiContext, int nRetCode)
        {
            Message msg = new Message();

            RmiID localRmiID = (RmiID)2004;
            msg.Write(localRmiID);
			Marshaler.Write(msg, nRetCode);

            return base.RmiSend(remotes, rmiContext, msg, RmiName_NotifyConnectionRefuse, (RmiID)2004);
        }


		// ResponseLogon
        public bool ResponseLogon(HostID remote, RmiContext rmiContext, int nRetCode)
        {
            Message msg = new Message();

            // ID 2005 carries only the int result code.
            RmiID localRmiID = (RmiID)2005;
            msg.Write(localRmiID);
			Marshaler.Write(msg, nRetCode);

            HostID[] remotes = new HostID[1];
            remotes[0] = remote;
            return base.RmiSend(remotes, rmiContext, msg, RmiName_ResponseLogon, (RmiID)2005);
        }

        public bool ResponseLogon(HostID[] remotes, RmiContext rmiContext, int nRetCode)
        {
            Message msg = new Message();

            RmiID localRmiID = (RmiID)2005;
            msg.Write(localRmiID);
			Marshaler.Write(msg, nRetCode);

            return base.RmiSend(remotes, rmiContext, msg, RmiName_ResponseLogon, (RmiID)2005);
        }


		// ResponseMyInfo
        public bool ResponseMyInfo(HostID remote, RmiContext rmiContext, int nRetCode)
        {
            Message msg = new Message();

            // ID 2006 carries only the int result code.
            RmiID localRmiID = (RmiID)2006;
            msg.Write(localRmiID);
			Marshaler.Write(msg, nRetCode);

            HostID[] remotes = new HostID[1];
            remotes[0] = remote;
            return base.RmiSend(remotes, rmiContext, msg, RmiName_ResponseMyInfo, (RmiID)2006);
        }

        public bool ResponseMyInfo(HostID[] remotes, RmiContext rmiContext, int nRetCode)
        {
            Message msg = new Message();

            RmiID localRmiID = (RmiID)2006;
            msg.Write(localRmiID);
			Marshaler.Write(msg, nRetCode);

            return base.RmiSend(remotes, rmiContext, msg, RmiName_ResponseMyInfo, (RmiID)2006);
        }


		// ResponseRandomBattleRegister
        public bool ResponseRandomBattleRegister(HostID remote, RmiContext rmiContext, int nRetCode)
        {
            Message msg = new Message();

            // ID 2007 carries only the int result code.
            RmiID localRmiID = (RmiID)2007;
            msg.Write(localRmiID);
			Marshaler.Write(msg, nRetCode);

            HostID[] remotes = new HostID[1];
            remotes[0] = remote;
            return base.RmiSend(remotes, rmiContext, msg, RmiName_ResponseRandomBattleRegister, (RmiID)2007);
        }

        public bool ResponseRandomBattleRegister(HostID[] remotes, RmiContext rmiContext, int nRetCode)
        {
            Message msg = new Message();

            RmiID localRmiID = (RmiID)2007;
            msg.Write(localRmiID);
			Marshaler.Write(msg, nRetCode);

            return base.RmiSend(remotes, rmiContext, msg, RmiName_ResponseRandomBattleRegister, (RmiID)2007);
        }


		// ResponseRandomBattleMatching
        public bool ResponseRandomBattleMatching(HostID remote, RmiContext rmiContext, int nRetCode, int nMyPositionInfo)
        {
            Message msg = new Message();

            // ID 2008 carries two ints: the result code, then nMyPositionInfo.
            RmiID localRmiID = (RmiID)2008;
            msg.Write(localRmiID);
			Marshaler.Write(msg, nRetCode);
			// The second int is written after nRetCode, so a reader takes the result code first
			// and the position value second.
			Marshaler.Write(msg, nMyPositionInfo);

            HostID[] remotes = new HostID[1];
            remotes[0] = remote;
            return base.RmiSend(remotes, rmiContext, msg, RmiName_ResponseRandomBattleMatching, (RmiID)2008);
        }

        public bool ResponseRandomBattleMatching(HostID[] remotes, RmiContext rmiContext, int nRetCode, int nMyPositionInfo)
        {
            Message msg = new Message();

            RmiID localRmiID = (RmiID)2008;
            msg.Write(localRmiID);
			Marshaler.Write(msg, nRetCode);
			Marshaler.Write(msg, nMyPositionInfo);

            return base.RmiSend(remotes, rmiContext, msg, RmiName_ResponseRandomBattleMatching, (RmiID)2008);
        }


		// NotifyRandomBattleRevenge
        public bool NotifyRandomBattleRevenge(HostID remote, RmiContext rmiContext)
        {
            Message msg = new Message();

            // ID 2009 takes no arguments, so the payload is only the ID. The call itself is the
            // signal.
            RmiID localRmiID = (RmiID)2009;
            msg.Write(localRmiID);

            HostID[] remotes = new HostID[1];
            remotes[0] = remote;
            return base.RmiSend(remotes, rmiContext, msg, RmiName_NotifyRandomBattleRevenge, (RmiID)2009);
        }

        public bool NotifyRandomBattleRevenge(HostID[] remotes, RmiContext rmiContext)
        {
            Message msg = new Message();

            RmiID localRmiID = (RmiID)2009;
            msg.Write(localRmiID);

            return base.RmiSend(remotes, rmiContext, msg, RmiName_NotifyRandomBattleRevenge, (RmiID)2009);
        }


		// NotifyBattlePartnerReady
        public bool NotifyBattlePartnerReady(HostID remote, RmiContext rmiContext)
        {
            Message msg = new Message();

            // ID 2010 sends only the ID, with no arguments.
            RmiID localRmiID = (RmiID)2010;
            msg.Write(localRmiID);

            HostID[] remotes = new HostID[1];
            remotes[0] = remote;
            return base.RmiSend(remotes, rmiContext, msg, RmiName_NotifyBattlePartnerReady, (RmiID)2010);
        }

        public bool NotifyBattlePartnerReady(HostID[] remotes, RmiContext rmiContext)
        {
            Message msg = new Message();

            RmiID localRmiID = (RmiID)2010;
            msg.Write(localRmiID);

            return base.RmiSend(remotes, rmiContext, msg, RmiName_NotifyBattlePartnerReady, (RmiID)2010);
        }


		// NotifyBattleAllReady
        public bool NotifyBattleAllReady(HostID remote, RmiContext rmiContext)
        {
            Message msg = new Message();

            // ID 2011 sends only the ID, with no arguments.
            RmiID localRmiID = (RmiID)2011;
            msg.Write(localRmiID);

            HostID[] remotes = new HostID[1];
            remotes[0] = remote;
            return base.RmiSend(remotes, rmiContext, msg, RmiName_NotifyBattleAllReady, (RmiID)2011);
        }

        public bool NotifyBattleAllReady(HostID[] remotes, RmiContext rmiContext)
        {
            Message msg = new Message();

            RmiID localRmiID = (RmiID)2011;
            msg.Write(localRmiID);

            return base.RmiSend(remotes, rmiContext, msg, RmiName_NotifyBattleAllReady, (RmiID)2011);
        }


		// NotifyBattleStart
        public bool NotifyBattleStart(HostID remote, RmiContext rmiContext)
        {
            Message msg = new Message();

            // ID 2012 sends only the ID, with no arguments.
            RmiID localRmiID = (RmiID)2012;
            msg.Write(localRmiID);

            HostID[] remotes = new HostID[1];
            remotes[0] = remote;
            return base.RmiSend(remotes, rmiContext, msg, RmiName_NotifyBattleStart, (RmiID)2012);
        }

        public bool NotifyBattleStart(HostID[] remotes, RmiContext rmiContext)
        {
            Message msg = new Message();

            RmiID localRmiID = (RmiID)2012;
            msg.Write(localRmiID);

            return base.RmiSend(remotes, rmiContext, msg, RmiName_NotifyBattleStart, (RmiID)2012);
        }


		// NotifyBattleResult
        public bool NotifyBattleResult(HostID remote, RmiContext rmiContext, int nRetCode)
        {
            Message msg = new Message();

            // ID 2013 carries one int result code after the ID.
            RmiID localRmiID = (RmiID)2013;
            msg.Write(localRmiID);
			Marshaler.Write(msg, nRetCode);

            HostID[] remotes = new HostID[1];
            remotes[0] = remote;
            return base.RmiSend(remotes, rmiContext, msg, RmiName_NotifyBattleResult, (RmiID)2013);
        }

        public bool NotifyBattleResult(HostID[] remotes, RmiContext rmiContext, int nRetCode)
        {
            Message msg = new Message();

            RmiID localRmiID = (RmiID)2013;
            msg.Write(localRmiID);
			Marshaler.Write(msg, nRetCode);

            return base.RmiSend(remotes, rmiContext, msg, RmiName_NotifyBattleResult, (RmiID)2013);
        }


		// NotifyBattleRoomLeaveOrRevenge
        public bool NotifyBattleRoomLeaveOrRevenge(HostID remote, RmiContext rmiContext, int nRetCode)
        {
            Message msg = new Message();

            // ID 2014 carries one int result code after the ID.
            RmiID localRmiID = (RmiID)2014;
            msg.Write(localRmiID);
			Marshaler.Write(msg, nRetCode);

            HostID[] remotes = new HostID[1];
            remotes[0] = remote;
            return base.RmiSend(remotes, rmiContext, msg, RmiName_NotifyBattleRoomLeaveOrRevenge, (RmiID)2014);
        }

        public bool NotifyBattleRoomLeaveOrRevenge(HostID[] remotes, RmiContext rmiContext, int nRetCode)
        {
            Message msg = new Message();

            RmiID localRmiID = (RmiID)2014;
            msg.Write(localRmiID);
			Marshaler.Write(msg, nRetCode);

            return base.RmiSend(remotes, rmiContext, msg, RmiName_NotifyBattleRoomLeaveOrRevenge, (RmiID)2014);
        }


		// RequestAppointBattle
        public bool RequestAppointBattle(HostID remote, RmiContext rmiContext, string DstUserID, string DstUserName)
        {
            Message msg = new Message();

            // ID 2015 carries two strings and no result code: the target user ID first, then the
            // target user name.
            RmiID localRmiID = (RmiID)2015;
            msg.Write(localRmiID);
			// Both fields are strings, so a swap here would not change the types on the wire. It
			// would silently exchange the two values at the receiver.
			Marshaler.Write(msg, DstUserID);
			Marshaler.Write(msg, DstUserName);

            HostID[] remotes = new HostID[1];
            remotes[0] = remote;
            return base.RmiSend(remotes, rmiContext, msg, RmiName_RequestAppointBattle, (RmiID)2015);
        }

        public bool RequestAppointBattle(HostID[] remotes, RmiContext rmiContext, string DstUserID, string DstUserName)
        {
            Message msg = new Message();

            RmiID localRmiID = (RmiID)2015;
            msg.Write(localRmiID);
			Marshaler.Write(msg, DstUserID);
			Marshaler.Write(msg, DstUserName);

            return base.RmiSend(remotes, rmiContext, msg, RmiName_RequestAppointBattle, (RmiID)2015);
        }


		// ResponseAppointBattle
        public bool ResponseAppointBattle(HostID remote, RmiContext rmiContext, string DstUserID, bool bRetCode)
        {
            Message msg = new Message();

            // ID 2016 carries a string followed by a bool. This is one of the calls whose result
            // is a bool rather than an int.
            RmiID localRmiID = (RmiID)2016;
            msg.Write(localRmiID);
			Marshaler.Write(msg, DstUserID);
			// The bool comes after DstUserID, so a reader takes the user ID first and the flag
			// second.
			Marshaler.Write(msg, bRetCode);

            HostID[] remotes = new HostID[1];
            remotes[0] = remote;
            return base.RmiSend(remotes, rmiContext, msg, RmiName_ResponseAppointBattle, (RmiID)2016);
        }

        public bool ResponseAppointBattle(HostID[] remotes, RmiContext rmiContext, string DstUserID, bool bRetCode)
        {
            Message msg = new Message();

            RmiID localRmiID = (RmiID)2016;
            msg.Write(localRmiID);
			Marshaler.Write(msg, DstUserID);
			Marshaler.Write(msg, bRetCode);

            return base.RmiSend(remotes, rmiContext, msg, RmiName_ResponseAppointBattle, (RmiID)2016);
        }


		// ResponseAppointBattleCancel
        public bool ResponseAppointBattleCancel(HostID remote, RmiContext rmiContext, bool bRetCode)
        {
            Message msg = new Message();

            // ID 2017 carries only a bool result after the ID.
            RmiID localRmiID = (RmiID)2017;
            msg.Write(localRmiID);
			Marshaler.Write(msg, bRetCode);

            HostID[] remotes = new HostID[1];
            remotes[0] = remote;
            return base.RmiSend(remotes, rmiContext, msg, RmiName_ResponseAppointBattleCancel, (RmiID)2017);
        }

        public bool ResponseAppointBattleCancel(HostID[] remotes, RmiContext rmiContext, bool bRetCode)
        {
            Message msg = new Message();

            RmiID localRmiID = (RmiID)2017;
            msg.Write(localRmiID);
			Marshaler.Write(msg, bRetCode);

            return base.RmiSend(remotes, rmiContext, msg, RmiName_ResponseAppointBattleCancel, (RmiID)2017);
        }


		// ResponsePlayerFind
        public bool ResponsePlayerFind(HostID remote, RmiContext rmiContext, int nPlayersStatus, string GameSvrIP, int GameSvrPort)
        {
            Message msg = new Message();

            // ID 2018 uses the same int, string, int shape as 2003. Its leading int is
            // nPlayersStatus rather than a result code.
            RmiID localRmiID = (RmiID)2018;
            msg.Write(localRmiID);
			// With nPlayersStatus first, then GameSvrIP, then GameSvrPort, a payload for this call
			// is decoded in that order.
			Marshaler.Write(msg, nPlayersStatus);
			Marshaler.Write(msg, GameSvrIP);
			Marshaler.Write(msg, GameSvrPort);

            HostID[] remotes = new HostID[1];
            remotes[0] = remote;
            return base.RmiSend(remotes, rmiContext, msg, RmiName_ResponsePlayerFind, (RmiID)2018);
        }

        public bool ResponsePlayerFind(HostID[] remotes, RmiContext rmiContext, int nPlayersStatus, string GameSvrIP, int GameSvrPort)
        {
            Message msg = new Message();

            RmiID localRmiID = (RmiID)2018;
            msg.Write(localRmiID);
			Marshaler.Write(msg, nPlayersStatus);
			Marshaler.Write(msg, GameSvrIP);
			Marshaler.Write(msg, GameSvrPort);

            return base.RmiSend(remotes, rmiContext, msg, RmiName_ResponsePlayerFind, (RmiID)2018);
        }


		// NotifyTypeGlobalMessage
        public bool NotifyTypeGlobalMessage(HostID remote, RmiContext rmiContext, string userNickname, int nType, int nValue)
        {
            Message msg = new Message();

            // ID 2019 carries a string followed by two ints: userNickname, nType, nValue.
            RmiID localRmiID = (RmiID)2019;
            msg.Write(localRmiID);
			// The string is written first here, unlike 2003 and 2018, where an int leads.
			Marshaler.Write(msg, userNickname);
			Marshaler.Write(msg, nType);
			Marshaler.Write(msg, nValue);

            HostID[] remotes = new HostID[1];
            remotes[0] = remote;
            return base.RmiSend(remotes, rmiContext, msg, RmiName_NotifyTypeGlobalMessage, (RmiID)2019);
        }

        public bool NotifyTypeGlobalMessage(HostID[] remotes, RmiContext rmiContext, string userNickname, int nType, int nValue)
        {
            Message msg = new Message();

            RmiID localRmiID = (RmiID)2019;
            msg.Write(localRmiID);
			Marshaler.Write(msg, userNickname);
			Marshaler.Write(msg, nType);
			Marshaler.Write(msg, nValue);

            return base.RmiSend(remotes, rmiContext, msg, RmiName_NotifyTypeGlobalMessage, (RmiID)2019);
        }


		// NotifyGlobalMessage
        public bool NotifyGlobalMessage(HostID remote, RmiContext rmiContext, string strGlobalMessage, int nType)
        {
            Message msg = new Message();

            // ID 2020 carries a string and then an int: the message text, then nType.
            RmiID localRmiID = (RmiID)2020;
            msg.Write(localRmiID);
			Marshaler.Write(msg, strGlobalMessage);
			Marshaler.Write(msg, nType);

            HostID[] remotes = new HostID[1];
            remotes[0] = remote;
            return base.RmiSend(remotes, rmiContext, msg, RmiName_NotifyGlobalMessage, (RmiID)2020);
        }

        public bool NotifyGlobalMessage(HostID[] remotes, RmiContext rmiContext, string strGlobalMessage, int nType)
        {
            Message msg = new Message();

            RmiID localRmiID = (RmiID)2020;
            msg.Write(localRmiID);
			Marshaler.Write(msg, strGlobalMessage);
			Marshaler.Write(msg, nType);

            return base.RmiSend(remotes, rmiContext, msg, RmiName_NotifyGlobalMessage, (RmiID)2020);
        }


		// NotifyTypeGlobalMessage_New
        public bool NotifyTypeGlobalMessage_New(HostID remote, RmiContext rmiContext, string userNickname, int nType, int nValue, int nViewType)
        {
            Message msg = new Message();

            // ID 2021 writes the same fields as 2019 and appends nViewType as a fourth field.
            // Because it has its own ID, a reader of the three-field 2019 layout never sees the
            // extra int.
            RmiID localRmiID = (RmiID)2021;
            msg.Write(localRmiID);
			Marshaler.Write(msg, userNickname);
			Marshaler.Write(msg, nType);
			Marshaler.Write(msg, nValue);
			// nViewType is the last field, so it has to be read after nValue.
			Marshaler.Write(msg, nViewType);

            HostID[] remotes = new HostID[1];
            remotes[0] = remote;
            return base.RmiSend(remotes, rmiContext, msg, RmiName_NotifyTypeGlobalMessage_New, (RmiID)2021);
        }

        public bool NotifyTypeGlobalMessage_New(HostID[] remotes, RmiContext rmiContext, string userNickname, int nType, int nValue, int nViewType)
        {
            Message msg = new Message();

            // The array overload writes the identical four fields under ID 2021.
            RmiID localRmiID = (RmiID)2021;
            msg.Write(localRmiID);
			Marshaler.Write(msg, userNickname);
			Marshaler.Write(msg, nType);
			Marshaler.Write(msg, nValue);
			Marshaler.Write(msg, nViewType);

            return base.RmiSend(remotes, rmiContext, msg, RmiName_NotifyTypeGlobalMessage_New, (RmiID)2021);
        }


        // for frequently called RMI functions, you need to define RmiID list.
        // this is a list of whole RMI functions you call.
        public override RmiID[] GetRmiIDList
        {
            // Returns the shared static array itself rather than a copy. Changing its contents
            // would change the list reported by every Proxy instance.
            get { return Common.RmiIDList; }
        }
        public override int GetRmiIDListCount
        {
            // Reports the hand-maintained count of 21, which must stay equal to the length of
            // Common.RmiIDList.
            get { return Common.RmiIDListCount; }
        }
        /// <summary>
        /// Each name constant is passed to RmiSend alongside its call's ID. The string matches the
        /// method name it belongs to, for example RequestEcho with ID 2001.
        /// </summary>
        private const string RmiName_RequestEcho = "RequestEcho";
		/// <summary>
		/// Holds the same text as the name for ID 2001, the lowest ID in the table.
		/// </summary>
		private const string RmiName_First = "RequestEcho";
        /// <summary>
        /// This constant and the ones that follow are listed in ID order, 2002 onward, so each one
        /// sits beside its neighbour in the ID table.
        /// </summary>
        private const string RmiName_ResponseRefreshStatus = "ResponseRefreshStatus";
        private const string RmiName_ResponseGateLogonResult = "ResponseGateLogonResult";
        private const string RmiName_NotifyConnectionRefuse = "NotifyConnectionRefuse";
        private const string RmiName_ResponseLogon = "ResponseLogon";
        private const string RmiName_ResponseMyInfo = "ResponseMyInfo";
        private const string RmiName_ResponseRandomBattleRegister = "ResponseRandomBattleRegister";
        private const string RmiName_ResponseRandomBattleMatching = "ResponseRandomBattleMatching";
        private const string RmiName_NotifyRandomBattleRevenge = "NotifyRandomBattleRevenge";
        private const string RmiName_NotifyBattlePartnerReady = "NotifyBattlePartnerReady";
        private const string RmiName_NotifyBattleAllReady = "NotifyBattleAllReady";
        private const string RmiName_NotifyBattleStart = "NotifyBattleStart";
        private const string RmiName_NotifyBattleResult = "NotifyBattleResult";
        private const string RmiName_NotifyBattleRoomLeaveOrRevenge = "NotifyBattleRoomLeaveOrRevenge";
        /// <summary>
        /// Paired with ID 2015 in both RequestAppointBattle overloads.
        /// </summary>
        private const string RmiName_RequestAppointBattle = "RequestAppointBattle";
        private const string RmiName_ResponseAppointBattle = "ResponseAppointBattle";
        private const string RmiName_ResponseAppointBattleCancel = "ResponseAppointBattleCancel";
        private const string RmiName_ResponsePlayerFind = "ResponsePlayerFind";
        private const string RmiName_NotifyTypeGlobalMessage = "NotifyTypeGlobalMessage";
        private const string RmiName_NotifyGlobalMessage = "NotifyGlobalMessage";
        /// <summary>
        /// Name for ID 2021, the last entry in Common.RmiIDList.
        /// </summary>
        private const string RmiName_NotifyTypeGlobalMessage_New = "NotifyTypeGlobalMessage_New";
	}
}
