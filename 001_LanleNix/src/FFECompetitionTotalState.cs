/*
 * Front-end state for the competition total panel. Entering sets PvP mode, turns off free move,
 * shows that panel and the left-top panel, and hides the left-bottom panel. Leaving hides the
 * total panel and the left-top panel. OnEnter returns false when the HUD or the total panel is
 * missing.
 */
using UnityEngine;

public class FFECompetitionTotalState : FFEStateBase
{
    FFrontEndHUD hud;
    public override bool OnEnter()
    {
        FGlobalMiscData.Instance.gameMode = JalvoLiaMode.Pvp;

        FGlobalMiscData.Instance.isFreeMoveMode = false;

        // The HUD is cached here so OnExit can reuse it.
        hud = FFrontEndHUD.Instance;

        if (hud == null)
        {
            FFileLogger.Log("this.hud == null");
            return false;
        }

        if (hud.competitionTotalPanel == null)
        {
            FFileLogger.Log("this.hud.competitionPanel == null");
            return false;
        }

        hud.competitionTotalPanel.gameObject.SetActive(true);
        hud.leftTopPanel.SetActiveState(true);
        hud.leftBottomPanel.SetActiveState(false);

        return true;
    }

    public override void OnExit()
    {
        // Fetches the HUD again when OnEnter did not store one.
        if (null == hud)
        {
            hud = FFrontEndHUD.Instance;
        }

        if (hud == null || hud.competitionTotalPanel == null)
        {
            FFileLogger.Log("this.hud == null || this.hud.competitionPanel == null");
            return;
        }

        hud.competitionTotalPanel.gameObject.SetActive(false);
        // The left-top panel is hidden only when the _leftTopPanel field is set.
        if (FFrontEndHUD.Instance._leftTopPanel)
        {
            FFrontEndHUD.Instance.leftTopPanel.SetActiveState(false);
        }
    }

}
