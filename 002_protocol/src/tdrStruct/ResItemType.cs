/*
 * Three resource item types, numbered 1 to 3.
 */
namespace tdrStruct
{
    public enum ResItemType
    {
        EN_ITEM_TYPE_WEAPON = 1,
        EN_ITEM_TYPE_LANSQUENET = 2,
        EN_ITEM_TYPE_CHIP = 3,
    }
}
