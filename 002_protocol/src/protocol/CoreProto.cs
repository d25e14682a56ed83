/*
 * Defines numeric codes for guild, login, league match, lottery, mail, item and match-invite
 * operations in the protocol namespace, as plain enums with no methods or shared state. Most error
 * enums use negative values, usually in a band of their own, such as -88xxx for guilds or -30xxx
 * for login. Operation, type and state enums are small non-negative counters. Many enums add
 * second names that share a value with an earlier member, so several spellings convert to the same
 * int. Where a value is implicit, a member's position sets its number, so inserting a line changes
 * the numbers of the members after it.
 */
namespace protocol
{
    /// <summary>
    /// Every value is explicit, from -88085 up to -88010, with gaps. For example, -88070, -88069
    /// and -88060 to -88054 are unused, so a new code can take a free number without moving an
    /// existing one.
    /// </summary>
    public enum GuildErrCode
    {
        GUILD_ERR_UPDATE_TITLE_NO_MEMBER = -88085,
        GUILD_ERR_UPDATE_TITLE_INTERNAL_ERROR = -88084,
        GUILD_ERR_UPDATE_TITLE_NO_GUILD = -88083,
        GUILD_ERR_DILATATION_INVALID_ARGUMENT = -88082,
        GUILD_ERR_DILATATION_FUNC_CLOSE = -88081,
        GUILD_ERR_UPDATE_PVP_SCORE_INVALID_TYPE = -88080,
        GUILD_ERR_UPDATE_PVP_SCORE_NO_MEMBER = -88079,
        GUILD_ERR_UPDATE_PVP_SCORE_INTERNAL_ERROR = -88078,
        GUILD_ERR_UPDATE_PVP_SCORE_NO_GUILD = -88077,
        GUILD_ERR_QUERY_RANK_DETAIL_MEMBER_NOT_FOUND = -88076,
        GUILD_ERR_QUERY_RANK_DETAIL_INTERNAL_ERROR = -88075,
        GUILD_ERR_QUERY_RANK_DETAIL_NO_GUILD = -88074,
        GUILD_ERR_DILATATION_CONSUM_FAIL = -88073,
        GUILD_ERR_DILATATION_NUM_LIMIT = -88072,
        GUILD_ERR_DILATATION_NO_GUILD = -88071,
        GUILD_ERR_MemberDAILYLIVENESS_FULL = -88068,
        GUILD_ERR_GUILDDAILYLIVENESS_FULL = -88067,
        GUILD_ERR_GUILDLIVENESS_SYSTEMERROR = -88066,
        GUILD_ERR_LIVENESS_LOCK = -88065,
        GUILD_ERR_JOIN_IS_MEMBER = -88064,
        GUILD_ERR_JOIN_IS_APPLY_MEMBER = -88063,
        GUILD_ERR_SLOGAN_INFO_IS_DIRTY = -88062,
        GUILD_ERR_ANNOUNCEMENT_INFO_IS_DIRTY = -88061,
        GUILD_ERR_MANAGEMENT_PERMISSION_DENIED = -88053,
        GUILD_ERR_FIRED_PERMISSION_DENIED = -88052,
        GUILD_ERR_APPOINTMENT_NUM_LIMIT = -88051,
        GUILD_ERR_GROWTH_SIGNED = -88042,
        GUILD_ERR_GROWTH_NOTINGUILD = -88041,
        GUILD_ERR_LEAVE_GUILD_TIME_LIMIT = -88032,
        GUILD_ERR_LEAVE_GUILD_CAPTAION_LIMIT = -88031,
        GUILD_ERR_JOIN_GUILD_PERMISSION_DENIED = -88029,
        GUILD_ERR_JOIN_GUILD_TOTAL_MEMBER_LIMIT = -88028,
        GUILD_ERR_JOIN_GUILD_APPLY_NO_EXIST = -88027,
        GUILD_ERR_JOIN_GUILD_APPLY_MAX_LIMIT = -88026,
        GUILD_ERR_JOIN_GUILD_LEVEL_LIMIT = -88025,
        GUILD_ERR_JOIN_GUILD_MAX_LIMIT = -88024,
        GUILD_ERR_JOIN_GUILD_PRIVATE = -88023,
        GUILD_ERR_JOIN_ALREADY_BEEN_JOIN = -88022,
        GUILD_ERR_JOIN_GUILD_NO_EXIST = -88021,
        GUILD_ERR_CREATE_ALREADY_BEEN_JOIN = -88019,
        GUILD_ERR_CREATE_SPAWN_GUILDID_FAIL = -88018,
        GUILD_ERR_CREATE_CONSUM_FAIL = -88017,
        GUILD_ERR_CREATE_GUILD_LEVEL = -88016,
        GUILD_ERR_CREATE_GUILD_NAME_TOO_LONG = -88015,
        GUILD_ERR_CREATE_GUILD_NAME_EXIST = -88014,
        GUILD_ERR_CREATE_GUILD_IS_DIRTY = -88013,
        GUILD_ERR_CREATE_GUILD_INVALID_PARAM = -88012,
        GUILD_ERR_CREATE_GUILD_NO_MONEY = -88011,
        GUILD_ERR_CREATE_GUILD_NUM_LIMIT = -88010
    }
    /// <summary>
    /// The first nine members are implicit and run from 0 (NULL) to 8 (APPLY_GUILD_LIST). The names
    /// that follow add no new values.
    /// </summary>
    public enum GuildHROpType
    {
        CS_GUILD_HR_OP_TYPE_NULL,
        CS_GUILD_HR_OP_TYPE_JOIN,
        CS_GUILD_HR_OP_TYPE_JOIN_APPLY,
        CS_GUILD_HR_OP_TYPE_CONFIRM_APPLY,
        CS_GUILD_HR_OP_TYPE_LEAVE,
        CS_GUILD_HR_OP_TYPE_APPOINTMENT,
        CS_GUILD_HR_OP_TYPE_FIRED,
        CS_GUILD_HR_OP_TYPE_QUERY_APPLY_LIST,
        CS_GUILD_HR_OP_TYPE_APPLY_GUILD_LIST,
        /// <summary>
        /// These GuildHROpType_ names are aliases. For example, GuildHROpType_LeaveGuild is
        /// CS_GUILD_HR_OP_TYPE_LEAVE, which is 4. Only NULL (0) and JOIN (1) have no alias. A value
        /// with two names may print as either one through Enum.ToString or Enum.GetName, so compare
        /// values, not strings.
        /// </summary>
        GuildHROpType_ApplyForJoinGuild = CS_GUILD_HR_OP_TYPE_JOIN_APPLY,
        GuildHROpType_ConfirmJoinApply = CS_GUILD_HR_OP_TYPE_CONFIRM_APPLY,
        GuildHROpType_GuildMemberAppointment = CS_GUILD_HR_OP_TYPE_APPOINTMENT,
        GuildHROpType_GuildMemberFired = CS_GUILD_HR_OP_TYPE_FIRED,
        GuildHROpType_LeaveGuild = CS_GUILD_HR_OP_TYPE_LEAVE,
        GuildHROpType_QueryApplyGuildList = CS_GUILD_HR_OP_TYPE_APPLY_GUILD_LIST,
        GuildHROpType_QueryApplyList = CS_GUILD_HR_OP_TYPE_QUERY_APPLY_LIST,
    }
    /// <summary>
    /// FAIL is 0, so a default-initialized GuildJoinResult equals FAIL. SUCCESS is 1 and AUDIT is
    /// 2.
    /// </summary>
    public enum GuildJoinResult
    {
        GUILD_JOIN_RESULT_FAIL,
        GUILD_JOIN_RESULT_SUCCESS,
        GUILD_JOIN_RESULT_AUDIT
    }
    /// <summary>
    /// UNLIMITED is 0 and is the type's default value. AUDIT is 1 and PRIVATE is 2.
    /// </summary>
    public enum GuildJoinState
    {
        GUILD_JOIN_STATE_UNLIMITED,
        GUILD_JOIN_STATE_AUDIT,
        GUILD_JOIN_STATE_PRIVATE
    }
    /// <summary>
    /// Listed from -124004 up to -124001. LansquenetPKErrorType also uses these four numbers, so a
    /// bare integer code can only be read together with its enum type.
    /// </summary>
    public enum GuildLivenessGiftErrCode
    {
        GUILD_LIVENESS_GIFT_CLOSE = -124004,
        GUILD_LIVENESS_GIFT_CFG_UNINITIALIZED = -124003,
        GUILD_LIVENESS_GIFT_LIVENESS_NO_ENOUGH = -124002,
        GUILD_LIVENESS_GIFT_ALREADY_GOT = -124001
    }
    public enum GuildLivenessGiftType
    {
        GUILD_LIVENESS_GIFT_NO_GET,
        GUILD_LIVENESS_HAVE_GET
    }
    /// <summary>
    /// Counting starts at 1, so the members run 1 to 8, with DILATATION_10 as 8. 0 has no name, so
    /// default(GuildLogType) matches no member.
    /// </summary>
    public enum GuildLogType
    {
        GUILD_LOG_TYPE_JOIN = 1,
        GUILD_LOG_TYPE_LEAVE,
        GUILD_LOG_TYPE_APPOINTMENT_ADMIN,
        GUILD_LOG_TYPE_APPOINTMENT_CAPTAIN,
        GUILD_LOG_TYPE_APPOINTMENT_MEMBERS,
        GUILD_LOG_TYPE_FIRED,
        GUILD_LOG_TYPE_DILATATION_1,
        GUILD_LOG_TYPE_DILATATION_10
    }
    /// <summary>
    /// Numbers follow listing order: MEMBERS 0, ADMIN 1, CAPTAIN 2.
    /// </summary>
    public enum GuildPosition
    {
        GUILD_POSITION_MEMBERS,
        GUILD_POSITION_ADMIN,
        GUILD_POSITION_CAPTAIN
    }
    /// <summary>
    /// Runs 10 to 13 in the same member order as the first four GuildRankType members, which are 0
    /// to 3. Each pair differs by exactly 10: GuildRankBizId_Pvp is 12 and GuildRankType_Pvp is 2.
    /// </summary>
    public enum GuildRankBizIdType
    {
        GuildRankBizId_Comm = 10,
        GuildRankBizId_Grade,
        GuildRankBizId_Pvp,
        GuildRankBizId_FreeMovePvp
    }
    public enum GuildRankType
    {
        GuildRankType_Comm,
        GuildRankType_Grade,
        GuildRankType_Pvp,
        GuildRankType_FreeMovePvp,
        /// <summary>
        /// Equals 4, the count of the members before it. The aliases after it point back to 0, 2 or
        /// 3 rather than continuing the count.
        /// </summary>
        GuildRankType_Num,
        /// <summary>
        /// Each of the three ranked kinds Comm, Pvp and FreeMovePvp has three aliases. For example,
        /// GRT_MAIN, GUILD_RANK and TypeAll are all 0.
        /// </summary>
        GRT_FREEMOVE = GuildRankType_FreeMovePvp,
        GRT_MAIN = GuildRankType_Comm,
        GRT_PK = GuildRankType_Pvp,
        GUILDDEFTIME_RANK = GuildRankType_Pvp,
        GUILDPKMATCH_RANK = GuildRankType_FreeMovePvp,
        GUILD_RANK = GuildRankType_Comm,
        TypeAll = GuildRankType_Comm,
        TypeFreeMove = GuildRankType_FreeMovePvp,
        TypePVP = GuildRankType_Pvp,
        /// <summary>
        /// Set explicitly to 8, which lies outside 0 to 3 and above GuildRankType_Num.
        /// </summary>
        TypeSelf = 8,
    }
    public enum HandShakeErrorDef
    {
        /// <summary>
        /// Only this member is explicit. The rest count upward by one: CREATE_PLAYER_FAILED is
        /// -11084, PVPSVR_PLAYER_NOT_EXIST is -11083, INVALID_MAGIC_NUMBER is -11082 and
        /// GAMESVR_PLAYER_NOT_ONLINE is -11081. A member appended at the end would get -11080.
        /// </summary>
        HAND_SHAKE_ERR_SET_DETAIL_FAILED = -11085,
        HAND_SHAKE_ERR_CREATE_PLAYER_FAILED,
        HAND_SHAKE_ERR_PVPSVR_PLAYER_NOT_EXIST,
        HAND_SHAKE_ERR_PLAYER_NOT_INVALID_MAGIC_NUMBER,
        HAND_SHAKE_ERR_GAMESVR_PLAYER_NOT_ONLINE
    }
    public enum IDIPShopCfgDef
    {
        /// <summary>
        /// Values fall from -80001 to -80004 in listing order, the reverse of GuildErrCode's
        /// ascending listing.
        /// </summary>
        IDIP_SHOP_CFG_NO_CHANGE = -80001,
        IDIP_SHOP_CFG_NO_INIT = -80002,
        IDIP_SHOP_CFG_NO_VERSION_ERROR = -80003,
        IDIP_SHOP_CFG_ID_NO_FIND = -80004
    }
    /// <summary>
    /// Explicit values 1 to 3. 0 has no name.
    /// </summary>
    public enum ITEM_TYPE
    {
        ITEM_TYPE_PROP = 1,
        ITEM_SUIPIAN = 2,
        FROME_PART = 3,
    }
    public enum InGameReconnErrDef
    {
        /// <summary>
        /// The band -11101 to -11106 sits near HandShakeErrorDef (-11085 to -11081) without
        /// overlapping it.
        /// </summary>
        INGAME_RECONN_ERR_GAME_HAS_ENDED = -11101,
        INGAME_RECONN_ERR_INVALID_MAGIC_NUMBER = -11102,
        INGAME_RECONN_ERR_ROOM_NOT_EXIST = -11103,
        INGAME_RECONN_ERR_PLAYER_NOT_EXIST = -11104,
        INGAME_RECONN_ERR_NOT_AI_PLAYER = -11105,
        INGAME_RECONN_ERR_POSSESS_AI_PLAYER_FAIL = -11106
    }
    public enum IsPublic
    {
        ISPUBLIC_NO,
        ISPUBLIC_YES
    }
    public enum ItemUseErrCode
    {
        ITEM_USE_ERR_CFG_NULL = -67001,
        ITEM_USE_ERR_RES_ID = -67002,
        ITEM_USE_ERR_COUNT = -67003,
        ITEM_USE_ERR_COOLING = -67004
    }
    public enum ItemUseType
    {
        ITEM_USE_TYPE,
        ITEM_USE_CD_GIFT
    }
    public enum LansquenetLatticeUnlockError
    {
        ERROR_UNLOCK_LANSQUENET_UNABLE = -21001,
        ERROR_UNLOCK_LANSQUENET_CFG_NO_FIND = -21002,
        ERROR_UNLOCK_LANSQUENET_NO_ENOUGH_GEM = -21003,
        ERROR_UNLOCK_LANSQUENET_MAX = -21004
    }
    /// <summary>
    /// Uses the same -124001 to -124004 as GuildLivenessGiftErrCode, but lists them in the opposite
    /// direction.
    /// </summary>
    public enum LansquenetPKErrorType
    {
        LANS_PK_ERR_MODE_ERR = -124001,
        LANS_PK_ERR_INVALID_TARGET = -124002,
        LANS_PK_ERR_INVALID_LANSQUENET_GID = -124003,
        LANS_PK_ERR_PLAYER_HAS_REBORN = -124004
    }
    public enum LbsErrCode
    {
        /// <summary>
        /// Two runs: -120001 to -120004, then -120014 to -120016. -120005 to -120013 are unused.
        /// </summary>
        PLAYER_SHAKE_DAILY_TIMES_EXCEED = -120001,
        PLAYER_SHAKE_GAMELEVEL_JUNIOR = -120002,
        PLAYER_SHAKE_DAILY_TASKS_LESS = -120003,
        PLAYER_SHAKE_MISMATCH = -120004,
        LBS_SEARCH_TRANS_ERROR = -120014,
        LBS_LOOT_SVC_ERROR = -120015,
        LBS_PLAYER_FRIENDEXT_ERROR = -120016
    }
    public enum LevelDegree
    {
        /// <summary>
        /// Counting starts at 1, so HellLevel is 3 and 0 has no name.
        /// </summary>
        NormalLevel = 1,
        HardLevel,
        HellLevel
    }
    public enum LmBroadcastType
    {
        LmBroadcastType_Promote = 1,
        LmBroadcastType_Place,
        LmBroadcastType_KillGod,
        LmBroadcastType_GodFirstChange,
        LmBroadcastType_BeGod,
        LmBroadcastType_KillFirstGod,
        /// <summary>
        /// These Broadcast names alias the six members above, whose values are 1 to 6.
        /// BroadcastTypeKillFirstGod, for example, is 6.
        /// </summary>
        BroadcastTypeBeGod = LmBroadcastType_BeGod,
        BroadcastTypeGodFirstChange = LmBroadcastType_GodFirstChange,
        BroadcastTypeKillFirstGod = LmBroadcastType_KillFirstGod,
        BroadcastTypeKillGod = LmBroadcastType_KillGod,
        BroadcastTypePlace = LmBroadcastType_Place,
        BroadcastTypePromote = LmBroadcastType_Promote,
    }
    public enum LmErrCode
    {
        /// <summary>
        /// Two runs: -95020 to -95043 is listed first, with -95034 absent, then -95007 up to
        /// -95000. -95008 to -95019 are unused.
        /// </summary>
        LM_ERROR_MATCH_SELF = -95020,
        LM_ERROR_MATCH_OVER_TIME = -95021,
        LM_ERROR_MATCHING = -95022,
        LM_ERROR_INVALID_ROOM_TYPE = -95023,
        LM_ERROR_OPPONENT_OFFLINE = -95024,
        LM_ERROR_ALLOC_PVPSVR_FAILED = -95025,
        LM_ERROR_HAVE_NOT_LM_INFO = -95026,
        LM_ERROR_INVALID_LM_RANKID = -95027,
        LM_ERROR_NOT_IN_MEMORY = -95028,
        LM_ERROR_GET_MATCH_POOL_FAIL = -95029,
        LM_ERROR_SAVE_ROLE_FAILED = -95030,
        LM_ERROR_CREATE_START_MATCH_TRANS = -95031,
        LM_ERROR_MATCH_BUSY = -95032,
        LM_ERROR_NOT_IN_MATCH_TIME = -95033,
        LM_ERROR_DISTRICT_FULL = -95035,
        LM_ERROR_INSERT_DISTRICT_FAILED = -95036,
        LM_ERROR_DINGJISAI = -95037,
        LM_ERROR_DISTRICT_LOADING = -95038,
        LM_ERROR_CHEAT = -95039,
        LM_ERROR_GUEST = -95040,
        LM_ERROR_MATCH_NOT_OPEN = -95041,
        LM_ERROR_MATCH_OLD_VERSION = -95042,
        LM_ERROR_BATTLEID_NOT_MATCH = -95043,
        LM_ERROR_MILITARYRANK_LOW = -95007,
        LM_ERROR_NO_OPEN = -95006,
        LM_ERROR_NO_APPLY_TIME = -95005,
        LM_ERROR_TRY_AGAIN = -95004,
        LM_ERROR_GET_CFG = -95003,
        LM_ERROR_OP_COMM = -95002,
        LM_ERROR_HAVE_APPAY = -95001,
        LM_ERROR_NO_APPAY = -95000
    }
    public enum LmOpType
    {
        /// <summary>
        /// Counting starts at 1, so LmOpType_History is 16.
        /// </summary>
        LmOpType_Login = 1,
        LmOpType_Cfg,
        LmOpType_Detail,
        LmOpType_Apply,
        LmOpType_Match,
        LmOpType_CancelMatch,
        LmOpType_AreaRankTop,
        LmOpType_SelfRankTop,
        LmOpType_Settlement,
        LmOpType_AwardCfg,
        LmOpType_TestInfo,
        LmOpType_ObNotify,
        LmOpType_Broadcast,
        LmOpType_GlobalBroadcast,
        LmOpType_SetShieldGrade,
        LmOpType_History
    }
    public enum LmPromotionMatchResult
    {
        PROMOTION_MATCH_RESULT_NOTBEGIN,
        PROMOTION_MATCH_RESULT_WIN,
        PROMOTION_MATCH_RESULT_LOSE,
        /// <summary>
        /// LM_PROMOMATCH_NO_START and enLPMR_NoMatch are both 0, the same value as NOTBEGIN.
        /// enLPMR_Win is 1 and enLPMR_Lose is 2.
        /// </summary>
        LM_PROMOMATCH_NO_START = PROMOTION_MATCH_RESULT_NOTBEGIN,
        enLPMR_Lose = PROMOTION_MATCH_RESULT_LOSE,
        enLPMR_NoMatch = PROMOTION_MATCH_RESULT_NOTBEGIN,
        enLPMR_Win = PROMOTION_MATCH_RESULT_WIN,
    }
    public enum LoginErrorReasonDef
    {
        /// <summary>
        /// The first group runs from -30001 down to -30038, with -30026 unused.
        /// </summary>
        LOGIN_ERR_GET_ROLEID_FAILED = -30001,
        LOGIN_ERR_GEN_ROLEID_FAILED = -30002,
        LOGIN_ERR_CREATE_NEW_ROLE_FAILED = -30003,
        LOGIN_ERR_SAVE_PROFILE_FAILED = -30004,
        LOGIN_ERR_SAVE_DETAIL_FAILED = -30005,
        LOGIN_ERR_SAVE_ROLEID_FAILED = -30006,
        LOGIN_ERR_PLAYER_FULL = -30007,
        LOGIN_ERR_PLAYER_ALREADY_ONLINE = -30008,
        LOGIN_ERR_PLAYER_CHECK_ONLINE_FAILED = -30009,
        LOGIN_ERR_PLAYER_SET_ONLINE_FAILED = -30010,
        LOGIN_ERR_PLAYER_GET_PROFILE_FAILED = -30011,
        LOGIN_ERR_PLAYER_GET_DETAIL_FAILED = -30012,
        LOGIN_ERR_PLAYER_WAITE = -30013,
        LOGIN_ERR_KICK_PRE_SESSION = -30014,
        LOGIN_ERR_PLAYER_BE_FIGHT = -30015,
        LOGIN_ERR_SERVER_BUSY = -30016,
        LOGIN_ERR_NOT_PERMIT = -30017,
        LOGIN_ERR_TIMEOUT = -30018,
        LOGIN_ERR_KICKOFF_FAILED = -30019,
        LOGIN_ERR_INVALID_PARA = -30020,
        LOGIN_ERR_KICKOFF_TIMEOUT = -30021,
        LOGIN_ERR_SERVER_STOP = -30022,
        LOGIN_ERR_PLAYER_IDIP_LOCK = -30023,
        LOGIN_ERR_LOW_CLI_VER = -30024,
        LOGIN_ERR_LOW_LOGIN_FILLDATA = -30025,
        LOGIN_ERR_ALREADY_SEND_LOGIN_REQ = -30027,
        LOGIN_ERR_OVER_DAILY_MAX_ONLINE_TIME = -30028,
        LOGIN_ERR_LIMITED_USER = -30029,
        LOGIN_ERR_USER_NO_GID = -30030,
        LOGIN_ERR_TODAY_REG_FULL = -30031,
        LOGIN_ERR_ROLE_LIST_FULL = -30032,
        LOGIN_ERR_CREATE_NAME_FAILED = -30033,
        LOGIN_ERR_SAVE_INNER_FRIEND_FAILED = -30034,
        LOGIN_ERR_CAN_NOT_TRANFER_GUEST_ROLE_DATA = -30035,
        LOGIN_ERR_ROLE_BAN = -30036,
        LOGIN_ERR_REG_FULL = -30037,
        LOGIN_ERR_ONLINE_FULL = -30038,
        /// <summary>
        /// The second group runs upward from -30000 to -29971, one step per line, with names in
        /// alphabetical order. It meets the first group at -30000/-30001 without overlap. The
        /// values are explicit, so reordering these lines changes no number, and -29970 is the next
        /// free value above.
        /// </summary>
        CANNOT_FIND_ROLE_INFO = -30000,
        CLIENT_NEW_RES_IN_PATCH_ERROR = -29999,
        CLIENT_RES_SVN_ERROR = -29998,
        CLIENT_TAP_IDIP_IMEI = -29997,
        CLIENT_TAP_IDIP_ROLE = -29996,
        CLIENT_TAP_IDIP_URS = -29995,
        CLIENT_VERSION_ERROR = -29994,
        GET_KICK_RECON_KEY_FAILED = -29993,
        IMEI_BAN = -29992,
        IVALID_LOGIN_CREATE_TYPE = -29991,
        KICK_ROLE_FAILED = -29990,
        LOGIN_SERVER_ALL_CONNECTED = -29989,
        MAC_BAN = -29988,
        MAX_ROLE_NUM = -29987,
        MSDK_LOGIN_EXPIRED = -29986,
        MSDK_LOGIN_TIME_INVALID = -29985,
        NEW_ROLE_FLAG_LEGACY = -29984,
        QUERY_BANIMEI = -29983,
        QUERY_BANROLE = -29982,
        ROLE_BAN = -29981,
        ROLE_EXIST = -29980,
        ROLE_FORBIT_LOGIN = -29979,
        ROLE_NAME_EMPTY_STRING = -29978,
        ROLE_NAME_INVALID_STRING = -29977,
        ROLE_NAME_LEN_TOO_LONG = -29976,
        ROLE_NAME_LEN_TOO_SHORT = -29975,
        ROLE_NAME_SENSIVE_STRING = -29974,
        ROLE_NAME_TOO_LONG = -29973,
        ROLE_NAME_UTF8_ERROR = -29972,
        UNVALID_LOGINWAY = -29971,
    }
    public enum LoginResDef
    {
        /// <summary>
        /// Implicit 0, 1 and 2. CS_LOGIN_SUCCESS is the default value.
        /// </summary>
        CS_LOGIN_SUCCESS,
        CS_LOGIN_ERROR,
        CS_LOGIN_RECONN_OK
    }
    public enum LotteryClassDef
    {
        LOTTERY_CLASS_ONE = 1,
        LOTTERY_CLASS_TEN,
        /// <summary>
        /// ONE and TEN alias 1 and 2.
        /// </summary>
        ONE = LOTTERY_CLASS_ONE,
        TEN = LOTTERY_CLASS_TEN,
    }
    public enum LotteryContinueDef
    {
        LOTTERY_CONTINUE_NULL,
        LOTTERY_CONTINUE_YES,
        /// <summary>
        /// CONTINUE_LOTTERY is 1 and NO_LOTTERY is 0.
        /// </summary>
        CONTINUE_LOTTERY = LOTTERY_CONTINUE_YES,
        NO_LOTTERY = LOTTERY_CONTINUE_NULL,
    }
    public enum LotteryErrCode
    {
        LOTTERY_ERR_VIP_LEVEL = -68001,
        LOTTERY_ERR_SVR_DISABLE = -68002
    }
    public enum LotteryFlag
    {
        LOTTERY_DEFAULT,
        LOTTERY_RAN_GIFT_PACKAGE
    }
    public enum LotteryRandomType
    {
        LOTTERY_RANDOM_MUTEX = 1,
        LOTTERY_RANDOM_INDEPENDENT
    }
    public enum LotteryResultCodeDef
    {
        /// <summary>
        /// Success is 0 and failures are positive, 1000 to 1004, unlike the negative error enums
        /// elsewhere in this namespace.
        /// </summary>
        LOTTERY_SUCCESS,
        LOTTERY_GAME_CURRENCY_ERR = 1000,
        LOTTERY_DIAMOND_ERR = 1001,
        LOTTERY_ROLE_DB_ERR = 1002,
        LOTTERY_RES_CFG_ERR = 1003,
        LOTTERY_REQ_PARAM_ERR = 1004
    }
    public enum LotteryTypeDef
    {
        /// <summary>
        /// GOLD, DIAMOND and EXPENSIVE are implicit: 1, 2 and 3.
        /// </summary>
        LOTTERY_TYPE_GOLD = 1,
        LOTTERY_TYPE_DIAMOND,
        LOTTERY_TYPE_EXPENSIVE,
        DIAMOND = LOTTERY_TYPE_DIAMOND,
        /// <summary>
        /// EXCHANGE needs its explicit 4. An implicit value follows the previous member, and that
        /// member is the alias DIAMOND (2), so without the 4 EXCHANGE would become 3 and collide
        /// with LOTTERY_TYPE_EXPENSIVE.
        /// </summary>
        EXCHANGE = 4,
        SCORE = 5,
    }
    public enum MSDK_PLATFORM_TYPE
    {
        /// <summary>
        /// WX is 1, QQ is 2 and GUEST is 3.
        /// </summary>
        PLATFORM_WX = 1,
        PLATFORM_QQ,
        PLATFORM_GUEST,
        /// <summary>
        /// The second group restarts at 1000 and counts up to 1004 (PLATFORM_CALSARIA_GUEST). Values
        /// 4 to 999 are free, so a member added to the first group cannot collide with it.
        /// </summary>
        PLATFORM_KAKAO = 1000,
        PLATFORM_FACEBOOK,
        PLATFORM_CALSARIA,
        PLATFORM_KOREA_GUEST,
        PLATFORM_CALSARIA_GUEST
    }
    public enum MSDK_SHARE_IMAGE_URL_TYPE
    {
        SHARE_IMAGE_PRESENT_VIGOR = 1,
        SHARE_IMAGE_PRESENT_EXCEED
    }
    public enum MagicType
    {
        /// <summary>
        /// MAGICTYPE_NUM is 4, the count of the four members before it.
        /// </summary>
        MAGICTYPE_NUCLEAR,
        MAGICTYPE_CURE,
        MAGICTYPE_WILD,
        MAGICTYPE_CONVEY,
        MAGICTYPE_NUM
    }
    public enum MailCommType
    {
        /// <summary>
        /// SYS is 1, FRIEND is 2 and MUSTREAD is 3. The MailCommType_ aliases reuse those values:
        /// Important is 3 and System is 1.
        /// </summary>
        MAIL_COMMTYPE_SYS = 1,
        MAIL_COMMTYPE_FRIEND,
        MAIL_COMMTYPE_MUSTREAD,
        MailCommType_Friend = MAIL_COMMTYPE_FRIEND,
        MailCommType_Important = MAIL_COMMTYPE_MUSTREAD,
        MailCommType_System = MAIL_COMMTYPE_SYS,
    }
    public enum MailErrorReasonDef
    {
        MAIL_ERR_NO_FIND = -81001
    }
    public enum MailOpType
    {
        /// <summary>
        /// Values 1 to 9. MailOpType_Read aliases READMAIL, which is 4.
        /// </summary>
        MAILOPTYPE_GETATTACH = 1,
        MAILOPTYPE_LISTNOTIFY,
        MAILOPTYPE_DELETE,
        MAILOPTYPE_READMAIL,
        MAILOPTYPE_LISTALL,
        MAILOPTYPE_BATCH_GETATTACH,
        MAILOPTYPE_BATCH_DELETE,
        MAILOPTYPE_MARK_READ,
        MAILOPTYPE_READMAIL_BYTYPE,
        MailOpType_Read = MAILOPTYPE_READMAIL,
    }
    public enum MailTypeDefine
    {
        /// <summary>
        /// All 44 members are implicit and numbered 1 to 44 by position, so ALARM_SPEED_RANK_REWARD
        /// is 44. Inserting a member anywhere but the end changes every later number.
        /// </summary>
        MAIL_TYPE_FRIEND_PRESENT_VIGOR = 1,
        MAIL_TYPE_ACTIVITY_AWARD,
        MAIL_TYPE_IDIP_AWARD,
        MAIL_TYPE_SYS_NOTICE,
        MAIL_TYPE_BAG_FULL,
        MAIL_TYPE_EXP_RETURN,
        MAIL_TYPE_PVP_EXP,
        MAIL_TYPE_FRIEND_HELP_FIGHT,
        MAIL_TYPE_PVP_USE_ITEM,
        MAIL_TYPE_USR_GIFT_FEEDBACK,
        MAIL_TYPE_USR_GIFT_ETC,
        MAIL_TYPE_PVP_ANTI_CHEAT,
        MAIL_TYPE_SEASON_AWARD,
        MAIL_TYPE_USR_GIFT_TYPE1,
        MAIL_TYPE_USR_GIFT_TYPE2,
        MAIL_TYPE_USR_GIFT_TYPE3,
        MAIL_TYPE_PVE_SYS_DATA,
        MAIL_TYPE_PVE_USR_DATA,
        MAIL_TYPE_CHLG_FRIEND_TOP_AWARD,
        MAIL_TYPE_MULTPVE_FRIEND_TOP_AWARD,
        MAIL_TYPE_PVE_SYS_END_NOTIFY,
        MAIL_TYPE_MTT_HISTORY_DATA,
        MAIL_TYPE_MTTGAME_SIGNUOUT,
        MAIL_TYPE_MTTGAME_WITHDRAW,
        MAIL_TYPE_MTTGAME_RESULT,
        MAIL_TYPE_PLATVIP_GIFT,
        MAIL_TYPE_GUILD_RANK_AWARD,
        MAIL_TYPE_GIFT_INVITATION_ACCEPT_AWARD,
        MAIL_TYPE_PVP_SYS_END_NOTIFY,
        MAIL_TYPE_MONTH_SIGN,
        MAIL_TYPE_GIFT_INVITATION_RECEIVE_AWARD,
        MAIL_TYPE_LBS_SHAKE_AWARD,
        MAIL_TYPE_FREEMOVE_LADDER_REWARD,
        MAIL_TYPE_FREEMOVE_RANK_REWARD,
        MAIL_TYPE_LM_RANK_REWARD,
        MAIL_TYPE_PLAT_LOGIN_REWARD,
        MAIL_TYPE_LM_GRADE_REWARD,
        MAIL_TYPE_LM_GOD_REWARD,
        MAIL_TYPE_SAVE_PLAYER_DAILY_AWARD,
        MAIL_TYPE_SAVE_PLAYER_AWARD,
        MAIL_TYPE_BLESSING_AWARD,
        MAIL_TYPE_ALARM_SYSTEM_TASK_AWARD,
        MAIL_TYPE_ALARM_TIMES_RANK_REWARD,
        MAIL_TYPE_ALARM_SPEED_RANK_REWARD
    }
    public enum ManageAIResult
    {
        ManageAISuccess,
        ManageAIFailed
    }
    public enum ManagementGuildOpType
    {
        /// <summary>
        /// Values 0 (NULL) to 5 (LEVEL_LIMIT).
        /// </summary>
        CS_MANAGEMENT_GUILD_OP_TYPE_NULL,
        CS_MANAGEMENT_GUILD_OP_TYPE_JOIN_STATE,
        CS_MANAGEMENT_GUILD_OP_TYPE_ANNOUNCEMENT,
        CS_MANAGEMENT_GUILD_OP_TYPE_BADGE,
        CS_MANAGEMENT_GUILD_OP_TYPE_SLOGON,
        CS_MANAGEMENT_GUILD_OP_TYPE_LEVEL_LIMIT
    }
    public enum ManualRoomState
    {
        /// <summary>
        /// Starts at 0, unlike ManualRoomStatus, which starts at 1.
        /// </summary>
        MANUAL_ROOM_INIT,
        MANUAL_ROOM_PREPARE,
        MANUAL_ROOM_FIGHTING
    }
    public enum ManualRoomStatus
    {
        /// <summary>
        /// Values 1 to 3. ROOMSTATUS_ALL is 3 and sits in the same sequence as the two real states.
        /// </summary>
        ROOMSTATUS_WAITING = 1,
        ROOMSTATUS_FIGHTIING,
        ROOMSTATUS_ALL
    }
    public enum MatchInviteErrCode
    {
        /// <summary>
        /// Values run from -87000 down to -87023 in listing order. AGREE is -87000, so a negative
        /// value here does not by itself mean the invite failed.
        /// </summary>
        MATCH_INVITE_RESULT_AGREE = -87000,
        MATCH_INVITE_RESULT_DISAGREE = -87001,
        MATCH_INVITE_RESULT_BUSY = -87002,
        MATCH_INVITE_RESULT_ERR_RELATIONSHIP = -87003,
        MATCH_INVITE_RESULT_LEVEL_NO_ENOUGH = -87004,
        MATCH_INVITE_RESULT_VIGOR_NO_ENOUGH = -87005,
        MATCH_INVITE_RESULT_TIMES_NO_ENOUGH = -87006,
        MATCH_INVITE_RESULT_SERVER_ERROR = -87007,
        MATCH_INVITE_RESULT_SUBLEVEL_LOCKED = -87008,
        MATCH_INVITE_RESULT_TEAM_FULL = -87009,
        MATCH_INVITE_RESULT_FRIEND_ERROR = -87010,
        MATCH_INVITE_RESULT_FRIEND_OFFLINE = -87011,
        MATCH_INVITE_RESULT_FRIEND_VER_LOW = -87012,
        MATCH_INVITE_RESULT_YOUR_VER_LOW = -87013,
        MATCH_INVITE_RESULT_TEAMPVE_BANED = -87014,
        MATCH_INVITE_RESULT_PKMODE_LOCKED = -87015,
        MATCH_INVITE_IN_SELF_BLACK_LIST = -87016,
        MATCH_INVITE_IN_OTHER_BLACK_LIST = -87017,
        MATCH_INVITE_IN_NEGATIVE_BATTLE_PUNISH = -87018,
        MATCH_ROOM_MODE_LOCKED = -87019,
        MATCH_ROOM_MODE_LOCKED_SELF = -87020,
        MATCH_INVITE_RESULT_CANNOT_BEINVITE = -87021,
        MATCH_INVITE_RESULT_EXPIRED_WEAPON = -87022,
        MATCH_INVITE_RESULT_EXPIRED_ARMER = -87023
    }
    public enum MatchInviteSource
    {
        /// <summary>
        /// Only four distinct values, 0 to 3. The names after NEAR all alias one of them.
        /// </summary>
        MATCH_INVITEESRC_UNKNOW,
        MATCH_INVITEESRC_FRIEND,
        MATCH_INVITEESRC_TEAM,
        MATCH_INVITEESRC_NEAR,
        FRIEND_INVITE = MATCH_INVITEESRC_FRIEND,
        /// <summary>
        /// TEAM (2) has three aliases: GUILD_MEMBER_INVITE, INVITE_TYPE_GUILD_MEMBER and MIS_GUILD.
        /// NEAR (3) also has three, and FRIEND (1) has three as well.
        /// </summary>
        GUILD_MEMBER_INVITE = MATCH_INVITEESRC_TEAM,
        INVITE_TYPE_DEFAUT = MATCH_INVITEESRC_UNKNOW,
        INVITE_TYPE_GUILD_MEMBER = MATCH_INVITEESRC_TEAM,
        INVITE_TYPE_NEAR_PERSON = MATCH_INVITEESRC_NEAR,
        MIS_FRIEND = MATCH_INVITEESRC_FRIEND,
        MIS_GUILD = MATCH_INVITEESRC_TEAM,
        MIS_NEARBY = MATCH_INVITEESRC_NEAR,
        NEAR_FRIEND_INVITE = MATCH_INVITEESRC_NEAR,
    }
}
