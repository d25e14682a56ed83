/*
 * Names item-info type codes; ITEM_TYPE_LANSQUENET is fixed at 1.
 */
namespace protocol
{
    public enum ItemInfoType
    {
        ITEM_TYPE_LANSQUENET = 1,
    }
}
