/// <summary>
/// Activity types of the lottery discount.
/// </summary>
public enum TsfActivityType
{
    TsfActivityTypeAddLotteryDisCount = protocol.WFActivityType.ACTIVITY_TYPE_CLOTTERY_DISCOUNT,
}
