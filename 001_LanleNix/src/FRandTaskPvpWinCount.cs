/*
 * Go-to passes classic PVP room and world elite sub-type to OnGotoPVP.
 */
using protocol;

public class FRandTaskPvpWinCount : FRandTask
{
    public override void OnGoto()
    {
        FRandTaskMgr.OnGotoPVP(RoomType.ROOM_CLASSIC_PVP, PVPMatchSubType.PVP_MATCH_SUB_TYPE_WORLD_ELITE);
    }
}
