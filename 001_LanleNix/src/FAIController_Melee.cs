/*
 * A melee enemy controller that randomly picks its idle, move, attack and hurt animation variants,
 * switches between two behavior trees, and plays a hurt animation with its AI disabled when it
 * takes damage. When a config is present, Init wires a cyclic timer to OnCycleUseSkill. That call
 * doubles the NavMeshAgent speed and, through Invoke, schedules StopAssault, which restores the
 * speed after fastAssultDuration seconds. OnSpawned returns the unit to the Default tree, clears
 * its flags and rolls moveType and idleType, which SwitchState then reuses so the same variant
 * plays each time a state is entered.
 */
using UnityEngine;

public class FAIController_Melee : FAIController
{
    public enum EBehaviorType
    {
        Default                             = 0,
        AttackPlayer                        = 1,
    }
    /// <summary>
    /// Written through the CurrMeleeAttackPoint setter, which also copies the point's GameObject
    /// into the behavior tree.
    /// </summary>
    protected FMeleeAttackPoint currMeleeAttackPoint = null;
    protected EBehaviorType curBehaviorType = EBehaviorType.Default;
    public float fastAssultDuration = 0.4f;
    /// <summary>
    /// While true, later timer firings are ignored, so lastMoveSpeed never captures an already
    /// doubled speed.
    /// </summary>
    private bool isAssulting = false;
    private float lastMoveSpeed = 1.5f;

    /// <summary>
    /// These counts are exclusive upper bounds for the integer Random.Range, so 4 gives variants 0
    /// to 3.
    /// </summary>
    private int idleAnimCount = 4;
    private int moveAnimCount = 6;
    private int attackAnimCount = 3;
    private int moveType;   //记录移动动画状态，避免换动画状态时会有蹬步
    private int idleType;   //记录播放的闲置动画类型

	public FAIController_Melee()
	{
	}

    public override bool Init()
    {
        base.Init();
        if (aiConfig != null)
        {
            // The timer is made cyclic, so OnCycleUseSkill fires every fCycleUseSkillInterval
            // seconds; without an aiConfig no speed bursts happen.
            eventFlagTimers[(int)EAIResponsePlayer.EAIRspPlayer_CycleUseSkill].Clear();
            eventFlagTimers[(int)EAIResponsePlayer.EAIRspPlayer_CycleUseSkill].IsCycle = true;
            eventFlagTimers[(int)EAIResponsePlayer.EAIRspPlayer_CycleUseSkill].FlagValue = true;
            eventFlagTimers[(int)EAIResponsePlayer.EAIRspPlayer_CycleUseSkill].Duration = aiConfig.fCycleUseSkillInterval;
            eventFlagTimers[(int)EAIResponsePlayer.EAIRspPlayer_CycleUseSkill].RestartTimer();
            eventFlagTimers[(int)EAIResponsePlayer.EAIRspPlayer_CycleUseSkill].onTimeOver += OnCycleUseSkill;
            isAssulting = false;
        }
        return true;
    }

    private void OnCycleUseSkill()
    {
        if (isAssulting)
        {
            return;
        }
        isAssulting = true;

        if (myNavMeshAgent != null)
        {
            // With a speed of 1.5, the agent runs at 3.0 for fastAssultDuration seconds (0.4 by
            // default) and then returns to 1.5.
            lastMoveSpeed = myNavMeshAgent.speed;
            myNavMeshAgent.speed = lastMoveSpeed * 2.0f;
        }

        // Invoke looks the method up by its string name, so renaming StopAssault needs this string
        // changed too; the flag is set even when there is no agent.
        Invoke("StopAssault", fastAssultDuration);
    }

    private void StopAssault()
    {
        isAssulting = false;
        if (myNavMeshAgent != null)
        {
            myNavMeshAgent.speed = lastMoveSpeed;
        }
    }

    public override void Awake()
    {
        base.Awake();
    }

    public override void Start()
    {
        base.Start();
        if (myAnimator != null)
        {
            // These rolls are independent of moveType and idleType, which OnSpawned rolls and
            // SwitchState reuses later.
            myAnimator.SetInteger("MoveType", Random.Range(0, moveAnimCount));
            myAnimator.SetInteger("IdleType", Random.Range(0, idleAnimCount));
        }
    }
   
    protected override void Update()
    {
        base.Update();
    }

    public FMeleeAttackPoint CurrMeleeAttackPoint
    {
        set
        {
            currMeleeAttackPoint = value;
            // Both curBt and the assigned value must be non-null, because each is dereferenced
            // here without a check.
            BehaviorDesigner.Runtime.SharedGameObject attackTarget = curBt.GetVariable("MeleeAttackPos") as BehaviorDesigner.Runtime.SharedGameObject;
            if (attackTarget != null)
            {
                attackTarget.Value = currMeleeAttackPoint.gameObject;
            }
            else
            {
                FDebug.LogError("FAIController_Melee黑板变量meleeAttackPos为空!");
            }
        }
        get
        {
            return currMeleeAttackPoint;
        }
    }
    public override void OnDied(GameObject sender)
    {
        base.OnDied(sender);
        // Stops whatever this object's AudioSource is playing, after the base death handling has
        // run.
        AudioSource audioSource = this.gameObject.GetComponent<AudioSource>();
        if (audioSource != null)
        {
            audioSource.Stop();
        }
    }

