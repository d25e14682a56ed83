/*
 * Displays one day's goal from FTaskSysMgr.Instance.dicNewerGoal as a row of awards, task rows,
 * state widgets and a countdown. SetData looks up the goal, fills the title and award slots, then
 * calls SetState. SetState hides every state widget and shows the set that matches goal.state. For
 * the UnFinish and UnStart states it also arms the timer field, which Update counts down each
 * frame. When the timer runs out, a delayed call re-reads the goal's state and redraws the row.
 * The get button sends the goal's day to the reward request.
 */
using UnityEngine;

public class FNewerGoalItem : MonoBehaviour
{
    public UILabel title;
    public FUIItem[] awards;
    public FNewerTaskItem[] tasks;
    public GameObject taskLock;
    public GameObject btnGet;
    public GameObject btnGetGray;
    public GameObject outOfDate;
    public GameObject haveGet;
    public UILabel startTime;
    public UILabel endTime;
    public GameObject itemEffect1;
    public GameObject itemEffect2;
    /// <summary>
    /// Seconds left on the visible countdown. SetState sets it to -1, which means no countdown; the
    /// tick methods do nothing unless it is positive.
    /// </summary>
    float timer;

    /// <summary>
    /// Overwritten only when the day's key is found, so a failed lookup leaves the goal from an
    /// earlier call in place.
    /// </summary>
    private FNewerGoal goal;

    void Awake()
    {
        UIEventListener.Get(btnGet).onClick = OnBtnGetClick;
    }

    public void SetData(int index)
    {
        if (FTaskSysMgr.Instance.dicNewerGoal == null)
        {
            return;
        }
        // Goals are keyed by day starting at 1 while index starts at 0, so index 0 reads day 1.
        if (FTaskSysMgr.Instance.dicNewerGoal.ContainsKey(index + 1))
        {
            goal = FTaskSysMgr.Instance.dicNewerGoal[index + 1];
        }
        if (goal == null)
        {
            FFileLogger.Log("[FNewerGoalItem]::SetData goal data is null in Day:" + (index + 1));
            return;
        }
        title.text = goal.cfg.iDay.ToString();
        // Clamping to both lengths keeps either array in range; with 3 slots and iAwardCount 5,
        // only 3 awards are filled. Slots past the count are not touched here.
        int awardCount = Mathf.Min(awards.Length, goal.cfg.iAwardCount);
        for (int i = 0; i < awardCount; ++i)
        {
            tdrStruct.ResAward award = goal.cfg.astAwards[i];
            awards[i].SetData(award.iID, award.iRevID, award.iNum);
        }
        SetState();
        this.gameObject.SetActive(true);
    }

    private void SetState()
    {
        // Everything is hidden first so that a redraw after a state change leaves no widget from
        // the old state visible.
        timer = -1;
        for (int i = 0; i < tasks.Length; ++i)
        {
            tasks[i].gameObject.SetActive(false);
        }
        outOfDate.SetActive(false);
        endTime.gameObject.SetActive(false);
        startTime.gameObject.SetActive(false);
        haveGet.SetActive(false);
        btnGet.SetActive(false);
        btnGetGray.SetActive(false);
        taskLock.SetActive(false);
        itemEffect1.SetActive(false);
        itemEffect2.SetActive(false);
        switch (goal.state)
        {
            case FNewerGoal.EGoalState.EnableGet:
                SetTask();
                btnGet.SetActive(true);
                break;
            case FNewerGoal.EGoalState.HaveGet:
                SetTask();
                haveGet.SetActive(true);
                break;
            case FNewerGoal.EGoalState.OutOfDate:
                SetTask();
                outOfDate.SetActive(true);
                break;
            case FNewerGoal.EGoalState.UnFinish:
                SetUnFinishState(); 
                break;
            case FNewerGoal.EGoalState.UnStart:
                SetUnStartState();
                break;
        }
    }

    private void SetUnFinishState()
    {
        SetTask();
        
        itemEffect1.SetActive(true);
        itemEffect2.SetActive(true);
        
        endTime.gameObject.SetActive(true);
        btnGetGray.SetActive(true);
        uint nowSvrTime = FGlobalPlayerData.Instance.NowServerTime;
        // The times are unsigned, so subtracting is done only when endTime is later than now. A
        // deadline already reached gets a 10-second countdown instead, so the expiry path runs
        // soon.
        if (goal.endTime <= nowSvrTime)
        {
            timer = 10;
            FFileLogger.Log("[FNewerGoalItem]::SetUnFinishState1 day:" + goal.cfg.iDay + " timer:" + timer + " endTime:" + goal.endTime + " nowSvrTime:" + nowSvrTime);
        }
        else
        {
            timer = goal.endTime - nowSvrTime;
        }
        // A gap over ten days (864000 s) is cut to 30 seconds. For example, endTime minus now =
        // 1000000 gives timer 30, so the state is re-read after about half a minute.
        if (timer > 10 * 24 * 3600)
        {
            timer = 30;
            FFileLogger.Log("[FNewerGoalItem]::SetUnFinishState2 day:" + goal.cfg.iDay + " timer:" + timer + " endTime:" + goal.endTime + " nowSvrTime:" + nowSvrTime);
        }
    }

