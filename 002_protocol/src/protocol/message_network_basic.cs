/*
 * Declares the integer codes that game messages and server replies carry, in three namespaces:
 * operation kinds, states, reasons, activity and resource kinds, ID ranges and error codes grouped
 * by subsystem. Nothing here runs; each enum only names numbers, and many members are aliases
 * assigned from another member, so one number can have several names. When such a value is
 * produced from an int, C# accepts any int in a cast, so an unknown number becomes an unnamed enum
 * value rather than an error, and Enum.IsDefined is how the two are told apart. The protocol and
 * tdir_cs namespaces each declare a tsf4g_csharp_interface with identical construct, pack and
 * unpack signatures over the tsf4g_tdr_csharp buffer types.
 */
namespace protocol
{
    /// <summary>
    /// No member has value 0, so default(TeamOpType) is an unnamed 0. From JoinTeam through
    /// TeamBeInvite each operation has an even value and its Ntf member follows at +1, e.g.
    /// KickTeam 6 and KickTeamNtf 7. Outside that run the pairing does not hold: CreateTeam 1,
    /// SingleMatch 19 and TeamBreath 22 have no Ntf member, and SyncDataNtf 18, RemoveInviteNtf 23
    /// and MatchEventNtf 28 have no plain counterpart, so an Ntf code cannot be derived from a
    /// request code by adding one in general.
    /// </summary>
    public enum TeamOpType
    {
        TeamOpType_CreateTeam = 1,
        TeamOpType_JoinTeam = 2,
        TeamOpType_JoinTeamNtf = 3,
        TeamOpType_QuitTeam = 4,
        TeamOpType_QuitTeamNtf = 5,
        TeamOpType_KickTeam = 6,
        TeamOpType_KickTeamNtf = 7,
        TeamOpType_ReadyStart = 8,
        TeamOpType_ReadyStartNtf = 9,
        TeamOpType_StartMatch = 10,
        TeamOpType_StartMatchNtf = 11,
        TeamOpType_TeamChat = 12,
        TeamOpType_TeamChatNtf = 13,
        TeamOpType_TeamInvite = 14,
        TeamOpType_TeamInviteNtf = 15,
        TeamOpType_TeamBeInvite = 16,
        TeamOpType_TeamBeInviteNtf = 17,
        TeamOpType_SyncDataNtf = 18,
        TeamOpType_SingleMatch = 19,
        TeamOpType_CancelMatch = 20,
        TeamOpType_CancelMatchNtf = 21,
        TeamOpType_TeamBreath = 22,
        TeamOpType_RemoveInviteNtf = 23,
        TeamOpType_RefreshInfo = 24,
        TeamOpType_RefreshInfoNtf = 25,
        TeamOpType_ChangeType = 26,
        TeamOpType_ChangeTypeNtf = 27,
        TeamOpType_MatchEventNtf = 28,
    }

    /// <summary>
    /// TEAM_TYPE_NONE is 3, not 0, so a zeroed or default TeamType field reads as TEAM_BLUE rather
    /// than as no team; code that needs an unset state has to assign TEAM_TYPE_NONE explicitly.
    /// </summary>
    public enum TeamType
    {
        TEAM_BLUE = 0,
        TEAM_RED = 1,
        TEAM_ONLOOK = 2,
        TEAM_TYPE_NONE = 3,
    }

    public enum TechBuildingStatus
    {
        TECHBUILDINGSTATUS_IDLE = 0,
        TECHBUILDINGSTATUS_UPGRADE = 1,
    }

    /// <summary>
    /// ETAT_INVALID (0) and ETAT_MAX (5) bracket the four real kinds, so a loop from ETAT_INVALID +
    /// 1 while below ETAT_MAX visits exactly the values 1 to 4.
    /// </summary>
    public enum TimeActType
    {
        ETAT_INVALID = 0,
        ETAT_SPEED_UP_BUILDING = 1,
        ETAT_NOTICE = 2,
        ETAT_MAIL = 3,
        ETAT_PERIOD_MESSAGE = 4,
        ETAT_MAX = 5,
    }

    /// <summary>
    /// EMPT_NULL is 0, so a default value means no period kind; the other four values run 1 to 4
    /// without gaps.
    /// </summary>
    public enum TimePeriodType
    {
        EMPT_NULL = 0,
        EMPT_EVERYDAY = 1,
        EMPT_WEEKLY = 2,
        EMPT_MONTHLY = 3,
        EMPT_TIME = 4,
    }

    /// <summary>
    /// Title error codes form a contiguous negative block from -128001 to -128004, listed from most
    /// negative to least; each value is set explicitly, so reordering the lines changes nothing.
    /// </summary>
    public enum TitleErrCode
    {
        TITLE_NOT_FOUND = -128004,
        TITLE_ROLE_NOT_FOUND = -128003,
        TITLE_INVALID_PARAMETER = -128002,
        TITLE_INTERNAL_ERROR = -128001,
    }

    /// <summary>
    /// Unlike the negative error enums around it, these team errors are positive, running 11101 to
    /// 11114 without gaps, so a test such as code &lt; 0 does not detect them; compare against the
    /// members or the range instead.
    /// </summary>
    public enum TmpTeamCSErrorDef
    {
        TEAM_ENO_NOEXIST_TEAM = 11101,
        TEAM_ENO_REPEAT_ENTER = 11102,
        TEAM_ENO_TEAM_FULL = 11103,
        TEAM_ENO_INTIVE_FULL = 11104,
        TEAM_ENO_ALREADY_INTIVE = 11105,
        TEAM_ENO_NOEXIST_PLAYER = 11106,
        TEAM_ENO_NO_READY = 11107,
        TEAM_ENO_ALREADY_READY = 11108,
        TEAM_ENO_NOALL_READY = 11109,
        TEAM_ENO_MASTER_ONLY = 11110,
        TEAM_ENO_LEAVE_TIMEOUT = 11111,
        TEAM_ENO_MEMBER_NOENOUGH = 11112,
        TEAM_ENO_MEMBER_SURPASS = 11113,
        TEAM_ENO_MEMBER_MAXLIMIT = 11114,
    }

    /// <summary>
    /// Two kinds of result share one number: -7 to -1 are failures and 0 to 6 are states. They
    /// split by sign, e.g. -5 (TRANSFER_ROLE_DATA_ERR_NO_ROLE_DATA) is below zero while 4
    /// (Transfer_Role_Data_LOGINED) is not; 0, Transfer_Role_Data_COPYING, is also what
    /// default(TransferRoleDataErrorDef) yields.
    /// </summary>
    public enum TransferRoleDataErrorDef
    {
        TRANSFER_ROLE_DATA_ERR_OTHER = -7,
        TRANSFER_ROLE_DATA_ERR_HAS_TRANFERED = -6,
        TRANSFER_ROLE_DATA_ERR_NO_ROLE_DATA = -5,
        TRANSFER_ROLE_DATA_ERR_GET_ROLE_DATA = -4,
        TRANSFER_ROLE_DATA_ERR_INVALID_GUEST_ID = -3,
        TRANSFER_ROLE_DATA_ERR_GET_ROLE_ID = -2,
        TRANSFER_ROLE_DATA_ERR_NO_CONDITION = -1,
        Transfer_Role_Data_COPYING = 0,
        Transfer_Role_Data_FORMAT_OVERTIME = 1,
        Transfer_Role_Data_INTIME = 2,
        Transfer_Role_Data_IN_MATCH_SVR = 3,
        Transfer_Role_Data_LOGINED = 4,
        Transfer_Role_Data_NOROLE = 5,
        Transfer_Role_Data_REVERTED = 6,
    }

    /// <summary>
    /// Trophy_OP_REASON_NULL is 0 and the default; the PVP and bounty reasons come in pairs, 1 and
    /// 2, then 3 and 4, with 5 after them.
    /// </summary>
    public enum TrophyOPReason
    {
        Trophy_OP_REASON_NULL = 0,
        Trophy_OP_REASON_PVPWIN = 1,
        Trophy_OP_REASON_PVPFAIL = 2,
        Trophy_OP_REASON_BOUNTYWIN = 3,
        Trophy_OP_REASON_BOUNTYFAIL = 4,
        Trophy_OP_REASON_GM = 5,
    }

