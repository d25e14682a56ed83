/*
 * Drives the competition hub screen, which has two entries: the league and the bounty. On each
 * enable it subscribes to bounty responses, sets the top bar's back button and requests fresh
 * league and bounty data. It then renders both entries from what the managers already hold and
 * replays the child tweens; responses that arrive later re-render the matching parts. Each frame,
 * Update counts down the league and bounty timers with real time and asks the managers for a new
 * time state once a timer runs out. The bounty entry switches between a summary and a list of
 * bounty items through its click handlers, and the lock objects only show a tip.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using tdrStruct;
using protocol;

public class FCompetitionTotalPanel : MonoBehaviour, IEventListener
{
    public GameObject btnLm;
    public GameObject lmTextureGray;
    public GameObject lmTextureNormal;
    public GameObject lmNormalGo;
    public UILabel lmGradeValue;
    public GameObject lmGradeGo;
    public UILabel lmStateLabel;
    public UILabel lmStateValue;
    public UILabel lmNameLabel;
    public GameObject lmLockGo;

    /// <summary>
    /// Starts in the already-ended state until UpdateLMTimeState fills it from the league config.
    /// </summary>
    private LmTimeState lmTimeState = LmTimeState.TimeMatchAlreadyEnd;
    /// <summary>
    /// When true, UpdateLMTime stops counting down; it is set for states whose value text is not a
    /// countdown.
    /// </summary>
    bool remainLMTimeCoutIsEnd = false;
    /// <summary>
    /// Seconds left in the current league phase, reduced each frame by UpdateLMTime.
    /// </summary>
    float remainLMTime;

    public GameObject btnBounty;
    public GameObject bountyTextureGray;
    public GameObject bountyTextureNormal;
    public GameObject btnCloseBountyDetail;
    public FScrollView bountyScrollView;
    public UILabel bountyRemainTimes;
    public GameObject bountyNormalGo;
    public UILabel bountyStateValue;
    public UILabel bountyStateLabel;
    public UILabel bountyNameLabel;
    public UILabel bountyNameLabel2;
    public GameObject bountyLockGo;
    public GameObject bountyItemsGo;
    public GameObject bountyNewGo;
    public UILabel eloValue;
    public GameObject testBountyDataPart;

    public GameObject btnBountyRule;

    /// <summary>
    /// Seconds left before the first bounty's match starts; it is counted down only in that state.
    /// </summary>
    float remainBountyTime;
    BountyTimeState bountyTimeState;
    /// <summary>
    /// Cached from the bounty manager. Entry 0 drives the names, time state and remaining plays,
    /// and each entry fills one scroll row.
    /// </summary>
    List<CSBetSoloCfgItem> bountyConfigList;

    /// <summary>
    /// Gathered once in Awake and restarted from the beginning on every enable.
    /// </summary>
    UITweener[] tweeners;

    void Awake()
    {
        // Publishes this instance on the HUD singleton.
        FFrontEndHUD.Instance.competitionTotalPanel = this;

        UIEventListener.Get(btnBounty).onClick = OnBountyClick;
        UIEventListener.Get(btnCloseBountyDetail).onClick = OnCloseBountyDetailClick;
        UIEventListener.Get(lmLockGo).onClick = OnLockClick;
        UIEventListener.Get(bountyLockGo).onClick = OnLockClick;
        UIEventListener.Get(btnLm).onClick = OnLMClick;
        UIEventListener.Get(btnBountyRule).onClick = OnBountyRuleClick;


        // The new-bounty badge starts hidden until UpdateBountyInfo reads the global flag.
        if (bountyNewGo) bountyNewGo.SetActive(false);

        tweeners = gameObject.GetComponentsInChildren<UITweener>();
    }

    void Update()
    {
        UpdateBountyTime();
        UpdateLMTime();
    }

    void OnDestroy()
    {
        // Listeners are detached on destroy as well as in OnDisable.
        DetachEvent();
    }

    public int GetListenerPriority(uint eventKey)
    {
        // The same priority is given for every event key.
        return -1;
    }

    public void AttachEvent()
    {
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.BOUNTY_CONFIG_RSP);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.BOUNTY_DETAIL_RSP);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.CLIENT_KICK_OUT);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.BOUNTY_TEST_RSP);
    }

    public void DetachEvent()
    {
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.BOUNTY_CONFIG_RSP);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.BOUNTY_DETAIL_RSP);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.CLIENT_KICK_OUT);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.BOUNTY_TEST_RSP);
    }

    public bool OnFireEvent(uint key, object param1, object param2)
    {
        uint nKey = key;
        switch (nKey)
        {
            case FEventDefine.BOUNTY_CONFIG_RSP:
                UpdateBountyCfgInfo();
                break;

            case FEventDefine.BOUNTY_DETAIL_RSP:
                UpdateBountyDetailInfo();
                break;

            case FEventDefine.LM_DETAIL_INFO_RSP:
                {
                    UpdateLmGrade();
                }
                break;
            case FEventDefine.BOUNTY_TEST_RSP:
                {
                    RefreshTestInfo();
                }
                break;
        }

        // Returns false for every key.
        return false;
    }

    void OnEnable()
    {
        AttachEvent();

        if (FFrontEndHUD.Instance.leftTopPanel != null)
        {
            FFrontEndHUD.Instance.leftTopPanel.SetData(BtnPreClicked, FTableMgr.Instance.GetPopMsgStr(FPopMsgID.Competition_Area));
        }

        // A league ID of -1 means no league is available, so details are requested only for a real
        // league.
        if (FCompetitionMgr.Instance.GetLMID() != -1)
        {
            FCompetitionMgr.Instance.HandleGetCompetionDetailInfoReq(false);
        }

        UpdateLMInfo();

        FBountyMgr.Instance.HandleGetBountyCfgReq();
        // The force flag is used once: it is passed here, then cleared so that later enables make
        // a normal request.
        FBountyMgr.Instance.HandleGetBountyDetailReq(FBountyMgr.Instance.needForceGetDetail);
        FBountyMgr.Instance.needForceGetDetail = false;

        // Rendering happens right after the requests, using data the managers already hold; the
        // responses re-render later through OnFireEvent.
        UpdateBountyInfo();


        if (tweeners != null)
        {
            // Each tween restarts from its start, so the entry animation plays on every visit.
            for (int i = 0; i < tweeners.Length; i++)
            {
                tweeners[i].ResetToBeginning();
                tweeners[i].PlayForward();
            }
        }
    }

    void OnDisable()
    {
        DetachEvent();
        FGameRoot.UnloadUnusedAssets();
    }

    public void BtnPreClicked()
    {
        FFEStateManager.Instance.ExitState();
    }

    void UpdateLMInfo()
    {
        // The selected league is reset to the player's current league each time the info is
        // rebuilt.
        FCompetitionMgr.Instance.CurSelectLmID = FCompetitionMgr.Instance.GetLMID();

        LmCommCfg config = FCompetitionMgr.Instance.GetCurLmConfigInfo();
        if (config != null && null != lmNameLabel)
        {
            lmNameLabel.text = FTableMgr.BytesToString(ref config.szLmName);
        }

        UpdateLmGrade();

        UpdateLMTimeState();

        // ID -1 shows the lock object and the gray texture and hides the normal content and
        // texture; any other ID does the reverse.
        if (lmLockGo) lmLockGo.SetActive(FCompetitionMgr.Instance.GetLMID() == -1);
        if (lmNormalGo) lmNormalGo.SetActive(!(FCompetitionMgr.Instance.GetLMID() == -1));

        if (lmTextureNormal) lmTextureNormal.SetActive(!(FCompetitionMgr.Instance.GetLMID() == -1));
        if (lmTextureGray) lmTextureGray.SetActive(FCompetitionMgr.Instance.GetLMID() == -1);
    }

    void UpdateLMTimeState()
    {
        LmCommCfg config = FCompetitionMgr.Instance.GetCurLmConfigInfo();
        uint remianTime = 0;
        string stateDesc = string.Empty;
        string remianTimeDesc = string.Empty;
        // The manager fills in the state, the seconds remaining and two ready-made texts through
        // the ref arguments.
        FCompetitionMgr.Instance.GetLmTimeState(config, ref lmTimeState, ref remianTime, ref stateDesc, ref remianTimeDesc);

        bool isSignUp = FCompetitionMgr.Instance.CheckIsSign(FCompetitionMgr.Instance.CurSelectLmID);
        bool canJoin = (!isSignUp && lmTimeState != LmTimeState.TimeMatchAlreadyEnd && lmTimeState != LmTimeState.TimeBeforeAward);
        remainLMTime = remianTime;

        // These two states show fixed texts, so the countdown in UpdateLMTime is switched off for
        // them; every other state counts down.
        remainLMTimeCoutIsEnd = (lmTimeState == LmTimeState.TimeMatchAlreadyEnd || lmTimeState == LmTimeState.TimeBeforeMatchDuanEnd);

        // Countdown states pair a pop-message title with a formatted time. The match-segment-end
        // state uses the manager's texts, and the ended state clears the value.
        switch (lmTimeState)
        {
            case LmTimeState.TimeBeforeSignStart:
                {
                    lmStateLabel.text = FTableMgr.Instance.GetPopMsgStr(FCompetitionMgr.Time_Before_Sign_Start_Tips_Id);
                    SetRemainTime((int)remainLMTime, lmStateValue);
                }
                break;
            case LmTimeState.TimeBeforeMatchStart:
                {
                    lmStateLabel.text = FTableMgr.Instance.GetPopMsgStr(FCompetitionMgr.Time_Before_Match_Start_Tips_Id);
                    SetRemainTime((int)remainLMTime, lmStateValue);
                }
                break;
            case LmTimeState.TimeBeforeMatchDuanStart:
                {
                    lmStateLabel.text = FTableMgr.Instance.GetPopMsgStr(FCompetitionMgr.Time_Before_Match_Duan_Start_Tips_Id);
                    SetRemainTime((int)remainLMTime, lmStateValue);
                }
                break;
            case LmTimeState.TimeBeforeAward:
                {
                    lmStateLabel.text = FTableMgr.Instance.GetPopMsgStr(FCompetitionMgr.Time_Befor_Award_Tips_Id);
                    SetRemainTime((int)remainLMTime, lmStateValue);
                }
                break;
            case LmTimeState.TimeBeforeMatchEnd:
                {
                    lmStateLabel.text = FTableMgr.Instance.GetPopMsgStr(FCompetitionMgr.Time_Before_Match_End_Tips_Id);
                    SetRemainTime((int)remainLMTime, lmStateValue);
                }
                break;
            case LmTimeState.TimeBeforeMatchDuanEnd:
                {
                    lmStateLabel.text = stateDesc;
                    lmStateValue.text = remianTimeDesc;
                }
                break;
            case LmTimeState.TimeMatchAlreadyEnd:
                {
                    lmStateLabel.text = FTableMgr.Instance.GetPopMsgStr(FCompetitionMgr.Time_Match_End_Tips_Id);
                    lmStateValue.text = string.Empty;
                }
                break;
        }
    }

    void UpdateLMTime()
    {
        if (remainLMTimeCoutIsEnd) return;

        // The float keeps fractions of a second between frames and is cut to whole seconds only
        // for display. Once it drops to zero or below, the state and the remaining time are
        // fetched again from the manager.
        if (remainLMTime > 0)
        {
            remainLMTime -= RealTime.deltaTime;
            SetRemainTime((int)remainLMTime, lmStateValue);
        }
        else
        {
            UpdateLMTimeState();
        }
    }

    void UpdateLmGrade()
    {
        if (null == lmGradeValue) return;

        // The no-grade text is set first and stays when there is no rank info or no level record
        // for the grade.
        lmGradeValue.text = FTableMgr.Instance.GetPopMsgStr(FPopMsgID.No_Ding_Ji);
        CurRankInfo rankInfo = FCompetitionMgr.Instance.GetCurRankInfo();
        if (rankInfo == null) return;

        ResLmLevelConfig lmLevelConfig = FTableMgr.Instance.resLMLevelCfg.FindRecord(rankInfo.grade);
        if (lmLevelConfig == null) return;

        lmGradeValue.text = FTableMgr.BytesToString(ref lmLevelConfig.szName);
    }

    void UpdateBountyInfo()
    {
        if (bountyNewGo)
            bountyNewGo.SetActive(FGlobalMiscData.Instance.BountyNew);

        // A pending rematch request is sent once, and its flag and ID are cleared so it is not
        // repeated on the next refresh.
        if (FBountyMgr.Instance.IsReMatch)
        {
            FBountyMgr.Instance.HandleBountyMatchReq(FBountyMgr.Instance.reMatchBountyId);
            FBountyMgr.Instance.IsReMatch = false;
            FBountyMgr.Instance.reMatchBountyId = 0;
        }

        // The bounty item list starts closed; OnBountyClick opens it.
        if (bountyItemsGo) bountyItemsGo.SetActive(false);

        UpdateBountyCfgInfo();

        UpdateBountyDetailInfo();

        // When CheckBountyLock is true, the lock object and the gray texture are shown and the
        // normal content and texture are hidden.
        if (bountyLockGo) bountyLockGo.SetActive(FBountyMgr.Instance.CheckBountyLock());
        if (bountyNormalGo) bountyNormalGo.SetActive(!FBountyMgr.Instance.CheckBountyLock());

        if (bountyTextureNormal) bountyTextureNormal.SetActive(!FBountyMgr.Instance.CheckBountyLock());
        if (bountyTextureGray) bountyTextureGray.SetActive(FBountyMgr.Instance.CheckBountyLock());

        ShowTestInfo();
    }

    void UpdateBountyCfgInfo()
    {
        bountyConfigList = FBountyMgr.Instance.bountyCfgList;
        // An empty or missing list leaves the labels and the scroll view as they were.
        if (bountyConfigList == null || bountyConfigList.Count <= 0) return;

        if (bountyNameLabel)
        {
            // Both name labels show the first bounty's name; this first label is hidden while the
            // item list is open.
            bountyNameLabel.text = FTableMgr.BytesToString(ref bountyConfigList[0].szName);
            bountyNameLabel.gameObject.SetActive(true);
        }

        if (bountyNameLabel2)
        {
            bountyNameLabel2.text = FTableMgr.BytesToString(ref bountyConfigList[0].szName);
        }

        // Binding calls UpdateBountyItem once per row, one row per cached config entry.
        bountyScrollView.BindDataSource(bountyConfigList.Count, UpdateBountyItem);

        UpdateBountyTimeState();
    }

    void UpdateBountyTimeState()
    {
        if (FBountyMgr.Instance.bountyCfgList == null || FBountyMgr.Instance.bountyCfgList.Count <= 0) return;
        CSBetSoloCfgItem config = FBountyMgr.Instance.bountyCfgList[0];

        uint remianTime = 0;
        string stateDesc = string.Empty;
        string remianTimeDesc = string.Empty;
        // As with the league, the state, seconds and texts come from the manager through ref
        // arguments.
        FBountyMgr.Instance.GetBountyTimeState(config, ref bountyTimeState, ref remianTime, ref stateDesc, ref remianTimeDesc);

        remainBountyTime = remianTime;

        if (bountyStateLabel)
        {
            bountyStateLabel.text = stateDesc;
        }
        if (bountyStateValue)
        {
            // Only before the match starts is the value a live countdown. During the match it
            // shows the manager's text, and in other states the value label keeps its previous
            // text.
            if (bountyTimeState == BountyTimeState.TimeBeforeMatchStart)
            {
                SetRemainTime((int)remainBountyTime, bountyStateValue);
            }
            else if (bountyTimeState == BountyTimeState.TimeInMatch)
            {
                bountyStateValue.text = remianTimeDesc;
            }
        }
    }

    public void UpdateBountyItem(Transform tran, int index)
    {
        // Rows past the end of the cached list are left untouched.
        if (index >= bountyConfigList.Count) return;

        FBountyItem item = tran.gameObject.GetComponent<FBountyItem>();
        if (null == item) return;

        item.SetInfo(bountyConfigList[index]);

    }

    void UpdateBountyDetailInfo()
    {
        if (FBountyMgr.Instance.bountyCfgList == null || FBountyMgr.Instance.bountyCfgList.Count <= 0) return;
        CSBetSoloCfgItem config = FBountyMgr.Instance.bountyCfgList[0];
        if (config == null) return;

        // Remaining plays are the daily limit minus today's count for this bet ID: a limit of 5
        // with 2 played shows 3. With no detail entry, the full limit is shown.
        int remainTimes = config.iDayBetTimes;
        if (FBountyMgr.Instance.bountyDetailDic.ContainsKey(config.iBetId))
        {
            remainTimes -= FBountyMgr.Instance.bountyDetailDic[config.iBetId].iTodayTimes;
        }

        if (bountyRemainTimes) bountyRemainTimes.text = remainTimes.ToString();
    }

    void SetRemainTime(int remainTime, UILabel remainTimelabel, UILabel remainTimeLabel2 = null)
    {
        // Negative times leave the label unchanged.
        if (remainTime < 0) return;
        string overTimeFormat = string.Empty;
        // One day or more shows the whole number of days, using pop-message text 1000005 as the
        // format; for example, 90061 seconds gives 1. Less than a day shows HH:MM:SS; for example,
        // 3725 gives 01:02:05.
        if (remainTime / (3600 * 24) > 0)
        {
            overTimeFormat = string.Format(FTableMgr.Instance.GetPopMsgStr(1000005), (remainTime / (3600 * 24)));
        }
        else
        {
            overTimeFormat = string.Format("{0:D2}", (remainTime / 3600)) + ":" + string.Format("{0:D2}", (remainTime % 3600) / 60)
                + ":" + string.Format("{0:D2}", (remainTime % 3600) % 60);
        }

        if (remainTimelabel) remainTimelabel.text = overTimeFormat;
        if (null != remainTimeLabel2)
        {
            remainTimeLabel2.text = overTimeFormat;
        }
    }

    void UpdateBountyTime()
    {
        // Only the before-match-start state counts down; UpdateBountyTimeState sets that state and
        // its time.
        if (bountyTimeState != BountyTimeState.TimeBeforeMatchStart) return;

        if (remainBountyTime > 0)
        {
            remainBountyTime -= RealTime.deltaTime;
            SetRemainTime((int)remainBountyTime, bountyStateValue);
        }
        else
        {
            UpdateBountyTimeState();
        }
    }

    public void OnBountyClick(GameObject go)
    {
        // Clears the global new-bounty flag so the badge stays hidden on later visits.
        FGlobalMiscData.Instance.BountyNew = false;

        if (bountyNewGo) bountyNewGo.SetActive(false);

        if (bountyItemsGo)
        {
            bountyItemsGo.SetActive(true);
        }

        if (bountyNameLabel)
        {
            bountyNameLabel.gameObject.SetActive(false);
        }


        // While the list is open the entry shows the gray texture; OnCloseBountyDetailClick swaps
        // the textures back.
        if (bountyTextureNormal) bountyTextureNormal.SetActive(false);
        if (bountyTextureGray) bountyTextureGray.SetActive(true);
    }

    public void OnBountyRuleClick(GameObject go)
    {
        if (FFrontEndHUD.Instance && FFrontEndHUD.Instance.rulePanel)
            FFrontEndHUD.Instance.rulePanel.Show(RulePanelType.Bounty);
    }

    public void OnCloseBountyDetailClick(GameObject go)
    {
        if (bountyItemsGo) bountyItemsGo.SetActive(false);

        if (bountyNameLabel)
        {
            bountyNameLabel.gameObject.SetActive(true);
        }

        if (bountyTextureNormal) bountyTextureNormal.SetActive(true);
        if (bountyTextureGray) bountyTextureGray.SetActive(false);
    }

    public void OnLockClick(GameObject go)
    {
        FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(FPopMsgID.Match_Is_Not_Open), 2.0f);
    }

    public void OnLMClick(GameObject go)
    {
        // When PVP access is disabled, tip 400028 is shown for 2 seconds and the competition state
        // is not entered.
        if (FSysAccessController.Instance.CheckAccessState(FSysAccessController.SystemType.TYPE_GameMode_PVP) == FSysAccessController.AccessState.FSAS_DISABLE)
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(400028), 2.0f);
            return;
        }

        // The screen changes to the competition state through a fade, and the selected league is
        // set to the current one.
        FFrontEndHUD.Instance.uiStageCurtain.PushStageFade(typeof(FFECompetitionState));
        FCompetitionMgr.Instance.CurSelectLmID = FCompetitionMgr.Instance.GetLMID();
    }

    void ShowTestInfo()
    {
        if (testBountyDataPart)
        {
            // Test data stays hidden until RefreshTestInfo receives data.
            testBountyDataPart.SetActive(false);
        }

        // Test info is requested only when GM is enabled; its response arrives as BOUNTY_TEST_RSP.
        if (FTestCasePanel.EnableGM)
        {
            FBountyMgr.Instance.HandleGetBountyTestReq();
        }
    }

    public void RefreshTestInfo()
    {
        CSBetSoloTestInfoRsp bountyTestInfo = FBountyMgr.Instance.bountyTestInfo;
        // Missing or empty test info leaves the section hidden.
        if (null == bountyTestInfo || null == bountyTestInfo.astInfoList || bountyTestInfo.astInfoList.Length <= 0) return;

        if (eloValue)
        {
            // Shows the first entry's iElo value.
            eloValue.text = bountyTestInfo.astInfoList[0].iElo.ToString();
        }

        if (testBountyDataPart)
        {
            testBountyDataPart.SetActive(true);
        }
    }
}
