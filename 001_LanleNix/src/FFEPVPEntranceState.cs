/*
 * Opens the PVP entrance screen: entry sets PVP mode with free move off, shows the entrance panel
 * and left top bar, clears both server selections and asks for the server list when none is held.
 * Exit hides the panel and bar, and the lobby refresh event updates the free-move match lock.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class FFEPVPEntranceState : FFEStateBase
{
	private FFrontEndHUD hud;

	public override bool OnEnter()
	{
		// The mode flags are set before the HUD checks, so they change even when entry fails.
		FGlobalMiscData.Instance.gameMode = JalvoLiaMode.Pvp;
		FGlobalMiscData.Instance.isFreeMoveMode = false;

		this.hud = FFrontEndHUD.Instance;

		if (this.hud == null)
		{
			FDebug.Log("this.hud == null");
			return false;
		}

		if (this.hud.pvpEntrancePanel == null)
		{
			FDebug.Log("this.hud.pvpEntrancePanel == null");
			return false;
		}

		this.hud.pvpEntrancePanel.gameObject.SetActive(true);
		this.hud.leftTopPanel.SetActiveState(true);
		this.hud.leftBottomPanel.SetActiveState(false);
		this.hud.pvpEntrancePanel.ResetPanel();

		FPVPManger.Instance.RoomMgr.nowfreemoveSelectServerId = -1;
		FPVPManger.Instance.RoomMgr.nowzhendiSelectServerId = -1;
		// The request is sent only while the list is empty; later entries reuse the filled list.
		if (FPVPManger.Instance.RoomMgr.pvpServerList.Count <= 0)
		{
			FPVPManger.Instance.RoomMgr.roomNetMgr.SendGetServerList();
		}
		return true;
	}

	public override void OnExit()
	{
		if (this.hud == null)
		{
			this.hud = FFrontEndHUD.Instance;
		}

		if (this.hud == null || this.hud.pvpEntrancePanel == null)
		{
			FDebug.Log("this.hud == null || this.hud.pvpEntrancePanel == null");
			return;
		}

		this.hud.pvpEntrancePanel.gameObject.SetActive(false);
		if (this.hud._leftTopPanel != null)
		{
			this.hud._leftTopPanel.SetActiveState(false);
		}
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
		switch (key)
		{
			case LobbyUIEventDefs.Lobby_IDIPActive_Refresh:
				// Unity's bool test is false for a missing or destroyed panel, so the refresh is
				// skipped in that case.
				if (FFrontEndHUD.Instance._pvpEntrancePanel)
				{
					FFrontEndHUD.Instance._pvpEntrancePanel.RefreshFreeMoveMatchLock();
				}
				break;
		}
		return false;
	}

}
