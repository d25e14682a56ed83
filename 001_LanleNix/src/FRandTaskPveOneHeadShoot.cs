/*
 * Go-to action opens classic PVP with the world elite match type.
 */
using protocol;

public class FRandTaskPveOneHeadShoot : FRandTask
{
    public override void OnGoto()
    {
        FRandTaskMgr.OnGotoPVP(RoomType.ROOM_CLASSIC_PVP, PVPMatchSubType.PVP_MATCH_SUB_TYPE_WORLD_ELITE);
    }
}
