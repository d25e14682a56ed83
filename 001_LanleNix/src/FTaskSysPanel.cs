/*
 * A front-end task screen with two tabs, daily and main tasks, each backed by a scroll view of
 * FTaskItem rows. RefreshShowData takes both lists from FTaskSysMgr and binds their counts with
 * per-index callbacks that fill rows and hook the row buttons to claim handlers. A claim calls
 * OnGetAward and saves the row's title in curAwardName; UpdateGetAwardIndex later refreshes the
 * list and, given the awarded task, queues an FPopUITaskAward with that name. The tab red dots
 * follow taskSysMgr.complete and are refreshed after tab switches and list updates. Start adds
 * slide-in tweens that OnEnable replays.
 */
using UnityEngine;
using System;
using protocol;
using System.Collections.Generic;

public class FTaskSysPanel : MonoBehaviour
{
    public FScrollView svEveryDayTask;
    public FScrollView svMainTask;
    public GameObject togEveryDayTask;
    public GameObject togMainTask;
    public GameObject pointEveryDayTask;
    public GameObject pointMainTask;
    public UISprite bgLeft;
    public UISprite bgRight;
    public UISprite bgSV;

    private List<FDailyTask> listDTask = null;    
    private List<FMainTask>  listMTask = null;
    private string curAwardName = null;
    private TweenPosition  twnPosBtm = null;
    private TweenPosition  twnPosBgSV= null;
    private GameObject  curTog = null;
    private bool comeFromLevel;

    /// <summary>
    /// Both tabs share OnTogTaskClick. Awake ends with Hide, so the panel starts inactive and only
    /// becomes visible through Show.
    /// </summary>
    void Awake()
    {
        FFrontEndHUD.Instance.taskSysPanel = this;

        UIEventListener.Get(togEveryDayTask).onClick = OnTogTaskClick;
        UIEventListener.Get(togMainTask).onClick = OnTogTaskClick;

        pointMainTask.SetActive(false);

        // The daily tab is the starting tab, but its toggle stays off until Show passes curTog to
        // OnTogTaskClick.
        curTog = togEveryDayTask;
        if( curTog != null && curTog.GetComponent<UIToggle>() != null )
        {
            curTog.GetComponent<UIToggle>().value = false;
        }

        Hide();
    }

    void OnDestroy()
    {
        twnPosBtm = null;
        twnPosBgSV = null;
        if (FFrontEndHUD.Instance != null)
            FFrontEndHUD.Instance.taskSysPanel = null;
    }

    void Start()
    {
        InitPos();
    }

    void OnEnable()
    {
        if (FFrontEndHUD.Instance.leftTopPanel != null)
        {
            FFrontEndHUD.Instance.leftTopPanel.SetData(OnReturn, FTableMgr.Instance.GetPopMsgStr(522));
        }

        // Because Awake deactivates the object, Start does not run until the first activation, and
        // that first OnEnable comes before Start. The tweens are therefore still null then;
        // InitPos plays them itself. twnPosBgSV is created alongside twnPosBtm, so it is not null
        // here whenever twnPosBtm is not.
        if( twnPosBtm != null )
        {
            twnPosBtm.ResetToBeginning();
            twnPosBtm.enabled = true;

            twnPosBgSV.ResetToBeginning();
            twnPosBgSV.enabled = true;
        }
    }
    
    public void Show()
    {
        // This is read before any rows are filled, because the row callbacks copy it into each
        // row's hideGoto.
        comeFromLevel = FFEStateManager.Instance.CheckIsExist(typeof(FFELevelSelectState));
        // The panel has to be active before RefreshShowData, which returns early while inactive.
        gameObject.SetActive(true);
        OnTogTaskClick(curTog);
        RefreshShowData();
        RefreshTaskPoint();
        DelayRefreshSV();
        
        // A fresh request goes out when either list exists but is empty; a null list does not
        // trigger one.
        if( (listDTask != null && listDTask.Count <= 0) || (listMTask != null && listMTask.Count <= 0) )
        {
            FTaskSysMgr.Instance.HandleTaskReq();
        }
    }

    public void Hide()
    {
        // Unused assets are released on every hide, including the one in Awake.
        FGameRoot.UnloadUnusedAssets();

        if (FFrontEndHUD.Instance._taskAwardPanel)
            FFrontEndHUD.Instance._taskAwardPanel.Hide();

        gameObject.SetActive( false );
    }

    public void RefreshShowData()
    {
        if( gameObject.activeSelf == false )
            return;

        // The list is assigned inside the condition. A null result skips the bind and leaves the
        // scroll view on its previous data.
        if ((listDTask = FTaskSysMgr.Instance.GetOpenDailyTask()) != null)
        {
            svEveryDayTask.BindDataSource( listDTask.Count, ProcessEveryDayTaskItemByIndex, 0 );
        }
        if ((listMTask = FTaskSysMgr.Instance.listMTask) != null)
        {
            svMainTask.BindDataSource( listMTask.Count, ProcessMainTaskItemByIndex, 0 );
        }
    }

