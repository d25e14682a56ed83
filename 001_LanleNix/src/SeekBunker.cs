/*
 * Asks the AI controller for a bunker of the configured kind (attack, retreat, grenade or rocket
 * avoidance) and tries to reserve it, then holds Running for duration seconds. During that wait, a
 * true CheckEventCondition cancels the reservation and fails the task. Afterwards the task
 * succeeds only if a bunker was found and reserved.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using Tooltip = BehaviorDesigner.Runtime.Tasks.TooltipAttribute;

public class SeekBunker : FKAction {
    
    public enum ESeekType {
        ESeekType_Attack,
        ESeekType_Retreat,
        ESeekType_AvoidGrenade,
        ESeekType_AvoidRocket
    };

	public SharedGameObject SpawnPos;

    public SharedGameObject MoveToBunker;
    public SharedGameObject AttackBunker;
    public ESeekType seekType = ESeekType.ESeekType_Attack;
    public float duration = 1.0f;
    public float startTime;
    public bool findNearestAPWhenLastLayer;
    private bool isFindBunker;
    public bool isIgnoreSeekInterval;
    public override void OnAwake () {
        base.OnAwake ();
    }

	public override void OnStart(){
        base.OnStart ();
        startTime = Time.time;

        aiController.SwitchState(FAIController.EAIState.AIState_Idle);

        // Cleared on every start before a new bunker is chosen.
        aiController.curMoveToBunker = null;
		FAIAttackPosition bunker = null;
		switch (seekType) {
			case ESeekType.ESeekType_Attack:
				// With isIgnoreSeekInterval set, the CanSeekAttackBunker gate is skipped;
				// otherwise a refused check leaves bunker null and the task fails once duration
				// has passed.
				if (isIgnoreSeekInterval || (!isIgnoreSeekInterval && aiController.CanSeekAttackBunker())) {
					bunker = aiController.GetAttackBunker (findNearestAPWhenLastLayer);
				}
				break;
			case ESeekType.ESeekType_Retreat:
				bunker = aiController.GetRetreatBunker ();

				break;
			case ESeekType.ESeekType_AvoidGrenade:
				bunker = aiController.GetAvoidGrenadeBunker ();
				break;
			case ESeekType.ESeekType_AvoidRocket:
				bunker = aiController.GetAvoidRocketBunker ();
				break;
			default:
				
				break;
		}

		if(bunker != null && aiController.OnWillOccupyBunker(bunker.gameObject))
        {
            isFindBunker = true;
		}
    }

    public override TaskStatus OnUpdate(){
        base.OnUpdate ();
        // Example: started at 10.0 with duration 1, every update before 11.0 returns Running
        // unless the event check fires.
        if(Time.time - startTime < duration){
            if (CheckEventCondition()) {
                aiController.OnCancleWillOccupyBunker();
                return TaskStatus.Failure;
            }
            return TaskStatus.Running ;
        }

        if (isFindBunker) {
            return TaskStatus.Success;
        }
        return TaskStatus.Failure;
    }

    public override void OnEnd(){
        base.OnEnd ();
        // isFindBunker is reset only here, not in OnStart, so each run relies on OnEnd having
        // cleared it.
        isFindBunker = false;
    }
}
