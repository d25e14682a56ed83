/*
 * Shows the level main panel on entry and hides it on exit, where a missing HUD or panel is
 * skipped.
 */
using UnityEngine;

public class FFELevelMainState : FFEStateBase
{
    public override bool OnEnter()
    {
        FFrontEndHUD.Instance.levelMainPanel.Show();
        return true;
    }

    public override void OnExit()
    {
        if (FFrontEndHUD.Instance && FFrontEndHUD.Instance._levelMainPanel)
        {
            FFrontEndHUD.Instance._levelMainPanel.Hide();
        }
    }
}
