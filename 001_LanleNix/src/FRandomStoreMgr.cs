/// <summary>Names of the random (lottery) store.</summary>
public class FRandomStoreMgr
{
    /// <summary>Indexes into the lottery view's draw entries; the sniper lesson uses the free one (0).</summary>
    public enum LotteryType
    {
        LT_Sniper = FLotteryView.GoldOne,
    }
}
