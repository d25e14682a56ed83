/*
 * Turns the AI to face a shared target on the horizontal plane. OnStart caches a yaw-only goal
 * rotation and a look point at the AI's own height, then switches the controller to idle. OnUpdate
 * steps toward the goal each frame, or snaps with LookAt when fast rotation is set or after four
 * seconds. OnEnd and OnPause clear the rotating flag, after which OnUpdate reports success at
 * once.
 */
using UnityEngine;

public class AtomRotateToTarget : FKAction
{
	[SerializeField] public BehaviorDesigner.Runtime.SharedGameObject Target;
    [SerializeField] public bool fastRotateToTarget = false;
	public float rotationEpsilon = 0.8f; //min enough
	public float maxLookAtRotationDelta = 5f;


	private Quaternion	rotation;
	private bool isRotating = false;
	private float totalDeltaTime = 0f;
    private Vector3 saveLookPos;
    
	//When the task begins execution start the rotation
	public override void OnStart()
	{
		base.OnStart();
		isRotating = false;

		// Reset on every start, so a value set in the inspector is replaced by 0.8 degrees.
		rotationEpsilon = 0.8f;
		totalDeltaTime = 0f;

		if(Target.Value != null)
		{
			//calculate the rotation
			UpdateRotateTarget();
            saveLookPos = Target.Value.transform.position;
            // Putting the look point at the AI's own height keeps LookAt from tilting the body up
            // or down.
            saveLookPos.y = aiController.transform.position.y;

			isRotating = true;
		}

		aiController.SwitchState(FAIController.EAIState.AIState_Idle);
	}
	
	private void UpdateRotateTarget()
	{
		Vector3 v = Target.Value.transform.position - aiController.transform.position;
		v.y = 0;
		rotation  = Quaternion.LookRotation(v);
	}

	//Return success once we are faceing the target
	public override BehaviorDesigner.Runtime.Tasks.TaskStatus OnUpdate()
	{
		// Success comes at once when there was no target at start, after an end or pause, or when
		// the controller's IsFaceToTarget is false.
		if(!isRotating || !aiController.IsFaceToTarget)
		{
			return BehaviorDesigner.Runtime.Tasks.TaskStatus.Success;
		}

		if (fastRotateToTarget)
		{
            aiController.transform.LookAt(saveLookPos);
            return BehaviorDesigner.Runtime.Tasks.TaskStatus.Success;
		}

		totalDeltaTime += Time.deltaTime;
		// Time-out: after 4 seconds of summed frame time the AI snaps to the target instead of
		// turning further.
		if(totalDeltaTime > 4.0f)
		{
            aiController.transform.LookAt(saveLookPos);
            return BehaviorDesigner.Runtime.Tasks.TaskStatus.Success;
		}

		base.OnUpdate();
		
		float goalDotAngle = Quaternion.Angle(aiController.transform.rotation, rotation);

		if(goalDotAngle < rotationEpsilon)
		{
			return BehaviorDesigner.Runtime.Tasks.TaskStatus.Success;
		}

        // RotateTowards turns at most maxLookAtRotationDelta degrees per update, so with 5 a 90
        // degree turn takes 18 updates.
        aiController.transform.rotation = Quaternion.RotateTowards(aiController.transform.rotation, rotation, maxLookAtRotationDelta);

		return BehaviorDesigner.Runtime.Tasks.TaskStatus.Running;
	}
	
	public override void OnEnd()
	{
		isRotating = false;
	}

	public override void OnPause(bool paused)
	{
		base.OnPause(paused);
		
        isRotating = false;
	}
}
