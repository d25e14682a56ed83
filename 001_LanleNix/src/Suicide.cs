/*
 * Kills the AI's own pawn with the normal suicide reason in one tick, failing when there is no
 * controller or pawn.
 */
using UnityEngine;

public class Suicide : FKAction
{
    public override BehaviorDesigner.Runtime.Tasks.TaskStatus OnUpdate()
    {
        base.OnUpdate();

        if (null != aiController && null != aiController.MyPawn)
        {
            aiController.MyPawn.Suicide(protocol.SuicideReason.SR_NORMAL_SUICIDE);
            return BehaviorDesigner.Runtime.Tasks.TaskStatus.Success;
        }
        return BehaviorDesigner.Runtime.Tasks.TaskStatus.Failure;
    }
}
