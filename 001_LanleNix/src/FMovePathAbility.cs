/*
 * Moves the controller through waypoints using its NavMeshAgent. FMovePathParam supplies the path,
 * start index, speed and loop flag. Start enables the agent and sets the first destination. Update
 * moves to the next waypoint once the current one is within reach, loops or returns Success at the
 * end, and drives the animator from the agent's velocity. ResetPath re-sends the destination once
 * when the agent stays near a standstill for over a second. Pause turns the agent off and back on,
 * and Stop disables it and clears the index.
 */
using UnityEngine;
using protocol;

public class FMovePathParam : FAbilityParam
{
    public Vector3[] path;
    public int fromIndex;
    public float timeLimit = -1f;
    public float moveSpeed = 1f;
    public bool isLoop;

	public bool isAttackMove = false;
	public ushort attackUnitID = 0;

    public float speedFractor = 1;
}

public class FMovePathAbility : FAbility
{
	protected Vector3[] path;
    protected int curPathIdx = -1;
    protected bool isMoving = false;
    protected float timeLimit = -1f;
    protected float moveSpeed = 3f;
    protected bool isLoop = false;
    protected Vector3 destPos;

    /// <summary>
    /// Seconds spent near a standstill on the current leg; cleared at each new waypoint and in
    /// Start.
    /// </summary>
    private float timeDelta = 0;
    /// <summary>
    /// Set after one re-send, so ResetPath does nothing more until the next waypoint or Start
    /// clears it.
    /// </summary>
    private bool hasResetPath = false;

    public FMovePathAbility(FAIController c) : base(c)
    {
    }

    public override bool Init(FAbilityParam in_param)
    {
        if(!(in_param is FMovePathParam))
        {
            return false;
        }

        FMovePathParam param = in_param as FMovePathParam;

		{
	        path = param.path;
	        timeLimit = param.timeLimit;
	        moveSpeed = param.moveSpeed;
	        isMoving = false;
            isLoop = param.isLoop;
            // fromIndex becomes the first destination index in Start, so it must lie within path.
            curPathIdx = param.fromIndex;
		}

        return true;
    }

    public override bool Start()
    {
        isMoving = false;
        // An empty path or a missing agent makes Start fail with isMoving still false, so any
        // later Update reports Failure.
        if(path.Length <= 0)
        {
            return false;
		}
		
		if (Controller.myNavMeshAgent == null)
		{
			return false;
		}

		Controller.myNavMeshAgent.enabled = true;
		
		Controller.myNavMeshAgent.speed = this.moveSpeed;
        Controller.myNavMeshAgent.updateRotation = true;
		Controller.myNavMeshAgent.updatePosition = true;

        destPos = path[curPathIdx];
        Controller.myNavMeshAgent.SetDestination(destPos);

		isMoving = true;

        this.hasResetPath = false;
        this.timeDelta = 0;

        return true;
    }

    public override ERunningState Update()
    {
        if(!isMoving)
        {
            return ERunningState.Failure;
        }

        // Nothing is checked while the agent is still computing a path.
        if (!Controller.myNavMeshAgent.pathPending)
		{
			Vector3 pos = Controller.transform.position;
			// Height is set to the destination's height so only horizontal distance counts; a
			// squared distance under 0.3, about 0.55 units, counts as arrived.
			pos.y = Controller.myNavMeshAgent.destination.y;
			if (Vector3.SqrMagnitude(pos - Controller.myNavMeshAgent.destination) < 0.3f)
			{
				if (curPathIdx + 1 >= path.Length)
				{
					if (isLoop)
					{
						// With 3 waypoints, index 2 wraps to (2+1)%3 = 0.
						curPathIdx = (curPathIdx + 1) % path.Length;
                        this.hasResetPath = false;
                        this.timeDelta = 0;
                        // The index always advances, but the new destination is only sent while
                        // the object is active and the agent enabled.
                        if (Controller.gameObject.activeSelf && Controller.myNavMeshAgent.enabled)
                        {
						    destPos = path[curPathIdx];
						    Controller.myNavMeshAgent.SetDestination(destPos);
                        }
					}
					else
					{
						if (null != Controller.MyAnimator)
						{
							Controller.MyAnimator.SetFloat("MoveSpeed", 0);
						}
						return ERunningState.Success;
					}
				}
				else
				{
					curPathIdx++;
                    this.hasResetPath = false;
                    this.timeDelta = 0;
                    if (Controller.gameObject.activeSelf && Controller.myNavMeshAgent.enabled)
                    {
					    destPos = path[curPathIdx];
					    Controller.myNavMeshAgent.SetDestination(destPos);
                    }
				}
			}

            // A speed under 0.12 sets the animator to 0.5 and counts toward ResetPath; faster
            // movement passes the actual speed to the animator.
            if (Controller.myNavMeshAgent.velocity.magnitude < 0.12f)
			{
                if (null != Controller.MyAnimator)
                {
                    Controller.MyAnimator.SetFloat("MoveSpeed", 0.5f);
                }

                this.ResetPath();
            }
            else
            {
                if (null != Controller.MyAnimator)
                {
				    Controller.MyAnimator.SetFloat("MoveSpeed", Controller.myNavMeshAgent.velocity.magnitude);
                }
			}
		}

        return ERunningState.Running;
    }

    public override void Stop()
    {
        // Like Update, Stop allows MyAnimator to be null.
        if (null != Controller.MyAnimator)
        {
            Controller.MyAnimator.SetFloat("MoveSpeed", 0f);
        }
        
        // The agent is only stopped and disabled while the object is active and the agent exists
        // and is enabled.
        if (Controller.gameObject.activeSelf && Controller.myNavMeshAgent != null && Controller.myNavMeshAgent.enabled)
        {
            Controller.myNavMeshAgent.Stop();
            Controller.myNavMeshAgent.updatePosition = false;
            Controller.myNavMeshAgent.updatePosition = false;
		    Controller.myNavMeshAgent.enabled = false;
        }

        this.curPathIdx = -1;
        this.isMoving = false;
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
                Controller.myNavMeshAgent.enabled = true;
                // Resuming uses the controller's current move speed, not the moveSpeed from Init
                // that Start and ResetPath use.
                Controller.myNavMeshAgent.speed = Controller.GetMoveSpeed();
                Controller.myNavMeshAgent.updatePosition = true;
                Controller.myNavMeshAgent.updateRotation = true;
                destPos = path[curPathIdx];
                Controller.myNavMeshAgent.SetDestination(destPos);
            }
        }
    }

    /// <summary>
    /// Adds up standstill time. After more than 1 s with the agent enabled, it clears the path and
    /// re-sends destPos once, then ignores calls until hasResetPath is cleared. Returns false only
    /// when a reset was already done. Example: at 60 frames per second, the re-send happens on
    /// about the 61st slow frame.
    /// </summary>
    public bool ResetPath()
    {
        if (this.hasResetPath)
        {
            return false;
        }

        this.timeDelta += Time.deltaTime;

        if (this.timeDelta > 1f && Controller.myNavMeshAgent.enabled)
        {
            this.timeDelta = 0;
            this.hasResetPath = true;
            Controller.myNavMeshAgent.ResetPath();
            Controller.myNavMeshAgent.updatePosition = true;
            Controller.myNavMeshAgent.updateRotation = true;
            Controller.myNavMeshAgent.speed = this.moveSpeed;
            Controller.myNavMeshAgent.SetDestination(destPos);

            FDebug.Log(Controller.gameObject.name + " stop, resetPath again!");
        }

        return true;
    }
}
