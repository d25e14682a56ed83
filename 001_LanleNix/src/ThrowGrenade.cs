/*
 * Has an AI throw a grenade at the bunker the targeted player occupies, then waits for the throw
 * to finish. OnStart checks each precondition and starts the throw. If any check fails, the flag
 * stays false and the first update returns Failure. Otherwise the task runs for the time the throw
 * reports, failing early on an interrupt event.
 */
using UnityEngine;

public class ThrowGrenade : FKAction
{
    public float duration = 0.8f;

    public BehaviorDesigner.Runtime.SharedGameObject AttackTarget;
    public BehaviorDesigner.Runtime.SharedGameObject SelfAttackBunker;

    private GameObject target;
    private FPlayerController playerController;
    private bool isThrowingGrenade;

    private float startTime;

    public override void OnAwake()
    {
        base.OnAwake();
    }

    public override void OnStart()
    {
        base.OnStart();

        isThrowingGrenade = false;
        target = aiController.curAttackTarget;
        if (target != null)
        {
            // Only targets that carry a player controller are thrown at.
            playerController = target.GetComponent<FPlayerController>();

            if (playerController == null)
            {
                return;
            }

            // No throw while the player is moving between bunkers or while the AI is not at an
            // attack position.
            if (playerController.IsInSwitchBunker() || !aiController.HasOnAttackPosition())
            {
                return;
            }

            if (!aiController.CanUseSkillByIndex(0))
            {
                return;
            }

            // The throw aims at the player's current bunker, and its return value becomes the wait
            // time.
            duration = aiController.ThrowGrenade(playerController.CurBunker.gameObject);

            aiController.SwitchState(FAIController.EAIState.AIState_Throwing);

            isThrowingGrenade = true;
            startTime = Time.time;
        }
    }

    public override BehaviorDesigner.Runtime.Tasks.TaskStatus OnUpdate()
    {
        base.OnUpdate();

        if(!isThrowingGrenade)
        {
            return BehaviorDesigner.Runtime.Tasks.TaskStatus.Failure;
        }

        if (Time.time - startTime < duration)
        {
            if(CheckEventCondition())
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

        isThrowingGrenade = false;
    }
}
