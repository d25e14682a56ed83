/*
 * Shows the alarm-task screen and keeps it in step with the state held by FAlarmMgr. Awake
 * registers the panel on the HUD and hides it. Show activates it, closes the rank list, rebuilds
 * the view through RefreshShow, then decides whether the tutorial appears. RefreshShow first
 * switches every element off, then turns on only what the alarm state allows: nothing, an ended
 * marker, or the random option slots with their countdown. Before acceptance it shows an accept
 * button; after acceptance it shows the used time and the selected task's details. Update polls
 * the remaining time each frame and calls RefreshShow again when it reaches zero.
 */
using System.Collections.Generic;
using UnityEngine;

public class FUIAlarmTaskPanel : MonoBehaviour
{
    // 难度介绍
    public FUIAlarmTaskRule ruleTipsPanel;

    public FUIAlarmTaskRank rankListPanel;
    // 当前警报剩余时间
    public UILabel curAlarmRestTime;

	public UILabel alarmUseTime;
    // 选中
    public GameObject chooseOuter;
    // 3个随机选项
    public FUIAlarmSlot[] randomPosis;
    // 任务条件显示区域
    public FUIAlarmTaskItem taskItem;
    // 还强制没有接受任务
    public GameObject acceptAlarmObj;
    // 全部通关
    public GameObject isComplete;
    // 已经通关了
    public GameObject isCurEnd;
    // 教学面板
    public FUITutorialAlarmPanel tutorialPanel;

    /// <summary>
    /// Active option slots collected by RefreshShow in slot order; position k here pairs with
    /// FAlarmMgr.listTask[k] in SetTaskState and OnItemClick.
    /// </summary>
    private List<GameObject> taskObjs = new List<GameObject>();
    //选择
    private GameObject chooseObj;
    // 是否在进行警报任务
    private bool isDurAlarm;
    // 是否接取任务
    private bool isAccept = true;

    void Awake()
    {
        // Registers this panel on the HUD so other code can reach it; OnDestroy clears the
        // reference.
        FFrontEndHUD.Instance.UIAlarmTaskPanel = this;

        if (acceptAlarmObj)
        {
            UIEventListener.Get(acceptAlarmObj).onClick = OnAcceptClick;
        }

        // Starts hidden; Show makes it visible.
        Hide();
    }

    void Update()
    {
        // 时间更新
        if (curAlarmRestTime != null && curAlarmRestTime.gameObject.activeSelf)
        {
            // Polled while the countdown label is visible. When the remaining time reaches zero
            // the label is hidden and RefreshShow switches to the ended state, which keeps the
            // label hidden, so this branch runs once.
            uint curTime = FAlarmMgr.Instance.NowAlarmLeftTime;
            SetTimeDesc(curTime);
            if (curTime <= 0)
            {
                curAlarmRestTime.gameObject.SetActive(false);
                RefreshShow();
            }
        }
		if (alarmUseTime != null && alarmUseTime.gameObject.activeSelf)
		{
			// Once selfNowFinishSpeed is positive it is shown divided by 1000 (for example 95000
			// shows as 95); until then AcceptTime is shown unscaled.
			if(FAlarmMgr.Instance.selfNowFinishSpeed > 0)
			{
				SetCurUseTime((uint)(FAlarmMgr.Instance.selfNowFinishSpeed/1000));
			}
			else
			{
				SetCurUseTime((uint)FAlarmMgr.Instance.AcceptTime);
			}
		}
    }

    void SetTimeDesc(uint time)
    {
        curAlarmRestTime.text = FGlobalPlayerData.Instance.GetTimeDesc(time);
    }
	void SetCurUseTime(uint time)
	{
		alarmUseTime.text = FGlobalPlayerData.Instance.GetTimeDesc(time);
	}