    /// <summary>
    /// Nine distinct values 1 to 9, each with a second UPDATE_TYPE_ name. Because aliases share a
    /// value, one switch cannot list both UpdateRoomList_AddRoom and UPDATE_TYPE_ADD_ROOM as cases
    /// (duplicate case value is a compile error), and ToString on 1 may return either name.
    /// </summary>
    public enum UpdateRoomListType
    {
        UpdateRoomList_AddRoom = 1,
        UpdateRoomList_UpdateRoom = 2,
        UpdateRoomList_DeleteRoom = 3,
        UpdateRoomList_ChangeMapId = 4,
        UpdateRoomList_ChangeRoomType = 5,
        UpdateRoomList_ChangePlayerNum = 6,
        UpdateRoomList_ChangePassword = 7,
        UpdateRoomList_ChangeRoomState = 8,
        UpdateRoomList_ChangeRoomName = 9,
        /// <summary>
        /// Each UPDATE_TYPE_ member is assigned from an UpdateRoomList_ member, so changing a base
        /// value moves its alias too. The wording differs between the families:
        /// UPDATE_TYPE_CHANGE_PLAYER is 6, UpdateRoomList_ChangePlayerNum, and
        /// UPDATE_TYPE_CHANGE_ROOM is 2, UpdateRoomList_UpdateRoom.
        /// </summary>
        UPDATE_TYPE_ADD_ROOM = UpdateRoomList_AddRoom,
        UPDATE_TYPE_CHANGE_MAP_ID = UpdateRoomList_ChangeMapId,
        UPDATE_TYPE_CHANGE_PASSWORD = UpdateRoomList_ChangePassword,
        UPDATE_TYPE_CHANGE_PLAYER = UpdateRoomList_ChangePlayerNum,
        UPDATE_TYPE_CHANGE_ROOM = UpdateRoomList_UpdateRoom,
        UPDATE_TYPE_CHANGE_ROOM_NAME = UpdateRoomList_ChangeRoomName,
        UPDATE_TYPE_CHANGE_ROOM_STATE = UpdateRoomList_ChangeRoomState,
        UPDATE_TYPE_CHANGE_ROOM_TYPE = UpdateRoomList_ChangeRoomType,
        UPDATE_TYPE_DEL_ROOM = UpdateRoomList_DeleteRoom,
    }

    /// <summary>
    /// Twelve base values 1 to 12, then three alias families (VEHICLE_TYPE_, VEHTYPE_ and
    /// VehicleType_) with one name per base value each, so 48 names map onto 12 numbers.
    /// Enum.GetValues returns one entry per member, 48 in all, so iterating it repeats every number
    /// four times; loop over 1 to 12 for distinct entries.
    /// </summary>
    public enum VehicleTypeMacros
    {
        BULLET_PROOF = 1,
        ARMOUR_STRENG = 2,
        MACHINE_DAMAGE = 3,
        MACHINE_FIRE = 4,
        MACHINE_CAPACITY = 5,
        RELOAD_SPEED = 6,
        MACHINE_CRIT_RATE = 7,
        MACHINE_ACCURACY = 8,
        ROCKE_DAMAGE = 9,
        ROCKE_RANGE = 10,
        RUNING_FIRE = 11,
        OVER_HEATTIME = 12,
        VEHICLE_TYPE_MACHINE_GUN_ACCURACY = MACHINE_ACCURACY,
        VEHICLE_TYPE_MACHINE_GUN_CRIT_RATE = MACHINE_CRIT_RATE,
        VEHICLE_TYPE_MACHINE_GUN_DAMAGE = MACHINE_DAMAGE,
        VEHICLE_TYPE_MACHINE_GUN_FIRE_RATE = MACHINE_FIRE,
        VEHICLE_TYPE_MACHINE_OVER_HEAT_TIME = OVER_HEATTIME,
        VEHICLE_TYPE_MAGAZINE_CAPACITY = MACHINE_CAPACITY,
        VEHICLE_TYPE_RELOAD_SPEED = RELOAD_SPEED,
        VEHICLE_TYPE_ROCKET_DAMAGE = ROCKE_DAMAGE,
        VEHICLE_TYPE_ROCKET_RANGE = ROCKE_RANGE,
        VEHICLE_TYPE_RUNNING_FIRE = RUNING_FIRE,
        /// <summary>
        /// VEHICLE_TYPE_USE_MATERIAL and VEHICLE_TYPE_USE_NEWCARD take values 1 and 2 from
        /// BULLET_PROOF and ARMOUR_STRENG, so comparisons against either pair of names match the
        /// same numbers.
        /// </summary>
        VEHICLE_TYPE_USE_MATERIAL = BULLET_PROOF,
        VEHICLE_TYPE_USE_NEWCARD = ARMOUR_STRENG,
        /// <summary>
        /// Values here follow the base member, not the wording of the name: VEHTYPE_CLIPSIZE is 5,
        /// MACHINE_CAPACITY, and VEHTYPE_UNSTOPFIRE is 11, RUNING_FIRE.
        /// </summary>
        VEHTYPE_ARMORSTRENGTH = ARMOUR_STRENG,
        VEHTYPE_BULLETPROOF = BULLET_PROOF,
        VEHTYPE_CLIPSIZE = MACHINE_CAPACITY,
        VEHTYPE_MACHINEACCURACY = MACHINE_ACCURACY,
        VEHTYPE_MGCRITRATE = MACHINE_CRIT_RATE,
        VEHTYPE_MGDAMAGE = MACHINE_DAMAGE,
        VEHTYPE_MGSHOOTSPEED = MACHINE_FIRE,
        VEHTYPE_OVERHEATTIME = OVER_HEATTIME,
        VEHTYPE_RELOADSPEED = RELOAD_SPEED,
        VEHTYPE_ROCKETDAMAGE = ROCKE_DAMAGE,
        VEHTYPE_ROCKETRANGE = ROCKE_RANGE,
        VEHTYPE_UNSTOPFIRE = RUNING_FIRE,
        VehicleType_ArmourStrength = ARMOUR_STRENG,
        VehicleType_BulletProof = BULLET_PROOF,
        VehicleType_MachineAccuracy = MACHINE_ACCURACY,
        VehicleType_MachineCritRate = MACHINE_CRIT_RATE,
        VehicleType_MachineDamage = MACHINE_DAMAGE,
        VehicleType_MachineFireRate = MACHINE_FIRE,
        VehicleType_MagazineCapacity = MACHINE_CAPACITY,
        VehicleType_OverHeatTime = OVER_HEATTIME,
        VehicleType_ReloadSpeed = RELOAD_SPEED,
        VehicleType_RocketDamage = ROCKE_DAMAGE,
        VehicleType_RocketRange = ROCKE_RANGE,
        VehicleType_RuningFire = RUNING_FIRE,
    }

    public enum VigorGoldChangeType
    {
        VIGOR_CHANGE = 1,
        GOLD_CHANGE = 2,
    }

    /// <summary>
    /// VIP_GIFT_NO_GET is 0, which is also what a zeroed field holds; VIP_GIFT_HAVE_GET is 1.
    /// </summary>
    public enum VipGiftType
    {
        VIP_GIFT_NO_GET = 0,
        VIP_GIFT_HAVE_GET = 1,
    }

    /// <summary>
    /// Voice error codes occupy -11306 to -11299 contiguously; the two VOIP_ERR_TYPE__ members,
    /// -11300 and -11299, use a different naming form but belong to the same block.
    /// </summary>
    public enum VoipErrType
    {
        VOIP_NEED_COOL_DOWN = -11306,
        VOIP_INTERNAL_ERROR = -11305,
        VOIP_PLAYER_IS_AI = -11304,
        VOIP_ROME_NOT_EXISTS = -11303,
        VOIP_ROLE_NOT_EXISTS = -11302,
        VOIP_OTHER_PLAYER_TALKING = -11301,
        VOIP_ERR_TYPE__ERR_ALLOW_SPEAK_COUNT_REACH_LIMIT = -11300,
        VOIP_ERR_TYPE__ERR_START_SPEAK_SOMEONE_SPEAKING = -11299,
    }

