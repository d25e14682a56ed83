/*
 * Three global id keys, numbered 1 to 3.
 */
namespace tdrStruct
{
    public enum GlobalIdType
    {
        LotteryUIShowVipLevel = 1,
        ExpensiveLotteryVipLevel = 2,
        LoType_Lack_DiamondTip_2 = 3,
    }
}
