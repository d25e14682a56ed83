/*
 * Succeeds when the target lies on the chosen side, left or right of the AI, on the horizontal
 * plane. Otherwise, or with no target, it fails.
 */
using UnityEngine;

public class CheckRoateToTagretDirection : FKAction
{
	public enum eRotateDirection
	{
		Left,
		Right,
	}

	[SerializeField] public BehaviorDesigner.Runtime.SharedGameObject Target;
	[SerializeField] public eRotateDirection CheckRotateDirection;


	public override BehaviorDesigner.Runtime.Tasks.TaskStatus OnUpdate()
	{
		base.OnUpdate();

		if(Target.Value != null)
		{
			Vector3 toTargetDir = (Target.Value.transform.position - aiController.transform.position);

			toTargetDir.y = 0;

			Vector3 myRight = aiController.transform.right;
			myRight.y = 0;
		
			// Vector3.Angle returns degrees from 0 to 180: under 90 means the target is on the
			// AI's right, so 30 counts as right, and 120 or exactly 90 counts as left.
			float radian = Vector3.Angle(toTargetDir, myRight);

			if(radian >= 0.0f && radian < 90.0f)
			{
				if(CheckRotateDirection == eRotateDirection.Right)
				{
					return BehaviorDesigner.Runtime.Tasks.TaskStatus.Success;
				}
			}
			else
			{
				if(CheckRotateDirection == eRotateDirection.Left)
				{
					return BehaviorDesigner.Runtime.Tasks.TaskStatus.Success;
				}
			}
		}
			
		

		return BehaviorDesigner.Runtime.Tasks.TaskStatus.Failure;
	}
}
