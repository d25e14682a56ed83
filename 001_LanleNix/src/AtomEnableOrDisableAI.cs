/*
 * Turns the AI on or off, by IsEnable, on the Target object's FAIController in one tick. Fails
 * when Target is empty or has no FAIController, and otherwise succeeds.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;


public class AtomEnableOrDisableAI : FKAction
{
    public SharedGameObject Target;
    public bool IsEnable = false;

    public override TaskStatus OnUpdate()
    {
        if (Target.Value != null)
        {
            FAIController a = Target.Value.GetComponent<FAIController>();
            if (a == null)
            {
                return TaskStatus.Failure;
            }
            if (IsEnable)
            {
                a.EnableAI();
            }
            else
            {
                a.DisableAI();
            }

            return TaskStatus.Success;
        }
        return TaskStatus.Failure;
    }
}
