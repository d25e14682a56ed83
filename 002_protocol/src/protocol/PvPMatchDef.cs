/*
 * Defines the shared numbers for PVP matching and rooms: error codes for match requests, match
 * results, friend invites, room operations and the PVP server, plus match sub types, player states
 * and room load levels. The positive groups sit in separate ranges, 10601–10649 for requests,
 * 10651–10699 for results, 10701–10749 for invites, 10801 upward for room allocation and 10901
 * upward for the server, so a code alone tells its group. Room client errors are negative, -11001
 * to -11059. Many members are aliases of earlier values.
 */
namespace protocol
{

    /// <summary>
    /// Invite failures start at 10701, and MATCH_ENO_MAX_PVP_INVITE_ERROR marks the top of the
    /// range at 10749.
    /// </summary>
    public enum PVPInviteErroref
    {
        MATCH_ENO_FRIEND_NOT_ONLINE = 10701,    //好友不在线
        MATCH_ENO_FRIEND_INVITING = 10702,      //正在邀请好友
        MATCH_ENO_FRIEND_INVITED = 10703,       //好友已被邀请
        MATCH_ENO_FRIEND_LISTFULL = 10704,      //邀请列表满
        MATCH_ENO_FRIEND_NO_AGREED = 10705,		//好友未准备
        MATCH_ENO_INVITEE_LISTFULL = 10706,     //等待你邀请的列表已满
        MATCH_ENO_INVITEE_INVITED = 10707,      //该好友已经在你等待列表
        MATCH_ENO_FRIEND_IN_PVE = 10708,        //好友在单机内
        MATCH_ENO_FRIEND_IN_PVP = 10709,        //好友在pvp中
        MATCH_ENO_FRIEND_FORBIT_INVITE = 10710, //好友用户设置为禁止被邀请观战
        MATCH_ENO_FRIEND_NOT_SAME_VERSION = 10711, //好友客户端版本与自己不同
        MATCH_ENO_INVITE_TOO_FRENQUENT = 10712,    //邀请太频繁
        MATCH_ENO_FRIEND_SERVER_FORBIT_INVITE = 10713, //好友设置禁止被邀请
        MATCH_ENO_INVITE_FRIEND_ERROR = 10714, //邀请好友不能操作时候返回错误

        /// <summary>
        /// Declared in the middle, yet the members after it continue from 10714 with 10715 to
        /// 10728, so every invite code still lies below this bound; C# assigns by the written
        /// value, not by position.
        /// </summary>
        MATCH_ENO_MAX_PVP_INVITE_ERROR = 10749,		// 最大的值
        PVP_INVITE_RECEIVER_ONTHELINE = 10715,
        PVP_INVITE_REPLEY_NOT_EXIST = 10716,
        PVP_INVITE_REPLY_EXPIRED = 10717,
        PVP_INVITE_REPLY_GPS_INVALID = 10718,
        PVP_INVITE_REPLY_NOT_OPEN = 10719,
        PVP_INVITE_REPLY_ON_PVPPING = 10720,
        PVP_INVITE_REPLY_SVR_ERROR = 10721,
        PVP_INVITE_SENDER_GPS_INVALID = 10722,
        PVP_INVITE_SENDER_HAS_INVITED = 10723,
        PVP_INVITE_SENDER_NOT_EXIST = 10724,
        PVP_INVITE_SENDER_ON_PVPING = 10725,
        PVP_INVITE_SENDER_RECEIVER_NOT_FRIENDS = 10726,
        PVP_INVITE_SENDER_SVR_ERROR = 10727,
        PVP_INVITE_XXXXXX = 10728,
    }

