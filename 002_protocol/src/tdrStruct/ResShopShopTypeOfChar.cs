/*
 * Takes its one value from ShopType, so both numberings stay equal.
 */
namespace tdrStruct
{
    public enum ResShopShopTypeOfChar
    {
        _SHOP_TYPE_WAR_BLESSING_ = (int)tdrStruct.ShopType.SHOP_TYPE_WAR_BLESSING,
    }
}
