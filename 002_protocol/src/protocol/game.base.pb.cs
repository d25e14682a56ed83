/*
 * Named integer constants shared by the protocol namespace, covering rooms, reconnection, roles,
 * resources, shops, skins, tasks and error reporting. Every type is an enum with no methods or
 * state, and callers pass its values around as plain integers. Many enums give several names to
 * one number, so two names can compare equal, and a C# switch can carry only one case label per
 * number. Error enums use negative numbers in separate bands (-50001, -52001, -65001, -70001,
 * -83001, -84001, -85001, -93400, -121001, -127001, -129001), so a bare error integer belongs to a
 * single enum. An enum with no zero member still reads as 0 when a field or variable is left
 * unset.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

namespace protocol {
  /// <summary>
  /// cs msg
  /// </summary>
  public enum RoomHalfwayProcType {
    /// <summary>
    /// RoomHalfwayProcType has no zero member. An unassigned field or default(RoomHalfwayProcType)
    /// therefore reads as 0, which matches neither quit kind, and Enum.IsDefined returns false for
    /// it.
    /// </summary>
    ROOM_HALFWAY_NORMAL_QUIT = 1,
    ROOM_HALFWAY_ONLOOK_QUIT = 2,
  }

  /// <summary>
  /// 进入房间时的登录类型
  /// </summary>
  public enum RoomLoginType {
    /// <summary>
    /// NORMAL_LOGIN is 0, so a RoomLoginType that is never set reads as a normal login, not an
    /// onlook login.
    /// </summary>
    NORMAL_LOGIN = 0,
    ONLOOK_LOGIN = 1,
  }

  /// <summary>
  /// 从房间带入战斗的错误的交互引导
  /// </summary>
  public enum RoomSugguestActionDef {
    /// <summary>
    /// ROOM_SUGGUEST_ACTION_NONE at 0 is the default, so no suggested action is taken unless a
    /// value is set; the other three run from 1 to 3 without gaps.
    /// </summary>
    ROOM_SUGGUEST_ACTION_NONE = 0,
    ROOM_SUGGUEST_ACTION_QUIT_ROOM = 1,
    ROOM_SUGGUEST_ACTION_QUIT_PVPSVR = 2,
    ROOM_SUGGUEST_ACTION_FORCED_LEAVE = 3,
  }

  public enum ReconnectOpType {
    /// <summary>
    /// The distinct operations are 1 to 9, and no member uses 5, so casting 5 to ReconnectOpType
    /// gives an unnamed value. Each member after the first eight reuses one of those numbers or 0
    /// and adds no new operation.
    /// </summary>
    ReconnOpType_MatchReconnectNotify = 1,
    ReconnOpType_MatchReconnect = 2,
    ReconnOpType_RelayReq = 3,
    ReconnOpType_RelayRsp = 4,
    ReconnOpType_Sync_Info = 6,
    ReconnOpType_RelayLoadMapFinishedReq = 7,
    ReconnOpType_SyncPlayer2TeamersNotify = 8,
    ReconnOpType_SyncTeamers2PlayerNotify = 9,
    /// <summary>
    /// RECONNECT_END_OPERATION equals 9, the largest value in this enum, and RECONNECT_INVALID_OPR
    /// is 0. A range test between them spans 1 to 9, and 5 is among those numbers with no name.
    /// </summary>
    RECONNECT_END_OPERATION = ReconnOpType_SyncTeamers2PlayerNotify,
    RECONNECT_INVALID_OPR = 0,
    /// <summary>
    /// RECONNECT_OBSERVER_END is 6, the same number as ReconnOpType_Sync_Info, so comparing against
    /// either name gives the same result.
    /// </summary>
    RECONNECT_OBSERVER_END = ReconnOpType_Sync_Info,
    RECONNECT_TEAM_ADD_ROLE = ReconnOpType_SyncPlayer2TeamersNotify,
    RECONN_OP_LOAD_MAP_FINISHED = ReconnOpType_RelayLoadMapFinishedReq,
    ReconnectOpType_MatchReconnect = ReconnOpType_MatchReconnect,
    ReconnectOpType_MatchReconnectNotify = ReconnOpType_MatchReconnectNotify,
    ReconnectOpType_MultiPveRelay = ReconnOpType_RelayReq,
    ReconnectOpType_MultiPveRelayRsp = ReconnOpType_RelayRsp,
  }

  /// <summary>
  /// 对房间操作的枚举类型
  /// </summary>
  public enum RoomOpType {
    /// <summary>
    /// RoomOpType defines 29 operations numbered 1 to 29 without gaps. Every later member is an
    /// alias of one of them and adds no number.
    /// </summary>
    RoomOpType_ListPvpSvr = 1,
    RoomOpType_ListRoom = 2,
    RoomOpType_CreateRoom = 3,
    RoomOpType_ReadyStart = 4,
    RoomOpType_MasterStartGame = 5,
    RoomOpType_JoinRoom = 6,
    RoomOpType_Invite = 7,
    RoomOpType_Invited = 8,
    RoomOpType_Chat = 9,
    RoomOpType_Kickoff = 10,
    RoomOpType_AddAI = 11,
    RoomOpType_QuitRoom = 12,
    RoomOpType_SetMapOpt = 13,
    RoomOpType_ChangeTeam = 14,
    RoomOpType_ModCond = 15,
    RoomOpType_SearchRoom = 16,
    RoomOpType_ErrorNotify = 17,
    RoomOpType_QuickJoin = 18,
    RoomOpType_UpdateRoomList = 19,
    RoomOpType_ResetRoom = 20,
    RoomOpType_EnterFight = 21,
    RoomOpType_LeaveFight = 22,
    RoomOpType_BackToFrontEnd = 23,
    RoomOpType_UpdateWeaponInfo = 24,
    RoomOpType_ListSimplePvpSvrInfo = 25,
    RoomOpType_GetRecommendPvpSvrInfo = 26,
    RoomOpType_KickoffWarning = 27,
    RoomOpType_CancelKickoffWarning = 28,
    RoomOpType_OnlookFriOp = 29,
    /// <summary>
    /// Request and notify names share a number. For example, EnumRoomOpType_CHAT and
    /// EnumRoomOpType_CHAT_NOTIFY are both 9, so the value alone does not tell them apart. A switch
    /// cannot list both as separate case labels, because duplicate case constants do not compile.
    /// </summary>
    EnumRoomOpType_ADD_AI = RoomOpType_AddAI,
    EnumRoomOpType_BACK_TO_FRONTEND_NOTIFY = RoomOpType_BackToFrontEnd,
    EnumRoomOpType_CANCEL_KICKOFF_WARNING_NOTIFY = RoomOpType_CancelKickoffWarning,
    EnumRoomOpType_CHANGE_TEAM = RoomOpType_ChangeTeam,
    EnumRoomOpType_CHANGE_TEAM_NOTIFY = RoomOpType_ChangeTeam,
    EnumRoomOpType_CHAT = RoomOpType_Chat,
    EnumRoomOpType_CHAT_NOTIFY = RoomOpType_Chat,
    EnumRoomOpType_ERROR_NOTIFY = RoomOpType_ErrorNotify,
    EnumRoomOpType_GET_RECOMMEND_PVP_SVR_INFO = RoomOpType_GetRecommendPvpSvrInfo,
    EnumRoomOpType_GET_ROOM_LIST = RoomOpType_ListRoom,
    EnumRoomOpType_GET_SERVER_LIST = RoomOpType_ListPvpSvr,
    EnumRoomOpType_GET_SIMPLE_PVP_SVR_INFO = RoomOpType_ListSimplePvpSvrInfo,
    EnumRoomOpType_INVITED = RoomOpType_Invited,
    EnumRoomOpType_INVITED_NOTIFY = RoomOpType_Invited,
    /// <summary>
    /// EnumRoomOpType_INVITE_NOTIFY and EnumRoomOpType_INVITE_OUT both equal 7 (RoomOpType_Invite).
    /// EnumRoomOpType_INVITED and EnumRoomOpType_INVITED_NOTIFY both equal 8, so the two invite
    /// pairs differ only in being 7 or 8.
    /// </summary>
    EnumRoomOpType_INVITE_NOTIFY = RoomOpType_Invite,
    EnumRoomOpType_INVITE_OUT = RoomOpType_Invite,
    EnumRoomOpType_JOIN_NOTIFY = RoomOpType_JoinRoom,
    EnumRoomOpType_JOIN_ROOM = RoomOpType_JoinRoom,
    EnumRoomOpType_KICKOFF = RoomOpType_Kickoff,
    EnumRoomOpType_KICKOFF_NOTIFY = RoomOpType_Kickoff,
    EnumRoomOpType_KICKOFF_WARNING_NOTIFY = RoomOpType_KickoffWarning,
    EnumRoomOpType_MASTER_CREATE_ROOM = RoomOpType_CreateRoom,
    /// <summary>
    /// EnumRoomOpType_MASTER_READY_STAET_WARNING and EnumRoomOpType_KICKOFF_WARNING_NOTIFY both
    /// equal 27 (RoomOpType_KickoffWarning), so they are interchangeable in comparisons.
    /// </summary>
    EnumRoomOpType_MASTER_READY_STAET_WARNING = RoomOpType_KickoffWarning,
    EnumRoomOpType_MASTER_START_GAME = RoomOpType_MasterStartGame,
    EnumRoomOpType_MASTER_START_GAME_NOTIFY = RoomOpType_MasterStartGame,
    EnumRoomOpType_MOD_ROOM_CONDITIONS = RoomOpType_ModCond,
    EnumRoomOpType_MOD_ROOM_CONDITIONS_PASSWD_NOTIFY = RoomOpType_ModCond,
    /// <summary>
    /// The onlook enter and leave names map to 21 and 22, the same numbers as RoomOpType_EnterFight
    /// and RoomOpType_LeaveFight, not to a separate onlook range.
    /// </summary>
    EnumRoomOpType_ONLOOK_ENTER_FIGHT = RoomOpType_EnterFight,
    EnumRoomOpType_ONLOOK_FRI = RoomOpType_OnlookFriOp,
    EnumRoomOpType_ONLOOK_FRI_NOTIFY = RoomOpType_OnlookFriOp,
    EnumRoomOpType_ONLOOK_LEAVE_FIGHT = RoomOpType_LeaveFight,
    EnumRoomOpType_QUICK_JOIN = RoomOpType_QuickJoin,
    EnumRoomOpType_QUIT_NOTIFY = RoomOpType_QuitRoom,
    EnumRoomOpType_QUIT_ROOM = RoomOpType_QuitRoom,
    EnumRoomOpType_READY_START = RoomOpType_ReadyStart,
    EnumRoomOpType_READY_START_NOTIFY = RoomOpType_ReadyStart,
    EnumRoomOpType_RESET_ROOM_NOTIFY = RoomOpType_ResetRoom,
    EnumRoomOpType_SEARCH_ROOM_ID = RoomOpType_SearchRoom,
    EnumRoomOpType_SET_MAP_OPT = RoomOpType_SetMapOpt,
    EnumRoomOpType_SET_MAP_OPT_NOTIFY = RoomOpType_SetMapOpt,
    EnumRoomOpType_UPDATE_ROOM_LIST_NOTIFY = RoomOpType_UpdateRoomList,
    EnumRoomOpType_UPDATE_WEAPON_INFO = RoomOpType_UpdateWeaponInfo,
    EnumRoomOpType_UPDATE_WEAPON_INFO_NOTIFY = RoomOpType_UpdateWeaponInfo,
  }

  /// <summary>
  /// 房间的类型
  /// </summary>
  public enum RoomType {
    /// <summary>
    /// RoomType_None at 0 is also the default. ROOM_TYPE_NONE and ROOM_TYPE_NOT_SPECIFY below are
    /// the same 0, so an unset room type matches all three names.
    /// </summary>
    RoomType_None = 0,
    RoomType_1V1 = 1,
    RoomType_2V2 = 2,
    RoomType_FreeMove_1V1 = 3,
    RoomType_FreeMove_2V2 = 4,
    RoomType_FreeMove_3V3 = 5,
    RoomType_FreeMove_5V5 = 6,
    RoomType_TeamPVE = 7,
    RoomType_4V4 = 8,
    /// <summary>
    /// RoomType_MaxType is 9, yet distinct values continue from 10 up to 59. The values below
    /// RoomType_MaxType are only 0 to 8.
    /// </summary>
    RoomType_MaxType = 9,
    ET_PvpRoomMgrType_KoOFPVP = 10,
    ET_PvpRoomMgrType_PublicTest_1v1_SelectLans_1Pk = 11,
    /// <summary>
    /// From here on, each name either aliases an earlier value or takes a new number. PVE_Room,
    /// ROOM_MULTIPVE, ROOM_TYPE_PVE, ROOM_TYPE_TEAMPVE, RT_TEAM_PVE and TeamPVEMode all equal 7. No
    /// member uses 12 or 38, so those integers cast to RoomType have no name.
    /// </summary>
    PVE_Room = RoomType_TeamPVE,
    PVPRoom = 13,
    ROOMTYPE_1V1 = RoomType_1V1,
    ROOMTYPE_2V2 = RoomType_2V2,
    ROOMTYPE_4V4 = RoomType_4V4,
    ROOMTYPE_4VS4_MANUAL = 14,
    ROOMTYPE_8VS8_MANUAL_PVE = 15,
    ROOMTYPE_ALL = 16,
    ROOMTYPE_FREE2V2 = RoomType_FreeMove_2V2,
    ROOMTYPE_FREE4V4 = 17,
    ROOMTYPE_LUANDOU = 18,
    ROOM_CLASSIC_PVP = 19,
    ROOM_MULTIPVE = RoomType_TeamPVE,
    ROOM_TYPE_1V1 = RoomType_1V1,
    ROOM_TYPE_1V1_ACTIVE = 20,
    ROOM_TYPE_1V1_SIT = 21,
    ROOM_TYPE_2V2_ACTIVE = 22,
    ROOM_TYPE_2V2_SIT = 23,
    ROOM_TYPE_3V3 = 24,
    ROOM_TYPE_3V3_ACTIVE = 25,
    ROOM_TYPE_4V4_SIT = 26,
    ROOM_TYPE_5V5_ACTIVE = 27,
    ROOM_TYPE_AUTO = 28,
    ROOM_TYPE_CTF = 29,
    ROOM_TYPE_FESTIVAL_PVP = 30,
    /// <summary>
    /// Six names share 3 (RoomType_FreeMove_1V1). .NET does not say which name Enum.ToString
    /// returns for a duplicated value, so code should compare numbers rather than the text a value
    /// prints as.
    /// </summary>
    ROOM_TYPE_FREEMOVE_ONE_VS_ONE = RoomType_FreeMove_1V1,
    ROOM_TYPE_FREE_1V1 = RoomType_FreeMove_1V1,
    ROOM_TYPE_FREE_2V2 = RoomType_FreeMove_2V2,
    ROOM_TYPE_FREE_3V3 = RoomType_FreeMove_3V3,
    /// <summary>
    /// ROOM_TYPE_FREE_4V4 at 31 and ROOMTYPE_FREE4V4 at 17 are different values despite their
    /// similar names. The same holds for ROOM_TYPE_3V3 at 24 and RoomType_3V3 at 52, so a value
    /// matches only the one it was written with.
    /// </summary>
    ROOM_TYPE_FREE_4V4 = 31,
    ROOM_TYPE_FREE_CASUAL = 32,
    ROOM_TYPE_FREE_FESTPVE = 33,
    ROOM_TYPE_FREE_LEAGUE = 34,
    ROOM_TYPE_FREE_MODE = 35,
    ROOM_TYPE_GUILD = 36,
    ROOM_TYPE_MANUAL = 37,
    ROOM_TYPE_NONE = RoomType_None,
    ROOM_TYPE_NOT_SPECIFY = RoomType_None,
    ROOM_TYPE_PVE = RoomType_TeamPVE,
    ROOM_TYPE_PVP = 39,
    ROOM_TYPE_PVP_DUOQI = 40,
    ROOM_TYPE_PVP_ONE_PK = 41,
    ROOM_TYPE_PVP_ONE_PK_MATCH = 42,
    ROOM_TYPE_PVP_TEAM = 43,
    ROOM_TYPE_PVP_XIU_LUO = 44,
    ROOM_TYPE_PVP_XIU_LUO_MATCH = 45,
    ROOM_TYPE_SNATCH = 46,
    ROOM_TYPE_STANDING_ONE_VS_ONE = RoomType_1V1,
    ROOM_TYPE_TDM = 47,
    ROOM_TYPE_TEAMPVE = RoomType_TeamPVE,
    RT_TEAM_PVE = RoomType_TeamPVE,
    /// <summary>
    /// RoomType_1V1Normal and RoomType_1V1Rank (48 and 49) are new numbers, not aliases of
    /// RoomType_1V1 (1), so an equality test against 1 does not match them. The 2V2 pair at 50 and
    /// 51 works the same way against 2.
    /// </summary>
    RoomType_1V1Normal = 48,
    RoomType_1V1Rank = 49,
    RoomType_1V1_Freemove = RoomType_FreeMove_1V1,
    RoomType_2V2Normal = 50,
    RoomType_2V2Rank = 51,
    RoomType_2V2_Freemove = RoomType_FreeMove_2V2,
    RoomType_3V3 = 52,
    /// <summary>
    /// RoomType_5V5 aliases RoomType_FreeMove_5V5 (6). It is not a separate number.
    /// </summary>
    RoomType_5V5 = RoomType_FreeMove_5V5,
    RoomType_Double = 53,
    RoomType_FreeMove1V1 = RoomType_FreeMove_1V1,
    RoomType_FreeMove2V2 = RoomType_FreeMove_2V2,
    RoomType_PVE_9 = 54,
    RoomType_RealFreeMove = 55,
    RoomType_Six = 56,
    TeamPVEMode = RoomType_TeamPVE,
    freemove_1v1 = RoomType_FreeMove_1V1,
    freemove_2v2 = RoomType_FreeMove_2V2,
    freemove_3v3 = RoomType_FreeMove_3V3,
    freemove_5v5 = RoomType_FreeMove_5V5,
    pvp_ready = 57,
    /// <summary>
    /// whole_1v1, whole_2v2 and whole_4v4 alias the fixed types 1, 2 and 8, and the lowercase
    /// freemove names above alias 3 to 6.
    /// </summary>
    whole_1v1 = RoomType_1V1,
    whole_2v2 = RoomType_2V2,
    whole_4v4 = RoomType_4V4,
    RoomType_Laser = 58,
    RoomType_Normal = 59,
  }

  /// <summary>
  /// 房间中支持的房型flag
  /// 只能使用2的指数方值
  /// </summary>
  public enum SupportRoomTypeFlag {
    /// <summary>
    /// Each flag is a distinct power of two from 2 to 1024, so flags combine with bitwise OR and
    /// are tested with AND. For example, FIX_1V1 | FREEMOVE_2V2 is 2 | 16 = 18, and 18 &amp; 16 is
    /// nonzero. No name uses bit value 1. The enum has no Flags attribute, so ToString on a
    /// combined value such as 18 prints the number.
    /// </summary>
    SUPPORT_ROOM_TYPE_FLAG_FIX_1V1 = 2,
    SUPPORT_ROOM_TYPE_FLAG_FIX_2V2 = 4,
    SUPPORT_ROOM_TYPE_FLAG_FREEMOVE_1V1 = 8,
    SUPPORT_ROOM_TYPE_FLAG_FREEMOVE_2V2 = 16,
    SUPPORT_ROOM_TYPE_FLAG_FREEMOVE_3V3 = 32,
    SUPPORT_ROOM_TYPE_FLAG_FREEMOVE_5V5 = 64,
    SUPPORT_ROOM_TYPE_FLAG_TEAM_PVE = 128,
    SUPPORT_ROOM_TYPE_FLAG_FIX_4V4 = 256,
    SUPPORT_ROOM_TYPE_FHUNT_TWO_VS_TWO = 512,
    /// <summary>
    /// The four names below reuse existing bits (8, 16, 2 and 4) rather than adding new ones, so
    /// OR-ing an alias with its original leaves the mask unchanged.
    /// </summary>
    SUPPORT_ROOM_TYPE_FREEMOVE_ONE_VS_ONE = SUPPORT_ROOM_TYPE_FLAG_FREEMOVE_1V1,
    SUPPORT_ROOM_TYPE_FREEMOVE_TWO_VS_TWO = SUPPORT_ROOM_TYPE_FLAG_FREEMOVE_2V2,
    SUPPORT_ROOM_TYPE_STANDING_ONE_VS_ONE = SUPPORT_ROOM_TYPE_FLAG_FIX_1V1,
    SUPPORT_ROOM_TYPE_STANDING_TWO_VS_TWO = SUPPORT_ROOM_TYPE_FLAG_FIX_2V2,
    /// <summary>
    /// SUPPORT_ROOM_TYPE_STAND_TWO_VS_TWO_ENHANCED takes 1024, the next power of two after 512, so
    /// each flag still owns one bit.
    /// </summary>
    SUPPORT_ROOM_TYPE_STAND_TWO_VS_TWO_ENHANCED = 1024,
  }

  public enum RaidsOp {
    /// <summary>
    /// Raid operations run 1 to 5, with the Mult variants at 4 and 5 after the single ones. There
    /// is no zero member, so an unset value is 0 and matches no operation.
    /// </summary>
    RaidsOp_Once = 1,
    RaidsOp_Quick = 2,
    RaidsOp_Reset = 3,
    RaidsOp_MultOnce = 4,
    RaidsOp_MultQuick = 5,
  }

  public enum RemindType {
    /// <summary>
    /// 飘字方式
    /// </summary>
    REMINDTYPE_ERR = 1,
    /// <summary>
    /// 弹窗方式
    /// </summary>
    REMINDTYPE_MESSAGEBOX = 2,
  }

  public enum RoleAttrChangeType {
    /// <summary>
    /// Change kinds run 1 to 3 with no zero member, so the default 0 names none of them.
    /// </summary>
    CS_CHANGE_ARMERSHEMELIST = 1,
    CS_CHANGE_ARMERINFO = 2,
    CS_CHANGE_ARMEREXPIRED = 3,
  }

  public enum RoleAttrType {
    /// <summary>
    /// Attribute ids run 1 to 15 without gaps, and no two names share a value, so each number maps
    /// to exactly one name.
    /// </summary>
    CRITICALLEVEL = 1,
    AGILITY = 2,
    WEAPONKNOWLEDGE = 3,
    TACTICSKNOWLEDGE = 4,
    SKILLPOWER = 5,
    ROLE_ATTR_2 = 6,
    ROLE_ATTR_3 = 7,
    ROLE_ATTR_4 = 8,
    ROLE_ATTR_5 = 9,
    ROLE_ATTR_6 = 10,
    RoleAttr_Ailments = 11,
    RoleAttr_Armor = 12,
    RoleAttr_Attack = 13,
    RoleAttr_Magic = 14,
    RoleAttr_Vitality = 15,
  }

  public enum RoleOpErrorReasonDef {
    /// <summary>
    /// Role operation errors count down from -50001. No name uses -50029 or -50040 to -50049, so
    /// those codes cast to this enum have no name. The numbering jumps to -50050 for the resource
    /// shortage and lansquenet codes that follow.
    /// </summary>
    ROLE_OP_ERR_INVALID_PLAYER = -50001,
    ROLE_OP_ERR_INVALID_TARGET = -50002,
    ROLE_OP_ERR_INVALID_CONSUME = -50003,
    ROLE_OP_ERR_LEVEL_LIMIT = -50004,
    ROLE_OP_ERR_NO_ENOUGH_MONEY = -50005,
    ROLE_OP_ERR_CONSUME_IS_TARGET = -50006,
    ROLE_OP_ERR_CONSUME_IS_NOT_WEAPON = -50007,
    ROLE_OP_ERR_CONSUME_DUP = -50008,
    ROLE_OP_ERR_QUALITY_CFG = -50009,
    ROLE_OP_ERR_CONSUME_QUALITY_LOW = -50010,
    ROLE_OP_ERR_CONSUME_ITEM_LESS = -50011,
    ROLE_OP_ERR_QUALITY_REACH_LIMIT = -50012,
    ROLE_OP_ERR_INVALID_CHANGE_PLAY_LIST_TYPE = -50013,
    ROLE_OP_ERR_INVALID_ATTR = -50014,
    ROLE_OP_ERR_ATTR_POINT_NULL = -50015,
    ROLE_OP_ERR_PLAY_LIST_FULL = -50016,
    ROLE_OP_ERR_NO_ENOUGH_CONSUME = -50017,
    ROLE_OP_ERR_MAX_GRADE = -50018,
    ROLE_OP_ERR_NO_IN_CFG = -50019,
    ROLE_OP_ERR_GRADE_NO_IN_CFG = -50020,
    ROLE_OP_ERR_PLAY_LIST_INVALID_INDEX = -50021,
    ROLE_OP_ERR_WEAPON_TYPE_ERR = -50022,
    ROLE_OP_ERR_LOGIN_REWARD_DAY_ERR = -50023,
    ROLE_OP_ERR_LOGIN_REWARD_RECEIVED = -50024,
    ROLE_OP_ERR_SIGINGED_RECEIVED = -50025,
    ROLE_OP_ERR_ADDITEM_FAILED = -50026,
    ROLE_OP_ERR_NOT_REMEDY_COUNT = -50027,
    ROLE_OP_ERR_NOT_ENOUGH_SIGING_DAY = -50028,
    ROLE_OP_ERR_CANNOT_REMEDY_SIGINGED = -50030,
    ROLE_OP_ERR_CANNOT_PVP = -50031,
    ROLE_OP_ERR_CANNOT_CHALL = -50032,
    /// <summary>
    /// The INVITE_RESULT and ERROR_ codes from -50033 to -50038 sit inside the same band as the
    /// role errors. Any code that maps this band to messages or handling has to cover them too.
    /// </summary>
    INVITE_RESULT_SELF_VERSION_LOW = -50033,
    INVITE_RESULT_FRIEND_VERSION_LOW = -50034,
    INVITE_RESULT_NEED_UPDATE = -50035,
    ERROR_LANSQUENET_LOCK = -50036,
    ERROR_LANSQUENET_UNLOCK = -50037,
    ERROR_DISABLE_AS_MATERIAL = -50038,
    ROLE_OP_ERR_INVITEE_CANNOT_PVP = -50039,
    ROLE_OP_ERR_NOT_ENOUGH_GEM = -50050,
    ROLE_OP_ERR_NOT_ENOUGH_GOLD = -50051,
    ROLE_OP_ERR_NOT_ENOUGH_EXP = -50052,
    ROLE_OP_ERR_NOT_ENOUGH_LANS = -50053,
    ROLE_OP_ERR_LANS_INVALID = -50054,
    ROLE_OP_ERR_LANS_NOT_IN_PLAYLIST = -50055,
    ROLE_OP_ERR_LANS_SAME_TYPE = -50056,
    ROLE_OP_ERR_LANS_TYPE_NOT_MATCH = -50057,
    ROLE_OP_ERR_LANS_SIZE_FULL = -50058,
    ROLE_OP_ERR_LANS_NO_SCHEME = -50059,
    ROLE_OP_ERR_KOF_INVALID_IDX = -50060,
    ROLE_OP_ERR_KOF_INVALID_WEAPON = -50061,
  }

  public enum ResOPReason {
    /// <summary>
    /// 玩家自身操作
    /// </summary>
    RES_OP_REASON_NULL = 0,
    /// <summary>
    /// Values run 1 to 43, skip 44 to 48, and continue from 49, so casting any of 44 to 48 gives an
    /// unnamed reason. RES_OP_REASON_NULL at 0 is what an unset reason reads as.
    /// </summary>
    RES_OP_REASON_FIRST_MEET_GIFT = 1,
    RES_OP_REASON_DAILY_LOGIN_REWARD = 2,
    RES_OP_REASON_VIP_GIFT = 3,
    RES_OP_REASON_CHARGE_GIFT = 4,
    RES_OP_REASON_ACTIVITY_GIFT = 5,
    RES_OP_REASON_LOTTERY_GIFT = 6,
    RES_OP_REASON_MONTHLY_CARD_GIFT = 7,
    RES_OP_REASON_WEEKLY_CARD_GIFT = 8,
    RES_OP_REASON_ACTIVITY = 9,
    RES_OP_REASON_CHARGE = 10,
    RES_OP_REASON_GIFT_PACK = 11,
    RES_OP_REASON_BUY_GOLD = 12,
    RES_OP_REASON_CHLG = 13,
    RES_OP_REASON_LEVEL = 14,
    RES_OP_REASON_SELL = 15,
    RES_OP_REASON_MAIN_TASK = 16,
    RES_OP_REASON_DAILY_TASK = 17,
    RES_OP_REASON_FRIEND_SYS = 18,
    RES_OP_REASON_DISMISS = 19,
    RES_OP_REASON_WELFARE = 20,
    RES_OP_REASON_SYS_GIFT = 21,
    RES_OP_REASON_FOR_TEST = 22,
    RES_OP_REASON_MAIL = 23,
    RES_OP_REASON_PVP = 24,
    RES_OP_REASON_PAY_RETRY = 25,
    RES_OP_REASON_SWEEP = 26,
    RES_OP_REASON_CHLG_TOP_AWARD = 27,
    RES_OP_REASON_SEVENTASK = 28,
    RES_OP_REASON_AQ_ADD = 29,
    RES_OP_REASON_USR_GIFT_TYPE1 = 30,
    RES_OP_REASON_USR_GIFT_TYPE2 = 31,
    RES_OP_REASON_USR_GIFT_TYPE3 = 32,
    RES_OP_REASON_COMPOSE_WEAPON = 33,
    RES_OP_REASON_ACHIEVEMENT = 34,
    RES_OP_REASON_COMSUMRAIDS = 35,
    RES_OP_REASON_WEAPON_DRAW_GET = 36,
    RES_OP_REASON_WEAPON_DECOMPOSE_GET = 37,
    RES_OP_REASON_WEAPON_COMPOSE_GET = 38,
    RES_OP_REASON_MULTIPVE_PROPDROP = 39,
    RES_OP_REASON_MULTPVE_TOP_AWARD = 40,
    RES_OP_REASON_MULTIPVE_GOLD_AWARD = 41,
    RES_OP_REASON_OLDERTASK = 42,
    RES_OP_REASON_ANNIVERSARY = 43,
    RES_OP_REASON_PRODUCE_ETC = 49,
    RES_OP_REASON_PILOT_FIFTY = 50,
    RES_OP_REASON_UPGRADE_WEAPON_LEVEL = 51,
    RES_OP_REASON_PROMOTE_WEAPON_QUALITY = 52,
    RES_OP_REASON_UPGRADE_WEAPON_PART = 53,
    RES_OP_REASON_UPGRADE_ROLE_ARMOR = 54,
    RES_OP_REASON_PROMOTE_LANSQUENET_QUALITY = 55,
    RES_OP_REASON_UPGRADE_LANSQUENET_LEVEL = 56,
    RES_OP_REASON_UPGRADE_LANSQUENET_ARMOR = 57,
    RES_OP_REASON_UPGRADE_VEHICLE_LEVEL = 58,
    RES_OP_REASON_STRENGTHEN_VEHICLE_ATTR = 59,
    RES_OP_REASON_UNLOCK_LANSQUENET_SOCK = 60,
    RES_OP_REASON_EMPLOY_LANSQUENET = 61,
    RES_OP_REASON_MAIN_SHOP = 62,
    RES_OP_REASON_PVP_SHOP = 63,
    RES_OP_REASON_CHLG_SHOP = 64,
    RES_OP_REASON_REFRESH_PVP_SHOP = 65,
    RES_OP_REASON_LOTTERY = 66,
    RES_OP_REASON_BUY_VIGOR = 67,
    RES_OP_REASON_CHLG_REBORN = 68,
    RES_OP_REASON_CHLG_RESET = 69,
    RES_OP_REASON_LEVEL_RESET = 70,
    RES_OP_REASON_CONSUME = 71,
    RES_OP_REASON_BLESS = 72,
    RES_OP_REASON_HIRE_FRIEND = 73,
    RES_OP_REASON_WEAPON_EXPIRED = 74,
    RES_OP_REASON_PVP_USE_ITEM = 75,
    RES_OP_REASON_AQ_DEL = 76,
    RES_OP_REASON_TRANSFER_ROLE = 77,
    RES_OP_REASON_FESTIVAL_CHEST_ON = 78,
    RES_OP_REASON_FESTIVAL_REBORN = 79,
    RES_OP_REASON_ZONE_CHAT = 80,
    RES_OP_REASON_WEAPON_DRAW = 81,
    RES_OP_REASON_WEAPON_DECOMPOSE = 82,
    RES_OP_REASON_WEAPON_COMPOSE = 83,
    RES_OP_REASON_MTT_SIGNUP = 84,
    RES_OP_REASON_SHAKE_REWARD = 85,
    RES_OP_REASON_GUILD_AWARD = 86,
    RES_OP_REASON_ROLE_RENAME = 87,
    RES_OP_REASON_GUILD_RENAME = 88,
    RES_OP_REASON_GUILD_ACTION = 89,
    RES_OP_REASON_EQUIP_SCHEME = 90,
    RES_OP_REASON_ARMER_SHOP = 91,
    RES_OP_REASON_FREE_MOVE_LADDER_AWARD = 92,
    RES_OP_REASON_FREE_MOVE_RANK_AWARD = 93,
    RES_OP_REASON_GUILD_SHOP = 94,
    RES_OP_REASON_LMRANK_AWARD = 95,
    RES_OP_REASON_GUILD_CONSUM = 96,
    RES_OP_REASON_UPGRADE_ONECLICK_LANS = 97,
    RES_OP_REASON_BET_SOLO_PAY = 98,
    RES_OP_REASON_CONSUME_ETC = 99,
    RES_OP_REASON_PILOT_HUNDRED = 100,
    /// <summary>
    /// RES_OP_REASON_PRODUCE_BEGIN (101) and RES_OP_REASON_PRODUCE_END (500) bracket the reasons
    /// 102 to 110. RES_OP_REASON_COMPOSE at 10000 lies outside both and outside the 0 to 110 run.
    /// </summary>
    RES_OP_REASON_PRODUCE_BEGIN = 101,
    RES_OP_REASON_LM_GRADE_AWARD = 102,
    RES_OP_REASON_LM_GOD_AWARD = 103,
    RES_OP_REASON_GUILD_LIVENESS_GIFT = 104,
    RES_OP_REASON_ALARM_TASK = 105,
    RES_OP_REASON_BACKFLOW_TASK = 106,
    RES_OP_REASON_NEWER_SHOP = 107,
    RES_OP_REASON_BLESSING_ACT = 108,
    RES_OP_REASON_CRUSADE = 109,
    RES_OP_REASON_BET_SOLO = 110,
    RES_OP_REASON_PRODUCE_END = 500,
    RES_OP_REASON_COMPOSE = 10000,
  }

  public enum RefreshFriStatusType {
    /// <summary>
    /// REFRESH_SYS is 0, so a refresh type that is never set reads as a system refresh.
    /// </summary>
    REFRESH_SYS = 0,
    REFRESH_USR = 1,
  }

  public enum RoleUpdataReason {
    /// <summary>
    /// UPDATE_ROLE_GM at 0 is the default, so an unset reason reads as this value; the remaining
    /// reasons run 1 to 8 without gaps.
    /// </summary>
    UPDATE_ROLE_GM = 0,
    UPDATE_ROLE_GAME = 1,
    /// <summary>
    /// 闯关
    /// </summary>
    RoleUpdataReason_Chlg = 2,
    /// <summary>
    /// 扫荡
    /// </summary>
    RoleUpdataReason_Raids = 3,
    /// <summary>
    /// 赠送礼品
    /// </summary>
    GiftInvitation_Accept = 4,
    /// <summary>
    /// 闯关专属橙卡
    /// </summary>
    RoleUpdataReason_ChlgSpecDrop = 5,
    /// <summary>
    /// 多人协作专属橙卡
    /// </summary>
    RoleUpdataReason_MultPveSpecDrop = 6,
    /// <summary>
    /// 十字军战专属橙卡
    /// </summary>
    RoleUpdataReason_Crusade = 7,
    /// <summary>
    /// 多人协作玩家经验
    /// </summary>
    RoleUpdataReason_MultPve = 8,
  }

  /// <summary>
  /// Only two relay codes are named. RELAT_ERR_TOKEN_EXPIRED at -65051 sits one below -65050, the
  /// lower end of the band given in the first member's comment.
  /// </summary>
  public enum RelaErrCode {
    /// <summary>
    ///-65001~-65050 中转
    /// </summary>
    RELAT_ERR_RELA_BEGIN = -65001,
    /// <summary>
    /// token过期
    /// </summary>
    RELAT_ERR_TOKEN_EXPIRED = -65051,
  }

  /// <summary>
  /// 举报玩家
  /// </summary>
  public enum ReportErrCode {
    /// <summary>
    /// 举报太过频繁
    /// </summary>
    REPORT_ERR_FASTER = -121001,
    /// <summary>
    /// Report errors run from -121001 down to -121005 without gaps.
    /// </summary>
    REPORT_ERR_REPEAT = -121002,
    REPORT_ERR_SYS_BUSY = -121003,
    REPORT_ERR_TIMES_DEPLETE = -121004,
    /// <summary>
    /// report self
    /// </summary>
    REPORT_ERR_REPORT_SELF = -121005,
  }

  /// <summary>
  /// 停止或恢复领取体力
  /// </summary>
  public enum RefuseVigorStatus {
    /// <summary>
    /// RefuseVigorStatus_Off is 0, so a status that is never set reads as off.
    /// </summary>
    RefuseVigorStatus_Off = 0,
    RefuseVigorStatus_On = 1,
  }

  /// <summary>
  /// Rename errors count down from -93400 to -93407 without gaps. This band starts at -93400
  /// itself, while most error enums here start one below a round number.
  /// </summary>
  public enum RenameCardErrCode {
    /// <summary>
    /// 系统错误
    /// </summary>
    RENAME_ERR_SERVER_ERROR = -93400,
    /// <summary>
    /// 消耗物品不足
    /// </summary>
    RENAME_ERR_NOT_ENOUGH_ITEM = -93401,
    /// <summary>
    /// 玩家名字不合法
    /// </summary>
    RENAME_ERR_NAME_IS_DIRTY = -93402,
    /// <summary>
    /// 改名太长了
    /// </summary>
    RENAME_ERR_NAME_TOO_LENGHT = -93403,
    /// <summary>
    /// 玩家名字已经存在
    /// </summary>
    RENAME_ERR_ALREADY_EXIST = -93404,
    /// <summary>
    /// 无行会
    /// </summary>
    RENAME_ERR_WITHOUT_GUILD = -93405,
    /// <summary>
    /// 不是团长
    /// </summary>
    RENAME_ERR_GUILD_CAPTAION = -93406,
    /// <summary>
    /// 功能开闭
    /// </summary>
    RENAME_ERR_FUNC_CLOSED = -93407,
  }

  /// <summary>
  /// TASKSETTYPE_MAX is 3, one past TASKSETTYPE_BACKFLOW (2), while NRD_TASK takes 4 above it. A
  /// test of value &lt; TASKSETTYPE_MAX accepts only 0 to 2.
  /// </summary>
  public enum RandTaskSetType {
    TASKSETTYPE_INVALID = 0,
    TASKSETTYPE_ALARM = 1,
    TASKSETTYPE_BACKFLOW = 2,
    /// <summary>
    /// 类型最大值
    /// </summary>
    TASKSETTYPE_MAX = 3,
    NRD_TASK = 4,
  }

  /// <summary>
  /// These codes follow the same order of names as TaskOpErrorReasonDef (invalid type, unfinished,
  /// invalid id, already got, config, zero income), but the numbers differ. TaskOpErrorReasonDef
  /// also adds TASK_GETLIST_REPEAT, which puts its zero income at -83007 rather than the sixth
  /// slot, so one enum's values cannot be cast across to the other.
  /// </summary>
  public enum RandTaskErrCode {
    RANDTASK_INVALID_TASKSET_TYPE = -129001,
    RANDTASK_AWARD_TASK_UNFINISHED = -129002,
    RANDTASK_INVALID_TASKID = -129003,
    RANDTASK_AWARD_ALREADY_GET = -129004,
    RANDTASK_CONFIG_ERR = -129005,
    RANDTASK_ZERO_INCOME = -129006,
  }

  public enum RES_DEFINE {
    /// <summary>
    /// Resource ids run 1000 to 1011, and RES_MAX at 1012 is one past the last. So value - RES_GOLD
    /// gives indexes 0 to 11, and RES_MAX - RES_GOLD gives 12, an array length that covers every
    /// resource.
    /// </summary>
    RES_GOLD = 1000,
    RES_GEM = 1001,
    RES_VIGOR = 1002,
    RES_EXP = 1003,
    RES_ATTRIBUTE = 1004,
    RES_FIGHT_BLESS = 1005,
    RES_RAID = 1006,
    RES_PVP_MONEY = 1007,
    RES_FRIEND_MONEY = 1008,
    RES_CHLG_MONEY = 1009,
    RES_CHLG_SKIP = 1010,
    RES_GUILD_MONEY = 1011,
    RES_MAX = 1012,
  }

  /// <summary>
  /// 游戏中客户端看到的单位的队伍id
  /// </summary>
  public enum ROOM_TEAM_ID {
    /// <summary>
    /// 游戏中客户端看到的AA方
    /// </summary>
    ROOM_TEAM_BLUE = 0,
    /// <summary>
    /// 游戏中客户端看到的BB方
    /// </summary>
    ROOM_TEAM_RED = 1,
  }

  /// <summary>
  /// Seven-task errors run from -84001 down to -84003 without gaps.
  /// </summary>
  public enum SevenTaskErrCode {
    SEVEN_TASK_OP_ERROR = -84001,
    SEVEN_TASK_OP_TIMEOUT = -84002,
    SEVEN_TASK_REWARD_HAVE_GET = -84003,
  }

  /// <summary>
  /// Seven-task operations run 1 to 3 with no zero member, so an unset operation is 0 and names
  /// none of them.
  /// </summary>
  public enum SevenTaskOpType {
    SEVENTASK_ALL = 1,
    SEVENTASK_UP = 2,
    SEVENTASK_GETAWARD = 3,
  }

  public enum SIGINGAWARDTYPE {
    /// <summary>
    /// Sign-in award kinds run 1 to 5. The default 0 names none of them.
    /// </summary>
    SAT_VIGOR = 1,
    SAT_GOLD = 2,
    SAT_GEM = 3,
    SAT_ITEM = 4,
    SAT_LANSQUENE = 5,
  }

  /// <summary>
  /// SkinErrCode类型
  /// </summary>
  public enum SkinErrCode {
    /// <summary>
    /// Skin errors run from -85001 down to -85005 without gaps.
    /// </summary>
    SKIN_OP_ERROR = -85001,
    SKIN_OP_CFG_BUY = -85002,
    SKIN_OP_HAVE_BUY = -85003,
    SKIN_OP_HAVE_REPLACE = -85004,
    SKIN_OP_NO_BUY = -85005,
  }

  /// <summary>
  /// 操作类型
  /// </summary>
  public enum SkinOpType {
    /// <summary>
    /// SKIN_OP_INIT aliases 1, and both SKIN_OP_TYPE_USE and TYPE_WEAR alias 3. An operation equal
    /// to 3 therefore compares equal to SKIN_REPLACE and to both aliases.
    /// </summary>
    SKIN_ALL = 1,
    SKIN_UP = 2,
    SKIN_REPLACE = 3,
    SKIN_OP_INIT = SKIN_ALL,
    SKIN_OP_TYPE_USE = SKIN_REPLACE,
    TYPE_WEAR = SKIN_REPLACE,
  }

  public enum SKIN_STATE_TYPE {
    /// <summary>
    /// Skin states run 0 to 3, with SKIN_STATE_NO_BUY as the 0 default. TITLE_STATE_TYPE further
    /// down uses the same 0 to 3 layout.
    /// </summary>
    SKIN_STATE_NO_BUY = 0,
    SKIN_STATE_HAVE_BUY = 1,
    SKIN_STATE_ON = 2,
    SKIN_STATE_DEL = 3,
  }

  public enum SKIPCHLGCHOOSE_TYPE {
    /// <summary>
    /// SKIPCHLGCHOOSE_TYPE_FIX_DYNC_SKIP is 3, the same as FIXSKIP | DYNCSKIP (1 | 2), so (value
    /// &amp; SKIPCHLGCHOOSE_TYPE_FIXSKIP) != 0 holds for both 1 and 3. NOT_CHOOSE at 0 is the
    /// default.
    /// </summary>
    SKIPCHLGCHOOSE_TYPE_NOT_CHOOSE = 0,
    SKIPCHLGCHOOSE_TYPE_FIXSKIP = 1,
    SKIPCHLGCHOOSE_TYPE_DYNCSKIP = 2,
    SKIPCHLGCHOOSE_TYPE_FIX_DYNC_SKIP = 3,
  }

  /// <summary>
  /// Save-player errors run from -127001 down to -127008 without gaps.
  /// </summary>
  public enum SavePlayerErrCode {
    /// <summary>
    /// 邀请系统内部错误
    /// </summary>
    SAVE_PLAYER_INTERNAL_ERROR = -127001,
    /// <summary>
    /// 活动未开放
    /// </summary>
    SAVE_PLAYER_ACTIVITY_NOT_ACTIVE = -127002,
    /// <summary>
    /// 已领取
    /// </summary>
    SAVE_PLAYER_HAVE_RECEIVED = -127003,
    /// <summary>
    /// 数据库错误
    /// </summary>
    SAVE_PLAYER_DB_ERROR = -127004,
    /// <summary>
    /// 邀请创建角色人数已满
    /// </summary>
    SAVE_PLAYER_MAX_INVITERS = -127005,
    /// <summary>
    /// 设置该玩家为每天邀请的朋友人数已满
    /// </summary>
    SAVE_PLAYER_MAX_INVITE_ONE_DAY = -127006,
    /// <summary>
    /// 无效的参数
    /// </summary>
    SAVE_PLAYER_INVALID_PARAMETER = -127007,
    /// <summary>
    /// 老玩家帮忙已领取
    /// </summary>
    SAVE_PLAYER_HAVE_BACKED = -127008,
  }

  public enum ServerFriendStatus {
    /// <summary>
    /// Status values ascend from 1 to 5, with ServerFriendStatus_Ready last. There is no zero
    /// member, so an unset status reads as 0.
    /// </summary>
    ServerFriendStatus_GetOpenID = 1,
    ServerFriendStatus_GetGID = 2,
    ServerFriendStatus_GetGameData = 3,
    ServerFriendStatus_GetCreateRole = 4,
    ServerFriendStatus_Ready = 5,
  }

  public enum SexType {
    /// <summary>
    /// SexType has no zero member, so the default value 0 is neither named sex and Enum.IsDefined
    /// returns false for it.
    /// </summary>
    SEXTYPE_MAN = 1,
    SEXTYPE_WOMAN = 2,
  }

  public enum SuicideReason {
    /// <summary>
    /// SUICIDE_REASON_UNKOWN at 0 is also what SUICIDE_REASON_DEFAULT and SuicideReason_Default
    /// name below. Any of the three matches an unset reason.
    /// </summary>
    SUICIDE_REASON_UNKOWN = 0,
    SUICIDE_REASON_VEHICLE_DIE = 1,
    SUICIDE_REASON_BOSS_DIE = 2,
    SUICIDE_REASON_BOMD_TIME_OVER = 3,
    SUICIDE_REASON_HOSTAGE_MURDERED = 4,
    SUICIDE_REASON_BOMD_MOVE_PATH_END = 5,
    SUICIDE_REASON_TASK_LEVEL_KILL_ALL = 6,
    /// <summary>
    /// The names below mix aliases, such as FinalPathEndOvertime = 5, Kidnapped = 4 and
    /// KilledInVehicle = 1, with new numbers that run from 7 to 20 without gaps.
    /// </summary>
    FinalPathEndOvertime = SUICIDE_REASON_BOMD_MOVE_PATH_END,
    FirstTimeMoveOvertime = 7,
    Kidnapped = SUICIDE_REASON_HOSTAGE_MURDERED,
    KilledInVehicle = SUICIDE_REASON_VEHICLE_DIE,
    SRLOV_NORMAL = 8,
    SRT_KILL = 9,
    SR_FINISH_EFFECT = 10,
    SR_KillAll = SUICIDE_REASON_TASK_LEVEL_KILL_ALL,
    SR_LevelTotalEnd = 11,
    SR_NORMAL_SUICIDE = 12,
    SUICIDE_FELL_OUT_WORLD = 13,
    SUICIDE_OUT_ORIGIN_POINT = 14,
    SUICIDE_REASON_AUTO_TEST_MODE = 15,
    SUICIDE_REASON_DEFAULT = SUICIDE_REASON_UNKOWN,
    SUICIDE_REASON_TASK_DESTORY = 16,
    SUICIDE_REASON_TIMING_EXPLOSIVES = SUICIDE_REASON_BOMD_TIME_OVER,
    SuicideReason_Boom = SUICIDE_REASON_BOMD_TIME_OVER,
    SuicideReason_Default = SUICIDE_REASON_UNKOWN,
    SuicideReason_InGameEnd = 17,
    SuicideReason_Skill = 18,
    Suicide_NormalSuicide = 19,
    TooManyBulletHitErrors = 20,
  }

  public enum SYNC_NPC_STATUS_TYPE {
    /// <summary>
    /// SYNC_NPC_STATUS_IDLE at 0 is the default. ENST_Walk below aliases SYNC_NPC_STATUS_TOPOS (1),
    /// so both names match the same status.
    /// </summary>
    SYNC_NPC_STATUS_IDLE = 0,
    SYNC_NPC_STATUS_TOPOS = 1,
    SYNC_NPC_STATUS_PAHT = 2,
    ENST_Attack = 3,
    ENST_FreeMove = 4,
    ENST_Walk = SYNC_NPC_STATUS_TOPOS,
  }

  /// <summary>
  /// uintSrvStat错误
  /// </summary>
  public enum SvrStatCode {
    /// <summary>
    /// -70001:无效参数
    /// </summary>
    SVRSTAT_ERR_INVALID_PARAM = -70001,
    /// <summary>
    /// -70002:无效的功能id
    /// </summary>
    SVRSTAT_ERR_INVALID_FUNC_ID = -70002,
    /// <summary>
    /// -70003:没有存活的svr
    /// </summary>
    SVRSTAT_ERR_HAVE_NOT_ALIVE_SVR = -70003,
    /// <summary>
    /// -70004;无效的请求体
    /// </summary>
    SVRSTAT_ERR_INVALID_MSG_BODY = -70004,
    /// <summary>
    /// -70007;功能已关闭
    /// </summary>
    SVRSTAT_ERR_FUNC_DISABLED = -70007,
    /// <summary>
    /// -70008;功能已锁闭--相对开启来说,功能暂时无法使用
    /// </summary>
    SVRSTAT_ERR_FUNC_LOCKED = -70008,
  }

  /// <summary>
  /// SHOP_ACTIVITY_TYPE_BUY_COUNT_AND_TOTAL_COUNT_LIMIT is 3, the same as COUNT_LIMIT |
  /// BUY_COUNT_LIMIT (1 | 2), so (value &amp; 1) != 0 holds for both 1 and 3. The normal type at 0
  /// is the default.
  /// </summary>
  public enum ShopActivityType {
    /// <summary>
    /// 一般活动
    /// </summary>
    SHOP_ACTIVITY_TYPE_NOMAL = 0,
    /// <summary>
    /// 商品总数量限制
    /// </summary>
    SHOP_ACTIVITY_TYPE_COUNT_LIMIT = 1,
    /// <summary>
    /// 商品每天数量限制
    /// </summary>
    SHOP_ACTIVITY_TYPE_BUY_COUNT_LIMIT = 2,
    /// <summary>
    /// 商品每天和总数量限制
    /// </summary>
    SHOP_ACTIVITY_TYPE_BUY_COUNT_AND_TOTAL_COUNT_LIMIT = 3,
  }

  /// <summary>
  /// Only 0 and 1 are named, and SHOP_BUY_TYPE_NORMAL at 0 is what an unset buy type reads as.
  /// </summary>
  public enum ShopBuyType {
    /// <summary>
    /// 商品每天限制
    /// </summary>
    SHOP_BUY_TYPE_NORMAL = 0,
    /// <summary>
    /// 商品每赛季限制
    /// </summary>
    SHOP_BUY_TYPE_DAILY = 1,
  }

  /// <summary>
  /// 商店商品类型
  /// </summary>
  public enum ShopCommodityType {
    /// <summary>
    /// 钻石
    /// </summary>
    COMMODITY_TYPE_GEM = 1,
    /// <summary>
    /// 资源
    /// </summary>
    COMMODITY_TYPE_RESOURCE = 2,
    /// <summary>
    /// 防盾
    /// </summary>
    COMMODITY_TYPE_SHIELD = 3,
    /// <summary>
    /// 碉堡
    /// </summary>
    COMMODITY_TYPE_BUILDING = 4,
  }

  /// <summary>
  /// 商品循环类型
  /// </summary>
  public enum ShopCycleType {
    /// <summary>
    /// 不循环
    /// </summary>
    SHOP_CYCLETYPE_NOT_CYCLE = 0,
    /// <summary>
    /// 每天刷新
    /// </summary>
    SHOP_CYCLETYPE_DAILY_CYCLE = 1,
  }

  /// <summary>
  /// 商品状态类型
  /// </summary>
  public enum ShopStatus {
    /// <summary>
    /// SHOP_STATUS_NOMAL at 0 is the default, so an item with no status set reads as neither new
    /// nor hot.
    /// </summary>
    SHOP_STATUS_NOMAL = 0,
    /// <summary>
    /// 新商品
    /// </summary>
    SHOP_STATUS_NEW = 1,
    /// <summary>
    /// 热销
    /// </summary>
    SHOP_STATUS_HOT = 2,
  }

  /// <summary>
  /// 商店提示
  /// </summary>
  public enum ShopTipsType {
    /// <summary>
    /// 道具新商品
    /// </summary>
    SHOP_TIPS_TYPE_NEW = 1,
    /// <summary>
    /// 道具热销商品
    /// </summary>
    SHOP_TIPS_TYPE_HOT = 2,
    /// <summary>
    /// 抽奖新商品
    /// </summary>
    SHOP_TIPS_TYPE_LOTTERY_NEW = 3,
    /// <summary>
    /// 抽奖热销商品
    /// </summary>
    SHOP_TIPS_TYPE_LOTTERY_HOT = 4,
    /// <summary>
    /// 道具热销总
    /// </summary>
    SHOP_TIPS_TYPE_ITEM_HOT = 5,
    /// <summary>
    /// 道具新商品总
    /// </summary>
    SHOP_TIPS_TYPE_ITEM_NEW = 6,
    /// <summary>
    /// 武器热销商品
    /// </summary>
    SHOP_TIPS_TYPE_WEAPON_HOT = 7,
    /// <summary>
    /// 武器新商品
    /// </summary>
    SHOP_TIPS_TYPE_WEAPON_NEW = 8,
    /// <summary>
    /// 佣兵热销总
    /// </summary>
    SHOP_TIPS_TYPE_LAUSQUENETS_HOT = 9,
    /// <summary>
    /// 佣兵新商品总
    /// </summary>
    SHOP_TIPS_TYPE_LAUSQUENETS_NEW = 10,
    /// <summary>
    /// 消耗品热销总
    /// </summary>
    SHOP_TIPS_TYPE_CONSUM_HOT = 11,
    /// <summary>
    /// 消耗品新商品总
    /// </summary>
    SHOP_TIPS_TYPE_CONSUM_NEW = 12,
    /// <summary>
    /// 礼包热销总
    /// </summary>
    SHOP_TIPS_TYPE_GIFT_PACKAGE_HOT = 13,
    /// <summary>
    /// 礼包新商品总
    /// </summary>
    SHOP_TIPS_TYPE_GIFT_PACKAGE_NEW = 14,
    /// <summary>
    /// 武器广告页
    /// </summary>
    SHOP_TIPS_TYPE_ADVERT_WEAPON = 15,
    /// <summary>
    /// 佣兵广告页
    /// </summary>
    SHOP_TIPS_TYPE_ADVERT_LAUSQUENETS = 16,
    /// <summary>
    /// 消耗品广告页
    /// </summary>
    SHOP_TIPS_TYPE_ADVERT_CONSUM = 17,
    /// <summary>
    /// 礼包广告页
    /// </summary>
    SHOP_TIPS_TYPE_ADVERT_GIFT_PACKAGE = 18,
    /// <summary>
    /// 活动buff购买提示
    /// </summary>
    SHOP_TIPS_TYPE_ACT_POINT = 19,
    /// <summary>
    /// 充值
    /// </summary>
    SHOP_TIPS_TYPE_RECHARGE = 20,
    /// <summary>
    /// 充值返利
    /// </summary>
    SHOP_TIPS_TYPE_RECHARGE_RETURN = 21,
    /// <summary>
    /// 热点肝钻
    /// </summary>
    SHOP_TIPS_TYPE_TARGET_RPACTICE_GEM = 22,
    /// <summary>
    /// 热点肝金跳转
    /// </summary>
    SHOP_TIPS_TYPE_TARGET_RPACTICE_GOLD = 23,
    /// <summary>
    /// 马赛克热销商品
    /// </summary>
    SHOP_TIPS_TYPE_ONE_ITEM_HOT = 24,
    /// <summary>
    /// 马赛克新商品
    /// </summary>
    SHOP_TIPS_TYPE_ONE_ITEM_NEW = 25,
    /// <summary>
    /// 限量商店新商品
    /// </summary>
    SHOP_TIPS_TYPE_PK_SHOP_NEW = 26,
    /// <summary>
    /// 限量商店热销商品
    /// </summary>
    SHOP_TIPS_TYPE_PK_SHOP_HOT = 27,
    /// <summary>
    /// 限量商店功能入口提醒-新商品
    /// </summary>
    SHOP_TIPS_TYPE_PK_SHOP_ENTRACE_NEW = 28,
    /// <summary>
    /// 限量商店功能入口提醒-热销
    /// </summary>
    SHOP_TIPS_TYPE_PK_SHOP_ENTRACE_HOT = 29,
    /// <summary>
    /// 限量商店功能入口次数上限提醒
    /// </summary>
    SHOP_TIPS_TYPE_PK_SHOP_TIPS = 30,
    /// <summary>
    /// 加载页背景图广告
    /// </summary>
    SHOP_TIPS_TYPE_LOADING_BG_AD = 31,
    /// <summary>
    /// 加载页前景图广告
    /// </summary>
    SHOP_TIPS_TYPE_LOADING_FG_AD = 32,
    /// <summary>
    /// 皮肤商店新商品
    /// </summary>
    SHOP_TIPS_TYPE_AVATAR_SHOP_NEW = 33,
    /// <summary>
    /// 皮肤商店热销
    /// </summary>
    SHOP_TIPS_TYPE_AVATAR_SHOP_HOT = 34,
    /// <summary>
    /// 皮肤商店提示
    /// </summary>
    SHOP_TIPS_TYPE_AVATAR_SHOP_TIPS = 35,
    /// <summary>
    /// 购买跳过闯关初始提示之 跳过商店入口新商品
    /// </summary>
    SHOP_TIPS_TYPE_CHLG_SHOP_ENTRACE_NEW = 36,
    /// <summary>
    /// 购买跳过闯关初始提示之 跳过商店入口热销
    /// </summary>
    SHOP_TIPS_TYPE_CHLG_SHOP_ENTRACE_HOT = 37,
    /// <summary>
    /// 购买跳过闯关初始提示之 跳过商店  新商品
    /// </summary>
    SHOP_TIPS_TYPE_CHLG_SHOP_NEW = 38,
    /// <summary>
    /// 购买跳过闯关初始提示之 跳过商店  热销商品
    /// </summary>
    SHOP_TIPS_TYPE_CHLG_SHOP_HOT = 39,
  }

  public enum ShopTypeDefine {
    /// <summary>
    /// Shop type ids run 1 to 15 without gaps, and there is no zero member.
    /// </summary>
    SHOP_TYPE_GEM_DEFINE = 1,
    SHOP_TYPE_GOLD_DEFINE = 2,
    SHOP_TYPE_VIGOR_DEFINE = 3,
    SHOP_TYPE_ATTRPOINT_DEFINE = 4,
    SHOP_TYPE_WEAPON_DEFINE = 5,
    SHOP_TYPE_LANSQUENET_DEFINE = 6,
    SHOP_TYPE_CONSUM_DEFINE = 7,
    SHOP_TYPE_WAR_BLESSIN_DEFINEG = 8,
    SHOP_TYPE_GIFT_PACKAGE_DEFINE = 9,
    SHOP_TYPE_FRAGMENT_DEFINE = 10,
    SHOP_TYPE_MATERIAL_DEFINE = 11,
    SHOP_TYPE_SKIN = 12,
    SHOP_TYPE_SKIPCHLG = 13,
    SHOP_TYPE_ARMER = 14,
    SHOP_TYPE_WEAPON_SKIN = 15,
  }

  public enum SkillEffectType {
    /// <summary>
    /// Effect types run 0 to 3, so SkillEffectType_Damage is the default for an unset effect.
    /// </summary>
    SkillEffectType_Damage = 0,
    SkillEffectType_AreaDamage = 1,
    SkillEffectType_SkillBreak = 2,
    SkillEffectType_Add_Hp = 3,
  }

  public enum TITLE_STATE_TYPE {
    /// <summary>
    /// Title states use the same 0 to 3 layout as SKIN_STATE_TYPE, with TITLE_STATE_NOT_YET_GOT as
    /// the default. The two are distinct types, so comparing across them needs a cast.
    /// </summary>
    TITLE_STATE_NOT_YET_GOT = 0,
    TITLE_STATE_HAVE_GOT = 1,
    TITLE_STATE_ON = 2,
    TITLE_STATE_DEL = 3,
  }

  public enum SellErrorReasonDef {
    /// <summary>
    /// Sell errors run from -52001 down to -52012 without gaps.
    /// </summary>
    ERR_SELL_UNKNOW_OPTYPE = -52001,
    ERR_SELL_PROP_NOT_ENOUGH = -52002,
    ERR_SELL_WEAPON_NOT_EXIST = -52003,
    ERR_SELL_LANSQUENET_NOT_EXIST = -52004,
    ERR_SELL_GET_ITEMINFO_CFG = -52005,
    ERR_SELL_GOLD_LIMIT = -52006,
    ERR_SELL_WEAPON_DISABLE_SELL = -52007,
    ERR_SELL_WEAPON_LAST_PERMANENT = -52008,
    ERR_SELL_INVALID_RES_NUM = -52009,
    ERR_SELL_INVALID_OPERATION = -52010,
    ERR_SELL_INVALID_COUNT = -52011,
    ERR_SELL_WEAPON_SKIN_NOT_EXIST = -52012,
  }

  /// <summary>
  /// 出售的类型
  /// </summary>
  public enum SellOpType {
    /// <summary>
    /// Sell operation types start at 3, so 0 to 2 have no name. SOLD_CHARACTER and XSSI_WEAPON
    /// alias 5 and 4, and SOLD_ITEM_OP_BY_RESID adds 7.
    /// </summary>
    SELLOPTYPE_PROP = 3,
    SELLOPTYPE_WEAPON = 4,
    SELLOPTYPE_LANSQUENET = 5,
    SELLOPTYPE_WEAPON_SKIN = 6,
    SOLD_CHARACTER = SELLOPTYPE_LANSQUENET,
    SOLD_ITEM_OP_BY_RESID = 7,
    XSSI_WEAPON = SELLOPTYPE_WEAPON,
  }

  /// <summary>
  /// Share types run 1 to 5. The first uses the SHARETYPE prefix and the rest use YSRESTYPE, but
  /// all belong to this one enum and need the ShareType qualifier.
  /// </summary>
  public enum ShareType {
    /// <summary>
    /// FR爆点位 排位赛
    /// </summary>
    SHARETYPE_RANK = 1,
    /// <summary>
    /// FR爆点位 成就
    /// </summary>
    YSRESTYPE_ACHI = 2,
    /// <summary>
    /// FR爆点位 战绩
    /// </summary>
    YSRESTYPE_RECORD = 3,
    /// <summary>
    /// FR爆点位 最高记录
    /// </summary>
    YSRESTYPE_WEEKBEST = 4,
    /// <summary>
    /// FR爆点位 赠送赛季通知
    /// </summary>
    YSRESTYPE_GIVENOTIFY = 5,
  }

  public enum SpawnActivieType {
    /// <summary>
    /// Activation types run 0 to 3, and SpawnActivieType_Auto is the default for an unset value.
    /// </summary>
    SpawnActivieType_Auto = 0,
    SpawnActivieType_Timer = 1,
    SpawnActivieType_Event = 2,
    SpawnActivieType_Event_Auto = 3,
  }

  public enum SpawnQueueType {
    /// <summary>
    /// The second member carries the SpawnActivieType_ prefix but belongs to SpawnQueueType, so it
    /// must be written as SpawnQueueType.SpawnActivieType_Queue_OnebyOne. Its value 1 matches
    /// SpawnActivieType_Timer only as a number, and comparing the two types needs a cast.
    /// </summary>
    SpawnQueueType_Squad = 0,
    SpawnActivieType_Queue_OnebyOne = 1,
  }

  public enum StoreType {
    /// <summary>
    /// Store types run 0 to 7. MAX_STORE_TYPE_COUNT at 8 equals their count, so it works as the
    /// length of an array indexed by store type.
    /// </summary>
    STORE_TYPE_SYSTEM = 0,
    STORE_TYPE_PVE = 1,
    STORE_TYPE_PVP = 2,
    STORE_TYPE_CHLG = 3,
    STORE_TYPE_GUILD = 4,
    STORE_TYPE_ARMER = 5,
    STORE_TYPE_PLATVIP = 6,
    STORE_TYPE_NEWER = 7,
    MAX_STORE_TYPE_COUNT = 8,
  }

  public enum TargetType {
    /// <summary>
    /// TARGET_TYPE_SELF aliases ROLE_TYPE (1). A target of 1 therefore compares equal to both
    /// names.
    /// </summary>
    ROLE_TYPE = 1,
    LANSQUENE_TYPE = 2,
    VEHICLE_TYPE = 3,
    TARGET_TYPE_FRIEND = 4,
    TARGET_TYPE_SELF = ROLE_TYPE,
  }

  public enum TaskOpErrorReasonDef {
    /// <summary>
    /// Task errors run from -83001 down to -83007 without gaps.
    /// </summary>
    TASK_INVALID_TASK_CATEGORY = -83001,
    TASK_AWARD_TASK_UNFINISHED = -83002,
    TASK_INVALID_TASKID = -83003,
    TASK_AWARD_ALREADY_GET = -83004,
    TASK_CONFIG_ERR = -83005,
    TASK_GETLIST_REPEAT = -83006,
    TASK_ZERO_INCOME = -83007,
  }

  public enum TaskOpType {
    /// <summary>
    /// Task operations run 1 to 4. The OP_ names below alias GETAWARD (3), GETLIST (1) and
    /// UPDATETASK (2), and OPENWIN has no alias.
    /// </summary>
    TASKOPTYPE_GETLIST = 1,
    TASKOPTYPE_UPDATETASK = 2,
    TASKOPTYPE_GETAWARD = 3,
    TASKOPTYPE_OPENWIN = 4,
    OP_GETAWARD = TASKOPTYPE_GETAWARD,
    OP_GETLIST = TASKOPTYPE_GETLIST,
    OP_UPDATE = TASKOPTYPE_UPDATETASK,
  }
}

#endregion Designer generated code