    /// <summary>
    /// Match result failures occupy 10651 upward, capped by 10699.
    /// </summary>
    public enum PVPMatchResultErrorDef
    {
        MATCH_ENO_RESULT_ALLOC_FAIL = 10651,	//pvp匹配提示错误-匹配结果提示-RANKLEVEL不匹配
        MATCH_ENO_RESULT_TIME_OUT = 10652,	    //pvp匹配提示错误-匹配结果提示-房间push超时
        MATCH_ENO_SESSION_STATE_ERR = 10653,	//pvp匹配提示错误-匹配结果提示-状态错误
        MATCH_ENO_WAIT_MATCH_TIME_OUT = 10654,	//等待匹配时间过长

        MATCH_ENO_RESULT_MATCHSVR_OFFLINE = 10655,	//PVP匹配提示错误-匹配服务器因刷新而重启
        MATCH_ENO_RESULT_PVPSVR_OFFLINE = 10656,	//PVP匹配提示错误-房间服务器因刷新而重启

        /// <summary>
        /// Members after the bound resume at 10657 and end at 10662, all under it, and one of them
        /// reuses 10655 instead of taking a new number.
        /// </summary>
        MATCH_ENO_MAX_PVP_RESULT_ERROR = 10699,		//最大的值
        PVP_MATCH_ENO_RESULT_GPS_INVALID = 10657,
        PVP_MATCH_ENO_RESULT_INTIME = 10658,
        /// <summary>
        /// An alias equal to MATCH_ENO_RESULT_MATCHSVR_OFFLINE, 10655, so the two names compare
        /// equal.
        /// </summary>
        PVP_MATCH_ENO_RESULT_MATCHSVR_OFFLINE = MATCH_ENO_RESULT_MATCHSVR_OFFLINE,
        PVP_MATCH_ENO_RESULT_PARAM_INVALID = 10659,
        PVP_MATCH_ENO_RESULT_SUCCEED = 10660,
        PVP_MATCH_ENO_RESULT_SVR_ERR = 10661,
        PVP_MATCH_ENO_RESULT_XXXXX = 10662,
    }
    
