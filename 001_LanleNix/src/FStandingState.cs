/*
 * Drives the stand-up move from cover. Start takes a starting yaw from the bunker and a target
 * pitch and yaw from the camera plus stand-up offsets, winds the target yaw by whole turns so the
 * turn goes the right way for the bunker, and divides each difference by standUpNeedTime into a
 * per-second step. Update moves the player's rotation toward the target without overshoot, and
 * after standUpNeedTime seconds fires PLAYER_HIDE_END and requests the Stand state through Stop.
 * Aiming follows the sniper rule of the stand state, but here AIMING_BUTTON_DOWN can also switch
 * aiming on.
 */
using UnityEngine;

//起身状态--玩家完成起身动作
public class FStandingState : FState, IEventListener
{
    /// <summary>
    /// Time.time when Start ran; set to positive infinity once the move completes, so the
    /// elapsed-time check can never pass again.
    /// </summary>
    float standingStartTime = 0;
    /// <summary>
    /// Rotation written to the player on each Update, starting from the values chosen in Start.
    /// </summary>
    float curPlayerPitch = 0, curPlayerYaw = 0;
    float desiredPitch = 0, desiredYaw = 0;
    /// <summary>
    /// Degrees per second; Update scales them by Time.deltaTime.
    /// </summary>
    float pitchStep = 0, yawStep = 0;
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

