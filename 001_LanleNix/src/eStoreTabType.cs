/// <summary>
/// The store tabs that can carry a tip mark.
/// </summary>
public enum eStoreTabType
{
    Recommend = 0,
    LimitedTime,
    FirstCharge,
    eRecharge_Tip,
    eDiscount_Tip,
    eHotSale_Tip,
    eShopping_Tip,
}
