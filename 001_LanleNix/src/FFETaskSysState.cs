/*
 * Screen state for the task system: it shows the left-top and task panels on entry, hides them on
 * exit, and forwards three lobby events to the task panel. Exit checks _leftTopPanel and
 * _taskSysPanel before calling through leftTopPanel and taskSysPanel.
 */
using UnityEngine;

public class FFETaskSysState : FFEStateBase
{
    public override bool OnEnter()
    {
        FFrontEndHUD.Instance.leftTopPanel.SetActiveState(true);
        FFrontEndHUD.Instance.taskSysPanel.Show();
        return true;
    }

    public override void OnExit()
    {
        if (FFrontEndHUD.Instance._leftTopPanel != null)
        {
            FFrontEndHUD.Instance.leftTopPanel.SetActiveState(false);
        }
        if (FFrontEndHUD.Instance._taskSysPanel != null)
        {
            FFrontEndHUD.Instance.taskSysPanel.Hide();
        }
    }

    public override void AttachEvent()
    {
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, LobbyUIEventDefs.Lobby_TaskSysData_Refresh);
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, LobbyUIEventDefs.Lobby_TaskItem_Update);
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, LobbyUIEventDefs.Lobby_TaskItem_GetAward);
    }

    public override void DetachEvent()
    {
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, LobbyUIEventDefs.Lobby_TaskSysData_Refresh);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, LobbyUIEventDefs.Lobby_TaskItem_Update);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, LobbyUIEventDefs.Lobby_TaskItem_GetAward);
    }

    public override bool OnFireEvent(uint key, object param1, object param2)
    {
        switch (key)
        {
            // Each case checks that _taskSysPanel is present, and the later cases also check their
            // parameters before casting them.
            case LobbyUIEventDefs.Lobby_TaskSysData_Refresh:
                if (FFrontEndHUD.Instance._taskSysPanel)
                {
                    FFrontEndHUD.Instance.taskSysPanel.RefreshShowData();
                }
                break;
            case LobbyUIEventDefs.Lobby_TaskItem_Update:
                if (FFrontEndHUD.Instance._taskSysPanel && param1 != null)
                {
                    // param1 is unboxed as int before the conversion, so it has to hold a value
                    // that unboxes to int.
                    FFrontEndHUD.Instance.taskSysPanel.UpdateTask((protocol.FKTaskType)(int)param1);
                }
                break;
            case LobbyUIEventDefs.Lobby_TaskItem_GetAward:
                if (FFrontEndHUD.Instance._taskSysPanel && param1 != null && param2 != null)
                {
                    // param2 has to be a protocol.OneTask; any other type makes the cast throw.
                    FFrontEndHUD.Instance.taskSysPanel.UpdateGetAwardIndex((protocol.FKTaskType)(int)param1, (protocol.OneTask)param2);
                }
                break;
        }
        // Returns false for every key, handled or not.
        return false;
    }
}