        playerState = FPlayerController.EPlayerState.PlayerState_Standing;
    }

    public override void UnInit()
    {
    }

    public override bool CheckState()
    {
        return true;
    }

    #region IEventListener
    public virtual bool OnFireEvent(uint key, object param1, object param2)
    {
        // An inactive state returns false. When active, a sniper that is not reloading switches
        // aiming on and any other weapon switches it off, and the crosshair is set for Stand
        // rather than Standing.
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
                        if (!playerController.MyWeaponManager.currentWeapon.Reloading && playerController.MyWeaponManager.currentWeapon is FWeapon_Sniper)
                        {
                            SetAiming(true);
                        }
                        else
                        {
                            SetAiming(false);
                        }
                    }
                }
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
        standingStartTime = Time.time;

        SetCrosshair(FPlayerController.EPlayerState.PlayerState_Standing);

        playerController.MyAnimator.SetBool("IsStandUp", true);

        playerController.CameraController.SensitivityX = playerController.CameraController.StandUpSensitivityX;
        playerController.CameraController.SensitivityY = playerController.CameraController.StandUpSensitivityY;

        // Pitch always tweens from 0.
        curPlayerPitch = 0;
		
		//策划说yaw恢复到0有问题，所以修改成当前进入掩体时候玩家的值，而不是0
        curPlayerYaw = playerController.CurBunker.PlayerYaw;          
		curPlayerYaw = FMathTools.NormalAngel(curPlayerYaw);

        // eulerAngles.x comes in 0 to 360, so after the offset, values above 180 are moved into
        // the negative range; e.g. 350 plus an offset of 5 gives 355, which becomes -5, so the
        // pitch tweens 5 degrees up from 0 rather than 355 down.
        desiredPitch = playerController.CameraObject.transform.eulerAngles.x;
        desiredPitch += playerController.CameraController.StandUpPitchOffset;
        if (desiredPitch > 180)
        {
            desiredPitch -= 360;
        }

        desiredYaw = playerController.CameraObject.transform.eulerAngles.y;
        desiredYaw += playerController.CameraController.StandUpYawOffset;
        //策划的起身偏移策划说最终值没有进行校验
        desiredYaw = FMathTools.NormalAngel(desiredYaw);

        // The loops below add or subtract whole turns so yaw tweens one way: when sliding left or
        // on a right-side bunker, desiredYaw is raised until it is at least curPlayerYaw; when
        // sliding right or on a left-side bunker, it is lowered until it is at most curPlayerYaw.
        // Gaps of 1 degree or less are left alone.
        if (playerController.IsBunkerMoving == true)
        {
            if (playerController.CurBunkerMoveDir == FPlayerController.MoveDir.MoveDir_Left)          
            {
                //左右横移时这里不使用NormalAngel,原因是desiredYaw的计算存在顺序问题
                if (Mathf.Abs(desiredYaw - curPlayerYaw) > 1)
                {
                    // E.g. curPlayerYaw 350 and desiredYaw 10 gives 370, a 20 degree turn upward
                    // rather than 340 degrees down.
                    while (desiredYaw < curPlayerYaw)
                    {
                        desiredYaw += 360;
                    }
                }
            }
            else
            {
                if (Mathf.Abs(desiredYaw - curPlayerYaw) > 1)
                {
                    while (desiredYaw > curPlayerYaw)
                    {
                        desiredYaw -= 360;
                    }
                }
            }
        }
        else 
        {
            if (playerController.GetNowBunker().BunkerSideType == (int)FBunker.SideType.SideType_Left)
            {
                if (Mathf.Abs(desiredYaw - curPlayerYaw) > 1)
                {
                    while (desiredYaw > curPlayerYaw)
                    {
                        desiredYaw -= 360;
                    }
                }
            }
            else
            {
                if (Mathf.Abs(desiredYaw - curPlayerYaw) > 1)
                {
                    while (desiredYaw < curPlayerYaw)
                    {
                        desiredYaw += 360;
                    }
                }
            }
        }

        // standUpNeedTime is the divisor and must be non-zero; e.g. a 90 degree yaw change over
        // 0.5 seconds gives a step of 180 degrees per second.
        pitchStep = (desiredPitch - curPlayerPitch) / playerController.standUpNeedTime;
        yawStep = (desiredYaw - curPlayerYaw) / playerController.standUpNeedTime;
        
        playerController.CameraController.SensitivityX = playerController.CameraController.StandUpSensitivityX;
        playerController.CameraController.SensitivityY = playerController.CameraController.StandUpSensitivityY;
        // An aiming-off event goes out first, and SetAiming below fires another with the final
        // value.
        FGameRoot.rootEventDispatcher.FireSynchorEvent(GameLogicEventDefs.PLAYER_AIMING_EVENT, new PlayerAimingEvent(false, Time.time), null);

        if (playerController.MyWeaponManager.IsInSkillState() == false)
        {
            // MyWeaponManager.currentWeapon is used with no null check when not in skill state, so
            // a weapon must be equipped when standing up.
            if (!playerController.MyWeaponManager.currentWeapon.Reloading && playerController.MyWeaponManager.currentWeapon is FWeapon_Sniper)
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

        // The stand-up is reported with the camera's forward direction only when an actionSender
        // is set.
        if (playerController.actionSender != null)
            playerController.actionSender.SendStandUp(playerController.CameraController.transform.forward);
    }

    #region Aiming
    /// <summary>
    /// Skipped whenever DrivenVehicle is set; unlike FStandState.SetAiming it keeps no aiming flag.
    /// </summary>
    public void SetAiming(bool newAiming)
    {
        if (playerController.DrivenVehicle != null)
        {
            return;
        }
        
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
    #endregion
    public override void Update()
    {
        // While suspended, the tween freezes and the completion check and camera update are
        // skipped.
        if (IsSuspend())
            return;

        // When the remaining gap is smaller than this frame's step, the value snaps to the target
        // so it never overshoots; e.g. 2 degrees left with a 180 degree-per-second step and a 0.02
        // s frame (3.6 degrees) snaps.
        if (Mathf.Abs(pitchStep * Time.deltaTime) > Mathf.Abs((desiredPitch - curPlayerPitch)))
        {
            curPlayerPitch = desiredPitch;
        }
        else
        {
            curPlayerPitch += pitchStep * Time.deltaTime;
        }

        if (Mathf.Abs(yawStep * Time.deltaTime) > Mathf.Abs((desiredYaw - curPlayerYaw)))
        {
            curPlayerYaw = desiredYaw;
        }
        else
        {
            curPlayerYaw += yawStep * Time.deltaTime;
        }

        // Roll is always 0; pitch and yaw go straight onto the player's world Euler angles.
        playerController.Player.transform.eulerAngles = new Vector3(curPlayerPitch, curPlayerYaw, 0);

        //站起后才能开始解算世界坐标，否则会出错
        if (Time.time - standingStartTime > playerController.standUpNeedTime)
        {
            FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.PLAYER_HIDE_END, null, null);
            // Pushing the start time to infinity makes the elapsed time negative from then on, so
            // HIDE_END and Stop fire once per Start.
            standingStartTime = float.PositiveInfinity;
            Stop();
        }

        if (playerController != null)
        {
            // The camera is recalculated from its current rotation every frame, including the
            // frame the move completes.
            playerController.CameraController.CalcCamera(playerController.CameraController.CurCameraRotation.x, playerController.CameraController.CurCameraRotation.y);
        }
    }

    public override void Stop()
    {
        // Only requests Stand asynchronously; the actual switch happens wherever
        // PLAYER_CHANGE_STATE_EVENT is handled.
        FGameRoot.rootEventDispatcher.FireAsynchorEvent(GameLogicEventDefs.PLAYER_CHANGE_STATE_EVENT, new PlayerChangeStateEvent(FPlayerController.EPlayerState.PlayerState_Stand), null);
    }
}