	public void Show()
	{
        if (FFrontEndHUD.Instance.leftTopPanel != null)
        {
            // Gives the shared top-left bar this panel's title text and OnReturn as its back
            // action.
            FFrontEndHUD.Instance.leftTopPanel.SetData(OnReturn, FTableMgr.Instance.GetPopMsgStr(700626), null);
        }

        gameObject.SetActive(true);

        //刚打开排行榜是隐藏
        if (rankListPanel != null)
        {
            rankListPanel.Close();
        }
		RefreshShow();

        CheckShowTipsPanel();
	}

    void CheckShowTipsPanel()
    {
        // 第一次
        if (tutorialPanel != null)
        {
            // Hidden first, so the tutorial is visible only when FAlarmMgr.IsShowTutorial returns
            // true on this Show.
            tutorialPanel.Hide();
        }
        if (!FAlarmMgr.Instance.IsShowTutorial())
        {
            return;
        }

        if (tutorialPanel != null)
        {
            tutorialPanel.Show();
        }
    }

    void RefreshState()
    {

    }

    public void RefreshShow()
    {
        isDurAlarm = FAlarmMgr.Instance.isDurAlarm;
        isAccept = FAlarmMgr.Instance.isAccept();
        // taskObjs is cleared here but chooseObj is not, so an earlier selection carries over into
        // the refresh.
        taskObjs.Clear();

        // 默认状态
        for (int i = 0; i < randomPosis.Length; i++)
        {
            // Every element is switched off first; the branches below switch on only what the
            // current alarm state needs.
            randomPosis[i].gameObject.SetActive(false);
        }
        if (isCurEnd)
        {
            isCurEnd.SetActive(false);
        }
        if (curAlarmRestTime)
        {
            curAlarmRestTime.gameObject.SetActive(false);
        }
        if (acceptAlarmObj)
        {
            acceptAlarmObj.SetActive(false);
        }
        if (chooseOuter)
        {
            chooseOuter.SetActive(false);
        }
        if (taskItem)
        {
            taskItem.gameObject.SetActive(false);
        }
		if (alarmUseTime)
		{
			alarmUseTime.gameObject.SetActive(false);
		}

        if (isComplete)
        {
            // Set regardless of alarm state; when no alarm is running, this is the only one of
            // these elements that can be shown.
            isComplete.SetActive(FAlarmMgr.Instance.CheckIsAllComplete());
        }

        // 不在警报
        if (!isDurAlarm)
        {
            return;
        }
        // 当前警报结束了
        if (FAlarmMgr.Instance.NowAlarmLeftTime <= 0)
        {
            // The alarm is still flagged as running but has no time left, so only the ended marker
            // (and possibly the completion marker) is shown.
            if (isCurEnd)
            {
                isCurEnd.SetActive(true);
            }
            return;
        }


        // 遍历描述列表
        for (int i = 0; i < randomPosis.Length; i++)
        {
            // Slot i is shown when i appears in randIndex, and taskObjs keeps slot order, not
            // randIndex order. For example, randIndex {2, 0} gives taskObjs [slot0, slot2], so
            // slot0 pairs with listTask[0]. An index that appears twice adds its slot twice.
            for (int j = 0; j < FAlarmMgr.Instance.randIndex.Count; j++)
            {
                // 需要显示的
                if (FAlarmMgr.Instance.randIndex[j] == i)
                {
                    randomPosis[i].gameObject.SetActive(true);

                    if (chooseOuter)
                    {
                        chooseOuter.SetActive(true);
                    }

                    taskObjs.Add(randomPosis[i].gameObject);

                    // The click handler is reassigned on each refresh and replaces any earlier
                    // one.
                    UIEventListener.Get(randomPosis[i].gameObject).onClick = OnItemClick;
                }
            }
        }

        // Needs taskObjs as filled by the loop above.
        SetTaskState();
        if (curAlarmRestTime)
        {
            curAlarmRestTime.gameObject.SetActive(true);
        }

        // Before acceptance: the accept button is shown and the highlight hidden, with no
        // used-time label and no task details.
        if (!isAccept)
        {
            if (acceptAlarmObj)
            {
                acceptAlarmObj.SetActive(true);
            }
            if (chooseOuter)
            {
                chooseOuter.SetActive(false);
            }

            return;
        }
        // 用时显示
        if (alarmUseTime)
        {
            alarmUseTime.gameObject.SetActive(true);
        }

        // 刚接受任务的情况
        RefreshChoose();
    }

