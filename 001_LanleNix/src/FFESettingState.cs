/*
 * Opens the settings panel at the origin together with the top-left panel and closes both on exit;
 * each step logs an error and stops when no HUD exists.
 */
using UnityEngine;

// 设置状态类
public class FFESettingState : FFEStateBase {
    public FFESettingState(): base() { }

    override public bool OnEnter() {
        if (FFrontEndHUD.Instance == null) {
            FDebug.LogError("FFESettingState OnEnter");
            return false;
        }

        // The position is reset to zero before showing, and the object is activated explicitly
        // after Show.
        FFrontEndHUD.Instance.SettingPanel.transform.localPosition = Vector3.zero;
        FFrontEndHUD.Instance.SettingPanel.Show();
        FFrontEndHUD.Instance.SettingPanel.gameObject.SetActive(true);
        FFrontEndHUD.Instance.leftTopPanel.SetActiveState(true);

        return true;
    }

    override public void OnExit() {
        if (FFrontEndHUD.Instance == null) {
            FDebug.LogError("FFESettingState OnExit");
            return;
        }

        FFrontEndHUD.Instance.SettingPanel.gameObject.SetActive(false);
        FFrontEndHUD.Instance.leftTopPanel.SetActiveState(false);
    }
}
