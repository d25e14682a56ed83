/*
 * Free-mode crouch, registered under PlayerState_Min. Start caches the controller's move behavior,
 * plays the crouch animation in its moving or still form and swaps the weapon bullet trace. Each
 * Update repeats both calls only when the move behavior has changed since the last check.
 */
using UnityEngine;
using UnityEngine.UI;

public class FFreeModeCrouchState : FState
{

    public FFreeModeCrouchState()
        : base()
    {

    }

    override public void Init()
    {
        base.Init();

        playerState = FPlayerController.EPlayerState.PlayerState_Min;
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
        if (playerController == null)
            return;

        curMoveBehavior = playerController.MoveBehavior;

        //影响加速度，走路和跑步蹲下的加速度有区别
        playerController.DoCharacterAnimationCrouch(curMoveBehavior != MoveState.Non);
        //蹲下站起的时候把缓存的bulleTrace 替换错过去
        playerController.ChangeWeaponBulleTrace();

    }

    override public void Update()
    {

        CheckMoveBehaviorChange();
    }

    override public void Stop()
    {
    }

    protected override void CheckMoveBehaviorChange()
    {

        //动画走路，跑的切换，仅仅影响加速度，走路和跑步蹲下的加速度有区别
        if (playerController == null)
            return;

        // The cached curMoveBehavior makes this a change detector, so the animation and trace are
        // not re-applied every frame.
        if (curMoveBehavior == playerController.MoveBehavior)
            return;

        curMoveBehavior = playerController.MoveBehavior;

        FDebug.Log("[FFreeModeCrouchState]::CheckMoveBehaviorChange curMoveBehavior = " + curMoveBehavior);
        bool needChange = false;
        if (curMoveBehavior != MoveState.Non)
        {
            needChange = true;
        }
        // Any behavior other than MoveState.Non counts as moving.
        playerController.DoCharacterAnimationCrouch(needChange);
        //蹲下走动换走弹道
        playerController.ChangeWeaponBulleTrace();

    }
}
