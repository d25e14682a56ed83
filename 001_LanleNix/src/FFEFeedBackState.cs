/*
 * On entry, shows the feedback panel at local position zero together with the left-top panel; on
 * exit, hides both. If the HUD or the feedback panel is missing, entry logs an error and returns
 * false, and exit logs and skips the hiding.
 */
using UnityEngine;

public class FFEFeedBackState : FFEStateBase
{
    FFrontEndHUD hud;
    public FFEFeedBackState()
    {

    }
    public override bool OnEnter()
    {
        hud = FFrontEndHUD.Instance;
        if (this.hud == null || this.hud.feedBackPanel == null )
        {
            FDebug.LogError("FFEFeedBackState OnEnter");
            return false;
        }
        this.hud.feedBackPanel.transform.localPosition = Vector3.zero;
        this.hud.feedBackPanel.gameObject.SetActive(true);
        hud.leftTopPanel.SetActiveState(true);
        return true;
    }
    public override void OnExit()
    {
        if (this.hud == null || this.hud.feedBackPanel == null )
        {
            FDebug.LogError("FFEFeedBackState OnExit");
            return;
        }
        this.hud.feedBackPanel.gameObject.SetActive(false);
        hud.leftTopPanel.SetActiveState(false);
    }
}
