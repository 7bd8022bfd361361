/*
 * Runs the client side of a ProudNet session for a Unity battle game: once SocialManager reports a
 * login it connects to the P2P server, logs on, sends the user's info, registers for and polls
 * random-battle matching, and then trades battle events with the single matched peer through C2C
 * calls. InitializeNetClient binds every client, S2C and C2C callback before any connection
 * exists. Update pumps NetClient.FrameMove only while connected or connecting, so all callbacks
 * run on the main thread inside Update. RandomBattleTargetHostID and RandomBattleGroupID are set
 * when the peer joins the P2P group; the target addresses every outgoing C2C call and the group
 * filters leave events. Update also times the keep-hole ping, the peer-silence timeout and the
 * register timeout, and it throttles HP and machine-gun sends. Every step appends to
 * NetworkMessage, which OnGUI trims and draws.
 */
using UnityEngine;
using System.Collections;
using Nettention.Proud;
using C2S;
using S2C;

/// <summary>
/// Singleton component: Awake stores the instance that woke last in StaticInstance and keeps its
/// GameObject across scene loads, so one NetClient and its connection outlive scene changes.
/// </summary>
public class NetworkManager : MonoBehaviour
{
    public GameManager GameManager;

    /// <summary>
    /// Gates every guarded append to NetworkMessage; SetupServerInformations turns it off when
    /// AssetBundleManager hides the debug log menu.
    /// </summary>
    bool EnableNetworkMessage = true;
    /// <summary>
    /// Gates the FPS, resolution, target-server and connection-status header that OnGUI builds each
    /// frame.
    /// </summary>
    bool DisplayBasicInfo = true;

    /// <summary>
    /// Running text log; OnGUI keeps only the last GameManager.LogNewLineLimit lines and puts this
    /// same header back after each trim.
    /// </summary>
    public string NetworkMessage = "[Network Message]\n";

    // Server와의 연결 여부 플래그
    bool IsServerRelayed;
    /// <summary>
    /// True from a Connect call that started an attempt until OnJoinServerComplete or
    /// DisconnectServer runs. While it or IsServerConnecting is set, ConnectServer returns early
    /// and Update pumps FrameMove instead of reconnecting.
    /// </summary>
    bool IsTryingToConnectToServer;
    /// <summary>
    /// Set only when OnJoinServerComplete reports ErrorType.Ok and cleared by DisconnectServer,
    /// which lets the next Update reconnect if the user is still logged in.
    /// </summary>
    public bool IsServerConnecting;
    /// <summary>
    /// Set by OnResponseMyInfo, the last step of the connect, logon and info sequence; cleared on
    /// every disconnect.
    /// </summary>
    public bool IsServerJoinProcessComplete;

    /// <summary>
    /// Toggled by the Network Log dev-menu button; when true, OnGUI appends the user IP and the
    /// whole NetworkMessage to the overlay.
    /// </summary>
    bool DisplayNetworkMessage;

    //옵션 메뉴의 취소로 인한 랜덤배틀 매칭 취소로 계속 멈춰있는 베틀하기 버튼 해제 요청 플래그
    bool bRequestRBRegisterCancelAndGoMainUI;

    // Proud Net Client SDK 핵심 객체
    NetClient NetClient = new NetClient();

    // C2C(Client to Client - P2P Network Call) Remote Method Invocation (RMI) Protocol 객체
    C2C.Proxy C2CProxy = new C2C.Proxy();

    // C2S(Client to Server) RMI Protocol 객체
    C2S.Proxy C2SProxy = new C2S.Proxy();

    // C2C Remote Method Invocation (RMI) Protocol 객체
    C2C.Stub C2CStub = new C2C.Stub();

    // S2C(Server To Client) RMI Protocol 객체
    S2C.Stub S2CStub = new S2C.Stub();

    // Server와의 접속 시도 시간 체크 관련 변수 - 처음 로딩시, 로비에서, 취소 된 경우 등 모든 Server접속시
    float LimitTimeToTryToConnectToServer = 3.0f;
    float ElapsedTimeToTryToConnectToServer;

    // 서버 연결 기본 정보
    string WebProtocolVersion_ = "13052201";
    /// <summary>
    /// Sent as connectParam.protocolVersion in ConnectServer; SetupServerInformations assigns the
    /// same value again when AssetBundleManager is present.
    /// </summary>
    System.Guid P2PProtocolVersion_ = new System.Guid("{0xbe99ab1c,0xe797,0x4f1b,{0xaa,0xac,0x7b,0x17,0x73,0x8f,0xff,0xad}}");
    /// <summary>
    /// Copied from AssetBundleManager in SetupServerInformations and left null when that manager
    /// does not exist yet.
    /// </summary>
    string WebServerURL_;

    // P2P 네트워크 서버 기본 정보
    ushort P2PServerPort_ = 10001;

    /// <summary>
    /// Parsed from the host part of P2PServerURL, and overwritten by OnResponseGateLogonResult with
    /// the game server address used by the next ConnectServer.
    /// </summary>
    string P2PServerIP_;

    //랜덤배틀 매칭재요청 관련 변수
    bool IsRequestingRandomBattleMatching;
    /// <summary>
    /// Seconds between matching polls. RequestingRandomBattleMatching sends a poll once more than
    /// this has passed and no earlier poll is awaiting its answer.
    /// </summary>
    float CycleTimeForRequestingRandomBattleMatching = 1.0f;
    float ElapsedTimeForRequestingRandomBattleMatching;
    /// <summary>
    /// Set when a poll is sent and cleared when OnResponseRandomBattleMatching or
    /// OnResponseRandomBattleRegister arrives, so at most one poll is in flight.
    /// </summary>
    bool IsWaitingRandomBattleMatchingResult;

    //AOS전 복수품 배틀투표 대기 리밋 타임
    bool RequestRandomBattleRegisterTry;
    /// <summary>
    /// Public flag that starts the per-second KeepHole send to the peer and the silence check in
    /// Update. It is set when the peer joins or a revenge match restarts, and cleared on leave,
    /// cancel, result or timeout.
    /// </summary>
    public bool IsNeedKeepHole;
    /// <summary>
    /// Seconds Update waits after RequestRandomBattleRegister for OnResponseRandomBattleRegister
    /// before calling DisconnectServer.
    /// </summary>
    float RequestRandomBattleRegisterTryLimitTime = 10.0f;
    /// <summary>
    /// Advanced only while RequestRandomBattleRegisterTry is set and the client is connected or
    /// connecting; reset by each register request and after a timeout.
    /// </summary>
    float RequestRandomBattleRegisterTryElapasedTime;

    //랜덤배틀 매칭에 대한 서버 응답 정보
    int RandomBattleRoomIdx;
    int RandomBattleRoomPosition;

    /// <summary>
    /// True only when OnResponseRandomBattleMatching reports position 0; cleared at the start of
    /// every register request.
    /// </summary>
    public bool IsRandomBattleRoomMaster;

    /// <summary>
    /// Cleared at each register request; while it is true, a register answer of 2 leaves the
    /// current UI in place instead of returning to the lobby.
    /// </summary>
    public bool IsAlternativeNPCBattle;

    public bool IsBossNPCBattle;

    /// <summary>
    /// Destination of every C2C send. It is set from OnP2PMemberJoin and set to 0 by register,
    /// cancel and the matching peer's leave.
    /// </summary>
    HostID RandomBattleTargetHostID;
    /// <summary>
    /// P2P group of the current match; OnP2PMemberLeave ignores leave events from any other group.
    /// </summary>
    HostID RandomBattleGroupID;

    //랜덤배틀 KeepHole 상대방에게 내 정보 보내기
    float KeepHoleCycle = 1.0f;
    /// <summary>
    /// Time since the last KeepHole send. Update sends again once it exceeds KeepHoleCycle, so with
    /// a 1 s cycle roughly one ping leaves per second.
    /// </summary>
    float KeepHoleElapsedTime;

    //랜덤배틀 KeepHole 때 상대방에게서 OnKeepHole이 오는지 체크
    float OnKeepHoleCheckCycleRatio = 3.0f;
    /// <summary>
    /// Time since the peer's last KeepHole arrived. OnKeepHole resets it, and beyond KeepHoleCycle
    /// times OnKeepHoleCheckCycleRatio (1 × 3 = 3 s) the peer counts as missing.
    /// </summary>
    float ElapsedTimeFromLastOnKeepHole;

    //랜덤배틀 KeepHole 상대방이 이상하면 일정 시간 뒤 종료
    float OnKeepHoleMissingLimitTime = 60.0f;
    /// <summary>
    /// Sums only the frames spent past that 3 s threshold, for the OnGUI readout; the battle ends
    /// when total silence passes 60 + 3 = 63 s.
    /// </summary>
    float OnKeepHoleMissingTime_;
    public float OnKeepHoleMissingTime { get { return OnKeepHoleMissingTime_; } }

    /// <summary>
    /// Set by Update when the peer has been silent past the threshold, and cleared by OnKeepHole or
    /// when keep-hole is off. OnNotifyBattleResult reads it to report an abnormal enemy end.
    /// </summary>
    bool IsMissingOnKeepHole_;
    public bool IsMissingOnKeepHole { get { return IsMissingOnKeepHole_; } }

    //자동 로그인 정보 보낼 때 서버와 클라이언트 MacAddress 비교
    string MacAddress_ = "Unknown";

    //상대방에게 받는 데미지
    float DamageNotifyCycle = 0.3f;
    /// <summary>
    /// Starts at 10, above the 0.3 s cycle, so the first HP change after start goes out on the next
    /// pumped frame with no wait.
    /// </summary>
    float DamageNotifyElapsedTime = 10.0f;
    /// <summary>
    /// Pending flag for the throttled HP send; NotifyCurrentHP sets it and Update clears it after
    /// sending.
    /// </summary>
    bool IsNeedToNotifyDamage;
    /// <summary>
    /// Latest HP passed to NotifyCurrentHP. Later calls within a cycle overwrite it, so HP values
    /// 900, 850 and 800 in one 0.3 s window go out as a single send of 800.
    /// </summary>
    int DamageValueForNotify;

    //상대방이 터렛 발사했다는걸 알려주기 - 기관포의 경우 0.3초 간격으로 io
    float TurretNotifyCycle = 0.3f;
    /// <summary>
    /// Starts at 10 for the same reason as DamageNotifyElapsedTime: the first fire state is sent
    /// without waiting a cycle.
    /// </summary>
    float TurretNotifyElapsedTime = 10.0f;
    bool IsNeedToNotifyTurret;
    /// <summary>
    /// Last requested machine-gun state; a start followed by an end within one window sends only
    /// the end.
    /// </summary>
    bool IsTurretFiring;

    //선정성을 위해 수정하니 Inspector상에서 변경 할 수 있도록 한다.
    public string AppointBattleMachingPlayerId = string.Empty;
    public string AppointBattleMachingPlayerNick = string.Empty;

    /// <summary>
    /// Filled from OnResponsePlayerFind with the server address and port that the reply carries.
    /// </summary>
    public string MachingPlayerServer = string.Empty;
    public int MachingPlayerPort = 0;

    /// <summary>
    /// Normal-end flags that OnNotifyBattleResult hands to GameOver. OnNotifyBattleStart resets
    /// both to true and RequestBattleResult overwrites them.
    /// </summary>
    bool PlayerNormalEnd = true;
    bool EnemyNormalEnd = true;

    public string WebServerURL
    {
        get { return WebServerURL_; }
    }

    public string WebProtocolVersion
    {
        get { return WebProtocolVersion_; }
    }

    public System.Guid P2PProtocolVersion
    {
        get { return P2PProtocolVersion_; }
    }

    /// <summary>
    /// Written by OnResponseGateLogonResult so the next ConnectServer targets the game server named
    /// in that reply.
    /// </summary>
    public string P2PServerIP
    {
        get { return P2PServerIP_; }
        set { P2PServerIP_ = value; }
    }

    public ushort P2PServerPort
    {
        get { return P2PServerPort_; }
        set { P2PServerPort_ = value; }
    }

    public string MacAddress
    {
        get
        {
            return MacAddress_;
        }
        // Setting the value also appends it to NetworkMessage when logging is enabled.
        set
        {
            MacAddress_ = value;
            if (EnableNetworkMessage)
            {
                NetworkMessage += "MacAddress : ";
                NetworkMessage += MacAddress;
                NetworkMessage += "\n";
            }
        }
    }

    /// <summary>
    /// Holds the component that ran Awake last; Instance returns null until some Awake has run.
    /// </summary>
    static NetworkManager StaticInstance = null;
    public static NetworkManager Instance { get { return StaticInstance; } }

    // Use this for initialization
    void Awake()
    {
        StaticInstance = this;
        // Keeps this object, and with it the NetClient and its connection, alive across scene
        // loads.
        DontDestroyOnLoad(gameObject);

        // Runs in Awake so the server IP and port are set before Start binds handlers and before
        // the first Update can call ConnectServer.
        SetupServerInformations();
    }

    void Start()
    {
        // Unity runs Start before the first Update, so every handler is attached before
        // ConnectServer can start a connection.
        InitializeNetClient();
    }

    //AssetBundleManager 에서 만들어지는 MacAddress 정보를 가져온 뒤 UpdateMacAddress()함수를 작동 할 수 없어 변경
    void UpdateMacAddress()
    {
    }

    /// <summary>
    /// Resolves a host name through a blocking DNS lookup and returns the first address as text. It
    /// returns "Unknown Domain" when the lookup yields no addresses, and exceptions thrown by the
    /// lookup reach the caller.
    /// </summary>
    string GetIPAddressFromDomain(string domain)
    {
        string address = "Unknown Domain";
        System.Net.IPHostEntry phe = System.Net.Dns.GetHostEntry(domain);
        if (phe.AddressList.Length > 0)
        {
            address = phe.AddressList[0].ToString();
        }

        if (EnableNetworkMessage)
        {
            NetworkMessage += "GetIPAddressFromDomain( ";
            NetworkMessage += domain;
            NetworkMessage += " ) -> ";
            NetworkMessage += address;
            NetworkMessage += "\n";
        }

        return address;
    }

    void SetupServerInformations()
    {
        // Hiding the debug log menu also turns off the basic-info header, log collection and the
        // log view.
        if (AssetBundleManager.Instance != null && AssetBundleManager.Instance.HideLogMenuForDebug)
        {
            DisplayBasicInfo = false;
            EnableNetworkMessage = false;
            DisplayNetworkMessage = false;
        }

        if (AssetBundleManager.Instance != null)
        {
            WebServerURL_ = AssetBundleManager.Instance.WebServerURL;
            P2PProtocolVersion_ = new System.Guid("{0xbe99ab1c,0xe797,0x4f1b,{0xaa,0xac,0x7b,0x17,0x73,0x8f,0xff,0xad}}");

            // A URL without a colon leaves the IP and port untouched, so the IP stays null unless
            // OnResponseGateLogonResult later supplies one.
            if (AssetBundleManager.Instance.P2PServerURL.Contains(":"))
            {
                string[] URLtok =
                    AssetBundleManager.Instance.P2PServerURL.Split(":".ToCharArray());
                // For "host:10001" the split gives ["host", "10001"], so the IP becomes "host" and
                // the port 10001; any parts after the second are ignored.
                if (URLtok.Length >= 2)
                {
                    P2PServerIP_ = URLtok[0];

                    int value = 0;
                    // A port that is not a number keeps the default 10001; a number above 65535
                    // wraps in the ushort cast, so 70000 becomes 4464.
                    if (int.TryParse(URLtok[1], out value))
                    {
                        P2PServerPort_ = (ushort)value;
                    }
                }
            }
        }

        LogManager.ShowLog("NetworkManager :: WebServerURL_ : " + WebServerURL_);
        LogManager.ShowLog("NetworkManager :: P2PServerIP_ : " + P2PServerIP_);
    }