    /// <summary>
    /// Values 0 to 19 are the first sub types and 20 to 52 are added among the aliases; many
    /// aliases give extra names to 0, 8, 10, 13 and 14. Zero alone has eight names,
    /// MATCH_SUB_TYPE_NORMAL among them, and default(PVPMatchSubType) is that value.
    /// </summary>
    public enum PVPMatchSubType
    {
        MATCH_SUB_TYPE_NORMAL = 0,      //正常匹配
        MATCH_SUB_TYPE_AI_EASY = 1,     //AI：简单
        MATCH_SUB_TYPE_AI_NORMAL = 2,   //AI：中等
        MATCH_SUB_TYPE_AI_HARD = 3,     //AI：困难
        MATCH_SUB_TYPE_AI_MANUAL = 4,   //新手指引
        MATCH_SUB_TYPE_NEWER_GUIDE = 5, //新手匹配
        MATCH_SUB_TYPE_LM = 6,			//LM匹配
        MATCH_SUB_TYPE_FESTIVAL = 7,    //guild战
        MATCH_SUB_TYPE_BLAST_EXPLOSION = 8,     // 火爆模式
        MATCH_SUB_TYPE_PK_WITH_LANSQUENET = 9,  // 眼球模式
        MATCH_SUB_TYPE_LANSQUENET_KOF = 10,  // 佣眼Wamatch类型
        MATCH_SUB_TYPE_PK_WITH_VEHICLE = 11,  // 车辆模式
        MATCH_SUB_TYPE_NEUTRAL_UNIT = 12, //中立单位
        MATCH_SUB_TYPE_BIGHEAD = 13, //大头模式
        MATCH_SUB_TYPE_RESOURCE_POINT = 14, // 占领资源点模式
        MATCH_SUB_TYPE_SELECT_LANS_PK = 15, // 选择眼匹配
        MATCH_SUB_TYPE_NEUTRAL_UNIT_SCORED = 16, //中立单位积分匹配
        MATCH_SUB_TYPE_NEUTRAL_UNIT_ROCEKT = 17, //中立单位火箭筒匹配
        MATCH_SUB_TYPE_NEUTRAL_UNIT_DAMGE_AREA = 18, //中立单位随机Buff
        MATCH_SUB_TYPE_BET_SOLO = 19,   //押注匹配
        /// <summary>
        /// From here new numbers and aliases are mixed; BIG_HEAD equals 13 and is the same value as
        /// MATCH_SUB_TYPE_BIGHEAD, not a separate mode.
        /// </summary>
        BIG_HEAD = MATCH_SUB_TYPE_BIGHEAD,
        /// <summary>
        /// The added numbers begin here at 20, one past MATCH_SUB_TYPE_BET_SOLO, 19.
        /// </summary>
        ChickenMatch1 = 20,
        EMPS_MULTIPVE = 21,
        FESTIVAL = MATCH_SUB_TYPE_FESTIVAL,
        GET_RESOURCE = MATCH_SUB_TYPE_RESOURCE_POINT,
        GUIDE_SHIP = MATCH_SUB_TYPE_NEWER_GUIDE,
        Match = 22,
        MatchST_FreeCombat = 23,
        MatchST_Normal = MATCH_SUB_TYPE_NORMAL,
        MatchST_RoomSingle = 24,
        MatchST_TrainMode = 25,
        MatchSubType_Burst = MATCH_SUB_TYPE_BLAST_EXPLOSION,
        MatchSubType_EasyAI = MATCH_SUB_TYPE_AI_EASY,
        MatchSubType_Happy = 26,
        MatchSubType_HardAI = MATCH_SUB_TYPE_AI_HARD,
        /// <summary>
        /// Three none-style members exist, MatchSubType_None 27, PVP_MATCH_NONE 32 and
        /// PVP_MATCH_SUBTYPE_NONE 41, and none of them is 0, so a zeroed sub type is normal
        /// matching rather than none.
        /// </summary>
        MatchSubType_None = 27,
        MatchSubType_Normal = MATCH_SUB_TYPE_NORMAL,
        MatchSubType_NormalAI = MATCH_SUB_TYPE_AI_NORMAL,
        NEUTRALUNIT_DAMAGE_AREA = MATCH_SUB_TYPE_NEUTRAL_UNIT_DAMGE_AREA,
        NEUTRALUNIT_GET_SCORE = MATCH_SUB_TYPE_NEUTRAL_UNIT_SCORED,
        NEUTRALUNIT_ROCKET = MATCH_SUB_TYPE_NEUTRAL_UNIT_ROCEKT,
        NORMAL = MATCH_SUB_TYPE_NORMAL,
        NovicePkMatch = 28,
        PVPMATCHSUBTYPE_NORMAL = MATCH_SUB_TYPE_NORMAL,
        PVPMST_COMPETITEION = 29,
        PVPMatchSubType_Default = 30,
        PVPMatchSubType_NORMAL = MATCH_SUB_TYPE_NORMAL,
        PVP_MATCH_BIG_HEAD = MATCH_SUB_TYPE_BIGHEAD,
        PVP_MATCH_FIND_LANDMASTER = 31,
        PVP_MATCH_GET_RES = MATCH_SUB_TYPE_RESOURCE_POINT,
        PVP_MATCH_NEUTRAL_UNIT_DAMAGE = MATCH_SUB_TYPE_NEUTRAL_UNIT_DAMGE_AREA,
        PVP_MATCH_NEUTRAL_UNIT_LAUNCH = MATCH_SUB_TYPE_NEUTRAL_UNIT_ROCEKT,
        PVP_MATCH_NEUTRAL_UNIT_SCORE = MATCH_SUB_TYPE_NEUTRAL_UNIT_SCORED,
        PVP_MATCH_NONE = 32,
        PVP_MATCH_PROMOTE = 33,
        PVP_MATCH_QIXI = 34,
        PVP_MATCH_QIXI_EVIL = 35,
        PVP_MATCH_SUBTYPE_BIGHEAD = MATCH_SUB_TYPE_BIGHEAD,
        PVP_MATCH_SUBTYPE_BIYEAH_VERSUS_MODE = 36,
        PVP_MATCH_SUBTYPE_BOOME = MATCH_SUB_TYPE_BLAST_EXPLOSION,
        PVP_MATCH_SUBTYPE_DEAD_SELECT_ELITEMONSTER = 37,
        PVP_MATCH_SUBTYPE_ELITEMONSTER = 38,
        PVP_MATCH_SUBTYPE_LANSQUENET = MATCH_SUB_TYPE_LANSQUENET_KOF,
        PVP_MATCH_SUBTYPE_LANSQUENET_SMALLHEAD = 39,
        PVP_MATCH_SUBTYPE_MR_POCESSOR = 40,
        PVP_MATCH_SUBTYPE_NEUTRALISM = MATCH_SUB_TYPE_NEUTRAL_UNIT,
        PVP_MATCH_SUBTYPE_NONE = 41,
        PVP_MATCH_SUBTYPE_RESPOINT_PVP = MATCH_SUB_TYPE_RESOURCE_POINT,
        PVP_MATCH_SUBTYPE_SELECT_ELITEMONSTER = 42,
        PVP_MATCH_SUBTYPE_SELECT_LANSQUENET_SMALLHEAD = 43,
        PVP_MATCH_SUBTYPE_TRAIN = 44,
        PVP_MATCH_SUBTYPE_TRAIN_FREE_CASUAL = 45,
        PVP_MATCH_SUBTYPE_TRAIN_MASS_FREE_CASUAL = 46,
        PVP_MATCH_SUB_1V1_PVE = 47,
        PVP_MATCH_SUB_3V3 = 48,
        PVP_MATCH_SUB_MAX = 49,
        PVP_MATCH_SUB_TYPE_NORMAL = MATCH_SUB_TYPE_NORMAL,
        PVP_MATCH_SUB_TYPE_SINGLE = 50,
        PVP_MATCH_SUB_TYPE_WORLD_ELITE = 51,
        PVP_MODE_WITH_LANS = MATCH_SUB_TYPE_PK_WITH_LANSQUENET,
        PVP_SELECT_LANS_MODE = MATCH_SUB_TYPE_SELECT_LANS_PK,
        SubType_Normal = MATCH_SUB_TYPE_NORMAL,
        TYPE_KOF_RECOMMEND = MATCH_SUB_TYPE_LANSQUENET_KOF,
        TYPE_KOF_RECOMMEND_SELECT_LANS = MATCH_SUB_TYPE_SELECT_LANS_PK,
        MatchSubType_New_Pvp_Big_Head = MATCH_SUB_TYPE_BIGHEAD,
        MatchSubType_New_Pvp_Get_Res = MATCH_SUB_TYPE_RESOURCE_POINT,
        /// <summary>
        /// Because of the aliases, a switch may hold only one case label per value: listing this
        /// member beside TYPE_KOF_RECOMMEND, both 10, fails to compile.
        /// </summary>
        MatchSubType_New_Pvp_King_Of_Fighters = MATCH_SUB_TYPE_LANSQUENET_KOF,
        /// <summary>
        /// The last added number, 52; the added members were numbered in declaration order from 20
        /// with no gaps, so the next free value is 53.
        /// </summary>
        MatchSubType_New_Pvp_King_Of_Fighters_4v4 = 52,
    }
    /// <summary>
    /// Zero is the initial state and the default; 1 to 4 are the posture and life states, and Died,
    /// PLAYER_STATE_DIED and PVP_PS_DIE all equal 4.
    /// </summary>
    public enum PVPPlayerState
    {
        PLAYER_STATE_INIT = 0,		//状态初始化
        PLAYER_STATE_CROUCH = 1,	//玩家蹲下状态
        PLAYER_STATE_STAND = 2,		//玩家站立状态
        PLAYER_STATE_MOVING = 3,	//玩家处于移动状态
        PLAYER_STATE_DEAD = 4,		//玩家处于死亡状态
        PLAYER_STATE_MAX = 5,		// 仅用来做检测，不可作为有效值。
        Crouch = PLAYER_STATE_CROUCH,
        Died = PLAYER_STATE_DEAD,
        PLAYER_STATE_DIED = PLAYER_STATE_DEAD,
        PLAYER_STATE_READY = 6,
        PVP_PS_CROUCH = PLAYER_STATE_CROUCH,
        PVP_PS_DIE = PLAYER_STATE_DEAD,
        PVP_PS_MOVE = PLAYER_STATE_MOVING,
        PVP_PS_STAND = PLAYER_STATE_STAND,
        Reborn = 7,
        Stand = PLAYER_STATE_STAND,
    }
    