    /// <summary>
    /// WEAPON_SKIN_STATE_NO_BUY is 0 and the default, so an uninitialised state reads as not
    /// bought; the four states run 0 to 3.
    /// </summary>
    public enum WEAPON_SKIN_STATE_TYPE
    {
        WEAPON_SKIN_STATE_NO_BUY = 0,
        WEAPON_SKIN_STATE_HAVE_BUY = 1,
        WEAPON_SKIN_STATE_ON = 2,
        WEAPON_SKIN_STATE_DEL = 3,
    }

    /// <summary>
    /// Any member assigned from another shares its number, e.g. WF_ACTIVITY_TYPE_COMEBACK and
    /// WF_ACTIVITY_TYPE_SEND_BACK both equal ACTIVITY_TYPE_REGRESSION_REWARD, 27. No member has
    /// value 10, 60, 87 or 98, so those numbers cast to this type have no name, and ToString on an
    /// aliased number may return any of its names.
    /// </summary>
    public enum WFActivityType
    {
        ACTIVITY_TYPE_UNVALID = 0,
        ACTIVITY_TYPE_FIRSTPAYCASH = 1,
        ACTIVITY_TYPE_LOTTERYREWARD = 2,
        ACTIVITY_TYPE_LOGINREWARD = 3,
        ACTIVITY_TYPE_THROUGHPASS = 4,
        ACTIVITY_TYPE_SXTHROUGHPASS = 5,
        ACTIVITY_TYPE_JOINPK = 6,
        ACTIVITY_TYPE_PKWIN = 7,
        ACTIVITY_TYPE_PASSDOUBLEEXP = 8,
        ACTIVITY_TYPE_ADDRECENDLESSSCORE = 9,
        ACTIVITY_TYPE_CONSUMEREWARD = 11,
        ACTIVITY_TYPE_ROLEUPGRADE = 12,
        ACTIVITY_TYPE_WEAPONUPGRADE = 13,
        ACTIVITY_TYPE_LANSQUENETUPGRADE = 14,
        ACTIVITY_TYPE_TOTALLOGIN = 15,
        ACTIVITY_TYPE_NEWLOGIN = 16,
        ACTIVITY_TYPE_EMPLOYFRIEND = 17,
        ACTIVITY_TYPE_CHALLENGE = 18,
        ACTIVITY_TYPE_PASSMONEY = 19,
        ACTIVITY_TYPE_PVPSCORE = 20,
        ACTIVITY_TYPE_CHLGTHROUGHPASS = 21,
        ACTIVITY_TYPE_CLOTTERY_DISCOUNT = 22,
        ACTIVITY_TYPE_PAYCASH_REWARD = 23,
        ACTIVITY_TYPE_ACCUMUL_PAYCASH_REWARD = 24,
        ACTIVITY_TYPE_WEAPONUPGRADE_TOXX = 25,
        ACTIVITY_TYPE_LANSQUENETUPGRADE_TOXX = 26,
        ACTIVITY_TYPE_REGRESSION_REWARD = 27,
        ACTIVITY_TYPE_CHLG_LEVEL = 28,
        ACTIVITY_TYPE_UPDATEVERSION_REWARD = 29,
        ACTIVITY_TYPE_FREEMOVE_PVP_OPEN = 30,
        ACTIVITY_TYPE_LOTTERY_WEIGHT_UP = 31,
        ACTIVITY_TYPE_CD_GIFT = 32,
        ACTIVITY_TYPE_FESTIVAL = 33,
        ACTIVITY_TYPE_PVETEAM_CLOSE = 34,
        ACTIVITY_TYPE_PVETEAM_REWARD = 35,
        ACTIVITY_TYPE_PVETEAM_SCORE = 36,
        ACTIVITY_TYPE_ONLINE_REWARD = 37,
        ACTIVITY_TYPE_JOIN_MTTGAME = 38,
        ACTIVITY_TYPE_CHLG_SPECIALDROP = 39,
        ACTIVITY_TYPE_PVETEAM_SPECIALDROP = 40,
        ACTIVITY_TYPE_CLOTTERY_DISCOUNT_CONTINUE = 41,
        ACTIVITY_TYPE_CASH_BONUS = 42,
        ACTIVITY_TYPE_OLDER_TASK = 43,
        ACTIVITY_TYPE_SHARE_REWARD = 44,
        ACTIVITY_TYPE_OPEN_LM = 45,
        ACTIVITY_TYPE_CDKEY = 46,
        ACTIVITY_TYPE_MONTH_SIGN = 47,
        ACTIVITY_TYPE_WEIXIN_FOLLOW = 48,
        ACTIVITY_TYPE_PLAT_ACTIVITY = 49,
        ACTIVITY_TYPE_LMMATCH_WIN = 50,
        ACTIVITY_TYPE_LMRANKMATCH_XX = 51,
        ACTIVITY_TYPE_LMPROMOTION = 52,
        ACTIVITY_TYPE_SHOP_OK_BUY = 53,
        ACTIVITY_TYPE_MUSTREAD_MAIL = 54,
        ACTIVITY_TYPE_BGM = 55,
        ACTIVITY_TYPE_SAVE_PLAYER = 56,
        ACTIVITY_TYPE_ANNIVERSARY1 = 57,
        ACTIVITY_TYPE_ANNIVERSARY2 = 58,
        ACTIVITY_TYPE_ANNIVERSARY3 = 59,
        ACTIVITY_TYPE_CHLG_GOBLINS = 61,
        ACTIVITY_TYPE_BLESSING = 62,
        ACTIVITY_TYPE_CHARGE_CARD = 63,
        ACTIVITY_TYPE_STORE_LABLE_COLOR = 64,
        ACTIVITY_TYPE_NEW_PLAYER_RECHARGE = 65,
        ACTIVITY_TYPE_NEWYEAR_GIFT = 66,
        ACTIVITY_TYPE_NEWYEAR_BANGER = 67,
        ACTIVITY_TYPE_MAX = 100,
        ACTIVITY_ADD_WEIXIN = 68,
        ACTIVITY_BIND_WEIXIN = 69,
        /// <summary>
        /// ACTIVITY_MONTH_CARD (70), WF_LIMITED_TIME_MONTH_CARD (74) and WF_ACT_MONTH_CARD (135)
        /// are three distinct values despite similar names.
        /// </summary>
        ACTIVITY_MONTH_CARD = 70,
        ACTIVITY_SHARE_WEIBO = 71,
        ACTIVITY_TUIGUANG_HUODONG = 72,
        /// <summary>
        /// Aliases such as CDKEY_ACT, CDTIME, CHLG_DROP_BOX and SpringFestival sit among members
        /// that add new numbers, so source order does not show which members are new; only those
        /// given an integer literal are.
        /// </summary>
        CDKEY_ACT = ACTIVITY_TYPE_CDKEY,
        CDTIME = ACTIVITY_TYPE_CD_GIFT,
        CONVALESCENT_TASK = 73,
        WF_LIMITED_TIME_MONTH_CARD = 74,
        ACTIVITY_TYPE_CHLG_VICTORY_JJC_MATCH = 75,
        ACTIVITY_TYPE_WEEK_LOGIN_REWARD = 76,
        ACT_BATTLE_DOUBLE = 77,
        ACT_BATTLE_STAR = 78,
        ACT_BATTLE_SUCCESS_SUB = 79,
        CHLG_DROP_BOX = ACTIVITY_TYPE_CHLG_SPECIALDROP,
        EN_WFACTIVITY_EXCHANGE = 80,
        SpringFestival = ACTIVITY_TYPE_NEWYEAR_GIFT,
        TYPE_16 = 81,
        TYPE_17 = 82,
        WEEX_MISSION_ACT_DROP_TRESURE = 83,
        /// <summary>
        /// WFACITVITY_TYPE_LUCKTURNTABLE is 84 and WFACTIVITY_TYPE_LUCKTURNTABLE, differing by one
        /// letter, is 99; they are separate values, not aliases.
        /// </summary>
        WFACITVITY_TYPE_LUCKTURNTABLE = 84,
        WFACTIVITY_3366PORTAL = 85,
        WFACTIVITY_TYPE_BUSINESS_ACTIVITY = 86,
        WFACTIVITY_TYPE_CDKEY_CARD = ACTIVITY_TYPE_CHARGE_CARD,
        WFACTIVITY_TYPE_COMPETITIVE_EVENTY = ACTIVITY_TYPE_JOINPK,
        WFACTIVITY_TYPE_CONSUMPTION = 88,
        WFACTIVITY_TYPE_COUPON = 89,
        WFACTIVITY_TYPE_COUPON_B = 90,
        WFACTIVITY_TYPE_COUPON_C = 91,
        WFACTIVITY_TYPE_COUPON_D = 92,
        WFACTIVITY_TYPE_CP_ACT = 93,
        WFACTIVITY_TYPE_DAILYSCORE = 94,
        WFACTIVITY_TYPE_DUI = 95,
        WFACTIVITY_TYPE_GIFT_STORE = 96,
        WFACTIVITY_TYPE_GROWGOAL = 97,
        WFACTIVITY_TYPE_LOGIN = ACTIVITY_TYPE_LOGINREWARD,
        WFACTIVITY_TYPE_LUCKTURNTABLE = 99,
        WFACTIVITY_TYPE_LUCKY = 101,
        WFACTIVITY_TYPE_MONTH_SIGN = ACTIVITY_TYPE_MONTH_SIGN,
        WFACTIVITY_TYPE_NEWERBENEFITLADDER = 102,
        WFACTIVITY_TYPE_NEWER_INVITE = 103,
        WFACTIVITY_TYPE_NOVICE_PLAYER_GIFT_BAG = 104,
        WFACTIVITY_TYPE_NULL = ACTIVITY_TYPE_UNVALID,
        WFACTIVITY_TYPE_PAYCASH_REWARD = ACTIVITY_TYPE_PAYCASH_REWARD,
        WFACTIVITY_TYPE_PROMOTION = 105,
        WFACTIVITY_TYPE_PROP_STORE = 106,
        WFACTIVITY_TYPE_SALESPROMOTION = 107,
        /// <summary>
        /// WFACTIVITY_TYPE_SHOP_GIVE_GIFT is its own value, 108, while
        /// WF_ACTIVITY_TYPE_SHOP_GIVE_GIFT further down is an alias of ACTIVITY_TYPE_SHOP_OK_BUY,
        /// 53; the two names do not match the same number.
        /// </summary>
        WFACTIVITY_TYPE_SHOP_GIVE_GIFT = 108,
        WFACTIVITY_TYPE_SUBSCRIPTION = 109,
        WFACTIVITY_TYPE_THIRDGAME_COUPON = 110,
        WFACTIVITY_TYPE_THIRD_CUSTOM = 111,
        WFACTIVITY_TYPE_TOGETHER = 112,
        WFACTIVITY_TYPE_UNIONRACE = 113,
        WFACTIVITY_TYPE_YELLOW_DIAMOND = 114,
        WFACT_YEAR_WISH = 115,
        WF_ACTIVITY_CNEW_YEAR_FUN = ACTIVITY_TYPE_NEWYEAR_BANGER,
        WF_ACTIVITY_NEWER_TOTAL_RECHARGE = ACTIVITY_TYPE_NEW_PLAYER_RECHARGE,
        WF_ACTIVITY_PASS_LEVEL = 116,
        WF_ACTIVITY_THREE_STARS = 117,
        WF_ACTIVITY_TYPE_ACT_PROP_BAG = 118,
        WF_ACTIVITY_TYPE_CASH_BONUS = ACTIVITY_TYPE_CASH_BONUS,
        WF_ACTIVITY_TYPE_CDKEY = ACTIVITY_TYPE_CDKEY,
        WF_ACTIVITY_TYPE_CHALLENGE = ACTIVITY_TYPE_CHALLENGE,
        WF_ACTIVITY_TYPE_CHALLENGE_GET_HIGH_SCORE = 119,
        WF_ACTIVITY_TYPE_CHALLENGE_KILL_ALL_MONSTER = 120,
        WF_ACTIVITY_TYPE_CHALLENGE_SCORE_UP = ACTIVITY_TYPE_ADDRECENDLESSSCORE,
        WF_ACTIVITY_TYPE_COMEBACK = ACTIVITY_TYPE_REGRESSION_REWARD,
        WF_ACTIVITY_TYPE_CUMULATIVE_RECHARGE_REWARD = 121,
        WF_ACTIVITY_TYPE_DROP_BOX = ACTIVITY_TYPE_CHLG_SPECIALDROP,
        WF_ACTIVITY_TYPE_ELD_GOAL = ACTIVITY_TYPE_OLDER_TASK,
        WF_ACTIVITY_TYPE_FIRST_CHARGE = ACTIVITY_TYPE_FIRSTPAYCASH,
        WF_ACTIVITY_TYPE_FREE_MOVE_PVP_OPENED = ACTIVITY_TYPE_FREEMOVE_PVP_OPEN,
        WF_ACTIVITY_TYPE_GET_THREE_STARES = ACTIVITY_TYPE_CHLG_LEVEL,
        WF_ACTIVITY_TYPE_GVG_PVE_CLOSED = ACTIVITY_TYPE_PVETEAM_CLOSE,
        WF_ACTIVITY_TYPE_GVG_PVE_SCORE_UP = ACTIVITY_TYPE_PVETEAM_SCORE,
        WF_ACTIVITY_TYPE_GVG_TEAMPVE_AWARD = ACTIVITY_TYPE_PVETEAM_REWARD,
        WF_ACTIVITY_TYPE_HOLIDAY_MUSIC = ACTIVITY_TYPE_BGM,
        WF_ACTIVITY_TYPE_IMPORTANT_MAIL = ACTIVITY_TYPE_MUSTREAD_MAIL,
        WF_ACTIVITY_TYPE_INVALID = ACTIVITY_TYPE_UNVALID,
        WF_ACTIVITY_TYPE_JOIN_MTT_GAME = ACTIVITY_TYPE_JOIN_MTTGAME,
        WF_ACTIVITY_TYPE_JOIN_PK = ACTIVITY_TYPE_JOINPK,
        WF_ACTIVITY_TYPE_LEVEL_DOUBLE_EXP = ACTIVITY_TYPE_PASSDOUBLEEXP,
        WF_ACTIVITY_TYPE_LM_ACTIVITY = ACTIVITY_TYPE_OPEN_LM,
        WF_ACTIVITY_TYPE_LM_MATCH_WIN = ACTIVITY_TYPE_LMMATCH_WIN,
        WF_ACTIVITY_TYPE_LM_PROMOTION = ACTIVITY_TYPE_LMPROMOTION,
        WF_ACTIVITY_TYPE_LM_RANK_GOLD = ACTIVITY_TYPE_LMRANKMATCH_XX,
        WF_ACTIVITY_TYPE_LOGIN_REWARD = ACTIVITY_TYPE_LOGINREWARD,
        WF_ACTIVITY_TYPE_LOTTERY_DISCOUNT = ACTIVITY_TYPE_CLOTTERY_DISCOUNT,
        WF_ACTIVITY_TYPE_LOTTERY_MULTI_DISCOUNT = ACTIVITY_TYPE_CLOTTERY_DISCOUNT_CONTINUE,
        WF_ACTIVITY_TYPE_NORMAL_GOLD_UP = ACTIVITY_TYPE_PASSMONEY,
        WF_ACTIVITY_TYPE_NOTIFICATION_UPGRADE = ACTIVITY_TYPE_UPDATEVERSION_REWARD,
        WF_ACTIVITY_TYPE_ONLINE_REWARD = ACTIVITY_TYPE_ONLINE_REWARD,
        WF_ACTIVITY_TYPE_PAY_REWARD = ACTIVITY_TYPE_PAYCASH_REWARD,
        WF_ACTIVITY_TYPE_PK_SCORE_UP = ACTIVITY_TYPE_PVPSCORE,
        WF_ACTIVITY_TYPE_PK_WIN = ACTIVITY_TYPE_PKWIN,
        WF_ACTIVITY_TYPE_PLATFORM_ACTIVITY = ACTIVITY_TYPE_PLAT_ACTIVITY,
        WF_ACTIVITY_TYPE_RISING_STAR = 122,
        WF_ACTIVITY_TYPE_ROLE_UPGRADE = ACTIVITY_TYPE_ROLEUPGRADE,
        WF_ACTIVITY_TYPE_SEND_BACK = ACTIVITY_TYPE_REGRESSION_REWARD,
        WF_ACTIVITY_TYPE_SHARE_REWARD = ACTIVITY_TYPE_SHARE_REWARD,
        WF_ACTIVITY_TYPE_SHOP_GIVE_GIFT = ACTIVITY_TYPE_SHOP_OK_BUY,
        WF_ACTIVITY_TYPE_SPRING_ACTIVITY_200 = 123,
        WF_ACTIVITY_TYPE_STORE_LABEL_COLOR = ACTIVITY_TYPE_STORE_LABLE_COLOR,
        WF_ACTIVITY_TYPE_TOTAL_LOGIN = ACTIVITY_TYPE_TOTALLOGIN,
        WF_ACTIVITY_TYPE_TOTAL_RECHARGE_REWARD = ACTIVITY_TYPE_ACCUMUL_PAYCASH_REWARD,
        WF_ACTIVITY_TYPE_VIP_LOTTERY = 124,
        WF_ACTIVITY_TYPE_VIP_STORE = 125,
        WF_ACTIVITY_TYPE_WHEEL = 126,
        WF_ACTIVITY_TYPE_WX_GZH = ACTIVITY_TYPE_WEIXIN_FOLLOW,
        WF_ACTIVITY_TYPE_YEAR_HAPPY_01 = ACTIVITY_TYPE_ANNIVERSARY1,
        WF_ACTIVITY_TYPE_YEAR_HAPPY_02 = ACTIVITY_TYPE_ANNIVERSARY2,
        WF_ACTIVITY_TYPE_YEAR_HAPPY_03 = ACTIVITY_TYPE_ANNIVERSARY3,
        WF_ACTIVITY_WELFARE_MC_CARD_RED = 127,
        WF_ACT_BAIZHANCOUNT = 128,
        WF_ACT_COMPETING_DAILY = 129,
        WF_ACT_COMPETING_DAYRANK = 130,
        WF_ACT_COMPETING_LEVEL = 131,
        WF_ACT_KILL_BOSS = 132,
        WF_ACT_LEVEL_REACH = 133,
        WF_ACT_LEVEL_TIME = 134,
        WF_ACT_MONTH_CARD = 135,
        WF_ACT_MUSIC_HERO = 136,
        WF_ACT_PASS_TEAMPVE = 137,
        WF_ACT_PKSCORE = 138,
        WF_ACT_PKSTREAK_WIN = 139,
        WF_ACT_SAVE = ACTIVITY_TYPE_SAVE_PLAYER,
        WF_ACT_SIGN_IN = 140,
        WF_ACT_TEAMPVE_SCORE = 141,
        WF_ACT_TITAN = 142,
        WF_ACT_TOP_UP = 143,
        WF_ACT_USE_GEM = 144,
        WF_ACT_VIP = 145,
        WF_ACT_WELCOMEBACK = 146,
        WF_ACT_WELCOME_BACK_SIGN = 147,
        WF_ACT_WINTIMS = 148,
        WF_ANNIVERSARY_ONE = ACTIVITY_TYPE_ANNIVERSARY1,
        WF_ANNIVERSARY_THREE = ACTIVITY_TYPE_ANNIVERSARY3,
        WF_ANNIVERSARY_TWO = ACTIVITY_TYPE_ANNIVERSARY2,
        WF_EVALUATION = 149,
        WF_EVT_PVP_NEW_MODE_QUEST = 150,
        WF_IDIPACT_CHAT_FRIEND = 151,
        WF_IDIPACT_COST_ACCUMULATE = 152,
        WF_IDIPACT_FIRSTMAP = 153,
        WF_IDIPACT_FIRST_PAY = 154,
        WF_IDIPACT_GIVE_GIFT = 155,
        WF_IDIPACT_INVITATION_FRIEND = 156,
        WF_IDIPACT_INVITED_FRIEND = 157,
        WF_IDIPACT_INVITED_REGISTER = 158,
        WF_IDIPACT_MONEY_ACCUMULATE = 159,
        WF_IDIPACT_MONEY_ACCUMULATE_NEWER = 160,
        WF_IDIPACT_MONEY_SERIAL = 161,
        WF_IDIPACT_PK_FRIEND = 162,
        WF_IDIPACT_PVP_MATCH_RESULT_WIN = 163,
        WF_IDIPACT_PVP_MATCH_WIN_STREAK = 164,
        WF_IDIPACT_ROLE_UP = 165,
        WF_IDIPACT_SINGLE_CHANNEL_MONEY_TODAY = 166,
        WF_IDIPACT_TEAM_FRIEND = 167,
        WF_IDIPACT_TEAM_ROLE_SCORE = 168,
        WF_IDIPACT_TIME_ONLINE = 169,
        WF_IDIP_ACT_CDGIFT = ACTIVITY_TYPE_CD_GIFT,
        WF_YILIBAO_ACTIVITY = 170,
        eWF_AC_YVAN_2016_end = 171,
        eWF_AC_YVAN_2016_start = 172,
        eWF_AC_YVAN_2016_wish = 173,
    }

