/*
 * Hosts a two-tab screen: toggles[0] shows the summon-friends view and toggles[1] shows the
 * older-player welfare view, both reached through FFrontEndHUD. It registers itself with the HUD
 * in Awake and listens for four dispatcher events while enabled. Each event is routed to a refresh
 * of the visible view plus the two red-point badges. Show decides which tab is allowed, and
 * whether the tab row is visible, from the back time, the comeback activity state, and the forbid
 * and lock checks for functions 41 and 42.
 */
using UnityEngine;

public class FUIHaulBackSys : MonoBehaviour, IEventListener
{
    public GameObject togsGo;
    /// <summary>
    /// toggles and redPoints are indexed 0 and 1 directly, so each needs at least two entries.
    /// </summary>
    public GameObject[] toggles;
    public GameObject[] redPoints;
    /// <summary>
    /// The currently selected toggle; its parent object is treated as the tab row and hidden when
    /// only one tab may be used.
    /// </summary>
    [HideInInspector]
    public GameObject curTogGo;

    void Awake()
    {
        // Registering in Awake lets other views, such as FUIOlderWelfare, read this component
        // through the HUD.
        FFrontEndHUD.Instance.HaulbackSys = this;

        for (int i = 0; i < toggles.Length; ++i)
        { 
            // Every toggle click goes through SetToggle, which switches views by comparing the
            // clicked object with toggles[0] and toggles[1].
            UIEventListener.Get(toggles[i]).onClick = SetToggle;
        }

        curTogGo = toggles[0];

        // The tab row is hidden at load when there is no back time left, the comeback activity is
        // inactive, or function 41 or 42 is forbidden or locked; Show repeats these checks each
        // time it opens.
        if (FGameRoot.Instance.haulBackMgr.backTime <= 0 || !FGameRoot.Instance.idipActiveMgr.CheckActiveState(protocol.WFActivityType.WF_ACTIVITY_TYPE_COMEBACK, 0) ||
            FGlobalMiscData.Instance.CheckFuncForbid(42) || FGlobalMiscData.Instance.CheckFuncLock(42) || FGlobalMiscData.Instance.CheckFuncForbid(41) || FGlobalMiscData.Instance.CheckFuncLock(41))
        {
            curTogGo.transform.parent.gameObject.SetActive(false);
        }
    }

    void OnEnable()
    {
        // Each time this object is enabled, the left-top panel's return action is bound to
        // OnReturn, with pop message 700562 as its text.
        if (FFrontEndHUD.Instance._leftTopPanel)
            FFrontEndHUD.Instance._leftTopPanel.SetData(OnReturn, FTableMgr.Instance.GetPopMsgStr(700562));
        // Attach and detach are paired with OnEnable and OnDisable, so the listener is registered
        // only while the object is active.
        AttachEvent();
    }

    void OnDisable()
    {
        DetachEvent();
    }

