/*
 * Lists the error codes returned for PVE and challenge operations. The values fall in two bands,
 * -60999 to -61013 and -61101 to -61172, and are declared in several blocks that are not in
 * numeric order, so a member's place in the source says nothing about its value.
 */
namespace protocol
{
    public enum PveErrorReasonDef
    {
        /// <summary>
        /// The first block counts up from -61142 to -61101 in declaration order.
        /// </summary>
        PVE_ERR_INVALID_GAME_TIME = -61142,	/// 错误的游戏时间
        PVE_ERR_PVE_BANED             = -61141,	/// pve禁赛
        PVE_ERR_CHLG_BANED            = -61140,	/// 挑战禁赛
        PVE_ERR_CHLG_AWARD_CFG_NOTEXIST = -61139,	/// 无奖励配置信息
        PVE_ERR_CHLG_LEVEL_CFG_NOTEXIST = -61138,	/// 无关卡配置信息
        PVE_ERR_CHLG_SCORE_OVER_LIMIT = -61137,	/// 得分超过配置的上限
        PVE_ERR_PVE_GUEST_CAN_NOT_START           = -61136,	/// 游客限制
        PVE_ERR_CHLG_DROP_GOLD_OVER_LIMIT = -61135,	    ///掉落金额超过上限
        PVE_ERR_CHLG_DROP_ITEM_OVER_LIMIT = -61134,     /// 掉落物品超限
        PVE_ERR_RESET_TIMES_NOT_ENOUGH = -61133,
        PVE_ERR_RAIDS_VIP_LEVEL_LOWER                  = -61132,
        PVE_ERR_RAIDS_HAVNT_ITEM = -61131,
        PVE_ERR_RAIDS_NOT_3STAR_PASS                   = -61130,
        PVE_ERR_RAIDS_CANT_BUY                         = -61129,
        PVE_ERR_RAIDS_HAVE_TIMES                       = -61128,	/// 购买许可已经有之前的次数报价了
        PVE_ERR_RAIDS_TIMES_NOT_ENOUGH = -61127,	/// 3星难度体力不足
        PVE_ERR_RAIDS_PRICE_NOT_FIND = -61126,
        PVE_ERR_RAIDS_PVE_TIMES_NOT_ENOUGH = -61125,	/// 冒险体力不足
        PVE_ERR_CHLG_OVERTIME = -61124,	///挑战超时
        PVE_ERR_CHLG_LANSQUENTNOTFIND = -61123,	/// 找不到签约佣兵
        PVE_ERR_CHLG_FRIENDNOTFIND = -61122,	/// 找不到签约好友
        PVE_ERR_CHLG_CREATE_PAY_TX = -61121,	/// 创建交易失败
        PVE_ERR_CHLG_PRICECFGERR = -61120,    ///复苏价格配置错误
        PVE_ERR_CHLG_REBORNOVERLIMIT = -61119,    ///超过最大复苏次数
        PVE_ERR_CHLG_CFGERR = -61118,    ///配置错误
        PVE_ERR_CHLG_FRIENDERR = -61117,	/// 好友数据有异常
        PVE_ERR_CHLG_ITEMNUMOVERLIMIT = -61116,    //道具数量超上限 
        PVE_ERR_CHLG_ITEMNOTFIND = -61115,    //没有此道具 
        PVE_ERR_CHLG_TOOMANYITEM = -61114,    //同时开始游戏道具总数超上限
        PVE_ERR_CHLG_NOTINCHLG = -61113,    //还未开始挑战
        PVE_ERR_CHLG_DEAD = -61112,    //角色已死亡
        PVE_ERR_CHLG_TASK_CFG = -61111,    //配置出错
        PVE_ERR_CHLG_GEN_LEVEL = -61110,    //关卡生成错误
        PVE_ERR_CHLG_ALREADY_START = -61109,    //已经在游戏中
        PVE_ERR_CHLG_INVALID_OP = -61108,    //无效操作
        PVE_ERR_NOT_ENOUGH_ITEM                        = -61107,	/// 数量不够
        PVE_ERR_CONSUME_TOO_MANY                       = -61106,	/// 消耗的太多了
        PVE_ERR_NOT_START_ITEM                         = -61105,	/// 还没开奖
        PVE_ERR_CHK_BOT_RES_ID = -61104,
        PVE_ERR_CHK_INVALID_WEAPON = -61103,
        PVE_ERR_CHK_INVALID_TARGET = -61102,
        PVE_ERR_CHK_INVALID_ATTACKER = -61101,
        /// <summary>
        /// The second band starts here at -61013 and climbs to -60999.
        /// </summary>
        PVE_ERR_ARMER_OUTSYNC = -61013,		/// 铠甲不同步
        PVE_ERR_EXPIRED_ARMER = -61012,		/// 铠甲过期
        PVE_ERR_EXPIRED_WEAPON = -61011,		/// 武器过期
        PVE_ERR_VIGOR_NO_ENOUGH = -61010,		/// 体力不足
        PVE_ERR_NO_WEAPON = -61009,		/// 无武器
        PVE_ERR_LEVEL_CFG = -61008,		/// 操作错误或服务器数据错误
        /// <summary>
        /// Carries the same description as PVE_ERR_CHLG_ALREADY_START, -61109, yet the two are
        /// distinct codes, so a check for one does not match the other.
        /// </summary>
        PVE_ERR_ALREADY_IN_GAME = -61007,		/// 已经在游戏中
        PVE_ERR_END_TIMEOUT                            = -61006,	/// 结束游戏超时
        PVE_ERR_CHEAT_FOUND = -61005,		/// 发现作弊
        PVE_ERR_INEXIST_LANSQUENET                     = -61004,	/// 不存在雇佣兵
        PVE_ERR_INEXIST_WEAPON = -61003,		/// 武器不存在
        PVE_ERR_NOT_ENOUGH_MONEY                       = -61002,	/// 钱不够
        /// <summary>
        /// Shares its description with PVE_ERR_SKIP_CHLG_LEVEL_ERROR, -61148, but the two are
        /// different values.
        /// </summary>
        PVE_ERR_LEVEL_LOCKED                           = -61001,	/// 关卡没解锁
        PVE_ERR_LOCKED_PLAYER_LEVEL                    = -61000,	/// 由于玩家等级未达到上限被锁
        /// <summary>
        /// -60999 is the only code above -61000, so a test for codes at or below -61000 leaves it
        /// out.
        /// </summary>
        PVE_ERR_LOCKED_STAR_CNT                        = -60999,	/// 由于通关星数未达要求被锁
        /// <summary>
        /// Numbering returns to the lower band, -61152 to -61143, extending the run that ended at
        /// -61142.
        /// </summary>
        PVE_ERR_SKIP_CHLG_DISABLE = -61152,// 不存在扫荡挑战
        PVE_ERR_PVE_CLOSE = -61151,// 开启了pve停服
        PVE_ERR_ROOM_NOT_EXIST = -61150,
        PVE_ERR_SKIP_CHLG_OUT_EXPIREDATE = -61149,
        PVE_ERR_SKIP_CHLG_LEVEL_ERROR = -61148,//关卡没解锁
        PVE_ERR_SKIP_CHLG_CFGERR = -61147,
        PVE_ERR_FESTIVAL_NOT_IN_VALID_TIME = -61146, //非活动时间
        PVE_ERR_FESTIVAL_DROPITEM_INVALID = -61145, //掉落道具不合法
        PVE_ERR_FESTIVAL_NOT_CHANCE = -61144, //活动挑战次数已到
        PVE_ERR_FESTIVAL_CFG_NOT_EXIST = -61143, //活动配置不存在
        /// <summary>
        /// The next block covers -61166 to -61153 out of order: -61165 is declared before -61166,
        /// then the values rise one by one to -61153.
        /// </summary>
        PVE_ERR_MULTI_NEGATIVE_BATTLE_ME = -61165,	/// 已经接受了负面战报，不能再邀请
        PVE_ERR_MULTI_NEGATIVE_BATTLE_FRI = -61166,	/// 好友已经接受了负面战报，不能邀请
        PVE_ERR_DYNCSKIP_CHLG_WITHOUT_ITEM = -61164,
        PVE_ERR_BOTHSKIP_CHLG_DISABLE = -61163, //双扫荡挑战不开放
        PVE_ERR_DYNCSKIP_CHLG_DISABLE = -61162, //自我扫荡挑战不开放
        PVE_ERR_FESTIVAL_GOV_FORBIDDEN = -61161,

