/*
 * Asks the AI controller to switch to the behavior tree at targetTreeindex on start, then always
 * reports Failure.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

public class ChangeBehaviorTree : FKAction {

    public int targetTreeindex;

    public override void OnStart()
    {
        if (aiController != null)
        {
            aiController.ChangeToBeviortreeByIndex(targetTreeindex);
        }
    }
    public override TaskStatus OnUpdate()
    {
        return TaskStatus.Failure;
    }
}
