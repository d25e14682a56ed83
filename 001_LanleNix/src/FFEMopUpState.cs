/*
 * Entering does nothing and always succeeds; exiting hides the HUD's mopUpPanel if it is set.
 */
using UnityEngine;

// 扫荡状态类
public class FFEMopUpState : FFEStateBase {
    public FFEMopUpState(): base() { }

    override public bool OnEnter() {
        return true;
    }

    override public void OnExit() {
        if (FFrontEndHUD.Instance.mopUpPanel != null) {
            FFrontEndHUD.Instance.mopUpPanel.Hide();
        }
    }
}
