// Ids and enums of the web protocol, shared by the client and the servers stand-in. No engine
// types here.
//
// A request carries its id in the "opc" field and the reply carries the same id back; the reply
// is routed by that id (ServerManager.OnResultCompleted switches on Protocol). So the id a request
// is sent with and the Protocol member that handles its reply have the same number. Numbers the
// code states itself: 202, 205, 212, 213, 300, 301, 303, 305, 306, 314, 316, 326, 401.
//   1xx  login and player info
//   2xx  mail, friends and rankings
//   3xx  items, gifts and shop
//   4xx  battle start and end
//   5xx  events-common requests (service flags, coupons, logs)
//   6xx  mission stages
//   7xx  offers, language, tutorial and misc


/// <summary>
/// Reply ids routed by ServerManager.OnResultCompleted, and the login requests sent with them.
/// </summary>
public enum Protocol
{
	GetPlayerInfo					= 100,
	LogInFail						= 101,
	GetInfo							= 102,

	RefreshRankList					= 200,	// EOpCode.OPCode_REFRESH_FRIEND_RANK_LIST
	RegistFriendList				= 201,	// EOpCode.OPCode_LOAD_FRIEND_INFO_TO_MY_FRIEND_FB_ID_LIST
	GetMsg							= 202,	// MsgRefresh
	GetMsgCount						= 203,
	RefreshMyInfoTry				= 204,	// EOpCode.OPCode_REFRESH_MY_INFO
	SetGlobalRankList				= 206,	// EOpCode.OPCode_SET_GLOBAL_RANK_LIST
	RefreshSentListTry				= 207,	// RECV_PROTOCOL.SEARCH_LIST
	RefreshInvitationRejectList		= 208,	// RECV_PROTOCOL.GET_INVITATION_REJECTLIST
	SetPreLeagueRankList			= 211,	// EOpCode.OPCode_SET_PRELEAGUE_RANK_LIST
	SetRegularLeagueRankList		= 212,
	SetRegularLeagueRewardList		= 213,

	GiftsFuel						= 301,
	GetGift							= 302,	// OPC.GPG_ERG
	BuyItem							= 303,	// EOpCode.OPCode_BUY_ITEM_IN_GAME, ChoosePilot
	Upgrade							= 304,	// OPC.GPG_IUG
	Equip							= 305,	// EquipBaseItem, OPC.GPG_INE
	GetFriendShipReward				= 306,
	SellSkinItem					= 307,	// EOpCode.OPCode_SELL_SKIN_ITEM_IN_GAME
	PilotCardDayReward				= 308,	// EOpCode.OPCode_SELL_PILOTCARD_DAYREWARD
	RebirthVictoryCount				= 309,	// EOpCode.OPCode_REBIRTH_VICTORY_COUNT
	RandomBoxEventInfo				= 310,	// RECV_PROTOCOL.REQ_RANDOMBOX_EVENT_INFO
	RandomBoxDetailInfo				= 311,	// RECV_PROTOCOL.GET_RANDOMBOX_DETIAL_INFO
	RandomBoxOpenInfo				= 312,	// RECV_PROTOCOL.GET_RANDOMBOX_OPEN_INFO
	AddRankupPoint					= 313,	// RECV_PROTOCOL.GET_VICTORY_BONUS
	KakaoInviteSuccessAndServerProcess	= 315,	// RECV_PROTOCOL.KAKAO_INVITE_SUCCESS_PROCESS
	InvitedRewardCall				= 317,	// RECV_PROTOCOL.INVITED_REWARD
	RewardCrosspromotion			= 318,	// RECV_PROTOCOL.REWARD_CROSSPROMOTION
	ReceiveGift						= 326,

	GameStart						= 400,	// OPC.PBB_GST
	GameEnd							= 401,

	CheckServiceFlag				= 500,	// REQUEST.EVENTSCOMMON_GETSERVICEFLAG
	SetPPISwitch					= 504,	// REQUEST.EVENTSCOMMON_SETPPISWITCH
	RefreshGameInfo					= 512,	// REQUEST.RUNPOLLING