    public enum WMCardType
    {
        WEEK_CARD = 0,
        MONTH_CARD = 1,
    }

    /// <summary>
    /// MAX_BLESS_SYSTEM_NUM is 5, one past the last system value 4 and equal to the count of
    /// systems 0 to 4, so it fits as the length of an array indexed directly by the other members.
    /// </summary>
    public enum WarBlessingSysType
    {
        WAR_BLESSING_SYS_TYPE_PASS = 0,
        WAR_BLESSING_SYS_TYPE_VEHICLE = 1,
        WAR_BLESSING_SYS_TYPE_CHLG = 2,
        WAR_BLESSING_SYS_TYPE_MUTIL_PLAYER_CHLG = 3,
        WAR_BLESSING_SYS_TYPE_CRUSADE = 4,
        MAX_BLESS_SYSTEM_NUM = 5,
    }

    /// <summary>
    /// Weapon errors fill -40001 to -40034 without gaps, listed from the most negative, so -40034
    /// &lt;= code &lt;= -40001 identifies an error from this block.
    /// </summary>
    public enum WeaponErrorReasonDef
    {
        WEAPON_ERR_NOT_ENOUGH_DRAWLIQUID = -40034,
        WEAPON_ERR_DAILY_LIMIT_TIMES = -40033,
        WEAPON_ERR_INVALID_COUNT = -40032,
        WEAPON_ERR_DECOMPOSE_IN_PAY_GEM = -40031,
        WEAPON_ERR_COMPOSE_ITEM_NO_ENOUGH = -40030,
        WEAPON_ERR_DECOMPOSE = -40029,
        WEAPON_ERR_HAVE_NOT_GEM = -40028,
        WEAPON_ERR_DECOMPOSE_CFG = -40027,
        WEAPON_ERR_HAVE_LEVEL_1 = -40026,
        WEAPON_ERR_HAVE_INLIST = -40025,
        WEAPON_ERR_HAVE_UNLOCK = -40024,
        WEAPON_ERR_HAVE_LOCK = -40023,
        WEAPON_ERR_DISABLE_AS_MATERIAL = -40022,
        WEAPON_ERR_DISABLE_PROMOTE = -40021,
        WEAPON_ERR_DISABLE_UPGRADE_PART = -40020,
        WEAPON_ERR_DISABLE_UPGRADE = -40019,
        WEAPON_ERR_CONSUME_QUALITY_HIGH = -40018,
        WEAPON_ERR_MONEY_NEG = -40017,
        WEAPON_ERR_INVALID_ITEM = -40016,
        WEAPON_ERR_WIDGET_ITEM_CFG = -40015,
        WEAPON_ERR_WIDGET_CFG = -40014,
        WEAPON_ERR_INVALID_PART_ID = -40013,
        WEAPON_ERR_QUALITY_REACH_LIMIT = -40012,
        WEAPON_ERR_CONSUME_ITEM_LESS = -40011,
        WEAPON_ERR_CONSUME_QUALITY_LOW = -40010,
        WEAPON_ERR_QUALITY_CFG = -40009,
        WEAPON_ERR_CONSUME_DUP = -40008,
        WEAPON_ERR_CONSUME_IS_NOT_WEAPON = -40007,
        WEAPON_ERR_CONSUME_IS_TARGET = -40006,
        WEAPON_ERR_NO_ENOUGH_MONEY = -40005,
        WEAPON_ERR_LEVEL_LIMIT = -40004,
        WEAPON_ERR_INVALID_CONSUME = -40003,
        WEAPON_ERR_INVALID_TARGET = -40002,
        WEAPON_ERR_INVALID_PLAYER = -40001,
    }