    // Update is called once per frame
    void Update()
    {

        // While connected or connecting, this branch runs the timers and pumps network events.
        // Otherwise a logged-in user triggers a connect attempt each frame until one starts.
        if (IsServerConnecting || IsTryingToConnectToServer)
        {
            //코루틴으로는 무슨 문제의 여지가 있었는데 이렇게 하니 되었다.
            if (RequestRandomBattleRegisterTry)
            {
                // Counts only frames in which the client is connected or connecting, because it
                // sits inside that branch.
                RequestRandomBattleRegisterTryElapasedTime += Time.deltaTime;
                if (RequestRandomBattleRegisterTryElapasedTime > RequestRandomBattleRegisterTryLimitTime)
                {
                    // DisconnectServer also clears RequestRandomBattleRegisterTry and matching
                    // polling, so this timer stops; the next Update reconnects if the user is
                    // still logged in.
                    DisconnectServer();

                    RequestRandomBattleRegisterTryElapasedTime = 0f;
                }
            }

            if (IsRequestingRandomBattleMatching)
            {
                // Polls only while a register answer of 1 keeps IsRequestingRandomBattleMatching
                // set.
                RequestingRandomBattleMatching();
            }

            if (IsNeedKeepHole)
            {
                KeepHoleElapsedTime += Time.deltaTime;
                // Resetting to 0 rather than subtracting the cycle makes the spacing a little over
                // one cycle, depending on frame time.
                if (KeepHoleElapsedTime > KeepHoleCycle)
                {
                    KeepHole();

                    KeepHoleElapsedTime = 0f;
                }

                ElapsedTimeFromLastOnKeepHole += Time.deltaTime;
                // With the defaults this fires after 3 s without an OnKeepHole from the peer.
                if (ElapsedTimeFromLastOnKeepHole > KeepHoleCycle * OnKeepHoleCheckCycleRatio)
                {
                    IsMissingOnKeepHole_ = true;
                    // Adds frame time only past the threshold, so after 10 s of silence the
                    // readout shows about 7 s.
                    OnKeepHoleMissingTime_ += Time.deltaTime;
                    // The end condition is 63 s of silence: the 60 s limit plus the 3 s threshold.
                    if (ElapsedTimeFromLastOnKeepHole > OnKeepHoleMissingLimitTime + KeepHoleCycle * OnKeepHoleCheckCycleRatio)
                    {
                        // Cleared first so this end path runs only once; the next frame takes the
                        // else branch and clears IsMissingOnKeepHole_.
                        IsNeedKeepHole = false;

                        // With a live server connection the battle ends through GameOver; without
                        // one, the end info is saved and the server-access popup is shown instead.
                        if (IsServerConnecting)
                        {
                            GameManager.Instance.GameOver(true, true, false);
                        }
                        else
                        {
                            GameManager.Instance.SaveGameEndInfo(false);
                            GameManager.Instance.ShowServerAccessDiablePopupMessagebyServerManager();
                        }
                    }
                }
            }
            else
            {
                // Without keep-hole the peer is never reported missing, so a stale flag cannot
                // reach OnNotifyBattleResult.
                IsMissingOnKeepHole_ = false;
            }

            // A cycle of 0 or below turns throttling off here, and NotifyCurrentHP then sends at
            // once.
            if (DamageNotifyCycle > 0)
            {
                // Stops counting once the cycle is reached, so an idle timer stays near the cycle
                // instead of growing without limit.
                if (DamageNotifyElapsedTime < DamageNotifyCycle)
                {
                    DamageNotifyElapsedTime += Time.deltaTime;
                }

                if (IsNeedToNotifyDamage)
                {
                    // Sends on the first frame the timer reaches the cycle, then restarts the
                    // timer, so HP goes out at most once per 0.3 s.
                    if (DamageNotifyElapsedTime >= DamageNotifyCycle)
                    {
                        if (EnableNetworkMessage)
                        {
                            NetworkMessage += "C2CProxy.NotifyCurrentHP( ";
                            NetworkMessage += DamageValueForNotify.ToString();
                            NetworkMessage += " )\n";
                        }
                        C2CProxy.NotifyCurrentHP(RandomBattleTargetHostID, RmiContext.FastEncryptedReliableSend, DamageValueForNotify);

                        DamageNotifyElapsedTime = 0;
                        IsNeedToNotifyDamage = false;
                    }
                }
            }

            if (TurretNotifyCycle > 0)
            {
                if (TurretNotifyElapsedTime < TurretNotifyCycle)
                {
                    TurretNotifyElapsedTime += Time.deltaTime;
                }

                if (IsNeedToNotifyTurret)
                {
                    // Uses strictly greater, unlike the HP check, and restarts the timer after
                    // sending, which limits fire-state sends to one per window.
                    if (TurretNotifyElapsedTime > TurretNotifyCycle)
                    {
                        // Sends whichever state was requested last, so only the latest start or
                        // end reaches the peer.
                        if (IsTurretFiring)
                        {
                            if (EnableNetworkMessage)
                            {
                                NetworkMessage += "C2CProxy.NotifyMachineGunFireStart()\n";
                            }

                            C2CProxy.NotifyMachineGunFireStart(RandomBattleTargetHostID, RmiContext.FastEncryptedReliableSend);
                        }
                        else
                        {
                            if (EnableNetworkMessage)
                            {
                                NetworkMessage += "C2CProxy.NotifyMachineGunFireEnd()\n";
                            }

                            C2CProxy.NotifyMachineGunFireEnd(RandomBattleTargetHostID, RmiContext.FastEncryptedReliableSend);
                        }

                        TurretNotifyElapsedTime = 0;
                        IsNeedToNotifyTurret = false;
                    }
                }
            }

            //서버 이벤트 처리는 이곳에서.
            NetClient.FrameMove();
        }
        else
        {
            // ConnectServer returns at once while an attempt is running, so calling it every frame
            // starts only one attempt.
            if (SocialManager.Instance.IsLoginState)
            {
                ConnectServer();
            }
        }

        // RequestRBRegisterCancelAndGoMainUIbyServerManager only raises this flag, so the cancel
        // and UI work runs here in the next Update.
        if (bRequestRBRegisterCancelAndGoMainUI)
        {
            bRequestRBRegisterCancelAndGoMainUI = false;
            RequestRBRegisterCancelAndGoMainUI();
        }

        // Counts leaves during a multiplayer game in OnLeaveServer and falls back to 0 once it
        // passes 3.
        if (OnLeaveServerCount > 3)
        {
            OnLeaveServerCount = 0;
        }
    }
    int OnLeaveServerCount;
    /// <summary>
    /// Draws an optional dev button and a text overlay on each GUI event; the overlay text is
    /// rebuilt from scratch on every call and drawn twice for a shadow effect.
    /// </summary>
    void OnGUI()
    {
        if (GameManager.Instance.DisplayLogMenuButton)
        {
            // Sits in the third dev-menu slot, two button spaces below the base position.
            Rect Position = new Rect(GameManager.DevMenuBasePosX,
                GameManager.DevMenuBasePosY + 2 * GameManager.DevMenuButtonSpace,
                GameManager.DevMenuButtonWidth, GameManager.DevMenuButtonHeight);

            if (GUI.Button(Position, "Network Log"))
            {
                DisplayNetworkMessage = !DisplayNetworkMessage;
            }
        }

        // Nothing is built or drawn when all three display flags are off.
        if (DisplayBasicInfo || EnableNetworkMessage || DisplayNetworkMessage)
        {
            string message = string.Empty;
            if (DisplayBasicInfo)
            {
                int fps = 0;
                // A frame time of 0.016 s gives 1 / 0.016 = 62.5, truncated to 62; a frame time of
                // 0 skips the division and shows 0.
                if (Time.deltaTime > 0)
                {
                    fps = (int)(1 / Time.deltaTime);
                }
                message += fps.ToString();
                message += " FPS( ";
                message += Screen.width.ToString();
                message += " x ";
                message += Screen.height.ToString();
                message += " ) : ";

                if (AssetBundleManager.Instance != null)
                {
                    switch (AssetBundleManager.Instance.TargetServer)
                    {
                        // An unlisted target value falls through to the alpha label, the same text
                        // used when AssetBundleManager is missing.
                        default:
                        case ReleaseTargetServer.ALPHA_SERVER:
                            message += "Alpha Server - ";
                            break;
                        case ReleaseTargetServer.BETA_SERVER:
                            message += "Beta Server - ";
                            break;
                        case ReleaseTargetServer.REAL_SERVER:
                            message += "Real Server - ";
                            break;
                        case ReleaseTargetServer.APPLE_REVIEW_SERVER:
                            message += "Apple Review Server - ";
                            break;
                    }
                }
                else
                {
                    message += "Alpha Server - ";
                }

                // Status precedence: connected, then not logged in, then attempting, then waiting
                // for the next Update to start an attempt.
                if (IsServerConnecting)
                {
                    message += "P2P Server Connected.\n";
                }
                else
                {
                    if (SocialManager.Instance.IsLoginState == false)
                    {
                        message += "NOT Login State.\n";
                    }
                    else if (IsTryingToConnectToServer)
                    {
                        message += "Trying to Connect to P2P Server...\n";
                    }
                    else
                    {
                        message += "It will Try to Connect to P2P Server Soon.\n";
                    }
                }

                // Shown only while keep-hole runs; the value grows only once the peer has been
                // silent past the check threshold.
                if (IsNeedKeepHole)
                {
                    message += "OnKeepHoleMissingTime: ";
                    message += OnKeepHoleMissingTime_.ToString();
                    message += " sec\n";
                }
            }

            if (EnableNetworkMessage)
            {
                //지나치게 길어지면 잘라낸다.
                System.Collections.Generic.List<int> listIndex = new System.Collections.Generic.List<int>();
                // Records the index of every newline, the header's own included, so the log can be
                // cut at a line boundary.
                int lineIndex = NetworkMessage.IndexOf('\n', 0);
                while (lineIndex != -1)
                {
                    listIndex.Add(lineIndex);
                    lineIndex = NetworkMessage.IndexOf('\n', lineIndex + 1);
                }

                if (listIndex.Count > GameManager.LogNewLineLimit)
                {
                    // With a limit of 100 and 120 newlines this picks the 21st newline; removing
                    // through it leaves 99 lines, and the re-added header makes 100.
                    int beginIndex = listIndex[listIndex.Count - GameManager.LogNewLineLimit];
                    // Trimming runs only while EnableNetworkMessage is on, the same flag that
                    // gates most appends.
                    NetworkMessage = "[Network Message]\n" + NetworkMessage.Remove(0, beginIndex + 1);
                }

                if (DisplayNetworkMessage)
                {
                    // Uses the legacy Network.player API to show the device's own IP.
                    message += "User IP : ";
                    message += Network.player.ipAddress;
                    message += "\n";

                    message += NetworkMessage;
                }
            }

            // Set by OnNotifyCurrentHP: 1 when the last peer HP message came relayed through the
            // server, 2 when it came directly; 0 adds nothing.
            if (rmiContext_relayed == 1)
                message += "_Relay";
            else if (rmiContext_relayed == 2)
                message += "_P2P";
            // Draws the shadow copy 2 px to the right first, then the main text on top of it.
            GUI.Label(new Rect(12, 10,
                                Screen.width - 18, Screen.height - 20), message, ShadowTextStyle);

            GUI.Label(new Rect(10, 10,
                                Screen.width - 20, Screen.height - 20), message, TextStyle);
        }
    }

    /// <summary>
    /// Inspector-assigned styles for the overlay text and its shadow.
    /// </summary>
    public GUIStyle TextStyle;
    public GUIStyle ShadowTextStyle;

    /// <summary>
    /// Called from Update each frame; it sends RequestRandomBattleMatching once the poll timer
    /// passes the 1 s cycle and no earlier poll is awaiting its answer.
    /// </summary>
    void RequestingRandomBattleMatching()
    {
        if (IsRequestingRandomBattleMatching)
        {
            ElapsedTimeForRequestingRandomBattleMatching += Time.deltaTime;
            // The timer is reset only when a poll is actually sent, so while an answer is pending
            // the next poll goes out on the first frame after the answer arrives.
            if (ElapsedTimeForRequestingRandomBattleMatching > CycleTimeForRequestingRandomBattleMatching)
            {
                if (IsWaitingRandomBattleMatchingResult == false)
                {
                    RequestRandomBattleMatching();

                    ElapsedTimeForRequestingRandomBattleMatching = 0;
                }
            }
        }
    }

    /// <summary>
    /// Binds every NetClient event, S2C reply and C2C message to its handler and attaches the
    /// proxies and stubs; Start calls it once, before any connect.
    /// </summary>
    void InitializeNetClient()
    {
        // These four drive connection state: the join result, loss of the server, and a peer
        // joining or leaving the match's P2P group.
        NetClient.JoinServerCompleteHandler = OnJoinServerComplete;
        NetClient.LeaveServerHandler = OnLeaveServer;
        NetClient.P2PMemberJoinHandler = OnP2PMemberJoin;
        NetClient.P2PMemberLeaveHandler = OnP2PMemberLeave;

        // Diagnostic callbacks; each only appends to NetworkMessage.
        NetClient.ErrorHandler = OnError;
        NetClient.WarningHandler = OnWarning;
        NetClient.InformationHandler = OnInformation;
        NetClient.ExceptionHandler = OnException;

        // Messages from the server; their handlers run during FrameMove in Update.
        S2CStub.ResponseLogon = OnResponseLogon;
        S2CStub.ResponseMyInfo = OnResponseMyInfo;
        S2CStub.ResponseRandomBattleRegister = OnResponseRandomBattleRegister;
        S2CStub.ResponseRandomBattleMatching = OnResponseRandomBattleMatching;
        S2CStub.ResponseGateLogonResult = OnResponseGateLogonResult;
        S2CStub.RequestAppointBattle = OnRequestAppointBattle;
        S2CStub.ResponsePlayerFind = OnResponsePlayerFind;
        S2CStub.ResponseAppointBattle = OnResponseAppointBattle;
        S2CStub.ResponseAppointBattleCancel = OnResponseAppointBattleCancel;
        S2CStub.ResponseRefreshStatus = OnResponseRefreshStatus;
        S2CStub.NotifyBattlePartnerReady = OnNotifyBattlePartnerReady;
        S2CStub.NotifyBattleAllReady = OnNotifyBattleAllReady;
        S2CStub.NotifyBattleStart = OnNotifyBattleStart;
        S2CStub.NotifyBattleResult = OnNotifyBattleResult;
        S2CStub.NotifyRandomBattleRevenge = OnNotifyRandomBattleRevenge;
        S2CStub.NotifyBattleRoomLeaveOrRevenge = OnNotifyBattleRoomLeaveOrRevenge;
        S2CStub.NotifyTypeGlobalMessage = OnNotifyTypeGlobalMessage;
        S2CStub.NotifyGlobalMessage = OnNotifyGlobalMessage;
        S2CStub.NotifyTypeGlobalMessage_New = OnNotifyTypeGlobalMessage_New;
        // 프로토콜 Stub/Proxy 핸들러 객체와 연결
        C2CStub.KeepHole = OnKeepHole;
        C2CStub.NotifyUserID = OnNotifyUserID;
        C2CStub.NotifyUserProfileImageURL = OnNotifyUserProfileImageURL;
        C2CStub.NotifyUserNickName = OnNotifyUserNickName;
        C2CStub.NotifyUserVictoryMessage = OnNotifyUserVictoryMessage;

        C2CStub.NotifyCurrentLevel = OnNotifyCurrentLevel;
        C2CStub.NotifyCurrentPilotCardInfo = OnNotifyCurrentPilotCardInfo;
        C2CStub.NotifyCompleteUserInfoSending = OnNotifyCompleteUserInfoSending;

        C2CStub.NotifyMachineGunFireStart = OnNotifyMachineGunFireStart;
        C2CStub.NotifyMachineGunFireEnd = OnNotifyMachineGunFireEnd;
        C2CStub.NotifyLaunchSpecialMissile = OnNotifyLaunchSpecialMissile;
        C2CStub.NotifyLaunchDefaultMissile = OnNotifyLaunchDefaultMissile;
        C2CStub.NotifyMissileHitResult = OnNotifyMissileHitResult;
        C2CStub.NotifyRepairHP = OnNotifyRepairHP;
        C2CStub.NotifyCurrentHP = OnNotifyCurrentHP;

        C2CStub.NotifyUseMissileShield = OnNotifyUseMissileShield;
        C2CStub.NotifyUseBoost = OnNotifyUseBoost;
        C2CStub.NotifyUseDodging = OnNotifyUseDodging;
        C2CStub.NotifyUseTurretShield = OnNotifyUseTurretShield;
        C2CStub.NotifyUseTurretDamageEnchant = OnNotifyUseTurretDamageEnchant;
        C2CStub.NotifyUseMissileDamageEnchant = OnNotifyUseMissileDamageEnchant;
        C2CStub.NotifyUseTurretCriticalPossibilityEnchant = OnNotifyUseTurretCriticalPossibilityEnchant;
        C2CStub.NotifyUseMissileCriticalPossibilityEnchant = OnNotifyUseMissileCriticalPossibilityEnchant;
        C2CStub.NotifyLockOnChargeWarning = OnNotifyLockOnChargeWarning;

        C2CStub.NotifySelectAircraft = OnNotifySelectAircraft;
        C2CStub.NotifySelectMachinegun = OnNotifySelectMachinegun;
        C2CStub.NotifySelectMissile = OnNotifySelectMissile;

        C2CStub.NotifyBuffState = OnNotifyBuffState;
        C2CStub.NotifyIsTurretEnchantByContributionPoint = OnNotifyIsTurretEnchantByContributionPoint;

        C2CStub.NotifyMaxHP = OnNotifyMaxHP;
        C2CStub.NotifyCurrentMovement = OnNotifyCurrentMovement;
        C2CStub.NotifyCurrentPilotage = OnNotifyCurrentPilotage;
        C2CStub.NotifyCurrentMissileDodgePossibility = OnNotifyCurrentMissileDodgePossibility;
        C2CStub.NotifyCurrentGearCost = OnNotifyCurrentGearCost;
        C2CStub.NotifyCompleteBattleInfoSending = OnNotifyCompleteBattleInfoSending;

        C2CStub.NotifyDamageInfo = OnNotifyDamageInfo;

        C2CStub.NotifyRetreatBattle = OnNotifyRetreatBattle;

        C2CStub.NotifyUserWinlossInformation = OnNotifyUserWinlossInformation;
        C2CStub.NotifyUserEquipItemIndex = OnNotifyUserEquipItemIndex;

        C2CStub.NotifyReadyForBattle = OnNotifyReadyForBattle;

        C2CStub.NotifySelectAircraftSkin = OnNotifySelectAircraftSkin;

        C2CStub.NotifyOsType = OnNotifyOsType;

        // Proxies must be attached before their calls can be sent, and stubs before incoming
        // messages can reach the handlers bound above.
        NetClient.AttachProxy(C2CProxy);
        NetClient.AttachProxy(C2SProxy);

        NetClient.AttachStub(C2CStub);
        NetClient.AttachStub(S2CStub);
    }

