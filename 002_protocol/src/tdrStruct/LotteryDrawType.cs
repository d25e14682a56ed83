/*
 * Reuses the protocol LotteryTypeDef number for the expensive lottery draw.
 */
namespace tdrStruct
{
    public enum LotteryDrawType
    {
        LOTTERY_TYPE_EXPENSIVE = (int)protocol.LotteryTypeDef.LOTTERY_TYPE_EXPENSIVE,
    }
}
