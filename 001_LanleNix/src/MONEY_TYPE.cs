/// <summary>
/// The money a challenge session's sign-up costs.
/// </summary>
public enum MONEY_TYPE
{
    MONEY_TYPE_COIN = 1,
}
