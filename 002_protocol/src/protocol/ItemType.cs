/*
 * Item type codes, with ITEM_TYPE_GEM taking its value from RES_DEFINE.RES_GEM.
 */
namespace protocol
{
    public enum ItemType
    {
        ITEM_TYPE_GEM = (int)RES_DEFINE.RES_GEM,
    }
}
