/*
 * Front-end state for the competition panel. Entering sets PvP mode, turns off free move, shows
 * the competition panel and the left-top panel, and hides the left-bottom panel. Leaving hides
 * both panels again. OnEnter returns false if the HUD or the panel is missing.
 */
using UnityEngine;

public class FFECompetitionState : FFEStateBase
{
    FFrontEndHUD hud;
    public override bool OnEnter()
    {
        FGlobalMiscData.Instance.gameMode = JalvoLiaMode.Pvp;

        FGlobalMiscData.Instance.isFreeMoveMode = false;

        // The HUD is cached so OnExit can reuse it.
        hud = FFrontEndHUD.Instance;

        if (hud == null)
        {
            FFileLogger.Log("this.hud == null");
            return false;
        }

        if (hud.competitionPanel == null)
        {
            FFileLogger.Log("this.hud.competitionPanel == null");
            return false;
        }

        hud.competitionPanel.gameObject.SetActive(true);
        hud.leftTopPanel.SetActiveState(true);
        hud.leftBottomPanel.SetActiveState(false);

        return true;
    }

    public override void OnExit()
    {
        // Fetches the HUD again if OnEnter never stored one.
        if (null == hud)
        {
            hud = FFrontEndHUD.Instance;
        }

        if (hud == null || hud.competitionPanel == null)
        {
            FFileLogger.Log("this.hud == null || this.hud.competitionPanel == null");
            return;
        }

        hud.competitionPanel.gameObject.SetActive(false);
        // Checks the _leftTopPanel field before going through the leftTopPanel member.
        if (FFrontEndHUD.Instance._leftTopPanel)
        {
            FFrontEndHUD.Instance.leftTopPanel.SetActiveState(false);
        }
    }

}