    /// <summary>
    /// Request-time match failures start at 10601 and are bounded by 10649.
    /// </summary>
    public enum PVPReqMatchErrorDef
    {
        MATCH_ENO_ALREADY_IN_MATCH = 10601,	//已经在匹配中
        MATCH_ENO_QUEUE_FULL = 10602,       //匹配队列已满
        MATCH_ENO_ALLOC_FAIL = 10603,       //匹配队列分配失败
        MATCH_ENO_LOW_VERSION = 10604,      //会话版本太低，不允许后续操作。
        MATCH_ENO_FORBIT_PVP = 10605,		//pvp匹配错误-禁止pvp
        MATCH_ENO_SAVE_DETAIL_FAILED = 10606,	//pvp匹配错误-存储战斗详情失败
        MATCH_ENO_RANKLVL_NOT_MATCH_ME = 10607,	//自己的榜单段位满足不了要求
        MATCH_ENO_RANKLVL_NOT_MATCH_FRIEND = 10608,//好友的榜单段位满足不了自己的要求
        MATCH_ENO_PKMODE_LOCKED_ME = 10609,		//自己的PK模式限制了匹配
        MATCH_ENO_PKMODE_LOCKED_FRIEND = 10610,	//好友的PK模式限制了匹配

        /// <summary>
        /// Members after the bound continue with 10611 to 10617, following on from 10610 and below
        /// 10649.
        /// </summary>
        MATCH_ENO_MAX_PVP_MATCH_ERROR = 10649,     //最大值
        PVP_MATCH_ENO_FIGHTINTG = 10611,
        PVP_MATCH_ENO_GPS_INVALID = 10612,
        PVP_MATCH_ENO_ISLOGIN = 10613,
        PVP_MATCH_ENO_ISMATCHING = 10614,
        PVP_MATCH_ENO_PARAM_INVALID = 10615,
        PVP_MATCH_ENO_SVR_ERR = 10616,
        PVP_MATCH_ENO_XXXXXX = 10617,
    }
    