    private void SetUnStartState()
    {
        // An unstarted goal shows the lock and start time, and no task rows, because SetState
        // already hid them and SetTask is not called.
        taskLock.SetActive(true);
        startTime.gameObject.SetActive(true);
        uint nowSvrTime = FGlobalPlayerData.Instance.NowServerTime;
        if (goal.startTime <= nowSvrTime)
        {
            timer = 10;
            FFileLogger.Log("[FNewerGoalItem]::SetUnStartState1 day:" + goal.cfg.iDay + " timer:" + timer + " startTime:" + goal.startTime + " nowSvrTime:" + nowSvrTime);
        }
        else
        {
            timer = goal.startTime - nowSvrTime;
        }
        if (timer > 10 * 24 * 3600)
        {
            timer = 30;
            FFileLogger.Log("[FNewerGoalItem]::SetUnStartState2 day:" + goal.cfg.iDay + " timer:" + timer + " startTime:" + goal.startTime + " nowSvrTime:" + nowSvrTime);
        }
    }

    private void SetTask()
    {
        taskLock.SetActive(false);
        // The same clamp as the awards: rows past min(tasks.Length, iTaskCnt) stay hidden from
        // SetState.
        int taskCount = Mathf.Min(tasks.Length, goal.cfg.iTaskCnt);
        for (int i = 0; i < taskCount; ++i)
        {
            // The out-of-date flag lets the task row hide its goto button for expired goals.
            tasks[i].SetData(goal.cfg.astTasks[i].iID, i, goal.state == FNewerGoal.EGoalState.OutOfDate);
        }
    }

    private void OnBtnGetClick(GameObject btn)
    {
        if (goal != null)
        {
            FTaskSysMgr.Instance.HandleNewerGoalRewardReq(goal.cfg.iDay);
        }
    }

    void Update()
    {
        // Only the two countdown states tick; the other states show static widgets.
        switch (goal.state)
        {
            case FNewerGoal.EGoalState.UnFinish:
                SetEndTime();
                break;
            case FNewerGoal.EGoalState.UnStart:
                SetStartTime();
                break;
        }
    }

    private void SetEndTime()
    {
        if (timer > 0)
        {
            // Hours and minutes are rounded up. timer 3700 shows (3700/3600)+1 = 2 hours, and
            // timer 125 shows (125/60)+1 = 3 minutes.
            timer -= RealTime.deltaTime;
            if (timer > 3600)
            {
                endTime.text = string.Format(FTableMgr.Instance.GetPopMsgStr(1000009), (int)timer / 3600 + 1);
            }
            else if (timer > 0)
            {
                endTime.text = string.Format(FTableMgr.Instance.GetPopMsgStr(1000007), (int)timer / 60 + 1);
            }
            else
            {
                // This branch runs in the frame where timer drops to zero or below; the outer
                // check then fails on later frames. CancelInvoke keeps at most one pending
                // refresh, which fires 20 seconds later.
                CancelInvoke("DelayReqEnd");
                Invoke("DelayReqEnd", 20);
            }
        }
    }

    void DelayReqEnd()
    {
        // The goal recomputes its own state first, so SetState draws the new state and may start a
        // fresh countdown.
        goal.Update();
        SetState();
    }

    private void SetStartTime()
    {
        if (timer > 0)
        {
            timer -= RealTime.deltaTime;
            int iTemp = (int)timer;
            // The whole-second value drives the text. iTemp 90000 gives 90000/86400 = 1 day and
            // (3600/3600)+1 = 2 hours for message 517.
            if (iTemp > 86400)
            {
                startTime.text = string.Format(FTableMgr.Instance.GetPopMsgStr(517), iTemp / 86400, iTemp % 86400 / 3600 + 1);
            }
            else if (iTemp > 3600)
            {
                startTime.text = string.Format(FTableMgr.Instance.GetPopMsgStr(518), iTemp / 3600 + 1);
            }
            else if (iTemp > 0)
            {
                startTime.text = string.Format(FTableMgr.Instance.GetPopMsgStr(519), iTemp / 60 + 1);
            }
            else
            {
                CancelInvoke("DelayReqStart");
                Invoke("DelayReqStart", 20);
            }
        }
    }

    void DelayReqStart()
    {
        // After the local redraw, the goal data is also requested again from the manager.
        goal.Update();
        SetState();
        // 新服玩法数据过了开始时间,需要重新请求
        FTaskSysMgr.Instance.HandleNewerGoalReq();
    }
}
