/*
 * Asks the Target object's FAIController to pause its AI for PauseDuration, and succeeds only when
 * PauseAIByTime returns true. A duration of 0.1 or less, an empty Target or a missing controller
 * all give Failure.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;


public class AtomPauseAIByTime : FKAction
{
    public SharedGameObject Target;
    public float PauseDuration = 1;

    public override TaskStatus OnUpdate()
    {
        if (    
            Target.Value != null 
            && PauseDuration > 0.1f

          )
        {

            FAIController a = Target.Value.GetComponent<FAIController>();
            if (a == null)
            {
                return TaskStatus.Failure;
            }
            if (a.PauseAIByTime(PauseDuration))
            {
                return TaskStatus.Success;
            }
        }

        return TaskStatus.Failure;
    }
}
