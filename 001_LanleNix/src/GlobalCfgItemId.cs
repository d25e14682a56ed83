/// <summary>
/// Item ids the mop-up panel counts.
/// </summary>
public enum GlobalCfgItemId
{
    ItemId_MopUp = 3001,
}
