/// <summary>Gift package kinds of the shop.</summary>
public enum eGiftPackageType
{
    EGPT_PRIVATE_ONE = 1,
    EGPT_JEWEL = 2,
    EGPT_SKIN = 3,
    EGPT_FULLSKIN = 4,
    EGPT_CRYSTAL = 5,
    EGPT_CRYSTAL_X = 6,
    EGPT_GIFTBAG = 7,
    EGPT_GIFT_PIECE = 8,
    EGPT_FREE_BAG = 9,
    EGPT_ACTIVE_1 = 10,
}
