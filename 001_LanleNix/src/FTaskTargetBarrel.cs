/// <summary>
/// 有关破坏物件的任务目标
/// </summary>
public class FTaskTargetBarrel : FTaskTarget
{
    /// <summary>
    /// A task target raised when an object is destroyed, with no extra data.
    /// </summary>
    public FTaskTargetBarrel()
    { 
    }
}
