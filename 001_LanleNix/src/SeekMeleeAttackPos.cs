/*
 * Gives a melee AI a free melee attack point at the player's current bunker. It sets the player,
 * or the vehicle the player drives, as the AI's enemy. It finishes in one tick: Success when a
 * point was reserved, and Failure when there is no melee controller, no player, no bunker or no
 * free point.
 */
using UnityEngine;

public class SeekMeleeAttackPos : FKAction
{
    protected FAIController_Melee meleeAIController;
    protected FPlayerController playerController;
    public override void OnAwake()
    {
        base.OnAwake();
        // Looked up among this task's children; if none exists, every update fails.
        meleeAIController = transform.GetComponentInChildren<FAIController_Melee>();
        playerController = FPlayerController.Instance;
    }
    public override BehaviorDesigner.Runtime.Tasks.TaskStatus OnUpdate()
    {
        if (playerController == null)
        {
            // The player instance may not exist at awake time, so it is fetched again on each
            // update until found.
            playerController = FPlayerController.Instance;
        }
        if (meleeAIController != null && playerController != null && playerController.CurBunker != null)
        {
            if (playerController.DrivenVehicle == null)
            {
                FMeleeAttackPoint lp = playerController.CurBunker.GetUnoccupiedMeleeAttackPoint(meleeAIController.gameObject);
                if (lp != null)
                {
                    meleeAIController.CurrMeleeAttackPoint = lp;
                    // The point is stored on the melee controller and announced through
                    // OnWillOccupyBunker before the enemy is set.
                    aiController.OnWillOccupyBunker(lp.gameObject);
                    meleeAIController.SetEnemy(playerController.gameObject);
                    return BehaviorDesigner.Runtime.Tasks.TaskStatus.Success;
                }
            }
            else
            {
                FMeleeAttackPoint lp = playerController.CurBunker.GetUnoccupiedMeleeAttackPoint(meleeAIController.gameObject);
                if (lp != null)
                {
                    meleeAIController.CurrMeleeAttackPoint = lp;
                    aiController.OnWillOccupyBunker(lp.gameObject);
                    // Only the enemy target differs from the on-foot case.
                    meleeAIController.SetEnemy(playerController.DrivenVehicle.gameObject);
                    return BehaviorDesigner.Runtime.Tasks.TaskStatus.Success;
                }
            }
        }
        return BehaviorDesigner.Runtime.Tasks.TaskStatus.Failure;

    }
}
