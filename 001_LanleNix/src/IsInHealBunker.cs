/*
 * Condition that succeeds when the object the AI is attacking carries an FBunker marked
 * isHealBunker. No attack target, or one without FBunker, gives Failure.
 */
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;

public class IsInHealBunker : Conditional
{
	protected FAIController aiController;
	public override void OnAwake()
	{
		base.OnAwake();
		aiController = transform.GetComponentInChildren<FAIController>();
	}

	public override TaskStatus OnUpdate()
	{
		if (aiController.curAttackingBunker != null)
		{
			FBunker bunker = aiController.curAttackingBunker.GetComponent<FBunker>();
			if(null == bunker)
			{
				return TaskStatus.Failure;
			}
			else
			{
				return bunker.isHealBunker ? TaskStatus.Success : TaskStatus.Failure;
			}
		}
		else
		{
			return TaskStatus.Failure;
		}

	}
}
