/*
 * One row of the challenge round list. SetData copies the round's name, signup count, award values
 * and signup cost. CheckState then picks one state from server time and the round state, shows
 * that button object, sets a countdown or clock time and colours the button. Update runs the
 * countdown each frame and asks the manager to refresh this round when it reaches zero. Button
 * clicks act on the current state, with a one-second lockout against repeats.
 */
using UnityEngine;
using protocol;
using System;

public class FChlgSessionItem : MonoBehaviour {
    public UILabel sessionName;
    public UILabel time;
    public UILabel timeA;
    public UILabel timeB;
    public UILabel timeDesc;
    public UILabel joinNum;
    public UILabel[] awardValue;
    public UILabel cost;
    public UISprite costUnit;
    public UISprite btnBg;
    public GameObject join;
    public GameObject quit;
    public GameObject start;
    public GameObject quitted;
    public GameObject inGame;
    public GameObject end;
    public GameObject matching;
    public GameObject again;
    public GameObject redPoint;
    public GameObject timeTypeA;
    public GameObject timeTypeB;
    public GameObject pressEffect;

    public TweenPosition tweenPos;
    public UIWidget continer;


    /// <summary>
    /// Button states chosen by CheckState. Each maps to one GameObject and to a sprite in
    /// SetButtonSprite.
    /// </summary>
    public enum sessionState
    {
        join,
        quit,
        start,
        again,
        quitted,
        matching,
        inGame,
        end
    }

    /// <summary>
    /// Starts as end, and CheckState resets it to end before choosing.
    /// </summary>
    private sessionState curState = sessionState.end;
    private CSMttRoundInfo info;
    /// <summary>
    /// Seconds left in the shown countdown. Update only counts while it is above 0.
    /// </summary>
    private float leftTimer;
    void Awake()
    {
        UIEventListener.Get(this.gameObject).onPress = OnItemPress;
        UIEventListener.Get(gameObject).onClick = OnItemClick;
        UIEventListener.Get(btnBg.gameObject).onClick = OnBtnClick;
        tweenPos.enabled = false;
    }

    void Update()
    {
        if (leftTimer > 0)
        {
            leftTimer -= RealTime.deltaTime;
            // The cast truncates, so 59.7 seconds shows as 00:59.
            ShowLeftTime((int)leftTimer);
            // The refresh request fires once, in the frame the timer crosses zero. leftTimer then
            // stays at or below 0, so it does not repeat.
            if (leftTimer <= 0)
            {
                FGameRoot.Instance.gamebleMgr.HandleSessionListReq(info.ullRoundID,false);
            }
        }
    }


    private void OnItemPress(GameObject go, Boolean isPressed)
    {
        pressEffect.SetActive(isPressed);
    }

    private void OnItemClick(GameObject go)
    {
        FFrontEndHUD.Instance.chlgSessionDetail.Show(info);
    }

