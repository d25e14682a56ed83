/*
 * Reserves the bunker returned by the controller's SeekBunker and, if that works, waits duration
 * seconds (0.4 by default) before succeeding. With no reserved bunker it fails on the first
 * update, and a true CheckEventCondition during the wait cancels the reservation and fails.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using Tooltip = BehaviorDesigner.Runtime.Tasks.TooltipAttribute;

public class SeekBunker_V2 : FKAction {
    public float duration = 0.4f;
    private bool isFindBunker;
    private float startTime;
    public override void OnStart(){
        base.OnStart ();
        isFindBunker = false;
        GameObject closeBunker = aiController.SeekBunker ();
        if (closeBunker != null && aiController.OnWillOccupyBunker(closeBunker))
        {
            isFindBunker = true;
            // The timer starts only on a successful reservation; OnUpdate never reads it
            // otherwise.
            startTime = Time.time;
        }
    }

    public override TaskStatus OnUpdate(){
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
    }
}
