/// <summary>How an operations-config good is limited.</summary>
public enum IdipShopType
{
    IDIPSHOP_TYPE_LIMIT = 1,
    IDIPSHOP_TYPE_LIMIT_Person = 2,
    IDIPSHOP_TYPE_LIMIT_All = 3,
}
