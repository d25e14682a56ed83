/*
 * Team screen state. On exit it saves the selected member slot's TeamIndex into the manager's top
 * history entry, and on entry it writes that value back as the team panel's ResetIndex before
 * showing the panel. The HUD reference is cached on entry and reused on exit.
 */
using UnityEngine;

public class FFETeamState : FFEStateBase
{
    public class FStateData
    {
        public int resetIndex;
    }

    private FFrontEndHUD mHud;
    public override bool OnEnter()
    {
        mHud = FFrontEndHUD.Instance;
        if (mHud == null || mHud.teamPanel == null)
        {
            FDebug.LogError("FFETeamState OnEnter not Find FFrontEndHUD or FUITeamInfoGroup.");
            // Returning false here does not stop FFEStateManager from keeping this state active.
            return false;
        }

        if(mHud.leftTopPanel != null)
        {
            mHud.leftTopPanel.SetActiveState(true);
        }
        // ResetIndex is restored before Show(true), so the panel opens on the saved slot.
        LoadData();
        mHud.teamPanel.gameObject.SetActive(true);
        mHud.teamPanel.Show(true);

        return true;
    }

    public override void OnExit()
    {
        SaveData();
        if (mHud != null)
        {
            if (mHud._teamPanel != null)
            {
                mHud._teamPanel.Hide();
            }
            if (mHud._leftTopPanel != null)
            {
                mHud._leftTopPanel.SetActiveState(false);
            }
        }
    }

    private void SaveData()
    {
        // When no slot is selected nothing is saved, and the entry keeps whatever data it already
        // had.
        if (FFrontEndHUD.Instance != null && FFrontEndHUD.Instance._teamPanel != null &&
            FFrontEndHUD.Instance._teamPanel.mCurSelectMemberSlot != null)
        {
            FStateData data = new FStateData();
            data.resetIndex = FFrontEndHUD.Instance._teamPanel.mCurSelectMemberSlot.TeamIndex;
            FFEStateManager.Instance.SaveCurStateData(data);
        }
    }

    private void LoadData()
    {
        object data = FFEStateManager.Instance.LoadCurStateData();
        if (data != null && data is FStateData && FFrontEndHUD.Instance != null)
        {
            FStateData stateData= data as FStateData;
            FFrontEndHUD.Instance.teamPanel.ResetIndex = stateData.resetIndex;
        }
    }
}
