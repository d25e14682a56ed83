/// <summary>How a limited good is limited: in all, per player, or both.</summary>
public enum eShopLimitType
{
    EST_TOTAL_LIMIT = 1,
    EST_INDIVIDUAL_LIMIT = 2,
    EST_BOTH_LIMIT = 3,
}
