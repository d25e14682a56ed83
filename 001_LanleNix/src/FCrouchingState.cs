/*
 * Runs the timed turn into cover. Start records the start time, fires a not-aiming event, restores
 * sensitivity and field of view, and plans a turn from the current pitch and yaw to level pitch
 * and the bunker's yaw, spread over standUpNeedTime seconds. Each unsuspended Update steps both
 * angles, writes them to the player transform and recomputes the camera. Once that time has passed
 * it calls Stop once, which asks asynchronously for the PlayerState_Min state.
 */
using UnityEngine;
using UnityEngine.UI;

public class FCrouchingState : FState
{
    [HideInInspector]
    private float crouchingStartTime = 0.0F;    //!Should always be reset at the end of Crouche

    private float curPlayerPitch = 0.0f;
    private float curPlayerYaw = 0.0f;

    private float desiredPitch = 0.0f;
    private float desiredYaw = 0.0f;

    private float pitchStep = 0.0f;
    private float yawStep = 0.0f;


    public FCrouchingState()
        : base()
    {

    }

    override public void Init()
    {
        base.Init();

        playerState = FPlayerController.EPlayerState.PlayerState_Crouching;
    }

    override public void UnInit()
    {

    }

    override public bool CheckState()
    {
        if (playerController.DrivenVehicle != null)
            return false;

        if (playerController.MyWeaponManager.IsCanToggleCrouch() == false)
            return false;

        return true;
    }

    override public void Start()
    {
        crouchingStartTime = Time.time;

        //安全起见再设一次
        playerController.MyAnimator.SetBool("IsStandUp", false);

        SetCrosshair(FPlayerController.EPlayerState.PlayerState_Crouching);

        FGameRoot.rootEventDispatcher.FireSynchorEvent(GameLogicEventDefs.PLAYER_AIMING_EVENT, new PlayerAimingEvent(false, Time.time));

        //Stand up from aiming need reset mouse sensitivity
        playerController.CameraController.SensitivityX = playerController.CameraController.DefaultSensitivityX;
        playerController.CameraController.SensitivityY = playerController.CameraController.DefaultSensitivityY;

        playerController.CameraController.ChangeFOV(playerController.CameraController.DefaultFOV);

        // eulerAngles.x comes back in 0 to 360. Folding it to -180..180 makes a slight upward look
        // move toward 0 the short way: 350 becomes -10, which gives pitchStep 10 / 0.3 ≈ 33
        // degrees per second.
        curPlayerPitch = playerController.gameObject.transform.eulerAngles.x;
        //角度修正
        if (curPlayerPitch > 180)
            curPlayerPitch -= 360;

        curPlayerYaw = playerController.gameObject.transform.eulerAngles.y;
        curPlayerYaw = FMathTools.NormalAngel(curPlayerYaw);

        desiredPitch = 0.0f;
        desiredYaw = playerController.CurBunker.PlayerYaw;
        desiredYaw = FMathTools.NormalAngel(desiredYaw);

        // Side type 0 unwraps the target upward until it is not below the current yaw, so the turn
        // is positive; other sides unwrap it downward for a negative turn. Example for side 0:
        // current 170 and target -170 make the target 190, so yawStep is 20 / 0.3 ≈ 67 degrees per
        // second. Differences of 1 degree or less are left as they are.
        if (playerController.GetNowBunker().BunkerSideType == 0)
        {
            if (Mathf.Abs(desiredYaw - curPlayerYaw) > 1)
            {
                while (desiredYaw < curPlayerYaw)
                    desiredYaw += 360;
            }
        }
        else
        {
            if (Mathf.Abs(desiredYaw - curPlayerYaw) > 1)
            {
                while (desiredYaw > curPlayerYaw)
                    desiredYaw -= 360;
            }
        }

        //在并不会引起问题的情况下，保证除数不为0
        if (Mathf.Abs(playerController.standUpNeedTime) < 0.001f)
            playerController.standUpNeedTime = 0.3f;

        // Steps are rates in degrees per second, multiplied by Time.deltaTime in Update, so both
        // angles reach their targets after about standUpNeedTime.
        pitchStep = (desiredPitch - curPlayerPitch) / playerController.standUpNeedTime;
        yawStep = (desiredYaw - curPlayerYaw) / playerController.standUpNeedTime;

        //TDM模式起身的时候把信息发出去
        if (FGlobalMiscData.Instance.IsTeamGame() && playerController != null && playerController.actionSender != null)
        {
            playerController.actionSender.SendCrouch();
        }

        //通知（我）起身
        if (playerController != null)
        {
            FGameManager.Instance.DesertStar.OnPlayerCrouch();
        }

    }

    override public void Update()
    {
        if (IsSuspend())
            return;

        //pitch洗白完成
        if (Mathf.Abs(pitchStep * Time.deltaTime) > Mathf.Abs(desiredPitch - curPlayerPitch))
        {
            // Snapping to the target when this frame's step would pass it keeps the angle from
            // overshooting.
            curPlayerPitch = desiredPitch;
        }
        else
        {
            curPlayerPitch = curPlayerPitch + pitchStep * Time.deltaTime;
        }

        //yaw旋转结束
        if (Mathf.Abs(yawStep * Time.deltaTime) > Mathf.Abs(desiredYaw - curPlayerYaw))
        {
            curPlayerYaw = desiredYaw;
        }
        else
        {
            curPlayerYaw = curPlayerYaw + yawStep * Time.deltaTime;
        }

        playerController.gameObject.transform.eulerAngles = new Vector3(curPlayerPitch, curPlayerYaw, 0);

        // Setting the start time to infinity makes the elapsed difference negative infinity from
        // then on, so Stop fires only once per Start.
        if (Time.time - crouchingStartTime > playerController.standUpNeedTime)
        {
            crouchingStartTime = Mathf.Infinity;
            Stop();
        }

        //Keep player correct toward when camera move
        if (playerController != null)
        {
            playerController.CameraController.CalcCamera(playerController.CameraController.CurCameraRotation.x, playerController.CameraController.CurCameraRotation.y);
        }
    }

    override public void Stop()
    {
        FGameRoot.rootEventDispatcher.FireAsynchorEvent(GameLogicEventDefs.PLAYER_CHANGE_STATE_EVENT,new PlayerChangeStateEvent(FPlayerController.EPlayerState.PlayerState_Min));
    }
}