    /// <summary>
    /// Starts a connect to P2PServerIP and P2PServerPort; the outcome arrives later in
    /// OnJoinServerComplete.
    /// </summary>
    void ConnectServer()
    {
        // Keeps Update's per-frame call from starting a second attempt.
        if (IsServerConnecting || IsTryingToConnectToServer)
        {
            return;
        }

        // 접속 정보 설정
        NetConnectionParam connectParam = new NetConnectionParam();
        connectParam.protocolVersion = P2PProtocolVersion;
        connectParam.serverIP = P2PServerIP;
        connectParam.serverPort = P2PServerPort;

        // Connect returns whether an attempt was started; false leaves both flags clear, so the
        // next Update tries again.
        IsTryingToConnectToServer = NetClient.Connect(connectParam);

        if (EnableNetworkMessage)
        {
            NetworkMessage += "NetClient.Connect(";
            NetworkMessage += connectParam.serverIP;
            NetworkMessage += ":";
            NetworkMessage += connectParam.serverPort.ToString();
            NetworkMessage += ") -> ";
            NetworkMessage += IsTryingToConnectToServer.ToString();
            NetworkMessage += "\n";
        }
    }

    /// <summary>
    /// Drops the connection and clears every connection, matching and keep-hole flag, which lets
    /// Update's idle branch reconnect; the peer target and group IDs are left as they were.
    /// </summary>
    public void DisconnectServer()
    {
        NetClient.Disconnect();
        IsServerConnecting = false;
        IsTryingToConnectToServer = false;
        ElapsedTimeToTryToConnectToServer = 0f;
        IsNeedKeepHole = false;
        IsServerJoinProcessComplete = false;

        IsRequestingRandomBattleMatching = false;
        RequestRandomBattleRegisterTry = false;

        if (EnableNetworkMessage)
        {
            NetworkMessage += "NetClient.Disconnect()";
            NetworkMessage += System.DateTime.Now + "\n";
        }
    }

    /// <summary>
    /// Join result: on success it marks the client connected and sends RequestLogon with the local
    /// user's unique ID; otherwise it disconnects so Update can retry.
    /// </summary>
    void OnJoinServerComplete(ErrorInfo errorInfo, ByteArray replyFromServer)
    {
        if (EnableNetworkMessage)
        {
            NetworkMessage += "OnJoinServerComplete() -> ";
            NetworkMessage += errorInfo.errorType.ToString();
            NetworkMessage += "\n";
        }

        if (errorInfo.errorType == ErrorType.Ok)
        {
            IsServerConnecting = true;
            IsTryingToConnectToServer = false;
            // Keep-hole starts only when a peer joins the P2P group, so a fresh join begins with
            // it off.
            IsNeedKeepHole = false;

            // 요청 전송
            if (EnableNetworkMessage)
            {
                NetworkMessage += "C2SProxy.RequestLogon( ";
                NetworkMessage += SocialManager.Instance.LocalUserInfo.UserUniqueID;
                NetworkMessage += " )\n";
            }
            // The answer arrives in OnResponseLogon.
            C2SProxy.RequestLogon(HostID.HostID_Server, RmiContext.FastEncryptedReliableSend,
                SocialManager.Instance.LocalUserInfo.UserUniqueID);
        }
        else
        {
            NetworkMessage += "OnJoinServerComplete() ::NetworkManager.DisconnectServer()";
            // Clears IsTryingToConnectToServer, so the next Update starts a new attempt if the
            // user is still logged in.
            DisconnectServer();
        }
    }

    /// <summary>
    /// Fires for each member joining a P2P group; any member other than this client becomes the
    /// battle target and starts keep-hole.
    /// </summary>
    void OnP2PMemberJoin(HostID memberHostID, HostID groupHostID, int memberCount, ByteArray customField)
    {
        if (EnableNetworkMessage)
        {
            NetworkMessage += "OnP2PMemberJoin() -> ";
            NetworkMessage += "memberHostID: ";
            NetworkMessage += memberHostID.ToString();
            NetworkMessage += ", groupHostID: ";
            NetworkMessage += groupHostID.ToString();
            NetworkMessage += ", memberCount: ";
            NetworkMessage += memberCount.ToString();
            NetworkMessage += "\n";
        }

        // 그룹 참가자 중 자기 자신은 제외하고 KeepHole 개시
        if (NetClient.LocalHostID != memberHostID)
        {
            // Stored so OnP2PMemberLeave can ignore leaves from other groups and so every C2C send
            // reaches this member.
            RandomBattleGroupID = groupHostID;
            RandomBattleTargetHostID = memberHostID;

            GameManager.OnEnemyJoin();

            IsNeedKeepHole = true;
            OnKeepHoleMissingTime_ = 0;
            // Zeroing both timers gives the new peer a full 3 s before it counts as missing and 63
            // s before the battle is ended.
            ElapsedTimeFromLastOnKeepHole = 0;
        }
    }

    /// <summary>
    /// Handles a member leaving; only the current group counts, and only in multiplayer mode does
    /// it stop keep-hole and, for the battle target, notify GameManager.
    /// </summary>
    void OnP2PMemberLeave(HostID memberHostID, HostID groupHostID, int memberCount)
    {
        if (EnableNetworkMessage)
        {
            NetworkMessage += "OnP2PMemberLeave() -> ";
            NetworkMessage += "memberHostID: ";
            NetworkMessage += memberHostID.ToString();
            NetworkMessage += ", groupHostID: ";
            NetworkMessage += groupHostID.ToString();
            NetworkMessage += ", memberCount: ";
            NetworkMessage += memberCount.ToString();
            NetworkMessage += "\n";
        }

        //매칭 취소나 다른 이유 보다 매칭 기다리길 요청하면 자기가 들어가는 Idx가 변경 되어 RandomBattleGroupID와 받은 groupHostID가 다를 수 있다. 이 조건을 추가하여 변경 조건 필요
        if (groupHostID != RandomBattleGroupID)
        {
            return;
        }

        // In single-game mode a leave is logged and otherwise ignored.
        if (GameManager.Instance.IsSingleGameMode == false)
        {
            //자기 자신은 제외하고 KeepHole 종료 - 마스터 객체에서안나가서 나간다고 한다.
            if (NetClient.LocalHostID != memberHostID)
            {
                //상대방 플레이어가 나간 경우우 로비로 나간다
                if (RandomBattleTargetHostID == memberHostID)
                {
                    // OnEnemyLeave runs only while a battle UI exists; outside battle only the IDs
                    // are cleared.
                    if (GameManager.Instance.BattleUI)
                    {
                        GameManager.OnEnemyLeave();
                    }

                    // With the IDs zeroed, a later leave from the same group no longer matches the
                    // target.
                    RandomBattleGroupID = 0;
                    RandomBattleTargetHostID = 0;
                }

                // Any other member leaving stops keep-hole, even one that was not the recorded
                // target.
                IsNeedKeepHole = false;
            }
        }
    }

    /// <summary>
    /// Full reset back to the lobby: disconnects, clears every flag, clears GameManager's battle
    /// flags and scene movement, and starts the lobby UI.
    /// </summary>
    public void ServerExStartMainTitleUI()
    {
        LogManager.ShowLog("ServerExStartMainTitleUI()");

        // DisconnectServer already clears most of the flags below;
        // IsWaitingRandomBattleMatchingResult is cleared only here.
        DisconnectServer();
        IsRequestingRandomBattleMatching = false;
        RequestRandomBattleRegisterTry = false;
        IsWaitingRandomBattleMatchingResult = false;
        IsServerConnecting = false;
        IsTryingToConnectToServer = false;
        IsNeedKeepHole = false;
        IsServerJoinProcessComplete = false;

        GameManager.BattleFlagClear();
        GameManager.EndMovingScene();

        if (GameManager.MainUI != null)
        {
            GameManager.MainUI.StartLobbyUI();
        }

        // When the matching UI is active, the lobby UI is also started through
        // GameManager.Instance.
        if (GameManager.Instance.MainUI.CurrentActiveUI == "MatchingUI")
        {
            GameManager.Instance.MainUI.StartLobbyUI();
        }
    }

    /// <summary>
    /// Server-loss handler: during a multiplayer game it saves the end info, updates the battle or
    /// matching UI, then disconnects; otherwise it only disconnects.
    /// </summary>
    void OnLeaveServer(ErrorInfo errorInfo)
    {
        if (GameManager.Instance.IsGameStart && GameManager.Instance.IsSingleGameMode == false)
        {
            if (EnableNetworkMessage)
            {
                NetworkMessage += "OnLeaveServer() -> ";
                NetworkMessage += errorInfo.errorType.ToString();
                NetworkMessage += "\n";
                NetworkMessage += errorInfo.comment;
                NetworkMessage += "\n";
                NetworkMessage += errorInfo.detailType.ToString();
                NetworkMessage += "\n";
                NetworkMessage += errorInfo.ToString();
                NetworkMessage += "\n";
            }

            LogManager.ShowLog("Onleave Server");

            GameManager.Instance.SaveGameEndInfo(false);

            // In battle the server-access popup is shown and the player's weapons are deactivated;
            // from the matching UI the player retreats to the ranking UI.
            if (GameManager.Instance.BattleUI != null)
            {
                GameManager.Instance.ShowServerAccessDiablePopupMessagebyServerManager();
                GameManager.Instance.DeactivatePlayerWeapons();
            }
            else if (GameManager.Instance.MainUI.CurrentActiveUI == "MatchingUI")
            {
                GameManager.Instance.RetreatAndStartRankingUI();
            }

            // Disconnecting clears the flags, so the next Update reconnects if the user is still
            // logged in.
            DisconnectServer();
            OnLeaveServerCount++;
        }
        else
        {
            DisconnectServer();
        }
    }

    void OnError(ErrorInfo errorInfo)
    {
        if (EnableNetworkMessage)
        {
            NetworkMessage += "OnError() -> ";
            NetworkMessage += errorInfo.errorType.ToString();
            NetworkMessage += "\n";
        }
    }

    void OnWarning(ErrorInfo errorInfo)
    {
        if (EnableNetworkMessage)
        {
            NetworkMessage += "OnWarning() -> ";
            NetworkMessage += errorInfo.errorType.ToString();
            // NotImplemented gets an extra hint that a handler may be missing.
            if (errorInfo.errorType == ErrorType.NotImplemented)
            {
                NetworkMessage += " - Callback Missing can cause this warning! Check Existance of Callback Function!";
            }
            NetworkMessage += "\n";
        }
    }

    void OnInformation(ErrorInfo errorInfo)
    {
        if (EnableNetworkMessage)
        {
            NetworkMessage += "OnInformation() -> ";
            NetworkMessage += errorInfo.errorType.ToString();
            NetworkMessage += "\n";
        }
    }

    void OnException(HostID remote, System.Exception e)
    {
        if (EnableNetworkMessage)
        {
            NetworkMessage += "OnException( ";
            NetworkMessage += e.Message;
            NetworkMessage += " )\n";
        }
    }

    /// <summary>
    /// Sends a random-battle register with the player's level, win streak, grade, legion and
    /// gear-cost range, then arms the 10 s register timeout. A second call while one is pending
    /// only logs.
    /// </summary>
    public void RequestRandomBattleRegister(int nBattleType)
    {
        //랜덤 매칭 요청이 이미 진행 중이면 아무 것도 하지 않고 리턴
        if (RequestRandomBattleRegisterTry)
        {
            if (EnableNetworkMessage)
            {
                NetworkMessage += "RequestRandomBattleRegister() - Already Request Random Battle Register Try!\n";
            }
            return;
        }

        IsAlternativeNPCBattle = false;

        // Clears the previous peer so C2C sends do not reach it before the new match's peer joins.
        RandomBattleGroupID = (HostID)0;
        RandomBattleTargetHostID = (HostID)0;

        int BattleType = nBattleType;
        int MyGearCoast = (int)PlayerInfomation.Instance.UserGearCoast;
        int MyGearCoastDefault = DataTable.Instance.m_mapGunman[PlayerInfomation.Instance.Level].GearCoast;
        int MyLevel = PlayerInfomation.Instance.Level;
        int MyConsecutiveVictory = PlayerInfomation.Instance.PVP_ConsecutiveVictory;
        int nGearCostMatchingRangeMin = GameManager.Instance.BattleMatchingRule.AOSMatchingGearCoastMin;
        int nGearCostMatchingRangeMax = GameManager.Instance.BattleMatchingRule.AOSMatchingGearCoastMax;
        int MyGrade = 0;
        // Grade is sent only for the Regular type; every other type sends 0.
        if (nBattleType == (int)GameManager.BattleTypeTAG.Regular)
        {
            MyGrade = PlayerInfomation.Instance.RegularLeagueGrade;
        }
        int nMyLegion = 0;
        // Legion depends on GameManager's current BattleType, not on nBattleType, and is sent only
        // when that type is Random and WarOpen is set.
        if (GameManager.Instance.BattleType == GameManager.BattleTypeTAG.Random)
        {
            if (GameManager.Instance.WarOpen)
            {
                nMyLegion = PlayerInfomation.Instance.RBattleLegion;
            }
        }

        if (EnableNetworkMessage)
        {
            NetworkMessage += "C2SProxy.RequestRandomBattleRegister( ";
            NetworkMessage += BattleType.ToString();
            NetworkMessage += " , ";
            NetworkMessage += MyLevel.ToString();
            NetworkMessage += " , ";
            NetworkMessage += MyConsecutiveVictory.ToString();
            NetworkMessage += " , ";
            NetworkMessage += MyGrade.ToString();
            NetworkMessage += " , ";
            NetworkMessage += nMyLegion.ToString();
            NetworkMessage += " , ";
            NetworkMessage += MyGearCoast.ToString();
            NetworkMessage += " , ";
            NetworkMessage += nGearCostMatchingRangeMin.ToString();
            NetworkMessage += " , ";
            NetworkMessage += nGearCostMatchingRangeMax.ToString();
            NetworkMessage += " ) -> ";
        }

        // Cleared here and set again only when a matching answer reports position 0.
        IsRandomBattleRoomMaster = false;

        // Armed before the send, so the 10 s timeout applies even when the send fails.
        RequestRandomBattleRegisterTry = true;
        RequestRandomBattleRegisterTryElapasedTime = 0f;

        // The return value only reports whether the call was sent; the server's answer arrives in
        // OnResponseRandomBattleRegister.
        bool result =
            C2SProxy.RequestRandomBattleRegister(HostID.HostID_Server, RmiContext.FastEncryptedReliableSend
            , BattleType, MyLevel, MyConsecutiveVictory, MyGrade, nMyLegion, MyGearCoast, nGearCostMatchingRangeMin, nGearCostMatchingRangeMax);

        if (EnableNetworkMessage)
        {
            NetworkMessage += result.ToString();
            NetworkMessage += "\n";

            // Diagnostics logged after the send: whether a server connection exists, and the
            // connection state.
            NetworkMessage += "NetClient.HasServerConnection : ";
            NetworkMessage += NetClient.HasServerConnection.ToString();
            NetworkMessage += "\n";

            ServerConnectionState serverState = new ServerConnectionState();
            ConnectionState state = NetClient.GetServerConnectionState(ref serverState);
            NetworkMessage += "NetClient.GetServerConnectionState() -> ";
            NetworkMessage += state.ToString();
            NetworkMessage += "\n";
        }
    }

