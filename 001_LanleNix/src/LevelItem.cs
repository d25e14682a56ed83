/*
 * Two plain data holders: the running state of one parallel attribute (id, active flag, elapsed
 * milliseconds) and a trigger that pairs an attribute event with a pawn.
 */
using UnityEngine;

public class ParallelAttrStateData
{
    public int gid;
    public bool isActive;
    public int passedTime;		///< ms

    public ParallelAttrStateData( int id, int passTime, bool active )
    {
        this.gid = id;
        this.isActive = active;
        this.passedTime = passTime;
    }
}

/// <summary>
/// 并行属性触发数据
/// </summary>
public struct ParaAttrTriggerData
{
    public int pawnID;      // 英雄、兵员
    public int eventID;     // 属性事件ID

    /// <summary>
    /// The event ID comes first and the pawn ID second, the reverse of the field order.
    /// </summary>
    public ParaAttrTriggerData( int evID, int id )
    {
        this.pawnID = id;
        this.eventID = evID;
    }
}
