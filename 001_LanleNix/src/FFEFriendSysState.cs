/*
 * Runs the friend system view as a front-end state. Entering shows the friend system panel at its
 * local origin along with the top-left bar; exiting hides that panel, the top-left bar and the
 * chat panel, each only if present.
 */
using UnityEngine;
using protocol;
/// <summary>
/// 好友状态
/// </summary>
public class FFEFriendSysState : FFEStateBase
{
    public FFEFriendSysState()
    {

    }

    public override bool OnEnter()
    {
		
        // Only the HUD singleton is checked here; FriendSysPanel and leftTopPanel are then used
        // without their own null checks.
        if (null == FFrontEndHUD.Instance)
        {
            FDebug.LogError("FFEFriendSysState OnEnter");
            return false;
        }

        FFrontEndHUD.Instance.FriendSysPanel.transform.localPosition = Vector3.zero;

        FFrontEndHUD.Instance.FriendSysPanel.gameObject.SetActive(true);
        FFrontEndHUD.Instance.leftTopPanel.SetActiveState(true);

        return true;
    }

    public override void OnExit()
    {
        if (null == FFrontEndHUD.Instance)
        {
            FDebug.LogError("FFEFriendSysState OnExit");
            return;
        }

        if (FFrontEndHUD.Instance._friendSysPanel)
        {
            FFrontEndHUD.Instance._friendSysPanel.gameObject.SetActive(false);
        }

        if (FFrontEndHUD.Instance._leftTopPanel)
        {
            FFrontEndHUD.Instance._leftTopPanel.SetActiveState(false);
        }

        if (FFrontEndHUD.Instance._chatPanel)
        {
            FFrontEndHUD.Instance._chatPanel.Hide();
        }

    }
}