	MissionStageProgress			= 600,	// PACKET_RCV_OP_CODE.RCV_OPCODE_QUEST_PROGRESS_INFO
	MissionStageMapProgress			= 601,	// PACKET_RCV_OP_CODE.RCV_OPCODE_QUEST_STG_MAP_PROGRESS
	MissionStageEquipFighter		= 602,	// PACKET_RCV_OP_CODE.RCV_OPCODE_QUEST_SET_MY_PLANE
	ResetStageWaitingTimeByMedal	= 604,	// PACKET_RCV_OP_CODE.RCV_OPCODE_QUEST_SKIPPAY

	RequestOfferPackage				= 700,	// PACKET_RCV_OP_CODE.RCV_OPCODE_SELECTED_RANDOMOFFER
	ChangeLanguage					= 701,	// PACKET_RCV_OP_CODE.RCV_OPCODE_LANGUAGE_CHANGE
}


/// <summary>
/// Request ids of the account, friend, rank and shop requests in ServerManager.
/// </summary>
public enum EOpCode
{
	OPCode_REGIST_PLAYER							= 103,

	OPCode_REFRESH_FRIEND_RANK_LIST					= 200,
	OPCode_LOAD_FRIEND_INFO_TO_MY_FRIEND_FB_ID_LIST	= 201,
	OPCode_REFRESH_MY_INFO							= 204,
	OPCode_SET_GLOBAL_RANK_LIST						= 206,
	OPCode_SET_PRELEAGUE_RANK_LIST					= 211,

	OPCode_BUY_ITEM_IN_GAME							= 303,
	OPCode_SELL_SKIN_ITEM_IN_GAME					= 307,
	OPCode_SELL_PILOTCARD_DAYREWARD					= 308,
	OPCode_REBIRTH_VICTORY_COUNT					= 309,
}


/// <summary>
/// Request ids of the gift, equip, upgrade and game start requests (ServerManager.3).
/// </summary>
public enum OPC
{
	GPG_ERG		= 302,		// receive gifts from the mailbox
	GPG_IUG		= 304,		// upgrade a fighter, turret or pilot
	GPG_INE		= 305,		// equip items ("eqt" is "Item")
	GPG_GPT_TI	= 321,		// read the gifting time
	GPG_GPT_UT	= 322,		// update the gifting time
	GPG_TOS		= 323,		// terms of service confirmed
	IPBI		= 324,		// register the platform id

	PBB_GST		= 400,		// game start
}


/// <summary>
/// Request ids of the invitation, purchase and random box requests (ServerManager.7). They are
/// passed straight on as int, so they are constants and not an enum.
/// </summary>
public static class RECV_PROTOCOL
{
	public const int SEARCH_LIST					= 207;
	public const int GET_INVITATION_REJECTLIST		= 208;

	public const int REQ_RANDOMBOX_EVENT_INFO		= 310;
	public const int GET_RANDOMBOX_DETIAL_INFO		= 311;
	public const int GET_RANDOMBOX_OPEN_INFO		= 312;
	public const int GET_VICTORY_BONUS				= 313;
	public const int KAKAO_INVITE_SUCCESS_PROCESS	= 315;
	public const int INVITED_REWARD					= 317;
	public const int REWARD_CROSSPROMOTION			= 318;
	public const int PURCHASE_ITEM					= 319;
	public const int UNREGISTER						= 320;
}


/// <summary>
/// Request ids of the events-common requests (ServerManager.8).
/// </summary>
public enum REQUEST
{
	EVENTSCOMMON_GETSERVICEFLAG			= 500,
	EVENTSCOMMON_REGISTERCAPTURE		= 501,
	EVENTSCOMMON_GETCAPTUREMESSAGE		= 502,
	EVENTSCOMMON_REGISTERCOUPONAPPLY	= 503,
	EVENTSCOMMON_SETPPISWITCH			= 504,
	EVENTSCOMMON_GUESTLOGIN				= 505,
	EVENTSCOMMON_RBBLOG					= 506,
	EVENTSCOMMON_PHPERROR_TO_SERVER		= 507,
	EVENTSCOMMON_ENTERSTAGE				= 508,
	EVENTSCOMMON_SKIPNOTICE				= 509,
	EVENTSCOMMON_SKIPEVENT				= 510,
	EVENTSCOMMON_GETHTTPTIMEOUT			= 511,
	RUNPOLLING							= 512,
}


