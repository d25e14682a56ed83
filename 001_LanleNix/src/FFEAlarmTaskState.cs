/// <summary>
/// Drives the alarm task panel. Entering shows that panel and the top-left panel, and leaving hides
/// both. While attached, the state listens on the shared root dispatcher for three task events and
/// refreshes the panel. AttachEvent and DetachEvent work on the same three keys, so each
/// registration made on attach is removed on detach.
/// </summary>
public class FFEAlarmTaskState : FFEStateBase
{
    public override bool OnEnter()
    {
        FFrontEndHUD.Instance.UIAlarmTaskPanel.Show();
        FFrontEndHUD.Instance.leftTopPanel.SetActiveState(true);
        return true;
    }

    public override void OnExit()
    {
        // Each panel is null-checked before it is hidden, so exiting does not fail when a panel is
        // absent.
        if (FFrontEndHUD.Instance._leftTopPanel != null)
        {
            FFrontEndHUD.Instance.leftTopPanel.SetActiveState(false);
        }

        if (FFrontEndHUD.Instance._uiAlarmTaskPanel != null)
        {
            FFrontEndHUD.Instance._uiAlarmTaskPanel.Hide();
        }
    }

    public override void AttachEvent()
    {
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.DNA_TASK_UPLOAD_START);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.DNA_TASK_EXE_FINISH);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.DNA_TASK_ALARM_RANK_UPDATE);
    }

    public override void DetachEvent()
    {
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.DNA_TASK_UPLOAD_START);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.DNA_TASK_EXE_FINISH);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.DNA_TASK_ALARM_RANK_UPDATE);
    }

    public override bool OnFireEvent(uint key, object param1, object param2)
    {
        switch (key)
        {
            // The upload-start and execution-finish events share one refresh of the whole panel,
            // while a rank update refreshes only the rank part.
            case FEventDefine.DNA_TASK_UPLOAD_START:
            case FEventDefine.DNA_TASK_EXE_FINISH:
                if (FFrontEndHUD.Instance._uiAlarmTaskPanel != null)
                {
                    FFrontEndHUD.Instance._uiAlarmTaskPanel.RefreshShow();
                }
                break;
            case FEventDefine.DNA_TASK_ALARM_RANK_UPDATE:
                if (FFrontEndHUD.Instance._uiAlarmTaskPanel != null)
                {
                    FFrontEndHUD.Instance._uiAlarmTaskPanel.RefreshRankPanel();
                }
                break;
        }
        // Returns false for every key, including the handled ones.
        return false;
    }
}
