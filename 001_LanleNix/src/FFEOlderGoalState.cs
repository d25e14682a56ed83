/*
 * Shows the older-player goal screen. OnEnter opens the goal system and the top-left panel, and
 * OnExit closes both. While attached, QueryOldAwardGoal reloads the goal data, and
 * OldGoal_FetchAward_Show shows the award for the index in param1.
 */
using UnityEngine;

// 老玩家目标状态类
public class FFEOlderGoalState : FFEStateBase {
    public FFEOlderGoalState(): base() { }

    override public bool OnEnter() {
        FFrontEndHUD.Instance.olderGoalSys.Show();
        FFrontEndHUD.Instance.leftTopPanel.SetActiveState(true);
        return true;
    }

    override public void OnExit() {
        if (FFrontEndHUD.Instance._leftTopPanel != null) {
            FFrontEndHUD.Instance.leftTopPanel.SetActiveState(false);
        }

        // Exit tests and hides through the _olderGoalSys field directly, so nothing is hidden when
        // that field is empty.
        if (FFrontEndHUD.Instance._olderGoalSys != null) {
            FFrontEndHUD.Instance._olderGoalSys.Hide();
        }
    }

    override public void AttachEvent() {
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.QueryOldAwardGoal);
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.OldGoal_FetchAward_Show);
    }

    override public void DetachEvent() {
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.QueryOldAwardGoal);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.OldGoal_FetchAward_Show);
    }

    /// <summary>
    /// Returns false for every key, whether handled or not.
    /// </summary>
    override public bool OnFireEvent(uint key, object param1, object param2) {
        switch (key) {
            case FEventDefine.QueryOldAwardGoal:
                if (FFrontEndHUD.Instance._olderGoalSys) {
                    FFrontEndHUD.Instance._olderGoalSys.RefreshData();
                }
                break;
            case FEventDefine.OldGoal_FetchAward_Show:
                // param1 is unboxed to int, so it must be a boxed int; when it is null the award
                // view is not opened.
                if (FFrontEndHUD.Instance._olderGoalSys && param1 != null) {
                    FFrontEndHUD.Instance._olderGoalSys.ShowGetAward((int)param1);
                }
                break;
        }
        return false;
    }
}
