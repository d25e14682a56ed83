/// <summary>
/// Fires a rocket through the controller, then waits for the time the controller's LaunchRocket
/// returns. Aircraft controllers aim at EnemyTarget; other controllers aim at the bunker of the
/// player in curAttackTarget. OnStart sets isLaunchRocket only when a launch happens, and without
/// it OnUpdate fails at once.
/// </summary>
public class LaunchRocket : FKAction
{
    public float duration = 0.8f;

    public BehaviorDesigner.Runtime.SharedGameObject AttackTarget;
    public BehaviorDesigner.Runtime.SharedGameObject SelfAttackBunker;

    private UnityEngine.GameObject target;
    private FPlayerController playerController;
    private bool isLaunchRocket;
    private float startTime = 0.0f;

    public override void OnAwake()
    {
        base.OnAwake();
    }

    public override void OnStart()
    {
        base.OnStart();

        isLaunchRocket = false;
        // Aircraft skip the player and bunker checks and need only CanLaunchRocket.
        if (aiController is FAIController_Aircraft)
        {
            if (!aiController.CanLaunchRocket())
            {
                return;
            }
            //飞机攻击 玩家
            target = aiController.EnemyTarget;

            // The launch call's return value replaces duration, so the Running window lasts as
            // long as the controller reports.
            this.duration = aiController.LaunchRocket(target);
            aiController.SwitchState(FAIController.EAIState.AIState_LaunchRocket);
            isLaunchRocket = true;
            startTime = UnityEngine.Time.time;
        }
        else
        {
            target = aiController.curAttackTarget;
            // A null curAttackTarget leaves isLaunchRocket false.
            if (target != null)
            {
                playerController = target.GetComponent<FPlayerController>();
                if (playerController == null)
                {
                    return;
                }
                //如果角色在碉堡里则放弃轰炸
                if (playerController.IsInSwitchBunker() || !aiController.HasOnAttackPosition())
                {
                    // The launch is also skipped when the controller reports no attack position.
                    return;
                }
                if (!aiController.CanLaunchRocket())
                {
                    return;
                }
                // The rocket targets the player's current bunker object, not the player.
                duration = aiController.LaunchRocket(playerController.CurBunker.gameObject);
                aiController.SwitchState(FAIController.EAIState.AIState_LaunchRocket);
                isLaunchRocket = true;
                startTime = UnityEngine.Time.time;
            }
        }

        

    }

    public override BehaviorDesigner.Runtime.Tasks.TaskStatus OnUpdate()
    {
        base.OnUpdate();
        if (!isLaunchRocket)
        {
            return BehaviorDesigner.Runtime.Tasks.TaskStatus.Failure;
        }
        // A returned duration of 1.5 with a start at 20.0 keeps the task Running until 21.5 unless
        // an event interrupts it.
        if (UnityEngine.Time.time - startTime < duration)
        {
            if (CheckEventCondition())
            {
                return BehaviorDesigner.Runtime.Tasks.TaskStatus.Failure;
            }
            return BehaviorDesigner.Runtime.Tasks.TaskStatus.Running;
        }
        return BehaviorDesigner.Runtime.Tasks.TaskStatus.Success;

    }


    public override void OnEnd()
    {
        base.OnEnd();
        isLaunchRocket = false;
    }
}
