/// <summary>
/// The money a welfare gift pays out.
/// </summary>
public enum PayMoneyType
{
    MONEY_TYPE_GOLD = 1,
    MONEY_TYPE_DIAMOND = 2,
}
