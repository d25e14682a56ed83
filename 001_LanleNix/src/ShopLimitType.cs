/// <summary>
/// How a random bag's purchases are limited.
/// </summary>
public enum ShopLimitType
{
    EDailyLimit = 1,
    EGlobalLimit,
    EPersonalLimit,
}
