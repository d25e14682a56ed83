/// <summary>
/// The money an armoury item is priced in.
/// </summary>
public enum ShopPriceType
{
    GOLD = 1,
    DIAMOND,
    PVP,
    CHLG,
    GUILD,
}
