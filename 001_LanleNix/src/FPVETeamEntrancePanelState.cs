/*
 * Front-end state for the team PVE entrance: entering shows the top-left panel, opens the entrance
 * panel at the level id passed as the state parameter, or 0 when none, and sets the game mode to
 * team PVE. Entering fails when no HUD instance exists, and exiting hides both panels.
 */
using UnityEngine;
////仅仅是显示区域面板，不处理任何逻辑
public class FPVETeamEntrancePanelState : FFEStateBase
{
    private FFrontEndHUD hud;

	public override bool OnEnter()
    {
		hud = FFrontEndHUD.Instance;
		if (hud == null)
		{
			FDebug.Log("this.hud == null");
			return false;
		}
		//it's same with pve
		hud.leftTopPanel.SetActiveState(true);
        int id = 0;
        if (paramEnter != null) {
            // paramEnter must be a boxed int; any other type throws on this cast.
            id = (int)paramEnter;
        }

        hud.PVETeamEntrancePanel.Show(id);

		FGlobalMiscData.Instance.gameMode = JalvoLiaMode.TeamPVE;

		return true;
	}

	/// <summary>
	/// Creates the voice tutorial only when every guard passes, then turns the voice switch on and
	/// marks it unlocked so the first guard stops later calls.
	/// </summary>
	void CheckOpenVoiceTutorial () {
		if (FGlobalMiscData.Instance.IsTutorialVoiceUnlock) {
			return;
		}
		if (FGlobalMiscData.Instance.IsGuestLogin) {
			return;
		}
		if (!FGlobalMiscData.Instance.IsServerAllowMultiTalk()) {
			return;
		}
		if (!FGlobalMiscData.Instance.IsTutorialPVEUnLock) {
			return;
		}
		if (FGlobalMiscData.TutorialPhase == TutorialPhase.TUTORIAL_PVE ||FGlobalMiscData.TutorialPhase == TutorialPhase.TUTORIAL_PVEWAIT) {
			return;
		}
		if(FTutorialManager.Instance && FTutorialManager.Instance.CreateTutorial(FTutorialType.VoiceOuter)) {
			FGameRoot.Instance.loginMgr.HandleSwitchChangeReq((ulong)protocol.GLOBALSWITCH.GS_VOICE_OPEN, true);
			FGlobalMiscData.Instance.IsTutorialVoiceUnlock = true;
		}
	}
    
	public override void OnExit()
    {
		if (hud == null)
        {
            hud = FFrontEndHUD.Instance;
        }

		if (hud == null )
        {
            FDebug.Log("this.hud == null || this.hud.pvpEntrancePanel == null");
            return;
        }
		// Fetches the HUD again when OnEnter never stored one, and checks each panel field before
		// using it.
		if (hud._leftTopPanel) {
			hud.leftTopPanel.SetActiveState(false);
		}

		if (hud._pveTeamEntrancePanel)  {
			hud._pveTeamEntrancePanel.Hide();
		}
    }
}
