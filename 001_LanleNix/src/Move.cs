/// <summary>
/// Navigates the AI to the waypoint of the bunker in the controller's curMoveToBunker, and changes
/// how it moves as enemies come closer. OnStart registers the move with OnMoveStart, configures the
/// NavMeshAgent and enters the default move state. Each OnUpdate runs UpdateMove for arrival,
/// retargeting and stall recovery, then steps a state machine from default to stealthy to rolling
/// using the controller's event flag timers. OnEnd reports a cancelled move unless it arrived,
/// disables the agent and returns to Idle.
/// </summary>
public class Move : FKAction
{
    public enum EMoveType
    {
        EMoveType_DefaultMove = 0,
        EMoveType_StealthyMove = 1,
        EMoveType_RollMove = 2,
    }

    [BehaviorDesigner.Runtime.Tasks.TooltipAttribute("The speed of the nav agent")]
    public BehaviorDesigner.Runtime.SharedFloat moveSpeed;
    [BehaviorDesigner.Runtime.Tasks.TooltipAttribute("The rotation of the nav agent")]
    public BehaviorDesigner.Runtime.SharedFloat rotationSpeed;
    [BehaviorDesigner.Runtime.Tasks.TooltipAttribute("true if the nav agent's rotation should end with the same rotation as the target")]
    public bool rotateToTarget;
    [BehaviorDesigner.Runtime.Tasks.TooltipAttribute("true if the unit need look at target pos")]
    public bool lookAtTarget;
    [BehaviorDesigner.Runtime.Tasks.TooltipAttribute("The position that the agent is seeking")]
    public BehaviorDesigner.Runtime.SharedVector3 targetPosition;
    [BehaviorDesigner.Runtime.Tasks.TooltipAttribute("The target that the agent is seeking")]
    public BehaviorDesigner.Runtime.SharedGameObject MoveToBunker;
    public BehaviorDesigner.Runtime.SharedGameObject AttackBunker;

    public float rollMinDist;
    public float rollAnimTime = 0.6f;
    public float rollInterval = 1.5f;
    public float rollProbability = 1f;
    public static float ArriveMagnitude;

    /// <summary>
    /// Set when targetPosition supplies a non-zero point; it persists until OnReset and keeps
    /// OnStart out of the bunker branch.
    /// </summary>
    protected bool staticPosition;
    protected UnityEngine.Vector3 targetPos;
    protected FWayPoint wayPointTarget;
    protected bool isMoving;
    protected bool IsMoveFinish;
    protected EMoveType curMoveType;
    protected float startTime;
    protected bool isRolling;
    protected float startRollAnimTime;
    protected float prevMagnitude = float.PositiveInfinity;

    /// <summary>
    /// Seconds accumulated by ResetPath while the agent is stalled; cleared after each re-path and
    /// on pause and resume.
    /// </summary>
    private float timeDelta;
    private bool hasResetPath;
    /// <summary>
    /// Seconds since the last waypoint retarget check in UpdateMove.
    /// </summary>
    private float totalTimeIntervel;

    #region 行为函数可以拷贝


    public override void OnAwake()
    {
        base.OnAwake();
    }

    public override float OnAnimStart()
    {
        aiController.SwitchState(FAIController.EAIState.AIState_DefaultMove);
        return 1.0f;
    }

    public override void OnAnimEnd()
    {
        aiController.SwitchState(FAIController.EAIState.AIState_Idle);
    }

    /// <summary>
    /// Static, so it is shared by every Move task: the arrival radius in world units, compared with
    /// the agent's remainingDistance.
    /// </summary>
    public static float CloseEnoughDistance = 0.3f;