    /// <summary>
    /// Codes run contiguously from -122001 to -122010; WEAPON_SKIN_NOT_FOUND (-122005) and
    /// WEAPON_SKIN_WEAPON_NOT_FOUND (-122001) are different codes.
    /// </summary>
    public enum WeaponSkinErrCode
    {
        WEAPON_SKIN_NO_WEAPON = -122010,
        WEAPON_SKIN_WEAPON_NOT_MATCH = -122009,
        WEAPON_SKIN_NUM_OVERFLOW = -122008,
        WEAPON_SKIN_NO_SUCH_SKIN = -122007,
        WEAPON_SKIN_SKIN_ID_NOT_MATCH = -122006,
        WEAPON_SKIN_NOT_FOUND = -122005,
        WEAPON_SKIN_WEAPON_HAS_SKIN = -122004,
        WEAPON_SKIN_HAS_BOND = -122003,
        WEAPON_SKIN_INTERNAL_ERROR = -122002,
        WEAPON_SKIN_WEAPON_NOT_FOUND = -122001,
    }

    /// <summary>
    /// Values 1 to 6 with no 0 member, so a default WinType is unnamed.
    /// </summary>
    public enum WinType
    {
        WINTYPE_SUPERWEAPON = 1,
        WINTYPE_TECH = 2,
        WINTYPE_FightPower = 3,
        WINTYPE_RANK = 4,
        WINTYPE_GOLD = 5,
        WINTYPE_OIL = 6,
    }

