/*
 * Free-mode standing, registered under PlayerState_Stand. Init subscribes the state to the
 * fire-button click event and UnInit unsubscribes it, so the two must be paired. Start caches the
 * move behavior, plays the stand animation in its moving or still form, swaps the bullet trace and
 * sets the standing crosshair. Update re-applies the animation and trace only when the move
 * behavior changes.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

//自由行动模式的站立
public class FFreeModeStandState : FState, IEventListener
{

    /// <summary>
    /// Every key in this array is attached and detached together, so adding an event here is enough
    /// to subscribe to it.
    /// </summary>
    private uint[] eventKeyArray = { FEventDefine.EEvent_FireButtonClick };

    public FFreeModeStandState()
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

        playerState = FPlayerController.EPlayerState.PlayerState_Stand;
        AttachEvent();
    }

    override public void UnInit()
    {
        DetachEvent();
    }

    override public bool CheckState()
    {
        return true;
    }

    //事件响应
    public virtual bool OnFireEvent(uint key, System.Object param1, System.Object param2)
    {
        // Returns true for every key and takes no other action.
        return true;
    }

    //监听顺序
    public virtual int GetListenerPriority(uint eventKey)
    {
        // The same priority is given for every key.
        return (int)EventPriorityOuter.EEventPriority_FPSCOMPONENT;
    }

    override public void Start()
    {
        if (playerController == null)
            return;

        curMoveBehavior = playerController.MoveBehavior;
        playerController.DoCharacterAnimationStand(curMoveBehavior != MoveState.Non);
        //站起走动换走弹道
        playerController.ChangeWeaponBulleTrace();

        SetCrosshair(FPlayerController.EPlayerState.PlayerState_Stand);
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

        //动画走路，跑的切换
        if (playerController == null)
            return;

        if (curMoveBehavior == playerController.MoveBehavior)
            return;

        curMoveBehavior = playerController.MoveBehavior;

        // Anything but MoveState.Non selects the moving stand animation.
        bool needChange = false;
        if (curMoveBehavior != MoveState.Non)
        {
            needChange = true;
        }
        playerController.DoCharacterAnimationStand(needChange);
        //站起走动换走弹道
        playerController.ChangeWeaponBulleTrace();

    }
}
