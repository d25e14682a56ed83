/*
 * Behavior-tree action that keeps an AI in the aiming state without firing. OnStart records the
 * start time, takes the duration from aiConfig.fAimmingTime, switches to the aiming state and
 * starts the aim turn. OnUpdate reports Running until the duration passes and Success afterwards,
 * or Failure early when CheckEventCondition fires. OnEnd clears beFighting and ends the aim.
 */
using UnityEngine;


public class Aiming : FKAction
{
    float startTime;
    //3秒之后才结束
    public float duration = 3.0f;

    public override float OnAnimStart()
    {
        return aiController.SwitchState(FAIController.EAIState.AIState_Aiming);
    }

    public override void OnAnimEnd()
    {
        myAnimator.SetBool("beFighting", false);
    }
	
	//必须是awake
	public override void OnAwake()
	{
		base.OnAwake();
	}
	public override void OnStart()
    {
        base.OnStart();
        startTime = Time.time;
        duration = aiController.aiConfig.fAimmingTime;
        // 进入瞄准对方的状态，不射击
        OnAnimStart();
        // 进行转身
        aiController.OnStartAim();
    }
    public override BehaviorDesigner.Runtime.Tasks.TaskStatus OnUpdate()
    {
        base.OnUpdate(); // 父类中的更新 优先执行
        // Example: with a duration of 2 started at 10.0 s, the action runs until 12.0 s.
        if (Time.time - startTime < duration)
        {
            if(CheckEventCondition())
            {
                return BehaviorDesigner.Runtime.Tasks.TaskStatus.Failure;
            }
            return BehaviorDesigner.Runtime.Tasks.TaskStatus.Running;
        }
        return BehaviorDesigner.Runtime.Tasks.TaskStatus.Success;
    }
    public override void OnEnd()
    {
        base.OnEnd();
        OnAnimEnd();
        // 进行转身
        aiController.OnEndAim();
    }
}