    public void SetData(CSMttRoundInfo info)
    {
        this.info = info;
        // A null round is stored, but all labels and states stay as they were.
        if(info==null)
        {
            return;
        }
        //场次名称
        sessionName.text = "[b]"+FTableMgr.BytesToString(ref info.szRoundName)+"[/b]";
        //报名人数
        joinNum.text = info.iSignupNum.ToString();
        //奖励递归
        int nCount = Mathf.Min(info.iAwardNum, awardValue.Length);
        // Fills at most as many award labels as exist. Each shows money if positive, otherwise
        // diamonds.
        for(int i=0;i< nCount;i++)
        {
            if (info.astMttAwardList[i].iMoneyNum > 0)
                awardValue[i].text = info.astMttAwardList[i].iMoneyNum.ToString();
            else
                awardValue[i].text = info.astMttAwardList[i].iDiamondNum.ToString();
        }
        // Blanks the remaining labels, and Max with 0 keeps the start valid if iAwardNum is
        // negative. For example, 2 awards and 4 labels fill labels 0-1 and blank 2-3.
        for (int i = Mathf.Max(nCount, 0); i < awardValue.Length; i++)
        {
            awardValue[i].text = string.Empty;
        }
        //报名费用
        cost.text = info.iSignupCostValue.ToString();
        // Resets the slide position and stops any running tween, so a row filled mid-slide shows
        // at rest.
        continer.transform.localPosition = Vector3.zero;
        tweenPos.enabled = false;
        CheckState();
    }

   

#region 按钮状态和点击状态
    /// <summary>
    /// Hides every state object and clears the timer first. It then checks in order: over by time
    /// or state, signed out, matched, waiting for a match, then idle before signup end. An idle
    /// round past signup end, or any other state, stays end with no object shown.
    /// </summary>
    private void CheckState()
    {
        quitted.SetActive(false);
        quit.SetActive(false);
        join.SetActive(false);
        end.SetActive(false);
        matching.SetActive(false);
        inGame.SetActive(false);
        start.SetActive(false);
        again.SetActive(false);
        redPoint.SetActive(false);
        timeTypeA.SetActive(false);
        timeTypeB.SetActive(false);
        leftTimer = 0;
        curState = sessionState.end;

        int nowSrvTime = FGameRoot.Instance.gamebleMgr.NowSvrTime;
        // A round past its settle time, or in a state at or beyond settled, counts as over. The
        // red point marks an unread result.
        if (nowSrvTime > info.iRoundSettleTime || info.chRoundState >= (byte)CHALLENGE_STATE.CHALLENGE_STATE_SETTLED)
        {
            end.SetActive(true);
            curState = sessionState.end;
            redPoint.SetActive(FGameRoot.Instance.gamebleMgr.CheckIsUnReadResult(info.ullRoundID));
        }
        else if (info.chRoundState == (byte)CHALLENGE_STATE.CHALLENGE_STATE_SIGNOUT_FAILED || info.chRoundState == (byte)CHALLENGE_STATE.CHALLENGE_STATE_SIGNOUT_SUCC)
        {
            quitted.SetActive(true);
            curState = sessionState.quitted;
            SetSingupEndTimeDesc(nowSrvTime);
        }
        else if (info.chRoundState == (byte)CHALLENGE_STATE.CHALLENGE_STATE_MATCH_FAILED || info.chRoundState == (byte)CHALLENGE_STATE.CHALLENGE_STATE_MATCH_SUCC)
        {
            inGame.SetActive(true);
            curState = sessionState.inGame;
        }
        else if (info.chRoundState == (byte)CHALLENGE_STATE.CHALLENGE_STATE_WAIT_MATCH)
        {
            // A waiting round can still quit before signup end and is matching before start. After
            // start, chHasStarted chooses again over start. For example, signup end 1000, start
            // 1200 and now 1100 give matching with a 100-second countdown.
            if (info.iSignupEndTime > nowSrvTime)
            {
                quit.SetActive(true);
                curState = sessionState.quit;
                SetSingupEndTimeDesc(nowSrvTime);
            }
            else if (nowSrvTime < info.iRoundStartTime)
            {
                matching.SetActive(true);
                curState = sessionState.matching;
                SetMatchingTimeDesc(nowSrvTime);
            }
            else if (info.chHasStarted != 0)
            {
                again.SetActive(true);
                curState = sessionState.again;
                SetInGameTimeDesc(nowSrvTime);
            }
            else
            {
                start.SetActive(true);
                curState = sessionState.start;
                SetInGameTimeDesc(nowSrvTime);
            }
        }
        else if (info.chRoundState == (byte)CHALLENGE_STATE.CHALLENGE_STATE_IDLE)
        {
            if (nowSrvTime < info.iSignupEndTime)
            {
                join.SetActive(true);
                curState = sessionState.join;
                SetSingupEndTimeDesc(nowSrvTime);
            }
        }

        SetButtonSprite();
    }

