/*
 * Timed free-move stand-up transition, registered under PlayerState_Standing. Start records the
 * start time, sets the standing crosshair, plays the stand animation for the current move
 * behavior, swaps the bullet trace, applies the stand-up mouse sensitivity and sends a stand-up
 * action with the facing direction. Each unsuspended Update refreshes the soldier position. After
 * standUpNeedTime it first fires EEvent_StandingUp synchronously, then Stop asks asynchronously
 * for PlayerState_Stand.
 */
using System;
using UnityEngine;
using protocol;

public class FFreeMoveStandingState : FState, IEventListener
{
    private float standingStartTime;    //!Should always be reset at the end of Standing

    private uint[] eventKeyArray = { FEventDefine.EEvent_FireButtonClick };

    public FFreeMoveStandingState()
        : base()
    {

    }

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
    override public void Init()
    {
        base.Init();

        playerState = FPlayerController.EPlayerState.PlayerState_Standing;
    }

    override public void UnInit()
    {

    }

    override public bool CheckState()
    {
        return true;
    }

    //事件响应
    public virtual bool OnFireEvent(uint key, System.Object param1, System.Object param2)
    {
        return true;
    }

    //监听顺序
    public virtual int GetListenerPriority(uint eventKey)
    {
        return (int)EventPriorityOuter.EEventPriority_FPSCOMPONENT;
    }

    override public void Start()
    {
        // Timing and the crosshair are set before the null check, so both happen even without a
        // controller.
        standingStartTime = Time.time;

        //站起来准星变淡
        SetCrosshair(FPlayerController.EPlayerState.PlayerState_Standing);

        if (playerController == null)
            return;

        curMoveBehavior = playerController.MoveBehavior;

        playerController.DoCharacterAnimationStand(curMoveBehavior != MoveState.Non);
        //站起来换走弹道
        playerController.ChangeWeaponBulleTrace();

        //重置一下灵敏度
        playerController.CameraController.SensitivityX = playerController.CameraController.StandUpSensitivityX;
        playerController.CameraController.SensitivityY = playerController.CameraController.StandUpSensitivityY;

        if (playerController.actionSender != null)
        {
            // The direction sent is the face rotation applied to world forward, a unit vector
            // rather than an angle.
            playerController.actionSender.SendStandUp(playerController.GetFaceRotation() * Vector3.forward);
        }
    }

    override public void Update()
    {
        if (playerController == null)
            return;

        if (IsSuspend())
            return;

        // Example: with standUpNeedTime 0.3, a Start at 10.0 s triggers on the first frame after
        // 10.3 s. The start time then becomes infinity, so the event and Stop fire only once.
        if (Time.time - standingStartTime > playerController.standUpNeedTime)
        {
            FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.EEvent_StandingUp);
            standingStartTime = Mathf.Infinity;
            Stop();
        }

        playerController.UpdateSoilderPos();
    }

    override public void Stop()
    {
        FGameRoot.rootEventDispatcher.FireAsynchorEvent(GameLogicEventDefs.PLAYER_CHANGE_STATE_EVENT, new PlayerChangeStateEvent(FPlayerController.EPlayerState.PlayerState_Stand));

    }
}
