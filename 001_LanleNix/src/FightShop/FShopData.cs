namespace FightShop
{
    /// <summary>
    /// Callback that receives a single shop item's info.
    /// </summary>
    public delegate void DelShopItemInfo(FShopItemInfo info);

    /// <summary>
    /// Starts at 1, so a default zero value is not a valid show type.
    /// </summary>
    public enum EShowType
    {
        /// <summary>
        /// 每日
        /// </summary>
        Dayly = 1,

        /// <summary>
        /// 每周
        /// </summary>
        Weekly = 2,

        /// <summary>
        /// 无需要
        /// </summary>
        None = 3,
    }
}
