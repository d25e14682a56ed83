/*
 * Keeps the alternate lansquenet panel's resetIndex across visits. OnEnter restores the index from
 * the state manager's saved data before showing the panel. OnExit saves the index back and then
 * hides the panel. The index travels wrapped in the nested FStateData class, so LoadData can check
 * the type of whatever the manager returns.
 */
using UnityEngine;

public class FFEAlternateLansquenetState : FFEStateBase
{
    public class FStateData
    {
        public int index;
    }

    FFrontEndHUD hud;
    public override bool OnEnter()
    {
        hud = FFrontEndHUD.Instance;
        if (hud == null || hud.alternateLansquenet == null)
        {
            FDebug.Log("this.hud == null || this.hud.playerLevelUpMenu == null");
            return false;
        }

        LoadData();

        hud.alternateLansquenet.gameObject.SetActive(true);
        hud.leftTopPanel.SetActiveState(true);
        hud.leftBottomPanel.SetActiveState(false);

        return true;
    }

    public override void OnExit()
    {
        SaveData();

        if (hud == null || hud.alternateLansquenet == null)
        {
            FDebug.Log("this.hud == null || this.hud.playerLevelUpMenu == null");
            return;
        }
        hud.alternateLansquenet.gameObject.SetActive(false);
        hud.leftTopPanel.SetActiveState(false);
    }

    void SaveData()
    {
        FStateData data = new FStateData();
        data.index = hud.alternateLansquenet.resetIndex;
        FFEStateManager.Instance.SaveCurStateData(data);
    }

    void LoadData()
    {
        object obj = FFEStateManager.Instance.LoadCurStateData();
        // If nothing was saved, or the saved object is of another type, resetIndex stays as the
        // panel already had it.
        if (obj != null && obj is FStateData)
        {
            FStateData data = obj as FStateData;
            hud.alternateLansquenet.resetIndex = data.index;
        }
    }
}