/// <summary>
/// Request ids of the mission stage, offer, tutorial and misc requests (ServerManager.9).
/// </summary>
public enum PACKET_RCV_OP_CODE
{
	RCV_OPCODE_QUEST_PROGRESS_INFO		= 600,
	RCV_OPCODE_QUEST_STG_MAP_PROGRESS	= 601,
	RCV_OPCODE_QUEST_SET_MY_PLANE		= 602,
	RCV_OPCODE_QUEST_CALC_LIFE			= 603,
	RCV_OPCODE_QUEST_SKIPPAY			= 604,

	RCV_OPCODE_SELECTED_RANDOMOFFER		= 700,
	RCV_OPCODE_LANGUAGE_CHANGE			= 701,
	RCV_OPCODE_TUTORIAL_INFO			= 702,
	RCV_OPCODE_TUTORIAL_CHECK_INFO		= 703,
	RCV_OPCODE_GET_SFINFO				= 704,
	RCV_OPCODE_USER_RATE_P				= 705,
}


/// <summary>
/// Ids of the server string table (StringDictionary.GetString(int)) shown by the invitation and
/// purchase replies. Passed straight on as int, so constants.
/// </summary>
public static class STRING_INDEX
{
	public const int PURCHASE_CONFIRMATION	= 13301;
	public const int PURCHASE_CANCEL		= 13302;
	public const int UNREGISTER_SUCCESS		= 13303;
	public const int INVITED_MAX			= 13304;
	public const int INVITE_SUCCESS			= 13305;
	public const int REWARD_COUPON			= 13306;
}


/// <summary>
/// Ids of the server string table shown by the gift and upgrade replies.
/// </summary>
public enum StringIDGlobal
{
	GIFT_DUPLICATE_TYPE			= 13401,
	GIFT_DUPLICATE_ITEM			= 13402,
	ACTSKILL_MAX_LEVEL			= 13403,
	UPGRADE_CAN_DNEW_FIGHTER	= 13404,
	UPGRADE_FINISH				= 13405,
}


/// <summary>
/// Item table "Type" groups that have a bucket in DataTable.m_mapNpc_Old.
/// </summary>
public enum EItemType
{
	NPCPVE,			// "NpcPvE" rows
	NPCPVP,			// "NpcPvP" rows
}


/// <summary>
/// Shop lists of DataTable.m_mapPurchaseShop. The index is also the purchase popup's state
/// (0 fuel, 1 gold, 2 medals).
/// </summary>
public enum EPATternItemType
{
	INGAMEITEM		= 0,	// inner shop, display type "O" (fuel)
	INGAMEGEAR		= 1,	// inner shop, display type "G" (gold)
	OUTGAMEITEM		= 2,	// outer shop, display type "M" (medals)
}


/// <summary>
/// Buckets of DataTable.m_GlobalMessageData that a rank record reads; the same numbers as
/// EGlobalMessageType (AIRCRAFTE 2, TURRET 3, SKIN 4).
/// </summary>
public enum ERANKRECORDTYPE
{
	_AIRCRAFT	= 2,
	_TURRET		= 3,
	_SKIN		= 4,
}


/// <summary>
/// Reward columns per mission stage clear (FReward1..3, RReward1..3).
/// </summary>
public enum EMissionClearReward
{
	NUM = 3,
}


/// <summary>
/// Keys of DataTable.m_league by the league's "LeagueType". PRE is the top gun league
/// (GameManager.StartTopGunLeague reads key 3), REGULAR the regular league (key 2).
/// </summary>
public enum ELeague
{
	REGULAR	= 2,
	PRE		= 3,
}


/// <summary>
/// The offer reply's "CanDP": 1 shows the offer, 0 hides it.
/// </summary>
public enum eCanDisplayType
{
	CAN_DISPLAY = 1,
}


/// <summary>
/// Who speaks in a scene table row (SceneData.ConversationState, an int from the table).
/// </summary>
public static class ConversationState
{
	public const int Enemy	= 0;
	public const int Player	= 1;
}
