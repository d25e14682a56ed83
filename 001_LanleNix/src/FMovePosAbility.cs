/*
 * Defines the parameters for moving a unit to one point and two abilities that perform the move.
 * FMovePosAbility hands the destination to the controller's NavMeshAgent and watches it, treating
 * a near-standstill as stuck and reissuing the route at most once per Start. Pausing disables the
 * agent, and resuming resubmits the route. FMovePosByLineAbility instead moves the transform in a
 * straight line, runs one catch-up step at Start when the server timestamp is past, and finishes
 * when it reaches or passes the point. Both drive the animator's MoveSpeed float.
 */
using System;
using UnityEngine;


// 参数
public class FMovePosParam : FAbilityParam {
    public Vector3 destPos;
	
	/// <summary>
	/// attackPointID and attackUnitID are read only by the line ability: the first goes to its
	/// start and end callbacks, and the second is resolved to a pawn when above 0.
	/// </summary>
	public int attackPointID;
	
    public bool isAttackMove = false;
    public ushort attackUnitID = 0;
	
	public float timeLimit = -1.0f;
	public float moveSpeed = 1.0f;
    /// <summary>
    /// FMovePosAbility ignores speedFractor; the line ability multiplies the controller's speed by
    /// it.
    /// </summary>
    public float speedFractor = 1.0f;
}

public class FMovePosAbility : FAbility {
	public FMovePosAbility(FAIController c) : base(c) {
	}
	
	protected Vector3 destPos;
	protected bool isMoving = false;
	protected float timeLimit = -1.0f;
	protected float moveSpeed = 3.0f;
    /// <summary>
    /// timeDelta sums the seconds spent stuck for ResetPath, and hasResetPath limits that retry to
    /// one per Start.
    /// </summary>
    float timeDelta = 0.0f;
    bool hasResetPath = false;
    public override bool Init(FAbilityParam in_param) {
        if (!(in_param is FMovePosParam)) {
			return false;
        }
		
		FMovePosParam param = in_param as FMovePosParam;
		destPos = param.destPos;
		timeLimit = param.timeLimit;
		moveSpeed = param.moveSpeed;
		isMoving = false;
		return true;
	}
	
	public override bool Start() {
		isMoving = false;
		
		// Without an agent the move cannot start, and Update then reports Failure because isMoving
		// stays false.
		if(Controller.myNavMeshAgent == null) {
			return false;
		}
		
		Controller.myNavMeshAgent.enabled = true;
		Controller.myNavMeshAgent.speed = moveSpeed;
		Controller.myNavMeshAgent.updateRotation = true;
		Controller.myNavMeshAgent.updatePosition = true;
		Controller.myNavMeshAgent.SetDestination(destPos);
		isMoving = true;
        hasResetPath = false;
        timeDelta = 0f;
		return true;
	}
	
	public override FAbility.ERunningState Update() {
		if(!isMoving) {
			return FAbility.ERunningState.Failure;
		}

		// Nothing is judged while the agent is still computing the route.
		if(!Controller.myNavMeshAgent.pathPending) {
            // Giving the unit's position the destination's height makes only horizontal distance
            // count; a squared distance under 0.3 is within about 0.55 units. isMoving stays set
            // on Success until Stop.
            Vector3 targetPos = Controller.transform.position;
            targetPos.y = Controller.myNavMeshAgent.destination.y;
            float distance = Vector3.SqrMagnitude(targetPos - Controller.myNavMeshAgent.destination);
            if (distance < 0.3f) {
                if (null != Controller.MyAnimator) {
                    Controller.MyAnimator.SetFloat("MoveSpeed", 0f);
                }
                return FAbility.ERunningState.Success;
            } else {
                // Agent speed under 0.12 while still away from the target counts as stuck: the
                // animator shows 0.5 and ResetPath accumulates toward its retry.
                if (Controller.myNavMeshAgent.velocity.magnitude < 0.12f) {
                    if (Controller.MyAnimator != null) {
                        Controller.MyAnimator.SetFloat("MoveSpeed", .5f);
                    }

                    ResetPath();
                } else {
                    if (Controller.MyAnimator != null)
                    {
                        Controller.MyAnimator.SetFloat("MoveSpeed", Controller.myNavMeshAgent.velocity.magnitude);
                    }
                }
            }
        }

		return FAbility.ERunningState.Running;
	}
	
