/*
 * Defines the failure codes a PVP shop purchase can return and the two shop kinds a purchase can
 * target, daily or weekly.
 */
namespace protocol
{
    /// <summary>
    /// Codes run without gaps from -53001 down to -53010, so the next free code below the run is
    /// -53011.
    /// </summary>
    public enum PvpBuyOpErrorReasonDef
    {
        PVP_BUY_OP_ERR_NO_ENOUGH_PVP_SCORE = -53001, // 玩家PVP积分不足
        PVP_BUY_OP_ERR_NO_IN_SHOP_CFG = -53002,    // 购买的条目不在pvp商店里
        PVP_BUY_OP_ERR_BUY_COUNT_LIMIT = -53003,    // 已经达到当前物品的最大购买次数
        PVP_BUY_OP_ERR_DAILY_BUY_COUNT_LIMIT = -53004, // 达到每日限制次数，不能购买
        PVP_BUY_OP_ERR_NO_ENOUGH_PVP_GEM = -53005, // 玩家钻石不足
        PVP_BUY_OP_ERR_NO_INVAILD_COST_TYPE = -53006, // 购买只涉及钻石和pvp积分，所以COST类型不是钻石和pvp积分都返回错误
        PVP_BUY_OP_ERR_NO_ENOUGH_GOLD = -53007, // 玩家金币不足
        PVP_BUY_OP_ERR_NO_ENOUGH_CHLG_MONEY = -53008, // 玩家挑战筹码不足
        PVP_BUY_OP_ERR_NO_PAY_FAIL = -53009, // 扣钱出错
        PVP_BUY_OP_ERR_UPDATE_COUNT_MAX_LIMIT = -53010,    // 已购买的条目已经达到上限
    }

    /// <summary>
    /// Starts at 1, so default(PvpBuyType), which is 0, names neither kind.
    /// </summary>
    public enum PvpBuyType
    {
        BUY_DAILY_PVP_ITEM = 1,    // 每日pvp商品
        BUY_WEEKLY_PVP_ITEM = 2,   // 每周pvp商品
    }
}
