/// <summary>
/// Plain data holder with no logic: two int fields and one uint field, dwCombatPower.
/// </summary>
public class PlayRankInfo {
    public int weekHightestCredit;
    public int PreWeekHighestCredit;
    public uint dwCombatPower;
}
