/*
 * Front-end state for mail. OnEnter moves the mail panel to its parent's origin and shows it with
 * the top-left panel, and OnExit hides both. A missing HUD or mail panel logs an error, and
 * OnEnter then returns false.
 */
using UnityEngine;

public class FFEMailState : FFEStateBase
{
    private FFrontEndHUD hud;

    public override bool OnEnter()
    {
        hud = FFrontEndHUD.Instance;
        if (hud == null || hud.mailPanel == null)
        {
            FDebug.LogError("MailState OnEnter");
            return false;
        }

        hud.mailPanel.transform.localPosition = Vector3.zero;
        hud.mailPanel.gameObject.SetActive(true);
        hud.leftTopPanel.SetActiveState(true);

        return true;
    }

    public override void OnExit()
    {
        if (hud == null || hud.mailPanel == null)
        {
            FDebug.LogError("MailState OnExit");
            return;
        }

        hud.mailPanel.gameObject.SetActive(false);
        hud.leftTopPanel.SetActiveState(false);
    }
}
