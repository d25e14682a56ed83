/*
 * Walks the player along a list of waypoints with the NavMeshAgent, then turns the player toward
 * the next bunker and hands over to it. Start aims at the first waypoint and finds the target
 * bunker through the current bunker's next group. Update keeps the camera following, advances
 * waypoint by waypoint and re-sends a stalled destination after ten seconds. At the last waypoint,
 * StartRotating sets turn rates and Rotating applies them over frames; MoveEnd then applies the
 * bunker and moves waiting mercenaries. Init and SetPaths must run before Start.
 */
using UnityEngine;
using System.Collections.Generic;

public class FPathMover : FMover
{
	[HideInInspector()]
	private NavMeshAgent 		navigationMeshAgent;
	protected int 				curPathIndex;
	[HideInInspector()]
	protected List<FWayPoint>	pathPoints = new List<FWayPoint>();
	/// <summary>
	/// Used both as the agent's stopping distance and as the arrival test on remainingDistance.
	/// </summary>
	private float				distanceLimit = 0.01f;
	
	private float crouchingStartTime;
	private float curPlayerPitch;
	private float curPlayerYaw;
	private float desiredPitch;
	private float desiredYaw;
	/// <summary>
	/// Pitch and yaw rates in degrees per second, chosen so each turn takes standUpNeedTime.
	/// </summary>
	private float pitchStep;
	private float yawStep;
	private bool  rotating;
    private float standUpNeedTime;
	/// <summary>
	/// Target camera rotation: the player's rotation with the current waypoint's RotateOffsetY
	/// added to yaw.
	/// </summary>
	private Quaternion playerQuaternion;
	private float startRotationTime = 0f;
	private FBunker startBunker = null;
	
	[HideInInspector()]
	private FPlayerController		controller;

	private float elapsedTimeSinceStartMove = 0f;

	public override void Start ()
	{
		curMoveState 	= MoveState.MoveState_Moving;
		curPathIndex	= 0;
		if (pathPoints.Count <= 0)
		{
			FDebug.LogError("FPathMover pathPoints.Count:" + pathPoints.Count);
		}
		navigationMeshAgent.enabled	= true;
		navigationMeshAgent.SetDestination(pathPoints[curPathIndex].GetPosition());
		navigationMeshAgent.stoppingDistance = distanceLimit;
		navigationMeshAgent.angularSpeed = 3600f;
		controller.MyAnimator.SetBool("IsFindPath", true);

		elapsedTimeSinceStartMove = 0f;

		FPlayerController player = controller;
		// The turn target is the StartBunker of the group after the current bunker. Without one,
		// startBunker keeps its earlier value (null at first), and MoveEnd logs an error.
		GameObject bunkerGroup = player.CurBunker.NextBunkerGroup;
		if (bunkerGroup != null)
		{
			FBunkerGroup bunkerStruct = bunkerGroup.GetComponent<FBunkerGroup>();
			if (bunkerStruct != null && bunkerStruct.StartBunker != null)
			{
				startBunker = bunkerStruct.StartBunker.GetComponent<FBunker>();
			}
		}
		controller.MyWeaponManager.SwitchHand(true);
		
		playerQuaternion = controller.gameObject.transform.rotation;
		Vector3 quaternionVector3 = playerQuaternion.eulerAngles;
		quaternionVector3.Set(quaternionVector3.x, quaternionVector3.y + pathPoints[curPathIndex].RotateOffsetY, quaternionVector3.z);
		playerQuaternion = Quaternion.Euler(quaternionVector3);
		
		// Starting one frame back makes the first camera Lerp factor above zero.
		startRotationTime = Time.time - Time.deltaTime;		
		rotating = false;
	}
	
	public override void Init (FController newController = null)
	{
		controller	= (newController as FPlayerController);
		if (controller != null)
		{
			navigationMeshAgent = controller.GetComponent<NavMeshAgent>();
			navigationMeshAgent.enabled = false;
		}
	}
		
	public void SetPaths (List<FWayPoint> paths)
	{
		pathPoints.Clear();
		// The list is taken by reference, not copied, so later changes by the caller change the
		// path. Clear empties the list held before.
		pathPoints = paths;
	}
	
