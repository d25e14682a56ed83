/*
 * Composite that runs SequenceWithWeight children in a random order drawn by weight, without
 * replacement. The first success stops it. Each start rebuilds the order by repeated weighted
 * draws over the children not yet drawn. The draws go onto a stack that is then reversed, so
 * execution pops them in draw order.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

public class WeightSelector : Composite
{
	public int seed = 0;
	public bool useSeed;

	TaskStatus executionStatus = TaskStatus.Inactive;

	/// <summary>
	/// Start offsets of each remaining child's weight range, aligned by position with
	/// restChildIndexList.
	/// </summary>
	List<int> childWeightList = new List<int>();

	/// <summary>
	/// Indexes of children not yet drawn in this start.
	/// </summary>
	List<int> restChildIndexList = new List<int>();

	private Stack<int> childrenExecutionOrder = new Stack<int>();

	/// <summary>
	/// Rebuilds the offsets for the remaining children and returns their total weight; for example,
	/// weights 1 and 3 give offsets 0 and 1 and a total of 4.
	/// </summary>
	private int InitWeightChildrenList()
	{
		childWeightList.Clear();
		int totalWeight = 0;
		for (int i = 0; i < restChildIndexList.Count; i++)
		{
			int childIndex = restChildIndexList[i];
			SequenceWithWeight child = children[childIndex] as SequenceWithWeight;
			childWeightList.Add(totalWeight);
			totalWeight += child.weight;
		}
		return totalWeight;
	}

	public override void OnAwake()
	{
		if(useSeed)
		{
			// This sets Unity's global random seed, which affects every Random call, not only this
			// node.
			Random.seed = seed;
		}
		for(int i=0; i<children.Count; ++i)
		{
			if(children[i] is SequenceWithWeight)
			{
				continue;
			}
			FDebug.LogError("不能将非SequenceWithWeight节点挂在WeightSelector节点下!");
		}
	}

	public override void OnStart()
	{
		restChildIndexList.Clear();
		for (int i = 0; i < children.Count; i++)
		{
			restChildIndexList.Add(i);
		}
		childrenExecutionOrder.Clear();

		int minRange = 0;
		int maxRange = 0;

		// One draw per child; zero-weight children have empty ranges and are never drawn, so they
		// are left out of the order entirely.
		for (int i = 0; i < children.Count; ++i)
		{
			int totalWeight = InitWeightChildrenList();

			// Example: offsets 0 and 1 with total 4 give roll 0 to the first child and rolls 1 to
			// 3 to the second.
			int randomWeight = Random.Range(0, totalWeight);

			for (int j = 0; j < restChildIndexList.Count; j++)
			{
				if (j == restChildIndexList.Count - 1)
				{
					minRange = childWeightList[j];
					maxRange = totalWeight;
				}
				else
				{
					minRange = childWeightList[j];
					maxRange = childWeightList[j + 1];
				}

				if (minRange < maxRange)
				{
					if (randomWeight >= minRange && randomWeight < maxRange)
					{
						// The stack is reversed after all draws, so the child drawn first is the first one run.
						childrenExecutionOrder.Push(restChildIndexList[j]);
						restChildIndexList.Remove(restChildIndexList[j]);
						break;
					}
				}
				else
				{
					// Equal bounds mean a zero-weight child. It is skipped, so for weights 2, 0
					// and 3 the rolls 2 to 4 go to the third child.
					if (minRange == maxRange)
					{
						continue;
					}
					else
					{
						// Bounds can only go backward when a child's weight is negative.
						FDebug.LogError("Eorr: minRange: " + minRange + " maxRange: " + maxRange);
					}

				}
			}
		}
		childrenExecutionOrder = new Stack<int>(childrenExecutionOrder);
	}
	public override int CurrentChildIndex()
	{
		return childrenExecutionOrder.Peek();
	}
	public override bool CanExecute()
	{
		// Children keep running while entries remain and none has succeeded, so a Failure moves on
		// to the next drawn child.
		return childrenExecutionOrder.Count > 0 && executionStatus != TaskStatus.Success;
	}
	public override void OnChildExecuted(TaskStatus childStatus)
	{
		if(childrenExecutionOrder.Count > 0)
		{
			// The finished child is removed, leaving the next drawn child on top for
			// CurrentChildIndex.
			childrenExecutionOrder.Pop();
		}
		executionStatus = childStatus;
	}
	public override void OnEnd()
	{
		executionStatus = TaskStatus.Inactive;
		childrenExecutionOrder.Clear();
	}

	public override void OnReset()
	{
		// Resetting clears the seed settings, so OnAwake no longer reseeds.
		seed = 0;
		useSeed = false;
	}
}