    /// <summary>
    /// Per-axis open-interval check: with tolerance 3, a difference of (2.9, 0, -1) matches, but
    /// 3.0 on any axis does not.
    /// </summary>
    public static bool IsVector3Equal(UnityEngine.Vector3 a,UnityEngine.Vector3 b ,float tolerance)
    {
        float differenceX = a.x - b.x;
        float differenceY = a.y - b.y;
        float differenceZ = a.z - b.z;
        if (differenceX > -tolerance && differenceX < tolerance && differenceY > -tolerance && differenceY < tolerance && differenceZ > -tolerance && differenceZ < tolerance)
        {
            return true;
        }
        return false;
    }
    public override void OnStart()
    {
        base.OnStart();
        IsMoveFinish = false;

        // A zero vector counts as no position and falls through to the bunker route; isMoving,
        // which OnUpdate requires, is set only in that route.
        if (targetPosition != null && targetPosition.Value != UnityEngine.Vector3.zero)
        {
            staticPosition = true;
            myNavMeshAgent.SetDestination(this.targetPosition.Value);
        }

        // OnMoveStart must accept the bunker before anything is configured; if it refuses,
        // isMoving stays false and OnUpdate fails.
        if (!staticPosition && null != aiController.curMoveToBunker && aiController.OnMoveStart(aiController.curMoveToBunker))
        {
            wayPointTarget = aiController.curMoveToBunker.GetComponentInChildren<FWayPoint>();

            if (null != wayPointTarget)
            {
                // Without a waypoint, targetPos keeps its previous value, which is zero after
                // OnReset.
                targetPos = wayPointTarget.GetPosition();
            }

            myNavMeshAgent.enabled = true;
            myNavMeshAgent.updatePosition = true;
            myNavMeshAgent.updateRotation = true;
            myNavMeshAgent.speed = aiController.GetMoveSpeed();

            myNavMeshAgent.SetDestination(targetPos);
            // A failed destination request is counted on the controller's errorToSuicideCount.
            if (!myNavMeshAgent.SetDestination(targetPos))
            {
                aiController.errorToSuicideCount++;
            }

            animPlayTime = OnAnimStart();
            isMoving = true;
            // startTime also gates the first roll, so no roll can begin within rollInterval of the
            // move starting.
            startTime = UnityEngine.Time.time;
            isRolling = false;
            startRollAnimTime = 0;

            curMoveType = EMoveType.EMoveType_DefaultMove;
            timeDelta = 0f;
            hasResetPath = false;

            totalTimeIntervel = 0f;
           
        }
    }
    #endregion

    /// <summary>
    /// Stall recovery: each call adds the frame time, and after more than one second of stalled
    /// calls the path is cleared and rebuilt toward targetPos once. For example, 60 stalled frames
    /// at 0.02 s reach 1.2 s and trigger it. timeDelta is not cleared when the agent speeds up, so
    /// stalls add up across the move. Returns false once the single re-path is used, true
    /// otherwise.
    /// </summary>
    public bool ResetPath()
    {
        if (hasResetPath)
            return false;

        timeDelta += UnityEngine.Time.deltaTime;
        if(timeDelta > 1.0f)
        {
            timeDelta = 0.0f;
            hasResetPath = true;

           myNavMeshAgent.ResetPath();

            //再次设置目标
            myNavMeshAgent.updatePosition = true;
            myNavMeshAgent.updateRotation = true;
            myNavMeshAgent.speed = aiController.GetMoveSpeed();
            myNavMeshAgent.SetDestination(targetPos);
            FDebug.Log(aiController.gameObject.name + " stop, resetPath again!");
        }

        return true;
    }

