/// <summary>
/// Activity types of the lottery discount.
/// </summary>
public enum TsfActivityType
{
    TsfActivityTypeAddLotteryDisCount = (int)protocol.WFActivityType.WF_ACTIVITY_TYPE_LOTTERY_DISCOUNT,
}