    /// <summary>
    /// Room errors sent to the client are negative and, taking both declaration orders into
    /// account, use every integer from -11001 to -11059 once.
    /// </summary>
    public enum PVPRoomCSErrorDef
    {
        ROOM_ENO_REPEAT_ENTER = -11001,		/// 重复进入
        ROOM_ENO_ROOM_FULL = -11002,	    /// 房间已满
        ROOM_ENO_WITHOUT_PLAYER = -11003,	/// 房间内没有玩家
        ROOM_ENO_ALREADY_READY = -11004,	/// 已经准备
        ROOM_ENO_MASTER_ONLY = -11005,		/// 非房主不能操作
        ROOM_ENO_NOALL_READY = -11006,		/// 并非全部准备
        ROOM_ENO_NO_READY = -11007,			/// 并没有玩家准备
        ROOM_ENO_TEAM_FULL = -11008,		/// 队伍已满
        ROOM_ENO_PASSWD_ERR = -11009,		/// 密码错误
        ROOM_ENO_STATE_ERR = -11010,		/// 状态错误
        ROOM_ENO_NO_ENEMY = -11011,			/// 没有敌人
        ROOM_ENO_OTHER_REASON = -11012,		/// 其他原因
        ROOM_ENO_KICK_EXIST_PLAYER_FAILED = -11013, /// 踢人失败
        ROOM_ENO_HEART_BEAT_TIME_OUT = -11014, /// 心跳超时
        ROOM_ENO_NO_ROOM = -11015, /// 请求的房间不存在
        ROOM_ENO_INVALID_TYPE = -11016, /// 无效的频道类型
        ROOM_ENO_NOT_EXIST = -11017, /// 房间不存在
        ROOM_ENO_NOT_MATCH_MAP = -11018, /// 地图不匹配
        ROOM_ENO_PREPARE_TIMEOUT = -11019, /// 匹配超时
        ROOM_ENO_PLAYER_NOT_ONLINE = -11020, /// 玩家不在线
        ROOM_ENO_LISTROOM_INVALID_PARA = -11021, /// 无效的查询房间
        ROOM_ENO_EMPTY_CHAT = -11022, /// 空的聊天
        ROOM_ENO_QUICK_CHAT = -11023, /// 快捷聊天
        ROOM_ENO_ADD_AI_ERR = -11024, /// 添加AI失败
        ROOM_ENO_CREATE_ERR = -11025, /// 创建房间失败
        ROOM_ENO_NO_ROOM_JOIN = -11026, /// 没有可加入的房间
        ROOM_ENO_AI_FULL = -11027, /// 机器人满了
        ROOM_ENO_CHANGE_TEAM_FAIL = -11028, /// 更换队伍失败
        ROOM_ENO_CANNOT_ENTER_FIGHT = -11029, /// 无法进入战斗
        ROOM_ENO_CANNOT_LEAVE_FIGHT = -11030, /// 无法离开战斗
        ROOM_ENO_NOW_CANNOT_JOIN = -11031, /// 当前无法加入
        ROOM_ENO_NOW_CANNOT_QUIT = -11032, /// 当前无法退出
        ROOM_ENO_CANNOT_ENTER_FIGHT_NOT_FIGHTING = -11033, /// 无法进入战斗不在战斗中
        ROOM_ENO_CANNOT_ENTER_FIGHT_HAS_QUIT_THIS_GAME = -11034, /// 无法进入战斗已经退出本局
        ROOM_ENO_NOT_ENOUGH_READY_CNT = -11035, /// 没有足够多准备
        ROOM_ENO_CANNOT_KICKOFF_INGAME = -11036, /// 游戏中不能踢人
        ROOM_ENO_MASTER_START_UPDATE = -11037, /// 正在更新
        ROOM_ENO_MASTER_START_UPDATE_TIMEOUT = -11038, /// 开始进入更新检查超时
        /// <summary>
        /// Declared ahead of ROOM_ENO_PLAYER_KICKEDOFF_BY_SYS yet valued -11040, one lower, so code
        /// comparing against -11039 means the player case, not the master case.
        /// </summary>
        ROOM_ENO_MASTER_KICKEDOFF_BY_SYS = -11040, /// 系统踢出房间
        ROOM_ENO_PLAYER_KICKEDOFF_BY_SYS = -11039, /// 系统踢出房间
        ROOM_ENO_MASTER_FORCE_REDAY_OP_DONE = -11041, /// 强制准备操作完成
        ROOM_ENO_FORBIDDEN_IN_GAME = -11042, /// 禁止游戏中操作

