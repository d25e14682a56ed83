/*
 * Shows the PVP room team panel with the left top bar and hides the left bottom bar, without
 * setting the game mode. Exit hides only the team panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class FPVPUIRoomteamState : FFEStateBase
{
    private FFrontEndHUD hud;

    public override bool OnEnter()
    {
        this.hud = FFrontEndHUD.Instance;

        if (this.hud == null)
        {
            FDebug.Log("this.hud == null");
            return false;
        }

        if (this.hud.PvpRoomTeamPanel == null)
        {
            FDebug.Log("this.hud.PvpRoomTeamPanel == null");
            return false;
        }

        this.hud.leftTopPanel.SetActiveState(true);
        this.hud.leftBottomPanel.SetActiveState(false);
        this.hud.PvpRoomTeamPanel.gameObject.SetActive(true);
		// The be-invite friend panel and tips are closed on entry, but the be-invite tip object is
		// not touched here.
		this.hud.PVPbeInviteFriendPanel.gameObject.SetActive(false);
        FPVPManger.Instance.InviteMgr.HideBeInviteTips();
        return true;
    }

    public override void OnExit()
    {
        if (this.hud == null)
        {
            this.hud = FFrontEndHUD.Instance;
        }

        if (this.hud == null || this.hud.PvpRoomTeamPanel == null)
        {
            FDebug.Log("this.hud == null || this.hud.pvpEntrancePanel == null");
            return;
        }

        this.hud.PvpRoomTeamPanel.gameObject.SetActive(false);
    }
}
