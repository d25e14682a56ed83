/*
 * Front-end state for the actor level panel that keeps the shown actor gid across visits through
 * the state manager. LoadData restores it before the panel is shown, and SaveData stores it at
 * exit.
 */
using UnityEngine;

public class FFELansquenetLevelUpState : FFEStateBase
{
    /// <summary>
    /// Cached in OnEnter and reused by OnExit.
    /// </summary>
    private FFrontEndHUD hud;

    public class FStateData
    {
        public int NowShowGid;
    }

    public override bool OnEnter()
    {
        hud = FFrontEndHUD.Instance;
        if (hud == null || hud.actorLevelPanel == null)
        {
            FDebug.Log("this.hud == null || this.hud.playerLevelUpMenu == null");
            return false;
        }

        LoadData();

        hud.actorLevelPanel.gameObject.SetActive(true);
        hud.leftTopPanel.SetActiveState(true);
        hud.leftBottomPanel.SetActiveState(false);
        return true;
    }

    public override void OnExit()
    {
        // Saving comes before the HUD check, so the gid is stored even when the panel is missing.
        SaveData();

        if (hud == null || hud.actorLevelPanel == null)
        {
            FDebug.Log("this.hud == null || this.hud.playerLevelUpMenu == null");
            return;
        }

        hud.actorLevelPanel.gameObject.SetActive(false);
        hud.leftTopPanel.SetActiveState(false);
    }

    private void SaveData()
    {
        FStateData data = new FStateData();
        data.NowShowGid = FUIActorUtil.Instance.NowShowGid;
        FFEStateManager.Instance.SaveCurStateData(data);
    }

    private void LoadData()
    {
        object data = FFEStateManager.Instance.LoadCurStateData();
        // Anything else, including null, leaves NowShowGid as it was.
        if (data != null && data is FStateData)
        {
            FStateData state = data as FStateData;
            FUIActorUtil.Instance.NowShowGid = state.NowShowGid;
        }
    }
}
