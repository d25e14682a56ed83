/*
 * Front-end state that shows the achievement panel together with the left-top panel on entry and
 * hides both on exit.
 */
using UnityEngine;

public class FFEAchievementState : FFEStateBase
{
    private FFrontEndHUD hud;

    /// <summary>
    /// Returns false without changing anything when the HUD or panel is missing. Otherwise the
    /// panel is moved to the origin before it is shown.
    /// </summary>
    public override bool OnEnter()
    {
        hud = FFrontEndHUD.Instance;
        if (hud == null || hud.achievementPanel == null)
        {
            FDebug.LogError("FFEAchievementState OnEnter hud or achievementPanel is null");
            return false;
        }

        hud.achievementPanel.transform.localPosition = Vector3.zero;

        hud.achievementPanel.Show();

        hud.leftTopPanel.SetActiveState(true);

        return true;
    }

    public override void OnExit()
    {
        if (hud == null || hud.achievementPanel == null)
        {
            FDebug.LogError("FFEAchievementState OnExit");
            return;
        }
        hud.achievementPanel.Hide();
        hud.leftTopPanel.SetActiveState(false);
    }
}
