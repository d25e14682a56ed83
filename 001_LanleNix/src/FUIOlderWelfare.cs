/*
 * Fills the older-player welfare panel with two lists: daily awards filtered from the config table
 * by the player's contribution value, and growth tasks taken from the manager. Awake grows both
 * scroll views downward by the shared layout offset and saves the result as a baseline. Each Show
 * restores that baseline and grows the views by 80 more when the FUIHaulBackSys tab row is hidden.
 * It then binds the data sources. FUIHaulBackSys calls Show, RefreshAwards and RefreshTaskList as
 * events arrive.
 */
using System.Collections.Generic;
using UnityEngine;

// 回归老玩家福利面板
public class FUIOlderWelfare : MonoBehaviour
{
    public UILabel title;
    public UILabel taskTips;
    public FMultiTierScrollView svAwards;
    public FMultiTierScrollView svTasks;

    // 连续签到回报
    private List<tdrStruct.ResSavePlayerDailyAwardCfg> listDailyAward = new List<tdrStruct.ResSavePlayerDailyAwardCfg>();

    // 豪迈成长任务
    private List<FRandTask> listOlderTask;

    private bool isExpandSize;
    private Vector3 svAwardsPos;
    private Vector4 svAwardsSize;
    private Vector3 svTasksPos;
    private Vector4 svTasksSize;

    void Awake()
    {
        FFrontEndHUD.Instance.OlderWelfare = this;
        // 向下延长偏移量
        FLayoutConst.ExpandSize(svAwards.panel, 0, FLayoutConst.offsetH);
        // Moves the view down by half the added height, paired with the expansion above.
        FLayoutConst.Translate(svAwards.transform, 0, -FLayoutConst.offsetH * 0.5f);
        // 向下延长偏移量
        FLayoutConst.ExpandSize(svTasks.panel, 0, FLayoutConst.offsetH);
        FLayoutConst.Translate(svTasks.transform, 0, -FLayoutConst.offsetH * 0.5f);

        // Captured after the first expansion; AdjustSize restores this layout before any further
        // change, so repeated Show calls do not keep growing the views.
        svAwardsPos = svAwards.transform.localPosition;
        svAwardsSize = svAwards.panel.baseClipRegion;
        svTasksPos = svTasks.transform.localPosition;
        svTasksSize = svTasks.panel.baseClipRegion;

        taskTips.text = FTableMgr.Instance.GetPopMsgStr(700574);
    }

    void AdjustSize()
    {
        // Resets scroll state before restoring the saved clip region and position.
        svAwards.Reset();
        svTasks.Reset();
        svAwards.panel.baseClipRegion = svAwardsSize;
        svAwards.transform.localPosition = svAwardsPos;
        svTasks.panel.baseClipRegion = svTasksSize;
        svTasks.transform.localPosition = svTasksPos;

        // When the HUD has no such system, it has no current toggle, or its tab row is hidden,
        // both views gain 80 more height and move down 40.
        if (FFrontEndHUD.Instance._haulbackSys == null ||
            FFrontEndHUD.Instance._haulbackSys.curTogGo == null ||
            !FFrontEndHUD.Instance._haulbackSys.curTogGo.transform.parent.gameObject.activeSelf)
        {
            FLayoutConst.ExpandSize(svAwards.panel, 0, 80);
            FLayoutConst.Translate(svAwards.transform, 0, -40);

            FLayoutConst.ExpandSize(svTasks.panel, 0, 80);
            FLayoutConst.Translate(svTasks.transform, 0, -40);
        }
        // Lets the scroll views take up the final panel sizes.
        svAwards.RefreshSizeInfo();
        svTasks.RefreshSizeInfo();
    }

    public void Show()
    {
        gameObject.SetActive(true);

        AdjustSize();

        int contributionNum = FGameRoot.Instance.haulBackMgr.contributionValue;
        title.text = string.Format(FTableMgr.Instance.GetPopMsgStr(700506), contributionNum);
        
        listDailyAward.Clear();
        for (int i = 0; i < FTableMgr.Instance.savePlayerDailyAwardCfg.Count; i++)
        {
            var cfg = FTableMgr.Instance.savePlayerDailyAwardCfg.GetRecord(i);
            // A row matches when From <= value < To; e.g. with value 150, a row from 100 to 200
            // matches, while a row from 150 to 150 never matches.
            if(cfg != null && (cfg.iContributionValueFrom <= contributionNum && cfg.iContributionValueTo > contributionNum))
            {
                listDailyAward.Add(cfg);
            }            
        }

        listOlderTask = FGameRoot.Instance.haulBackMgr.listOlderTask;

        // Passes loginDays - 1 as the last argument, e.g. 3 login days give 2.
        svAwards.BindDataSource(listDailyAward.Count, UpdateAwardByIndex, UpdateAwardKeyByIndex, FGameRoot.Instance.haulBackMgr.loginDays - 1);
        svTasks.BindDataSource(listOlderTask.Count, UpdateTaskByIndex, UpdateTaskKeyByIndex);

        // The tip is shown only when there are no tasks.
        taskTips.gameObject.SetActive(listOlderTask.Count <= 0);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void RefreshAwards()
    {
        // Redraws the current items from the existing list; the daily award list is not rebuilt
        // here.
        svAwards.RefreshCurrent(listDailyAward.Count);
    }

    public void RefreshTaskList()
    {
        // Null until Show has run once.
        if (listOlderTask == null)
            return;

        svTasks.RefreshCurrent(listOlderTask.Count);
        taskTips.gameObject.SetActive(listOlderTask.Count <= 0);
    }

    void UpdateAwardByIndex(Transform trans, int index)
    {
        FUIOlderWelfareAward award = trans.GetComponent<FUIOlderWelfareAward>();
        // The index bound skips items the scroll view asks for beyond the end of the list.
        if (award != null && index < listDailyAward.Count)
        {
            award.SetData(listDailyAward[index]);
        }
    }

    int UpdateAwardKeyByIndex(int index)
    {
        // Every row returns key 1.
        return 1;
    }

    void UpdateTaskByIndex(Transform trans, int index)
    {
        FUIOlderWelfareTask task = trans.GetComponent<FUIOlderWelfareTask>();
        if (task != null && index < listOlderTask.Count)
        {
            task.SetData(listOlderTask[index]);
        }
    }

    int UpdateTaskKeyByIndex(int index)
    {
        return 1;
    }
}
