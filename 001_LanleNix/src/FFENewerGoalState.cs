/*
 * Shows the newer-player goal screen. OnEnter opens the goal system and the top-left panel, and
 * OnExit closes both. While attached, a Return event reloads the goal data, and an award event
 * shows the award for the index in param1.
 */
using UnityEngine;

// 新新手目标状态类
public class FFENewerGoalState : FFEStateBase {
    public FFENewerGoalState(): base() { }

    override public bool OnEnter() {
        FFrontEndHUD.Instance.NewerGoalSys.Show();
        FFrontEndHUD.Instance.leftTopPanel.SetActiveState(true);

        return true;
    }

    override public void OnExit() {
        // Tests the underscore fields rather than the properties, so exit leaves a panel alone
        // when that field holds nothing.
        if(FFrontEndHUD.Instance._leftTopPanel != null) {
            FFrontEndHUD.Instance.leftTopPanel.SetActiveState(false);
        }

        if (FFrontEndHUD.Instance._newerGoalSys != null) {
            FFrontEndHUD.Instance.NewerGoalSys.Hide();
        }
    }

    override public void AttachEvent() {
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.Return);
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.Newer_tGoalAward_Show);
    }

    override public void DetachEvent() {
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.Return);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.Newer_tGoalAward_Show);
    }

    override public bool OnFireEvent(uint key, object param1, object param2) {
        switch (key) {
            case FEventDefine.Return:
                if (FFrontEndHUD.Instance._newerGoalSys) {
                    FFrontEndHUD.Instance._newerGoalSys.RefreshData();
                }
                break;

            case FEventDefine.Newer_tGoalAward_Show:
                // A null param1 skips the award; otherwise param1 is unboxed to int, so it must
                // hold a boxed int.
                if (FFrontEndHUD.Instance._newerGoalSys && param1 != null) {
                    FFrontEndHUD.Instance._newerGoalSys.ShowGetAward((int)param1);
                }
                break;
        }
        return false;
    }
}
