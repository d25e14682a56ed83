/*
 * Turns the agent in place to face its current attack target. If it has none, it faces the local
 * player, or the vehicle the player drives, and it puts the AI into the idle state at start.
 * OnStart fixes a yaw-only goal rotation once. OnUpdate steps toward it and succeeds once within
 * the epsilon, and after three seconds it snaps the facing directly instead.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using Tooltip = BehaviorDesigner.Runtime.Tasks.TooltipAttribute;

public class RotateToTarget : FKAction {
    public float rotationEpsilon = 0.8f;
    public float maxLookAtRotationDelta = 5;

    private Quaternion rotation;
    private bool isRotating = false;
    private float totalDeltaTime = 0;

    private Vector3 saveLookPos;

    public override void OnStart(){
        base.OnStart ();
        isRotating = false;
        // Reset on every start, so any value set in the inspector is replaced by 0.8 degrees.
        rotationEpsilon = 0.8f;
		totalDeltaTime = 0;
        if (aiController.curAttackTarget != null) {
            Vector3 direction = aiController.curAttackTarget.transform.position - this.gameObject.transform.position;
            // Zeroing y keeps the goal a pure yaw turn; saveLookPos is flattened to the agent's
            // own height for the same reason.
            direction.y = 0;
			saveLookPos = aiController.curAttackTarget.transform.position;
			saveLookPos.y = this.gameObject.transform.position.y;
            rotation = Quaternion.LookRotation (direction);
            isRotating = true;
        } else {
            GameObject target = null;
            FPlayerController playerController = FPlayerController.Instance;
            if (playerController != null) {
                if (playerController.DrivenVehicle == null) {
                    target = playerController.gameObject;
                } else {
                    target = playerController.DrivenVehicle.gameObject;
                }
            }

            if (target != null) {
                Vector3 direction = target.transform.position - this.gameObject.transform.position;
                direction.y = 0;
				saveLookPos = target.transform.position;
				saveLookPos.y = this.gameObject.transform.position.y;

                rotation = Quaternion.LookRotation (direction);
                isRotating = true;
            }
        }
		aiController.SwitchState(FAIController.EAIState.AIState_Idle);
    }

    public override TaskStatus OnUpdate(){

        if (!isRotating) {
            return TaskStatus.Success;          
        }

		totalDeltaTime += Time.deltaTime;

		// The cap is checked before base.OnUpdate, so the timeout path skips that call; the snap
		// turns aiController's transform toward the saved point.
		if (totalDeltaTime > 3) {
			aiController.transform.LookAt(saveLookPos);
			return TaskStatus.Success;
		}
        base.OnUpdate();

        float angle = Quaternion.Angle(transform.rotation, rotation);
        if (angle < rotationEpsilon){
            return TaskStatus.Success;
        }

        // Turns at most maxLookAtRotationDelta degrees per update, not scaled by time. Example: a
        // 90 degree turn at 5 reaches 0 after 18 updates and succeeds on the next.
        transform.rotation = Quaternion.RotateTowards(transform.rotation, rotation, maxLookAtRotationDelta);
        return TaskStatus.Running;

    }

    public override void OnEnd(){
        isRotating = false;
    }

    public override void OnPause(bool paused){
        base.OnPause(paused);
        // With the flag cleared, the next OnUpdate after a pause returns Success at once unless
        // OnStart runs again.
        isRotating = false;
    }        
}
