/// <summary>
/// Kinds of welfare gift package.
/// </summary>
public enum CfgWfType
{
    GIFT_PACKAGE_GOLD = 1,
    GIFT_PACKAGE_DIAMOND = 2,
}
