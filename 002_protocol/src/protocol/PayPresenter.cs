namespace protocol
{
    public enum PaySelfType
    {
        /// <summary>
        /// Both of these self-pay kinds are settled in diamonds.
        /// </summary>
        PAY_LOTTERY = 1,	///抽奖，使用钻石交易
        PAY_EMPLOY = 2,		///佣兵全屏购买，使用钻石交易
    }
    public enum PayTransType
    {
        /// <summary>
        /// MIN (0) and MAX (implicit, 29) bracket the transaction types; a valid type lies strictly
        /// between them. New types go just before MAX so that it grows to match.
        /// </summary>
        PAY_TRANS_TYPE_MIN = 0,
        PAY_TRANS_TYPE_BUY = 1, //平台交易 - 购买道具, 真钱
        PAY_TRANS_TYPE_STRENGTHEN_ROLE = 2, //平台交易 - 强化战斗系统, 非真钱
        PAY_TRANS_TYPE_STRENGTHEN_EQUIPMENT = 3, //平台交易 - 强化装备, 非真钱
        PAY_TRANS_TYPE_STRENGTHEN_LANSQUENET = 4, //平台交易 - 强化佣眼, 非真钱
        PAY_TRANS_TYPE_LANSQUENET_UPGRADE = 5, //平台交易 - 升级佣兵, 非真钱
        PAY_TRANS_TYPE_LOTTERY = 6,	//平台交易 - 抽奖
        PAY_TRANS_TYPE_EMPLOY = 7,	//平台交易 - 佣兵全屏购买
        PAY_TRANS_TYPE_PAY = 8,		//平台交易 - 充值到账
        PAY_TRANS_TYPE_UNLOCK_PALY_LIST = 9,  //解锁关卡

        PAY_TRANS_TYPE_CHLG_REBORN = 10,      // 钻石复苏挑战体力
        PAY_TRANS_TYPE_DAILY_PVP_SHOP_CFG_UPDATE = 11,// 每日pvp商店刷新
        PAY_TRANS_TYPE_BUY_RAIDS = 12, // 购买3星难度
        PAY_TRANS_TYPE_BUY_PVE_TIMES = 13, // Multipve购买体力
        PAY_TRANS_TYPE_BUY_MONTH_SIGING = 14, // 购买绑钻月签到

        PAY_TRANS_TYPE_AQ_DELETE = 15, /// 删除好友互动

        PAY_TRANS_TYPE_FACTIVITY_CHEST_ON = 16,   // 开启宝箱行为
        PAY_TRANS_TYPE_FACTIVITY_REBORN = 17,   // 购买复苏药水

        PAY_TRANS_TYPE_ZONE_CHAT  =  18, //扣除qq空间 vip特效

        PAY_TRANS_TYPE_WEAPON_DRAW = 19,    //武器永久抽奖

        PAY_TRANS_TYPE_GUEST_TRANSFER_OUT = 20, ///游客转出扣钻石

        PAY_TRANS_TYPE_TRANSFER_ROLE_IN = 21,  ///转入账户扣钻石

        PAY_TRANS_TYPE_MTT_SIGNUP = 22,            ///MTT报名费

        PAY_TRANS_TYPE_CREATE_GUILD = 23, //创建工会扣钻石

        PAY_TRANS_TYPE_EQUIP_SCHEME = 24, /// 装备方案

        PAY_TRANS_TYPE_LANS_ONECLICK_UPGRADE = 25,   /// 一键升级

        PAY_TRANS_TYPE_NEW_CHLG_REBORN = 26,	/// 复苏体力

        PAY_TRANS_TYPE_BET_SOLO = 27, // 押注 pvp每次匹配不同于pvpbet

        PAY_TRANS_TYPE_LOTTO_UPDATE_DIAMOND = 28, /// 更新钻石抽奖卡池每次消耗钻石
        PAY_TRANS_TYPE_MAX,
    }
    public enum Pay_Present_Type
    {
        /// <summary>
        /// The only present type is 0, so a default-initialized field reads as the VIP daily
        /// present.
        /// </summary>
        PAY_PRESENT_TYPE_VIP_DAILY = 0,		// VIP赠送
    }
    public enum Pay_Related_Type
    {
        PAY_RELATED_TYPE_EXCHG_RES = 1,		// 兑换钻石的商品类型
        PAY_RELATED_TYPE_PRESENT = 2,		// 赠送的类型
        PAY_RELATED_TYPE_NOTIFY_GEM_CHANGE 	= 3,		// 钻石变化的通知类型
        PAY_RELATED_TYPE_NOTIFY_PAYTOKEN 	= 4,		// payToken通知类型
        PAY_RELATED_TYPE_NOTIFY_ACCESSTOKEN     = 5,		// accessToken通知类型
        PAY_RELATED_TYPE_NOTIFY_PF              = 6,		// pf值变化的通知类型
        PAY_RELATED_TYPE_CHARGE_INFO              = 7,    // 获取充值口地址
        PAY_RELATED_TYPE_QUERY_QUALITY              = 8,    // 查询承载力
    }
}
