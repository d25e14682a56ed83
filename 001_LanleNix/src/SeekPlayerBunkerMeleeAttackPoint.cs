/*
 * Finds a free melee attack point on the player's current bunker. If the AI controller accepts
 * occupying it, the point is returned in the shared ReturnFindAttackPoint and the task succeeds;
 * otherwise the variable stays null and the task fails.
 */
using UnityEngine;

public class SeekPlayerBunkerMeleeAttackPoint : FKAction
{
    /// <summary>
    /// The search attack point.
    /// </summary>
	[SerializeField]
    public BehaviorDesigner.Runtime.SharedGameObject ReturnFindAttackPoint;


	//Update is called once per frame
	public override BehaviorDesigner.Runtime.Tasks.TaskStatus OnUpdate()
	{
		base.OnUpdate();

        ReturnFindAttackPoint.Value = null;
        FPlayerController playerController = FPlayerController.Instance;
        if (playerController != null && playerController.CurBunker != null)
        {
            FMeleeAttackPoint attackPoint = playerController.CurBunker.GetUnoccupiedMeleeAttackPoint(aiController.gameObject, null, 9999f);
            if (attackPoint != null)
            {
                // A point is returned only after OnWillOccupyBunker accepts it, so a refused point
                // fails the task even though one was free.
                if (aiController.OnWillOccupyBunker(attackPoint.gameObject))
                {
                    ReturnFindAttackPoint.Value = attackPoint.gameObject;
                    return BehaviorDesigner.Runtime.Tasks.TaskStatus.Success;
                }
            }
        }

		return BehaviorDesigner.Runtime.Tasks.TaskStatus.Failure;
	}
}