	/// <summary>
	/// MyAnimator is null-checked here, as in Update.
	/// </summary>
	public override void Stop() {

        if (Controller.MyAnimator != null) {
            Controller.MyAnimator.SetFloat("MoveSpeed", 0f);
        }
        // The agent is touched only when the object is active and the agent exists and is enabled;
        // it is then halted, detached from the transform and disabled.
        if (Controller.gameObject.activeSelf && Controller.myNavMeshAgent != null && Controller.myNavMeshAgent.enabled)
        {
            Controller.myNavMeshAgent.Stop();
            Controller.myNavMeshAgent.updatePosition = false;
            Controller.myNavMeshAgent.updatePosition = false;
            Controller.myNavMeshAgent.enabled = false;
        }
        isMoving = false;
    }

    public override void Pause(bool paused)
    {
        base.Pause(paused);
        if (isMoving)
        {
            if (paused)
            {
                if (Controller.myNavMeshAgent.enabled)
                {
                    Controller.myNavMeshAgent.enabled = false;
                }
            }
            else
            {
                // Resuming re-enables the agent and resubmits destPos at the controller's current
                // move speed, not the moveSpeed from Init.
                Controller.myNavMeshAgent.enabled = true;
                Controller.myNavMeshAgent.speed = Controller.GetMoveSpeed();
                Controller.myNavMeshAgent.updatePosition = true;
                Controller.myNavMeshAgent.updateRotation = true;
                Controller.myNavMeshAgent.SetDestination(destPos);
            }
        }
    }

    /// <summary>
    /// Returns false only once the single retry is spent, and true otherwise whether or not it
    /// retried on this call; Update ignores the result.
    /// </summary>
    public bool ResetPath()
    {
        if (hasResetPath)
        {
            return false;
        }
        
        // Stuck time grows only on frames that call this and is not cleared by normal movement, so
        // the retry fires once the total passes one second, about 60 stuck frames at 60 fps; while
        // the agent is disabled the time keeps building.
        timeDelta += Time.deltaTime;
        if (timeDelta > 1f && Controller.myNavMeshAgent.enabled) {
            timeDelta = 0f;
            hasResetPath = true;
            Controller.myNavMeshAgent.ResetPath();
            Controller.myNavMeshAgent.updatePosition = true;
            Controller.myNavMeshAgent.updateRotation = true;
            Controller.myNavMeshAgent.speed = moveSpeed;
            Controller.myNavMeshAgent.SetDestination(destPos);
            FDebug.Log(Controller.gameObject.name + " stop, resetPath again!");
        }
        return true;
    }
}

///<summary>
//直线移动到目标点
/// </summary>
public class FMovePosByLineAbility : FAbility
{
    public FMovePosByLineAbility(FAIController c) : base(c)
    {
    }

    protected Vector3 destPos;
    protected bool isMoving = false;
    protected float timeLimit = -1.0f;
    protected float moveSpeed = 3.0f;
    protected Vector3 velocity;
    public float MoveHeight { get; set; }
    protected float timeDelta = 0.0f;
    protected int attackPointID;
    protected bool isAttackMove = false;
    protected ushort attackUnitID = 0;
    protected FPawn targetPawn;
    protected float speedFractor = 1.0f;
    protected Vector3 startPos;
    float totalMoveTime = 0f;
    private uint lastTickTime;
    public override bool Init(FAbilityParam in_param)
    {
        if (!(in_param is FMovePosParam))
        {
            return false;
        }

        FMovePosParam param = in_param as FMovePosParam;
        destPos = param.destPos;
        timeLimit = param.timeLimit;
        moveSpeed = param.moveSpeed;
        isMoving = false;
        speedFractor = param.speedFractor;
        this.recvAbilityServerTime = param.serverMSTime;
        this.attackPointID = param.attackPointID;
        this.isAttackMove = param.isAttackMove;
        this.attackUnitID = param.attackUnitID;
        targetPawn = null;
        if (FGameManager.Instance != null && FGameManager.Instance.MatchMsgDispatcher != null)
        {
            if (attackUnitID > 0)
            {
                targetPawn = FGameManager.Instance.MatchMsgDispatcher.FindPawn(attackUnitID);
            }
        }
        return true;
    }

    void AdjustTargetPos(Vector3 targetPos)
    {
        startPos = this.Controller.transform.position;

        Vector3 lookAtTarget = new Vector3(targetPos.x, Controller.transform.position.y, targetPos.z);
        Controller.transform.LookAt(lookAtTarget);
        velocity = Vector3.Normalize(targetPos - Controller.transform.position);
        
        
    }