    /// <summary>
    /// Sends one matching poll and marks it pending until an answer arrives.
    /// </summary>
    public void RequestRandomBattleMatching()
    {
        if (EnableNetworkMessage)
        {
            NetworkMessage += "C2SProxy.RequestRandomBattleMatching()\n";
        }

        IsWaitingRandomBattleMatchingResult = true;
        C2SProxy.RequestRandomBattleMatching(HostID.HostID_Server, RmiContext.FastEncryptedReliableSend);
    }

    /// <summary>
    /// Tells the server to cancel matching, first clearing the local peer, keep-hole and matching
    /// state so polling and the register timeout stop at once.
    /// </summary>
    public void RequestRandomBattleCancel()
    {
        if (EnableNetworkMessage)
        {
            NetworkMessage += "C2SProxy.RequestRandomBattleCancel()\n";
        }

        RandomBattleGroupID = (HostID)0;
        RandomBattleTargetHostID = (HostID)0;
        IsNeedKeepHole = false;

        IsRequestingRandomBattleMatching = false;
        RequestRandomBattleRegisterTry = false;

        C2SProxy.RequestRandomBattleCancel(HostID.HostID_Server, RmiContext.FastEncryptedReliableSend);
    }

    /// <summary>
    /// Plain request to the server; this method sets no local state.
    /// </summary>
    public void RequestBattleGameReady()
    {
        if (EnableNetworkMessage)
        {
            NetworkMessage += "C2SProxy.RequestBattleGameReady()\n";
        }

        C2SProxy.RequestBattleGameReady(HostID.HostID_Server, RmiContext.FastEncryptedReliableSend);
    }

    /// <summary>
    /// Called by OnNotifyCompleteBattleInfoSending once the peer reports its battle info is
    /// complete.
    /// </summary>
    public void RequestBattleWebReady()
    {
        if (EnableNetworkMessage)
        {
            NetworkMessage += "C2SProxy.RequestBattleWebReady()\n";
        }

        C2SProxy.RequestBattleWebReady(HostID.HostID_Server, RmiContext.FastEncryptedReliableSend);
    }

    /// <summary>
    /// Stores the two normal-end flags for OnNotifyBattleResult to pass to GameOver; only the
    /// request itself goes to the server, and isPlayerWin is not sent.
    /// </summary>
    public void RequestBattleResult(bool isPlayerWin, bool PlayerNormalEnd_, bool EnemyNormalEnd_)
    {
        PlayerNormalEnd = PlayerNormalEnd_;
        EnemyNormalEnd = EnemyNormalEnd_;

        if (EnableNetworkMessage)
        {
            NetworkMessage += "C2SProxy.RequestBattleResult()\n";
        }

        C2SProxy.RequestBattleResult(HostID.HostID_Server, RmiContext.FastEncryptedReliableSend);
    }

    /// <summary>
    /// Sends nType and nValue unchanged to the server.
    /// </summary>
    public void RequestTypeGlobalMessage(int nType, int nValue)
    {
        if (EnableNetworkMessage)
        {
            NetworkMessage += "C2SProxy.RequestTypeGlobalMessage()\n";
        }

        C2SProxy.RequestTypeGlobalMessage(HostID.HostID_Server, RmiContext.FastEncryptedReliableSend, nType, nValue);
    }

    /// <summary>
    /// Same as RequestTypeGlobalMessage with an added view type.
    /// </summary>
    public void RequestTypeGlobalMessage_New(int nType, int nValue, int nViewType)
    {
        if (EnableNetworkMessage)
        {
            NetworkMessage += "C2SProxy.RequestTypeGlobalMessage_New()\n";
        }

        C2SProxy.RequestTypeGlobalMessage_New(HostID.HostID_Server, RmiContext.FastEncryptedReliableSend, nType, nValue, nViewType);
    }

    #region S2C(Server to Client) RMI Callbacks

    /// <summary>
    /// Gate logon answer: on 5 the client disconnects, stores the game server IP and port from the
    /// reply and marks the user logged in, so the next Update connects to that server. Other codes
    /// are only logged.
    /// </summary>
    bool OnResponseGateLogonResult(HostID remote,
        RmiContext rmiContext,
        int nRetCode, string GameSvrIP, int GameSvrPort)
    {
        if (EnableNetworkMessage)
        {
            NetworkMessage += "OnResponseGateLogonResult(";
            NetworkMessage += "nRetCode:" + nRetCode.ToString();
            NetworkMessage += ",";
            NetworkMessage += "GameSvrIP:" + GameSvrIP;
            NetworkMessage += ",";
            NetworkMessage += "GameSvrPort:" + GameSvrPort.ToString();
            NetworkMessage += ")";
            NetworkMessage += "\n";
        }

        if (nRetCode == 5)
        {
            if (EnableNetworkMessage)
            {
                NetworkMessage += "Disconnect() ";
                NetworkMessage += "\n";
            }

            NetworkMessage += "OnResponseGateLogonResult() ::NetworkManager.DisconnectServer()";
            // Disconnecting first clears IsServerConnecting, which is what lets Update's idle
            // branch call ConnectServer with the new address.
            DisconnectServer();

            P2PServerIP = GameSvrIP;
            // The int port is cast to ushort, so a value above 65535 wraps.
            P2PServerPort = (ushort)GameSvrPort;

            //서버에 로그인 완료
            SocialManager.Instance.IsLoginState = true;
        }

        return true;
    }

    /// <summary>
    /// Logon answer: on 5 it sends RequestMyInfo with the nickname and level; on 1 or any other
    /// code it sends RequestLogon again, so logon repeats until 5 arrives.
    /// </summary>
    bool OnResponseLogon(HostID remote, RmiContext rmiContext, int nRetCode)
    {
        if (EnableNetworkMessage)
        {
            NetworkMessage += "OnResponseLogon() -> nRetCode: ";
            NetworkMessage += nRetCode.ToString();
            NetworkMessage += "\n";
        }

        NetworkMessage += "OnResponseLogon()->val process start. \n";

        NetworkMessage += "OnResponseLogon()->wrStage process complate \n";

        if (nRetCode == 5)
        {
            NetworkMessage += "OnResponseLogon()->Set PlayerInfomation.Instance.Nickname Start \n";
            string NickName;
            // A null or empty nickname is sent as "UnKnown".
            if (PlayerInfomation.Instance.Nickname != null && PlayerInfomation.Instance.Nickname != string.Empty)
            {
                NickName = PlayerInfomation.Instance.Nickname;
            }
            else
            {
                NickName = "UnKnown";
            }
            NetworkMessage += "OnResponseLogon()-> PlayerInfomation.Instance.Nickname:";
            NetworkMessage += NickName;
            NetworkMessage += " \n";

            NetworkMessage += "OnResponseLogon()->Set PlayerInfomation.Instance.Level Start  \n";
            int nLevel;
            // A level of 0 or below is sent as 1.
            if (PlayerInfomation.Instance.Level > 0)
            {
                nLevel = PlayerInfomation.Instance.Level;
            }
            else
            {
                nLevel = 1;
            }
            NetworkMessage += "OnResponseLogon()-> PlayerInfomation.Instance.Level:";
            NetworkMessage += nLevel;
            NetworkMessage += " \n";

            if (EnableNetworkMessage)
            {
                NetworkMessage += "C2SProxy.RequestMyInfo( ";
                NetworkMessage += SocialManager.Instance.LocalUserInfo.UserUniqueID;
                NetworkMessage += " , ";
                NetworkMessage += NickName;
                NetworkMessage += " , ";
                NetworkMessage += nLevel;
                NetworkMessage += ")\n";
            }
            // The answer arrives in OnResponseMyInfo, which completes the join sequence.
            C2SProxy.RequestMyInfo(HostID.HostID_Server, RmiContext.FastEncryptedReliableSend,
                SocialManager.Instance.LocalUserInfo.UserUniqueID, NickName, nLevel);
            NetworkMessage += "OnResponseLogon()->nRetCode process complate. RequestMyInfo Send. \n";
        }
        else if (nRetCode == 1)
        {
            // LOGON_RESULT_FAIL_DUPLICATED - 중복 로그인 되었지만 강제 재접속 시도
            if (EnableNetworkMessage)
            {
                NetworkMessage += "LOGON_RESULT_FAIL_DUPLICATED - C2SProxy.RequestLogon( ";
                NetworkMessage += SocialManager.Instance.LocalUserInfo.UserUniqueID;
                NetworkMessage += " )\n";
            }

            C2SProxy.RequestLogon(HostID.HostID_Server, RmiContext.FastEncryptedReliableSend,
                SocialManager.Instance.LocalUserInfo.UserUniqueID);
        }
        else
        {
            // 다시 로그인 시도 - 안하면 계속 로그인 대기 상황
            if (EnableNetworkMessage)
            {
                NetworkMessage += "Retry - C2SProxy.RequestLogon( ";
                NetworkMessage += SocialManager.Instance.LocalUserInfo.UserUniqueID;
                NetworkMessage += " )\n";
            }

            // Each retry is sent as soon as the previous answer arrives.
            C2SProxy.RequestLogon(HostID.HostID_Server, RmiContext.FastEncryptedReliableSend,
                SocialManager.Instance.LocalUserInfo.UserUniqueID);
        }

        return true;
    }

    /// <summary>
    /// Final step of the join sequence: refreshes game info unless a battle is in progress, marks
    /// the join complete and clears any leftover matching state.
    /// </summary>
    bool OnResponseMyInfo(HostID remote, RmiContext rmiContext, int nRetCode)
    {
        if (EnableNetworkMessage)
        {
            NetworkMessage += "OnResponseMyInfo() -> nRetCode: ";
            NetworkMessage += nRetCode.ToString();
            NetworkMessage += System.DateTime.Now;
            NetworkMessage += "\n";
        }

        if (GameManager.IsFightingOnBattle == false)
        {
            GameManager.UpdateGameInfo();
        }

        // Server 접속 처리가 모두 완료되기 전까지 내 정보 요청(RequestMyInfo RMI 요청)을 하지 않는다.
        IsServerJoinProcessComplete = true;

        // Leaves no matching poll or register timeout running after a reconnect.
        IsRequestingRandomBattleMatching = false;
        RequestRandomBattleRegisterTry = false;

        return true;
    }

    /// <summary>
    /// Register answer: 1 starts matching polls; 2 ends the attempt and returns to the lobby unless
    /// an alternative NPC battle is set; any other code cancels matching and returns to the lobby.
    /// </summary>
    bool OnResponseRandomBattleRegister(HostID remote, RmiContext rmiContext, int nRetCode)
    {
        if (EnableNetworkMessage)
        {
            NetworkMessage += "OnResponseRandomBattleRegister() -> nRetCode: ";
            NetworkMessage += nRetCode.ToString();
            NetworkMessage += "\n";
        }

        //성공하든 실패하든 어차피ㅣ 돌아오므로 초기화
        RequestRandomBattleRegisterTry = false;
        // Also clears any pending poll so polling can start at once.
        IsWaitingRandomBattleMatchingResult = false;

        // Update's following frames then call RequestingRandomBattleMatching, which polls about
        // once per second.
        if (nRetCode == 1)
        {
            // 결과 대기
            IsRequestingRandomBattleMatching = true;
        }
        else if (nRetCode == 2)
        {
            // NPC Or BOSS 대결
            IsRequestingRandomBattleMatching = false;
            RequestRandomBattleRegisterTry = false;

            if (!IsAlternativeNPCBattle)
            {
                GameManager.Instance.BattleFlagClear();

                GameManager.MainUI.StartLobbyUI();
            }
        }
        else
        {
            // 등록 실패
            IsRequestingRandomBattleMatching = false;
            RequestRandomBattleRegisterTry = false;
            // Also zeroes the peer IDs and tells the server to cancel the registration.
            RequestRandomBattleCancel();

            IsNeedKeepHole = false;

            GameManager.Instance.BattleFlagClear();

            GameManager.MainUI.StartLobbyUI();
        }

        return true;
    }

    //매칭 응답 보내면 Only Master에게만 옴
    bool OnResponseRandomBattleMatching(HostID remote, RmiContext rmiContext, int nRetCode, int nMyPositionInfo)
    {
        if (EnableNetworkMessage)
        {
            NetworkMessage += "OnResponseRandomBattleMatching() -> nRetCode: ";
            NetworkMessage += nRetCode.ToString();
            NetworkMessage += "\n";
        }

        // Only 4 sets the room role and stops polling; any other code leaves polling on, and the
        // next poll goes out after the 1 s cycle.
        if (nRetCode == 4)
        {
            //Master는 자기 자신의 Info를 처음에 넣었으므로
            IsRandomBattleRoomMaster = ((nMyPositionInfo == 0) ? true : false);

            IsRequestingRandomBattleMatching = false;
            RequestRandomBattleRegisterTry = false;
        }

        // Cleared for every code so the next poll can be sent.
        IsWaitingRandomBattleMatchingResult = false;

        return true;
    }

    //상대 보급창 보기
    bool OnResponsePlayerFind(HostID remote, RmiContext rmiContext, int nRetCode, string GameSvrIP, int GameSvrPort)
    {
        if (EnableNetworkMessage)
        {
            NetworkMessage += "OnResponsePlayerFind() -> nRetCode: ";
            NetworkMessage += nRetCode.ToString();
            NetworkMessage += "\n";
        }

        // Stored before the UI callback so the result handler can read them.
        MachingPlayerServer = GameSvrIP;
        MachingPlayerPort = GameSvrPort;

        // The UI receives only the return code.
        GameManager.MainUI.LobbyUI.UserInfoDisplyUI.OnResultFindPlayer(nRetCode);

        return true;
    }

    //1:1 배틀 요청 받음
    bool OnRequestAppointBattle(HostID remote, RmiContext rmiContext, string userID, string userName)
    {
        if (EnableNetworkMessage)
        {
            NetworkMessage += "OnRequestAppointBattle(: ";
            NetworkMessage += userName;
            NetworkMessage += userID.ToString();
            NetworkMessage += ")\n";
        }

        // Stored before any branch so an automatic decline and later popups use this challenger.
        AppointBattleMachingPlayerId = userID;
        AppointBattleMachingPlayerNick = userName;

        // When the player cannot play now, the challenge is declined at once.
        if (ServerManager.Instance.IsPlayable(true, 0, 0))
        {
            // A main UI that has not finished its reset also declines automatically; otherwise a
            // popup asks the player.
            if (null != GameManager.MainUI && !GameManager.MainUI.bMainUIResetProcessComplete)
            {
                ResponseAppointBattle(AppointBattleMachingPlayerId, false);
            }
            else
            {
                GameManager.Instance.MainUI.StartBigPopupUI("AppointBattle",
                    StringDictionary.GetString(string.Format(StringDictionary.GetString(11000), userName)), true, null, null, string.Empty);
            }
        }
        else
        {
            ResponseAppointBattle(AppointBattleMachingPlayerId, false);
        }

        return true;
    }

