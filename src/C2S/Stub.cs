/*
 * Receives incoming C2S remote calls and hands each one to a handler that the application can
 * replace. ProcessReceivedMessage reads an RMI ID from the front of a received message and selects
 * one of twenty cases. Each case reads that call's arguments in a fixed order and invokes the
 * public delegate field of the same name, passing the sender's HostID and a fresh RmiContext.
 * Hooks from the base RmiStub can run around the call: a comma-separated argument trace when
 * enableNotifyCallFromStub is set, and before and after summaries with elapsed ticks when
 * enableStubProfiling is set. Fields left at their default handler return false, which only raises
 * a not-implemented warning. IDs that are not recognised are handed back with the read offset
 * restored and a false result.
 */
namespace C2S
{
    /// <summary>
    /// Behaviour is attached by assigning the public delegate fields near the end of the class,
    /// since they hold the handlers. The members core, enableNotifyCallFromStub,
    /// enableStubProfiling, NotifyCallFromStub, BeforeRmiInvocation, AfterRmiInvocation and
    /// ShowUnknownHostIDWarning come from the RmiStub base class.
    /// </summary>
    public class Stub : Nettention.Proud.RmiStub
    {
        /// <summary>
        /// Every handler signature starts with the sender's HostID and the per-call RmiContext,
        /// followed by the call's own arguments in the order they are read from the message. The
        /// bool result tells the dispatcher whether a real handler ran, and false leads to a
        /// not-implemented warning.
        /// </summary>
        public delegate bool NotifyChangeStatusDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, int nPlayerStatus);
        public delegate bool RequestAppointBattleCancelDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext);
        public delegate bool RequestAppointBattleDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, string DstUserID);
        public delegate bool RequestBattleGameReadyDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext);
        public delegate bool RequestBattleLeaveOrRevengeDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, int nRetCode);
        public delegate bool RequestBattleResultDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext);
        public delegate bool RequestBattleWebReadyDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext);
        public delegate bool RequestLogonDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, string userID);
        public delegate bool RequestMyInfoDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, string userID, string userNickname, int nLevel);
        public delegate bool RequestPlayerFindDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, string DstUserID);
        public delegate bool RequestRandomBattleCancelDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext);
        public delegate bool RequestRandomBattleCheckerDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, string userID, int nVictory, int nPlayTime, int nLevel, int nRank, int nCheckMode);
        public delegate bool RequestRandomBattleMatchingDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext);
        public delegate bool RequestRandomBattleRegisterDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, int nMatchingType, int nLevel, int nCWinCount, int nRegularLeagueGrade, int nLegion, int nGearCost, int nGearMinPer, int nGearMaxPer);
        public delegate bool RequestRandomBattleRegister_NewDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, int nMatchingType, int nLevel, int GearCost, int AvgGearCost, int TotalWin, int TotalLose, int WeekWin, int WeekLose, int CWinCount);
        public delegate bool RequestRefreshStatusDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext);
        public delegate bool RequestTypeGlobalMessageDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, int nType, int nValue);
        public delegate bool RequestTypeGlobalMessage_NewDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, int nType, int nValue, int nViewType);
        public delegate bool ResponseAppointBattleDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, string DstUserID, bool bRetCode);
        public delegate bool ResponseEchoDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, int nRetCode);
        /// <summary>
        /// These names go to the core's read check, to the trace hook, into profiling summaries and
        /// into not-implemented warnings. Each one spells the same as its delegate field and RMI ID
        /// constant. Renaming a field without its constant makes logs and warnings name a call that
        /// no longer exists in code.
        /// </summary>
        private const string RmiName_ResponseEcho = "ResponseEcho";
        /// <summary>
        /// Holds the same text as RmiName_ResponseEcho, which is also the first case in the
        /// dispatcher's switch.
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
        /// Returns true when the RMI ID matches one of the twenty cases, whether or not the
        /// assigned handler is implemented. Returns false when the ID cannot be decoded or matches
        /// no case, and on both false paths it first puts ReadOffset back to its value on entry.
        /// hostTag is not inspected here; it is copied into the context and into both profiling
        /// summaries.
        /// </summary>
        public override bool ProcessReceivedMessage(Nettention.Proud.ReceivedMessage pa, object hostTag)
        {
            // The sender is captured once and reused as the handler's remote argument and as
            // hostID in both profiling summaries of whichever case runs.
            Nettention.Proud.HostID remote = pa.RemoteHostID;
            // A message from HostID_None only produces a warning, and dispatch then carries on
            // with HostID_None passed to the handler as remote.
            if (remote == Nettention.Proud.HostID.HostID_None)
            {
                // message is sent from unknown peer.
                ShowUnknownHostIDWarning(remote);
            }

            // The message is read in place: each Read below advances its ReadOffset, so the order
            // of reads decides which bytes land in which variable.
            Nettention.Proud.Message __msg = pa.ReadOnlyMessage;
            // The entry offset is saved so that both false-returning paths can leave the message
            // as it was on arrival, RMI ID included.
            int __readOffset = __msg.ReadOffset;
            // The variable starts at RmiID_None only so it is assigned before the out read; the
            // switch uses the value that Read fills in.
            Nettention.Proud.RmiID rmiID = Common.RmiID_None;

            // The RMI ID is the first item at the current offset. If it cannot be decoded there is
            // nothing to dispatch on, and no argument is read.
            if (!__msg.Read(out rmiID))
            {
                // Wrong Rmi ID encoding.
                __msg.ReadOffset = __readOffset;
                return false;
            }
            // Each case follows the same sequence: build a context, read the arguments, run the
            // core read check, optionally trace, optionally send a before-summary, call the
            // handler, warn on false, optionally send an after-summary, then return true. Cases
            // differ only in the number, types and order of their arguments.
            switch (rmiID)
            {
            // Carries one int, nRetCode, after the RMI ID.
            case Common.RmiID_ResponseEcho:
                {
                    // Each call gets a new context that records the sender, whether the message
                    // was relayed, and the caller's hostTag. This lets a handler tell direct
                    // messages from relayed ones without access to the ReceivedMessage.
                    Nettention.Proud.RmiContext rmiContext = new Nettention.Proud.RmiContext();
                    rmiContext.sentFrom = pa.RemoteHostID;
                    rmiContext.relayed = pa.IsRelayed;
                    rmiContext.hostTag = hostTag; 

                    // P->S, C2S.ResponseEcho
                    int nRetCode;Nettention.Proud.Marshaler.Read(__msg, out nRetCode);
					
					// Runs on the message with this call's name after the last argument is read
					// and before tracing or the handler. Every case below calls it at this same
					// point.
					core.PostCheckReadMessage(__msg, RmiName_ResponseEcho);
                    // The trace string is built only when the flag is set, so the string work
                    // costs nothing otherwise. Each argument becomes its ToString plus a comma, so
                    // nRetCode 3 gives the text "3,".
                    if (enableNotifyCallFromStub)
                    {
                        string __text = string.Empty;
                        __text +=nRetCode.ToString()+",";
                        NotifyCallFromStub(Common.RmiID_ResponseEcho, RmiName_ResponseEcho, __text);
                    }
                    // The before-summary identifies the call by ID, name, sender and hostTag. It
                    // is sent before the timer starts, so its own cost is not counted in
                    // elapsedTime.
                    if (enableStubProfiling)
                    { 
                        Nettention.Proud.BeforeRmiSummary s = new Nettention.Proud.BeforeRmiSummary();
                        s.rmiID = Common.RmiID_ResponseEcho;
                        s.rmiName = RmiName_ResponseEcho;
                        s.hostID = remote;
                        s.hostTag = hostTag;
                        BeforeRmiInvocation(s);
                    }
                    // unchecked lets the TickCount arithmetic wrap instead of throwing when
                    // overflow checking is on for the project. TickCount is an int, and casting it
                    // to uint turns negative readings into large unsigned values.
                    unchecked
                    {
                        // The start time is taken just before the handler runs, even when
                        // profiling is off and the value is never used.
                        uint __profilingStartTime = (uint)System.Environment.TickCount;
                        // Invokes whatever delegate the ResponseEcho field holds at this moment;
                        // the default one returns false.
                        bool __ret = ResponseEcho(remote, rmiContext,nRetCode);
                        // if _ret is false, the function was not implemented.
                        if (!__ret)
                        {
                            // A false result only logs a warning. The case still goes on to return
                            // true, so the message counts as handled either way.
                            core.ShowNotImplementedRmiWarning(RmiName_ResponseEcho);
                        }
                        if (enableStubProfiling)
                        {
                            Nettention.Proud.AfterRmiSummary s = new Nettention.Proud.AfterRmiSummary();
                            s.rmiID = Common.RmiID_ResponseEcho;
                            s.rmiName = RmiName_ResponseEcho;
                            s.hostID = remote;
                            s.hostTag = hostTag;
                            // Elapsed milliseconds come from unsigned subtraction, which stays
                            // correct across a TickCount wrap. If the start reads int.MaxValue it
                            // casts to 2147483647; if the next reading is int.MinValue it casts to
                            // 2147483648; the difference is 1.
                            s.elapsedTime = (uint)System.Environment.TickCount - __profilingStartTime;
                            AfterRmiInvocation(s);
                        }
                    }
                    // Reached whatever the handler returned; a handler's false never turns into a
                    // false from ProcessReceivedMessage.
                    return true;
                }
            // Carries no arguments; only the RMI ID is read for this call.
            case Common.RmiID_RequestRefreshStatus:
                {
                    // A context is still built for calls without arguments, because every handler
                    // signature takes one.
                    Nettention.Proud.RmiContext rmiContext = new Nettention.Proud.RmiContext();
                    rmiContext.sentFrom = pa.RemoteHostID;
                    rmiContext.relayed = pa.IsRelayed;
                    rmiContext.hostTag = hostTag; 

                    // P->S, C2S.RequestRefreshStatus
                    core.PostCheckReadMessage(__msg, RmiName_RequestRefreshStatus);
                    // With no arguments the trace text stays empty, and NotifyCallFromStub is
                    // still called with that empty string.
                    if (enableNotifyCallFromStub)
                    {
                        string __text = string.Empty;
                        NotifyCallFromStub(Common.RmiID_RequestRefreshStatus, RmiName_RequestRefreshStatus, __text);
                    }
                    if (enableStubProfiling)
                    { 
                        Nettention.Proud.BeforeRmiSummary s = new Nettention.Proud.BeforeRmiSummary();
                        s.rmiID = Common.RmiID_RequestRefreshStatus;
                        s.rmiName = RmiName_RequestRefreshStatus;
                        s.hostID = remote;
                        s.hostTag = hostTag;
                        BeforeRmiInvocation(s);
                    }
                    unchecked
                    {
                        uint __profilingStartTime = (uint)System.Environment.TickCount;
                        // Receives only the sender and context, so the handler can act only on who
                        // sent the message and how it arrived.
                        bool __ret = RequestRefreshStatus(remote, rmiContext);
                        // if _ret is false, the function was not implemented.
                        if (!__ret)
                        {
                            core.ShowNotImplementedRmiWarning(RmiName_RequestRefreshStatus);
                        }
                        if (enableStubProfiling)
                        {
                            Nettention.Proud.AfterRmiSummary s = new Nettention.Proud.AfterRmiSummary();
                            s.rmiID = Common.RmiID_RequestRefreshStatus;
                            s.rmiName = RmiName_RequestRefreshStatus;
                            s.hostID = remote;
                            s.hostTag = hostTag;
                            s.elapsedTime = (uint)System.Environment.TickCount - __profilingStartTime;
                            AfterRmiInvocation(s);
                        }
                    }
                    return true;
                }
            // Carries one string, userID.
            case Common.RmiID_RequestLogon:
                {
                    Nettention.Proud.RmiContext rmiContext = new Nettention.Proud.RmiContext();
                    rmiContext.sentFrom = pa.RemoteHostID;
                    rmiContext.relayed = pa.IsRelayed;
                    rmiContext.hostTag = hostTag; 

                    // P->S, C2S.RequestLogon
                    string userID;Nettention.Proud.Marshaler.Read(__msg, out userID);
					
					// Called after the single userID read, the same point where argument-carrying
					// cases place it.
					core.PostCheckReadMessage(__msg, RmiName_RequestLogon);
                    if (enableNotifyCallFromStub)
                    {
                        string __text = string.Empty;
                        // The string is traced as it was read, followed by a comma: userID u1
                        // gives u1,.
                        __text +=userID.ToString()+",";
                        NotifyCallFromStub(Common.RmiID_RequestLogon, RmiName_RequestLogon, __text);
                    }
                    if (enableStubProfiling)
                    { 
                        Nettention.Proud.BeforeRmiSummary s = new Nettention.Proud.BeforeRmiSummary();
                        s.rmiID = Common.RmiID_RequestLogon;
                        s.rmiName = RmiName_RequestLogon;
                        s.hostID = remote;
                        s.hostTag = hostTag;
                        BeforeRmiInvocation(s);
                    }
                    unchecked
                    {
                        uint __profilingStartTime = (uint)System.Environment.TickCount;
                        // userID is passed on exactly as read; this stub does no lookup or
                        // comparison on it.
                        bool __ret = RequestLogon(remote, rmiContext,userID);
                        // if _ret is false, the function was not implemented.
                        if (!__ret)
                        {
                            core.ShowNotImplementedRmiWarning(RmiName_RequestLogon);
                        }
                        if (enableStubProfiling)
                        {
                            Nettention.Proud.AfterRmiSummary s = new Nettention.Proud.AfterRmiSummary();
                            s.rmiID = Common.RmiID_RequestLogon;
                            s.rmiName = RmiName_RequestLogon;
                            s.hostID = remote;
                            s.hostTag = hostTag;
                            s.elapsedTime = (uint)System.Environment.TickCount - __profilingStartTime;
                            AfterRmiInvocation(s);
                        }
                    }
                    return true;
                }
            // Carries userID, userNickname and nLevel, in that order.
            case Common.RmiID_RequestMyInfo:
                {
                    Nettention.Proud.RmiContext rmiContext = new Nettention.Proud.RmiContext();
                    rmiContext.sentFrom = pa.RemoteHostID;
                    rmiContext.relayed = pa.IsRelayed;
                    rmiContext.hostTag = hostTag; 

                    // P->S, C2S.RequestMyInfo
                    string userID;Nettention.Proud.Marshaler.Read(__msg, out userID);
					// Reads run in sequence from the current offset: userID first, then
					// userNickname, then nLevel. The sender has to write them in this same order,
					// or the values end up in the wrong variables.
					string userNickname;Nettention.Proud.Marshaler.Read(__msg, out userNickname);
					int nLevel;Nettention.Proud.Marshaler.Read(__msg, out nLevel);
					
					// Runs after the third read, so it sees the offset just past nLevel.
					core.PostCheckReadMessage(__msg, RmiName_RequestMyInfo);
                    if (enableNotifyCallFromStub)
                    {
                        string __text = string.Empty;
                        // Trace example: userID u1, nickname n1 and level 7 give the text u1,n1,7,
                        // including a trailing comma.
                        __text +=userID.ToString()+",";
                        __text +=userNickname.ToString()+",";
                        __text +=nLevel.ToString()+",";
                        NotifyCallFromStub(Common.RmiID_RequestMyInfo, RmiName_RequestMyInfo, __text);
                    }
                    if (enableStubProfiling)
                    { 
                        Nettention.Proud.BeforeRmiSummary s = new Nettention.Proud.BeforeRmiSummary();
                        s.rmiID = Common.RmiID_RequestMyInfo;
                        s.rmiName = RmiName_RequestMyInfo;
                        s.hostID = remote;
                        s.hostTag = hostTag;
                        BeforeRmiInvocation(s);
                    }
                    unchecked
                    {
                        uint __profilingStartTime = (uint)System.Environment.TickCount;
                        // Arguments reach the handler in the order declared by
                        // RequestMyInfoDelegate, which matches the read order above.
                        bool __ret = RequestMyInfo(remote, rmiContext,userID,userNickname,nLevel);
                        // if _ret is false, the function was not implemented.
                        if (!__ret)
                        {
                            core.ShowNotImplementedRmiWarning(RmiName_RequestMyInfo);
                        }
                        if (enableStubProfiling)
                        {
                            Nettention.Proud.AfterRmiSummary s = new Nettention.Proud.AfterRmiSummary();
                            s.rmiID = Common.RmiID_RequestMyInfo;
                            s.rmiName = RmiName_RequestMyInfo;
                            s.hostID = remote;
                            s.hostTag = hostTag;
                            s.elapsedTime = (uint)System.Environment.TickCount - __profilingStartTime;
                            AfterRmiInvocation(s);
                        }
                    }
                    return true;
                }
            // Carries eight ints, starting with nMatchingType and ending with nGearMaxPer.
            case Common.RmiID_RequestRandomBattleRegister:
                {
                    Nettention.Proud.RmiContext rmiContext = new Nettention.Proud.RmiContext();
                    rmiContext.sentFrom = pa.RemoteHostID;
                    rmiContext.relayed = pa.IsRelayed;
                    rmiContext.hostTag = hostTag; 

                    // P->S, C2S.RequestRandomBattleRegister
                    int nMatchingType;Nettention.Proud.Marshaler.Read(__msg, out nMatchingType);
					// The order of the eight reads is the wire order; inserting or swapping a
					// field here shifts every later value for senders that keep the old layout.
					int nLevel;Nettention.Proud.Marshaler.Read(__msg, out nLevel);
					int nCWinCount;Nettention.Proud.Marshaler.Read(__msg, out nCWinCount);
					int nRegularLeagueGrade;Nettention.Proud.Marshaler.Read(__msg, out nRegularLeagueGrade);
					int nLegion;Nettention.Proud.Marshaler.Read(__msg, out nLegion);
					// The gear values nGearCost, nGearMinPer and nGearMaxPer are read last and
					// passed on unchanged; this stub does not check how they relate to each other.
					int nGearCost;Nettention.Proud.Marshaler.Read(__msg, out nGearCost);
					int nGearMinPer;Nettention.Proud.Marshaler.Read(__msg, out nGearMinPer);
					int nGearMaxPer;Nettention.Proud.Marshaler.Read(__msg, out nGearMaxPer);
					
					// Runs after the eighth read.
					core.PostCheckReadMessage(__msg, RmiName_RequestRandomBattleRegister);
                    if (enableNotifyCallFromStub)
                    {
                        string __text = string.Empty;
                        // The trace lists all eight values in read order. For example 1, 10, 0, 3,
                        // 2, 500, 80, 120 give 1,10,0,3,2,500,80,120,.
                        __text +=nMatchingType.ToString()+",";
                        __text +=nLevel.ToString()+",";
                        __text +=nCWinCount.ToString()+",";
                        __text +=nRegularLeagueGrade.ToString()+",";
                        __text +=nLegion.ToString()+",";
                        __text +=nGearCost.ToString()+",";
                        __text +=nGearMinPer.ToString()+",";
                        __text +=nGearMaxPer.ToString()+",";
                        NotifyCallFromStub(Common.RmiID_RequestRandomBattleRegister, RmiName_RequestRandomBattleRegister, __text);
                    }
                    if (enableStubProfiling)
                    { 
                        Nettention.Proud.BeforeRmiSummary s = new Nettention.Proud.BeforeRmiSummary();
                        s.rmiID = Common.RmiID_RequestRandomBattleRegister;
                        s.rmiName = RmiName_RequestRandomBattleRegister;
                        s.hostID = remote;
                        s.hostTag = hostTag;
                        BeforeRmiInvocation(s);
                    }
                    unchecked
                    {
                        uint __profilingStartTime = (uint)System.Environment.TickCount;
                        // This call and RequestRandomBattleRegister_New are separate IDs with
                        // separate handlers. This one carries nRegularLeagueGrade, nLegion and
                        // gear range values, while the other carries win and loss counts.
                        bool __ret = RequestRandomBattleRegister(remote, rmiContext,nMatchingType,nLevel,nCWinCount,nRegularLeagueGrade,nLegion,nGearCost,nGearMinPer,nGearMaxPer);
                        // if _ret is false, the function was not implemented.
                        if (!__ret)
                        {
                            core.ShowNotImplementedRmiWarning(RmiName_RequestRandomBattleRegister);
                        }
                        if (enableStubProfiling)
                        {
                            Nettention.Proud.AfterRmiSummary s = new Nettention.Proud.AfterRmiSummary();
                            s.rmiID = Common.RmiID_RequestRandomBattleRegister;
                            s.rmiName = RmiName_RequestRandomBattleRegister;
                            s.hostID = remote;
                            s.hostTag = hostTag;
                            s.elapsedTime = (uint)System.Environment.TickCount - __profilingStartTime;
                            AfterRmiInvocation(s);
                        }
                    }
                    return true;
                }
            // Carries no arguments.
            case Common.RmiID_RequestRandomBattleMatching:
                {
                    Nettention.Proud.RmiContext rmiContext = new Nettention.Proud.RmiContext();
                    rmiContext.sentFrom = pa.RemoteHostID;
                    rmiContext.relayed = pa.IsRelayed;
                    rmiContext.hostTag = hostTag; 

                    // P->S, C2S.RequestRandomBattleMatching
                    core.PostCheckReadMessage(__msg, RmiName_RequestRandomBattleMatching);
                    if (enableNotifyCallFromStub)
                    {
                        string __text = string.Empty;
                        // Sends an empty trace text because there are no arguments to list.
                        NotifyCallFromStub(Common.RmiID_RequestRandomBattleMatching, RmiName_RequestRandomBattleMatching, __text);
                    }
                    if (enableStubProfiling)
                    { 
                        Nettention.Proud.BeforeRmiSummary s = new Nettention.Proud.BeforeRmiSummary();
                        s.rmiID = Common.RmiID_RequestRandomBattleMatching;
                        s.rmiName = RmiName_RequestRandomBattleMatching;
                        s.hostID = remote;
                        s.hostTag = hostTag;
                        BeforeRmiInvocation(s);
                    }
                    unchecked
                    {
                        uint __profilingStartTime = (uint)System.Environment.TickCount;
                        // The handler gets no payload, so any matching state it needs has to come
                        // from elsewhere in the application, keyed by remote.
                        bool __ret = RequestRandomBattleMatching(remote, rmiContext);
                        // if _ret is false, the function was not implemented.
                        if (!__ret)
                        {
                            core.ShowNotImplementedRmiWarning(RmiName_RequestRandomBattleMatching);
                        }
                        if (enableStubProfiling)
                        {
                            Nettention.Proud.AfterRmiSummary s = new Nettention.Proud.AfterRmiSummary();
                            s.rmiID = Common.RmiID_RequestRandomBattleMatching;
                            s.rmiName = RmiName_RequestRandomBattleMatching;
                            s.hostID = remote;
                            s.hostTag = hostTag;
                            s.elapsedTime = (uint)System.Environment.TickCount - __profilingStartTime;
                            AfterRmiInvocation(s);
                        }
                    }
                    return true;
                }
            // Carries no arguments.
            case Common.RmiID_RequestRandomBattleCancel:
                {
                    Nettention.Proud.RmiContext rmiContext = new Nettention.Proud.RmiContext();
                    rmiContext.sentFrom = pa.RemoteHostID;
                    rmiContext.relayed = pa.IsRelayed;
                    rmiContext.hostTag = hostTag; 

                    // P->S, C2S.RequestRandomBattleCancel
                    core.PostCheckReadMessage(__msg, RmiName_RequestRandomBattleCancel);
                    if (enableNotifyCallFromStub)
                    {
                        string __text = string.Empty;
                        // Empty trace text, as in the other cases without arguments.
                        NotifyCallFromStub(Common.RmiID_RequestRandomBattleCancel, RmiName_RequestRandomBattleCancel, __text);
                    }
                    if (enableStubProfiling)
                    { 
                        Nettention.Proud.BeforeRmiSummary s = new Nettention.Proud.BeforeRmiSummary();
                        s.rmiID = Common.RmiID_RequestRandomBattleCancel;
                        s.rmiName = RmiName_RequestRandomBattleCancel;
                        s.hostID = remote;
                        s.hostTag = hostTag;
                        BeforeRmiInvocation(s);
                    }
                    unchecked
                    {
                        uint __profilingStartTime = (uint)System.Environment.TickCount;
                        // Dispatched the same way as the other calls; nothing in this stub ties a
                        // cancel to an earlier register from the same remote.
                        bool __ret = RequestRandomBattleCancel(remote, rmiContext);
                        // if _ret is false, the function was not implemented.
                        if (!__ret)
                        {
                            core.ShowNotImplementedRmiWarning(RmiName_RequestRandomBattleCancel);
                        }
                        if (enableStubProfiling)
                        {
                            Nettention.Proud.AfterRmiSummary s = new Nettention.Proud.AfterRmiSummary();
                            s.rmiID = Common.RmiID_RequestRandomBattleCancel;
                            s.rmiName = RmiName_RequestRandomBattleCancel;
                            s.hostID = remote;
                            s.hostTag = hostTag;
                            s.elapsedTime = (uint)System.Environment.TickCount - __profilingStartTime;
                            AfterRmiInvocation(s);
                        }
                    }
                    return true;
                }
            // Carries no arguments.
            case Common.RmiID_RequestBattleGameReady:
                {
                    Nettention.Proud.RmiContext rmiContext = new Nettention.Proud.RmiContext();
                    rmiContext.sentFrom = pa.RemoteHostID;
                    rmiContext.relayed = pa.IsRelayed;
                    rmiContext.hostTag = hostTag; 

                    // P->S, C2S.RequestBattleGameReady
                    core.PostCheckReadMessage(__msg, RmiName_RequestBattleGameReady);
                    if (enableNotifyCallFromStub)
                    {
                        string __text = string.Empty;
                        // Empty trace text.
                        NotifyCallFromStub(Common.RmiID_RequestBattleGameReady, RmiName_RequestBattleGameReady, __text);
                    }
                    if (enableStubProfiling)
                    { 
                        Nettention.Proud.BeforeRmiSummary s = new Nettention.Proud.BeforeRmiSummary();
                        s.rmiID = Common.RmiID_RequestBattleGameReady;
                        s.rmiName = RmiName_RequestBattleGameReady;
                        s.hostID = remote;
                        s.hostTag = hostTag;
                        BeforeRmiInvocation(s);
                    }
                    unchecked
                    {
                        uint __profilingStartTime = (uint)System.Environment.TickCount;
                        // Only the sender and context reach the handler; the RMI ID alone tells it
                        // which readiness signal arrived.
                        bool __ret = RequestBattleGameReady(remote, rmiContext);
                        // if _ret is false, the function was not implemented.
                        if (!__ret)
                        {
                            core.ShowNotImplementedRmiWarning(RmiName_RequestBattleGameReady);
                        }
                        if (enableStubProfiling)
                        {
                            Nettention.Proud.AfterRmiSummary s = new Nettention.Proud.AfterRmiSummary();
                            s.rmiID = Common.RmiID_RequestBattleGameReady;
                            s.rmiName = RmiName_RequestBattleGameReady;
                            s.hostID = remote;
                            s.hostTag = hostTag;
                            s.elapsedTime = (uint)System.Environment.TickCount - __profilingStartTime;
                            AfterRmiInvocation(s);
                        }
                    }
                    return true;
                }
            // Carries no arguments, like RequestBattleGameReady, but it has its own ID and its own
            // handler field.
            case Common.RmiID_RequestBattleWebReady:
                {
                    Nettention.Proud.RmiContext rmiContext = new Nettention.Proud.RmiContext();
                    rmiContext.sentFrom = pa.RemoteHostID;
                    rmiContext.relayed = pa.IsRelayed;
                    rmiContext.hostTag = hostTag; 

                    // P->S, C2S.RequestBattleWebReady
                    core.PostCheckReadMessage(__msg, RmiName_RequestBattleWebReady);
                    if (enableNotifyCallFromStub)
                    {
                        string __text = string.Empty;
                        // Empty trace text.
                        NotifyCallFromStub(Common.RmiID_RequestBattleWebReady, RmiName_RequestBattleWebReady, __text);
                    }
                    if (enableStubProfiling)
                    { 
                        Nettention.Proud.BeforeRmiSummary s = new Nettention.Proud.BeforeRmiSummary();
                        s.rmiID = Common.RmiID_RequestBattleWebReady;
                        s.rmiName = RmiName_RequestBattleWebReady;
                        s.hostID = remote;
                        s.hostTag = hostTag;
                        BeforeRmiInvocation(s);
                    }
                    unchecked
                    {
                        uint __profilingStartTime = (uint)System.Environment.TickCount;
                        // Kept apart from RequestBattleGameReady only by its RMI ID; assigning one
                        // of the two fields does not affect the other.
                        bool __ret = RequestBattleWebReady(remote, rmiContext);
                        // if _ret is false, the function was not implemented.
                        if (!__ret)
                        {
                            core.ShowNotImplementedRmiWarning(RmiName_RequestBattleWebReady);
                        }
                        if (enableStubProfiling)
                        {
                            Nettention.Proud.AfterRmiSummary s = new Nettention.Proud.AfterRmiSummary();
                            s.rmiID = Common.RmiID_RequestBattleWebReady;
                            s.rmiName = RmiName_RequestBattleWebReady;
                            s.hostID = remote;
                            s.hostTag = hostTag;
                            s.elapsedTime = (uint)System.Environment.TickCount - __profilingStartTime;
                            AfterRmiInvocation(s);
                        }
                    }
                    return true;
                }
            // Carries no arguments.
            case Common.RmiID_RequestBattleResult:
                {
                    Nettention.Proud.RmiContext rmiContext = new Nettention.Proud.RmiContext();
                    rmiContext.sentFrom = pa.RemoteHostID;
                    rmiContext.relayed = pa.IsRelayed;
                    rmiContext.hostTag = hostTag; 

                    // P->S, C2S.RequestBattleResult
                    core.PostCheckReadMessage(__msg, RmiName_RequestBattleResult);
                    if (enableNotifyCallFromStub)
                    {
                        string __text = string.Empty;
                        // Empty trace text.
                        NotifyCallFromStub(Common.RmiID_RequestBattleResult, RmiName_RequestBattleResult, __text);
                    }
                    if (enableStubProfiling)
                    { 
                        Nettention.Proud.BeforeRmiSummary s = new Nettention.Proud.BeforeRmiSummary();
                        s.rmiID = Common.RmiID_RequestBattleResult;
                        s.rmiName = RmiName_RequestBattleResult;
                        s.hostID = remote;
                        s.hostTag = hostTag;
                        BeforeRmiInvocation(s);
                    }
                    unchecked
                    {
                        uint __profilingStartTime = (uint)System.Environment.TickCount;
                        // The handler gets no result data from this message; only the sender and
                        // context reach it.
                        bool __ret = RequestBattleResult(remote, rmiContext);
                        // if _ret is false, the function was not implemented.
                        if (!__ret)
                        {
                            core.ShowNotImplementedRmiWarning(RmiName_RequestBattleResult);
                        }
                        if (enableStubProfiling)
                        {
                            Nettention.Proud.AfterRmiSummary s = new Nettention.Proud.AfterRmiSummary();
                            s.rmiID = Common.RmiID_RequestBattleResult;
                            s.rmiName = RmiName_RequestBattleResult;
                            s.hostID = remote;
                            s.hostTag = hostTag;
                            s.elapsedTime = (uint)System.Environment.TickCount - __profilingStartTime;
                            AfterRmiInvocation(s);
                        }
                    }
                    return true;
                }
            // Carries one int, nRetCode.
            case Common.RmiID_RequestBattleLeaveOrRevenge:
                {
                    Nettention.Proud.RmiContext rmiContext = new Nettention.Proud.RmiContext();
                    rmiContext.sentFrom = pa.RemoteHostID;
                    rmiContext.relayed = pa.IsRelayed;
                    rmiContext.hostTag = hostTag; 

                    // P->S, C2S.RequestBattleLeaveOrRevenge
                    int nRetCode;Nettention.Proud.Marshaler.Read(__msg, out nRetCode);
					
					// Runs after the nRetCode read.
					core.PostCheckReadMessage(__msg, RmiName_RequestBattleLeaveOrRevenge);
                    if (enableNotifyCallFromStub)
                    {
                        string __text = string.Empty;
                        // Traces the code as its decimal text with a comma, for example 2 gives
                        // 2,.
                        __text +=nRetCode.ToString()+",";
                        NotifyCallFromStub(Common.RmiID_RequestBattleLeaveOrRevenge, RmiName_RequestBattleLeaveOrRevenge, __text);
                    }
                    if (enableStubProfiling)
                    { 
                        Nettention.Proud.BeforeRmiSummary s = new Nettention.Proud.BeforeRmiSummary();
                        s.rmiID = Common.RmiID_RequestBattleLeaveOrRevenge;
                        s.rmiName = RmiName_RequestBattleLeaveOrRevenge;
                        s.hostID = remote;
                        s.hostTag = hostTag;
                        BeforeRmiInvocation(s);
                    }
                    unchecked
                    {
                        uint __profilingStartTime = (uint)System.Environment.TickCount;
                        // nRetCode is passed on without any range check here; the handler decides
                        // what each value means.
                        bool __ret = RequestBattleLeaveOrRevenge(remote, rmiContext,nRetCode);
                        // if _ret is false, the function was not implemented.
                        if (!__ret)
                        {
                            core.ShowNotImplementedRmiWarning(RmiName_RequestBattleLeaveOrRevenge);
                        }
                        if (enableStubProfiling)
                        {
                            Nettention.Proud.AfterRmiSummary s = new Nettention.Proud.AfterRmiSummary();
                            s.rmiID = Common.RmiID_RequestBattleLeaveOrRevenge;
                            s.rmiName = RmiName_RequestBattleLeaveOrRevenge;
                            s.hostID = remote;
                            s.hostTag = hostTag;
                            s.elapsedTime = (uint)System.Environment.TickCount - __profilingStartTime;
                            AfterRmiInvocation(s);
                        }
                    }
                    return true;
                }
            // Carries one string, DstUserID.
            case Common.RmiID_RequestAppointBattle:
                {
                    Nettention.Proud.RmiContext rmiContext = new Nettention.Proud.RmiContext();
                    rmiContext.sentFrom = pa.RemoteHostID;
                    rmiContext.relayed = pa.IsRelayed;
                    rmiContext.hostTag = hostTag; 

                    // P->S, C2S.RequestAppointBattle
                    string DstUserID;Nettention.Proud.Marshaler.Read(__msg, out DstUserID);
					
					// Runs after the DstUserID read.
					core.PostCheckReadMessage(__msg, RmiName_RequestAppointBattle);
                    if (enableNotifyCallFromStub)
                    {
                        string __text = string.Empty;
                        // The target id is traced as read, followed by a comma.
                        __text +=DstUserID.ToString()+",";
                        NotifyCallFromStub(Common.RmiID_RequestAppointBattle, RmiName_RequestAppointBattle, __text);
                    }
                    if (enableStubProfiling)
                    { 
                        Nettention.Proud.BeforeRmiSummary s = new Nettention.Proud.BeforeRmiSummary();
                        s.rmiID = Common.RmiID_RequestAppointBattle;
                        s.rmiName = RmiName_RequestAppointBattle;
                        s.hostID = remote;
                        s.hostTag = hostTag;
                        BeforeRmiInvocation(s);
                    }
                    unchecked
                    {
                        uint __profilingStartTime = (uint)System.Environment.TickCount;
                        // The sender's own identity arrives as remote, while DstUserID names the
                        // other side, so the handler has both ends of the request.
                        bool __ret = RequestAppointBattle(remote, rmiContext,DstUserID);
                        // if _ret is false, the function was not implemented.
                        if (!__ret)
                        {
                            core.ShowNotImplementedRmiWarning(RmiName_RequestAppointBattle);
                        }
                        if (enableStubProfiling)
                        {
                            Nettention.Proud.AfterRmiSummary s = new Nettention.Proud.AfterRmiSummary();
                            s.rmiID = Common.RmiID_RequestAppointBattle;
                            s.rmiName = RmiName_RequestAppointBattle;
                            s.hostID = remote;
                            s.hostTag = hostTag;
                            s.elapsedTime = (uint)System.Environment.TickCount - __profilingStartTime;
                            AfterRmiInvocation(s);
                        }
                    }
                    return true;
                }
            // Carries DstUserID followed by bRetCode.
            case Common.RmiID_ResponseAppointBattle:
                {
                    Nettention.Proud.RmiContext rmiContext = new Nettention.Proud.RmiContext();
                    rmiContext.sentFrom = pa.RemoteHostID;
                    rmiContext.relayed = pa.IsRelayed;
                    rmiContext.hostTag = hostTag; 

                    // P->S, C2S.ResponseAppointBattle
                    string DstUserID;Nettention.Proud.Marshaler.Read(__msg, out DstUserID);
					// The bool is read after the string; a sender that writes them in the other
					// order would be decoded incorrectly.
					bool bRetCode;Nettention.Proud.Marshaler.Read(__msg, out bRetCode);
					
					// Runs after both reads.
					core.PostCheckReadMessage(__msg, RmiName_ResponseAppointBattle);
                    if (enableNotifyCallFromStub)
                    {
                        string __text = string.Empty;
                        __text +=DstUserID.ToString()+",";
                        // A bool traces as True or False, so target d1 with a true result gives
                        // d1,True,.
                        __text +=bRetCode.ToString()+",";
                        NotifyCallFromStub(Common.RmiID_ResponseAppointBattle, RmiName_ResponseAppointBattle, __text);
                    }
                    if (enableStubProfiling)
                    { 
                        Nettention.Proud.BeforeRmiSummary s = new Nettention.Proud.BeforeRmiSummary();
                        s.rmiID = Common.RmiID_ResponseAppointBattle;
                        s.rmiName = RmiName_ResponseAppointBattle;
                        s.hostID = remote;
                        s.hostTag = hostTag;
                        BeforeRmiInvocation(s);
                    }
                    unchecked
                    {
                        uint __profilingStartTime = (uint)System.Environment.TickCount;
                        // Handled through its own field, separate from RequestAppointBattle, even
                        // though both carry DstUserID.
                        bool __ret = ResponseAppointBattle(remote, rmiContext,DstUserID,bRetCode);
                        // if _ret is false, the function was not implemented.
                        if (!__ret)
                        {
                            core.ShowNotImplementedRmiWarning(RmiName_ResponseAppointBattle);
                        }
                        if (enableStubProfiling)
                        {
                            Nettention.Proud.AfterRmiSummary s = new Nettention.Proud.AfterRmiSummary();
                            s.rmiID = Common.RmiID_ResponseAppointBattle;
                            s.rmiName = RmiName_ResponseAppointBattle;
                            s.hostID = remote;
                            s.hostTag = hostTag;
                            s.elapsedTime = (uint)System.Environment.TickCount - __profilingStartTime;
                            AfterRmiInvocation(s);
                        }
                    }
                    return true;
                }
            // Carries no arguments.
            case Common.RmiID_RequestAppointBattleCancel:
                {
                    Nettention.Proud.RmiContext rmiContext = new Nettention.Proud.RmiContext();
                    rmiContext.sentFrom = pa.RemoteHostID;
                    rmiContext.relayed = pa.IsRelayed;
                    rmiContext.hostTag = hostTag; 

                    // P->S, C2S.RequestAppointBattleCancel
                    core.PostCheckReadMessage(__msg, RmiName_RequestAppointBattleCancel);
                    if (enableNotifyCallFromStub)
                    {
                        string __text = string.Empty;
                        // Empty trace text.
                        NotifyCallFromStub(Common.RmiID_RequestAppointBattleCancel, RmiName_RequestAppointBattleCancel, __text);
                    }
                    if (enableStubProfiling)
                    { 
                        Nettention.Proud.BeforeRmiSummary s = new Nettention.Proud.BeforeRmiSummary();
                        s.rmiID = Common.RmiID_RequestAppointBattleCancel;
                        s.rmiName = RmiName_RequestAppointBattleCancel;
                        s.hostID = remote;
                        s.hostTag = hostTag;
                        BeforeRmiInvocation(s);
                    }
                    unchecked
                    {
                        uint __profilingStartTime = (uint)System.Environment.TickCount;
                        // The handler gets only the sender and context; no target id is carried,
                        // unlike RequestAppointBattle.
                        bool __ret = RequestAppointBattleCancel(remote, rmiContext);
                        // if _ret is false, the function was not implemented.
                        if (!__ret)
                        {
                            core.ShowNotImplementedRmiWarning(RmiName_RequestAppointBattleCancel);
                        }
                        if (enableStubProfiling)
                        {
                            Nettention.Proud.AfterRmiSummary s = new Nettention.Proud.AfterRmiSummary();
                            s.rmiID = Common.RmiID_RequestAppointBattleCancel;
                            s.rmiName = RmiName_RequestAppointBattleCancel;
                            s.hostID = remote;
                            s.hostTag = hostTag;
                            s.elapsedTime = (uint)System.Environment.TickCount - __profilingStartTime;
                            AfterRmiInvocation(s);
                        }
                    }
                    return true;
                }
            // Carries one string, DstUserID.
            case Common.RmiID_RequestPlayerFind:
                {
                    Nettention.Proud.RmiContext rmiContext = new Nettention.Proud.RmiContext();
                    rmiContext.sentFrom = pa.RemoteHostID;
                    rmiContext.relayed = pa.IsRelayed;
                    rmiContext.hostTag = hostTag; 

                    // P->S, C2S.RequestPlayerFind
                    string DstUserID;Nettention.Proud.Marshaler.Read(__msg, out DstUserID);
					
					// Runs after the DstUserID read.
					core.PostCheckReadMessage(__msg, RmiName_RequestPlayerFind);
                    if (enableNotifyCallFromStub)
                    {
                        string __text = string.Empty;
                        // Traces the searched id followed by a comma.
                        __text +=DstUserID.ToString()+",";
                        NotifyCallFromStub(Common.RmiID_RequestPlayerFind, RmiName_RequestPlayerFind, __text);
                    }
                    if (enableStubProfiling)
                    { 
                        Nettention.Proud.BeforeRmiSummary s = new Nettention.Proud.BeforeRmiSummary();
                        s.rmiID = Common.RmiID_RequestPlayerFind;
                        s.rmiName = RmiName_RequestPlayerFind;
                        s.hostID = remote;
                        s.hostTag = hostTag;
                        BeforeRmiInvocation(s);
                    }
                    unchecked
                    {
                        uint __profilingStartTime = (uint)System.Environment.TickCount;
                        // DstUserID is passed through unchanged.
                        bool __ret = RequestPlayerFind(remote, rmiContext,DstUserID);
                        // if _ret is false, the function was not implemented.
                        if (!__ret)
                        {
                            core.ShowNotImplementedRmiWarning(RmiName_RequestPlayerFind);
                        }
                        if (enableStubProfiling)
                        {
                            Nettention.Proud.AfterRmiSummary s = new Nettention.Proud.AfterRmiSummary();
                            s.rmiID = Common.RmiID_RequestPlayerFind;
                            s.rmiName = RmiName_RequestPlayerFind;
                            s.hostID = remote;
                            s.hostTag = hostTag;
                            s.elapsedTime = (uint)System.Environment.TickCount - __profilingStartTime;
                            AfterRmiInvocation(s);
                        }
                    }
                    return true;
                }
            // Carries one int, nPlayerStatus. The Notify prefix makes no difference to dispatch,
            // which works exactly as for the Request calls.
            case Common.RmiID_NotifyChangeStatus:
                {
                    Nettention.Proud.RmiContext rmiContext = new Nettention.Proud.RmiContext();
                    rmiContext.sentFrom = pa.RemoteHostID;
                    rmiContext.relayed = pa.IsRelayed;
                    rmiContext.hostTag = hostTag; 

                    // P->S, C2S.NotifyChangeStatus
                    int nPlayerStatus;Nettention.Proud.Marshaler.Read(__msg, out nPlayerStatus);
					
					// Runs after the nPlayerStatus read.
					core.PostCheckReadMessage(__msg, RmiName_NotifyChangeStatus);
                    if (enableNotifyCallFromStub)
                    {
                        string __text = string.Empty;
                        // Traces the status as decimal text with a comma, for example 4 gives 4,.
                        __text +=nPlayerStatus.ToString()+",";
                        NotifyCallFromStub(Common.RmiID_NotifyChangeStatus, RmiName_NotifyChangeStatus, __text);
                    }
                    if (enableStubProfiling)
                    { 
                        Nettention.Proud.BeforeRmiSummary s = new Nettention.Proud.BeforeRmiSummary();
                        s.rmiID = Common.RmiID_NotifyChangeStatus;
                        s.rmiName = RmiName_NotifyChangeStatus;
                        s.hostID = remote;
                        s.hostTag = hostTag;
                        BeforeRmiInvocation(s);
                    }
                    unchecked
                    {
                        uint __profilingStartTime = (uint)System.Environment.TickCount;
                        // The status value reaches the handler unchanged, with no range check in
                        // this stub.
                        bool __ret = NotifyChangeStatus(remote, rmiContext,nPlayerStatus);
                        // if _ret is false, the function was not implemented.
                        if (!__ret)
                        {
                            core.ShowNotImplementedRmiWarning(RmiName_NotifyChangeStatus);
                        }
                        if (enableStubProfiling)
                        {
                            Nettention.Proud.AfterRmiSummary s = new Nettention.Proud.AfterRmiSummary();
                            s.rmiID = Common.RmiID_NotifyChangeStatus;
                            s.rmiName = RmiName_NotifyChangeStatus;
                            s.hostID = remote;
                            s.hostTag = hostTag;
                            s.elapsedTime = (uint)System.Environment.TickCount - __profilingStartTime;
                            AfterRmiInvocation(s);
                        }
                    }
                    return true;
                }
            // Carries nine ints, in the order nMatchingType, nLevel, GearCost, AvgGearCost,
            // TotalWin, TotalLose, WeekWin, WeekLose, CWinCount.
            case Common.RmiID_RequestRandomBattleRegister_New:
                {
                    Nettention.Proud.RmiContext rmiContext = new Nettention.Proud.RmiContext();
                    rmiContext.sentFrom = pa.RemoteHostID;
                    rmiContext.relayed = pa.IsRelayed;
                    rmiContext.hostTag = hostTag; 

                    // P->S, C2S.RequestRandomBattleRegister_New
                    int nMatchingType;Nettention.Proud.Marshaler.Read(__msg, out nMatchingType);
					// As with the eight-field variant, the reads follow wire order, and adding a
					// field anywhere but the end moves every later value.
					int nLevel;Nettention.Proud.Marshaler.Read(__msg, out nLevel);
					int GearCost;Nettention.Proud.Marshaler.Read(__msg, out GearCost);
					int AvgGearCost;Nettention.Proud.Marshaler.Read(__msg, out AvgGearCost);
					int TotalWin;Nettention.Proud.Marshaler.Read(__msg, out TotalWin);
					int TotalLose;Nettention.Proud.Marshaler.Read(__msg, out TotalLose);
					int WeekWin;Nettention.Proud.Marshaler.Read(__msg, out WeekWin);
					int WeekLose;Nettention.Proud.Marshaler.Read(__msg, out WeekLose);
					// CWinCount is the last field read. This variant carries it at the end,
					// whereas RequestRandomBattleRegister reads nCWinCount third.
					int CWinCount;Nettention.Proud.Marshaler.Read(__msg, out CWinCount);
					
					// Runs after the ninth read.
					core.PostCheckReadMessage(__msg, RmiName_RequestRandomBattleRegister_New);
                    if (enableNotifyCallFromStub)
                    {
                        string __text = string.Empty;
                        // The trace lists the nine values in read order, each followed by a comma.
                        __text +=nMatchingType.ToString()+",";
                        __text +=nLevel.ToString()+",";
                        __text +=GearCost.ToString()+",";
                        __text +=AvgGearCost.ToString()+",";
                        __text +=TotalWin.ToString()+",";
                        __text +=TotalLose.ToString()+",";
                        __text +=WeekWin.ToString()+",";
                        __text +=WeekLose.ToString()+",";
                        __text +=CWinCount.ToString()+",";
                        NotifyCallFromStub(Common.RmiID_RequestRandomBattleRegister_New, RmiName_RequestRandomBattleRegister_New, __text);
                    }
                    if (enableStubProfiling)
                    { 
                        Nettention.Proud.BeforeRmiSummary s = new Nettention.Proud.BeforeRmiSummary();
                        s.rmiID = Common.RmiID_RequestRandomBattleRegister_New;
                        s.rmiName = RmiName_RequestRandomBattleRegister_New;
                        s.hostID = remote;
                        s.hostTag = hostTag;
                        BeforeRmiInvocation(s);
                    }
                    unchecked
                    {
                        uint __profilingStartTime = (uint)System.Environment.TickCount;
                        // The eleven delegate parameters are the sender, the context and the nine
                        // ints, in read order.
                        bool __ret = RequestRandomBattleRegister_New(remote, rmiContext,nMatchingType,nLevel,GearCost,AvgGearCost,TotalWin,TotalLose,WeekWin,WeekLose,CWinCount);
                        // if _ret is false, the function was not implemented.
                        if (!__ret)
                        {
                            core.ShowNotImplementedRmiWarning(RmiName_RequestRandomBattleRegister_New);
                        }
                        if (enableStubProfiling)
                        {
                            Nettention.Proud.AfterRmiSummary s = new Nettention.Proud.AfterRmiSummary();
                            s.rmiID = Common.RmiID_RequestRandomBattleRegister_New;
                            s.rmiName = RmiName_RequestRandomBattleRegister_New;
                            s.hostID = remote;
                            s.hostTag = hostTag;
                            s.elapsedTime = (uint)System.Environment.TickCount - __profilingStartTime;
                            AfterRmiInvocation(s);
                        }
                    }
                    return true;
                }
            // Carries one string, userID, followed by five ints.
            case Common.RmiID_RequestRandomBattleChecker:
                {
                    Nettention.Proud.RmiContext rmiContext = new Nettention.Proud.RmiContext();
                    rmiContext.sentFrom = pa.RemoteHostID;
                    rmiContext.relayed = pa.IsRelayed;
                    rmiContext.hostTag = hostTag; 

                    // P->S, C2S.RequestRandomBattleChecker
                    string userID;Nettention.Proud.Marshaler.Read(__msg, out userID);
					// After the string come nVictory, nPlayTime, nLevel, nRank and nCheckMode,
					// read in that order.
					int nVictory;Nettention.Proud.Marshaler.Read(__msg, out nVictory);
					int nPlayTime;Nettention.Proud.Marshaler.Read(__msg, out nPlayTime);
					int nLevel;Nettention.Proud.Marshaler.Read(__msg, out nLevel);
					int nRank;Nettention.Proud.Marshaler.Read(__msg, out nRank);
					int nCheckMode;Nettention.Proud.Marshaler.Read(__msg, out nCheckMode);
					
					// Runs after the sixth and final read.
					core.PostCheckReadMessage(__msg, RmiName_RequestRandomBattleChecker);
                    if (enableNotifyCallFromStub)
                    {
                        string __text = string.Empty;
                        // Example trace: u1, 5, 300, 12, 2, 0 gives u1,5,300,12,2,0,.
                        __text +=userID.ToString()+",";
                        __text +=nVictory.ToString()+",";
                        __text +=nPlayTime.ToString()+",";
                        __text +=nLevel.ToString()+",";
                        __text +=nRank.ToString()+",";
                        __text +=nCheckMode.ToString()+",";
                        NotifyCallFromStub(Common.RmiID_RequestRandomBattleChecker, RmiName_RequestRandomBattleChecker, __text);
                    }
                    if (enableStubProfiling)
                    { 
                        Nettention.Proud.BeforeRmiSummary s = new Nettention.Proud.BeforeRmiSummary();
                        s.rmiID = Common.RmiID_RequestRandomBattleChecker;
                        s.rmiName = RmiName_RequestRandomBattleChecker;
                        s.hostID = remote;
                        s.hostTag = hostTag;
                        BeforeRmiInvocation(s);
                    }
                    unchecked
                    {
                        uint __profilingStartTime = (uint)System.Environment.TickCount;
                        // All six values reach the handler unchanged; nCheckMode is not looked at
                        // in this stub.
                        bool __ret = RequestRandomBattleChecker(remote, rmiContext,userID,nVictory,nPlayTime,nLevel,nRank,nCheckMode);
                        // if _ret is false, the function was not implemented.
                        if (!__ret)
                        {
                            core.ShowNotImplementedRmiWarning(RmiName_RequestRandomBattleChecker);
                        }
                        if (enableStubProfiling)
                        {
                            Nettention.Proud.AfterRmiSummary s = new Nettention.Proud.AfterRmiSummary();
                            s.rmiID = Common.RmiID_RequestRandomBattleChecker;
                            s.rmiName = RmiName_RequestRandomBattleChecker;
                            s.hostID = remote;
                            s.hostTag = hostTag;
                            s.elapsedTime = (uint)System.Environment.TickCount - __profilingStartTime;
                            AfterRmiInvocation(s);
                        }
                    }
                    return true;
                }
            // Carries two ints, nType and nValue.
            case Common.RmiID_RequestTypeGlobalMessage:
                {
                    Nettention.Proud.RmiContext rmiContext = new Nettention.Proud.RmiContext();
                    rmiContext.sentFrom = pa.RemoteHostID;
                    rmiContext.relayed = pa.IsRelayed;
                    rmiContext.hostTag = hostTag; 

                    // P->S, C2S.RequestTypeGlobalMessage
                    int nType;Nettention.Proud.Marshaler.Read(__msg, out nType);
					// nValue is read second, right after nType.
					int nValue;Nettention.Proud.Marshaler.Read(__msg, out nValue);
					
					// Runs after both reads.
					core.PostCheckReadMessage(__msg, RmiName_RequestTypeGlobalMessage);
                    if (enableNotifyCallFromStub)
                    {
                        string __text = string.Empty;
                        // Two values give two comma-terminated entries, for example 1 and 50 give
                        // 1,50,.
                        __text +=nType.ToString()+",";
                        __text +=nValue.ToString()+",";
                        NotifyCallFromStub(Common.RmiID_RequestTypeGlobalMessage, RmiName_RequestTypeGlobalMessage, __text);
                    }
                    if (enableStubProfiling)
                    { 
                        Nettention.Proud.BeforeRmiSummary s = new Nettention.Proud.BeforeRmiSummary();
                        s.rmiID = Common.RmiID_RequestTypeGlobalMessage;
                        s.rmiName = RmiName_RequestTypeGlobalMessage;
                        s.hostID = remote;
                        s.hostTag = hostTag;
                        BeforeRmiInvocation(s);
                    }
                    unchecked
                    {
                        uint __profilingStartTime = (uint)System.Environment.TickCount;
                        // Only nType and nValue reach the handler; there is no view type in this
                        // variant.
                        bool __ret = RequestTypeGlobalMessage(remote, rmiContext,nType,nValue);
                        // if _ret is false, the function was not implemented.
                        if (!__ret)
                        {
                            core.ShowNotImplementedRmiWarning(RmiName_RequestTypeGlobalMessage);
                        }
                        if (enableStubProfiling)
                        {
                            Nettention.Proud.AfterRmiSummary s = new Nettention.Proud.AfterRmiSummary();
                            s.rmiID = Common.RmiID_RequestTypeGlobalMessage;
                            s.rmiName = RmiName_RequestTypeGlobalMessage;
                            s.hostID = remote;
                            s.hostTag = hostTag;
                            s.elapsedTime = (uint)System.Environment.TickCount - __profilingStartTime;
                            AfterRmiInvocation(s);
                        }
                    }
                    return true;
                }
            // Carries nType, nValue and nViewType, in that order. It is the older two-int call
            // with a third int added at the end.
            case Common.RmiID_RequestTypeGlobalMessage_New:
                {
                    Nettention.Proud.RmiContext rmiContext = new Nettention.Proud.RmiContext();
                    rmiContext.sentFrom = pa.RemoteHostID;
                    rmiContext.relayed = pa.IsRelayed;
                    rmiContext.hostTag = hostTag; 

                    // P->S, C2S.RequestTypeGlobalMessage_New
                    int nType;Nettention.Proud.Marshaler.Read(__msg, out nType);
					// The first two reads match RequestTypeGlobalMessage, but the two calls have
					// distinct IDs, so their layouts never mix.
					int nValue;Nettention.Proud.Marshaler.Read(__msg, out nValue);
					// nViewType comes last, so the leading layout stays the same as the two-int
					// call.
					int nViewType;Nettention.Proud.Marshaler.Read(__msg, out nViewType);
					
					// Runs after the third read.
					core.PostCheckReadMessage(__msg, RmiName_RequestTypeGlobalMessage_New);
                    if (enableNotifyCallFromStub)
                    {
                        string __text = string.Empty;
                        // Three comma-terminated entries, for example 1, 50 and 2 give 1,50,2,.
                        __text +=nType.ToString()+",";
                        __text +=nValue.ToString()+",";
                        __text +=nViewType.ToString()+",";
                        NotifyCallFromStub(Common.RmiID_RequestTypeGlobalMessage_New, RmiName_RequestTypeGlobalMessage_New, __text);
                    }
                    if (enableStubProfiling)
                    { 
                        Nettention.Proud.BeforeRmiSummary s = new Nettention.Proud.BeforeRmiSummary();
                        s.rmiID = Common.RmiID_RequestTypeGlobalMessage_New;
                        s.rmiName = RmiName_RequestTypeGlobalMessage_New;
                        s.hostID = remote;
                        s.hostTag = hostTag;
                        BeforeRmiInvocation(s);
                    }
                    unchecked
                    {
                        uint __profilingStartTime = (uint)System.Environment.TickCount;
                        // The handler receives all three values unchanged.
                        bool __ret = RequestTypeGlobalMessage_New(remote, rmiContext,nType,nValue,nViewType);
                        // if _ret is false, the function was not implemented.
                        if (!__ret)
                        {
                            core.ShowNotImplementedRmiWarning(RmiName_RequestTypeGlobalMessage_New);
                        }
                        if (enableStubProfiling)
                        {
                            Nettention.Proud.AfterRmiSummary s = new Nettention.Proud.AfterRmiSummary();
                            s.rmiID = Common.RmiID_RequestTypeGlobalMessage_New;
                            s.rmiName = RmiName_RequestTypeGlobalMessage_New;
                            s.hostID = remote;
                            s.hostTag = hostTag;
                            s.elapsedTime = (uint)System.Environment.TickCount - __profilingStartTime;
                            AfterRmiInvocation(s);
                        }
                    }
                    return true;
                }
            }
            // Reached only when the ID decoded but matched no case. The offset is restored, so the
            // message is left as it was on entry, ID included.
            __msg.ReadOffset = __readOffset;
            // false here means this stub did not recognise the ID, which is different from a
            // handler returning false inside a matched case.
            return false;
        }

        /// <summary>
        /// The handled IDs are reported from Common rather than taken from the switch above. When a
        /// call is added or removed, both must be updated together.
        /// </summary>
        public override Nettention.Proud.RmiID[] GetRmiIDList
        {
            get
            {
                return Common.RmiIDList;
            }
        }

        /// <summary>
        /// The count also comes from Common and should equal the length of the list returned above.
        /// </summary>
        public override int GetRmiIDListCount
        {
            get
            {
                return Common.RmiIDListCount;
            }
        }
        /// <summary>
        /// The default handler returns false, so an unassigned call produces the not-implemented
        /// warning. Replace it by assigning a new delegate to the field. Using += instead keeps
        /// this default in the invocation list, and a multicast delegate returns the result of the
        /// last handler invoked.
        /// </summary>
        public ResponseEchoDelegate ResponseEcho = new ResponseEchoDelegate(
			(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext,int nRetCode) =>
		{
			// The function is not implemented. Updates the handler with a valid function. 
			return false;
		}
		);
        /// <summary>
        /// Default for the argument-free refresh call; any assigned handler should return true to
        /// suppress the not-implemented warning.
        /// </summary>
        public RequestRefreshStatusDelegate RequestRefreshStatus = new RequestRefreshStatusDelegate(
			(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext) =>
		{
			// The function is not implemented. Updates the handler with a valid function. 
			return false;
		}
		);
        /// <summary>
        /// Default for RequestLogon. Its replacement receives userID as read from the message and
        /// should return true once it has handled the call.
        /// </summary>
        public RequestLogonDelegate RequestLogon = new RequestLogonDelegate(
			(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext,string userID) =>
		{
			// The function is not implemented. Updates the handler with a valid function. 
			return false;
		}
		);
        /// <summary>
        /// Default for RequestMyInfo. Its replacement receives userID, userNickname and nLevel in
        /// read order.
        /// </summary>
        public RequestMyInfoDelegate RequestMyInfo = new RequestMyInfoDelegate(
			(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext,string userID,string userNickname,int nLevel) =>
		{
			// The function is not implemented. Updates the handler with a valid function. 
			return false;
		}
		);
        /// <summary>
        /// Default for the eight-int register call. The lambda's parameter list has to stay in step
        /// with RequestRandomBattleRegisterDelegate, or the field initializer will not compile.
        /// </summary>
        public RequestRandomBattleRegisterDelegate RequestRandomBattleRegister = new RequestRandomBattleRegisterDelegate(
			(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext,int nMatchingType,int nLevel,int nCWinCount,int nRegularLeagueGrade,int nLegion,int nGearCost,int nGearMinPer,int nGearMaxPer) =>
		{
			// The function is not implemented. Updates the handler with a valid function. 
			return false;
		}
		);
        /// <summary>
        /// Default for RequestRandomBattleMatching, which carries no arguments.
        /// </summary>
        public RequestRandomBattleMatchingDelegate RequestRandomBattleMatching = new RequestRandomBattleMatchingDelegate(
			(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext) =>
		{
			// The function is not implemented. Updates the handler with a valid function. 
			return false;
		}
		);
        /// <summary>
        /// Default for RequestRandomBattleCancel. Returning false here has no effect beyond the
        /// warning; the message is still reported as handled.
        /// </summary>
        public RequestRandomBattleCancelDelegate RequestRandomBattleCancel = new RequestRandomBattleCancelDelegate(
			(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext) =>
		{
			// The function is not implemented. Updates the handler with a valid function. 
			return false;
		}
		);
        /// <summary>
        /// Default for RequestBattleGameReady.
        /// </summary>
        public RequestBattleGameReadyDelegate RequestBattleGameReady = new RequestBattleGameReadyDelegate(
			(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext) =>
		{
			// The function is not implemented. Updates the handler with a valid function. 
			return false;
		}
		);
        /// <summary>
        /// Default for RequestBattleWebReady, set separately from RequestBattleGameReady.
        /// </summary>
        public RequestBattleWebReadyDelegate RequestBattleWebReady = new RequestBattleWebReadyDelegate(
			(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext) =>
		{
			// The function is not implemented. Updates the handler with a valid function. 
			return false;
		}
		);
        /// <summary>
        /// Default for RequestBattleResult, which carries no arguments.
        /// </summary>
        public RequestBattleResultDelegate RequestBattleResult = new RequestBattleResultDelegate(
			(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext) =>
		{
			// The function is not implemented. Updates the handler with a valid function. 
			return false;
		}
		);
        /// <summary>
        /// Default for RequestBattleLeaveOrRevenge. Its replacement receives the raw nRetCode.
        /// </summary>
        public RequestBattleLeaveOrRevengeDelegate RequestBattleLeaveOrRevenge = new RequestBattleLeaveOrRevengeDelegate(
			(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext,int nRetCode) =>
		{
			// The function is not implemented. Updates the handler with a valid function. 
			return false;
		}
		);
        /// <summary>
        /// Default for RequestAppointBattle. Its replacement receives the target DstUserID.
        /// </summary>
        public RequestAppointBattleDelegate RequestAppointBattle = new RequestAppointBattleDelegate(
			(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext,string DstUserID) =>
		{
			// The function is not implemented. Updates the handler with a valid function. 
			return false;
		}
		);
        /// <summary>
        /// Default for ResponseAppointBattle. Its replacement receives DstUserID and bRetCode.
        /// </summary>
        public ResponseAppointBattleDelegate ResponseAppointBattle = new ResponseAppointBattleDelegate(
			(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext,string DstUserID,bool bRetCode) =>
		{
			// The function is not implemented. Updates the handler with a valid function. 
			return false;
		}
		);
        /// <summary>
        /// Default for RequestAppointBattleCancel, which carries no arguments.
        /// </summary>
        public RequestAppointBattleCancelDelegate RequestAppointBattleCancel = new RequestAppointBattleCancelDelegate(
			(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext) =>
		{
			// The function is not implemented. Updates the handler with a valid function. 
			return false;
		}
		);
        /// <summary>
        /// Default for RequestPlayerFind. Its replacement receives the searched DstUserID.
        /// </summary>
        public RequestPlayerFindDelegate RequestPlayerFind = new RequestPlayerFindDelegate(
			(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext,string DstUserID) =>
		{
			// The function is not implemented. Updates the handler with a valid function. 
			return false;
		}
		);
        /// <summary>
        /// Default for NotifyChangeStatus. Its replacement receives nPlayerStatus.
        /// </summary>
        public NotifyChangeStatusDelegate NotifyChangeStatus = new NotifyChangeStatusDelegate(
			(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext,int nPlayerStatus) =>
		{
			// The function is not implemented. Updates the handler with a valid function. 
			return false;
		}
		);
        /// <summary>
        /// Default for the nine-int register call. Keeping it separate from
        /// RequestRandomBattleRegister lets an application implement either variant alone.
        /// </summary>
        public RequestRandomBattleRegister_NewDelegate RequestRandomBattleRegister_New = new RequestRandomBattleRegister_NewDelegate(
			(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext,int nMatchingType,int nLevel,int GearCost,int AvgGearCost,int TotalWin,int TotalLose,int WeekWin,int WeekLose,int CWinCount) =>
		{
			// The function is not implemented. Updates the handler with a valid function. 
			return false;
		}
		);
        /// <summary>
        /// Default for RequestRandomBattleChecker. Its replacement receives one string and five
        /// ints in read order.
        /// </summary>
        public RequestRandomBattleCheckerDelegate RequestRandomBattleChecker = new RequestRandomBattleCheckerDelegate(
			(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext,string userID,int nVictory,int nPlayTime,int nLevel,int nRank,int nCheckMode) =>
		{
			// The function is not implemented. Updates the handler with a valid function. 
			return false;
		}
		);
        /// <summary>
        /// Default for the two-int RequestTypeGlobalMessage.
        /// </summary>
        public RequestTypeGlobalMessageDelegate RequestTypeGlobalMessage = new RequestTypeGlobalMessageDelegate(
			(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext,int nType,int nValue) =>
		{
			// The function is not implemented. Updates the handler with a valid function. 
			return false;
		}
		);
        /// <summary>
        /// Default for the three-int RequestTypeGlobalMessage_New. If only the two-int field is
        /// assigned, messages sent with this ID still produce the not-implemented warning.
        /// </summary>
        public RequestTypeGlobalMessage_NewDelegate RequestTypeGlobalMessage_New = new RequestTypeGlobalMessage_NewDelegate(
			(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext,int nType,int nValue,int nViewType) =>
		{
			// The function is not implemented. Updates the handler with a valid function. 
			return false;
		}
		);
    }
}