    private void SetButtonSprite()
    {
        switch(curState)
        {
            case sessionState.join:
            case sessionState.start:
            case sessionState.again:
                btnBg.spriteName = "T_BTN_Yellow_01";
                break;
            case sessionState.matching:
            case sessionState.inGame:
                btnBg.spriteName = "T_BTN_huise_02";
                break;
            case sessionState.quit:
                btnBg.spriteName = "T_Icon_PK_05";
                break;
            case sessionState.quitted:
            case sessionState.end:
                btnBg.spriteName = "T_BTN_huise_01";
                break;
        }
    }

    /// <summary>
    /// Set for one second after each button click, and clicks in that window are ignored.
    /// </summary>
    private bool isClicked = false;

    private void ClickCoolTimer()
    {
        isClicked = false;
    }
    private void OnBtnClick(GameObject go)
    {
        if (isClicked) 
            return;

        isClicked = true;
        // Invoke finds the method by name, so ClickCoolTimer must keep that name.
        Invoke("ClickCoolTimer", 1f);

        int nowSrvTime = FGameRoot.Instance.gamebleMgr.NowSvrTime;
        if (curState == sessionState.join)
        {
            // The signup end is checked again at click time because the state may be older than
            // the server clock.
            if (nowSrvTime < info.iSignupEndTime && FFrontEndHUD.Instance._chlgMainPanel != null &&
                FFrontEndHUD.Instance._chlgMainPanel.joinConfirm != null)
            {
                FFrontEndHUD.Instance._chlgMainPanel.joinConfirm.Show(info);
            }
        }
        else if (curState == sessionState.quit)
        {
            if(nowSrvTime < info.iSignupEndTime && FFrontEndHUD.Instance._chlgMainPanel !=null && 
                FFrontEndHUD.Instance._chlgMainPanel.quitConfirm != null)
            {
                FFrontEndHUD.Instance._chlgMainPanel.quitConfirm.Show(info);
            }
        }
        else if (curState == sessionState.start || curState == sessionState.again)
        {
            if (nowSrvTime < info.iRoundEndTime)
            {
                // Reads global config record 50012, whose value goes to the power check. A missing
                // record logs and stops.
                tdrStruct.ResGlobalCfg record = FTableMgr.Instance.globalCfg.FindRecord(50012);
                if (record == null)
                {
                    FFileLogger.LogError("OnBtnOkClick: Fail to Read Min Power for Challenge");
                    return;
                }
                // Set before the power check, so it is set even when that check fails.
                FGlobalMiscData.Instance.BeaconUploadVigorType = "Challenge";
                if (FFrontEndHUD.Instance.leftTopPanel == null || 
                    !FFrontEndHUD.Instance.leftTopPanel.CheckIsEnoughPower(record.iValue))
                {
                    return;
                }

                // Reached only with time before round end, the config record present and enough
                // power.
                FGameRoot.Instance.gamebleMgr.SetCurSelectStartSession(info);       
            }
        }
        else if (curState == sessionState.end)
        {
            // For a finished round, an unread result is requested first. The detail popup opens
            // only once no unread result remains.
            if (FGameRoot.Instance.gamebleMgr.CheckIsUnReadResult(info.ullRoundID))
            {
                FGameRoot.Instance.gamebleMgr.HandleResultReq(info.ullRoundID,true);
            }
            else
            {
                FFrontEndHUD.Instance.chlgSessionDetail.Show(info);
            }
        }
   }

