/*
 * Two screens list goal rows from FTaskSysMgr: one row per day for a fixed seven-day set, and one
 * row per section. Each screen registers itself on FFrontEndHUD in Awake, clears that reference in
 * OnDestroy, and widens its scroll view's clip region once. Show binds the scroll view to the
 * dictionary count, and each visible row is filled by a callback that passes its index to the row
 * component. RefreshData redraws only while the screen is active, and ShowGetAward pushes a reward
 * popup for one key. The return button copies the current day or section into the start value
 * before leaving the state.
 */
using protocol;
using tdrStruct;
using UnityEngine;

#region 分日成就
public class FUINewerGoalSys : MonoBehaviour 
{
    /// <summary>
    /// Show and RefreshData build the day list only when the dictionary holds exactly this many
    /// entries; any other count hides the scroll view in Show.
    /// </summary>
    private const int MAX_NEWER_DAY = 7;
    public FScrollView svDailyGoals;

    public FUINewerGoalSys() { }

    /// <summary>
    /// Unlike the section screen, this one hides itself right after registering, so it starts
    /// inactive until Show is called.
    /// </summary>
    private void Awake()
    {
        FFrontEndHUD.Instance.NewerGoalSys = this;
        InitSelfAdaption();
        Hide();
    }

    private void OnDestroy()
    {
        // The HUD singleton may already be gone during teardown, so its reference is cleared only
        // when it still exists.
        if (FFrontEndHUD.Instance != null)
        {
            FFrontEndHUD.Instance.NewerGoalSys = null;
        }
    }

    public void Show()
    {
        if (FFrontEndHUD.Instance.leftTopPanel != null)
        {
            FFrontEndHUD.Instance.leftTopPanel.SetData(OnReturn, FTableMgr.Instance.GetPopMsgStr(523));
        }

        gameObject.SetActive(true);
        //构建日常成就选项
        if (FTaskSysMgr.Instance.dicNewerGoal != null && FTaskSysMgr.Instance.dicNewerGoal.Count == MAX_NEWER_DAY)
        {
            // The day number is 1-based and the scroll start index is 0-based, so day 3 opens the
            // list at row 2.
            svDailyGoals.BindDataSource(FTaskSysMgr.Instance.dicNewerGoal.Count, UpdateItemByIndex, FTaskSysMgr.Instance.curNewerDay - 1);
            FTaskSysMgr.Instance.CurDayStart = FTaskSysMgr.Instance.curNewerDay;
            svDailyGoals.gameObject.SetActive(true);
        }
        else
        {
            svDailyGoals.gameObject.SetActive(false);
        }
    }

    public void Hide()
    {
        if (FFrontEndHUD.Instance._taskAwardPanel)
        {
            FFrontEndHUD.Instance._taskAwardPanel.Hide();
        }
        if (FFrontEndHUD.Instance._itemTips)
        {
            FFrontEndHUD.Instance._itemTips.Hide();
        }
        gameObject.SetActive(false);
    }

    public void RefreshData()
    {
        // While the screen is hidden nothing is redrawn; the next Show rebinds the data anyway.
        if (!gameObject.activeSelf)
        {
            return;
        }
        //更新日常成就
        if (FTaskSysMgr.Instance.dicNewerGoal != null && FTaskSysMgr.Instance.dicNewerGoal.Count == MAX_NEWER_DAY)
        {
            svDailyGoals.RefreshCurrent(FTaskSysMgr.Instance.dicNewerGoal.Count);
        }
    }

    public void ShowGetAward(int day)
    {
        // An unknown day key does nothing, so no popup is shown and popUIMgr is not enabled.
        if (FTaskSysMgr.Instance.dicNewerGoal != null && FTaskSysMgr.Instance.dicNewerGoal.ContainsKey(day))
        {
            string daystr = string.Format(FTableMgr.Instance.GetPopMsgStr(524), day.ToString());
            FNewerGoal goal = FTaskSysMgr.Instance.dicNewerGoal[day];
            FGameRoot.Instance.popUIMgr.Enable();
            FGameRoot.Instance.popUIMgr.PushUI(new FPopUITaskAward(daystr, goal.cfg));
        }
    }

    private void OnReturn()
    {
        FGameRoot.Instance.popUIMgr.Enable();
        FTaskSysMgr.Instance.CurDayStart = FTaskSysMgr.Instance.curNewerDay;
        FFEStateManager.Instance.ExitState();
    }

