/// <summary>
/// Adds no members, so only its type distinguishes this task target.
/// </summary>
public class FTaskTargetRescued : FTaskTarget
{
    public FTaskTargetRescued()
    { 
    }
}
