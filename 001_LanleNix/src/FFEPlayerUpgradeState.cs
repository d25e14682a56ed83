/*
 * Shows the actor screen and restores where the player left it. OnExit snapshots NowShowGid and
 * the equipment-upgrade pop-up (open flag, equipment index, material slot) into an FStateData
 * through FFEStateManager. OnEnter loads that snapshot before opening the panel and reopens the
 * pop-up if it was open.
 */
using UnityEngine;

public class FFEPlayerUpgradeState : FFEStateBase {
    /// <summary>
    /// Snapshot held by FFEStateManager between visits; its defaults mean no pop-up and index 0.
    /// </summary>
    public class FStateData {
        public int NowShowGid = 0;
        public bool EquipPopPanelActive = false;
        public int EquipIndex = 0;
        public int MaterialSlotIndex = 0;
    }

    private  FFrontEndHUD           hud                     ;
    private  bool                   equipPopPanelActive     ;
    private  int                    materialSlotIndex       ;
    private  int                    equipIndex              ;

    public FFEPlayerUpgradeState(): base() { }

    override public bool OnEnter() {
        this.hud = FFrontEndHUD.Instance;

        // Without a HUD or actorPanel, entry fails before any data is loaded.
        if( this.hud == null || this.hud.actorPanel == null) {
            FDebug.Log("this.hud == null || this.hud.playerUpgradeMenu == null");
            return false;
        }
        LoadData();

        this.hud.actorPanel.Show();
        this.hud.leftTopPanel.SetActiveState(true);
        this.hud.leftBottomPanel.SetActiveState(false);

        // Example: leaving with the pop-up open on equipment 2, slot 1 saves {true, 2, 1}, so this
        // entry calls ShowEquipPopPanel(2, 1).
        if(equipPopPanelActive) {
            this.hud.actorPanel.ShowEquipPopPanel(equipIndex, materialSlotIndex);
        }

        return true;
    }

    override public void OnExit() {
        // Saving happens before the null check and uses the hud cached by OnEnter.
        SaveData();

        if(this.hud == null || this.hud.actorPanel == null ) {
            FDebug.Log("this.hud == null || this.hud.playerUpgradeMenu == null");
            return;
        }

        this.hud.actorPanel.gameObject.SetActive(false);
    }

    void SaveData() {
        if (this.hud != null) {
            FStateData data = new FStateData();
            data.NowShowGid = FUIActorUtil.Instance.NowShowGid;
            data.EquipPopPanelActive = this.hud.actorPanel.equipmentUpgradePanel.gameObject.activeSelf;
            data.MaterialSlotIndex = this.hud.actorPanel.equipmentUpgradePanel.MaterialSlotIndex;
            data.EquipIndex = this.hud.actorPanel.equipmentUpgradePanel.EquipmentIndex;

            FFEStateManager.Instance.SaveCurStateData(data);
        }
    }

    void LoadData() {
        object data = FFEStateManager.Instance.LoadCurStateData();
        // If no snapshot exists or it is another type, the fields keep their previous values and
        // NowShowGid is left as it is.
        if (data != null && data is FStateData) {
            FStateData loadData = data as FStateData;

            FUIActorUtil.Instance.NowShowGid = loadData.NowShowGid;
            equipPopPanelActive               = loadData.EquipPopPanelActive;
            materialSlotIndex                 = loadData.MaterialSlotIndex;
            equipIndex                        = loadData.EquipIndex;
        }
    }
}
