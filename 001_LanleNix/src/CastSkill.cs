/*
 * Casts the configured skill at the controller's enemy and runs for the duration the weapon
 * manager returns for it. OnStart begins the cast only when the skill is usable and an enemy
 * exists. OnUpdate then fails if the target dies, an event interrupts, or a player-controlled
 * target moves beyond checkRange, and it succeeds when the duration has passed or no cast was
 * started.
 */
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;

public class CastSkill : FKAction
{
    public float duration = 1f;

    
    //检查目标是否离开
    public bool isCheckRange = false;
    public float checkRange = 2.0f;
    public float checkInterval = 0.5f;

    private float startTime;
    private GameObject curTarget;
    private FPawn curTargetPawn;
    public int skillID = 0;
    private float lastCheckTime;
    private bool isAttacking = false;

    /// <summary>
    /// Cleared in OnStart when the target has no FPlayerController; after that, IsOutOfCheckRange
    /// never reports the target as gone.
    /// </summary>
    private bool needCheckRange = true;

    public override void OnAnimEnd()
    {
        aiController.SwitchState(FAIController.EAIState.AIState_Idle);
    }

    public override void OnAwake()
    {
        base.OnAwake();
    }
    public override void OnStart()
    {
        base.OnStart();
        isAttacking = false;

        if (myWeaponManager.CanUseSkillById(skillID))
        {
            OnAnimStart();

            curTarget = aiController.GetEnemy();

            if (curTarget != null)
            {
                curTargetPawn = curTarget.GetComponentInChildren<FPawn>();
                // The duration field is overwritten with the value UseSkillById returns, so the
                // inspector value is replaced whenever a cast starts.
                duration = myWeaponManager.UseSkillById(skillID, curTarget, myAnimator);
                startTime = Time.time;
                isAttacking = true;

                FPlayerController p = curTarget.GetComponent<FPlayerController>();
                //是主角才检查距离
                if (p == null)
                {
                    needCheckRange = false;
                }
            }
        }
    }
    private bool IsOutOfCheckRange(GameObject target)
    {
        if(needCheckRange == false)
        {
            return false;
        }

        if (target == null)
        {
            return true;
        }
        // Distance is sampled at most once per checkInterval. With checkRange 2.0, a target 2.5
        // units away gives a squared distance of 6.25, which exceeds 4, and the task fails.
        if (isCheckRange && Time.time - lastCheckTime > checkInterval)
        {
            lastCheckTime = Time.time;
            Vector3 dir = target.transform.position - gameObject.transform.position;
            float sqrDistance = Vector3.SqrMagnitude(dir);

            if (sqrDistance > checkRange * checkRange)
            {
                return true;
            }
        }
        return false;
    }
    public override TaskStatus OnUpdate()
    {
        // When no cast was started, the task reports Success instead of failing.
        if(!isAttacking)
        {
            return TaskStatus.Success;
        }

        if(curTargetPawn.isDead)
        {
            return TaskStatus.Failure;
        }
        base.OnUpdate();


        if (Time.time - startTime < duration)
        {
            if (CheckEventCondition())
            {
                return TaskStatus.Failure;
            }

            if (IsOutOfCheckRange(curTarget))
            {
                return TaskStatus.Failure;
            }
            return TaskStatus.Running;
        }
        else
        {
            return TaskStatus.Success;
        }
    }
    public override void OnEnd()
    {
        base.OnEnd ();
        OnAnimEnd();
    }
}