    public override bool Start()
    {
        isMoving = false;
        timeDelta = 0f;
        // Start performs no validation: it aims at destPos, notifies the controller and, if the
        // server timestamp lies in the past, runs one Simulate step.
        AdjustTargetPos(destPos);
        isMoving = true;
        totalMoveTime = 0f;
        lastTickTime = recvAbilityServerTime;

        Controller.SetMoveSpeed(moveSpeed);
        Controller.OnMovePosStart(destPos, attackPointID, isAttackMove, targetPawn);
        uint nowTime = FMatchTimerMgr.Instance.GetCurrentTime();
        float dt = (int)(nowTime - lastTickTime) / 1000.0f;

        if(dt > 0)
        {
            Simulate(dt);
        }
        lastTickTime = nowTime;
        return true;
    }

    void Simulate(float dt)
    {
        Vector3 start = Controller.transform.position;
        Vector3 distance = destPos - start;

        Vector3 newPos = new Vector3();
        // The per-axis step uses Time.deltaTime rather than dt, so a call advances one frame's
        // distance and dt only adds to totalMoveTime; an axis within about 0.32 units snaps to
        // destPos.
        if (distance.x * distance.x > 0.1f)
        {
            newPos.x = start.x + velocity.x * Controller.GetMoveSpeed() * speedFractor * SpeedScale * Time.deltaTime;
        }
        else
        {
            newPos.x = destPos.x;
        }
        if (distance.y * distance.y > 0.1f)
        {
            newPos.y = start.y + velocity.y * Controller.GetMoveSpeed() * speedFractor * SpeedScale * Time.deltaTime;
        }
        else
        {
            newPos.y = destPos.y;
        }
        //确保掉落下去新的位置y绝不低于终点y
        newPos.y = Mathf.Clamp(newPos.y, Mathf.Min(startPos.y, destPos.y), Mathf.Max(startPos.y, destPos.y));
        if (distance.z * distance.z > 0.1f)
        {
            newPos.z = start.z + velocity.z * Controller.GetMoveSpeed() * speedFractor * SpeedScale * Time.deltaTime;
        }
        else
        {
            newPos.z = destPos.z;
        }

        // MoveHeight is added after the clamp, so the written height can exceed the
        // start-to-destination range by MoveHeight; the arrival snap in Update writes destPos
        // without it.
        Controller.transform.position = new Vector3(newPos.x, newPos.y + MoveHeight, newPos.z);
        totalMoveTime += dt;
        if (Controller.MyAnimator != null)
        {
            Controller.MyAnimator.SetFloat("MoveSpeed", Controller.GetMoveSpeed() * speedFractor * SpeedScale);
        }
    }
    public override FAbility.ERunningState Update()
    {
        if (!isMoving)
        {
            return FAbility.ERunningState.Failure;
        }

        if (isPaused)
        {
            return ERunningState.Running;
        }

        uint nowTime = FMatchTimerMgr.Instance.GetCurrentTime();
        float dt = (nowTime - lastTickTime) / 1000.0f;
        lastTickTime = nowTime;

        timeDelta += Time.deltaTime;

        Vector3 pos = Controller.transform.position;
        Vector3 distance = destPos - pos;

        float distanceToTargetSqr = Vector3.SqrMagnitude(distance);
        float dotMultResult = Vector3.Dot(distance, velocity);
        // Within about 0.55 units or past the point, the unit snaps to destPos and the move ends
        // through OnMovePosEnd.
        if (dotMultResult < 0 || distanceToTargetSqr < 0.3) {
            Controller.transform.position = destPos;

            isMoving = false;

            Controller.OnMovePosEnd(destPos, attackPointID);

            return ERunningState.Success;
        } else {
            Simulate(dt);
        }

        return FAbility.ERunningState.Running;
    }
    public override void Stop() {
        if (Controller.MyAnimator != null)
        {
            Controller.MyAnimator.SetFloat("MoveSpeed", 0f);
        }
        SpeedScale = 1f;
        this.isMoving = false;
    }

    public override void Pause(bool paused)
    {
        base.Pause(paused);
        // Only the tick clock is reset, which keeps the paused interval out of the next Update's
        // dt.
        lastTickTime = FMatchTimerMgr.Instance.GetCurrentTime();
    }
}
