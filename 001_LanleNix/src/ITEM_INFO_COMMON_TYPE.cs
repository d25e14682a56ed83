/// <summary>
/// The kinds of common storage item.
/// </summary>
public enum ITEM_INFO_COMMON_TYPE
{
    IICT_COMMON_WEAPONUPITEM = 1,
}
