/*
 * Tracks which pawn holds an AI combat waypoint. A pawn can reserve it, occupy it or leave it.
 * Occupying or leaving announces the change, with this point as the argument, through
 * FGameRoot.rootEventDispatcher. willOccupied and willOccupyObj are set from outside through their
 * properties to mark a point that is about to be taken.
 */
using UnityEngine;

public class FAttackPoint : FWayPoint
{
    [HideInInspector]
    public FPawn ownerPawn;
    protected bool occupied = false;
    protected bool willOccupied = false;        //即将被占用
    protected GameObject willOccupyObj = null;  //战斗点将被哪个对象占有

    public FAttackPoint()
    {
    }

    public bool Occupied
    {
        get
        {
            return occupied;
        }
    }

    public bool WillOccupied
    {
        get
        {
            return willOccupied;
        }

        set
        {
            willOccupied = value;
        }
    }

    public GameObject WillOccupyObj
    {
        get
        {
            return willOccupyObj;
        }

        set
        {
            willOccupyObj = value;
        }
    }

    //清空节点占用状态
    public virtual void Clear()
    {
        // Same reset as Leave, but no event is fired.
        ownerPawn = null;
        occupied = false;
        willOccupied = false;
        willOccupyObj = null;
    }

    //临时占用
    public void Reserve( FPawn pawn )
    {
        // Only the owner is set; Occupied stays false and no event fires, unlike Occupy.
        ownerPawn = pawn;
    }

    //正式占用
    public void Occupy(FPawn pawn)
    {
        ownerPawn = pawn;
        occupied = true;
        willOccupied = true;

        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.EVENT_AI_WAYPOINT_OCCUPIED, this);
    }

    //离开战斗点
    public void Leave(GameObject obj)
    {
        ownerPawn = null;
        occupied = false;
        willOccupied = false;
        willOccupyObj = null;

        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.EVENT_AI_WAYPOINT_LEAVED, this);
    }
}
