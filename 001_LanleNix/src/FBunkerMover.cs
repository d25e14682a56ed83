/*
 * Carries a controller's game object from where it stands to a bunker's cover position in three
 * phases that Update steps through each frame. In the pre-move phase it turns on yaw toward the
 * destination, in the move phase it travels in a straight line at constant speed while snapping to
 * the floor, and in the post-move phase it turns to the bunker's stored yaw. Init must supply the
 * controller before Start, which copies tuning values and the target bunker from whichever of
 * three controller types is given. A slide animation starts once, when the remaining horizontal
 * distance drops below what moveSpeed covers in slideDuration. Animator parameters and the player
 * controller are updated at each phase change.
 */
using System;
using UnityEngine;

public class FBunkerMover : FMover
{
	[HideInInspector]
	public FBunker moveDestBunker;

	[HideInInspector]
	public Vector3 moveStartPoint;

	[HideInInspector]
	public Vector3 moveDestination;

	[HideInInspector]
	public FController controller;

	/// <summary>
	/// Units per second, applied through Time.deltaTime; Start overwrites this default with the
	/// controller's own value.
	/// </summary>
	public float moveSpeed = 2f;

	/// <summary>
	/// Degrees per second for the turn toward the bunker's PlayerYaw after arrival.
	/// </summary>
	public float postMoveRotateSpeed = 180f;

	public float slideDuration = 0.5f;

	/// <summary>
	/// Written to the animator's SlideDir; 2 is the value restored by Stop and at both move-end
	/// steps, and during a slide it holds the controller's direction cast to int.
	/// </summary>
	private int slideDir = 2;

	/// <summary>
	/// -1 means no slide is running (see IsSliding); OnBeginSlide sets 0 or 1, and Stop and
	/// OnMoveEnd reset it.
	/// </summary>
	private int slideType = -1;

	private Vector3 moveDirection;

	/// <summary>
	/// Current and target yaw in degrees; the target may fall outside 0–360 after unwrapping, so
	/// that the turn never exceeds 180 degrees.
	/// </summary>
	[HideInInspector]
	private float moveNowYaw;

	[HideInInspector]
	private float moveDesiredYaw;

	/// <summary>
	/// Degrees per second for the turn toward the destination; set only in Start.
	/// </summary>
	private float preMoveRotateSpeed;

	public bool IsSliding
	{
		get
		{
			return this.slideType >= 0;
		}
	}

	public override void Init(FController newController)
	{
		this.controller = newController;
	}

	public override void Start()
	{
		FPlayerController fPlayerController = this.controller as FPlayerController;
		FSimulateController fSimulateController = this.controller as FSimulateController;
		FOfflinePlayerAIController fOfflinePlayerAIController = this.controller as FOfflinePlayerAIController;
		if (fPlayerController != null)
		{
			this.preMoveRotateSpeed = fPlayerController.PreMoveRotateSpeed;
			this.moveSpeed = fPlayerController.MoveSpeed;
			this.postMoveRotateSpeed = fPlayerController.PostMoveRotateSpeed;
			this.slideDuration = fPlayerController.SlideDuration;
			this.moveDestBunker = fPlayerController.CurBunker;
			// Cleared again in OnPostMoveEnd once the final turn completes; Stop does not clear
			// it.
			fPlayerController.IsBunkerMoving = true;
			fPlayerController.RefreshBunkerButtonVisbile();
		}
		else if (fSimulateController != null)
		{
			// Scales the simulated move by the animator's playback speed, and slideDuration
			// divides by it so the slide distance stays fixed: with moveSpeed 2 and slideDuration
			// 0.5 the distance is 1, and at speed 2 it is 4 × 0.25 = 1.
			float speed = this.controller.MyAnimator.speed;
			this.preMoveRotateSpeed = fSimulateController.PreMoveRotateSpeed * speed;
			this.moveSpeed = fSimulateController.MoveSpeed * speed;
			this.postMoveRotateSpeed = fSimulateController.PostMoveRotateSpeed * speed;
			this.slideDuration = fSimulateController.SlideDuration / speed;
			this.moveDestBunker = fSimulateController.CurBunker;
		}
		else if (fOfflinePlayerAIController != null)
		{
			float speed = 1f;
			this.preMoveRotateSpeed = fOfflinePlayerAIController.PreMoveRotateSpeed * speed;
			this.moveSpeed = fOfflinePlayerAIController.MoveSpeed * speed;
			this.postMoveRotateSpeed = fOfflinePlayerAIController.PostMoveRotateSpeed * speed;
			this.slideDuration = fOfflinePlayerAIController.SlideDuration / speed;
			this.moveDestBunker = fOfflinePlayerAIController.CurBunker;
		}
		// Zeroes pitch when the follow camera is active, keeping yaw and roll, so the body starts
		// the move level.
		if (fPlayerController != null && fPlayerController.IsPlayerFollowCamera())
		{
			Vector3 eulerAngles = fPlayerController.gameObject.transform.eulerAngles;
			eulerAngles.Set(0f, eulerAngles.y, eulerAngles.z);
			fPlayerController.gameObject.transform.eulerAngles = eulerAngles;
		}
		// Must come after the branches above, because it reads moveDestBunker to find the
		// destination.
		this.OnPreMoveBegin();
	}

