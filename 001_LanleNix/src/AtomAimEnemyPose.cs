/*
 * Behavior-tree action that puts the AI into the aiming state, keeps running for an aim time taken
 * from its config, then succeeds. On end it can drop the fighting pose and switch the AI to
 * hiding.
 */
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;

//-----给敌方添加瞄准瞄准,AI进入瞄准状态---

public class AtomAimEnemyPose : FKAction
{

    public bool isTerminateFightingPose = false;
    

	public override float OnAnimStart()
	{
        return aiController.SwitchState(FAIController.EAIState.AIState_Aiming);
	}

    public override void OnAnimEnd()
    {
        if (isTerminateFightingPose)
        {
            myAnimator.SetBool("beFighting", false);

            aiController.SwitchState(FAIController.EAIState.AIState_Hiding);
        }
    }

    private float timeDelta;
    private float duration = 3;


    public override void OnStart()
    {
        base.OnStart();

        if (aiController.aiConfig != null)
        {
            duration = aiController.aiConfig.fAimmingTime;
        }


        // Aim time below one second is raised to one; for example, fAimmingTime 0.4 gives 1. With
        // no config the previous value, or the default 3, is kept.
        duration = Mathf.Max(duration, 1);

        timeDelta = 0;

        OnAnimStart();

    }

    public override TaskStatus OnUpdate()
    {
        timeDelta += Time.deltaTime;

        if (timeDelta < duration)
        {
            return TaskStatus.Running;
        }

        return TaskStatus.Success;
    }

    public override void OnEnd()
    {
        base.OnEnd();

        OnAnimEnd();
    }
}