    //1:1 배틀 요청에 대한 Response
    bool OnResponseAppointBattle(HostID remote, RmiContext rmiContext, string userID, bool bRetCode)
    {
        if (EnableNetworkMessage)
        {
            NetworkMessage += "OnResponseAppointBattle(: ";
            NetworkMessage += userID;
            NetworkMessage += " , ";
            NetworkMessage += bRetCode;
            NetworkMessage += ")\n";
        }

        // 랜덤 매칭이 취소됐으므로 무시한다.
        if (GameManager.Instance.AppointBattleFlag == false)
        {
            // Returning false reports the message as not handled when no appoint battle is active.
            return false;
        }

        // Any answer stops keep-hole, acceptance included.
        IsNeedKeepHole = false;

        // An acceptance needs nothing more here; a decline either logs a walk-over after game
        // start or shows a popup naming the challenger, then returns to the lobby.
        if (bRetCode == false)
        {
            //배틀이 시작하기 전(서버 접속 단계)에 상대(or양측)가 거부한 경우
            if (GameManager.Instance.IsGameStart)
            {
                if (GameManager.Instance.EnableGameMessage)
                {
                    GameManager.Instance.GameMessage += "WalkOver() : Appoint Battle has Cancelled After Game Stared!\n";
                }
            }
            else
            {
                string strBattleRequestUserNick = AppointBattleMachingPlayerNick;

                // Falls back to the dictionary's unknown-name string when no nickname was stored.
                if (string.IsNullOrEmpty(strBattleRequestUserNick))
                {
                    // Unknown
                    strBattleRequestUserNick = StringDictionary.GetString(13004);
                }

                GameManager.Instance.MainUI.StartSmallopupUI(string.Empty, string.Format(StringDictionary.GetString(1042),
                    strBattleRequestUserNick), false);
            }

            GameManager.Instance.AppointBattleFlag = false;

            GameManager.Instance.MainUI.StartLobbyUI();
        }

        return true;
    }

    /// <summary>
    /// Appoint-battle cancel: ignored with false unless an appoint battle is active; otherwise it
    /// stops keep-hole, logs or shows the cancel popup, clears battle flags and returns to the
    /// lobby.
    /// </summary>
    bool OnResponseAppointBattleCancel(HostID remote, RmiContext rmiContext, bool bRetCode)
    {
        if (EnableNetworkMessage)
        {
            NetworkMessage += "OnResponseAppointBattleCancel(: ";
            NetworkMessage += bRetCode;
            NetworkMessage += ")\n";
        }

        // 랜덤 매칭이 취소됐으므로 무시한다.
        if (GameManager.Instance.AppointBattleFlag == false)
        {
            return false;
        }

        IsNeedKeepHole = false;

        //배틀이 시작하기 전(서버 접속 단계)에 상대(or양측)가 거부한 경우
        if (GameManager.Instance.IsGameStart)
        {
            if (GameManager.Instance.EnableGameMessage)
            {
                GameManager.Instance.GameMessage += "WalkOver() : Appoint Battle has Cancelled After Game Stared!\n";
            }
        }
        else
        {
            string strBattleRequestUserNick = AppointBattleMachingPlayerNick;

            if (string.IsNullOrEmpty(strBattleRequestUserNick))
            {
                // Unknown
                strBattleRequestUserNick = StringDictionary.GetString(13004);
            }

            GameManager.Instance.MainUI.StartSmallopupUI(string.Empty, string.Format(StringDictionary.GetString(1042),
                strBattleRequestUserNick), false);
        }

        GameManager.Instance.BattleFlagClear();

        GameManager.Instance.MainUI.StartLobbyUI();

        // Cleared last, after BattleFlagClear and the lobby switch.
        GameManager.Instance.AppointBattleFlag = false;

        return true;
    }



    /// <summary>
    /// Only logs the return code.
    /// </summary>
    bool OnResponseRefreshStatus(HostID remote, RmiContext rmiContext, int nRetCode)
    {
        if (EnableNetworkMessage)
        {
            NetworkMessage += "OnResponseRefreshStatus(";
            NetworkMessage += nRetCode.ToString();
            NetworkMessage += ")\n";
        }

        return true;
    }

    /// <summary>
    /// Only logs the notification.
    /// </summary>
    bool OnNotifyRandomBattleMatching(HostID remote, RmiContext rmiContext)
    {
        if (EnableNetworkMessage)
        {
            NetworkMessage += "OnNotifyRandomBattleMatching()\n";
        }

        return true;
    }

    bool OnNotifyBattlePartnerReady(HostID remote, RmiContext rmiContext)
    {
        if (EnableNetworkMessage)
        {
            NetworkMessage += "OnNotifyBattlePartnerReady()\n";
        }

        // Both the partner-ready and the all-ready notices mark the enemy as ready.
        GameManager.OnEnemyReadyCompleteForBattle();

        return true;
    }

    bool OnNotifyBattleAllReady(HostID remote, RmiContext rmiContext)
    {
        if (EnableNetworkMessage)
        {
            NetworkMessage += "OnNotifyBattleAllReady()\n";
        }

        GameManager.OnEnemyReadyCompleteForBattle();
        // Only the all-ready notice also makes GameManager send the battle infos.
        GameManager.SendBattleInfos();

        return true;
    }

    bool OnNotifyBattleStart(HostID remote, RmiContext rmiContext)
    {
        if (EnableNetworkMessage)
        {
            NetworkMessage += "OnNotifyBattleStart()\n";
        }

        GameManager.StartMovingScene();
        // Both normal-end flags are reset so each battle starts assuming both sides end normally.
        PlayerNormalEnd = true;
        EnemyNormalEnd = true;

        return true;
    }

    bool OnNotifyBattleResult(HostID remote, RmiContext rmiContext, int nRetCode)
    {
        if (EnableNetworkMessage)
        {
            NetworkMessage += "OnNotifyBattleResult( ";
            NetworkMessage += nRetCode.ToString();
            NetworkMessage += " )\n";
        }

        // A peer silent past the keep-hole threshold when the result arrives is reported as ending
        // abnormally.
        if (IsMissingOnKeepHole)
        {
            EnemyNormalEnd = false;
        }

        // 6 calls GameOver with true and 7 with false; any other code ends keep-hole without
        // calling GameOver.
        if (nRetCode == 6)
        {
            GameManager.GameOver(true, PlayerNormalEnd, EnemyNormalEnd);
        }
        else if (nRetCode == 7)
        {
            GameManager.GameOver(false, PlayerNormalEnd, EnemyNormalEnd);
        }

        IsNeedKeepHole = false;

        return true;
    }

    bool OnNotifyBattleRoomLeaveOrRevenge(HostID remote, RmiContext rmiContext, int nRetCode)
    {
        if (EnableNetworkMessage)
        {
            NetworkMessage += "OnNotifyBattleRoomLeaveOrRevenge(" + nRetCode + ")\n";
        }

        // The raw code is stored before any UI change, so GameManager sees it even outside the
        // battle scene.
        GameManager.Instance.CurrentEnemyUserState = nRetCode;
        if (GameManager.Instance.IsPlayingBattleScene)
        {
            // 1 shows the revenge proposal; 0 after this player asked for revenge hides the
            // revenge button and banner and shows a popup.
            if (nRetCode == 1)
            {
                GameManager.Instance.BattleUI.RevengeProposalApplication = true;
                GameManager.Instance.BattleUI.RevengeProposalLabel.text = StringDictionary.GetString(13005);
            }
            else if (GameManager.Instance.BattleUI.RevengeTry)
            {
                if (nRetCode == 0)
                {
                    GameManager.Instance.BattleUI.RevengeProposalApplication = false;
                    GameManager.Instance.BattleUI.RevengeTry = false;
                    GameManager.Instance.BattleUI.BattlePopupUI.SetBigSizePopup(string.Empty, StringDictionary.GetString(13006), false);
                    if (GameManager.Instance.BattleUI.RevengeButton)
                    {
                        GameManager.Instance.BattleUI.RevengeButton.gameObject.SetActive(false);
                    }

                    if (GameManager.Instance.BattleUI.RevengeProposalBanner)
                    {
                        GameManager.Instance.BattleUI.RevengeProposalBanner.gameObject.SetActive(false);
                    }
                }
            }
        }

        return true;
    }

    /// <summary>
    /// Revenge accepted: ends the battle scene, reopens the matching UI and restarts keep-hole with
    /// the same peer, whose IDs are kept.
    /// </summary>
    bool OnNotifyRandomBattleRevenge(HostID remote, RmiContext rmiContext)
    {
        if (EnableNetworkMessage)
        {
            NetworkMessage += "OnNotifyBattleRoomLeave()\n";
        }

        // 랜덤 배틀 정보를 다시 초기화해준다.
        IsRequestingRandomBattleMatching = false;
        RequestRandomBattleRegisterTry = false;

        GameManager.EndBattleScene();
        GameManager.MainUI.StartMatchingUI();
        GameManager.OnEnemyJoin();

        IsNeedKeepHole = true;
        // Resets the missing-time readout; the silence timer is left as it was.
        OnKeepHoleMissingTime_ = 0;

        return true;
    }
    #endregion

    #region C2C(Client to Client) RMI Call Method

    /// <summary>
    /// Sent once per KeepHoleCycle from Update; the peer's OnKeepHole resets its silence timer.
    /// Like every C2C send below, it does nothing in single-game mode and goes reliably to
    /// RandomBattleTargetHostID.
    /// </summary>
    public void KeepHole()
    {
        if (GameManager.IsCurrentSingleGameMode)
        {
            return;
        }

        if (EnableNetworkMessage)
        {
            NetworkMessage += "C2CProxy.KeepHole()\n";
        }

        C2CProxy.KeepHole(RandomBattleTargetHostID, RmiContext.FastEncryptedReliableSend);
    }

    /// <summary>
    /// The peer passes this to SetEnemyOSType in OnNotifyOsType.
    /// </summary>
    public void NotifyOsType(string Ostype)
    {
        if (GameManager.IsCurrentSingleGameMode)
        {
            return;
        }

        if (EnableNetworkMessage)
        {
            NetworkMessage += "C2CProxy.NotifyOsType( " + Ostype + " )\n";
        }

        C2CProxy.NotifyOsType(RandomBattleTargetHostID, RmiContext.FastEncryptedReliableSend, Ostype);
    }

    /// <summary>
    /// The peer stores this as CurrentEnemyUserID.
    /// </summary>
    public void NotifyUserID(string userID)
    {
        if (GameManager.IsCurrentSingleGameMode)
        {
            return;
        }

        if (EnableNetworkMessage)
        {
            NetworkMessage += "C2CProxy.NotifyUserID( " + userID + " )\n";
        }

        C2CProxy.NotifyUserID(RandomBattleTargetHostID, RmiContext.FastEncryptedReliableSend, userID);
    }

    /// <summary>
    /// The peer stores this as EnemyUserProfileImageURL.
    /// </summary>
    public void NotifyUserProfileImageURL(string imageURL)
    {
        if (GameManager.IsCurrentSingleGameMode)
        {
            return;
        }

        if (EnableNetworkMessage)
        {
            NetworkMessage += "C2CProxy.NotifyUserProfileImageURL( " + imageURL + " )\n";
        }

        C2CProxy.NotifyUserProfileImageURL(RandomBattleTargetHostID, RmiContext.FastEncryptedReliableSend, imageURL);
    }

    /// <summary>
    /// The peer stores this as CurrentEnemyLevel.
    /// </summary>
    public void NotifyCurrentLevel(int nLevel)
    {
        if (GameManager.IsCurrentSingleGameMode)
        {
            return;
        }

        if (EnableNetworkMessage)
        {
            NetworkMessage += "C2CProxy.NotifyCurrentLevel( " + nLevel.ToString() + " )\n";
        }

        C2CProxy.NotifyCurrentLevel(RandomBattleTargetHostID, RmiContext.FastEncryptedReliableSend, nLevel);
    }

    /// <summary>
    /// All four counts are sent; the peer stores them as the enemy's weekly totals and win streak.
    /// </summary>
    public void NotifyUserWinlossInformation(int TotalBattleCount, int VictoryCount, int LoseCount, int PVP_ConsecutiveVictory)
    {
        if (GameManager.IsCurrentSingleGameMode)
        {
            return;
        }

        if (EnableNetworkMessage)
        {
            NetworkMessage += "C2CProxy.NotifyUserWinlossInformation( "
                + TotalBattleCount.ToString() + "전"
                + VictoryCount.ToString() + "승"
                + LoseCount.ToString() + "패"
                + " )\n";
        }

        C2CProxy.NotifyUserWinlossInformation(RandomBattleTargetHostID, RmiContext.FastEncryptedReliableSend,
            TotalBattleCount, VictoryCount, LoseCount, PVP_ConsecutiveVictory);
    }

    /// <summary>
    /// The peer stores this as EnemyUserNickName.
    /// </summary>
    public void NotifyUserNickName(string name)
    {
        if (GameManager.IsCurrentSingleGameMode)
        {
            return;
        }

        if (EnableNetworkMessage)
        {
            NetworkMessage += "C2CProxy.NotifyUserNickName( " + name + " )\n";
        }

        C2CProxy.NotifyUserNickName(RandomBattleTargetHostID, RmiContext.FastEncryptedReliableSend, name);
    }

    public void NotifyUserVictoryMessage(string victoryMessage)
    {
        if (GameManager.IsCurrentSingleGameMode)
        {
            return;
        }

        if (EnableNetworkMessage)
        {
            NetworkMessage += "C2CProxy.NotifyUserVictoryMessage( " + victoryMessage + " )\n";
        }

        C2CProxy.NotifyUserVictoryMessage(RandomBattleTargetHostID, RmiContext.FastEncryptedReliableSend, victoryMessage);
    }

    /// <summary>
    /// The peer stores the two indexes as the enemy's equipped pilot and turret.
    /// </summary>
    public void NotifyUserEquipItemIndex(int PilotIndex, int TurretIndex)
    {
        if (GameManager.IsCurrentSingleGameMode)
        {
            return;
        }

        if (EnableNetworkMessage)
        {
            NetworkMessage += "C2CProxy.NotifyUserEquipItemIndex( " + PilotIndex + " , " + TurretIndex + " )\n";
        }

        C2CProxy.NotifyUserEquipItemIndex(RandomBattleTargetHostID, RmiContext.FastEncryptedReliableSend, PilotIndex, TurretIndex);
    }

    /// <summary>
    /// The peer looks the card up in its own data table, so an ID missing there leaves the enemy
    /// pilot at 0.
    /// </summary>
    public void NotifyCurrentPilotCardInfo(int nPilotCardID, int nPilotCardLevel)
    {
        if (GameManager.IsCurrentSingleGameMode)
        {
            return;
        }

        if (EnableNetworkMessage)
        {
            NetworkMessage += "C2CProxy.NotifyCurrentPilotCardInfo( " + nPilotCardID.ToString() + ", " + nPilotCardLevel.ToString() + " )\n";
        }

        C2CProxy.NotifyCurrentPilotCardInfo(RandomBattleTargetHostID, RmiContext.FastEncryptedReliableSend, nPilotCardID, nPilotCardLevel);
    }

    /// <summary>
    /// On arrival the peer calls GameManager.Instance.GameStart.
    /// </summary>
    public void NotifyCompleteUserInfoSending()
    {
        if (GameManager.IsCurrentSingleGameMode)
        {
            return;
        }

        if (EnableNetworkMessage)
        {
            NetworkMessage += "C2CProxy.NotifyCompleteUserInfoSending()\n";
        }

        C2CProxy.NotifyCompleteUserInfoSending(RandomBattleTargetHostID, RmiContext.FastEncryptedReliableSend);
    }

    /// <summary>
    /// Always sends 1, the only value the peer's handler treats as ready.
    /// </summary>
    public void NotifyReadyForBattle()
    {
        if (GameManager.IsCurrentSingleGameMode)
        {
            return;
        }

        if (EnableNetworkMessage)
        {
            NetworkMessage += "C2CProxy.NotifyReadyForBattle()\n";
        }

        C2CProxy.NotifyReadyForBattle(RandomBattleTargetHostID, RmiContext.FastEncryptedReliableSend, 1);
    }

    public void NotifyMachineGunFireStart()
    {
        if (GameManager.IsCurrentSingleGameMode)
        {
            return;
        }

        // 주기가 설정되어 있으면 Update()에서 모아서 전송
        if (TurretNotifyCycle > 0)
        {
            // With throttling on, only the state is recorded; Update sends it at most once per 0.3
            // s.
            IsNeedToNotifyTurret = true;
            IsTurretFiring = true;
            return;
        }

        if (EnableNetworkMessage)
        {
            NetworkMessage += "C2CProxy.NotifyMachineGunFireStart()\n";
        }

        C2CProxy.NotifyMachineGunFireStart(RandomBattleTargetHostID, RmiContext.FastEncryptedReliableSend);
    }

    public void NotifyMachineGunFireEnd()
    {
        if (GameManager.IsCurrentSingleGameMode)
        {
            return;
        }

        // 주기가 설정되어 있으면 Update()에서 모아서 전송
        if (TurretNotifyCycle > 0)
        {
            IsNeedToNotifyTurret = true;
            IsTurretFiring = false;
            return;
        }

        if (EnableNetworkMessage)
        {
            NetworkMessage += "C2CProxy.NotifyMachineGunFireEnd()\n";
        }

        C2CProxy.NotifyMachineGunFireEnd(RandomBattleTargetHostID, RmiContext.FastEncryptedReliableSend);
    }

