using UnityEngine;

/// <summary>
/// Task screen; refreshes the task panel on task events while active.
/// </summary>
public class FFETaskSysState : FFEStateBase
{
    public override bool OnEnter()
    {
        // Unlike OnExit, these are not null-checked, so the panels must exist when the state is
        // entered.
        FFrontEndHUD.Instance.leftTopPanel.SetActiveState(true);
        FFrontEndHUD.Instance.taskSysPanel.Show();
        return true;
    }

    public override void OnExit()
    {
        // Checks the underscore field, presumably to avoid the property creating the panel just to
        // hide it.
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
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, 5040u);
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, 5041u);
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, 5042u);
    }

    public override void DetachEvent()
    {
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, 5040u);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, 5041u);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, 5042u);
    }

    public override bool OnFireEvent(uint key, object param1, object param2)
    {
        switch (key)
        {
            case 5040:
                if (FFrontEndHUD.Instance._taskSysPanel)
                {
                    FFrontEndHUD.Instance.taskSysPanel.RefreshShowData();
                }
                break;
            case 5041:
                if (FFrontEndHUD.Instance._taskSysPanel && param1 != null)
                {
                    // param1 arrives boxed as int and is unboxed before the enum cast, so it must
                    // be exactly an int.
                    FFrontEndHUD.Instance.taskSysPanel.UpdateTask((protocol.FKTaskType)(int)param1);
                }
                break;
            case 5042:
                if (FFrontEndHUD.Instance._taskSysPanel && param1 != null && param2 != null)
                {
                    FFrontEndHUD.Instance.taskSysPanel.UpdateGetAwardIndex((protocol.FKTaskType)(int)param1, (protocol.OneTask)param2);
                }
                break;
        }
        // Returns false for every key, unlike the storage state.
        return false;
    }
}
