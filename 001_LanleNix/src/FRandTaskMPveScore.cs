/// <summary>
/// Go-to action calls OnGotoPVETeam with both arguments set to zero.
/// </summary>
public class FRandTaskMPveScore : FRandTask
{
    public override void OnGoto()
    {
        FRandTaskMgr.OnGotoPVETeam(0, 0);
    }
}