    /// <summary>
    /// WxSwiftErrCode_Success at 0 is the only non-negative member; the failures are -91000 to
    /// -91002, so among named values a sign test separates success from failure.
    /// </summary>
    public enum WxSwiftErrCode
    {
        WXSWIFT_INVALID_PARAMETERS = -91002,
        WXSWIFT_REQ_FAILED = -91001,
        WXSWIFT_WX_SERVER_DOWN = -91000,
        WxSwiftErrCode_Success = 0,
    }

    public enum WxSwiftOpType
    {
        WxSwiftOpType_Auth = 1,
        WxSwiftOpType_QQ_GetSig = 2,
        WxSwiftOpType_GetRoomIdCrc32 = 3,
    }

    /// <summary>
    /// XP_OP_REASON_NULL is 0 and the default; the reasons run 1 to 6 without gaps.
    /// </summary>
    public enum XpOPReason
    {
        XP_OP_REASON_NULL = 0,
        XP_OP_REASON_ADD_BUILDING = 1,
        XP_OP_REASON_UPGRADE_BUILDING = 2,
        XP_OP_REASON_GM = 3,
        XP_OP_REASON_ACHIEVE = 4,
        XP_OP_REASON_TASK = 5,
        XP_OP_REASON_REMOVE_DEBRIS = 6,
    }

    /// <summary>
    /// Keys run 5 to 22 without gaps; no member has a value from 0 to 4, so default(YSGlobalDef)
    /// and casts of 0 to 4 are unnamed.
    /// </summary>
    public enum YSGlobalDef
    {
        YS_GLOBAL_MATCH_LEFT = 5,
        YS_GLOBAL_MATCH_RIGHT = 6,
        YS_GLOBAL_FIGHT_GEN_BOX_RATE = 7,
        YS_GLOBAL_UNIT_GEN_BOX_RATE = 8,
        YS_GLOBAL_FIGHT_BOX_LIMIT = 9,
        YS_GLOBAL_DAY_BOX_LIMIT = 10,
        YS_GLOBAL_UPSPEED_MAKE_SOLDIER_MULTIPLE = 11,
        YS_GLOBAL_LIMIT_TIME_ATTACK_TWICE_AWARD = 12,
        YS_GLOBAL_LIMIT_TIME_ATTACK_FIVE_AWARD = 13,
        YS_GLOBAL_LIMIT_TIME_ATTACK_TEN_AWARD = 14,
        YS_GLOBAL_PVE_LOW_LEVEL = 15,
        YS_GLOBAL_PVP_LOW_LEVEL = 16,
        YS_GLOBAL_BOUNTY_LOW_LEVEL = 17,
        YS_GLOBAL_MAMAGE_FINANCES_PRICE = 18,
        YS_GLOBAL_GEM_TO_GOLD_RATIO = 19,
        YS_GLOBAL_GEM_TO_OIL_RATIO = 20,
        YS_GLOBAL_GEM_TO_BLACKCRYSTAL_RATIO = 21,
        YS_GLOBAL_GEM_TO_TIME_RATIO = 22,
    }

    /// <summary>
    /// YSRESTYPE_UNUSED (0) and YSRESTYPE_NUM (7) bracket the six resource kinds 1 to 6, so
    /// YSRESTYPE_NUM fits as the length of an array indexed by resource type, with slot 0 unused.
    /// The later members are aliases, e.g. YS_RES_TYPE_DIAMOND and YSResType_Diamond are both 2,
    /// YSRESTYPE_GEM.
    /// </summary>
    public enum YSResType
    {
        YSRESTYPE_UNUSED = 0,
        YSRESTYPE_GOLD = 1,
        YSRESTYPE_GEM = 2,
        YSRESTYPE_GIFT_GEM = 3,
        YSRESTYPE_PVP_MONEY = 4,
        YSRESTYPE_CHG_MONEY = 5,
        YSRESTYPE_GUILD_MONEY = 6,
        YSRESTYPE_NUM = 7,
        YSResType_Diamond = YSRESTYPE_GEM,
        YSResType_Gold = YSRESTYPE_GOLD,
        YSResType_PKBi = YSRESTYPE_PVP_MONEY,
        YS_RES_TYPE_CHLG_FORCE = YSRESTYPE_CHG_MONEY,
        YS_RES_TYPE_DIAMOND = YSRESTYPE_GEM,
        YS_RES_TYPE_GOLD = YSRESTYPE_GOLD,
        YS_RES_TYPE_GUILD_FORCE = YSRESTYPE_GUILD_MONEY,
        YS_RES_TYPE_PVP_FORCE = YSRESTYPE_PVP_MONEY,
    }

    /// <summary>
    /// Values below 1000 repeat the YSResType numbers their names match (gold 1, gift gem 3, PVP
    /// money 4, YSRESTYPE_CHG_MONEY 5, guild money 6), with no entry for 2, YSRESTYPE_GEM; 1001 to
    /// 1005 have no YSResType counterpart. A cast such as
    /// (YSResTypeLimit)(int)YSResType.YSRESTYPE_GEM therefore yields an unnamed 2.
    /// </summary>
    public enum YSResTypeLimit
    {
        YSRESTYPE_GOLD_LIMIT = 1,
        YSRESTYPE_GIFT_GEM_LIMIT = 3,
        YSRESTYPE_PVP_MONEY_LIMIT = 4,
        YSRESTYPE_CHG_MONEY_LIMIT = 5,
        YSRESTYPE_GUILD_MONEY_LIMIT = 6,
        YSRESTYPE_EXP_LIMIT = 1001,
        YSRESTYPE_VIGOR_LIMIT = 1002,
        YSRESTYPE_PVP_SCORE_LIMIT = 1003,
        YSRESTYPE_RANK_EXP_LIMIT = 1004,
        YSRESTYPE_FREEMOVE_SCORE_LIMIT = 1005,
    }

