/*
 * Displays one section of older goals from FTaskSysMgr.Instance.dicOlderGoal, keyed by section
 * number. It follows the same SetData to SetState flow as the day goals but has no countdown.
 * Unused award slots are hidden. An unstarted section shows a hint that depends on the state of
 * the section before it. The active get button requests the section's reward; the gray one only
 * pops a tip.
 */
using UnityEngine;

public class FOlderGoalItem : MonoBehaviour
{
    public UILabel title;
    public FUIItem[] awards;
    public FOlderTaskItem[] tasks;
    public GameObject taskLock;
    public GameObject btnGet;
    public GameObject btnGetGray;
    public GameObject haveGet;
    public UILabel tips;
    public UILabel tips2;
    public GameObject itemEffect1;
    public GameObject itemEffect2;
    float timer;

    private FOlderGoal goal;

    void Awake()
    {
        UIEventListener.Get(btnGet).onClick = OnBtnGetClick;
        UIEventListener.Get(btnGetGray).onClick = OnBtnGetGrayClick;
    }

    public void SetData(int index)
    {
        if (FTaskSysMgr.Instance.dicOlderGoal == null)
        {
            return;
        }
        // Sections are keyed from 1, so index 0 reads section 1.
        if (FTaskSysMgr.Instance.dicOlderGoal.ContainsKey(index + 1))
        {
            goal = FTaskSysMgr.Instance.dicOlderGoal[index + 1];
        }
        if (goal == null)
        {
            FFileLogger.Log("[FOlderGoalItem]::SetData goal data is null in Day:" + (index + 1));
            return;
        }
        title.text = goal.cfg.iSection.ToString();
        int awardCount = Mathf.Min(awards.Length, goal.cfg.iAwardCount);
        for (int i = 0; i < awardCount; ++i)
        {
            tdrStruct.ResAward award = goal.cfg.astAwards[i];
            awards[i].SetData(award.iID, award.iRevID, award.iNum);
        }
        // Slots past the configured award count are hidden, so the row shows no award left over
        // from an earlier use.
        for (int i = awardCount; i < awards.Length; ++i)
        {
            awards[i].gameObject.SetActive(false);            
        }
        SetState();
        this.gameObject.SetActive(true);
    }

    private void SetState()
    {
        timer = -1;
        for (int i = 0; i < tasks.Length; ++i)
        {
            tasks[i].gameObject.SetActive(false);
        }
        tips.gameObject.SetActive(false);
        tips2.gameObject.SetActive(false);
        haveGet.SetActive(false);
        btnGet.SetActive(false);
        btnGetGray.SetActive(false);
        taskLock.SetActive(false); 
        itemEffect1.SetActive(false);
        itemEffect2.SetActive(false);
        switch (goal.state)
        {
            case FOlderGoal.EGoalState.EnableGet:
                SetTask();
                btnGet.SetActive(true);
                break;
            case FOlderGoal.EGoalState.HaveGet:
                SetTask();
                haveGet.SetActive(true);
                break;
            case FOlderGoal.EGoalState.UnFinish:
                SetUnFinishState();
                break;
            case FOlderGoal.EGoalState.UnStart:
                SetUnStartState();
                break;
        }
    }

    private void SetUnFinishState()
    {
        SetTask();
        itemEffect1.SetActive(true);
        // This needs at least two award slots. The second effect is shown only while the second
        // slot is active, which it is not when SetData hid it for a single-award section.
        if (awards[1].gameObject.activeSelf)
        {            
            itemEffect2.SetActive(true);
        }        
        tips.gameObject.SetActive(true);
        btnGetGray.SetActive(true);       
        tips.text = FTableMgr.Instance.GetPopMsgStr(700309);     
    }

    private void SetUnStartState()
    {
        SetTask();
        tips2.gameObject.SetActive(true);

        // The hint reads the previous section, for example section 2 for section 3. Message 700310
        // is used if that section is claimable or claimed, and 700311 otherwise. A section with no
        // predecessor, such as the first, hides the hint.
        if (FTaskSysMgr.Instance.dicOlderGoal.ContainsKey(goal.cfg.iSection - 1))
        {
            FOlderGoal preGoal = FTaskSysMgr.Instance.dicOlderGoal[goal.cfg.iSection - 1];
            if (preGoal.state == FOlderGoal.EGoalState.EnableGet || preGoal.state == FOlderGoal.EGoalState.HaveGet)
            {
                tips2.text = FTableMgr.Instance.GetPopMsgStr(700310);
            }
            else
            {
                tips2.text = FTableMgr.Instance.GetPopMsgStr(700311);
            }
    
        }
        else
        {
            tips2.gameObject.SetActive(false);
        }
    }

    private void SetTask()
    {
        taskLock.SetActive(false);
        int taskCount = Mathf.Min(tasks.Length, goal.cfg.iTaskCnt);
        for (int i = 0; i < taskCount; ++i)
        {
            // The goal's state is passed on so that task rows in an unstarted section can force
            // the unfinished look.
            tasks[i].SetData(goal.cfg.astTasks[i].iID, i, goal.state);
        }
    }

    private void OnBtnGetClick(GameObject btn)
    {
        if (goal != null)
        {
            FTaskSysMgr.Instance.HandleOlderGoalRewardReq(goal.cfg.iSection);
        }
    }

    private void OnBtnGetGrayClick(GameObject btn)
    {
        // The gray button appears only for unfinished sections, so clicking it shows the
        // unfinished-task tip instead of sending a request.
        FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(protocol.protocolMacros.TASK_AWARD_TASK_UNFINISHED), 2);
    }
}