    /// <summary>
    /// Returns true only on arrival, after OnMoveEnd is called and IsMoveFinish is set; while the
    /// path is pending it does nothing and returns false.
    /// </summary>
    public bool UpdateMove()
    {
        if (myNavMeshAgent.pathPending == false)
        {
            if (myNavMeshAgent.remainingDistance <= CloseEnoughDistance)
            {
                aiController.OnMoveEnd(aiController.curMoveToBunker);
                if (null != myAnimator)
                    myAnimator.SetFloat("MoveSpeed", 0);
                IsMoveFinish = true;
                return true;
            }
            else if (null != wayPointTarget)
            {
                // totalTimeIntervel resets only after a retarget, so after 0.5 s the comparison
                // runs every frame until the waypoint is 3 or more units from the agent
                // destination on some axis.
                totalTimeIntervel += UnityEngine.Time.deltaTime;
                if (!IsVector3Equal(myNavMeshAgent.destination, wayPointTarget.GetPosition(), 3) && totalTimeIntervel > 0.5f)
                {
                    targetPos = wayPointTarget.GetPosition();
                    myNavMeshAgent.ResetPath();
                    //这里需要注意：有些碉堡的WayPont不在地面，但是NavMeshPath只能设置在地面上点（无论.freepath或者waypoint)；
                    //如果此处失败，那么目标不可达
                    if (!myNavMeshAgent.SetDestination(targetPos))
                    {
                        aiController.errorToSuicideCount++;
                    }
                    totalTimeIntervel = 0f;
                }
            }
            // Below 0.12 units/s the agent counts as stalled: the animator gets a fixed 0.5 walk
            // speed, and ResetPath gets the frame.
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
        return false;
    }

    private void RollAnimStart()
    {
        if (!isRolling)
        {
            aiController.SwitchState(FAIController.EAIState.AIState_RollMove);
            isRolling = true;
            startRollAnimTime = UnityEngine.Time.time;
        }
    }

    private void RollAnimEnd()
    {
        if (isRolling)
        {
            aiController.SwitchState(FAIController.EAIState.AIState_DefaultMove);
            isRolling = false;
        }
    }

    public override BehaviorDesigner.Runtime.Tasks.TaskStatus OnUpdate()
    {
        base.OnUpdate();
        if (!isMoving)
        {
            return BehaviorDesigner.Runtime.Tasks.TaskStatus.Failure;
        }
        // An inactive object or a disabled agent fails the task instead of moving it.
        if (!gameObject.activeSelf || null == myNavMeshAgent || !myNavMeshAgent.enabled)
        {
            return BehaviorDesigner.Runtime.Tasks.TaskStatus.Failure;
        }
        if (UpdateMove())
        {
            return BehaviorDesigner.Runtime.Tasks.TaskStatus.Success;
        }

        // eventFlagTimers is indexed by the EAIResponsePlayer value cast to int.
        int NO_EVENT = -1;
        int eventId = NO_EVENT;
        EventFlagTimer flagTimer = null;
        switch (curMoveType)
        {
            // Moves from default to stealthy once the enemy-far flag timer reports true.
            case EMoveType.EMoveType_DefaultMove:
                {
                    eventId = (int)FAIController.EAIResponsePlayer.AIFlag_EnermyFar;
                    flagTimer = aiController.eventFlagTimers[eventId];
                    if (flagTimer != null && flagTimer.RealValue)
                    {
                        curMoveType = EMoveType.EMoveType_StealthyMove;
                        aiController.SwitchState(FAIController.EAIState.AIState_StealthyMove);
                    }
                }
                break;
            case EMoveType.EMoveType_StealthyMove:
                {
                    // Moves from stealthy to rolling on the enemy-near flag; the controller state
                    // stays StealthyMove until a roll switches it.
                    eventId = (int)FAIController.EAIResponsePlayer.AIFlag_EnermyNear;
                    flagTimer = aiController.eventFlagTimers[eventId];
                    if (flagTimer != null && flagTimer.RealValue)
                    {
                        curMoveType = EMoveType.EMoveType_RollMove;
                        aiController.SwitchState(FAIController.EAIState.AIState_StealthyMove);
                    }
                }
                break;
            case EMoveType.EMoveType_RollMove:
                {
                    if (isRolling)
                    {
                        // A roll lasts rollAnimTime seconds (0.6 by default), then the default
                        // move state returns.
                        if (UnityEngine.Time.time - startRollAnimTime > rollAnimTime)
                        {
                            RollAnimEnd();
                        }
                    }
                    else
                    {
                        // startTime is reset at each roll start, so with the defaults a roll
                        // begins at most every 1.5 s; rollProbability 1 makes every eligible check
                        // roll.
                        if (UnityEngine.Time.time - startTime > rollInterval)
                        {
                            //接下来每次跑动始终有翻滚的可能，但是概率受控，在规定的概率之内
                            float rand = UnityEngine.Random.Range(0f, 1f);
                            if (rand < rollProbability)
                            {
                                UnityEngine.Vector3 deltaVector = targetPos - gameObject.transform.position;
                                // Squared distances avoid a square root: with rollMinDist 2, the
                                // agent must be more than 2 units (4 squared) from targetPos to
                                // roll.
                                float deltaMagnitude = UnityEngine.Vector3.SqrMagnitude(deltaVector);
                                if (deltaMagnitude > rollMinDist * rollMinDist)
                                {
                                    RollAnimStart();
                                    startTime = UnityEngine.Time.time;
                                }
                            }

                        }
                    }
                }
                break;
        }

        return BehaviorDesigner.Runtime.Tasks.TaskStatus.Running;
    }

    

    public override void OnEnd()
    {
        base.OnEnd();
        // Only an unfinished move is reported as cancelled; an arrival already called OnMoveEnd.
        if (!IsMoveFinish)
        {
            aiController.OnCancelMove(aiController.curMoveToBunker);
        }
        prevMagnitude = float.PositiveInfinity;
        // The agent is stopped and disabled only while the object is active and the agent enabled;
        // the state fields below are reset either way.
        if (gameObject.activeSelf && null != myNavMeshAgent && myNavMeshAgent.enabled)
        {
            myNavMeshAgent.Stop();
            myNavMeshAgent.updatePosition = false;
            myNavMeshAgent.updatePosition = false;
            myNavMeshAgent.enabled = false;
        }
        isMoving = false;
        startTime = 0.0f;
        isRolling = false;
        startRollAnimTime = 0;
        curMoveType = EMoveType.EMoveType_DefaultMove;
        this.OnAnimEnd();
    }

    public override void OnPause(bool paused)
    {
        base.OnPause(paused);
        if (isMoving)
        {
            // Pausing disables the agent and zeroes the walk animation; the stall and retarget
            // timers restart from zero on both pause and resume.
            if (paused)
            {
                if (myNavMeshAgent != null && myNavMeshAgent.enabled)
                    myNavMeshAgent.enabled = false;
                //停止动画
                if (null != myAnimator)
                    myAnimator.SetFloat("MoveSpeed", 0);
                timeDelta = 0f;
                totalTimeIntervel = 0f;
            }
            else
            {
                if (myNavMeshAgent != null)
                {
                    myNavMeshAgent.enabled = true;
                    myNavMeshAgent.updatePosition = true;
                    myNavMeshAgent.updateRotation = true;
                    myNavMeshAgent.speed = aiController.GetMoveSpeed();
                    if (null != wayPointTarget)
                    {
                        // The waypoint is read again on resume so a moved waypoint is followed;
                        // without one, the old targetPos is reused.
                        targetPos = wayPointTarget.GetPosition();
                    }
                    myNavMeshAgent.destination = targetPos;
                }
                timeDelta = 0f;
                totalTimeIntervel = 0f;
            }
        }
    }

    /// <summary>
    /// OnReset is the only place staticPosition, targetPos and wayPointTarget are cleared.
    /// </summary>
    public override void OnReset()
    {
        base.OnReset();
        prevMagnitude = float.PositiveInfinity;
         staticPosition = false;
        targetPos =UnityEngine.Vector3.zero;
        wayPointTarget = null;
        isMoving = false;
        startTime = 0.0f;
        isRolling = false;
        startRollAnimTime = 0f;

    }
}
