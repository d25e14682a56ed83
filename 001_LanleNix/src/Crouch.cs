/*
 * Keeps the AI in the hiding state for a duration, by default a random value between the AI
 * config's crouch minimum and maximum. OnUpdate ignores everything for the first second, then
 * fails on an event interrupt or succeeds once the duration has passed since OnStart.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using TooltipAttribute = BehaviorDesigner.Runtime.Tasks.TooltipAttribute;

public class Crouch : FKAction
{
    [TooltipAttribute("this action duration time")]
    public float duration = 3f;

    public bool forceUseDuration = false; //强制使用面板编辑的时间(针对在表现中使用时, 要求隐藏时间是固定的这种情况)

    private float startTime;
    private float waitPoseTotalTime = 0f;

    public override void OnAwake()
    {
        base.OnAwake();
    }

    public override void OnStart()
    {
        base.OnStart();

        if (!forceUseDuration && aiController != null && aiController.aiConfig != null)
        {
            if (aiController.aiConfig.fCrouchTimeMin <= aiController.aiConfig.fCrouchTimeMax)
            {
                // For example, a minimum of 2 and a maximum of 5 give a duration anywhere from 2
                // to 5 seconds. If the minimum exceeds the maximum, an error is logged and the
                // previous duration is kept.
                duration = Random.Range(aiController.aiConfig.fCrouchTimeMin, aiController.aiConfig.fCrouchTimeMax);
            }
            else
            {
                FDebug.LogError("小兵AI配置表中的fCrouchTimeMin > fCrouchTimeMax!");
            }
        }


        waitPoseTotalTime = 0f;
        startTime = Time.time;
        if (aiController != null)
        {
            aiController.SwitchState(FAIController.EAIState.AIState_Hiding);
        }
    }
    public override TaskStatus OnUpdate()
    {
        base.OnUpdate();
        waitPoseTotalTime += Time.deltaTime;

        // The first second cannot be interrupted, so a duration under 1 second still ends only
        // after that second.
        if (waitPoseTotalTime > 1.0f)
        {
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

        return TaskStatus.Running;

    }
    public override void OnEnd()
    {
        base.OnEnd();
    }
}
