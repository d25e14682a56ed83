/// <summary>
/// 收集金币
/// </summary>
public class FTaskTargetGetGold : FTaskTarget
{
    /// <summary>
    /// A task target for collecting gold, with no extra data.
    /// </summary>
    public FTaskTargetGetGold()
    { 
    }
}
