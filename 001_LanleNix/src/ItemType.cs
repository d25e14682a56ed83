/// <summary>
/// Item resource ids the recharge manager looks for.
/// </summary>
public enum ItemType
{
    ITEM_TYPE_GEM = 1001,
}
