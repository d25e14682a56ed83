/// <summary>
/// The kinds of VIP shop gift bag (the shop table's chGiftPackageType, numbered apart from FShopItemInfo.EPropBagType); 0 is none.
/// </summary>
public enum GIFT_BAG_TYPE
{
    GIFT_BAG_TYPE_BLUEPRINT_KIT = 11,
    GIFT_BAG_TYPE_BUILD_MATERIAL,
    GIFT_BAG_TYPE_FORGING_EXP_MATERIAL,
    GIFT_BAG_TYPE_COUPON,
    GIFT_BAG_TYPE_CARD_CARD,
    GIFT_BAG_TYPE_CARD_BLUE_PRINT,
    GIFT_BAG_TYPE_CARD_PRINT,
    GIFT_BAG_TYPE_CARD_MATERIAL,
}
