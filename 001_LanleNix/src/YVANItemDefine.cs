/// <summary>
/// Item ids of the anniversary awards.
/// </summary>
public enum YVANItemDefine
{
    YVAN_DIAMOND_ID = 3003,
}
