/*
 * Succeeds when the current attack target lies within the range of the AI's current weapon, and
 * fails when there is no target or it is too far.
 */
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;

public class IsInShootRange : FKAction 
{
	public override TaskStatus OnUpdate()
	{
		if (aiController.curAttackTarget != null)
		{
			float dist = aiController.GetCurWeaponRange();
			Vector3 direction = gameObject.transform.position - aiController.curAttackTarget.transform.position;
			// Comparing squared values avoids a square root; for example, range 10 accepts a
			// squared distance up to 100.
			float sqrDistance = Vector3.SqrMagnitude(direction);
			if (sqrDistance <= dist*dist)
			{
				return TaskStatus.Success;
			}
			return TaskStatus.Failure;
		}
		return TaskStatus.Failure;
	}
}
