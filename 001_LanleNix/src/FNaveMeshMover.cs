/*
 * Moves a controller to one destination with its NavMeshAgent. Init finds the agent and disables
 * it; Start enables it, raises its turn speed to 360 while saving the old value, and sets the path
 * animation flag. Update waits for the path, ends the move within 0.3 units and re-targets when
 * SetNaveMeshDestination changes the goal. Stop restores the agent and camera.
 */
using UnityEngine;

public class FNaveMeshMover : FMover
{
	[HideInInspector()]
	private NavMeshAgent 		navigationMeshAgent;
	[HideInInspector()]
	private Vector3 			destination;
	[HideInInspector()]
	private FController			controller;
	private float 				angularSpeed = 360f;
	
	public FNaveMeshMover ()
	{
	}
	
	public override void Init (FController newController = null)
	{
		controller = newController;
		if (controller != null)
		{
			navigationMeshAgent = controller.GetComponent<NavMeshAgent>();
			navigationMeshAgent.enabled = false;
			destination = new Vector3(0, 0, 0);
		}
	}
	
	public void SetNaveMeshDestination (Vector3 Destination)
	{
		destination		= Destination;
	}
		
	public override void Start ()
	{
		curMoveState 	= MoveState.MoveState_Moving;
		navigationMeshAgent.enabled	= true;
		navigationMeshAgent.SetDestination(destination);
		// The old speed is kept so Stop can put it back.
		angularSpeed	= navigationMeshAgent.angularSpeed;
		navigationMeshAgent.angularSpeed = 360f;
		controller.MyAnimator.SetBool("IsFindPath", true);
		
		FPlayerController playController = controller as FPlayerController;
		if (playController != null)
		{
			playController.CameraController.LockCamera(false);
		}
	}
	
	public override void Update ()
	{
		if (navigationMeshAgent.pathPending)
		{
			return;
		}
		
		if (navigationMeshAgent.remainingDistance <= 0.300f)
		{
			MoveEnd();
		}
		
		FPlayerController playController = controller as FPlayerController;
		if (playController != null)
		{
			playController.CameraController.CalcCamera(playController.CameraController.CurCameraRotation.x, playController.CameraController.CurCameraRotation.y);
		}
		// A goal moved by more than about 0.55 units (squared distance 0.3) restarts the path; for
		// example, a 1-unit move gives 1 > 0.3. Smaller moves are ignored.
		if (Vector3.SqrMagnitude(navigationMeshAgent.destination-destination) > 0.3f)
		{
			navigationMeshAgent.ResetPath();
			navigationMeshAgent.SetDestination(destination);
		}
	}
	
	public void MoveEnd()
	{
		Stop();
		FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.FGameEvent_NaveMeshMover_End, null);
	}
	
	public override void Stop ()
	{
		curMoveState						= MoveState.MoveState_UnMoving;
		navigationMeshAgent.Stop ();
		navigationMeshAgent.enabled			= false;
		navigationMeshAgent.angularSpeed	= angularSpeed;
		FPlayerController playController = controller as FPlayerController;
		if (playController != null)
		{
			playController.CameraController.UnlockCamera();
		}
		controller.MyAnimator.SetBool("IsFindPath", false);
	}

}
