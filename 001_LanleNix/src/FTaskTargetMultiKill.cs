/// <summary>
/// 连击的任务目标
/// </summary>
public class FTaskTargetMultiKill : FTaskTarget
{
    /// <summary>
    /// Together with multiKillLevel, set by the sender; defaults are false and 0.
    /// </summary>
    public bool startNewMultiKill;
    public int multiKillLevel;

    public FTaskTargetMultiKill()
    { 
    }
}
