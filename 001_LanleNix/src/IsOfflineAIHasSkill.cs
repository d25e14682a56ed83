/*
 * Behavior tree condition that succeeds when the controller found on this object or its children
 * has the skill CastID, and fails otherwise.
 */
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;

public class IsOfflineAIHasSkill : Conditional
{
    protected FOfflinePlayerAIController aiController;
    public int CastID = 0;

    public override void OnAwake()
    {
        base.OnAwake();
        // Looks the controller up once at awake. If none is found, every update fails.
        aiController = transform.GetComponentInChildren<FOfflinePlayerAIController>();
    }

    public override TaskStatus OnUpdate()
    {
        if (aiController != null)
        {
            return aiController.HasSkill(CastID) ? TaskStatus.Success : TaskStatus.Failure;
        }
        return TaskStatus.Failure;
    }
}