    /// <summary>
    /// Within the last 600 seconds before signup end, this shows a countdown and starts leftTimer.
    /// Otherwise, including after signup end, it shows the local clock time of signup end. For
    /// example, 300 seconds left shows 05:00 counting down.
    /// </summary>
    private void SetSingupEndTimeDesc(int nowSvrTime)
    {
        if (info == null)
        {
            return;
        }
        if (info.iSignupEndTime > nowSvrTime && (info.iSignupEndTime - nowSvrTime) < 600)
        {
            timeTypeB.SetActive(true);
            timeDesc.text = FTableMgr.Instance.GetPopMsgStr(692);
            leftTimer = (info.iSignupEndTime - nowSvrTime);
            ShowLeftTime((int)leftTimer);
        }
        else
        {
            DateTime dt = DateTime.MinValue;
            DateTime dtStart = new System.DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            dt = TimeZone.CurrentTimeZone.ToLocalTime(dtStart.AddSeconds(info.iSignupEndTime));
            time.text = dt.ToString("HH:mm");
            timeTypeA.SetActive(true);
        }
    }

    private void SetInGameTimeDesc(int nowSrvTime)
    {
        if (info == null)
        {
            return;
        }
        timeTypeB.SetActive(true);
        timeDesc.text = FTableMgr.Instance.GetPopMsgStr(693);
        // A round end that has already passed still gets a one-second timer, so Update sends a
        // refresh request a second later.
        if (info.iRoundEndTime < nowSrvTime)
        {
            leftTimer = 1;
        }
        else
        {
            leftTimer = (info.iRoundEndTime - nowSrvTime);
        }

        ShowLeftTime((int)leftTimer);
    }

    private void SetMatchingTimeDesc(int nowSvrTime)
    {
        if (info == null)
        {
            return;
        }
        timeTypeB.SetActive(true);
        timeDesc.text = FTableMgr.Instance.GetPopMsgStr(694);
        // Uses the same one-second fallback as the in-game countdown once the start time has
        // passed.
        if (info.iRoundStartTime < nowSvrTime)
        {
            leftTimer = 1;
        }
        else
        {
            leftTimer = (info.iRoundStartTime - nowSvrTime);
        }

        ShowLeftTime((int)leftTimer);
    }
    /// <summary>
    /// Shows minutes and seconds with two digits each. Minutes are not capped, so 3725 seconds
    /// shows 62:05.
    /// </summary>
    private void ShowLeftTime(Int32 timer)
    {
        if (timer < 0)
        {
            return;
        }
        timeA.text = String.Format("{0:D2}", timer / 60);
        timeB.text = String.Format("{0:D2}", timer % 60);
    }

    /// <summary>
    /// Shows a unit sprite for 100, 1000 and 10000, with separate sprites for each cost type. Any
    /// other non-zero unit keeps the previous sprite visible.
    /// </summary>
    private void SetUnit(int unit,int costType)
    {

        costUnit.gameObject.SetActive(unit != 0);
        if (costType == (Byte)MONEY_TYPE.MONEY_TYPE_COIN)
        {
            switch (unit)
            {
                case 100:
                    costUnit.spriteName = "T_BG_Bocai_01";
                    break;
                case 1000:
                    costUnit.spriteName = "T_BG_Bocai_03";
                    break;
                case 10000:
                    costUnit.spriteName = "T_BG_Bocai_05";
                    break;

            }
        }
        else
        {
            switch (unit)
            {
                case 100:
                    costUnit.spriteName = "T_BG_Bocai_02";
                    break;
                case 1000:
                    costUnit.spriteName = "T_BG_Bocai_04";
                    break;
                case 10000:
                    costUnit.spriteName = "T_BG_Bocai_06";
                    break;
            }
        }

    }
#endregion

    /// <summary>
    /// Slides the row in from x=1100 to its rest position.
    /// </summary>
    public void OnTweenIn()
    {
        tweenPos.from = new Vector3(1100,0);
        tweenPos.to = Vector3.zero;
        tweenPos.ResetToBeginning();
        tweenPos.enabled = true;
    }

    /// <summary>
    /// Slides the row from rest out to x=1100.
    /// </summary>
    public void OnTweenOut()
    {
        tweenPos.to = new Vector3(1100, 0);
        tweenPos.from = Vector3.zero;
        tweenPos.ResetToBeginning();
        tweenPos.enabled = true;
    }

}
