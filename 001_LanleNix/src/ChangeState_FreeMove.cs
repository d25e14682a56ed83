/*
 * Sets the free-move controller's status to State on each update and succeeds at once; the cast in
 * OnAwake yields null for any other controller type.
 */
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;

public class ChangeState_FreeMove : FKAction
{
    private FFreeMoveAIController _freeMoveAiController;
    public FFreeMoveAIController.Status State;

    public override void OnAwake()
    {
        base.OnAwake();
        _freeMoveAiController = aiController as FFreeMoveAIController;
    }

    public override TaskStatus OnUpdate()
    {
        _freeMoveAiController.CurStatus = State;
        return TaskStatus.Success;
    }
}