	private void StartRotating ()
	{
		crouchingStartTime = Time.time;
		
		// Without a start bunker there is nothing to turn to, so rotating stays false and Update
		// ends the move at once.
		if (controller == null || controller.gameObject == null || startBunker == null)
		{
			rotating = false;
			return;
		}
		
		curPlayerYaw = controller.gameObject.transform.eulerAngles.y;
		curPlayerYaw = FMathTools.NormalAngel(curPlayerYaw);
		curPlayerPitch = controller.gameObject.transform.eulerAngles.x;
		curPlayerPitch = FMathTools.NormalAngel(curPlayerPitch);
		
		desiredPitch = 0;
		if (startBunker.BunkerSideType == 0)
		{
			desiredYaw = startBunker.PlayerYaw - 2f;
		}
		else
		{
			desiredYaw = startBunker.PlayerYaw + 2f;
		}
		desiredYaw = FMathTools.NormalAngel(desiredYaw);
        // A controller time near zero falls back to 0.3 seconds, which also keeps the step
        // divisions finite.
        if (Mathf.Abs(controller.standUpNeedTime) < 0.001f)
        {
            standUpNeedTime = 0.3f;
        }
        else 
        {
            standUpNeedTime = controller.standUpNeedTime;
        }

		//pitch
		if (desiredPitch >= curPlayerPitch)
		{
			if (desiredPitch - curPlayerPitch > 180) 
			{
				desiredPitch -= 360;
			}
			pitchStep = (desiredPitch-curPlayerPitch)/standUpNeedTime;
		}
		else 
		{
			if (desiredPitch - curPlayerPitch < -180) 
			{
				desiredPitch += 360;
			}
			pitchStep = (desiredPitch-curPlayerPitch)/standUpNeedTime;
		}
		
		//yaw
		if (desiredYaw >= curPlayerYaw)
		{
			if (desiredYaw - curPlayerYaw > 180) 
			{
				desiredYaw -= 360;
			}
			yawStep = (desiredYaw-curPlayerYaw)/standUpNeedTime;
		}
		else 
		{
			// Targets shift by 360 to turn the short way. A current yaw of 170 and a desired -170
			// give -340, so desired becomes 190 and yawStep = 20 / 0.3 ≈ 66.7 degrees per second.
			if (desiredYaw - curPlayerYaw < -180) 
			{
				desiredYaw += 360;
			}
			yawStep = (desiredYaw-curPlayerYaw)/standUpNeedTime;
		}
		
		rotating = true;
	}
	
	private bool Rotating ()
	{
		if (controller == null || controller.gameObject == null)
		{
			return false;
		}
		bool rotatingState = false;
		
		// Each angle moves by step times deltaTime and snaps to its target once the gap left is
		// smaller than one step, so it never overshoots.
		if (Mathf.Abs(desiredPitch-curPlayerPitch) > 0.0001f)
		{
			if (Mathf.Abs(pitchStep*Time.deltaTime) < Mathf.Abs(desiredPitch-curPlayerPitch))
			{
				rotatingState = true;
				curPlayerPitch += pitchStep*Time.deltaTime;
			}
			else 
			{
				curPlayerPitch = desiredPitch;
			}
		}
		else 
		{
			curPlayerPitch = desiredPitch;
		}
		
		if (Mathf.Abs(desiredYaw-curPlayerYaw) > 0.0001f)
		{
			if (Mathf.Abs(yawStep*Time.deltaTime) < Mathf.Abs(desiredYaw-curPlayerYaw))
			{
				rotatingState = true;
				curPlayerYaw += yawStep*Time.deltaTime;
			}
			else 
			{
				curPlayerYaw = desiredYaw;
			}
		}	
		else 
		{
			curPlayerYaw = desiredYaw;
		}
		
		// Roll is forced to zero. The method keeps returning true until standUpNeedTime has passed
		// since StartRotating, even when both angles are already in place.
		controller.gameObject.transform.eulerAngles = new Vector3(curPlayerPitch, curPlayerYaw, 0);
		if (Time.time - crouchingStartTime > standUpNeedTime)
		{
			
		}
		else 
		{
			rotatingState = true;
		}
		return rotatingState;
	}
	
	private void CameraRotate ()
	{
		Quaternion cameraRotation = controller.CameraController.gameObject.transform.rotation;
		// If the player's yaw is more than a degree off the target, the target is rebuilt from the
		// current rotation and the blend time restarts.
		if (Mathf.Abs(playerQuaternion.eulerAngles.y - controller.gameObject.transform.rotation.eulerAngles.y) > 1f)
		{
			playerQuaternion = controller.gameObject.transform.rotation;
			Vector3 quaternionVector3 = playerQuaternion.eulerAngles;
			quaternionVector3.Set(quaternionVector3.x, quaternionVector3.y + pathPoints[curPathIndex].RotateOffsetY, quaternionVector3.z);
			playerQuaternion = Quaternion.Euler(quaternionVector3);
			startRotationTime = Time.time - Time.deltaTime;
		}
		// Blends from the camera's current rotation with elapsed time over 0.5. The factor is 0.5
		// after 0.25 seconds and at least 1 from 0.5 seconds, when the camera lands on the target.
		controller.CameraController.gameObject.transform.rotation = Quaternion.Lerp(cameraRotation, playerQuaternion, (Time.time-startRotationTime)/0.5f);
		controller.CameraController.CameraObject.transform.position = controller.transform.position;
		controller.CameraController.CameraObject.transform.position -= controller.CameraController.CameraObject.transform.forward * controller.CameraController.CurDistanceOffset;
		controller.CameraController.CameraObject.transform.position += controller.CameraController.CameraObject.transform.up * controller.CameraController.CurVerticalOffset;
		controller.CameraController.CameraObject.transform.position += controller.CameraController.CameraObject.transform.right * controller.CameraController.CurHorizontalOffset;
	}

