/*
 * Shows the challenge main view and the left-top panel, and clears the current session info.
 * Unlike the fight state, it does not request a session list. While the state is active, two
 * dispatcher events refresh either the main panel's IDIP part or its today-DNA part. On exit, both
 * panels are hidden if the HUD still exists.
 */
using UnityEngine;

public class FFEChlgMainState : FFEStateBase
{
    public FFEChlgMainState()
    {
    }

    public override bool OnEnter()
    {
        FFrontEndHUD.Instance.chlgMainPanel.ShowMainView();
        FFrontEndHUD.Instance.leftTopPanel.SetActiveState(true);

        FGameRoot.Instance.gamebleMgr.ClearCurSessionInfo();
        return true;
    }
    
    public override void AttachEvent()
    {
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.FEVENT_CHALLENGE_REQ_IDIP_INFO);
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.FEVENT_CHALLENGE_REFRSH_DNA_STATE);
    }

    /// <summary>
    /// The events listed here must match AttachEvent, or a listener stays attached after exit.
    /// </summary>
    public override void DetachEvent()
    {
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.FEVENT_CHALLENGE_REQ_IDIP_INFO);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.FEVENT_CHALLENGE_REFRSH_DNA_STATE);
    }
    
    /// <summary>
    /// Each refresh is skipped if the main panel field is absent. False is returned for every key.
    /// </summary>
    public override bool OnFireEvent(uint key, object param1, object param2)
    {
        switch (key)
        {
            case FEventDefine.FEVENT_CHALLENGE_REQ_IDIP_INFO:
                if (FFrontEndHUD.Instance._chlgMainPanel)
                    FFrontEndHUD.Instance._chlgMainPanel.RefreshIDIP();
                break;
            case FEventDefine.FEVENT_CHALLENGE_REFRSH_DNA_STATE:
                if (FFrontEndHUD.Instance._chlgMainPanel)
                    FFrontEndHUD.Instance._chlgMainPanel.RefreshTodayDnaChlg();
                break;
        }

        return false;
    }

    public override void OnExit()
    {
        if (FFrontEndHUD.Instance == null)
            return;
        if (FFrontEndHUD.Instance._chlgMainPanel)
            FFrontEndHUD.Instance._chlgMainPanel.Hide();
        if (FFrontEndHUD.Instance._leftTopPanel)
            FFrontEndHUD.Instance._leftTopPanel.SetActiveState(false);
    }
}
