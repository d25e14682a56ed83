/// <summary>
/// The screen a recharge was opened from, handed to the recharge state by name.
/// </summary>
public enum RechargeSource
{
    BuyGold = 0,
}
