/*
 * Keeps a bot turned toward whatever lies under the main camera's screen center and sets the
 * Animator's AimX and AimY values to point at it. It runs until CheckEventCondition reports true.
 * Each tick, OnUpdate builds the aim point from a center-screen ray and passes it to Aimingpoint.
 * Aimingpoint yaws the controller and turns the head-to-point direction into two signed angle
 * ratios.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

public class AimingFollowPlayer : FKAction
{
	public AimingFollowPlayer()
	{
	}

	public override void OnStart()
	{
		base.OnStart();
		aiController.myState = FAIController.EAIState.AIState_Idle;
	}
		
	public override TaskStatus OnUpdate()
	{
		if (CheckEventCondition())
		{
			return TaskStatus.Failure;
		}
		
		Vector3 aimPoint;
		
		Camera cam = Camera.main;
		Vector3 origin, direction;
		// Ray through the exact screen center. Without a hit, the aim point lies FireLansquenetDis
		// units along this ray from the camera.
		Ray cameraRay = cam.ScreenPointToRay(new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, 0.0f));
		origin = cameraRay.origin;
		direction = cameraRay.direction;
		
		aimPoint = origin+direction*FDefaultValues.Instance.GetFloat("FireLansquenetDis");
		
		RaycastHit hit;		
		// Only colliders on the bot, boss and Default layers within 200 units replace the fallback
		// point with the hit point.
		if(Physics.Raycast(origin,direction,out hit,200.0f,(1<<LayerMask.NameToLayer("bot"))|(1<<LayerMask.NameToLayer("boss"))|(1<<LayerMask.NameToLayer("Default"))))
		{
			aimPoint = hit.point;
		}
		
		Aimingpoint(aimPoint);
		
		return TaskStatus.Running;
	}
	
	public void Aimingpoint( Vector3 aimPoint )
	{
		Vector3 newFront = aimPoint-aiController.transform.position;
		// Zeroing y keeps the body turn to yaw only; vertical aim is left to AimY.
		newFront.y = 0;
		
		aiController.transform.rotation = Quaternion.LookRotation(newFront); 

		float aimXvalue = myAnimator.GetFloat("AimX");
		float aimYvalue = myAnimator.GetFloat("AimY");
		
		float aimXvalue_to = aimXvalue;
		float aimYvalue_to = aimYvalue;
		
		Vector3 headPosition = aiController.MyPawn.GetHeadPostion();
		
		Vector3 target = aimPoint-headPosition;
		
		float MAX_ANGLE = 45.0f;
		
		//calculate aim_client_y 		
		Vector3 target_aim_y = Vector3.Project(target, gameObject.transform.up);
		Vector3 target_aim_x = Vector3.Project(target, gameObject.transform.right);
		Vector3 vector_front = Vector3.Project(target, gameObject.transform.forward);

		//根据目标位置和头部向量计算头部朝向与目标位置的夹角
		Vector3 target_y = vector_front + target_aim_y;
		float angleForY = Vector3.Angle(vector_front, target_y);
		float dotY1 = Vector3.Dot(target_aim_y, gameObject.transform.up);
		
		float aim_y = 0;
		
		bool bNegative = false;
		
		//向上为正。	
		if (dotY1 < 0)
		{
			bNegative = true;
		}

		// The angle is divided by 45 degrees with no clamp. A point 10 ahead and 10 up gives 45/45
		// = 1. A point 10 ahead and 5 down gives about 26.6/45, which becomes -0.59 after the sign
		// flip. Angles past 45 degrees give magnitudes above 1.
		aim_y = angleForY/MAX_ANGLE;
		
		if (bNegative)
		{
			aim_y = -aim_y;
		}
		
		//calculate aim_x
		Vector3 target_x = vector_front + target_aim_x;				
		float angleForX = Vector3.Angle(vector_front, target_x);
		float dotX1 = Vector3.Dot(target_aim_x, gameObject.transform.right);
	
		float aim_x = 0;
		bNegative = false;
		
		if (dotX1 < 0)
		{
			bNegative = true;
		}

		aim_x = angleForX/MAX_ANGLE;
		
		if (bNegative)
		{
			aim_x = -aim_x;
		}

		aimXvalue_to = aim_x;
		aimYvalue_to = aim_y;
		
		aimXvalue = aimXvalue_to;
		aimYvalue =	aimYvalue_to;		
	
		myAnimator.SetFloat("AimX", aimXvalue);
		myAnimator.SetFloat("AimY",aimYvalue);
	}
}