        PVE_ERR_CRUSADE_INVALID_OP = -61160, // 无效的操作

        /// <summary>
        /// The comma that separates this member from the next one begins the following line, after
        /// the trailing comment.
        /// </summary>
        PVE_ERR_CRUSADE_BANED = -61159 /// 公会战禁赛

        , PVE_ERR_FESTIVAL_LOCKED = -61158, // 活动入口被锁
        PVE_ERR_FESTIVAL_NO_PASS = -61157, // 活动入口未通关

        PVE_ERR_LEVEL_ID_NOT_MATCH_CLIENT = -61156, // 关卡ID和客户端的不匹配
        PVE_ERR_LEVEL_ID_NOT_MATCH_SVR = -61155, // 关卡ID和服务器的不匹配

        PVE_ERR_EMPTY_MAINHANDID = -61154, // 强制存档的时候，没有mainhandid

        PVE_ERR_PLAYERLIST = -61153, // 同frontend信息不一致导致
        /// <summary>
        /// The final block runs -61170 to -61167, then -61171 and -61172, the lowest codes in the
        /// enum.
        /// </summary>
        PVE_ERR_CHLG_LOCKED = -61170, //  旧 pve 被封闭
        PVE_ERR_OLD_CHLG_CLOSED = -61169, //  旧 pve 已经被关闭
        PVE_ERR_NEW_CHLG_DISABLE = -61168, //新的pve关闭挑战
        PVE_ERR_LEVEL_SERVER_FORBIT = -61167,	/// 平台开放允许进入指定服务器
        PVE_ERR_CHLG_LOW_VERSION                       = -61171, ///< 挑战版本不匹配
        PVE_ERR_ANTI_CHEAT_VERIFY_UNPASS               = -61172,	/// 防外挂秘钥验证没通过。
    }
}