	public override void Update ()
	{
		if (curMoveState == MoveState.MoveState_UnMoving)
		{
			return;
		}
		
		if (!navigationMeshAgent.enabled)
		{
			return;
		}
		
		if (navigationMeshAgent.pathPending)
		{
			return;
		}
		
		CameraRotate();

		// At the final waypoint, arrival starts the turn once, then drives Rotating each frame
		// until it reports done, which ends the move.
		if (curPathIndex == pathPoints.Count - 1)
		{
			if (navigationMeshAgent.remainingDistance <= distanceLimit)
			{
				if (rotating)
				{
					if (!Rotating ())
					{
						MoveEnd();
					}
				}
				else 
				{
					controller.MyAnimator.SetBool("IsFindPath", false);
					if (startBunker != null)
					{
						controller.MyAnimator.SetInteger("BunkerSideType", startBunker.BunkerSideType);
						controller.MyAnimator.SetInteger("BunkerPoseType", startBunker.BunkerPoseType);
					}
					StartRotating ();
					if (rotating)
						Rotating ();
					else
						MoveEnd ();
				}
			}
			else 
			{
				// If the target is not reached within ten seconds, its destination is sent again;
				// the timer restarts at zero after each arrival.
				elapsedTimeSinceStartMove += Time.deltaTime;
				if (elapsedTimeSinceStartMove > 10f)
				{
					elapsedTimeSinceStartMove = 0f;
					ResetPath ();
				}
			}
		}
		else 
		{
			if (navigationMeshAgent.remainingDistance <= distanceLimit)
			{
				// Reaching a waypoint before the last notifies it, then aims at the next one. The
				// index can't pass the end, because this branch needs curPathIndex below Count -
				// 1.
				pathPoints[curPathIndex].OnReached(controller.gameObject);
				curPathIndex++;
				navigationMeshAgent.SetDestination(pathPoints[curPathIndex].GetPosition());
				navigationMeshAgent.stoppingDistance = distanceLimit;
				elapsedTimeSinceStartMove = 0f;
			}
			else 
			{
				elapsedTimeSinceStartMove += Time.deltaTime;
				if (elapsedTimeSinceStartMove > 10f)
				{
					elapsedTimeSinceStartMove = 0f;
					ResetPath ();
				}
			}
		}

	}
	
	public void MoveEnd()
	{
		Stop();
		if (startBunker != null)
		{
			controller.ApplyBunker(startBunker, false, true);
			controller.nowInRouteIndex = startBunker.IndexInRoutMgr;
			
			FPlayerController.Instance.CameraController.SetBaseCameraRotation(startBunker.CameraYaw, 0);
		}
		else
		{
			FDebug.LogError("FPathMover error, startBunker is null! CurBunker:"+controller.CurBunker);
		}
		// 从开始收集到的路径点的 NextBunkerGroup 地方进行布设lanque
		for (int i = 0; i < controller.lansquenets.Count; i++)
		{
			var lansque = controller.lansquenets[i] as FLansquenetController;
					
			// 如果这个雇佣兵是正在机位等着，就瞬移过去
			if (lansque.currentAttackPosition is FLansquenetPosition)
			{
				var attackPos = lansque.currentAttackPosition as FLansquenetPosition;
				if (attackPos.NextGroup != null && attackPos.NextGroup.gameObject != null && i < attackPos.NextGroup.gameObject.transform.childCount)
				{
					// Mercenary i is sent to child i of the next group; mercenaries without a
					// matching child stay where they are.
					Transform child = attackPos.NextGroup.gameObject.transform.GetChild(i);
					if (child != null)
						lansque.TransferToAttackPos(child.gameObject);
				}
			}
		}
		controller.UpdateCrosshair();
		
		FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.FGameEvent_PathMover_End, new PlayerShowUIEvent(true));
	}

	public override void Stop ()
	{
		curMoveState					= MoveState.MoveState_UnMoving;
		navigationMeshAgent.Stop ();
		navigationMeshAgent.enabled		= false;
		controller.MyAnimator.SetBool("IsFindPath", false);
	}
	
	private void ResetPath()
	{
		// Sends the current waypoint again as the destination without advancing, and logs at error
		// level each time.
		navigationMeshAgent.SetDestination(pathPoints[curPathIndex].GetPosition());
		FDebug.LogError("ResetPath...............................");
	}

}
