/// <summary>
/// Go-to action passes the task config's iParam0 to OnGotoPVETeam.
/// </summary>
public class FRandTaskMPveFinishMap : FRandTask
{
    public override void OnGoto()
    {
        FRandTaskMgr.OnGotoPVETeam(cfg.iParam0, 0);
    }
}
