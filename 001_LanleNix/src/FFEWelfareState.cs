/*
 * Shows the welfare panel with the top-left panel on, and remembers the selected activity across
 * visits. OnEnter restores the saved activity ID into the panel before activating it, and OnExit
 * saves the panel's current ID through the state manager before deactivating it.
 */
using System;

public class FFEWelfareState : FFEStateBase
{
    FFrontEndHUD hud;
    public FFEWelfareState() { }
    public override bool OnEnter()
    {
        hud = FFrontEndHUD.Instance;
        if (hud == null || hud.welfarePanel == null)
        {
            FDebug.LogError("FFEWelfareState OnEnter");
            return false;
        }
        LoadData();
        hud.welfarePanel.gameObject.SetActive(true);
        hud.leftTopPanel.SetActiveState(true);
        return true;
    }
    public override void OnExit()
    {
        if (hud == null || hud.welfarePanel == null)
        {
            FDebug.LogError("FFEWelfareState OnExit");
            return;
        }
        SaveData();
        hud.welfarePanel.gameObject.SetActive(false);
        hud.leftTopPanel.SetActiveState(false);
    }

    [System.Serializable]
    public class FStateData
    {
        public int activeId;         // 当前活动ID      
    }

    private void SaveData()
    {
        // Nothing is saved when the _welfarePanel field is null, even though the ID itself is read
        // through welfarePanel.
        if (hud._welfarePanel != null)
        {
            FStateData stateData = new FStateData();
            stateData.activeId = hud.welfarePanel.CurSelsectActiveId;
            FFEStateManager.Instance.SaveCurStateData(stateData);
        }
    }

    private void LoadData()
    {
        System.Object obj = FFEStateManager.Instance.LoadCurStateData();

        // Without saved FStateData, the panel keeps whatever activity ID it already holds.
        if (obj != null && obj is FStateData && hud._welfarePanel != null)
        {
            FStateData stateData = obj as FStateData;
            hud.welfarePanel.CurSelsectActiveId = stateData.activeId;
        }
    }
}
