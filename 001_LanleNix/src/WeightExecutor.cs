/*
 * Composite that runs exactly one child, picked at random in proportion to each WeightDecorator
 * child's Weight. On first start it builds a table keyed by each child's starting offset in the
 * cumulative weight. Each start rolls a number below the total and runs the child whose range
 * contains it.
 */
using UnityEngine;
using System.Collections.Generic;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

public class WeightExecutor : Composite
{
	public int seed = 0;
	public bool useSeed;
	/// <summary>
	/// The table is built only while it is empty, so weight changes after the first start are not
	/// picked up.
	/// </summary>
	Dictionary<int, WeightDecorator> _weightDict = new Dictionary<int, WeightDecorator>();
	int _totalWeight;
	TaskStatus executionStatus = TaskStatus.Inactive;
	private int _needRunIndex = 0;

	public override void OnAwake()
	{
		if(useSeed)
		{
			// This sets Unity's global random seed, so every later Random call in the game follows
			// it, not just this node.
			Random.seed = seed;
		}
	}

	public override void OnStart()
	{
		if(_weightDict.Count == 0)
		{
			for(int i=0; i<children.Count; ++i)
			{
				var child = children[i] as WeightDecorator;
				if(null == child)
				{
					FDebug.LogError("不能将非WeightDecorator节点挂在WeightExecutor节点下!");
					continue;
				}
				// Children with a missing or zero Weight get no range and can never be chosen.
				if(null == child.Weight || child.Weight.Value == 0)
				{
					continue;
				}
				// The key is the running total before this child; for example, weights 2 and 3
				// give keys 0 and 2 and a total of 5.
				_weightDict.Add(_totalWeight, child);
				_totalWeight += child.Weight.Value;
			}
		}
		// The upper bound is exclusive, so rolls run from 0 to total minus one.
		int randomNumber = Random.Range(0, _totalWeight);
		// With no weighted children nothing matches, and the index stays -1.
		_needRunIndex = -1;
		// Takes the last key at or below the roll, relying on insertion order, and uses that
		// entry's child position; rolls 0–1 pick the first entry and 2–4 the second.
		foreach (KeyValuePair<int, WeightDecorator> item in _weightDict)
		{
			if (randomNumber >= item.Key)
			{
				_needRunIndex = children.IndexOf(item.Value);
			}
			else
			{
				break;
			}
		}
	}
	public override int CurrentChildIndex()
	{
		return _needRunIndex;
	}
	public override bool CanExecute()
	{
		// Only the one chosen child runs, because any result other than Inactive ends the
		// composite.
		return executionStatus == TaskStatus.Inactive;
	}
	public override void OnChildExecuted(TaskStatus childStatus)
	{

		executionStatus = childStatus;
	}
	public override void OnEnd()
	{
		executionStatus = TaskStatus.Inactive;
		_needRunIndex = 0;
	}
}
