/*
 * Timed free-move crouch transition, registered under PlayerState_Crouching. Start records the
 * start time, plays the crouch animation for the current move behavior, swaps the bullet trace
 * and, in PVP mode, sends a crouch action. Each Update refreshes the soldier position and, once
 * standUpNeedTime has passed, calls Stop once, which asks asynchronously for PlayerState_Min.
 */
using UnityEngine;
using UnityEngine.UI;
using protocol;

public class FFreeMoveCrouchingState : FState
{
    private float crouchingStartTime = 0.0F;    //!Should always be reset at the end of Crouche

    public FFreeMoveCrouchingState()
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
        return true;
    }

    override public void Start()
    {
        // The start time is recorded before the null check, so the timer is armed even when Start
        // returns early.
        crouchingStartTime = Time.time;

        if (playerController == null)
            return;

        curMoveBehavior = playerController.MoveBehavior;

        playerController.DoCharacterAnimationCrouch(curMoveBehavior != MoveState.Non);
        //蹲下走动换走弹道
        playerController.ChangeWeaponBulleTrace();


        //PVP模式下蹲下信息发送
        if (FGlobalMiscData.Instance.IsPVPMode() && playerController != null && playerController.actionSender != null)
        {
            playerController.actionSender.SendCrouch();
        }

    }

    override public void Update()
    {
        if (playerController == null)
            return;
        // Unlike FCrouchingState, this Update has no suspend check, so the timer keeps running
        // while suspended.
        if (Time.time - crouchingStartTime > playerController.standUpNeedTime)
        {
            // Infinity makes the elapsed time negative infinity afterwards, so the transition is
            // requested once.
            crouchingStartTime = Mathf.Infinity;
            Stop();
        }
        playerController.UpdateSoilderPos();
    }

    override public void Stop()
    {
        FGameRoot.rootEventDispatcher.FireAsynchorEvent(GameLogicEventDefs.PLAYER_CHANGE_STATE_EVENT, new PlayerChangeStateEvent(FPlayerController.EPlayerState.PlayerState_Min));
    }

    protected override void CheckMoveBehaviorChange()
    {

        //动画走路，跑的切换，仅仅影响加速度，走路和跑步蹲下的加速度有区别
        if (playerController == null)
            return;

        if (curMoveBehavior == playerController.MoveBehavior)
            return;

        curMoveBehavior = playerController.MoveBehavior;

        FDebug.Log("[FFreeMoveCrouchingState]::CheckMoveBehaviorChange curMoveBehavior = " + curMoveBehavior);
        bool needChange = false;
        if (curMoveBehavior != MoveState.Non)
        {
            needChange = true;
        }
        playerController.DoCharacterAnimationCrouch(needChange);
        //蹲下走动换走弹道
        playerController.ChangeWeaponBulleTrace();
    }
}