    /// <summary>
    /// Rows without an FNewerGoalItem component are left untouched.
    /// </summary>
    void UpdateItemByIndex(Transform item, int index)
    {
        FNewerGoalItem itemT = item.GetComponent<FNewerGoalItem>();
        if (itemT != null)
        {
            itemT.SetData(index);
        }
    }

    void InitSelfAdaption()
    {
        //始终显示左边
        Vector4 panelClip = svDailyGoals.panel.baseClipRegion;
        // In NGUI the z component of baseClipRegion is the clip width, so it grows by twice
        // offsetW; with offsetW 20 the width grows by 40.
        panelClip.z = panelClip.z + FLayoutConst.offsetW * 2.0f;
        svDailyGoals.panel.baseClipRegion = panelClip;
    }
}
#endregion

#region 分节成就
/// <summary>
/// Works like the day screen, but with no fixed count check, it is not hidden in Awake, and it
/// records CurSectionStart on return.
/// </summary>
public class FUIOlderGoalSys : MonoBehaviour
{
    public FScrollView svSectionGoals;
    public FUIOlderGoalSys() { }

    private void Awake()
    {
        FFrontEndHUD.Instance.olderGoalSys = this;
        InitSelfAdaption();
    }

    void InitSelfAdaption()
    {
        //始终显示左边
        Vector4 panelClip = svSectionGoals.panel.baseClipRegion;
        panelClip.z = panelClip.z + FLayoutConst.offsetW * 2.0f;
        svSectionGoals.panel.baseClipRegion = panelClip;
    }

    private void OnDestroy()
    {
        if (FFrontEndHUD.Instance != null)
        {
            FFrontEndHUD.Instance.olderGoalSys = null;
        }
    }

    public void Show()
    {
        if (FFrontEndHUD.Instance.leftTopPanel != null)
        {
            FFrontEndHUD.Instance.leftTopPanel.SetData(OnReturn, FTableMgr.Instance.GetPopMsgStr(700308));
        }

        gameObject.SetActive(true);
        //构建分节成就选项
        if (FTaskSysMgr.Instance.dicOlderGoal != null)
        {
            // The 1-based section number becomes a 0-based start row, as in the day screen.
            svSectionGoals.BindDataSource(FTaskSysMgr.Instance.dicOlderGoal.Count, UpdateSectionItemByIndex, FTaskSysMgr.Instance.curOlderSection - 1);
        }
    }

    public void Hide()
    {
        if (FFrontEndHUD.Instance._taskAwardPanel)
        {
            FFrontEndHUD.Instance._taskAwardPanel.Hide();
        }
        if (FFrontEndHUD.Instance._itemTips)
        {
            FFrontEndHUD.Instance._itemTips.Hide();
        }
        gameObject.SetActive(false);
    }

    void UpdateSectionItemByIndex(Transform trans, int index)
    {
        FOlderGoalItem goalItem = trans.GetComponent<FOlderGoalItem>();
        if (goalItem != null)
        {
            goalItem.SetData(index);
        }
    }

    private void OnReturn()
    {
        FGameRoot.Instance.popUIMgr.Enable();
        // Stores the current section as the start section before the state exits.
        FTaskSysMgr.Instance.CurSectionStart = FTaskSysMgr.Instance.curOlderSection;
        FFEStateManager.Instance.ExitState();
    }

    public void RefreshData()
    {
        if (!gameObject.activeSelf)
        {
            return;
        }
        //更新分节成就
        if (FTaskSysMgr.Instance.dicOlderGoal != null)
        {
            svSectionGoals.RefreshCurrent(FTaskSysMgr.Instance.dicOlderGoal.Count);
        }
    }

    public void ShowGetAward(int section)
    {
        if (FTaskSysMgr.Instance.dicOlderGoal != null && FTaskSysMgr.Instance.dicOlderGoal.ContainsKey(section))
        {
            string sectionStr = string.Format(FTableMgr.Instance.GetPopMsgStr(700312), section.ToString());
            FOlderGoal goal = FTaskSysMgr.Instance.dicOlderGoal[section];
            FGameRoot.Instance.popUIMgr.Enable();
            FGameRoot.Instance.popUIMgr.PushUI(new FPopUITaskAward(sectionStr, goal.cfg));
        }
    }
}
#endregion
