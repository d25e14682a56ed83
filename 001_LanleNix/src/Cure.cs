/*
 * Puts the AI into the hiding state and uses the weapon manager's first skill with no target, then
 * runs for the duration that skill returns, failing early if an event condition fires.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

public class Cure : FKAction
{
    public float duration = 1f;

    private float startTime;

    public override float OnAnimStart()
    {
        return aiController.SwitchState(FAIController.EAIState.AIState_Hiding);
    }

    public override void OnAwake()
    {
        base.OnAwake();
    }
    public override void OnStart()
    {
        base.OnStart();
        startTime = Time.time;

        OnAnimStart();
        // The inspector duration is replaced with the skill's returned length on every run.
        duration = myWeaponManager.UseSkillByIndex(0, null, myAnimator);
    }

    
    public override TaskStatus OnUpdate()
    {
        base.OnUpdate();

        if (Time.time - startTime < duration)
        {
            if (CheckEventCondition())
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
        base.OnEnd();
    }
}
