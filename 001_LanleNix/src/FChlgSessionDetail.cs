/*
 * Popup with three tabs for one challenge round: details, ranking and awards. Show stores the
 * round and opens the first tab. OnTabChange switches which of the detail block, ranking list and
 * award list is visible, then checks that tab's toggle. The ranking tab only sends a result
 * request. RefreshRanking, run later, pulls the manager's current result list into the scroll
 * view. The award list reads straight from the stored round.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using protocol;

public class FChlgSessionDetail : MonoBehaviour {
    public GameObject btnClose;
    public GameObject[] tabs;
    public UILabel desc;
    public FMultiTierScrollView svRanking;
    public FMultiTierScrollView svAwards;
    public GameObject detail;
    public UISprite sessionType;
    public UILabel sessionName;
    public UISprite costType;
    public UILabel cost;
    public UISprite serviceType;
    public UILabel service;
    public UILabel startTime;
    public UILabel joinedNum;
    public UILabel tips;

    private GameObject curTab;
    /// <summary>
    /// Set by Show even when null, but a null round returns before any tab opens. All three tabs
    /// read it.
    /// </summary>
    private CSMttRoundInfo sessionInfo;

    /// <summary>
    /// Rows last pulled from the manager by RefreshRanking. The list stays unshown while this is
    /// null.
    /// </summary>
    private List<MttResultItem> rankingResult;
    
    void Awake()
    {
        FFrontEndHUD.Instance.chlgSessionDetail = this;
        UIEventListener.Get(btnClose).onClick = OnBtnCloseClick;
        UIEventListener.Get(this.gameObject).onClick = OnBtnCloseClick;
        // All tabs share one handler, which tells them apart by comparing against tabs[0], tabs[1]
        // and tabs[2]. Any other object only gets its toggle set.
        for (int i=0;i<tabs.Length;i++)
        {
            UIEventListener.Get(tabs[i]).onClick = OnTabChange;
        }

        desc.text = FTableMgr.Instance.GetPopMsgStr(313);
    }

   

    public void Show(CSMttRoundInfo info)
    {
        this.sessionInfo = info;
        if (info == null)
        {
            return;
        }
        this.gameObject.SetActive(true);

        // Always opens on the details tab.
        OnTabChange(tabs[0]);
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
    }

    public void Clear()
    {
        svAwards.Clear();
        svRanking.Clear();
    }

    public void RefreshRanking()
    {
        rankingResult = FGameRoot.Instance.gamebleMgr.curSessionResult;
        RefreshRankingList();
    }

    private void OnTabChange(GameObject go)
    {
        curTab = go;
        // desc is hidden on every switch. Only the not-started ranking case turns it back on.
        desc.gameObject.SetActive(false);
        if (go == tabs[0])
        {
            RefreshDetail();
            if (svRanking.gameObject.activeSelf)
            {
                svRanking.gameObject.SetActive(false);
            }
            if (svAwards.gameObject.activeSelf)
            {
                svAwards.gameObject.SetActive(false);
            }
        }
        else if (go == tabs[1])
        {
            svRanking.gameObject.SetActive(false);
            bool bRank = true;
            int nowSrvTime = FGameRoot.Instance.gamebleMgr.NowSvrTime;
            // A round counts as not started when server time is before its start, or its state is
            // idle, waiting for a match, or signed out. The request is skipped and the desc
            // message shown only if chHasStarted is also 0.
            if (nowSrvTime<sessionInfo.iRoundStartTime || 
                sessionInfo.chRoundState == (byte)CHALLENGE_STATE.CHALLENGE_STATE_IDLE ||
                sessionInfo.chRoundState == (byte)CHALLENGE_STATE.CHALLENGE_STATE_WAIT_MATCH ||
                sessionInfo.chRoundState == (byte)CHALLENGE_STATE.CHALLENGE_STATE_SIGNOUT_FAILED ||
                sessionInfo.chRoundState == (byte)CHALLENGE_STATE.CHALLENGE_STATE_SIGNOUT_SUCC
            )
            {//没开始，不进行结果查找
                if (sessionInfo.chHasStarted == 0)
                {
                    desc.text = FTableMgr.Instance.GetPopMsgStr(314);
                    desc.gameObject.SetActive(true);
                    if(detail.activeSelf)
                    {
                        detail.SetActive(false);
                    }
                    if (svRanking.gameObject.activeSelf)
                    {
                        svRanking.gameObject.SetActive(false);
                    }
                    if (svAwards.gameObject.activeSelf)
                    {
                        svAwards.gameObject.SetActive(false);
                    }
                    bRank = false;
                }
            }
            if (bRank)
            {
                FGameRoot.Instance.gamebleMgr.HandleResultReq(sessionInfo.ullRoundID, false);
            
                if (detail.activeSelf)
                {
                    detail.SetActive(false);
                }
                if (svAwards.gameObject.activeSelf)
                {
                    svAwards.gameObject.SetActive(false);
                }
            }
        }
        else if (go == tabs[2])
        {
            RefreshAwardList();
            if (detail.activeSelf)
            {
                detail.SetActive(false);
            }
            if (svRanking.gameObject.activeSelf)
            {
                svRanking.gameObject.SetActive(false);
            }
        }
        // Checks the chosen tab's toggle so the tab bar follows switches made from code, such as
        // the one in Show.
        var toggle = curTab.GetComponent<UIToggle>();
        if (toggle != null)
        {
            toggle.value = true;
        }
    }

    private void OnBtnCloseClick(GameObject go)
    {
        Hide();
    }

   
    private void RefreshDetail()
    {
        detail.SetActive(true);

        sessionName.text = FTableMgr.BytesToString(ref sessionInfo.szRoundName);
        // Shows the signup range as min~max, for example 10~50.
        joinedNum.text = sessionInfo.iMinSignupNum.ToString() + "~" + sessionInfo.iMaxSignupNum.ToString();
        // The cost label shows the signout refund. The service label shows signup cost minus that
        // refund, so the two add up to the signup cost.
        cost.text = sessionInfo.iSignoutRetValue.ToString();
        // The coin cost type picks gold icons, and any other type picks diamond icons.
        if (sessionInfo.iSignupCostType == (Byte)MONEY_TYPE.MONEY_TYPE_COIN)
        {
            sessionType.spriteName = "T_Icon_Gold_01_50x40";
            costType.spriteName = "T_Icon_Gold_01_50x40";
        }
        else {
            sessionType.spriteName = "T_Icon_Diamond_01";
            costType.spriteName = "T_Icon_Diamond_01";
        }
        serviceType.spriteName = costType.spriteName;
        service.text = (sessionInfo.iSignupCostValue - sessionInfo.iSignoutRetValue).ToString();

        DateTime dt = DateTime.MinValue;
        DateTime dtStart = new System.DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        // iSignupEndTime is UTC epoch seconds, converted to local time and formatted with a
        // pattern from the message table. The result goes into startTime.
        dt = TimeZone.CurrentTimeZone.ToLocalTime(dtStart.AddSeconds(sessionInfo.iSignupEndTime));
        startTime.text = dt.ToString(FTableMgr.Instance.GetPopMsgStr(691));


        string SignupCostStr= FTableMgr.Instance.GetPopMsgStr(546);
        // The unit text is chosen as in the quit dialog: type 2 takes one message and other types
        // another.
        if (sessionInfo.iSignupCostType == 2)
        {
            SignupCostStr = FTableMgr.Instance.GetPopMsgStr(111);
        }

        int SignoutReturn = sessionInfo.iSignoutRetValue;
        int ServiceCost = sessionInfo.iSignupCostValue - sessionInfo.iSignoutRetValue;

        // Both arguments are a number followed by the unit text. For example, a refund of 80 gives
        // "80" plus the unit string.
        tips.text = string.Format(FTableMgr.Instance.GetPopMsgStr(FPopMsgID.CHLG_VS_ATTENTIVE_TIPS), SignoutReturn + SignupCostStr, ServiceCost + SignupCostStr);
    }

    private void RefreshRankingList()
    {
        if (rankingResult == null)
        {
            return;
        }
        svRanking.gameObject.SetActive(true);
        // The row count is the result list's count. Each row gets its zero-based index, which the
        // ranking item turns into a medal or a rank number.
        svRanking.BindDataSource(rankingResult.Count, UpdateRankItemByIndex, UpdateRankKeyByIndex);
    }
    private void UpdateRankItemByIndex(Transform item, Int32 index)
    {
        FChlgSDRankingItem itemRanking = item.GetComponent<FChlgSDRankingItem>();
        if(itemRanking != null)
        {
            if (index < rankingResult.Count)
            {
                itemRanking.SetData(rankingResult[index],index,sessionInfo);
            }
        }
    }

    private Int32 UpdateRankKeyByIndex(Int32 index)
    {
        return 1;
    }

    private void RefreshAwardList()
    {
        svAwards.gameObject.SetActive(true);
        // The row count comes from iAwardNum, and each row passes its index so the first three get
        // medals.
        svAwards.BindDataSource(sessionInfo.iAwardNum, UpdateAwardItemByIndex, UpdateAwardKeyByIndex);
    }
    private void UpdateAwardItemByIndex(Transform item, Int32 index)
    {
        FChlgSDAwardItem itemAward = item.GetComponent<FChlgSDAwardItem>();
        if(itemAward != null)
        {
            if (index < sessionInfo.iAwardNum)
            {
                itemAward.SetData(sessionInfo.astMttAwardList[index],index);
            }
        }
    }

    private Int32 UpdateAwardKeyByIndex(Int32 index)
    {
        return 1;
    }
}
