/*
 * Opens the PVP festival entrance screen. Entry sets PVP mode with free move off, then shows the
 * festival panel and left top bar, hides the left bottom bar and resets the panel. Exit hides only
 * the festival panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class FFEPVPFestivalEntranceState : FFEStateBase
{
    private FFrontEndHUD hud;

    public override bool OnEnter()
    {
        FGlobalMiscData.Instance.gameMode = JalvoLiaMode.Pvp;
        FGlobalMiscData.Instance.isFreeMoveMode = false;

        this.hud = FFrontEndHUD.Instance;

        if (this.hud == null)
        {
            FDebug.Log("this.hud == null");
            return false;
        }

		if (this.hud.pvpFestivalEntrancePanel == null)
        {
            FDebug.Log("this.hud.pvpFestivalEntrancePanel == null");
            return false;
        }

		this.hud.pvpFestivalEntrancePanel.gameObject.SetActive(true);
		this.hud.leftTopPanel.SetActiveState(true);
		this.hud.leftBottomPanel.SetActiveState(false);
		this.hud.pvpFestivalEntrancePanel.ResetPanel();

        return true;
    }

    public override void OnExit()
    {
        // The HUD is fetched again here when OnEnter was not run or found none.
        if (this.hud == null)
        {
            this.hud = FFrontEndHUD.Instance;
        }

        if (this.hud == null || this.hud.pvpFestivalEntrancePanel == null)
        {
            FDebug.Log("this.hud == null || this.hud.pvpEntrancePanel == null");
            return;
        }

		this.hud.pvpFestivalEntrancePanel.gameObject.SetActive(false);
    }
	
	public override void AttachEvent()
	{
		FGameRoot.rootEventDispatcher.AttachListenerNow(this, LobbyUIEventDefs.Lobby_IDIPActive_Refresh);
	}
	
	
	public override void DetachEvent()
	{
		FGameRoot.rootEventDispatcher.DetachListenerNow(this, LobbyUIEventDefs.Lobby_IDIPActive_Refresh);
	}
	
	public override bool OnFireEvent(uint key, object param1, object param2)
	{
		// The lobby refresh event is listened for, but no key is handled and false is returned for
		// every key.
		return false;
	}
	
}
