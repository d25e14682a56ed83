/// <summary>
/// Item sub kinds of the item table (iSubType) checked by name.
/// </summary>
public enum ITEM_SUBTYPE
{
    FROMCE_PART_EXP = 1,
}