	/// <summary>
	/// Dispatches on curMoveState; in the unmoving state nothing moves, yet the player's camera is
	/// still recalculated every frame.
	/// </summary>
	public override void Update()
	{
		switch (this.curMoveState)
		{
		case FMover.MoveState.MoveState_PreMoving:
			this.UpdatePreMove();
			break;
		case FMover.MoveState.MoveState_Moving:
			this.UpdateMove();
			break;
		case FMover.MoveState.MoveState_PostMoving:
			this.UpdatePostMove();
			break;
		}
		FPlayerController fPlayerController = this.controller as FPlayerController;
		if (fPlayerController != null)
		{
			fPlayerController.CameraController.CalcCamera(fPlayerController.CameraController.CurCameraRotation.x, fPlayerController.CameraController.CurCameraRotation.y);
		}
	}

	/// <summary>
	/// Aborts mid-move without running OnPostMoveEnd, so no move-end event is fired and no hand
	/// switch or player notification happens.
	/// </summary>
	public override void Stop()
	{
		this.curMoveState = FMover.MoveState.MoveState_UnMoving;
		this.slideType = -1;
		this.slideDir = 2;
		if (this.controller != null && this.controller.MyAnimator != null)
		{
			this.controller.MyAnimator.SetBool("IsSwitchBunker", false);
			this.controller.MyAnimator.SetInteger("SlideType", this.slideType);
			this.controller.MyAnimator.SetInteger("SlideDir", this.slideDir);
		}
	}

	/// <summary>
	/// Enters pre-move, records start and destination, and unwraps the target yaw. With now at 350
	/// and desired at 10, 10 − 350 = −340 &lt; −180, so desired becomes 370 and the turn is +20
	/// degrees rather than −340. If already at the destination, both yaw fields keep their previous
	/// values.
	/// </summary>
	private void OnPreMoveBegin()
	{
		this.curMoveState = FMover.MoveState.MoveState_PreMoving;
		this.moveDestination = this.moveDestBunker.GetCoverPosition();
		this.moveStartPoint = this.controller.gameObject.transform.position;
		// Forces one hand for the move; OnPostMoveEnd picks the final hand from the bunker's side.
		this.controller.MyWeaponManager.SwitchHand(true);
		this.controller.MyAnimator.SetBool("IsSwitchBunker", true);
		Vector3 toDestination = this.moveDestination - this.controller.gameObject.transform.position;
		if (toDestination != Vector3.zero)
		{
			Quaternion quaternion = Quaternion.LookRotation(toDestination);
			this.moveDesiredYaw = quaternion.eulerAngles.y;
			this.moveNowYaw = this.controller.gameObject.transform.eulerAngles.y;
			this.moveDesiredYaw = FMathTools.NormalAngel(this.moveDesiredYaw);
			if (this.moveDesiredYaw > this.moveNowYaw)
			{
				if (this.moveDesiredYaw - this.moveNowYaw > 180f)
				{
					this.moveDesiredYaw -= 360f;
				}
			}
			else if (this.moveDesiredYaw - this.moveNowYaw < -180f)
			{
				this.moveDesiredYaw += 360f;
			}
		}
	}

	/// <summary>
	/// Steps yaw toward the target at preMoveRotateSpeed and clamps on overshoot, which ends the
	/// phase. At 360 deg/s and a 0.02 s frame, a 20-degree turn takes 7.2 + 7.2 and then a clamped
	/// third frame. When the two yaws are already equal, the else branch clamps at once and the
	/// phase ends that frame.
	/// </summary>
	private void UpdatePreMove()
	{
		bool turnDone = false;
		float yaw = this.moveNowYaw;
		if (this.moveDesiredYaw - yaw > 0f)
		{
			yaw += this.preMoveRotateSpeed * Time.deltaTime;
			if (yaw > this.moveDesiredYaw)
			{
				yaw = this.moveDesiredYaw;
				turnDone = true;
			}
		}
		else
		{
			yaw -= this.preMoveRotateSpeed * Time.deltaTime;
			if (yaw < this.moveDesiredYaw)
			{
				yaw = this.moveDesiredYaw;
				turnDone = true;
			}
		}
		this.moveNowYaw = yaw;
		Vector3 eulerAngles = this.controller.gameObject.transform.eulerAngles;
		eulerAngles.y = this.moveNowYaw;
		this.controller.gameObject.transform.eulerAngles = eulerAngles;
		if (turnDone)
		{
			this.OnPreMoveEnd();
		}
	}

