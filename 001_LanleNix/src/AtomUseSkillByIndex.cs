/*
 * Uses the soldier's skill at a shared index against a shared target and waits while it runs.
 * OnStart checks that the controller can use the skill and looks up its record by ID. From the
 * record's target type it casts on the unit, on the target's position or on a bunker, and
 * overwrites SkillTargetType with the kind used. OnUpdate fails when no skill started and stops
 * the skill if a unit target died. Otherwise it succeeds when the skill reports cooldown, ready or
 * the default state, or when the returned duration has passed.
 */
using UnityEngine;

public class AtomUseSkillByIndex : FKAction
{
	public enum eSkillTargetType
	{
		Unit,
		Bunker,
		Position,
	}
	
	[SerializeField] public BehaviorDesigner.Runtime.SharedInt SkillIndex = 0;
	[SerializeField] public BehaviorDesigner.Runtime.SharedGameObject SkillTarget;
	[SerializeField] public eSkillTargetType SkillTargetType;

	private bool isRunningSkill = false;
	private float skillDuration = 0f;
	private float timeDelta = 0f;
	private FPawn targetPawn = null;
    private int skillID; 
	
	public override void OnStart()
	{
		base.OnStart();
		
		isRunningSkill = false;
		skillDuration = 0f;
		timeDelta = 0f;
		targetPawn = null;

        // If any of these checks fails, isRunningSkill stays false and OnUpdate returns Failure.
        if (SkillTarget != null && SkillTarget.Value != null && aiController.CanUseSkillByIndex(SkillIndex.Value))
        {
			skillID = aiController.MySoldierBase.astSkills[SkillIndex.Value].iSkillID;
			#region Judge SkillTargetTypeAgain
			tdrStruct.ResSkillBase skill = FTableMgr.Instance.skillBaseTable.FindRecord(skillID);
			// Without a record nothing is cast and skillDuration stays 0, so the task fails.
			if (skill != null)
			{
				// Type 0 casts on the unit, 1 on the target's world position and 2 on a bunker;
				// any other value casts nothing and leaves skillDuration at 0.
				switch(skill.iSkillTargetType)
				{
				case 0 :
				{
					skillDuration = aiController.UseSkillByIndex(SkillIndex.Value, SkillTarget.Value);
					SkillTargetType = eSkillTargetType.Unit;
				}

				break;
				case 1 :
				{
					skillDuration = aiController.UseSkillByIndex(SkillIndex.Value, SkillTarget.Value, SkillTarget.Value.transform.position);
					SkillTargetType = eSkillTargetType.Position;
				}
				break;
				case 2:
				{ // bunker
					// When the target is the player and the player is in a bunker, the skill goes
					// at that bunker instead of the player.
					if (SkillTarget.Value == FPlayerController.Instance.gameObject && FPlayerController.Instance.CurBunker != null)
					{
						skillDuration = aiController.UseSkillByIndex(SkillIndex.Value, FPlayerController.Instance.CurBunker.gameObject);
						SkillTargetType = eSkillTargetType.Bunker;
					}
					else
					{
						FBunker bunker = SkillTarget.Value.GetComponent<FBunker>();
						if (bunker == null)
						{
				            FDebug.LogError(string.Format("Skill:{0} TargetType is bunker, but {1} is not bunker GameObject!", skillID, SkillTarget.Value.name));
							return;
						}
					
						skillDuration = aiController.UseSkillByIndex(SkillIndex.Value, SkillTarget.Value);
						SkillTargetType = eSkillTargetType.Bunker;
					}
				}
				
				break;
				}
            }
			#endregion

            // A unit target's pawn is kept so OnUpdate can watch for its death; a missing pawn
            // returns before isRunningSkill is set, so the task fails although the skill was
            // already cast.
            if (SkillTargetType == eSkillTargetType.Unit)
            {
                FController controller = SkillTarget.Value.GetComponent<FController>();
                if (controller == null || controller.MyPawn == null)
                {
                    return;
                }
                targetPawn = controller.MyPawn;
            }


            // A zero or negative duration from UseSkillByIndex counts as the skill not having
            // started.
            if (skillDuration > 0f)
            {
                isRunningSkill = true;
            }

        }
	}
	
	//Update is called once per frame
	public override BehaviorDesigner.Runtime.Tasks.TaskStatus OnUpdate()
	{
		base.OnUpdate();

        if (!isRunningSkill)
        {
            return BehaviorDesigner.Runtime.Tasks.TaskStatus.Failure;
        }
        if (SkillTargetType == eSkillTargetType.Unit && targetPawn.isDead)
        {
			// stop
			myWeaponManager.StopSkillByIndex(SkillIndex.Value);

            return BehaviorDesigner.Runtime.Tasks.TaskStatus.Failure;
        }

        timeDelta += Time.deltaTime;
        LanleNix.SkillBase.SkillState state = myWeaponManager.GetSkillStateByIndex(SkillIndex.Value);
		if (state == LanleNix.SkillBase.SkillState.SkillState_CoolDown || state == default(LanleNix.SkillBase.SkillState) || state == LanleNix.SkillBase.SkillState.SkillState_Ready)
        {
            return BehaviorDesigner.Runtime.Tasks.TaskStatus.Success;
        }

        // skillDuration caps the wait: with 2 seconds the task succeeds after about 2 seconds of
        // frames even while the skill state is still active.
        if (timeDelta > skillDuration)
        {
            return BehaviorDesigner.Runtime.Tasks.TaskStatus.Success;
        }

        return BehaviorDesigner.Runtime.Tasks.TaskStatus.Running;

	}
	
	public override void OnEnd()
	{
		base.OnEnd();
		isRunningSkill = false;
		targetPawn = null;
	}
	
	public override void OnPause(bool pause)
	{
		base.OnPause(pause);
		
		if(isRunningSkill)
		{
			if(pause)
			{
				if(myWeaponManager != null)
				{
					myWeaponManager.StopSkillByIndex(SkillIndex.Value);
				}
			}
			else
			{
				// Unpausing a running skill clears isRunningSkill, so the next OnUpdate returns
				// Failure rather than resuming.
				isRunningSkill = false;
			}
		}
	}
}