    /// <summary>
    /// Carries no arguments; the peer just triggers its launch handler.
    /// </summary>
    public void NotifyLaunchSpecialMissile()
    {
        if (GameManager.IsCurrentSingleGameMode)
        {
            return;
        }

        if (EnableNetworkMessage)
        {
            NetworkMessage += "C2CProxy.NotifyLaunchSpecialMissile()\n";
        }

        C2CProxy.NotifyLaunchSpecialMissile(RandomBattleTargetHostID, RmiContext.FastEncryptedReliableSend);
    }

    public void NotifyLaunchDefaultMissile()
    {
        if (GameManager.IsCurrentSingleGameMode)
        {
            return;
        }

        if (EnableNetworkMessage)
        {
            NetworkMessage += "C2CProxy.NotifyLaunchDefaultMissile()\n";
        }

        C2CProxy.NotifyLaunchDefaultMissile(RandomBattleTargetHostID, RmiContext.FastEncryptedReliableSend);
    }

    /// <summary>
    /// The peer logs the value as true only when it is 1, but passes the raw int on.
    /// </summary>
    public void NotifyMissileHitResult(int hitResult)
    {
        if (GameManager.IsCurrentSingleGameMode)
        {
            return;
        }

        if (EnableNetworkMessage)
        {
            NetworkMessage += "C2CProxy.NotifyMissileHitResult( " + hitResult.ToString() + " )\n";
        }

        C2CProxy.NotifyMissileHitResult(RandomBattleTargetHostID, RmiContext.FastEncryptedReliableSend, hitResult);
    }

    /// <summary>
    /// Sent at once, unlike NotifyCurrentHP, which is throttled.
    /// </summary>
    public void NotifyRepairHP(int nHP)
    {
        if (GameManager.IsCurrentSingleGameMode)
        {
            return;
        }

        if (EnableNetworkMessage)
        {
            NetworkMessage += "C2CProxy.NotifyRepairHP( " + nHP.ToString() + " )\n";
        }

        C2CProxy.NotifyRepairHP(RandomBattleTargetHostID, RmiContext.FastEncryptedReliableSend, nHP);
    }

    public void NotifyCurrentHP(int nHP)
    {
        if (GameManager.IsCurrentSingleGameMode)
        {
            return;
        }

        // 주기가 설정되어 있으면 Update()에서 마지막 값만 전송
        if (DamageNotifyCycle > 0)
        {
            // With throttling on, only the latest value is kept and Update sends it; a cycle of 0
            // or below sends every call immediately.
            DamageValueForNotify = nHP;
            IsNeedToNotifyDamage = true;
            return;
        }

        if (EnableNetworkMessage)
        {
            NetworkMessage += "C2CProxy.NotifyCurrentHP( " + nHP.ToString() + " )\n";
        }

        C2CProxy.NotifyCurrentHP(RandomBattleTargetHostID, RmiContext.FastEncryptedReliableSend, nHP);
    }

    /// <summary>
    /// Floats are sent as thousandths truncated to int: a 0.25 ratio and 3.5 s become 250 and 3500,
    /// and the peer multiplies by 0.001 to get 0.25 and 3.5 back; precision below 0.001 is lost.
    /// </summary>
    public void NotifyUseMissileShield(float damageRatio, float shieldTime)
    {
        if (GameManager.IsCurrentSingleGameMode)
        {
            return;
        }

        if (EnableNetworkMessage)
        {
            NetworkMessage += "C2CProxy.NotifyUseMissileShield()\n";
        }

        C2CProxy.NotifyUseMissileShield(RandomBattleTargetHostID, RmiContext.FastEncryptedReliableSend,
            (int)(damageRatio * 1000f), (int)(shieldTime * 1000f));
    }

    /// <summary>
    /// Same thousandths encoding as the shield: 1.5 and 2.0 go out as 1500 and 2000.
    /// </summary>
    public void NotifyUseBoost(float boostRatio, float boostTime)
    {
        if (GameManager.IsCurrentSingleGameMode)
        {
            return;
        }

        if (EnableNetworkMessage)
        {
            NetworkMessage += "C2CProxy.NotifyUseBoost()\n";
        }

        C2CProxy.NotifyUseBoost(RandomBattleTargetHostID, RmiContext.FastEncryptedReliableSend,
            (int)(boostRatio * 1000f), (int)(boostTime * 1000f));
    }

    /// <summary>
    /// A dodgingTime of 0.75 goes out as 750.
    /// </summary>
    public void NotifyUseDodging(float dodgingTime)
    {
        if (GameManager.IsCurrentSingleGameMode)
        {
            return;
        }

        if (EnableNetworkMessage)
        {
            NetworkMessage += "C2CProxy.NotifyUseDodging()\n";
        }

        C2CProxy.NotifyUseDodging(RandomBattleTargetHostID, RmiContext.FastEncryptedReliableSend, (int)(dodgingTime * 1000f));
    }

    public void NotifyUseTurretShield(float damageRatio, float shieldTime)
    {
        if (GameManager.IsCurrentSingleGameMode)
        {
            return;
        }

        if (EnableNetworkMessage)
        {
            NetworkMessage += "C2CProxy.NotifyUseTurretShield()\n";
        }

        C2CProxy.NotifyUseTurretShield(RandomBattleTargetHostID, RmiContext.FastEncryptedReliableSend,
            (int)(damageRatio * 1000f), (int)(shieldTime * 1000f));
    }

    /// <summary>
    /// The four enchant sends that follow use the same thousandths encoding for their duration.
    /// </summary>
    public void NotifyUseTurretDamageEnchant(float enchantTime)
    {
        if (GameManager.IsCurrentSingleGameMode)
        {
            return;
        }

        if (EnableNetworkMessage)
        {
            NetworkMessage += "C2CProxy.NotifyUseTurretDamageEnchant()\n";
        }

        C2CProxy.NotifyUseTurretDamageEnchant(RandomBattleTargetHostID, RmiContext.FastEncryptedReliableSend, (int)(enchantTime * 1000f));
    }

    public void NotifyUseMissileDamageEnchant(float enchantTime)
    {
        if (GameManager.IsCurrentSingleGameMode)
        {
            return;
        }

        if (EnableNetworkMessage)
        {
            NetworkMessage += "C2CProxy.NotifyUseMissileDamageEnchant()\n";
        }

        C2CProxy.NotifyUseMissileDamageEnchant(RandomBattleTargetHostID, RmiContext.FastEncryptedReliableSend, (int)(enchantTime * 1000f));
    }

    public void NotifyUseTurretCriticalPossibilityEnchant(float enchantTime)
    {
        if (GameManager.IsCurrentSingleGameMode)
        {
            return;
        }

        if (EnableNetworkMessage)
        {
            NetworkMessage += "C2CProxy.NotifyUseTurretCriticalPossibilityEnchant()\n";
        }

        C2CProxy.NotifyUseTurretCriticalPossibilityEnchant(RandomBattleTargetHostID, RmiContext.FastEncryptedReliableSend, (int)(enchantTime * 1000f));
    }

    public void NotifyUseMissileCriticalPossibilityEnchant(float enchantTime)
    {
        if (GameManager.IsCurrentSingleGameMode)
        {
            return;
        }

        if (EnableNetworkMessage)
        {
            NetworkMessage += "C2CProxy.NotifyUseMissileCriticalPossibilityEnchant()\n";
        }

        C2CProxy.NotifyUseMissileCriticalPossibilityEnchant(RandomBattleTargetHostID, RmiContext.FastEncryptedReliableSend, (int)(enchantTime * 1000f));
    }

    /// <summary>
    /// Sent unchanged; the peer passes the level to GameManager.
    /// </summary>
    public void NotifyLockOnChargeWarning(int nLockOnChargeLevel)
    {
        if (GameManager.IsCurrentSingleGameMode)
        {
            return;
        }

        if (EnableNetworkMessage)
        {
            NetworkMessage += "C2CProxy.NotifyLockOnChargeWarning( " + nLockOnChargeLevel.ToString() + " )\n";
        }

        C2CProxy.NotifyLockOnChargeWarning(RandomBattleTargetHostID, RmiContext.FastEncryptedReliableSend, nLockOnChargeLevel);
    }

    /// <summary>
    /// The peer records this aircraft with skin 0.
    /// </summary>
    public void NotifySelectAircraft(int nAircraftID, int nAirCraftLevel)
    {
        if (GameManager.IsCurrentSingleGameMode)
        {
            return;
        }

        if (EnableNetworkMessage)
        {
            NetworkMessage += "C2CProxy.NotifySelectAircraft( " + nAircraftID.ToString() + ", " + nAirCraftLevel.ToString() + " )\n";
        }

        C2CProxy.NotifySelectAircraft(RandomBattleTargetHostID, RmiContext.FastEncryptedReliableSend, nAircraftID, nAirCraftLevel);
    }

    /// <summary>
    /// The peer passes all three values to SetEnemyAircraftID.
    /// </summary>
    public void NotifySelectAircraftSkin(int nAircraftID, int nAirCraftLevel, int strSkinIndex)
    {
        if (GameManager.IsCurrentSingleGameMode)
        {
            return;
        }

        if (EnableNetworkMessage)
        {
            NetworkMessage += "C2CProxy.NotifySelectAircraft( " + nAircraftID.ToString() + ", " + nAirCraftLevel.ToString() + " )\n";
        }

        C2CProxy.NotifySelectAircraftSkin(RandomBattleTargetHostID, RmiContext.FastEncryptedReliableSend, nAircraftID, nAirCraftLevel, strSkinIndex);
    }

    /// <summary>
    /// The peer passes all three IDs and levels to SetEnemyMachinegunID.
    /// </summary>
    public void NotifySelectMachinegun(int nMachinegunID, int nTurretLevel, int nBulletLevel)
    {
        if (GameManager.IsCurrentSingleGameMode)
        {
            return;
        }

        if (EnableNetworkMessage)
        {
            NetworkMessage += "C2CProxy.NotifySelectMachinegun( " + nMachinegunID.ToString() + ", "
                + nTurretLevel.ToString() + ", " + nBulletLevel.ToString() + " )\n";
        }

        C2CProxy.NotifySelectMachinegun(RandomBattleTargetHostID, RmiContext.FastEncryptedReliableSend, nMachinegunID, nTurretLevel, nBulletLevel);
    }

    public void NotifySelectMissile(int nMissileID, int nMissileCount)
    {
        if (GameManager.IsCurrentSingleGameMode)
        {
            return;
        }

        if (EnableNetworkMessage)
        {
            NetworkMessage += "C2CProxy.NotifySelectMissile( " + nMissileID.ToString() + ", " + nMissileCount.ToString() + " )\n";
        }

        C2CProxy.NotifySelectMissile(RandomBattleTargetHostID, RmiContext.FastEncryptedReliableSend, nMissileID, nMissileCount);
    }

    /// <summary>
    /// Each bool goes out as 1 or 0; the peer treats only 1 as true.
    /// </summary>
    public void NotifyBuffState(bool bUseTurretEnchant, bool bUseFighterEnchant, bool bUseBulletItem)
    {
        if (GameManager.IsCurrentSingleGameMode)
        {
            return;
        }

        if (EnableNetworkMessage)
        {
            NetworkMessage += "C2CProxy.NotifyBuffState( " + bUseTurretEnchant.ToString() + ", "
                + bUseFighterEnchant.ToString() + ", " + bUseBulletItem.ToString() + " )\n";
        }

        C2CProxy.NotifyBuffState(RandomBattleTargetHostID, RmiContext.FastEncryptedReliableSend,
            bUseTurretEnchant ? 1 : 0, bUseFighterEnchant ? 1 : 0, bUseBulletItem ? 1 : 0);
    }

    /// <summary>
    /// Same 1/0 encoding; the peer stores the result in
    /// HasEnemyTurretEnchantItemByContributionPoint.
    /// </summary>
    public void NotifyIsTurretEnchantByContributionPoint(bool bIsTurretEnchantByContributionPoint)
    {
        if (GameManager.IsCurrentSingleGameMode)
        {
            return;
        }

        if (EnableNetworkMessage)
        {
            NetworkMessage += "C2CProxy.NotifyIsTurretEnchantByContributionPoint( " + bIsTurretEnchantByContributionPoint.ToString() + " )\n";
        }

        C2CProxy.NotifyIsTurretEnchantByContributionPoint(RandomBattleTargetHostID, RmiContext.FastEncryptedReliableSend,
            bIsTurretEnchantByContributionPoint ? 1 : 0);
    }

    /// <summary>
    /// The peer copies both values into its current and base enemy HP fields.
    /// </summary>
    public void NotifyMaxHP(int nMaxHP, int nOriginalMaxHP)
    {
        if (GameManager.IsCurrentSingleGameMode)
        {
            return;
        }

        if (EnableNetworkMessage)
        {
            NetworkMessage += "C2CProxy.NotifyMaxHP( " + nMaxHP.ToString() + ", " + nOriginalMaxHP.ToString() + " )\n";
        }

        C2CProxy.NotifyMaxHP(RandomBattleTargetHostID, RmiContext.FastEncryptedReliableSend, nMaxHP, nOriginalMaxHP);
    }

    public void NotifyCurrentMovement(int nMovement)
    {
        if (GameManager.IsCurrentSingleGameMode)
        {
            return;
        }

        if (EnableNetworkMessage)
        {
            NetworkMessage += "C2CProxy.NotifyCurrentMovement( " + nMovement.ToString() + " )\n";
        }

        C2CProxy.NotifyCurrentMovement(RandomBattleTargetHostID, RmiContext.FastEncryptedReliableSend, nMovement);
    }

    public void NotifyCurrentPilotage(int nPilotage)
    {
        if (GameManager.IsCurrentSingleGameMode)
        {
            return;
        }

        if (EnableNetworkMessage)
        {
            NetworkMessage += "C2CProxy.NotifyCurrentPilotage( " + nPilotage.ToString() + " )\n";
        }

        C2CProxy.NotifyCurrentPilotage(RandomBattleTargetHostID, RmiContext.FastEncryptedReliableSend, nPilotage);
    }

    public void NotifyCurrentMissileDodgePossibility(int nDodgePossibility)
    {
        if (GameManager.IsCurrentSingleGameMode)
        {
            return;
        }

        if (EnableNetworkMessage)
        {
            NetworkMessage += "C2CProxy.NotifyCurrentMissileDodgePossibility( " + nDodgePossibility.ToString() + " )\n";
        }

        C2CProxy.NotifyCurrentMissileDodgePossibility(RandomBattleTargetHostID, RmiContext.FastEncryptedReliableSend, nDodgePossibility);
    }

    /// <summary>
    /// The peer stores this as GameManager.Instance.MatchingGearCoast.
    /// </summary>
    public void NotifyCurrentGearCost(int nGearCost)
    {
        if (GameManager.IsCurrentSingleGameMode)
        {
            return;
        }

        if (EnableNetworkMessage)
        {
            NetworkMessage += "C2CProxy.NotifyCurrentGearCost( " + nGearCost.ToString() + " )\n";
        }

        C2CProxy.NotifyCurrentGearCost(RandomBattleTargetHostID, RmiContext.FastEncryptedReliableSend, nGearCost);
    }

    /// <summary>
    /// On arrival the peer sends RequestBattleWebReady to the server.
    /// </summary>
    public void NotifyCompleteBattleInfoSending()
    {
        if (GameManager.IsCurrentSingleGameMode)
        {
            return;
        }

        if (EnableNetworkMessage)
        {
            NetworkMessage += "C2CProxy.NotifyCompleteBattleInfoSending()\n";
        }

        C2CProxy.NotifyCompleteBattleInfoSending(RandomBattleTargetHostID, RmiContext.FastEncryptedReliableSend);
    }

    /// <summary>
    /// On arrival the peer records the two damage totals and calls OnGameOver.
    /// </summary>
    public void NotifyDamageInfo(int nTurretDamage, int nMissileDamage)
    {
        if (GameManager.IsCurrentSingleGameMode)
        {
            return;
        }

        if (EnableNetworkMessage)
        {
            NetworkMessage += "C2CProxy.NotifyDamageInfo( " + nTurretDamage.ToString() + ", " + nMissileDamage.ToString() + " )\n";
        }

        C2CProxy.NotifyDamageInfo(RandomBattleTargetHostID, RmiContext.FastEncryptedReliableSend, nTurretDamage, nMissileDamage);
    }