    /// <summary>
    /// 当主动刷新时，刷新
    /// </summary>
    public void RefreshChoose()
    {
        // 没有选中时默认选第一个
        if (chooseObj == null && taskObjs.Count > 0)
        {
            // Defaults to the first shown slot. If taskObjs is empty, chooseObj stays null and
            // OnItemClick returns at once.
            chooseObj = taskObjs[0];
        }
        OnItemClick(chooseObj);
    }

    void SetTaskState()
    {
        for (int i = 0; i < taskObjs.Count; i++)
        {
            // Pairs slots with tasks by position; slots beyond listTask's count, or with a null
            // entry, keep their earlier state.
            if (FAlarmMgr.Instance.listTask.Count > i && taskObjs[i] != null && FAlarmMgr.Instance.listTask[i] != null)
            {
                FUIAlarmSlot slot = taskObjs[i].GetComponent<FUIAlarmSlot>();
                if (slot == null)
                {
                    continue;
                }

                if (FAlarmMgr.Instance.listTask[i].state)
                {
                    slot.setState(true);
                }
                else
                {
                    slot.setState(false);
                }
            }
        }
    }

	public void OnItemClick(GameObject obj)
    {
        if (obj == null)
        {
            return;
        }

        if (chooseOuter)
        {
            // The highlight copies the clicked slot's local position.
            chooseOuter.transform.localPosition = obj.transform.localPosition;
        }

		if (taskItem)
		{
			// Details are hidden first. They reappear only when the task is accepted and obj is
			// one of taskObjs with a matching listTask entry.
			taskItem.gameObject.SetActive(false);
		}

        if (!isAccept)
        {
            return;
        }
        
		for(int i = 0; i < taskObjs.Count; i++)
		{
			if(obj == taskObjs[i] && FAlarmMgr.Instance.listTask.Count > i)
			{
				if(taskItem)
				{
					taskItem.SetData(FAlarmMgr.Instance.listTask[i]);
					taskItem.gameObject.SetActive(true);
				}
				
				break;
			}
		}
    }

    // 接受警报任务
    public void OnAcceptClick(GameObject obj)
    {
        if (FAlarmMgr.Instance)
        {
            // Only forwards the request; nothing in this method refreshes the panel.
            FAlarmMgr.Instance.HandleAlarmAcceptReq();
        }
    }

	public void Hide()
	{
		//刚打开排行榜是隐藏
		if (rankListPanel != null)
		{
			rankListPanel.Close();
		}

		// 说明界面关掉
		if (ruleTipsPanel != null)
		{
			ruleTipsPanel.Close();
		}
		gameObject.SetActive(false);
	}

    void OnReturn()
    {
        // Back action set in Show: re-enables the pop-up UI manager, then leaves the current
        // front-end state.
        FGameRoot.Instance.popUIMgr.Enable();

        FFEStateManager.Instance.ExitState();
    }

    #region rank
    public void DoOpenRankPanel()
    {
        if (rankListPanel != null)
        {
            rankListPanel.Show();
        }
    }
    public void RefreshRankPanel()
    {
        // Only refreshes an open rank list; a closed one rebuilds itself in OnEnable when shown.
        if (rankListPanel != null && rankListPanel.gameObject.activeSelf)
        {
            rankListPanel.RefreshShow();
        }
    }

    public void DoOpenHelpPanel()
    {
        if(FFrontEndHUD.Instance && FFrontEndHUD.Instance.rulePanel)
        {
            FFrontEndHUD.Instance.rulePanel.Show(RulePanelType.AlarmTask);
        }
    }

    // 页面开始
    public void DoStartTask()
    {
    }
    #endregion

    void OnDestroy()
    {
        if (FFrontEndHUD.Instance != null)
        {
            // Clears the HUD reference only while the HUD still exists.
            FFrontEndHUD.Instance.UIAlarmTaskPanel = null;
        }
    }
}
