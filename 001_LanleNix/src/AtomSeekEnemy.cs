/*
 * Asks the event manager for a player or mercenary enemy and writes it to the shared
 * ReturnFindTarget, succeeding when one is found. The variable is cleared first, so a failure
 * leaves it null.
 */
using UnityEngine;


public class AtomSeekEnemy : FKAction
{
	public enum eSeekEnemyType
	{
		PlayerAndMercenary,
		PlayerOnly,
		MercenaryOnly,
	}

	[SerializeField] public BehaviorDesigner.Runtime.SharedGameObject ReturnFindTarget;
	[SerializeField] public eSeekEnemyType seekEnemyType;

	

	public override BehaviorDesigner.Runtime.Tasks.TaskStatus OnUpdate()
	{
		base.OnUpdate();

		ReturnFindTarget.Value = null;
		if(myAIEventManager != null)
		{
			ReturnFindTarget.Value = myAIEventManager.FindPlayerAndMercenaryEnemy();
			if(ReturnFindTarget.Value != null)
			{
				return BehaviorDesigner.Runtime.Tasks.TaskStatus.Success;
			}
		}

		return BehaviorDesigner.Runtime.Tasks.TaskStatus.Failure;
	}
}
