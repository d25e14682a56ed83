/// <summary>
/// The money an armoury item is priced in: diamonds and gold as tdrStruct.PriceType numbers them,
/// then the PVP, challenge and guild currencies.
/// </summary>
public enum ShopPriceType
{
    DIAMOND = tdrStruct.PriceType.PRICE_TYPE_GEM,
    GOLD = tdrStruct.PriceType.PRICE_TYPE_GOLD,
    PVP = 3,
    CHLG = 4,
    GUILD = 5,
}
