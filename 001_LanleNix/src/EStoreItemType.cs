/// <summary>How often a store good may be bought.</summary>
public enum EStoreItemType
{
    UnLimit = 0,
    OnceLimitCount = 1,
    ForeverLimitCount = 2,
}
