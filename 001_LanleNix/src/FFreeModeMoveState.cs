/*
 * Free-mode path following, registered under PlayerState_Move. Entering turns the animator's
 * IsFindPath flag on; leaving turns it off and raises IsStandUp. Both steps are skipped when the
 * controller or animator is missing.
 */
using UnityEngine;
using UnityEngine.UI;

public class FFreeModeMoveState : FState
{

    public FFreeModeMoveState() : base()
    {

    }

    override public void Init()
    {
        base.Init();

        playerState = FPlayerController.EPlayerState.PlayerState_Move;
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
        // The Animator is tested by Unity's object truth check, which is also false for a
        // destroyed component.
        if (playerController.MyAnimator)
        {
            playerController.MyAnimator.SetBool("IsFindPath", true);
        }
    }

    override public void Stop()
    {
        if (playerController == null)
            return;

        if (playerController.MyAnimator)
        {
            // IsStandUp is set as a bool here, as in other states.
            playerController.MyAnimator.SetBool("IsStandUp", true);
            playerController.MyAnimator.SetBool("IsFindPath", false);
        }
    }

}
