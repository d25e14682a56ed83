/*
 * Enters the new challenge mode. On entry it sets the global game mode to ChallengeNew with free
 * move off, shows the top-left panel and asks the challenge-new manager to send its enter request.
 * While attached, it refreshes parts of the challenge level panel on two events. Leaving hides
 * that panel and the top-left panel.
 */
using UnityEngine;

public class FFEChallengeNewState : FFEStateBase
{
    public override bool OnEnter()
    {
        FGlobalMiscData.Instance.gameMode = JalvoLiaMode.ChallengeNew;
        FGlobalMiscData.Instance.isFreeMoveMode = false;
        FFrontEndHUD.Instance.leftTopPanel.SetActiveState(true);
        if (FGameRoot.Instance != null && FGameRoot.Instance.challengeNewMgr != null)
        {
            FGameRoot.Instance.challengeNewMgr.OnEnterChallengeReq();
        }
        else
        {
            FDebug.LogError("FGameRoot.Instance == null || FGameRoot.Instance.challengeNewMgr == null");
        }
        // Returns true even when the manager was missing and no request was sent, so the state
        // still counts as entered.
        return true;
    }

    public override void OnExit()
    {
        if (FFrontEndHUD.Instance.challengeLevelPanel != null)
        {
            FFrontEndHUD.Instance.challengeLevelPanel.Hide();
        }
        if (FFrontEndHUD.Instance.leftTopPanel != null)
        {
            FFrontEndHUD.Instance.leftTopPanel.SetActiveState(false);
        }
    }

    public override void AttachEvent()
    {
        // The IDIP button event attaches with the Next variant while the remain-count event
        // attaches with Now; both detach with Now.
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.UPDATE_IDIPACT_BUTTON);
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.CHLG_REFRESH_REMAIN_COUNT);
    }

    public override void DetachEvent()
    {
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.UPDATE_IDIPACT_BUTTON);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.CHLG_REFRESH_REMAIN_COUNT);
    }
    
    public override bool OnFireEvent(uint key, object param1, object param2)
    {
        switch (key)
        {
            case FEventDefine.UPDATE_IDIPACT_BUTTON:
                // The bare truth test relies on the panel type's implicit conversion to bool.
                if (FFrontEndHUD.Instance._challengeLevelPanel)
                {
                    FFrontEndHUD.Instance._challengeLevelPanel.RefreshIDIPAct();
                }
                break;
            case FEventDefine.CHLG_REFRESH_REMAIN_COUNT:
                if (FFrontEndHUD.Instance._challengeLevelPanel)
                {
                    FFrontEndHUD.Instance._challengeLevelPanel.RefreshTodayDnaChlg();
                }
                break;
        }
        return false;
    }
}
