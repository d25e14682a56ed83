/// <summary>
/// Walks the agent through the points of a RouteObject read from the shared routeObject variable,
/// one NavMesh destination at a time. OnStart checks the route and heads for the first point.
/// OnUpdate advances waypointIndex on arrival, wraps to the start when isLoop is set or succeeds
/// after the last point otherwise, and re-paths once per leg when the agent stalls. OnEnd and
/// OnPause disable the agent, and resuming heads again for the current point.
/// </summary>
public class RouteObject:UnityEngine.Object
{
    public UnityEngine.Vector3[] waypoints;
}

public class MoveByPath : FKAction
{
    public BehaviorDesigner.Runtime.SharedObject routeObject;
    public BehaviorDesigner.Runtime.SharedBool isLoop;

    private RouteObject thisRoute;
    private bool isMoving = false;
    private UnityEngine.Vector3 curDstPos;
    static public float CloseEnoughDistance = 0.3f;

    /// <summary>
    /// -1 while no route is running, and 0 to waypoints.Length - 1 while moving.
    /// </summary>
    private int waypointIndex = -1;

    public override float OnAnimStart()
    {
        aiController.SwitchState(FAIController.EAIState.AIState_DefaultMove);
        return 1.0f;
    }

    public override void OnAnimEnd()
    {
        aiController.SwitchState(FAIController.EAIState.AIState_Idle);
        myAnimator.SetFloat("MoveSpeed", 0);
    }

    public override void OnStart()
    {
        base.OnStart();
        isMoving = false;
        // A missing or non-RouteObject value, or an empty array, leaves isMoving false, so
        // OnUpdate fails.
        if (routeObject.Value == null || !(routeObject.Value is RouteObject))
        {
            return;
        }
        thisRoute = routeObject.Value as RouteObject;
        if (thisRoute.waypoints.Length == 0)
        {
            return;
        }
        waypointIndex = 0;
        myNavMeshAgent.enabled = true;
        myNavMeshAgent.speed = aiController.GetMoveSpeed();
        myNavMeshAgent.updateRotation = true;
        myNavMeshAgent.updatePosition = true;
        curDstPos = thisRoute.waypoints[waypointIndex];
        myNavMeshAgent.SetDestination(curDstPos);
        isMoving = true;
        OnAnimStart();

        hasResetPath = false;
        timeDelta = 0.0f;

    }

    /// <summary>
    /// One automatic re-path per leg: the flag and its timer are cleared whenever the next waypoint
    /// is taken.
    /// </summary>
    private bool hasResetPath = false;
    private float timeDelta = 0f;

    /// <summary>
    /// Works like Move.ResetPath but aims at curDstPos: after more than one second of stalled
    /// frames it rebuilds the path once, then returns false until the next leg.
    /// </summary>
    public bool ResetPath()
    {
        if (hasResetPath)
            return false;

        timeDelta += UnityEngine.Time.deltaTime;
        if (timeDelta > 1.0f)
        {
            timeDelta = 0.0f;
            hasResetPath = true;

            myNavMeshAgent.ResetPath();

            //再次设置目标
            myNavMeshAgent.updatePosition = true;
            myNavMeshAgent.updateRotation = true;
            myNavMeshAgent.speed = aiController.GetMoveSpeed();
            myNavMeshAgent.SetDestination(curDstPos);
            FDebug.Log(aiController.gameObject.name + " stop, resetPath again!");
        }

        return true;
    }

    public override BehaviorDesigner.Runtime.Tasks.TaskStatus OnUpdate()
    {
        if (!isMoving)
        {
            return BehaviorDesigner.Runtime.Tasks.TaskStatus.Failure;
        }
        base.OnUpdate();
        if (myNavMeshAgent.pathPending == false)
        {
            UnityEngine.Vector3 _position = transform.position;
            // Height is copied from the destination, so only horizontal distance counts.
            _position.y = myNavMeshAgent.destination.y;
            
            // Squared distance is compared with 0.3, so arrival means within about 0.55 units; 0.5
            // units away gives 0.25 and counts.
            if (UnityEngine.Vector3.SqrMagnitude(_position - myNavMeshAgent.destination) < CloseEnoughDistance)
            {
                // On the last point with isLoop set, a 3-point route goes from index 2 to (2+1)%3
                // = 0; without isLoop, OnMoveEnd(null) is called and the task succeeds.
                if (waypointIndex + 1 >= thisRoute.waypoints.Length)
                {
                    //回头，从第一个路径点到最后一个路径点
                    if (isLoop.Value)
                    {
                        waypointIndex = (waypointIndex + 1) % thisRoute.waypoints.Length;
                        hasResetPath = false;
                        timeDelta = 0.0f;
                        // The index advances even when the object is inactive or the agent
                        // disabled; only setting the new destination is skipped.
                        if (gameObject.activeSelf && myNavMeshAgent.enabled)
                        {
                            curDstPos = thisRoute.waypoints[waypointIndex];
                            myNavMeshAgent.SetDestination(curDstPos);
                        }
                    }
                    else
                    {
                        //turn back done, should end current action and go to next action synthetically;
                        aiController.OnMoveEnd(null);
                        return BehaviorDesigner.Runtime.Tasks.TaskStatus.Success;
                    }

                }
                else
                {
                    waypointIndex = waypointIndex + 1;
                    hasResetPath = false;
                    timeDelta = 0.0f;
                    if (gameObject.activeSelf && myNavMeshAgent.enabled)
                    {
                        curDstPos = thisRoute.waypoints[waypointIndex];
                        myNavMeshAgent.SetDestination(curDstPos);
                    }
                }
            }
            // Same stall check as in Move: under 0.12 units/s the animator shows 0.5 and ResetPath
            // runs; otherwise MoveSpeed follows the agent speed.
            if (myNavMeshAgent.velocity.magnitude < 0.12f)
            {
                if (null != myAnimator)
                {
                    myAnimator.SetFloat("MoveSpeed", 0.5f);
                }
                ResetPath();
            }
            else
            {
                if (null != myAnimator)
                {
                    myAnimator.SetFloat("MoveSpeed", myNavMeshAgent.velocity.magnitude);
                }
            }
        }
        return BehaviorDesigner.Runtime.Tasks.TaskStatus.Running;
    }

    public override void OnEnd()
    {
        base.OnEnd();
        if (gameObject.activeSelf && null != myNavMeshAgent && myNavMeshAgent.enabled)
        {
            myNavMeshAgent.Stop();
            myNavMeshAgent.updatePosition = false;
            myNavMeshAgent.updatePosition = false;
            myNavMeshAgent.enabled = false;
        }
        // -1 marks the route as not running until the next OnStart sets it to 0.
        waypointIndex = -1;
        isMoving = false;
    }

    public override void OnPause(bool paused)
    {
        base.OnPause(paused);
        if (isMoving)
        {
            if (paused)
            {
                if (myNavMeshAgent.enabled)
                    myNavMeshAgent.enabled = false;
            }
            else
            {
                // Resuming reapplies speed and update flags and heads again for
                // waypoints[waypointIndex]; the stall timer keeps its value here.
                myNavMeshAgent.enabled = true;
                myNavMeshAgent.speed = aiController.GetMoveSpeed();
                myNavMeshAgent.updatePosition = true;
                myNavMeshAgent.updateRotation = true;
                curDstPos = thisRoute.waypoints[waypointIndex];
                myNavMeshAgent.SetDestination(curDstPos);
            }
        }
    }
}
