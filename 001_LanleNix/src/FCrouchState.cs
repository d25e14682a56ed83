/*
 * Registers under PlayerState_Min and acts as the settled crouch state. It can be entered only
 * when no vehicle is driven and the weapon manager allows toggling crouch. On entry it clears the
 * IsStandUp animator flag, sets the crosshair, refreshes the character controller height, restores
 * the default field of view and mouse sensitivity, sends a crouch event to the AI, and ends aiming
 * and firing. Update and Stop do nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class FCrouchState : FState 
{

	public FCrouchState () : base()
	{

	}

	override public void Init ()
	{
		base.Init ();

        playerState = FPlayerController.EPlayerState.PlayerState_Min;
	}

	override public void UnInit ()
	{

	}

	/// <summary>
	/// Both guards must pass: a driven vehicle or a weapon that forbids the toggle rejects the
	/// transition.
	/// </summary>
	override public bool	CheckState ()
	{
        if (playerController.DrivenVehicle != null)
            return false;

        if (playerController.MyWeaponManager.IsCanToggleCrouch() == false)
            return false;

        return true;
	}

	override public void Start ()
	{
        //Start crouching then reset the stand animation bool
        if (playerController.MyAnimator != null)
            playerController.MyAnimator.SetBool("IsStandUp", false);

        SetCrosshair(FPlayerController.EPlayerState.PlayerState_Min);

        //Adjust character controller height after first beginning to stand up
        playerController.RefreshCharactorControllerHeight(true);

		playerController.CameraController.ChangeFOV(playerController.CameraController.DefaultFOV);
		playerController.SendPlayerEventToAI(EPlayerEvent.EPlayerEvent_Crouch);

        //Stand up from aiming need reset mouse sensitivity
        playerController.CameraController.SensitivityX = playerController.CameraController.DefaultSensitivityX;
        playerController.CameraController.SensitivityY = playerController.CameraController.DefaultSensitivityY;

        //如果站起来的时候，正在开枪，需要停止
        if (playerController)
        {
            playerController.playerAiming = false;
            playerController.NotifyStopFire();
        }
    }

	override public void Update()
	{
	    
	}

	override public void Stop ()
	{
	}
}
