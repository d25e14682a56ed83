/// <summary>
/// 士兵类型
/// </summary>
public class FTaskTargetSolider : FTaskTarget
{
    /// <summary>
    /// A task target for soldiers, with no extra data.
    /// </summary>
    public FTaskTargetSolider()
    { 
    }
}