    /// <summary>
    /// The order is: hide, re-enable the challenge-page pop queue, send the tutorial click, then
    /// leave the front-end state.
    /// </summary>
    void OnReturn()
    {
        Hide();

        //激活挑战页面弹框
        FGameRoot.Instance.popUIMgr.Enable();

        //引导相关
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.CONDITION_UI_CLICK,
            TutorialClick.BUTTON_TASK_RETURN);

        FFEStateManager.Instance.ExitState();

    }

    public void OnTogTaskClick(GameObject btn)
    {
        FGameRoot.UnloadUnusedAssets();
        // Any other object, such as null, switches no view but still becomes curTog.
        if( btn == togEveryDayTask )
        {
            RefreshTaskPoint();
            svEveryDayTask.gameObject.SetActive( true );
            svMainTask.gameObject.SetActive( false );
        }
        else if( btn == togMainTask )
        {
            RefreshTaskPoint();
            svEveryDayTask.gameObject.SetActive( false );
            svMainTask.gameObject.SetActive( true );
        }
        curTog = btn;
        if( curTog != null && curTog.GetComponent<UIToggle>() != null )
        {
            curTog.GetComponent<UIToggle>().value = true;
        }
    }
    
    public void ChangeToMainTaskTog()
    {
        // Only curTog changes here; the switch is seen at the next Show, which passes curTog to
        // OnTogTaskClick.
        curTog = togMainTask;
    }

    private void ProcessEveryDayTaskItemByIndex(Transform item, int dataIndex)
    {
        // Indices past the current list length leave the row untouched.
        if (dataIndex < listDTask.Count)
        {
            FTaskItem taskItem = item.GetComponent<FTaskItem>();
            taskItem.index = dataIndex;
            taskItem.hideGoto = this.comeFromLevel;
            taskItem.SetData(listDTask[dataIndex]);
            // The handlers are assigned again on every bind, replacing the earlier one rather than
            // adding to it.
            UIEventListener.Get(taskItem.btnNormal).onClick = OnDailyTaskItemClick;
            UIEventListener.Get(taskItem.btnFinish).onClick = OnDailyTaskItemClick;
        }
    }

    private void ProcessMainTaskItemByIndex(Transform item, int dataIndex)
    {
        if (dataIndex < listMTask.Count)
        {
            FTaskItem taskItem = item.GetComponent<FTaskItem>();
            taskItem.index = dataIndex;
            taskItem.hideGoto = this.comeFromLevel;
            taskItem.SetData(listMTask[dataIndex]);
            UIEventListener.Get(taskItem.btnNormal).onClick = OnMainTaskItemClick;
            UIEventListener.Get(taskItem.btnFinish).onClick = OnMainTaskItemClick;
        }
    }

    private void OnDailyTaskItemClick(GameObject btn)
    {
        // The row is found through the button's parent, so btnNormal and btnFinish must be direct
        // children of the FTaskItem object.
        FTaskItem taskItem = btn.transform.parent.GetComponent<FTaskItem>();
        if (taskItem != null && taskItem.info != null && taskItem.info.net != null)
        {            
            if (FForbidManager.Instance.CheckTaskForbid(taskItem.info.net.nID))
            {
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(521)
                                                        , 2f);
                return;
            }
            
            // A task not in the claim state does nothing; only a claimable one calls OnGetAward
            // and saves its title for the award popup.
            if (taskItem.info.state == false)
                return;

            taskItem.info.OnGetAward();
            curAwardName = taskItem.labTaskName.text;
        }
        else
        {
            FFileLogger.LogError("FTaskSysPanel::OnDailyTaskItemClick() taskItem or taskItem.info or taskItem.info.net is null");
        }
    }

    private void OnMainTaskItemClick(GameObject btn)
    {
		
        
        //这个无论如何都要发
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.CONDITION_TASK_AWARD,
            FTutorialTaskSystem.Operating.OP_SelectItem);

        FTaskItem taskItem = btn.transform.parent.GetComponent<FTaskItem>();
        if (taskItem != null && taskItem.info != null && taskItem.info.net != null)
        {
            if (FForbidManager.Instance.CheckTaskForbid(taskItem.info.net.nID))
            {
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(521)
                                                        , 2f);
                return;
            }


            if (taskItem.info.state == false)
                return;
            
            taskItem.info.OnGetAward();
            curAwardName = taskItem.labTaskName.text;
        }
        else
        {
            FFileLogger.LogError("FTaskSysPanel::OnMainTaskItemClick() taskItem or taskItem.info or taskItem.info.net is null");
        }
    }

    /// <summary>
    /// Any type other than DAILY is treated as a main task. Example: claiming a daily row saves its
    /// title, then a call with DAILY and a task rebinds the daily list and pushes a popup with that
    /// title and task. curAwardName is cleared even when oneTask is null.
    /// </summary>
    public void UpdateGetAwardIndex(FKTaskType type, OneTask oneTask)
    {
        if( type == FKTaskType.DAILY )
        {
            listDTask = FTaskSysMgr.Instance.GetOpenDailyTask();
            svEveryDayTask.RefreshCurrent(listDTask.Count);
        }
        else
        {
            listMTask = FTaskSysMgr.Instance.listMTask;
            svMainTask.RefreshCurrent(listMTask.Count);
        }
        
        if(oneTask != null)
        {
            
            FGameRoot.Instance.popUIMgr.Enable();
            FGameRoot.Instance.popUIMgr.PushUI(new FPopUITaskAward(curAwardName, oneTask));
        }

        curAwardName = null;
        RefreshTaskPoint();
    }

    /// <summary>
    /// Like UpdateGetAwardIndex, but without a popup and without touching curAwardName.
    /// </summary>
    public void UpdateTask(FKTaskType type)
    {
        if (type == FKTaskType.DAILY)
        {
            listDTask = FTaskSysMgr.Instance.GetOpenDailyTask();
            svEveryDayTask.RefreshCurrent(listDTask.Count);
        }
        else
        {
            listMTask = FTaskSysMgr.Instance.listMTask;
            svMainTask.RefreshCurrent(listMTask.Count);
        }
        RefreshTaskPoint();
    }

    public void RefreshGetAwardData()
    {
        curAwardName = null;
    }

    private void RefreshTaskPoint()
    {
        // The counts are recomputed first; complete[0] drives the daily dot and complete[1] the
        // main dot.
        FGameRoot.Instance.taskSysMgr.RefreshCompleteCount();
        if( FGameRoot.Instance.taskSysMgr.complete[0] > 0 )
        {
            pointEveryDayTask.SetActive( true );
        }
        else
        {
            pointEveryDayTask.SetActive( false );
        }
        
        if( FGameRoot.Instance.taskSysMgr.complete[1] > 0 )
        {
            pointMainTask.SetActive( true );
        }
        else
        {
            pointMainTask.SetActive( false );
        }
    }

    /// <summary>
    /// Both side backgrounds widen by offsetSpriteW and move apart by half of offsetW each; for
    /// offsetW 100, the right one moves +50 and the left one -50. Their shared parent moves down by
    /// offsetH. The bottom group then slides up 100 units and the scroll background 600 units into
    /// its laid-out position over 0.3 s.
    /// </summary>
    private void InitPos()
    {
        float sprW = FLayoutConst.offsetSpriteW;
        float offsetX = FLayoutConst.offsetW*0.5f;
        bgLeft.width += (int)sprW;
        bgRight.width += (int)sprW;
        FLayoutConst.Translate(bgRight.transform, offsetX, 0);
        FLayoutConst.Translate(bgLeft.transform, -offsetX, 0);
        FLayoutConst.Translate(bgRight.transform.parent, 0, -FLayoutConst.offsetH);
        twnPosBtm = bgRight.transform.parent.gameObject.AddComponent<TweenPosition>();
        if( twnPosBtm != null )
        {
            twnPosBtm.enabled = false;
            twnPosBtm.duration = 0.3f;
            Vector3 to = bgRight.transform.parent.localPosition;
            // to is the current position; changing the local copy afterwards only sets the
            // starting point below it.
            twnPosBtm.to = to;
            to.y -= 100f;
            twnPosBtm.from = to;

            twnPosBtm.ResetToBeginning();
            twnPosBtm.enabled = true;
       }

        twnPosBgSV = bgSV.gameObject.AddComponent<TweenPosition>();
        if( twnPosBgSV != null )
        {
            twnPosBgSV.enabled = false;
            twnPosBgSV.duration = 0.3f;
            Vector3 to = bgSV.transform.localPosition;
            twnPosBgSV.to = to;
            to.y -= 600;
            twnPosBgSV.from = to;

            twnPosBgSV.ResetToBeginning();
            twnPosBgSV.enabled = true;
        }
    }

    /// <summary>
    /// Toggling an active scroll view off and on again makes its disable and enable callbacks run
    /// again after the new bind. An inactive view is left alone.
    /// </summary>
    private void DelayRefreshSV()
    {
        if( svEveryDayTask.gameObject.activeSelf )
        {
            svEveryDayTask.gameObject.SetActive( false );
            svEveryDayTask.gameObject.SetActive( true );
        }

        if( svMainTask.gameObject.activeSelf )
        {
            svMainTask.gameObject.SetActive( false );
            svMainTask.gameObject.SetActive( true );
        }
    }
}
