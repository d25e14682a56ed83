/// <summary>
/// 某个事件Id对应的玩家任务目标
/// </summary>
public class FTaskTargetEventId : FTaskTarget
{
    /// <summary>
    /// The event id for this target; it stays 0 until assigned.
    /// </summary>
    public int eventId;

    public FTaskTargetEventId()
    { 
    }
}