    /// <summary>
    /// Splits the ID space into ranges by kind, and an ID is classified by where it falls, e.g.
    /// 14500 lies between YS_WALL_ID_START 13001 and YS_WALL_ID_END 15000. Adjacent ranges touch
    /// without overlapping (15000 is the last wall ID and 15001 the first dynamic building ID,
    /// taking bounds as inclusive), while 2001 to 10000 and 30003 to 50000 fall in no named range.
    /// </summary>
    public enum YS_ID_MAP
    {
        YS_ATTACKER_UNIT_ID_START = 1,
        YS_ATTACKER_UNIT_ID_END = 1000,
        YS_DEFENDER_UNIT_ID_START = 1001,
        YS_DEFENDER_UNIT_ID_END = 2000,
        YS_STATIC_BUILDING_ID_START = 10001,
        YS_STATIC_BUILDING_ID_END = 13000,
        YS_WALL_ID_START = 13001,
        YS_WALL_ID_END = 15000,
        YS_DYNAMIC_BUILDING_ID_START = 15001,
        YS_DYNAMIC_BUILDING_ID_END = 20000,
        YS_BUILDING_ID_RESERVE_START = 20001,
        YS_BUILDING_ID_RESERVE_END = 30000,
        /// <summary>
        /// YS_TOMB_ID and YS_BATTLE_CHEST_ID are single IDs, not ranges, directly after
        /// YS_BUILDING_ID_RESERVE_END.
        /// </summary>
        YS_TOMB_ID = 30001,
        YS_BATTLE_CHEST_ID = 30002,
        YS_CLIENT_DISPLAY_ID_START = 50001,
        YS_CLIENT_DISPLAY_ID_END = 60000,
    }

    /// <summary>
    /// ROLE_OFF_LINE is 0, so a default value reads as offline; no member has value 2.
    /// </summary>
    public enum enuRoleOnlineType
    {
        ROLE_OFF_LINE = 0,
        ROLE_ONLINE = 1,
        ROLE_ONLINE_IDIP = 3,
        ROLE_ONLINE_PVE = 4,
        ROLE_ONLINE_CHLG = 5,
        ROLE_ONLINE_PVP = 6,
        ROLE_ONLINE_TPVE = 7,
        ROLE_ONLINE_MATCH = 8,
        ROLE_ONLINE_TEAM = 9,
        ROLE_ONLINE_ROOM_PVP = 10,
        ROLE_STAT_NUM = 11,
        ROLE_ONLINE_LM_MATCH = 12,
    }

    /// <summary>
    /// Most later members are aliases of the SS_TOP_PLAYER_ values, e.g. TOPPLAYERTYPE_FRIEND_CHLG
    /// and enuAlarmAreaTimesTop are both 5, SS_TOP_PLAYER_ALARM_TIMES; E_HANGUP_TOP_PLAYER (8) and
    /// E_RIDDLE_TOP_PLAYER (9) are the only later members that add new numbers.
    /// </summary>
    public enum enuTopPlayerType
    {
        SS_TOP_PLAYER_INVALID = 0,
        SS_TOP_PLAYER_ENDLESS = 1,
        SS_TOP_PLAYER_MULTPVE = 2,
        SS_TOP_PLAYER_PVP = 3,
        SS_TOP_PLAYER_FREEMOVE = 4,
        SS_TOP_PLAYER_ALARM_TIMES = 5,
        SS_TOP_PLAYER_ALARM_SPEED = 6,
        SS_TOP_PLAYER_NUM = 7,
        E_HANGUP_TOP_PLAYER = 8,
        E_MULTI_PVE_TOP_PLAYER = SS_TOP_PLAYER_MULTPVE,
        E_PVP_TOP_PLAYER = SS_TOP_PLAYER_PVP,
        E_RIDDLE_TOP_PLAYER = 9,
        TOPPLAYERTYPE_CHLG = SS_TOP_PLAYER_ENDLESS,
        TOPPLAYERTYPE_FREEPVP = SS_TOP_PLAYER_FREEMOVE,
        TOPPLAYERTYPE_FRIEND_CHLG = SS_TOP_PLAYER_ALARM_TIMES,
        TOPPLAYERTYPE_FRIEND_MULTPVE = SS_TOP_PLAYER_ALARM_SPEED,
        TOPPLAYERTYPE_MULTPVE = SS_TOP_PLAYER_MULTPVE,
        TOPPLAYERTYPE_PVP = SS_TOP_PLAYER_PVP,
        enuAlarmAreaSpeedTop = SS_TOP_PLAYER_ALARM_SPEED,
        enuAlarmAreaTimesTop = SS_TOP_PLAYER_ALARM_TIMES,
    }

    /// <summary>
    /// Contract for a type encoded through the tsf4g_tdr_csharp buffers, on top of IPackable and
    /// IUnpackable. construct, pack and unpack each return a TdrError.ErrorType, which callers have
    /// to check because the signatures give no other result. pack and unpack take their buffer by
    /// ref, so any change an implementation makes to the buffer variable itself is visible to the
    /// caller afterwards, and both also take a uint cutVer.
    /// </summary>
    public interface tsf4g_csharp_interface : tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
    {
        tsf4g_tdr_csharp.TdrError.ErrorType construct();
        tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer);
        tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer);
    }
}

namespace tdir_cs
{
    /// <summary>
    /// UNAVAILABLE is 0, so a zeroed status reads as unavailable. These numbers differ from the
    /// TDirFlagBitMap bits for the same words: casting FINE (1) to TDirFlagBitMap gives 1, which is
    /// no flag, while Flag_Fine is 64.
    /// </summary>
    public enum GameSvr_Status
    {
        UNAVAILABLE = 0,
        FINE = 1,
        HEAVY = 2,
        CROWDED = 3,
    }

    /// <summary>
    /// ISP_NONE is 0 and the default; the named codes run 1 to 34 without gaps.
    /// </summary>
    public enum ISP_CODE
    {
        ISP_NONE = 0,
        ISP_CTC = 1,
        ISP_CNC = 2,
        ISP_CERNET = 3,
        ISP_BJDXT = 4,
        ISP_MOBILE = 5,
        ISP_TIETONG = 6,
        ISP_TOPWAY = 7,
        ISP_UNIVERSITY = 8,
        ISP_FOUNDERBN = 9,
        ISP_GWBN = 10,
        ISP_PCCW = 11,
        ISP_BGCTV = 12,
        ISP_CTM = 13,
        ISP_FTG = 14,
        ISP_SMARTONE = 15,
        ISP_OCN = 16,
        ISP_NEWWORLDTEL = 17,
        ISP_WHARFTT = 18,
        ISP_CITYTEL = 19,
        ISP_ICABLE = 20,
        ISP_CNLINK = 21,
        ISP_CITICPACIFIC = 22,
        ISP_HUTCHISONTEL = 23,
        ISP_CONSULTLINK = 24,
        ISP_NOVA = 25,
        ISP_PACNET = 26,
        ISP_NEWNETWORK = 27,
        ISP_DYX = 28,
        ISP_SUNNYVISION = 29,
        ISP_EVEROKGROUP = 30,
        ISP_SINGTEL = 31,
        ISP_QVSP = 32,
        ISP_INFOTECH = 33,
        ISP_CHINATEL = 34,
    }

    /// <summary>
    /// PROVINCE_NONE is 0 and the default; the named codes run 1 to 34 without gaps.
    /// </summary>
    public enum PROVINCE_CODE
    {
        PROVINCE_NONE = 0,
        PROVINCE_HEILONGJIANG = 1,
        PROVINCE_JILIN = 2,
        PROVINCE_LIAONING = 3,
        PROVINCE_BEIJING = 4,
        PROVINCE_TIANJING = 5,
        PROVINCE_HEBEI = 6,
        PROVINCE_SHANDONG = 7,
        PROVINCE_SHANXI = 8,
        PROVINCE_HAINAN = 9,
        PROVINCE_SHANGXI = 10,
        PROVINCE_NEIMENGGU = 11,
        PROVINCE_NINGXIA = 12,
        PROVINCE_GANSU = 13,
        PROVINCE_QINGHAI = 14,
        PROVINCE_XINJIANG = 15,
        PROVINCE_XIZANG = 16,
        PROVINCE_SICHUAN = 17,
        PROVINCE_CHONGQING = 18,
        PROVINCE_HUBEI = 19,
        PROVINCE_HENAN = 20,
        PROVINCE_TAIWAN = 21,
        PROVINCE_ANHUI = 22,
        PROVINCE_JIANGSU = 23,
        PROVINCE_SHANGHAI = 24,
        PROVINCE_ZHEJIANG = 25,
        PROVINCE_HUNAN = 26,
        PROVINCE_JIANGXI = 27,
        PROVINCE_FUJIAN = 28,
        PROVINCE_GUIZHOU = 29,
        PROVINCE_YUNAN = 30,
        PROVINCE_GUANGDONG = 31,
        PROVINCE_GUANGXI = 32,
        PROVINCE_HONGKONG = 33,
        PROVINCE_MACAU = 34,
    }