        ROOM_ENO_GAME_ALMOST_END = -11043, /// 游戏进入了倒数20秒

        /// <summary>
        /// The spectating errors form one block from -11044 to -11056.
        /// </summary>
        ROOM_ENO_ONLOOK_FULL = -11044, /// 观战人数满员
        ROOM_ENO_ONLOOK_DESTROYED = -11045, /// 观战的房间过期，被销毁了
        ROOM_ENO_ONLOOK_REPEAT_JOIN = -11046, /// 重复进入观战房间
        ROOM_ENO_ONLOOK_ONLY_ONE = -11047, /// 有一个玩家跟随了vip观战房间，所以普通观战玩家无法跟随
        ROOM_ENO_ONLOOK_NO_REAL_PLAYER = -11048, /// 没有人类玩家了 

        ROOM_ENO_ONLOOK_FRI_VERSION_LOW = -11049, /// 跟随的好友版本过低
        ROOM_ENO_ONLOOK_FRI_NOT_IF_GAME = -11050, /// 不在游戏中
        ROOM_ENO_ONLOOK_INGAME_CHANGING_TARGET = -11051, /// 观战玩家切换的时候返回错误
        ROOM_ENO_ONLOOK_INGAME_CHANGE_TARGET_TIMEOUT = -11052, /// 观战玩家切换的时候返回错误
        ROOM_ENO_ONLOOK_INGAME_FINISH_LOADMAP_TIMEOUT = -11053, /// 观战玩家切换结束加载的时候，超过了超时20秒机制
        ROOM_ENO_ONLOOK_INGAME_NOT_FINISH_LOADMAP = -11054, /// 首次加入时候客户端未上报加载资源结束

