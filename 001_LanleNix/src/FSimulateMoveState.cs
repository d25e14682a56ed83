/*
 * Movement state for a simulated player. Init creates the bunker, bunker-route and navmesh movers
 * on the same controller and makes the bunker mover active. Start, Update and Stop drive only the
 * active mover. Update calls Stop once the mover reports it is not moving. Stop resets the
 * animator speed and may crouch a simulated controller.
 */
using UnityEngine;

public class FSimulateMoveState : FMoveState
{

	/// <summary>
	/// Must be set before Init, because every mover is initialized with it.
	/// </summary>
	public FController controller;

	/// <summary>
	/// bMoving gates Update. bStoped keeps Update from calling Stop again after the mover has
	/// halted.
	/// </summary>
	bool bMoving = false;

	bool bStoped = false;
	public override void Init()
	{
		playerState = FPlayerController.EPlayerState.PlayerState_Move;

		myBunkerMover = new FBunkerMover();

		myBunkerMover.Init(controller);

		myBunkerRouteMover = new FBunkerRouteMover();
		
		myBunkerRouteMover.Init(controller);

		myNaveMeshMover = new FNaveMeshMover();

		myNaveMeshMover.Init(controller);

		naveMeshDestination = Vector3.zero;

		// Only the bunker mover is active after Init. The other two movers are initialized but not
		// selected here.
		myMover = myBunkerMover;

		moveType = EMoveType.EMoveType_BunkerMove;

	}

	public override void UnInit()
	{
	}

	public override bool CheckState()
	{
		return true;
	}
	

	public override void Start()
	{
		myMover.Start();

		bMoving = true;

		bStoped = false;

	}
	
	public override void Update()
	{
		if(!bMoving)
		{
			return;
		}

		myMover.Update();

		// Stops automatically the first time the mover reports MoveState_UnMoving.
		if(myMover.GetMoveState() == FMover.MoveState.MoveState_UnMoving && !bStoped)
		{
			Stop();
		}
	
	}
	
	public override void Stop()
	{
		myMover.Stop();

		bMoving = false;

		bStoped = true;

		// Restores normal animation speed whenever the controller has an animator.
		if(controller != null && controller.MyAnimator != null)
		{
			controller.MyAnimator.speed = 1f;
			FSimulateController simulateController = controller as FSimulateController;

			// Crouches the simulated controller unless the route mover has finished a buff move. A
			// null route mover also leads to a crouch.
			if(simulateController != null && (myBunkerRouteMover == null || false == myBunkerRouteMover.isBuffMoveEnd))
				simulateController.SimPlayerCrouch(0f);
		}
	}


}
