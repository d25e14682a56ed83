/// <summary>
/// 逃脱
/// </summary>
public class FTaskTargetEscape : FTaskTarget
{
    /// <summary>
    /// A task target for an escape, with no extra data.
    /// </summary>
    public FTaskTargetEscape()
    { 
    }
}
