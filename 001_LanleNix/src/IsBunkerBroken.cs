/*
 * Condition that succeeds once the bunker the AI is attacking is broken on the side its attack
 * pose uses. Pose None needs the left, middle and right sections all broken, the left poses need
 * only the left section and the right poses only the right. Outside team games, the bunker and
 * pose come from the FAIAttackPosition on the attacked object. In team games they come from
 * FBunker.bunkerObject and the controller's current pose.
 */
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;

public class IsBunkerBroken : Conditional
{
	protected FAIController aiController;
	private bool _isTeamGame;
	public override void OnAwake()
	{
		base.OnAwake();
		
		aiController = transform.GetComponentInChildren<FAIController>();
		// The game mode is read once here, so the branch taken in OnUpdate is fixed for this
		// task's lifetime.
		_isTeamGame = FGlobalMiscData.Instance.IsTeamGame();
	}
	
	public override TaskStatus OnUpdate()
	{
		if (aiController.curAttackingBunker != null)
		{
			if (!_isTeamGame)
			{
				// In this mode curAttackingBunker is an attack position that links to its bunker,
				// not the bunker itself.
				FAIAttackPosition aiAttackPos = aiController.curAttackingBunker.GetComponent<FAIAttackPosition>();
				if(null != aiAttackPos && null != aiAttackPos.bunker)
				{
					FFracturedObject fracturedObject = aiAttackPos.bunker.GetComponent<FFracturedObject>();
					if (fracturedObject != null)
					{
						switch (aiAttackPos.attackPoseType)
						{
						// Example: with left and right broken but middle intact, pose None fails
						// while Crouch_L and Stand_R succeed.
						case EAttackPoseType.EAttackPoseType_None:
							{
								if(!fracturedObject.bLeftHasBroken ||
								   !fracturedObject.bMiddleHasBroken ||
								   !fracturedObject.bRightHasBroken)
								{
									return TaskStatus.Failure;
								}
							}
							break;
						case EAttackPoseType.EAttackPoseType_Crouch_L:
						case EAttackPoseType.EAttackPoseType_Stand_L:
							{
								if(!fracturedObject.bLeftHasBroken)
								{
									return TaskStatus.Failure;
								}
							}
							break;	
						case EAttackPoseType.EAttackPoseType_Crouch_R:
						case EAttackPoseType.EAttackPoseType_Stand_R:
							{
								if(!fracturedObject.bRightHasBroken)
								{
									return TaskStatus.Failure;
								}
							}
							break;
						}
					}
					else
					{
						return TaskStatus.Failure;
					}
				}
			}
			else
			{
				// In team games curAttackingBunker carries the FBunker, whose bunkerObject holds
				// the fractured mesh.
				FBunker bunker = aiController.curAttackingBunker.GetComponent<FBunker>();
				FFracturedObject fracturedObject = null;
				if(null != bunker &&
					null != bunker.bunkerObject)
				{
					fracturedObject = bunker.bunkerObject.GetComponent<FFracturedObject>();
				}

				if(fracturedObject != null)
				{
					switch (aiController.GetCurAttackPosPose())
					{
					case EAttackPoseType.EAttackPoseType_None:
						{
							if(!fracturedObject.bLeftHasBroken ||
							   !fracturedObject.bMiddleHasBroken ||
							   !fracturedObject.bRightHasBroken)
							{
								return TaskStatus.Failure;
							}
						}
						break;
					case EAttackPoseType.EAttackPoseType_Crouch_L:
					case EAttackPoseType.EAttackPoseType_Stand_L:
						{
							if(!fracturedObject.bLeftHasBroken)
							{
								return TaskStatus.Failure;
							}
						}
						break;	
					case EAttackPoseType.EAttackPoseType_Crouch_R:
					case EAttackPoseType.EAttackPoseType_Stand_R:
						{
							if(!fracturedObject.bRightHasBroken)
							{
								return TaskStatus.Failure;
							}
						}
						break;
					}
				}
				else if(null != bunker)
				{
					return TaskStatus.Failure;
				}
			}
			return TaskStatus.Success;
		}
		// No bunker under attack always gives Failure.
		return TaskStatus.Failure;
	}
}
