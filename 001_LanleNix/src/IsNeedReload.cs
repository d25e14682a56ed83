/*
 * Behavior tree task that succeeds when the offline player controller says a reload is needed on
 * leaving attack, and fails otherwise.
 */
using BehaviorDesigner.Runtime.Tasks;

public class IsNeedReload : FKAction
{
    protected FOfflinePlayerAIController _aiController;

    public override void OnAwake()
    {
        base.OnAwake();
        // The inherited controller must be an FOfflinePlayerAIController, because OnUpdate
        // dereferences the cast result without a check.
        _aiController = aiController as FOfflinePlayerAIController;
    }

    public override TaskStatus OnUpdate()
    {
        var result = _aiController.NeedReloadWhenExitAttack();
        return result ? TaskStatus.Success : TaskStatus.Failure;
    }
}
