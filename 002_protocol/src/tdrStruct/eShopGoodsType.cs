/*
 * Two shop goods kinds, numbered 1 and 2.
 */
namespace tdrStruct
{
    public enum eShopGoodsType
    {
        ESGI_TYPE_NORMAL = 1,
        ESGI_TYPE_DAILY = 2,
    }
}
