/*
 * Handles the player's upright stance once standing up has finished. On Start it sets the standing
 * crosshair, the animator flag and the controller height, tells the AI and the dispatcher that
 * hiding has ended, and turns aiming on only for a sniper that isn't reloading outside skill
 * state. While active, AIMING_BUTTON_DOWN can only switch aiming off. Each Update may request a
 * change to crouching. Init attaches the event listener and UnInit detaches it, so the two must be
 * paired.
 */
using UnityEngine;


//站立状态--玩家站起来完成之后进入本状态直到玩家起身
public class FStandState : FState, IEventListener
{
    /// <summary>
    /// Last value accepted by SetAiming; Start resets it before choosing a new one, and calls made
    /// while driving leave it unchanged.
    /// </summary>
    private bool isAiming = false;
    private uint[] eventKeyArray = new uint[] { FEventDefine.AIMING_BUTTON_DOWN };
    #region IEventListener
    public virtual void AttachEvent()
    {
        for (int i = 0; i < eventKeyArray.Length; i++)
        {
            FGameRoot.rootEventDispatcher.AttachListenerNext(this, eventKeyArray[i]);
        }
    }
    public virtual void DetachEvent()
    {
        for (int i = 0; i < eventKeyArray.Length; i++)
        {
            FGameRoot.rootEventDispatcher.DetachListenerNow(this, eventKeyArray[i]);
        }
    }

    #endregion

    public override void Init()
    {
        base.Init();

        playerState = FPlayerController.EPlayerState.PlayerState_Stand;

        AttachEvent();
    }

    public override void UnInit()
    {
        DetachEvent();
    }

    public override bool CheckState()
    {
        return true;
    }

    #region IEventListener
    public virtual bool OnFireEvent(uint key, object param1, object param2)
    {
        // An inactive state returns false so the event is ignored; an active one returns true for
        // every key.
        if (isActive == false)
        {
            return false;
        }
        
        switch (key)
        {
            case FEventDefine.AIMING_BUTTON_DOWN:
                if (playerController.MyWeaponManager != null)
                {
                    if (playerController.MyWeaponManager.currentWeapon != null)
                    {
                        // The button only switches aiming off here, when the weapon is reloading
                        // or is not a sniper; a sniper that is not reloading leaves aiming as it
                        // was.
                        if (playerController.MyWeaponManager.currentWeapon.Reloading || !(playerController.MyWeaponManager.currentWeapon is FWeapon_Sniper))
                        {
                            SetAiming(false);
                        }
                    }
                }
                // Runs even without a weapon manager or weapon, because SetCrosshair handles those
                // cases itself.
                SetCrosshair(FPlayerController.EPlayerState.PlayerState_Stand);
                break;
            default:
                break;
        }

        return true;
    }

    public virtual int GetListenerPriority(uint eventKey)
    {
        return 0;
    }

    #endregion

    public override void Start()
    {
        SetCrosshair(FPlayerController.EPlayerState.PlayerState_Stand);

        isAiming = false;

        playerController.MyAnimator.SetBool("IsStandUp", true);
        
        playerController.RefreshCharactorControllerHeight(false);

        playerController.SendPlayerEventToAI(EPlayerEvent.EPlayerEvent_Stand);

        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.PLAYER_HIDE_END, null, null);

        // Aiming starts on only outside skill state with a sniper that is not reloading; every
        // other case sets it off, which also restores the stand-up sensitivity and FOV.
        if (playerController.MyWeaponManager.IsInSkillState() == false)
        {
            if (playerController.MyWeaponManager.currentWeapon != null && playerController.MyWeaponManager.currentWeapon is FWeapon_Sniper && playerController.MyWeaponManager.currentWeapon.Reloading == false)
            {
                SetAiming(true);
            }
            else
            {
                SetAiming(false);
            }
        }
        else
        {
            SetAiming(false);
        }
    }

    #region Aiming
    /// <summary>
    /// While driving, the call is ignored, so neither isAiming nor the camera changes. Otherwise it
    /// switches sensitivity and FOV between the aim set and the stand-up set and fires a
    /// synchronous PLAYER_AIMING_EVENT stamped with Time.time.
    /// </summary>
    public void SetAiming(bool newAiming)
    {
        if (playerController.IsDriving() == true)
        {
            return;
        }

        isAiming = newAiming;

        if (newAiming == true)
        {
            playerController.CameraController.SensitivityX = playerController.CameraController.AimSensitivityX;
            playerController.CameraController.SensitivityY = playerController.CameraController.AimSensitivityY;

            playerController.CameraController.ChangeFOV(playerController.CameraController.AimFOV);

            FGameRoot.rootEventDispatcher.FireSynchorEvent(GameLogicEventDefs.PLAYER_AIMING_EVENT, new PlayerAimingEvent(true, Time.time), null);
        }
        else
        {
            playerController.CameraController.SensitivityX = playerController.CameraController.StandUpSensitivityX;
            playerController.CameraController.SensitivityY = playerController.CameraController.StandUpSensitivityY;

            playerController.CameraController.ChangeFOV(playerController.CameraController.GetStandUpFov());

            FGameRoot.rootEventDispatcher.FireSynchorEvent(GameLogicEventDefs.PLAYER_AIMING_EVENT, new PlayerAimingEvent(false, Time.time), null);
        }
    }

    public bool GetAiming()
    {
        return isAiming;
    }
    #endregion

    /// <summary>
    /// Does nothing once the game has ended. With auto-crouch on and a weapon that reports
    /// IsShouldCrouch, it fires an asynchronous change to crouching on each Update while those
    /// conditions hold.
    /// </summary>
    public override void Update()
    {
        if (playerController.gameEnd)
            return;

        if (playerController.GameManager != null)
        {
            if (playerController.GameManager.bEnableAutoCrouch && playerController.MyWeaponManager != null && playerController.MyWeaponManager.currentWeapon != null
                    && playerController.MyWeaponManager.currentWeapon.IsShouldCrouch())
            {
                FGameRoot.rootEventDispatcher.FireAsynchorEvent(GameLogicEventDefs.PLAYER_CHANGE_STATE_EVENT, new PlayerChangeStateEvent(FPlayerController.EPlayerState.PlayerState_Crouching), null);
            }
        }
    }

    public override void Stop()
    {
    }
}