    /// <summary>
    /// Each value is a separate bit (1, 2 and 128), so they combine with | and are tested with
    /// &amp;; e.g. FIRST_PACKAGE | LAST_PACKAGE gives 129, and (129 &amp; 128) != 0 detects the
    /// last-package bit. The enum has no FlagsAttribute, so ToString on 129 returns the number, not
    /// member names.
    /// </summary>
    public enum TDIR_PACK_FLAG
    {
        TDIR_PACK_FLAG_FIRST_PACKAGE = 1,
        TDIR_PACK_FLAG_COMPRESS_TREE = 2,
        TDIR_PACK_FLAG_LAST_PACKAGE = 128,
    }

    public enum TDRNODE_BOOL
    {
        TDRNODE_BOOL_FALSE = 0,
        TDRNODE_BOOL_TRUE = 1,
    }

    public enum TDirChildType
    {
        ChildType_Category = 0,
        ChildType_Leaf = 1,
        ReservedID = 2,
    }

    /// <summary>
    /// Single-bit values 16, 32, 64 and 128, the top four bits of a byte, so several can be set in
    /// one number; without FlagsAttribute, Flag_Heavy | Flag_Fine, 80, prints as 80.
    /// </summary>
    public enum TDirFlagBitMap
    {
        Flag_Heavy = 16,
        Flag_Crowed = 32,
        Flag_Fine = 64,
        Flag_Unavailable = 128,
    }

    /// <summary>
    /// TDir_SUCCESS is 0 and the other codes fall into three blocks, 1 to 5, 1000 to 1003 and 2000
    /// to 2002, so integer division by 1000 picks the block, e.g. 1003 / 1000 = 1; success also
    /// divides to 0, so test it first. TDIR_SUCCESS is an alias, so both names compare equal to 0.
    /// </summary>
    public enum TDir_ERRCODE
    {
        TDir_SUCCESS = 0,
        TDir_FRAMEHEAD_UNPACK_FAIL = 1,
        TDir_FRAMEHEAD_PACK_FAIL = 2,
        TDir_TBUS_SEND_FAIL = 3,
        TDir_MSG_INVALID = 4,
        TDir_UNKNOWN_SERVICEID = 5,
        TDir_CS_UNPACK_FAIL = 1000,
        TDir_CS_PACK_FAIL = 1001,
        TDir_NODE_PACK_FAIL = 1002,
        TDir_ROUTING_MSG_FAIL = 1003,
        TDir_SS_UNPACK_FAIL = 2000,
        TDir_SS_INVALID_REPORTID = 2001,
        TDir_SS_INVALID_REPORTDATA = 2002,
        TDIR_SUCCESS = TDir_SUCCESS,
    }

    /// <summary>
    /// The response ID is the request ID plus one, 6001 and 6002; TDir_MSG_Reserve, 9999, stands
    /// apart from that pair.
    /// </summary>
    public enum TDir_MSG_ID
    {
        TDir_MSG_GetDirTree_Req = 6001,
        TDir_MSG_GetDirTree_Rsp = 6002,
        TDir_MSG_Reserve = 9999,
    }

    public enum TPDU_CMD
    {
        TPDU_CMD_NONE = 0,
        TPDU_CMD_Dir = 100,
    }

    /// <summary>
    /// Same members as protocol.tsf4g_csharp_interface, but a separate type: a class implementing
    /// one does not implement the other unless it lists both, and a reference typed as one cannot
    /// be passed where the other is required.
    /// </summary>
    public interface tsf4g_csharp_interface : tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
    {
        tsf4g_tdr_csharp.TdrError.ErrorType construct();
        tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer);
        tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer);
    }
}

namespace tdrStruct
{
    /// <summary>
    /// Values 1 to 3; ASAT_ATK and ASAT_DEF are aliases of 1 and 2, and ARMOR_SYSTEM_ATTRTYPE_AID,
    /// 3, has no short alias.
    /// </summary>
    public enum ARMOR_SYSTEM_ATTRTYPE
    {
        ARMOR_SYSTEM_ATTRTYPE_ATTACK = 1,
        ARMOR_SYSTEM_ATTRTYPE_DENFENCE = 2,
        ARMOR_SYSTEM_ATTRTYPE_AID = 3,
        ASAT_ATK = ARMOR_SYSTEM_ATTRTYPE_ATTACK,
        ASAT_DEF = ARMOR_SYSTEM_ATTRTYPE_DENFENCE,
    }

    /// <summary>
    /// Five base values 1 to 5, and only 1 and 2 have further names, three each counting the base
    /// (2 is RESID_SUBTYPE_ARMER_ZHUANGJIA, ARMOR_SYSTEM_TYPE_ZHUANG_JIA and ASTYPE_CLOTH), so
    /// ToString on 2 may return any of them.
    /// </summary>
    public enum ARMOR_SYSTEM_TYPE
    {
        RESID_SUBTYPE_ARMER_TOUKUI = 1,
        RESID_SUBTYPE_ARMER_ZHUANGJIA = 2,
        RESID_SUBTYPE_ARMER_HUTUI = 3,
        RESID_SUBTYPE_ARMER_SHOUTAO = 4,
        RESID_SUBTYPE_ARMER_ZHANXUE = 5,
        ARMOR_SYSTEM_TYPE_TOU_KUI = RESID_SUBTYPE_ARMER_TOUKUI,
        ARMOR_SYSTEM_TYPE_ZHUANG_JIA = RESID_SUBTYPE_ARMER_ZHUANGJIA,
        ASTYPE_CLOTH = RESID_SUBTYPE_ARMER_ZHUANGJIA,
        ASTYPE_HEAD = RESID_SUBTYPE_ARMER_TOUKUI,
    }

    /// <summary>
    /// Kinds 1 to 16 with no 0 member, so a default or zeroed field is an unnamed value and
    /// Enum.IsDefined returns false for it.
    /// </summary>
    public enum AchieveTaskEventType
    {
        ENACHI_TASKTYPE_LANSQUENT_TOTAL = 1,
        ENACHI_TASKTYPE_WEAPON_TOTAL = 2,
        ENACHI_TASKTYPE_PRESENT_VIGOR = 3,
        ENACHI_TASKTYPE_BLESSING = 4,
        ENACHI_TASKTYPE_HIRE_FRIEND = 5,
        ENACHI_TASKTYPE_CHLG_SCORE_TOTAL = 6,
        ENACHI_TASKTYPE_MAINROLE_LV = 7,
        ENACHI_TASKTYPE_LANSQUENT_LV = 8,
        ENACHI_TASKTYPE_WEAPON_LV = 9,
        ENACHI_TASKTYPE_FINISH_CHLG = 10,
        ENACHI_TASKTYPE_THREESTAR_FINISH_CHAPTER = 11,
        ENACHI_TASKTYPE_PVE_TEAM = 12,
        ENACHI_TASK_STANDPVP_WINCOUNT = 13,
        ENACHI_TASK_STANDPVP_KILLCOUNT = 14,
        ENACHI_TASK_MOVEPVP_WINCOUNT = 15,
        ENACHI_TASK_MOVEPVP_KILLCOUNT = 16,
    }

    /// <summary>
    /// Values 1 to 3 and no 0, so default(AnniversaryWishType) is not one of the named kinds.
    /// </summary>
    public enum AnniversaryWishType
    {
        ANNIVERSARY_WISH_TYPE_NORMAL = 1,
        ANNIVERSARY_WISH_TYPE_BETTER = 2,
        ANNIVERSARY_WISH_TYPE_ADDITION = 3,
    }
}
