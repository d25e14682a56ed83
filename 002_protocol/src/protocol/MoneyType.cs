/*
 * Each money kind takes its number from the matching YSResType value, so casts between the two
 * enums keep the number.
 */
namespace protocol
{
    public enum MoneyType
    {
        MoneyType_Gold = (int)YSResType.YSRESTYPE_GOLD,
        MoneyType_Diamond = (int)YSResType.YSRESTYPE_GEM,
        MoneyType_PVP = (int)YSResType.YSRESTYPE_PVP_MONEY,
        MoneyType_ChallengeMoney = (int)YSResType.YSRESTYPE_CHG_MONEY,
        MoneyType_Contrib = (int)YSResType.YSRESTYPE_GUILD_MONEY,
    }
}