    /// <summary>
    /// The peer forwards this to OnEnemyRetreateForBattle.
    /// </summary>
    public void NotifyRetreatBattle()
    {
        if (GameManager.IsCurrentSingleGameMode)
        {
            return;
        }

        if (EnableNetworkMessage)
        {
            NetworkMessage += "C2CProxy.NotifyRetreatBattle()\n";
        }

        C2CProxy.NotifyRetreatBattle(RandomBattleTargetHostID, RmiContext.FastEncryptedReliableSend);
    }
    #endregion

    #region C2C(Client to Client) RMI Callbacks

    /// <summary>
    /// Peer ping: resets the silence timer and missing flag, which keeps Update's 3 s and 63 s
    /// checks from firing.
    /// </summary>
    bool OnKeepHole(HostID remote, RmiContext rmiContext)
    {
        if (EnableNetworkMessage)
        {
            NetworkMessage += "OnKeepHole( ";
            // Looked up only when logging is on; shows the local UDP address from the peer's
            // direct P2P info.
            NetworkMessage += NetClient.GetDirectP2PInfo(remote).localUdpSocketAddr.ToString();
            NetworkMessage += " )\n";
        }

        ElapsedTimeFromLastOnKeepHole = 0;
        IsMissingOnKeepHole_ = false;

        return true;
    }

    /// <summary>
    /// The C2C handlers from here on copy peer data into GameManager fields or forward it to
    /// GameManager's event methods, and return true.
    /// </summary>
    bool OnNotifyUserID(HostID remote, RmiContext rmiContext, string userID)
    {
        if (EnableNetworkMessage)
        {
            NetworkMessage += "OnNotifyUserID( ";
            NetworkMessage += userID;
            NetworkMessage += ")\n";
        }

        GameManager.CurrentEnemyUserID = userID;

        return true;
    }

    bool OnNotifyUserProfileImageURL(HostID remote, RmiContext rmiContext, string imageURL)
    {
        if (EnableNetworkMessage)
        {
            NetworkMessage += "OnNotifyUserProfileImageURL( ";
            NetworkMessage += imageURL;
            NetworkMessage += ")\n";
        }

        LogManager.ShowLog("OnNotifyUserProfileImageURL( " + imageURL + ")\n");

        GameManager.EnemyUserProfileImageURL = imageURL;

        return true;
    }

    bool OnNotifyUserNickName(HostID remote, RmiContext rmiContext, string NickName)
    {
        if (EnableNetworkMessage)
        {
            NetworkMessage += "OnNotifyUserProfileImageURL( ";
            NetworkMessage += NickName;
            NetworkMessage += ")\n";
        }

        GameManager.EnemyUserNickName = NickName;

        return true;
    }

    bool OnNotifyUserVictoryMessage(HostID remote, RmiContext rmiContext, string victoryMessage)
    {
        if (EnableNetworkMessage)
        {
            NetworkMessage += "OnNotifyUserVictoryMessage( ";
            NetworkMessage += victoryMessage;
            NetworkMessage += ")\n";
        }

        GameManager.EnemyVictoryMessage = victoryMessage;

        return true;
    }

    bool OnNotifyReadyForBattle(HostID remote, RmiContext rmiContext, int nReady)
    {
        if (EnableNetworkMessage)
        {
            NetworkMessage += "OnNotifyReadyForBattle( ";
            NetworkMessage += nReady;
            NetworkMessage += ")\n";
        }

        // Any value other than 1 leaves the ready flag unchanged.
        if (nReady == 1)
        {
            GameManager.IsEnemyReadyInBattleScene = true;
        }

        return true;
    }

    bool OnNotifyUserEquipItemIndex(HostID remote, RmiContext rmiContext, int PilotIndex, int TurretIndex)
    {
        if (EnableNetworkMessage)
        {
            NetworkMessage += "OnNotifyUserEquipItemIndex( ";
            NetworkMessage += PilotIndex;
            NetworkMessage += " , ";
            NetworkMessage += TurretIndex;
            NetworkMessage += ")\n";
        }

        GameManager.EnemyUserEquipPilotIndex = PilotIndex;
        GameManager.EnemyUserEquipTurretIndex = TurretIndex;

        return true;
    }

    bool OnNotifyCurrentLevel(HostID remote, RmiContext rmiContext, int nLevel)
    {
        if (EnableNetworkMessage)
        {
            NetworkMessage += "OnNotifyCurrentLevel( ";
            NetworkMessage += nLevel.ToString();
            NetworkMessage += " )\n";
        }

        GameManager.CurrentEnemyLevel = nLevel;

        return true;
    }

    bool OnNotifyUserWinlossInformation(HostID remote, RmiContext rmiContext, int TotalBattleCount, int VictoryCount, int LoseCount, int PVP_ConsecutiveVictory)
    {
        if (EnableNetworkMessage)
        {
            NetworkMessage += "OnNotifyUserWinlossInformation( ";
            NetworkMessage += TotalBattleCount.ToString();
            NetworkMessage += "전";
            NetworkMessage += VictoryCount.ToString();
            NetworkMessage += "승";
            NetworkMessage += LoseCount.ToString();
            NetworkMessage += "패";
            NetworkMessage += " )\n";
        }

        GameManager.EnemyWeeklyTotalBattleCount = TotalBattleCount;
        GameManager.EnemyWeeklyWinCount = VictoryCount;
        GameManager.EnemyWeeklyLoseCount = LoseCount;
        GameManager.EnemyContinousVictoryCount = PVP_ConsecutiveVictory;

        return true;
    }

    /// <summary>
    /// Resolves the card through the local data table: a known ID sets the sprite, rank and index,
    /// and an unknown one resets them to empty and 0.
    /// </summary>
    bool OnNotifyCurrentPilotCardInfo(HostID remote, RmiContext rmiContext, int nPilotCardID, int nPilotCardLevel)
    {
        if (EnableNetworkMessage)
        {
            NetworkMessage += "OnNotifyCurrentPilotCardInfo( ";
            NetworkMessage += nPilotCardID.ToString();
            NetworkMessage += ", ";
            NetworkMessage += nPilotCardLevel.ToString();
            NetworkMessage += " )\n";
        }

        if (DataTable.Instance.m_mapItemPilotCardData.ContainsKey(nPilotCardID))
        {
            CItemPilotCard cPilotCardData = DataTable.Instance.m_mapItemPilotCardData[nPilotCardID];
            GameManager.EnemyPilotCardSprite = cPilotCardData.FaceslotResource; //파일명

            int nRank = 0;
            // A SubType that does not parse gives rank 0.
            int.TryParse(cPilotCardData.SubType, out nRank);
            GameManager.EnemyRank = nRank;

            GameManager.EnemyPilotIndex = nPilotCardID;
        }
        else
        {
            GameManager.EnemyPilotIndex = 0;
            GameManager.EnemyRank = 0;
            GameManager.EnemyPilotCardSprite = string.Empty;
        }
        return true;
    }

    bool OnNotifyCompleteUserInfoSending(HostID remote, RmiContext rmiContext)
    {
        if (EnableNetworkMessage)
        {
            NetworkMessage += "OnNotifyCompleteUserInfoSending()\n";
        }

        // Receiving the peer's completion notice is what starts the game on this side.
        GameManager.Instance.GameStart();

        return true;
    }

    bool OnNotifyMachineGunFireStart(HostID remote, RmiContext rmiContext)
    {
        if (EnableNetworkMessage)
        {
            NetworkMessage += "OnNotifyMachineGunFireStart()\n";
        }

        GameManager.OnStartMachinegunFire();

        return true;
    }

    bool OnNotifyMachineGunFireEnd(HostID remote, RmiContext rmiContext)
    {
        if (EnableNetworkMessage)
        {
            NetworkMessage += "OnNotifyMachineGunFireEnd()\n";
        }

        GameManager.OnEndMachinegunFire();

        return true;
    }

    bool OnNotifyLaunchSpecialMissile(HostID remote, RmiContext rmiContext)
    {
        if (EnableNetworkMessage)
        {
            NetworkMessage += "OnNotifyLaunchSpecialMissile()\n";
        }

        GameManager.OnLaunchSpecialMissile();

        return true;
    }

    bool OnNotifyLaunchDefaultMissile(HostID remote, RmiContext rmiContext)
    {
        if (EnableNetworkMessage)
        {
            NetworkMessage += "OnNotifyLaunchDefaultMissile()\n";
        }

        GameManager.OnLaunchDefaultMissile();

        return true;
    }

    bool OnNotifyMissileHitResult(HostID remote, RmiContext rmiContext, int hitResult)
    {
        if (EnableNetworkMessage)
        {
            NetworkMessage += "OnNotifyMissileHitResult( ";
            // Logged as a bool, true only for 1; the raw int goes to GameManager.
            NetworkMessage += ((hitResult == 1) ? true : false).ToString();
            NetworkMessage += " )\n";
        }

        GameManager.OnMissileHitResult(hitResult);

        return true;
    }

    bool OnNotifyRepairHP(HostID remote, RmiContext rmiContext, int nHP)
    {
        if (EnableNetworkMessage)
        {
            NetworkMessage += "OnNotifyRepairHP( ";
            NetworkMessage += nHP.ToString();
            NetworkMessage += " )\n";
        }

        GameManager.OnRepairEnemyHP(nHP);

        return true;
    }

    /// <summary>
    /// Overlay indicator: 0 until the first peer HP message, then 1 for relayed delivery and 2 for
    /// direct P2P; updated only while logging is on.
    /// </summary>
    public int rmiContext_relayed;
    bool OnNotifyCurrentHP(HostID remote, RmiContext rmiContext, int nHP)
    {
        if (EnableNetworkMessage)
        {
            NetworkMessage += "OnNotifyCurrentHP( ";
            NetworkMessage += nHP.ToString();
            NetworkMessage += " )\n";

            if (rmiContext.relayed)
                rmiContext_relayed = 1;
            else
                rmiContext_relayed = 2;
        }

        // Passes the HP straight to OnSetCurrentPlayerHP.
        GameManager.OnSetCurrentPlayerHP(nHP);

        return true;
    }

    bool OnNotifyUseMissileShield(HostID remote, RmiContext rmiContext, int nDamageRatio, int nShieldTime)
    {
        if (EnableNetworkMessage)
        {
            NetworkMessage += "OnNotifyUseMissileShield(";
            NetworkMessage += nDamageRatio.ToString();
            NetworkMessage += ", ";
            NetworkMessage += nShieldTime.ToString();
            NetworkMessage += " )\n";
        }

        // 250 and 3500 become 0.25 and 3.5.
        GameManager.OnUseMissileShield(((float)nDamageRatio) * 0.001f, ((float)nShieldTime) * 0.001f);

        return true;
    }

    bool OnNotifyUseBoost(HostID remote, RmiContext rmiContext, int nBoostRatio, int nBoostTime)
    {
        if (EnableNetworkMessage)
        {
            NetworkMessage += "OnNotifyUseBoost(";
            NetworkMessage += nBoostRatio.ToString();
            NetworkMessage += ", ";
            NetworkMessage += nBoostTime.ToString();
            NetworkMessage += " )\n";
        }

        GameManager.OnUseBoost(((float)nBoostRatio) * 0.001f, ((float)nBoostTime) * 0.001f);

        return true;
    }

    bool OnNotifyUseDodging(HostID remote, RmiContext rmiContext, int nDodgingTime)
    {
        if (EnableNetworkMessage)
        {
            NetworkMessage += "OnNotifyUseDodging(";
            NetworkMessage += nDodgingTime.ToString();
            NetworkMessage += " )\n";
        }

        GameManager.OnUseDodging(((float)nDodgingTime) * 0.001f);

        return true;
    }

    bool OnNotifyUseTurretShield(HostID remote, RmiContext rmiContext, int nDamageRatio, int nShieldTime)
    {
        if (EnableNetworkMessage)
        {
            NetworkMessage += "OnNotifyUseTurretShield(";
            NetworkMessage += nDamageRatio.ToString();
            NetworkMessage += ", ";
            NetworkMessage += nShieldTime.ToString();
            NetworkMessage += " )\n";
        }

        GameManager.OnUseTurretShield(((float)nDamageRatio) * 0.001f, ((float)nShieldTime) * 0.001f);

        return true;
    }

    bool OnNotifyUseTurretDamageEnchant(HostID remote, RmiContext rmiContext, int nEnchantTime)
    {
        if (EnableNetworkMessage)
        {
            NetworkMessage += "OnNotifyUseTurretDamageEnchant(";
            NetworkMessage += nEnchantTime.ToString();
            NetworkMessage += " )\n";
        }

        GameManager.OnUseTurretDamageEnchant(((float)nEnchantTime) * 0.001f);

        return true;
    }

    bool OnNotifyUseMissileDamageEnchant(HostID remote, RmiContext rmiContext, int nEnchantTime)
    {
        if (EnableNetworkMessage)
        {
            NetworkMessage += "OnNotifyUseMissileDamageEnchantt(";
            NetworkMessage += nEnchantTime.ToString();
            NetworkMessage += " )\n";
        }

        GameManager.OnUseMissileDamageEnchant(((float)nEnchantTime) * 0.001f);

        return true;
    }

    bool OnNotifyUseTurretCriticalPossibilityEnchant(HostID remote, RmiContext rmiContext, int nEnchantTime)
    {
        if (EnableNetworkMessage)
        {
            NetworkMessage += "OnNotifyUseTurretCriticalPossibilityEnchant(";
            NetworkMessage += nEnchantTime.ToString();
            NetworkMessage += " )\n";
        }

        GameManager.OnUseTurretCriticalPossibilityEnchant(((float)nEnchantTime) * 0.001f);

        return true;
    }

    bool OnNotifyUseMissileCriticalPossibilityEnchant(HostID remote, RmiContext rmiContext, int nEnchantTime)
    {
        if (EnableNetworkMessage)
        {
            NetworkMessage += "OnNotifyUseMissileCriticalPossibilityEnchant(";
            NetworkMessage += nEnchantTime.ToString();
            NetworkMessage += " )\n";
        }

        GameManager.OnUseMissileCriticalPossibilityEnchant(((float)nEnchantTime) * 0.001f);

        return true;
    }

    bool OnNotifyLockOnChargeWarning(HostID remote, RmiContext rmiContext, int nLockOnChargeLevel)
    {
        if (EnableNetworkMessage)
        {
            NetworkMessage += "OnNotifyLockOnChargeWarning(";
            NetworkMessage += nLockOnChargeLevel.ToString();
            NetworkMessage += " )\n";
        }

        GameManager.OnNotifyLockOnChargeWarning(nLockOnChargeLevel);

        return true;
    }

    bool OnNotifySelectAircraft(HostID remote, RmiContext rmiContext, int nAircraftID, int nAirCraftLevel)
    {
        if (EnableNetworkMessage)
        {
            NetworkMessage += "OnNotifySelectAircraft( ";
            NetworkMessage += nAircraftID.ToString();
            NetworkMessage += " )\n";
        }

        // Plain aircraft selection sets skin 0; OnNotifySelectAircraftSkin passes a real skin
        // index.
        GameManager.SetEnemyAircraftID(nAircraftID, nAirCraftLevel, 0);

        return true;
    }

    bool OnNotifySelectAircraftSkin(HostID remote, RmiContext rmiContext, int nAircraftID, int nAirCraftLevel, int nAirCraftEquipSkin)
    {
        if (EnableNetworkMessage)
        {
            NetworkMessage += "OnNotifySelectAircraftSkin( ";
            NetworkMessage += nAircraftID.ToString();

            NetworkMessage += ","; 
            NetworkMessage += nAirCraftEquipSkin.ToString();

            NetworkMessage += " )\n";
        }

        GameManager.SetEnemyAircraftID(nAircraftID, nAirCraftLevel, nAirCraftEquipSkin);

        return true;
    }


    /// <summary>
    /// Forwards the OS type without logging.
    /// </summary>
    bool OnNotifyOsType(HostID remote, RmiContext rmiContext, string Ostype)
    {
        GameManager.Instance.SetEnemyOSType(Ostype);

        return true;
    }

    bool OnNotifySelectMachinegun(HostID remote, RmiContext rmiContext, int nMachinegunID, int nTurretLevel, int nBulletLevel)
    {
        if (EnableNetworkMessage)
        {
            NetworkMessage += "OnNotifySelectMachinegun( ";
            NetworkMessage += nMachinegunID.ToString();
            NetworkMessage += ", ";
            NetworkMessage += nTurretLevel.ToString();
            NetworkMessage += ", ";
            NetworkMessage += nBulletLevel.ToString();
            NetworkMessage += " )\n";
        }

        GameManager.SetEnemyMachinegunID(nMachinegunID, nTurretLevel, nBulletLevel);

        return true;
    }

