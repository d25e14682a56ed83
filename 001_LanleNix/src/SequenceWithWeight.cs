using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

/// <summary>
/// Sequence composite that runs its children in order and stops at the first failure. It also
/// carries a weight that WeightSelector reads to choose its execution order.
/// </summary>
public class SequenceWithWeight : Composite
{
	public enum EWeightType
	{
		EWeightType_None,
		EWeightType_Move,
		EWeightType_Attack,
		EWeightType_UseSkill,
	}
	public EWeightType weightType = EWeightType.EWeightType_None;
	public int weight = 0;
	int currentChildIndex = 0;
	TaskStatus executionStatus = TaskStatus.Inactive;

	public override void OnAwake()
	{
		base.OnAwake();
	}

	public override int CurrentChildIndex()
	{
		return currentChildIndex;
	}
	public override bool CanExecute()
	{
		// Execution continues while children remain and the last child did not fail; a Success
		// result moves on to the next child.
		return currentChildIndex < children.Count && executionStatus != TaskStatus.Failure;
	}
	public override void OnChildExecuted(TaskStatus childStatus)
	{
		currentChildIndex++;
		executionStatus = childStatus;
	}
	public override void OnEnd()
	{
		// Resetting both values lets the next activation start again from the first child.
		executionStatus = TaskStatus.Inactive;
		currentChildIndex = 0;
	}
}