	private void OnPreMoveEnd()
	{
		this.curMoveState = FMover.MoveState.MoveState_Moving;
		// The direction is captured once, so the move follows a straight line without re-aiming.
		this.moveDirection = (this.moveDestination - this.controller.gameObject.transform.position).normalized;
		FPlayerController fPlayerController = this.controller as FPlayerController;
		if (fPlayerController != null)
		{
			fPlayerController.SendPlayerEventToAI(EPlayerEvent.EPlayerEvent_MoveStart);
		}
	}

	/// <summary>
	/// Advances one frame along moveDirection, may start the slide, then either snaps to the
	/// destination or drops the new position onto the floor.
	/// </summary>
	private void UpdateMove()
	{
		Vector3 velocity = this.moveDirection * this.moveSpeed;
		Vector3 nextPosition = this.controller.gameObject.transform.position + velocity * Time.deltaTime;
		Vector3 toDestination = nextPosition - this.moveDestination;
		// Height is ignored, so only horizontal distance decides the slide; e.g. moveSpeed 2 and
		// slideDuration 0.5 start the slide when under 1 unit remains. The slideType check keeps
		// it from starting twice.
		toDestination.y = 0f;
		if (toDestination.magnitude < this.moveSpeed * this.slideDuration && this.slideType < 0)
		{
			this.OnBeginSlide();
		}
		// Arrival compares 3D distance from the start with the full path length, so overshooting
		// snaps exactly onto the destination; with a path of 5 and a travel of 5.03 the position
		// becomes the destination.
		float pathLength = (this.moveDestination - this.moveStartPoint).magnitude;
		Vector3 travelled = nextPosition - this.moveStartPoint;
		if (travelled.magnitude >= pathLength)
		{
			this.controller.gameObject.transform.position = this.moveDestination;
			this.OnMoveEnd();
		}
		else
		{
			// The floor snap changes only the stored position; the arrival test above used the
			// unsnapped nextPosition.
			this.DropToSurface(ref nextPosition);
			this.controller.gameObject.transform.position = nextPosition;
		}
	}

	/// <summary>
	/// Casts from 3 units above the point straight down for 6 units against the "Floor" layer only,
	/// so a surface from 3 above to 3 below is found; on a miss the input position is restored
	/// unchanged.
	/// </summary>
	public void DropToSurface(ref Vector3 testPosition)
	{
		Vector3 originalPosition = testPosition;
		testPosition += Vector3.up * 3f;
		Ray ray = new Ray();
		ray.origin = testPosition;
		ray.direction = Vector3.down;
		RaycastHit raycastHit;
		LayerMask mask = 1 << LayerMask.NameToLayer("Floor");
		if (Physics.Raycast(ray, out raycastHit, 6f, mask))
		{
			testPosition = raycastHit.point;
		}
		else
		{
			testPosition = originalPosition;
		}
	}

	/// <summary>
	/// Starts the slide animation and picks slideType. In PVP, weaponType 2 gives 0 and any other
	/// gives 1. Otherwise Random.Range(0, 10) returns 0–9, so 8 or 9 (a 20% chance) gives 1.
	/// </summary>
	private void OnBeginSlide()
	{
		if (this.controller.MyPawn != null)
		{
			this.controller.MyPawn.PlayerCoverSound(true);
		}
		this.controller.MyAnimator.SetBool("IsSwitchBunker", false);
		this.slideDir = this.GetSlideDir();
		this.controller.MyAnimator.SetInteger("SlideDir", this.slideDir);
		if (FGlobalMiscData.Instance.IsPVPMode())
		{
			this.slideType = ((this.controller.MyWeaponManager.currentWeapon.weaponType != 2) ? 1 : 0);
		}
		else
		{
			this.slideType = ((UnityEngine.Random.Range(0, 10) >= 8) ? 1 : 0);
		}
		this.controller.MyAnimator.SetBool("IsStandUp", false);
		this.controller.MyAnimator.SetInteger("SlideType", this.slideType);
		FPlayerController fPlayerController = this.controller as FPlayerController;
		if (fPlayerController != null)
		{
			// ResetBunker is called both here and again in OnMoveEnd.
			fPlayerController.ResetBunker();
		}
	}

	/// <summary>
	/// Reads the move direction from whichever controller type is present; for any other type it
	/// logs an error and returns 0.
	/// </summary>
	private int GetSlideDir()
	{
		FPlayerController fPlayerController = this.controller as FPlayerController;
		if (fPlayerController != null)
		{
			return (int)fPlayerController.CurBunkerMoveDir;
		}
		FSimulateController fSimulateController = this.controller as FSimulateController;
		if (fSimulateController != null)
		{
			return (int)fSimulateController.CurBunkerMoveDir;
		}
		FOfflinePlayerAIController fOfflinePlayerAIController = this.controller as FOfflinePlayerAIController;
		if (fOfflinePlayerAIController != null)
		{
			return (int)fOfflinePlayerAIController.CurMoveDir;
		}
		FDebug.LogError("GetSlideDir Failed!");
		FDebug.LogError("Invalid controller=" + this.controller);
		return 0;
	}