    bool OnNotifySelectMissile(HostID remote, RmiContext rmiContext, int nMissileID, int nMissileCount)
    {
        if (EnableNetworkMessage)
        {
            NetworkMessage += "OnNotifySelectMissile( ";
            NetworkMessage += nMissileID.ToString();
            NetworkMessage += ", ";
            NetworkMessage += nMissileCount.ToString();
            NetworkMessage += " )\n";
        }

        GameManager.SetEnemyMissileID(nMissileID, nMissileCount);

        return true;
    }

    bool OnNotifyBuffState(HostID remote, RmiContext rmiContext, int nUseTurretEnchant, int nUseFighterEnchant, int nUseBulletItem)
    {
        if (EnableNetworkMessage)
        {
            NetworkMessage += "OnNotifyBuffState( ";
            NetworkMessage += nUseTurretEnchant.ToString();
            NetworkMessage += ", ";
            NetworkMessage += nUseFighterEnchant.ToString();
            NetworkMessage += ", ";
            NetworkMessage += nUseBulletItem.ToString();
            NetworkMessage += " )\n";
        }

        GameManager.OnNotifyEnemyBuffState((nUseTurretEnchant == 1) ? true : false, (nUseFighterEnchant == 1) ? true : false, (nUseBulletItem == 1) ? true : false);

        return true;
    }

    bool OnNotifyIsTurretEnchantByContributionPoint(HostID remote, RmiContext rmiContext, int nIsTurretEnchantByContributionPoint)
    {
        if (EnableNetworkMessage)
        {
            NetworkMessage += "OnNotifyIsTurretEnchantByContributionPoint( ";
            NetworkMessage += nIsTurretEnchantByContributionPoint.ToString();
            NetworkMessage += " )\n";
        }

        GameManager.HasEnemyTurretEnchantItemByContributionPoint = (nIsTurretEnchantByContributionPoint == 1) ? true : false;

        return true;
    }

    bool OnNotifyMaxHP(HostID remote, RmiContext rmiContext, int nMaxHP, int nOriginalMaxHP)
    {
        if (EnableNetworkMessage)
        {
            NetworkMessage += "OnNotifyMaxHP( ";
            NetworkMessage += nMaxHP.ToString();
            NetworkMessage += ", ";
            NetworkMessage += nOriginalMaxHP.ToString();
            NetworkMessage += " )\n";
        }

        // The same values fill both the current and the base enemy HP fields.
        GameManager.CurrentEnemyMaxHP = nMaxHP;
        GameManager.CurrentEnemyOriginalMaxHP = nOriginalMaxHP;
        GameManager.EnemyMaxHP = nMaxHP;
        GameManager.EnemyOriginalMaxHP = nOriginalMaxHP;

        return true;
    }

    bool OnNotifyCurrentMovement(HostID remote, RmiContext rmiContext, int nMovement)
    {
        if (EnableNetworkMessage)
        {
            NetworkMessage += "OnNotifyCurrentMovement( ";
            NetworkMessage += nMovement.ToString();
            NetworkMessage += " )\n";
        }

        GameManager.CurrentEnemyMovement = nMovement;

        return true;
    }

    bool OnNotifyCurrentPilotage(HostID remote, RmiContext rmiContext, int nPilotage)
    {
        if (EnableNetworkMessage)
        {
            NetworkMessage += "OnNotifyCurrentPilotage( ";
            NetworkMessage += nPilotage.ToString();
            NetworkMessage += " )\n";
        }

        GameManager.CurrentEnemyPilotage = nPilotage;

        return true;
    }

    /// <summary>
    /// Only logs; the value is not stored.
    /// </summary>
    bool OnNotifyCurrentMissileDodgePossibility(HostID remote, RmiContext rmiContext, int nDodgePossibility)
    {
        if (EnableNetworkMessage)
        {
            NetworkMessage += "OnNotifyCurrentMissileDodgePossibility( ";
            NetworkMessage += nDodgePossibility.ToString();
            NetworkMessage += " )\n";
        }

        return true;
    }

    bool OnNotifyCurrentGearCost(HostID remote, RmiContext rmiContext, int nGearCost)
    {
        if (EnableNetworkMessage)
        {
            NetworkMessage += "OnNotifyCurrentGearCost( ";
            NetworkMessage += nGearCost.ToString();
            NetworkMessage += " )\n";
        }

        GameManager.Instance.MatchingGearCoast = nGearCost;

        return true;
    }

    bool OnNotifyCompleteBattleInfoSending(HostID remote, RmiContext rmiContext)
    {
        if (EnableNetworkMessage)
        {
            NetworkMessage += "OnNotifyCompleteBattleInfoSending()\n";
        }

        // Answers the peer's completion notice by telling the server this client is web-ready.
        Instance.RequestBattleWebReady();

        return true;
    }

    bool OnNotifyDamageInfo(HostID remote, RmiContext rmiContext, int nTurretDamage, int nMissileDamage)
    {
        if (EnableNetworkMessage)
        {
            NetworkMessage += "OnNotifyDamageInfo( ";
            NetworkMessage += nTurretDamage.ToString();
            NetworkMessage += ", ";
            NetworkMessage += nMissileDamage.ToString();
            NetworkMessage += " )\n";
        }

        // Damage totals are stored before OnGameOver so that call can read them; the outcome comes
        // from IsPlayerWinOnBattle with both ends marked normal.
        GameManager.Instance.PlayerAircraftScript.TurretACCDamage = nTurretDamage;
        GameManager.Instance.PlayerAircraftScript.MissileACCDamage = nMissileDamage;
        GameManager.Instance.OnGameOver(GameManager.Instance.IsPlayerWinOnBattle, true, true);

        return true;
    }

    /// <summary>
    /// Builds a localized toast from a type and value: the type indexes m_GlobalMessageData, the
    /// value picks the entry whose string number is looked up, AssetBundleManager fills in the
    /// nickname and value, and the result is queued with the Global output type.
    /// </summary>
    bool OnNotifyTypeGlobalMessage(HostID remote, RmiContext rmiContext, string strUserNick, int nType, int nValue)
    {
        if (EnableNetworkMessage)
        {
            NetworkMessage += "OnNotifyTypeGlobalMessage()\n";
        }

        string message = string.Empty;
        int nStrIndex = -1;

        //Range Over 
        if (nType >= DataTable.Instance.m_GlobalMessageData.Length)
        {
            // A type at or past the table length returns false before any lookup.
            NetworkMessage += "OnNotifyTypeGlobalMessage()::Empty GlobalMessaga Data TypeValue : " + nType +"\n";
            return false;
        }

        if (DataTable.Instance.m_GlobalMessageData[nType].ContainsKey(nValue))
        {
            nStrIndex = DataTable.Instance.m_GlobalMessageData[nType][nValue].StringNum;

            if (StringDictionary.IsContain(nStrIndex) == true)
            {
                message = StringDictionary.GetString(nStrIndex);
            }
        }

        // Returns false when the value has no entry or its string is missing or empty.
        if (string.IsNullOrEmpty(message) || nStrIndex == -1)
        {
            NetworkMessage += "OnNotifyTypeGlobalMessage()::UnDefined String Number Or nValue Index  \n";
            return false;
        }

        message = AssetBundleManager.Instance.ConvertArgumentForGlobalMessage(message, (EGlobalMessageType)nType, strUserNick, nValue);

        ToastData data = new ToastData(message, nType, (int)EGlobalMessageOutputType.Global); 
        if (GameManager.GlobalMsgMgr != null)
        {
            // Each push sits between StartInsert and EndInsert; with no GlobalMsgMgr the message
            // is dropped but true is still returned.
            GameManager.GlobalMsgMgr.StartInsert();
            GameManager.GlobalMsgMgr.PushMessage(data);
            GameManager.GlobalMsgMgr.EndInsert();
        }

        return true;
    }

    /// <summary>
    /// Variant carrying a view type: the toast starts with an empty message and the given view
    /// type, and is filled only when CheckTypeGlobalValue accepts the type and value.
    /// </summary>
    bool OnNotifyTypeGlobalMessage_New(HostID remote, RmiContext rmiContext, string strUserNick, int nType, int nValue, int nViewType)
    {
        if (EnableNetworkMessage)
        {
            NetworkMessage += "OnNotifyTypeGlobalMessage_New()\n";
        }

        string message = string.Empty;
        int nStrIndex = -1;

        //Range Over 
        if (nType >= DataTable.Instance.m_GlobalMessageData.Length)
        {
            NetworkMessage += "OnNotifyTypeGlobalMessage()::Empty GlobalMessaga Data TypeValue : " + nType + "\n";
            return false;
        }

        ToastData data = new ToastData(message, nType, nViewType);

        // When the check fails, the block is skipped and the empty-message toast is still pushed.
        if (AssetBundleManager.CheckTypeGlobalValue((EGlobalMessageType)nType, nValue) == true)
        {
            nStrIndex = DataTable.Instance.m_GlobalMessageData[nType][nValue].StringNum;

            if (StringDictionary.IsContain(nStrIndex) == true)
            {
                message = StringDictionary.GetString(nStrIndex);

                message = AssetBundleManager.Instance.ConvertArgumentForGlobalMessage(message, (EGlobalMessageType)nType, strUserNick, nValue);

                // A conversion that returns an empty string rejects the message.
                if (string.IsNullOrEmpty(message) || nStrIndex == -1)
                {
                    NetworkMessage += "OnNotifyTypeGlobalMessage()::UnDefined String Number Or nValue Index  \n";
                    return false;
                }

                data.Message = message;
                data.OutputType = (EGlobalMessageOutputType)nViewType;
                data.Type = nType;

            }
            else
            {
                // A string number missing from the dictionary returns false without pushing.
                return false;
            }
        }

        LogManager.ShowLogWarning("DPType : " + data.OutputType.ToString());

        if (GameManager.GlobalMsgMgr != null)
        {
            GameManager.GlobalMsgMgr.StartInsert();
            GameManager.GlobalMsgMgr.PushMessage(data);
            GameManager.GlobalMsgMgr.EndInsert();
        }

        return true;
    }

    /// <summary>
    /// Queues the server-supplied text as is, with the Global output type.
    /// </summary>
    bool OnNotifyGlobalMessage(HostID remote, RmiContext rmiContext, string strGlobalMessage, int nType)
    {
        if (EnableNetworkMessage)
        {
            NetworkMessage += "OnNotifyGlobalMessage()\n";
        }

        ToastData data = new ToastData(strGlobalMessage, nType, (int)EGlobalMessageOutputType.Global);
        if (GameManager.GlobalMsgMgr != null)
        {
            GameManager.GlobalMsgMgr.StartInsert();
            GameManager.GlobalMsgMgr.PushMessage(data);
            GameManager.GlobalMsgMgr.EndInsert();
        }

        return true;
    }

    bool OnNotifyRetreatBattle(HostID remote, RmiContext rmiContext)
    {
        if (EnableNetworkMessage)
        {
            NetworkMessage += "OnNotifyRetreatBattle()\n";
        }

        GameManager.OnEnemyRetreateForBattle();

        return true;
    }
    #endregion

    #region C2S(Client To Server) RMI Call Method

    // 해당 유저의 보급창 보기를 요청
    public void RequestPlayerFind(string _UserID)
    {
        // The server's reply arrives in OnResponsePlayerFind with a code and a server address and
        // port.
        if (EnableNetworkMessage)
        {
            NetworkMessage += "RequestPlayerFind(";
            NetworkMessage += _UserID;
            NetworkMessage += ")\n";
        }

        // Client에서 전달 받은 ID값은 본인이 보급창을 보고자 했던 유저의 ID 값이다.
        C2SProxy.RequestPlayerFind(HostID.HostID_Server, RmiContext.FastEncryptedReliableSend, _UserID);
    }

    //특정 유저와의 1:1 배틀 요청을 보냄
    public void RequestAppointBattle(string _UserID)
    {
        if (EnableNetworkMessage)
        {
            NetworkMessage += "RequestAppointBattle(";
            NetworkMessage += _UserID;
            NetworkMessage += ")\n";
        }

        // The reply arrives in OnResponseAppointBattle.
        C2SProxy.RequestAppointBattle(HostID.HostID_Server, RmiContext.FastEncryptedReliableSend, _UserID);
    }

    //1:1 배틀 요청에 대한 Response
    public void ResponseAppointBattle(string _UserID, bool bRetCode)
    {
        if (EnableNetworkMessage)
        {
            NetworkMessage += "ResponseAppointBattle(";
            NetworkMessage += _UserID;
            NetworkMessage += " , ";
            NetworkMessage += bRetCode;
            NetworkMessage += ")\n";
        }

        // OnRequestAppointBattle also calls this with false to decline automatically.
        C2SProxy.ResponseAppointBattle(HostID.HostID_Server, RmiContext.FastEncryptedReliableSend, _UserID, bRetCode);
    }

    //1:1 배틀 요청 취소
    public void RequestAppointBattleCancel()
    {
        if (EnableNetworkMessage)
        {
            NetworkMessage += "RequestAppointBattleCancel(";
            NetworkMessage += ")\n";
        }

        // Stops keep-hole before the server is told.
        IsNeedKeepHole = false;

        C2SProxy.RequestAppointBattleCancel(HostID.HostID_Server, RmiContext.FastEncryptedReliableSend);
    }

    public void NotifyChangeStatus(int State)
    {
        if (EnableNetworkMessage)
        {
            NetworkMessage += "NotifyChangeStatus(";
            NetworkMessage += State;
            NetworkMessage += ")\n";
        }

        // Sends State unchanged to the server.
        C2SProxy.NotifyChangeStatus(HostID.HostID_Server, RmiContext.FastEncryptedReliableSend, State);
    }

    public void NotifyRequestRefreshStatus()
    {
        if (EnableNetworkMessage)
        {
            NetworkMessage += "NotifyRequestRefreshStatus(";
            NetworkMessage += ")\n";
        }

        // The server's answer is only logged, in OnResponseRefreshStatus.
        C2SProxy.RequestRefreshStatus(HostID.HostID_Server, RmiContext.FastEncryptedReliableSend);
    }


    public void RequestBattleLeaveOrRevenge(int nRetCode)
    {
        if (EnableNetworkMessage)
        {
            NetworkMessage += "RequestBattleLeaveOrRevenge(" + nRetCode + ")";
            NetworkMessage += ")\n";
        }

        // Sends nRetCode unchanged to the server.
        C2SProxy.RequestBattleLeaveOrRevenge(HostID.HostID_Server, RmiContext.FastEncryptedReliableSend, nRetCode);
    }

    /// <summary>
    /// Coroutine form of the register timeout: each frame while RequestRandomBattleRegisterTry
    /// holds it adds the frame time, and past 10 s it calls RequestRBRegisterCancelAndGoMainUI,
    /// which clears the flag and so ends the loop.
    /// </summary>
    IEnumerator RandomBattleRegisterTryProcess()
    {
        float fElapsedTime = 0;
        while (RequestRandomBattleRegisterTry)
        {
            fElapsedTime += Time.deltaTime;
            if (fElapsedTime > 10f)
            {
                if (EnableNetworkMessage)
                {
                    NetworkMessage += "RandomBattleRegisterTry_TimeOver!!!!!";
                    NetworkMessage += ")\n";
                }

                RequestRBRegisterCancelAndGoMainUI();
            }
            // Yields one frame per pass.
            yield return null;
        }
    }

    /// <summary>
    /// Stops keep-hole at once and defers the cancel and lobby switch to the next Update.
    /// </summary>
    public void RequestRBRegisterCancelAndGoMainUIbyServerManager()
    {
        IsNeedKeepHole = false;

        bRequestRBRegisterCancelAndGoMainUI = true;
    }
    /// <summary>
    /// Shows the cancel popup, stops matching, disconnects, then activates the main UI and starts
    /// the lobby; Update reconnects afterwards if the user is still logged in.
    /// </summary>
    public void RequestRBRegisterCancelAndGoMainUI()
    {
        GameManager.Instance.MainUI.StartSmallopupUI(string.Empty, StringDictionary.GetString(1000), false);

        IsRequestingRandomBattleMatching = false;
        RequestRandomBattleRegisterTry = false;

        NetworkMessage += "RandomBattleRegisterTryProcess() ::NetworkManager.DisconnectServer()";
        DisconnectServer();

        // The main UI object is activated before StartLobbyUI runs on it.
        GameManager.Instance.MainUI.gameObject.SetActive(true);
        GameManager.Instance.MainUI.StartLobbyUI();
    }

    #endregion
}
