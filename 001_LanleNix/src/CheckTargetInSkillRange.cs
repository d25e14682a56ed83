/*
 * Succeeds when the target is within the range of the skill at SkillIndex, read from the skill
 * table by the soldier's skill ID. A missing target or skill record fails.
 */
using UnityEngine;

public class CheckTargetInSkillRange : FKAction
{
	[SerializeField] public BehaviorDesigner.Runtime.SharedGameObject Target;
	[SerializeField] public BehaviorDesigner.Runtime.SharedInt SkillIndex;

	public override BehaviorDesigner.Runtime.Tasks.TaskStatus OnUpdate()
	{
		base.OnUpdate();

		if(Target.Value != null)
		{
			int skillID = aiController.MySoldierBase.astSkills[SkillIndex.Value].iSkillID;
			tdrStruct.ResSkillBase skill = FTableMgr.Instance.skillBaseTable.FindRecord(skillID);
			if (skill != null)
			{
				float range = skill.fSkillRange;
			
				// Compares squared full 3D distance, height included: with range 5, a target 4
				// units away gives 16 < 25 and succeeds, while exactly 5 units fails.
				if((Target.Value.transform.position - aiController.transform.position).sqrMagnitude < range*range)
				{	
					return BehaviorDesigner.Runtime.Tasks.TaskStatus.Success;
				}
			}
		}

		return BehaviorDesigner.Runtime.Tasks.TaskStatus.Failure;
	}
}
