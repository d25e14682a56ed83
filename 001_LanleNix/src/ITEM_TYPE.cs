/// <summary>
/// Item kinds of the item table (iType) checked by name.
/// </summary>
public enum ITEM_TYPE
{
    ITEM_SUIPIAN = 5,
    FROME_PART = 8,
}
