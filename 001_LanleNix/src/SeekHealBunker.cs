/*
 * For offline player AI controllers only, finds the closest heal bunker and tries to reserve it,
 * then waits duration seconds before succeeding. Other controller types, no bunker, or a failed
 * reservation make the task fail on its first update. A true CheckEventCondition during the wait
 * cancels the reservation and fails.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using Tooltip = BehaviorDesigner.Runtime.Tasks.TooltipAttribute;

public class SeekHealBunker : FKAction {
    public float duration = 0.4f;
    private bool isFindBunker;
    private float startTime;
    private FOfflinePlayerAIController _offlinePlayerAiController;

    public override void OnAwake ()
    {
        base.OnAwake();

        // Cached once at awake; it is null for other controller types, which OnStart then skips.
        _offlinePlayerAiController = aiController as FOfflinePlayerAIController;
    }

    public override void OnStart(){
        base.OnStart ();
        isFindBunker = false;
        if (null != _offlinePlayerAiController)
        {
            GameObject closeBunker = _offlinePlayerAiController.SeekHealBunker();
            // A bunker equal to curAttackingBunker is not reserved again, so the task fails.
            if (null == closeBunker || _offlinePlayerAiController.curAttackingBunker == closeBunker)
            {
                return;
            }
            if (aiController.OnWillOccupyBunker(closeBunker))
            {
                isFindBunker = true;
                startTime = Time.time;
            }
        }
    }

    public override TaskStatus OnUpdate()
    {
        if (!isFindBunker)
        {
            return TaskStatus.Failure;
        }
        base.OnUpdate ();
        if(Time.time - startTime < duration){
            if (CheckEventCondition()) {
                aiController.OnCancleWillOccupyBunker();
                return TaskStatus.Failure;
            }
            return TaskStatus.Running ;
        }
        return TaskStatus.Success;
    }

    public override void OnEnd(){
        base.OnEnd ();
        isFindBunker = false;
    }}
