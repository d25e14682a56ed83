/// <summary>
/// How often a shop entry's stock renews.
/// </summary>
public enum EShopCycleType
{
    ESCT_Daily = 1,
}
