/*
 * Moves a unit along a waypoint array in straight segments by writing its transform directly. Init
 * copies the path settings and resolves an optional attack target. Start aims at the waypoint at
 * fromIndex and replays the time since the server timestamp. Update advances the unit by
 * match-timer ticks and steps to the next waypoint on arrival. AdjustTargetPos sets the segment
 * start, facing and unit direction that Simulate and the arrival test read.
 */
using System;
using UnityEngine;

public class FMovePathByLineAbility : FAbility {
	public FMovePathByLineAbility(FAIController c) : base(c) {
	}
	
    protected Vector3[] path;
    protected int curPathIdx = -1;
	protected bool isMoving = false;
    protected bool isLoop = false;
    protected Vector3 destPos;
	protected float timeLimit = -1.0f;
	protected float moveSpeed = 3.0f;
    protected Vector3 velocity;
	public float MoveHeight { get; set;}
	protected bool isAttackMove = false;
    protected ushort attackUnitID = 0;
    protected FPawn targetPawn;
    protected float speedFractor = 1.0f;
    protected Vector3 startPos;
    float totalMoveTime = 0f;
    private uint lastTickTime;

    public override bool Init(FAbilityParam in_param) {
        if (!(in_param is FMovePathParam)) {
			return false;
        }
		
		FMovePathParam param = in_param as FMovePathParam;
        path = param.path;
        timeLimit = param.timeLimit;
		moveSpeed = param.moveSpeed;
		isMoving = false;
        isLoop = param.isLoop;
        speedFractor = param.speedFractor;
        this.recvAbilityServerTime = param.serverMSTime;
        this.isAttackMove = param.isAttackMove;
        this.attackUnitID = param.attackUnitID;
        targetPawn = null;
        if(FGameManager.Instance != null && FGameManager.Instance.MatchMsgDispatcher != null) {
            // With unit id 0 no lookup is made, and targetPawn stays null for OnMovePathStart.
            if (attackUnitID > 0) {
                targetPawn = FGameManager.Instance.MatchMsgDispatcher.FindPawn(attackUnitID);
            }
        }
        // Start indexes path with this value and Stop sets it to -1, so Init must run again before
        // a restart.
        curPathIdx = param.fromIndex;
		return true;
	}

    void AdjustTargetPos(Vector3 targetPos) {
        startPos = this.Controller.transform.position;

        // The look point keeps the unit's own height, so LookAt only yaws it, while velocity keeps
        // the full 3D direction including y.
        Vector3 lookAtTarget = new Vector3(targetPos.x, Controller.transform.position.y, targetPos.z);
        Controller.transform.LookAt(lookAtTarget);
        velocity = Vector3.Normalize(targetPos - Controller.transform.position);
        
        
    }
    public override bool Start() {
		isMoving = false;
		
		if(path.Length <= 0) {
			return false;
		}

        destPos = path[curPathIdx];
        AdjustTargetPos(destPos);
        isMoving = true;
        totalMoveTime = 0f;
        lastTickTime = recvAbilityServerTime;

        Controller.SetMoveSpeed(moveSpeed);
        Controller.OnMovePathStart(isAttackMove, targetPawn);
        uint nowTime = FMatchTimerMgr.Instance.GetCurrentTime();
        // The int cast turns a server time ahead of the local timer into a negative dt, which
        // skips catch-up; e.g. server 10000 ms and now 10250 ms replay 0.25 s of movement at once.
        float dt = (int)(nowTime - lastTickTime) / 1000.0f;
        if (dt > 0)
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
        float speed = this.Controller.GetMoveSpeed();
        // Each axis moves on its own: while its squared gap exceeds 0.1 (about 0.32 units) it
        // steps by direction times speed, speedFractor, SpeedScale and dt, else it snaps to the
        // destination; e.g. velocity.x 0.6, speed 3, factors 1 and dt 0.1 give a 0.18 step.
        if (distance.x * distance.x > 0.1f)
        {
            newPos.x = start.x + velocity.x * speed * speedFractor * SpeedScale * dt;
        }else
        {
            newPos.x = destPos.x;
        }
        if(distance.y * distance.y > 0.1f)
        {
            newPos.y = start.y + velocity.y * speed * speedFractor * SpeedScale * dt;
        }
        else
        {
            newPos.y = destPos.y;
        }
        //确保掉落下去新的位置y绝不低于终点y
        newPos.y = Mathf.Clamp(newPos.y, Mathf.Min(startPos.y, destPos.y), Mathf.Max(startPos.y, destPos.y));
        if(distance.z * distance.z > 0.1f)
        {
            newPos.z = start.z + velocity.z * speed * speedFractor * SpeedScale * dt;
        }
        else
        {
            newPos.z = destPos.z;
        }

        Controller.transform.position = newPos;
        totalMoveTime += dt;
        if (Controller.MyAnimator != null)
        {
            Controller.MyAnimator.SetFloat("MoveSpeed", speed * speedFractor * SpeedScale);
        }
    }
	
	public override FAbility.ERunningState Update() {
		if(!isMoving) {
			return FAbility.ERunningState.Failure;
		}

        if (isPaused)
        {
            return ERunningState.Running;
        }


        uint nowTime = FMatchTimerMgr.Instance.GetCurrentTime();
        float dt = (nowTime - lastTickTime) / 1000.0f;
        lastTickTime = nowTime;

        Vector3 pos = Controller.transform.position;
        Vector3 distance = destPos - pos;
 
        float distanceToTargetSqr = Vector3.SqrMagnitude(distance);
        float dotMultResult = Vector3.Dot(distance, velocity);
        // Arrival means being within about 0.55 units (squared distance under 0.3) or having
        // overshot, when the remaining offset points against the travel direction.
        if (dotMultResult < 0 || distanceToTargetSqr < 0.3) {
            if(curPathIdx + 1  >= this.path.Length)
            {
                if (isLoop)
                {
                    Controller.transform.position = destPos;

                    // A looping path wraps from the last waypoint back to index 0.
                    curPathIdx = (curPathIdx + 1) % this.path.Length;
                    destPos = path[curPathIdx];
                    AdjustTargetPos(destPos);
                }
                else
                {
                    Controller.transform.position = destPos;

                    if (Controller.MyAnimator != null)
                    {
                        Controller.MyAnimator.SetFloat("MoveSpeed", 0);
                    }

                    isMoving = false;

                    Controller.OnMovePathEnd(this.Controller.gameObject);

                    return ERunningState.Success;
                }
            }
            else
            {
                // The unit snaps onto the reached waypoint and no Simulate runs this tick; motion
                // toward the next waypoint starts on the following Update.
                Controller.transform.position = destPos;

                curPathIdx += 1;
                destPos = path[curPathIdx];
                AdjustTargetPos(destPos);
            }
		}
        else
        {
            Simulate(dt);
        }

        return ERunningState.Running;
	}
	
	public override void Stop() {
        curPathIdx = -1;
		isMoving = false;
        SpeedScale = 1f;
    }

    public override void Pause(bool paused)
    {
        base.Pause(paused);
        // Resetting the tick clock on pause and on resume keeps the paused interval out of the
        // next dt; the animator is frozen meanwhile.
        lastTickTime = FMatchTimerMgr.Instance.GetCurrentTime();
        if (Controller && Controller.MyAnimator)
        {
            Controller.MyAnimator.enabled = !paused;
        }
    }
}
