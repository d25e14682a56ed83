/*
 * Base class for the player states. Init binds a state to the FPlayerController singleton and has
 * to run before any method that uses playerController. Subclasses override Start, Update and Stop,
 * read isActive set through SetActive, and check IsSuspend to pause their updates. SetCrosshair
 * picks the HUD crosshair from the vehicle, free-move mode, the state and the current weapon.
 */
using UnityEngine;

public class FState
{
    protected MoveState curMoveBehavior;

    [HideInInspector]
    protected FPlayerController playerController;
    [HideInInspector]
    protected FPlayerController.EPlayerState playerState;
    [HideInInspector]
    protected bool isActive;

    // suspend the playerContoller's update
    [HideInInspector]
    protected bool isSuspend;

    public virtual void Init()
    {
        playerController = FPlayerController.Instance;
    }

    public virtual void UnInit()
    {

    }

    public virtual bool CheckState()
    {
        return true;
    }

    public virtual void Suspend()
    {
        isSuspend = true;
    }

    public virtual void Resume()
    {
        isSuspend = false;
    }

    /// <summary>
    /// FStandingState.Update checks this to freeze its tween.
    /// </summary>
    public virtual bool IsSuspend()
    {
        return isSuspend;
    }

    public void SetActive(bool activeState)
    {
        isActive = activeState;
    }

    /// <summary>
    /// Returns early without a controller or weapon manager. In a vehicle, the vehicle checks its
    /// own crosshair and nothing else runs. In free-move mode, index 3 is applied unless a sniper
    /// is aiming, in which case the crosshair is left as it is. Otherwise Stand and Standing use
    /// the weapon's crosshairIndex, forced to 0 for a sniper in skill state; other states, or no
    /// weapon, show the default crosshair.
    /// </summary>
    public void SetCrosshair(FPlayerController.EPlayerState curPlayerState)
    {
        if (playerController == null)
        {
            return;
        }

        if (playerController.MyWeaponManager == null)
        {
            return;
        }

        if (playerController.DrivenVehicle != null)
        {
            //战车状态下，采用的十字线不为Null
            playerController.DrivenVehicle.CheckCrosshair(playerController.MyHUD);
            return;
        }

        // The vehicle branch runs before this check, so it works even when the HUD has no
        // crosshair manager.
        if (playerController.MyHUD.crosshairMgr == null)
        {
            return;
        }

        var curWeapon = playerController.MyWeaponManager.currentWeapon;

        if (FGlobalMiscData.Instance.isFreeMoveMode == true)
        {
            if (!(curWeapon is FWeapon_Sniper) || playerController.playerAiming == false)
                playerController.MyHUD.crosshairMgr.ChangeCrosshair(playerController.MyWeaponManager.currentWeapon, 3);
        }
        else
        {
            if (curPlayerState == FPlayerController.EPlayerState.PlayerState_Standing || curPlayerState == FPlayerController.EPlayerState.PlayerState_Stand)
            {
                if (playerController.MyWeaponManager.currentWeapon != null)
                {
                    int crosshairIndex = playerController.MyWeaponManager.currentWeapon.crosshairIndex;
                    if (playerController.MyWeaponManager.IsInSkillState() == true)
                    {
                        if (curWeapon is FWeapon_Sniper)
                        {
                            crosshairIndex = 0;
                        }
                    }

                    playerController.MyHUD.crosshairMgr.ChangeCrosshair(playerController.MyWeaponManager.currentWeapon, crosshairIndex);
                }
                else
                {
                    playerController.MyHUD.crosshairMgr.SetDefaultCrosshairVisible(true);
                }
            }
            else
            {
                playerController.MyHUD.crosshairMgr.SetDefaultCrosshairVisible(true);
            }
        }
    }

    public virtual void Start()
    {

    }

    public virtual void Update()
    {

    }

    public virtual void Stop()
    {

    }

    public virtual FPlayerController.EPlayerState GetState()
    {
        return playerState;
    }

    protected virtual void CheckMoveBehaviorChange()
    {
    }
}
