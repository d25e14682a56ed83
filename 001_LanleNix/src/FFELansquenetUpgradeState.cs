/*
 * Front-end state for the actor panel that saves and restores the shown actor gid, whether the
 * equipment-upgrade popup was open, and its equipment index. LoadData runs before the panel is
 * shown so the popup can be reopened on the saved index. OnExit saves first, then hides the panel
 * and resets the lansquenet manager's play index to -1.
 */
using UnityEngine;

public class FFELansquenetUpgradeState : FFEStateBase
{
    private FFrontEndHUD hud;

    /// <summary>
    /// Filled by LoadData; when no matching data was saved they keep their earlier values, starting
    /// with the popup closed.
    /// </summary>
    private bool equipPopPanelActive = false;
    private int equipIndex;

    public class FStateData
    {
        public int NowShowGid;
        public bool EquipPopPanelActive;
        public int EquipIndex;
    }

    public override bool OnEnter()
    {
        hud = FFrontEndHUD.Instance;
        if (hud == null || hud.actorPanel == null)
        {
            FDebug.Log("this.hud == null || this.hud.lansquenetUpgradeMenu == null");
            return false;
        }

        LoadData();
        hud.actorPanel.Show();
        hud.leftTopPanel.SetActiveState(true);
        hud.leftBottomPanel.SetActiveState(false);

        if(equipPopPanelActive)
        {
            hud.actorPanel.ShowEquipPopPanel(equipIndex);
        }

        return true;
    }

    public override void OnExit()
    {
        SaveData();

        if (hud == null || hud.actorPanel == null)
        {
            FDebug.Log("this.hud == null || this.hud.hireFriendPanel == null");
            return;
        }

        hud.actorPanel.gameObject.SetActive(false);
        hud.leftTopPanel.SetActiveState(false);
        FLansquenetManager.Instance.nowEnterPlayIndex = -1;
    }

    private void SaveData()
    {
        // Reads the popup state straight from the live panel, so it needs hud and its actorPanel
        // to exist.
        if (hud != null)
        {
            FStateData data = new FStateData();
            data.NowShowGid = FUIActorUtil.Instance.NowShowGid;
            data.EquipPopPanelActive = hud.actorPanel.equipmentUpgradePanel.gameObject.activeSelf;
            data.EquipIndex = hud.actorPanel.equipmentUpgradePanel.EquipmentIndex;
            FFEStateManager.Instance.SaveCurStateData(data);
        }
    }

    private void LoadData()
    {
        object data = FFEStateManager.Instance.LoadCurStateData();
        if (data != null && data is FStateData)
        {
            FStateData state = data as FStateData;
            FUIActorUtil.Instance.NowShowGid = state.NowShowGid;
            equipPopPanelActive = state.EquipPopPanelActive;
            equipIndex = state.EquipIndex;
        }
    }
}
