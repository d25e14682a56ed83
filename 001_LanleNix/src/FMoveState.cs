/*
 * Drives player movement through one of four mover strategies, all created and bound to the
 * controller in Init. myMover points at the active one, which is chosen with SetMoveType and
 * defaults to bunker-route movement. Start resets crosshair, sensitivity, aiming and field of view
 * and starts the active mover, and each unsuspended Update steps it. When the mover reports
 * unmoving, ForceStop notifies any pending waypoint, requests the crouching state synchronously
 * and stops every mover still running. Destination, path and route setters apply only when the
 * matching move type is already selected.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FMoveState : FState
{
    public enum EMoveType
    {
        EMoveType_Unknown,
        EMoveType_BunkerMove,
        EMoveType_BunkerRouteMove,
        EMoveType_NaveMeshMove,
        EMoveType_PathMove
    };

    [HideInInspector]
    protected FMover myMover;
    [HideInInspector]
    protected FBunkerMover myBunkerMover;
    [HideInInspector]
    public FBunkerRouteMover myBunkerRouteMover;
    [HideInInspector]
    protected FPathMover myPathMover;
    [HideInInspector]
    protected FNaveMeshMover myNaveMeshMover;

    /// <summary>
    /// The destination is stored in every mode, but it is pushed to the navmesh mover only by a
    /// SetDestination call made while that mode is active.
    /// </summary>
    protected Vector3 naveMeshDestination = new Vector3();
    /// <summary>
    /// Holds the waypoint whose OnReached is called when movement ends; it is set by the waypoint
    /// overload of SetDestination.
    /// </summary>
    protected FWayPoint wayPoint = null;
    //默认为战壕之间的移动
    protected EMoveType moveType = EMoveType.EMoveType_BunkerRouteMove;

    public FMover MyMover
    {
        get { return myMover; }
    }

    //是否在滑动,点击移动用
    public bool IsSliding
    {
        // Only the two bunker movers can slide; navmesh and path modes always report false.
        get
        {
            if (moveType == EMoveType.EMoveType_BunkerMove && myBunkerMover.IsSliding)
                return true;
            if (moveType == EMoveType.EMoveType_BunkerRouteMove && myBunkerRouteMover.IsSliding)
                return true;

            return false;
        }
    }

    public bool IsFindPathing
    {
        // Reads the active mover, which is the navmesh or path mover in these two modes.
        get
        {
            if (moveType == EMoveType.EMoveType_NaveMeshMove && myMover.IsMoving())
                return true;
            if (moveType == EMoveType.EMoveType_PathMove && myMover.IsMoving())
                return true;

            return false;
        }
    }

    public FMoveState()
        : base()
    {

    }

    override public void Init()
    {
        base.Init();

        playerState = FPlayerController.EPlayerState.PlayerState_Move;

        myBunkerMover = new FBunkerMover();
        myBunkerMover.Init(playerController);

        myBunkerRouteMover = new FBunkerRouteMover();
        myBunkerRouteMover.Init(playerController);

        myNaveMeshMover = new FNaveMeshMover();
        myNaveMeshMover.Init(playerController);
        naveMeshDestination = new Vector3();

        myPathMover = new FPathMover();
        myPathMover.Init(playerController);

        //默认为战壕之间的移动
        myMover = myBunkerRouteMover;
        moveType = EMoveType.EMoveType_BunkerRouteMove;
    }

    override public void UnInit()
    {

    }

    override public bool CheckState()
    {
        return true;
    }

    /// <summary>
    /// Any state of the active mover other than MoveState_UnMoving counts as moving.
    /// </summary>
    public bool IsMove()
    {
        if (myMover.GetMoveState() == FMover.MoveState.MoveState_UnMoving)
            return false;

        return true;
    }

    /// <summary>
    /// EMoveType_PathMove, and also EMoveType_Unknown or any other value, fall through to the path
    /// mover. Switching does not stop the previous mover.
    /// </summary>
    public void SetMoveType(EMoveType playerMoveType)
    {
        moveType = playerMoveType;

        if (moveType == EMoveType.EMoveType_BunkerMove)
        {
            myMover = myBunkerMover;
        }
        else if (moveType == EMoveType.EMoveType_BunkerRouteMove)
        {
            myMover = myBunkerRouteMover;
        }
        else if (moveType == EMoveType.EMoveType_NaveMeshMove)
        {
            myMover = myNaveMeshMover;
        }
        else
        {
            myMover = myPathMover;
        }
    }

    public EMoveType GetMoveType()
    {
        return moveType;
    }

    /// <summary>
    /// Call SetMoveType first: in any other mode the destination is only stored.
    /// </summary>
    public void SetDestination(Vector3 destination)
    {
        naveMeshDestination = destination;

        if (moveType == EMoveType.EMoveType_NaveMeshMove)
        {
            myNaveMeshMover.SetNaveMeshDestination(naveMeshDestination);
        }
    }

    public void SetDestination(FWayPoint wayPoint)
    {
        this.wayPoint = wayPoint;
        SetDestination(wayPoint.GetPosition());
    }

    /// <summary>
    /// Requires EMoveType_PathMove; otherwise the paths are dropped and an error is logged.
    /// </summary>
    public void SetPathPoints(List<FWayPoint> paths)
    {
        if (moveType == EMoveType.EMoveType_PathMove)
        {
            myPathMover.SetPaths(paths);
        }
        else
        {
            FDebug.LogError("SetPathPoints error ,cur movetype is:" + moveType);
        }
    }

    //移动到战壕，设置路线
    public void SetBunkerRouteInfo(FBunker bunker, FRoute bunkerRoute, FPlayerController.MoveDir moveDir, bool isBunkerMoving, Vector3 playerPos)
    {
        if (moveType == EMoveType.EMoveType_BunkerRouteMove)
        {
            myBunkerRouteMover.SetBunkerRouteInfo(bunker, bunkerRoute, moveDir, isBunkerMoving, playerPos);
        }
        else
        {
            FDebug.LogError("SetBunkerRouteInfo error, cur movetype is" + moveType);
        }
    }

    override public void Start()
    {
        SetCrosshair(FPlayerController.EPlayerState.PlayerState_Move);

        //先重置一下鼠标灵敏度
        playerController.CameraController.SensitivityX = playerController.CameraController.DefaultSensitivityX;
        playerController.CameraController.SensitivityY = playerController.CameraController.DefaultSensitivityY;

        FGameRoot.rootEventDispatcher.FireSynchorEvent(GameLogicEventDefs.PLAYER_AIMING_EVENT, new PlayerAimingEvent(false, Time.time));

        //从放大镜镜头回到默认镜头
        playerController.CameraController.ChangeFOV(playerController.CameraController.DefaultFOV);

        myMover.Start();
    }

    override public void Update()
    {
        if (IsSuspend())
            return;

        // The mover advances first, so a move that finishes this frame is detected in the same
        // Update.
        myMover.Update();

        if (myMover.GetMoveState() == FMover.MoveState.MoveState_UnMoving)
            ForceStop();

    }


    //非正常结束
    private void ForceStop()
    {
        // wayPoint is cleared before OnReached runs, so a new destination set from inside that
        // callback is not wiped afterwards.
        if (wayPoint != null)
        {
            FWayPoint reachedWayPoint = wayPoint;
            wayPoint = null;
            reachedWayPoint.OnReached(playerController.gameObject);
        }

        // Every finished move, of any type, hands over to PlayerState_Crouching.
        FGameRoot.rootEventDispatcher.FireSynchorEvent(GameLogicEventDefs.PLAYER_CHANGE_STATE_EVENT, new PlayerChangeStateEvent(FPlayerController.EPlayerState.PlayerState_Crouching));
        Stop();
    }

    //正常结束
    override public void Stop()
    {
        // Each mover is checked on its own rather than only myMover, so a mover left running after
        // a SetMoveType switch is also stopped.
        if (myBunkerMover.GetMoveState() != FMover.MoveState.MoveState_UnMoving)
            myBunkerMover.Stop();

        if (myBunkerRouteMover.GetMoveState() != FMover.MoveState.MoveState_UnMoving)
            myBunkerRouteMover.Stop();

        if (myNaveMeshMover.GetMoveState() != FMover.MoveState.MoveState_UnMoving)
            myNaveMeshMover.Stop();

        if (myPathMover.GetMoveState() != FMover.MoveState.MoveState_UnMoving)
            myPathMover.Stop();
    }

    /// <summary>
    /// Pre- and post-move phases exist only for bunker movement; other modes return false.
    /// </summary>
    public bool IsBunkerPreOrPostMoveState()
    {
        if (moveType == EMoveType.EMoveType_BunkerMove && myBunkerMover != null)
        {
            return myBunkerMover.IsPreMove() || myBunkerMover.IsPostMove();
        }

        if (moveType == EMoveType.EMoveType_BunkerRouteMove && myBunkerRouteMover != null)
        {
            return myBunkerRouteMover.IsPreMove() || myBunkerRouteMover.IsPostMove();
        }

        return false;
    }

    /// <summary>
    /// Only bunker-route movement can measure progress between bunkers; any other mode returns 0.
    /// </summary>
    public float GetDisPercent(FBunker srcBunker, FBunker dstbunker)
    {
        if (moveType == EMoveType.EMoveType_BunkerRouteMove && myBunkerRouteMover != null)
        {
            return myBunkerRouteMover.GetDisPercent(srcBunker, dstbunker);
        }

        return 0;
    }

    /// <summary>
    /// Both bunker movers report a slide distance; navmesh and path modes return 0.
    /// </summary>
    public float GetSliderDis()
    {
        if (moveType == EMoveType.EMoveType_BunkerMove && myBunkerMover != null)
        {
            return myBunkerMover.GetSliderDis();
        }
        if (moveType == EMoveType.EMoveType_BunkerRouteMove && myBunkerRouteMover != null)
        {
            return myBunkerRouteMover.GetSliderDis();
        }

        return 0;
    }
}