	/// <summary>
	/// Clears the slide so IsSliding is false during the final turn, then unwraps the bunker's
	/// PlayerYaw against the current yaw just as OnPreMoveBegin does.
	/// </summary>
	private void OnMoveEnd()
	{
		this.curMoveState = FMover.MoveState.MoveState_PostMoving;
		this.slideType = -1;
		this.slideDir = 2;
		this.controller.MyAnimator.SetBool("IsStandUp", false);
		this.controller.MyAnimator.SetInteger("SlideDir", this.slideDir);
		this.moveDesiredYaw = this.moveDestBunker.PlayerYaw;
		this.moveNowYaw = this.controller.gameObject.transform.eulerAngles.y;
		this.moveDesiredYaw = FMathTools.NormalAngel(this.moveDesiredYaw);
		if (this.moveDesiredYaw > this.moveNowYaw)
		{
			if (this.moveDesiredYaw - this.moveNowYaw > 180f)
			{
				this.moveDesiredYaw -= 360f;
			}
		}
		else if (this.moveDesiredYaw - this.moveNowYaw < -180f)
		{
			this.moveDesiredYaw += 360f;
		}
		FPlayerController fPlayerController = this.controller as FPlayerController;
		if (fPlayerController != null)
		{
			fPlayerController.ResetBunker();
		}
	}

	/// <summary>
	/// Same stepping and clamping as UpdatePreMove, but at postMoveRotateSpeed; when it finishes,
	/// the move is complete.
	/// </summary>
	private void UpdatePostMove()
	{
		bool turnDone = false;
		float yaw = this.moveNowYaw;
		if (this.moveDesiredYaw - yaw > 0f)
		{
			yaw += this.postMoveRotateSpeed * Time.deltaTime;
			if (yaw > this.moveDesiredYaw)
			{
				yaw = this.moveDesiredYaw;
				turnDone = true;
			}
		}
		else
		{
			yaw -= this.postMoveRotateSpeed * Time.deltaTime;
			if (yaw < this.moveDesiredYaw)
			{
				yaw = this.moveDesiredYaw;
				turnDone = true;
			}
		}
		this.moveNowYaw = yaw;
		this.controller.gameObject.transform.eulerAngles = new Vector3(this.controller.gameObject.transform.eulerAngles.x, yaw, this.controller.gameObject.transform.eulerAngles.z);
		if (turnDone)
		{
			this.OnPostMoveEnd();
		}
	}

	/// <summary>
	/// Ends the move: returns to unmoving, fires the asynchronous move-end event, then sets the
	/// hand by bunker side (left gives true, right gives false, and any other side keeps the
	/// current hand) before notifying the player controller.
	/// </summary>
	private void OnPostMoveEnd()
	{
		this.controller.MyAnimator.SetBool("IsSwitchBunker", false);
		this.slideDir = 2;
		this.controller.MyAnimator.SetInteger("SlideDir", this.slideDir);
		this.curMoveState = FMover.MoveState.MoveState_UnMoving;
		FGameRoot.rootEventDispatcher.FireAsynchorEvent(GameLogicEventDefs.PLAYER_STATE_MOVE_End, null, null);
		if (this.moveDestBunker.BunkerSideType == (int)FBunker.SideType.SideType_Left)
		{
			this.controller.MyWeaponManager.SwitchHand(true);
		}
		else if (this.moveDestBunker.BunkerSideType == (int)FBunker.SideType.SideType_Right)
		{
			this.controller.MyWeaponManager.SwitchHand(false);
		}
		FPlayerController fPlayerController = this.controller as FPlayerController;
		if (fPlayerController != null)
		{
			fPlayerController.SendPlayerEventToAI(EPlayerEvent.EPlayerEvent_MoveEnd);
			fPlayerController.OnPlayerMoveEndInBunker(this.moveDestBunker);
			fPlayerController.IsBunkerMoving = false;
			fPlayerController.RefreshBunkerButtonVisbile();
		}
	}

	public bool IsPreMove()
	{
		return this.curMoveState == FMover.MoveState.MoveState_PreMoving;
	}

	public bool IsPostMove()
	{
		return this.curMoveState == FMover.MoveState.MoveState_PostMoving;
	}

	/// <summary>
	/// The same threshold that UpdateMove uses to start the slide.
	/// </summary>
	public float GetSliderDis()
	{
		return this.moveSpeed * this.slideDuration;
	}
}
