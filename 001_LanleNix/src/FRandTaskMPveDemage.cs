/// <summary>
/// Go-to action calls FRandTaskMgr.OnGotoPVETeam with both arguments zero.
/// </summary>
public class FRandTaskMPveDemage : FRandTask
{
    public override void OnGoto()
    {
        FRandTaskMgr.OnGotoPVETeam(0, 0);
    }
}
