/// <summary>
/// Global config ids of the lottery view.
/// </summary>
public enum GlobalIdType
{
    LotteryUIShowVipLevel = 2008,
    ExpensiveLotteryVipLevel = 2009,
}
