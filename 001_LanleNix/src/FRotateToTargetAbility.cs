/*
 * Turns a unit in place to face another pawn on the horizontal plane: Start fixes the goal
 * rotation from the current positions, and each Update turns at most 5 degrees toward it until
 * within 0.8 degrees.
 */
using UnityEngine;


// 参数
public class FRotateToTargetParam : FAbilityParam {
    public FPawn target;
}

public class FRotateToTargetAbility : FAbility {
	public FRotateToTargetAbility(FAIController c) : base(c) {
	}
	
    private FPawn target;
	
	private Quaternion rotation;
	private bool isRotating = false;
	private float rotationEpsilon = 0.8f;
    private float maxLookAtRotationDelta = 5f;

    public override bool Init(FAbilityParam in_param) {
        if (!(in_param is FRotateToTargetParam)) {
			return false;
        }
		
		FRotateToTargetParam param = in_param as FRotateToTargetParam;
		target = param.target;
		isRotating = false;
		return true;
	}
	
	public override bool Start() {
		if(target == null || target.controller == null) {
			return false;
		}
		
		Vector3 vec = target.controller.transform.position - this.Controller.transform.position;
		// Zeroing y keeps the turn to yaw only.
		vec.y = 0;
		
		rotation = Quaternion.LookRotation(vec);
		isRotating = true;
		
		return true;
    }
	
	public override FAbility.ERunningState Update() {
		if(!isRotating) {
			return FAbility.ERunningState.Failure;
		}
		
		float deltaAngle = Quaternion.Angle(Controller.transform.rotation, rotation);
		
		if(deltaAngle < rotationEpsilon) {
			return FAbility.ERunningState.Success;
		}
		
        // The step applies per call, not per second; e.g. a 90-degree turn takes 18 turning
        // Updates. A target that moves afterwards is not followed.
        Controller.transform.rotation = Quaternion.RotateTowards(Controller.transform.rotation, rotation, maxLookAtRotationDelta);

        return FAbility.ERunningState.Running;
	}
	
	public override void Stop() {
        // Stop drops the target, so Init must supply it again before another Start.
        target = null;

		isRotating = false;
    }

    public override void Pause(bool paused)
    {
        base.Pause(paused);
    }
}
