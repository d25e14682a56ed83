/*
 * Lets the controller's SeekEnemy choose a target and stores it as attack target and enemy. It
 * switches to the shooting state unless the controller is an FOfflinePlayerAIController. OnUpdate
 * then runs for duration seconds, failing early with a bunker-reservation cancel when
 * CheckEventCondition is true, and at the end succeeds only if a target was found.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using Tooltip = BehaviorDesigner.Runtime.Tasks.TooltipAttribute;

public class SeekEnemy_V2 : FKAction {

    private bool isFindTarget;
    private float startTime;
    /// <summary>
    /// Replaced by aiConfig.fSeekEnemyTime on each start when a config exists; otherwise the last
    /// value stays.
    /// </summary>
    private float duration = 1.0f;

    public override void OnAwake ()
    {
        base.OnAwake ();
    }
    
    public override void OnStart()
    {
        base.OnStart ();
        isFindTarget = false;
        if (aiController.aiConfig != null)
        {
            duration = aiController.aiConfig.fSeekEnemyTime;
        }

        isFindTarget = false;
        GameObject target = aiController.SeekEnemy();  
        
        if (target != null)
        {
            aiController.curAttackTarget = target;
            aiController.SetEnemy (target);
            isFindTarget = true;
        }
        
		// The state switch happens whether or not a target was found.
		if (!(aiController is FOfflinePlayerAIController))
		{
	        aiController.SwitchState(FAIController.EAIState.AIState_Shooting);
		}
        startTime = Time.time;
    }

    public override TaskStatus OnUpdate()
    {
        base.OnUpdate ();
        if(Time.time - startTime < duration)
        {
            if (CheckEventCondition()) 
            {
                aiController.OnCancleWillOccupyBunker();
                return TaskStatus.Failure;
            }
            return TaskStatus.Running;
        }
        if (isFindTarget) 
        {
            return TaskStatus.Success;
        }
        return TaskStatus.Failure;
    }

    public override void OnEnd()
    {
        base.OnEnd ();
        OnAnimEnd();
    }
    
}