    public void AttachEvent()
    {
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.EVT_OLDER_WELFARE_AWARD_REFRESH);
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.EVT_SUMMON_FRIENDS_LIST_REFRESH);
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.EVT_TASK_CHANGE);
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.EVT_TASK_REFRESH_LIST);
    }

    public void DetachEvent()
    {
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.EVT_OLDER_WELFARE_AWARD_REFRESH);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.EVT_SUMMON_FRIENDS_LIST_REFRESH);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.EVT_TASK_CHANGE);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.EVT_TASK_REFRESH_LIST);
    }

    #region IEventListener Method

    public bool OnFireEvent(uint key, object param1, object param2)
    {
        switch (key)
        {
            case FEventDefine.EVT_SUMMON_FRIENDS_LIST_REFRESH:
                {
                    // param1 arrives boxed; the type check guards the cast, which unboxes it as
                    // int and converts it to the enum.
                    if (param1 != null && param1 is EHaulBackEvent)
                    {
                        // Summon events are ignored while that view is missing or inactive, and
                        // the red points are not refreshed in that case.
                        if (FFrontEndHUD.Instance._summonFriends == null || !FFrontEndHUD.Instance._summonFriends.gameObject.activeSelf)
                        {
                            return false;
                        }

                        EHaulBackEvent e = (EHaulBackEvent)(int)param1;
                        // A list refresh and a summon-time change both reload the friend list; an
                        // award claim refreshes the awards and the badges.
                        if (e == EHaulBackEvent.RefreshFriendList || e == EHaulBackEvent.SetSummonTime)
                            FFrontEndHUD.Instance._summonFriends.RefreshFriendsList();
                        else if (e == EHaulBackEvent.GetSummonAward)
                        {
                            FFrontEndHUD.Instance._summonFriends.RefreshAwards();
                            RefreshRedPoint();
                        }
                    }
                }
                break;
            case FEventDefine.EVT_OLDER_WELFARE_AWARD_REFRESH:
                {
                    if (param1 != null && param1 is EHaulBackEvent)
                    {
                        if (FFrontEndHUD.Instance._olderWelfare == null || !FFrontEndHUD.Instance._olderWelfare.gameObject.activeSelf)
                        {
                            return false;
                        }

                        EHaulBackEvent e = (EHaulBackEvent)(int)param1;
                        if (e == EHaulBackEvent.GetOlderDailyAward)
                        {
                            FFrontEndHUD.Instance._olderWelfare.RefreshAwards();
                            RefreshRedPoint();
                        }
                    }
                }
                break;
            // Task events refresh the welfare task list only when that view is open, but refresh
            // the red points in every case.
            case FEventDefine.EVT_TASK_CHANGE:
            case FEventDefine.EVT_TASK_REFRESH_LIST:
                {
                    if (FFrontEndHUD.Instance._olderWelfare != null && FFrontEndHUD.Instance._olderWelfare.gameObject.activeSelf)
                    {
                        FFrontEndHUD.Instance._olderWelfare.RefreshTaskList();
                    }
                    RefreshRedPoint();
                }
                break;
        }
        // Every path returns false to the dispatcher.
        return false;
    }

    /// <summary>
    /// Every event key gets priority 0.
    /// </summary>
    public virtual int GetListenerPriority(uint eventKey)
    {
        return 0;
    }
    #endregion

    void OnReturn()
    {
        FFEStateManager.Instance.ExitState();
    }

    public void Show()
    {
        gameObject.SetActive(true);

        // With no back time, or function 42 forbidden or locked, the row is hidden and toggles[0]
        // is selected. Otherwise, an inactive comeback activity or a blocked function 41 hides the
        // row and selects toggles[1]. Otherwise the row is shown and the last tab is restored. For
        // example, with back time 0 the first branch wins even if function 41 is also blocked.
        if (FGameRoot.Instance.haulBackMgr.backTime <= 0 || FGlobalMiscData.Instance.CheckFuncForbid(42) || FGlobalMiscData.Instance.CheckFuncLock(42))
        {
            curTogGo.transform.parent.gameObject.SetActive(false);
            SetToggle(toggles[0]);
        }
        else if (!FGameRoot.Instance.idipActiveMgr.CheckActiveState(protocol.WFActivityType.WF_ACTIVITY_TYPE_COMEBACK, 0) || FGlobalMiscData.Instance.CheckFuncForbid(41) || FGlobalMiscData.Instance.CheckFuncLock(41))
        {
            curTogGo.transform.parent.gameObject.SetActive(false);
            SetToggle(toggles[1]);
        }
        else
        {        
            curTogGo.transform.parent.gameObject.SetActive(true);
            SetToggle(curTogGo);
        }
        RefreshRedPoint();
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Shows the chosen view and hides the other only if it already exists. It then records the
    /// choice and turns the NGUI toggle on so the tab visuals match. An object that is neither
    /// toggle is still stored as current.
    /// </summary>
    void SetToggle(GameObject go)
    {
        if (go == toggles[0])
        {
            FFrontEndHUD.Instance.SummonFriends.Show();
            if (FFrontEndHUD.Instance._olderWelfare)
            {
                FFrontEndHUD.Instance._olderWelfare.Hide();
            }
        }
        else if (go == toggles[1])
        {
            FFrontEndHUD.Instance.OlderWelfare.Show();
            if (FFrontEndHUD.Instance._summonFriends)
            {
                FFrontEndHUD.Instance._summonFriends.Hide();
            }
        }
        curTogGo = go;

        UIToggle utoggle = curTogGo.GetComponent<UIToggle>();
        if (utoggle != null)
        {
            utoggle.value = true;
        }
    }
    void RefreshRedPoint()
    {
        // Badge 0 follows pending summon awards and badge 1 follows pending older-player awards.
        redPoints[0].SetActive(FGameRoot.Instance.haulBackMgr.CheckHasSummonAwards());
        redPoints[1].SetActive(FGameRoot.Instance.haulBackMgr.CheckHasOlderAwards());
    }
}