        ROOM_ENO_ONLOOK_PLAYER_NOT_INROOM = -11055, /// 观战玩家不在房间内

        ROOM_ENO_ONLOOK_PLAYER_FORBID = -11056, /// 房间已禁止观战
        ROOM_ENO_BLAST_MODE_FORBID = -11057, /// 火爆模式禁止进入
        ROOM_ENO_KOF_PK_FORBID = -11058, /// 眼pk禁止进入

        ROOM_ENO_PVP_JOYMODE_FORBID = -11059, /// pvpjoymode 创建房间错误
    }
    
    /// <summary>
    /// Server-side room allocation errors are positive, 10801 and 10802, unlike the client room
    /// errors above.
    /// </summary>
    public enum PVPRoomSSErrorDef
    {
        ROOM_ALLOC_INVALID_TYPE = 10801,    //房间分配无效请求
        ROOM_ALLOC_FAIL = 10802,            //房间分配失败
    }
    /// <summary>
    /// Load levels rise with difficulty, 0 easy, 1 hard, 2 cannot join, and 0 is also the default.
    /// </summary>
    public enum PVPSVRLOADTYPE
    {
        ROOM_EASY_TO_JOIN = 0,          //PVPSVR容易加入
        ROOM_HARD_TO_JOIN = 1,          //PVPSVR难以加入
        ROOM_CANNOT_JOIN = 2,           //PVPSVR不能加入
    }
    /// <summary>
    /// Server errors run from 10901 to 10911; the three PVP_MATCH_ENO_SVR_ERR_ numbered members
    /// here differ in value from PVP_MATCH_ENO_SVR_ERR, 10616, in the request enum.
    /// </summary>
    public enum PVPSvrErrorDef
    {
        PVP_ENO_NO_ROOM = 10901,
        PVP_ENO_INVALID_ROOMTYPE = 10902,
        PVP_ENO_INVALID_ROLE = 10903,
        PVP_ENO_INVALID_TIME = 10904,
        PVP_ENO_INVALID_SPEED = 10905,
        PVP_ENO_INVALID_POS = 10906,
        PVP_ENO_INVALID_DIST = 10907,
        PVP_ENO_INVALID_CAST = 10908,
        PVP_MATCH_ENO_SVR_ERR_1 = 10909,
        PVP_MATCH_ENO_SVR_ERR_2 = 10910,
        PVP_MATCH_ENO_SVR_ERR_3 = 10911,
    }
}