    public override float SwitchState(EAIState newState)
    {
        // A request for the current state leaves the animator untouched, so no new attack variant
        // is rolled; every path returns 1.0f.
        if (newState == myState) return 1.0f;
        switch (newState)
        {
            case EAIState.AIState_Idle:
            case EAIState.AIState_Hiding:   //隐藏状态也用动作姿态，使其更自然
                {
                    myAnimator.SetBool("beFighting", false);
                    myAnimator.SetInteger("IdleType", idleType);
                    break;
                }
            case EAIState.AIState_Moving:
                {
                    myAnimator.SetInteger("MoveType", moveType);
                    break;
                }
            case EAIState.AIState_Detecting:
            case EAIState.AIState_Aiming:
                {
                    // The unit only turns to face its target when both an attack position and a
                    // target exist.
                    if (currentAttackPosition != null)
                    {
                        if (curAttackTarget != null && curAttackTarget != null)
                        {
                            this.transform.LookAt(curAttackTarget.transform.position);
                        }
                    }
                	break;
                }
            case EAIState.AIState_Shooting:
                {
                    myAnimator.SetBool("beFighting", true);
                    // Each entry into Shooting rolls a new attack variant from 0 to 2.
                    myAnimator.SetInteger("AttackType", Random.Range(0, attackAnimCount));
                    break;
                }
            case EAIState.AIState_DefaultMove:
                {
                    myAnimator.SetBool("beFighting", false);
                    myAnimator.SetInteger("MoveType", moveType);
                    break;
                }
        }
        // States without a case here only update myState.
        myState = newState;
        return 1.0f;
    }

    public override void ResetAnimParams()
    {
        myAnimator.SetFloat("MoveSpeed", 0.0f);
        myAnimator.SetBool("beFighting", false);
        // This sets MoveType to 0 rather than to moveType; the rolled variant returns on the next
        // switch to Moving or DefaultMove.
        myAnimator.SetInteger("MoveType", 0);
    }

    public override bool IsStandState()
    {
        return true;
    }

    /// <summary>
    /// Disables the AI, picks HurtType 0 to 3, and re-enables the AI through LeaveHurtState after
    /// hurtAnimDuration; when CanInHurtState is false, damage has no reaction here.
    /// </summary>
    public override void EnterHurtState()
    {
        if (!CanInHurtState)
        {
            return;
        }

        DisableAI();
        isPlayingHurtAnim = true;
        myAnimator.SetBool("IsHurt", true);
        myAnimator.SetInteger("HurtType", Random.Range(0, 4));
        Invoke("LeaveHurtState", hurtAnimDuration);
    }
	
    public override void LeaveHurtState()
    {
        EnableAI();
        isPlayingHurtAnim = false;
        myAnimator.SetBool("IsHurt", false);
    }

    /// <summary>
    /// The tree is chosen by the enum value (Default 0, AttackPlayer 1). If that slot is null,
    /// curBt stays null and curBehaviorType keeps its old value, yet the method still returns true.
    /// </summary>
    public bool ChangeBehavior(EBehaviorType behaviorType)
    {
        if (curBehaviorType == behaviorType)
            return true;

        if (curBt!=null)
        {
            curBt.DisableBehavior(true);
            curBt.enabled = false;
        }

        curBt = null;

        // OnChangeBehavior runs while curBt is null, between disabling the old tree and enabling
        // the new one.
        OnChangeBehavior();

        curBt = baseBehaviorTreeGroup[(int)behaviorType];
        if (curBt!=null)
        {
            RestartBehaviorTree(curBt);
            curBt.enabled = true;
            curBehaviorType = behaviorType;
        }
        return true;
    }

    public override bool OnReachLastLevelAttackPos(GameObject lastLevelAP)
    {
        // Reaching the last attack position moves this unit onto its AttackPlayer tree.
        ChangeBehavior(EBehaviorType.AttackPlayer);
        return false;
    }

    public override void OnTakeDamage(int damage, FPawn instigatedBy, Vector3 hitLocation, Vector3 momentum, DamageType damageType)
    {
        // The damage amount is not used here; damage only starts a hurt animation when none is
        // already playing.
        if (!isPlayingHurtAnim)
        {
            EnterHurtState();
        }
    }

    protected override void OnSpawned()
    {
        base.OnSpawned();
        // Each spawn returns the unit to the Default tree and clears the hurt and burst flags
        // before new animation variants are rolled.
        ChangeBehavior(EBehaviorType.Default);
        isPlayingHurtAnim = false;
        isAssulting = false;
        moveType = UnityEngine.Random.Range(0, moveAnimCount);   //记录移动动画状态，避免换动画状态时会有蹬步
        idleType = UnityEngine.Random.Range(0, idleAnimCount);   //记录播放的闲置动画类型

        setHidingPostureWhenMoveEnd = false;
    }
}
