/*
 * Trigger that swaps the active camera and then sets UI visibility from isShowUI. A null
 * disableCamera or activeCamera stands for the player camera, which is reinitialised with a crouch
 * when re-enabled.
 */
using UnityEngine;

public class Trigger_SwitchCamera : TriggerBase
{
    public Camera disableCamera;
    public Camera activeCamera;
    public bool isShowUI = true;

    public override bool OnTrigger (GameObject receiver, GameObject sender)
    {
        if (null == disableCamera)
        {
            if (null != FPlayerController.Instance && null != FPlayerController.Instance.CameraObject)
            {
                FPlayerController.Instance.CameraObject.SetActive(false);
            }
        }
        else
        {
            disableCamera.gameObject.SetActive(false);
        }

        // Disabling runs first, so with both fields null the player camera is switched off and
        // then back on, ending active and freshly initialised.
        if (null == activeCamera)
        {
            if (null != FPlayerController.Instance && null != FPlayerController.Instance.CameraObject)
            {
                FPlayerController.Instance.CameraObject.SetActive(true);
                FPlayerController.Instance.Crouch();
                FPlayerController.Instance.CameraController.InitCamera();
            }
        }
        else
        {
            activeCamera.gameObject.SetActive(true);
        }

        FGameRoot.rootEventDispatcher.FireAsynchorEvent(GameLogicEventDefs.PLAYER_SHOW_UI, new PlayerShowUIEvent(isShowUI), null);
        return true;
    }
}
