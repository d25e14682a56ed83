/// <summary>
/// Item categories of the anniversary awards.
/// </summary>
public enum ItemCategory
{
    ITEM_RESOURCE = 1,
    ITEM_WEAPON,
}
