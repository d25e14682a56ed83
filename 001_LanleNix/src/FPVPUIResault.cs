/*
 * Builds and runs the end-of-match PVP result screen: the win or fail section, ladder and military
 * rank changes, pvp money, the VIP and bonus percentages, team scores, the per-player rows, and a
 * row of action buttons that appears after a short delay. Show(win) is the entry point: it stores
 * the result, calls SetPersonInfo to pick the visible sections and rows, then OnPVPDataChanged to
 * fill the labels from FPVPManger.Instance.ResultMgr, hides the buttons and starts the timer that
 * Update polls. When the timer runs out, ResetBtn chooses which buttons appear and where, and
 * their fade tweens are switched on. Event listeners attached in Awake and removed in OnDestroy
 * lay out the buttons again after a share, toggle the activation label when guild member info
 * refreshes, and close the report panel after a report succeeds. ShowPopTips stores the player id
 * and AI flag that the add-friend and report handlers use later.
 */
using UnityEngine;
using protocol;

public class FPVPUIResault : MonoBehaviour,IEventListener
{
    /// <summary>
    /// Delay in unscaled seconds between Show and the buttons appearing. Update measures it with
    /// realtimeSinceStartup, so it still runs out while Time.timeScale is zero.
    /// </summary>
    public const float BTN_SHOW_DELAY_TIME = 1f;

    public UILabel CurRankTxt;
    public UILabel ChangedRankTxt;
    public GameObject RankArrowUpObejct;
    public GameObject RankArrowDonwObject;

    public UILabel junxianTxt;
    public UILabel junxianExpChangeTxt;
    public GameObject MilitaryArrowUpObject;

    public UILabel pvpmoneychange;
 
    public UILabel LevelUpTxt;
    public GameObject WinPart;
    public GameObject FailPart;
    public GameObject LevelUpPart;
    public UILabel idipAddScore;
    public GameObject idipAddScoreGO;

    public UILabel OurScoreTxt;
    public UILabel EnemyScoreTxt;
    /// <summary>
    /// Game time (Time.time) at which LevelUpPart is hidden, where 0 means no hide is pending. The
    /// level-up and level-down methods set it, and Update clears it after hiding the part.
    /// </summary>
    private float levelUpPartDisappearTime = 0;
    public float levelUpDisplayDuration = 5.0f;
    /// <summary>
    /// Fixed player rows. In online mode SetPersonInfo activates own-team rows from index 0 and
    /// other-team rows from index 2.
    /// </summary>
    public FPVPPersonInfo[] scoreItemList;
    public GameObject infopopPanel;

    public GameObject effectObject;

    public GameObject btnOK;
    public GameObject btnShow;

    /// <summary>
    /// Set by Show. Read by ResetBtn, OnClickShow and the military exp branch of OnPVPDataChanged.
    /// </summary>
    public bool IsWin = false;

    public GameObject weixinObject;
    public UILabel weixinLabel;

    public GameObject freemoveTrainObject;
    public GameObject freemoveEndObject;
    public UILabel vipToPvpMoneyLabekl;
    public GameObject vipToPvpMoneyObject;
    public GameObject btnGetTaskAward;
    public GameObject[] freeHideList;

    public TweenAlpha okTweenAlpha;
    public TweenAlpha getAwardTweenAlpha;
    public TweenAlpha showTweenAlpha;
    public UISprite okSprite;
    public UISprite getAwardSprite;
    public UISprite showSprite;

    public GameObject popTipsGo;
    public UILabel popTipsName;
    public GameObject btnAddFriend;
    public GameObject btnReport;
    /// <summary>
    /// Real-time stamp taken in Show. Together with isCheckShowBtn it drives the one-shot button
    /// reveal in Update.
    /// </summary>
    private float startTime = 0.0f;
    private float durTime = 0.0f;
    private bool isCheckShowBtn = false;
    /// <summary>
    /// Target of the most recent ShowPopTips, used later by OnClickAddFriend and OnClickReport.
    /// </summary>
    private ulong popTipsFriendId;
    private bool popTipsFriendIsAI;

    public GameObject activationObject;
    public UILabel activationLabel;

    /// <summary>
    /// Fetched from the prefab loader on the first OnClickReport and reused after that.
    /// ReportSuccessCallBack hides it.
    /// </summary>
    private FReportPanel freportPanel;

    /// <summary>
    /// Offline-only cleanup called from Awake: hides the weixin bonus, the idip bonus row and every
    /// non-null entry of freeHideList. Null entries are skipped, but the array itself must be
    /// assigned.
    /// </summary>
    private void offlineHidekongjian()
    {
        if (weixinObject != null)
            weixinObject.SetActive(false);

        if (idipAddScoreGO != null)
            idipAddScoreGO.SetActive(false);

        for (int i = 0; i < freeHideList.Length; i++)
        {
            if(freeHideList[i] != null)
                freeHideList[i].SetActive(false);
        }       
    }

	void Awake()
	{
		// The if has no braces, so only the HUD registration is guarded. The lines after it run
		// whether or not the controller and HUD exist.
		if( FPlayerController.Instance != null && FPlayerController.Instance.myHUD != null)
         FPlayerController.Instance.myHUD.pvpResultUI = this;
         // Listeners are attached once here and removed only in OnDestroy, not when the panel is
         // deactivated. The panel then starts hidden until Show.
         AttachEvent();
         gameObject.SetActive(false);
         LevelUpPart.SetActive(false);
         activationObject.SetActive(false);

         if(freemoveTrainObject)
         {
             freemoveTrainObject.SetActive(false);
         }
         if(freemoveEndObject)
         {
             freemoveEndObject.SetActive(false);
         }

        // Offline mode shows the training section and strips the bonus widgets. Otherwise
        // free-move mode shows the end section. The weixin object is hidden in every mode
        // afterwards, and OnPVPDataChanged decides later whether to show it.
        if (FPVPManger.Instance.PVPNetMode == EPVPNetMode.PVP_MODE_OFFLINE)
        {
            if (freemoveTrainObject)
            {
                freemoveTrainObject.SetActive(true);
            }
            offlineHidekongjian();
        }
        else if (FGlobalMiscData.Instance.isFreeMoveMode)
        {
            if(freemoveEndObject)
            {
                freemoveEndObject.SetActive(true);
            }
        }
        if (weixinObject != null)
            weixinObject.SetActive(false);
	}

	void OnDestroy()
	{
		DetachEvent();
	}

    void Update()
    {
        // One-shot hide. Resetting the time to 0 stops the check from running again until a new
        // level-up message sets it.
        if (levelUpPartDisappearTime > 0 && Time.time > levelUpPartDisappearTime)
        {
            LevelUpPart.SetActive(false);
            levelUpPartDisappearTime = 0;
        }

        if (isCheckShowBtn)
        {
            // Example: Show at realtime 100.0, and at 101.05 durTime is 1.05, which is greater
            // than 1. The flag is cleared first so the layout and tween enabling happen only once.
            durTime = Time.realtimeSinceStartup - startTime;
            if (durTime > BTN_SHOW_DELAY_TIME)
            {
                isCheckShowBtn = false;
                ResetBtn();
                // Show set each sprite alpha to 0, so enabling the TweenAlpha components lets them
                // fade the buttons in from transparent.
                if (okTweenAlpha)
                    okTweenAlpha.enabled = true;
                if (showTweenAlpha)
                    showTweenAlpha.enabled = true;
                if (getAwardTweenAlpha)
                    getAwardTweenAlpha.enabled = true;  
            }
        }
    }

	#region Event

	public void AttachEvent()
	{
		FGameRoot.rootEventDispatcher.AttachListenerNext( this, GameLogicEventDefs.EVENT_SHARED_SUCCESS );
		FGameRoot.rootEventDispatcher.AttachListenerNext( this, GuildEventDefs.Event_Guild_RefreshMemberInfo );
        FGameRoot.rootEventDispatcher.AttachListenerNext( this, LobbyUIEventDefs.Lobby_Report_Success );
	}
	
	public void DetachEvent()
	{
		FGameRoot.rootEventDispatcher.DetachListenerNow( this, GameLogicEventDefs.EVENT_SHARED_SUCCESS );
		FGameRoot.rootEventDispatcher.DetachListenerNow( this, GuildEventDefs.Event_Guild_RefreshMemberInfo );
        FGameRoot.rootEventDispatcher.DetachListenerNow( this, LobbyUIEventDefs.Lobby_Report_Success );
	}

	/// <summary>
	/// Returns false for every key, including keys that are handled.
	/// </summary>
	public bool OnFireEvent(uint key, object param1, object param2)
    {
        switch (key)
        {
            case GameLogicEventDefs.EVENT_SHARED_SUCCESS:
                {
                    // Only shares from the two PVP share panels lay out the buttons again.
                    // ResetBtn checks IsShareAllDone, so the show button disappears once every
                    // share is done.
                    if (FShareManager.currentPanel == FShareManager.SHAREPANELSTATE.PVPONE || FShareManager.currentPanel == FShareManager.SHAREPANELSTATE.PVPTWO)
                    {
                        ResetBtn();
                    }
                }
                break;
            case GuildEventDefs.Event_Guild_RefreshMemberInfo:
                {
                    // param1 must be a boxed ulong, or the unboxing cast throws. The label shows
                    // ResultMgr.guildactionChange only when the local player is in a guild and is
                    // the refreshed member.
                    if(FGuildManager.Instance.IsAddedGuild() && param1 != null && FGlobalPlayerData.Instance.PlayerGid == (ulong)param1)
                    {
                        activationObject.SetActive(true);
                        activationLabel.text = FPVPManger.Instance.ResultMgr.guildactionChange.ToString();
                    }
                    else
                        activationObject.SetActive(false);
                }
                break;
            case LobbyUIEventDefs.Lobby_Report_Success:
                {
                    ReportSuccessCallBack();
                }
                break;
        }
		return false;
	}

    /// <summary>
    /// Every event gets the same priority, 0.
    /// </summary>
    public int GetListenerPriority(uint eventKey)
    {
        return 0;
    }
	#endregion

    /// <summary>
    /// Show calls this after SetPersonInfo, and that order matters: SetPersonInfo writes
    /// ResultMgr.IsNowWin, which the ladder branch below reads.
    /// </summary>
    public void OnPVPDataChanged()
    {
        FDebug.Log("FPVPUIResault OnPVPDataChanged!");
        FPVPResultManger resultData = FPVPManger.Instance.ResultMgr;

        if (CurRankTxt != null)
        {
            CurRankTxt.text = FPVPResultManger.GetLadderString(resultData.BaseData.iPVPLadderLevel) + ":";
        }

        tdrStruct.ResPvpRankCfg ladderCfg = FTableMgr.Instance.ResPvpRankCfgTable.FindRecord(resultData.BaseData.iPVPLadderLevel);

        // Both arrows are cleared first so that at most one of them ends up visible.
        RankArrowDonwObject.SetActive(false);
        RankArrowUpObejct.SetActive(false);
        if (ChangedRankTxt != null)
        {
            // Cases: +15 shows the up arrow and "15". A change of 0 on a win with today's ladder
            // max reached shows pop message 564 and no arrow. A change of 0 otherwise shows the up
            // arrow and "0". A change of -10 shows the down arrow and "[ff0000]-10[-]", the NGUI
            // colour tag that renders the number in red.
            if (resultData.ladderExpChanged >= 0)
            {
                if (resultData.ladderExpChanged <= 0 && resultData.IsTodayLadderMax() && resultData.IsNowWin)
                {
                    ChangedRankTxt.text = FTableMgr.Instance.GetPopMsgStr(564);
                }
                else
                {
                    RankArrowUpObejct.SetActive(true);
                    ChangedRankTxt.text = resultData.ladderExpChanged.ToString();
                }
            }
            else
            {
                RankArrowDonwObject.SetActive(true);
                ChangedRankTxt.text = "[ff0000]" + resultData.ladderExpChanged.ToString()+"[-]";
            }
        }

        if (junxianTxt != null)
        {
            junxianTxt.text = FPVPResultManger.GetRankString(resultData.BaseData.iMilitaryRankLevel) + ":";
        }

        MilitaryArrowUpObject.SetActive(false);
        if (junxianExpChangeTxt != null)
        {
            // Shows pop message 564 when the change is at most 0, today's military max is reached
            // and the match was won. Otherwise the arrow is shown with the raw change.
            if (resultData.militaryRankExpChanged <= 0 && resultData.IsTodayMilitaryMax() && IsWin )
            {
                junxianExpChangeTxt.text = FTableMgr.Instance.GetPopMsgStr(564);
            }
            else
            {
                MilitaryArrowUpObject.SetActive(true);
                junxianExpChangeTxt.text = resultData.militaryRankExpChanged.ToString();
            }
        }

        if (pvpmoneychange != null)
        {
            // A full pvp money balance replaces the money change with pop message 564.
            if (FPVPManger.Instance.ResultMgr.IsPvpMoneyFull())
            {
                pvpmoneychange.text = FTableMgr.Instance.GetPopMsgStr(564);
            }
            else
            {
                pvpmoneychange.text = resultData.moneyChange.ToString();
            }
        }
        // Every row updates its score change, including rows SetPersonInfo left inactive.
        for (int i = 0; i < scoreItemList.Length; i++)
        {
            scoreItemList[i].SetScoreChanged();
        }

        // Stays 0 when the VIP level has no table row, so the label then reads "0%". For example,
        // a factor of 0.5 reads "50%".
        float soluJinBi = 0;
        tdrStruct.ResVipToPvpValueCfg vipInfo = FTableMgr.Instance.ResVipToPvpMoneyCfgTable.FindRecord(FGlobalPlayerData.Instance.VipLevel);
        if (vipInfo == null)
        {
            FDebug.LogError("ResVipToRankExpCfgTable Error iN ResultPopInfo");
        }
        else
        {
            soluJinBi = vipInfo.fFactor;
        }
        if (null != vipToPvpMoneyLabekl)
        {
            vipToPvpMoneyLabekl.text = (soluJinBi * 100).ToString() + "%";
        }

        // The label is filled regardless of VIP level. The object is visible only when the VIP
        // level is above 0 and IsShowGameVip is true.
        if (FGlobalPlayerData.Instance.VipLevel <= 0)
        {
            if (null != vipToPvpMoneyObject)
            {
                vipToPvpMoneyObject.SetActive(false);
            }
        }
        else if (FGlobalPlayerData.Instance.IsShowGameVip == false)
        {
            if (null != vipToPvpMoneyObject)
            {
                vipToPvpMoneyObject.SetActive(false);
            }
        }
        else
        {
            if (null != vipToPvpMoneyObject)
            {
                vipToPvpMoneyObject.SetActive(true);
            }
        }
        

        // For example, a count of 10 shows "+10%". The object stays hidden when the count is 0 or
        // isAppleReview is set.
        if (resultData.weixinAddCount > 0 && (!FGlobalMiscData.Instance.isAppleReview))
        {
            if (weixinObject != null)
                weixinObject.SetActive(true);

            if (weixinLabel != null)
                weixinLabel.text = "+" + resultData.weixinAddCount.ToString() + "%";
        }
        else
        {
            if (weixinObject != null)
                weixinObject.SetActive(false);
        }
    }

    /// <summary>
    /// Levels below 2 show nothing. All three level messages share LevelUpPart and the same timer,
    /// so a later call replaces the text and restarts the levelUpDisplayDuration window.
    /// </summary>
    private void ShowLadderLevelUp(int newLadderLevel)
    {
        if (newLadderLevel >= 2)
        {
            levelUpPartDisappearTime = Time.time + levelUpDisplayDuration;
            LevelUpPart.SetActive(true);
            LevelUpTxt.text = string.Format(FTableMgr.Instance.GetPopMsgStr(565), FPVPResultManger.GetLadderString(newLadderLevel));
        }
    }

    private void ShowRankLevelUp(int newMilitaryRankLevel)
    {
        if (newMilitaryRankLevel >= 2)
        {
            levelUpPartDisappearTime = Time.time + levelUpDisplayDuration;
            LevelUpPart.SetActive(true);
            LevelUpTxt.text = string.Format(FTableMgr.Instance.GetPopMsgStr(565), FPVPResultManger.GetRankString(newMilitaryRankLevel));
        }
    }

    /// <summary>
    /// Same as ShowRankLevelUp but formats pop message 566 instead of 565.
    /// </summary>
    private void ShowRankLevelDown(int newMilitaryRankLevel)
    {
        if (newMilitaryRankLevel >= 2)
        {
            levelUpPartDisappearTime = Time.time + levelUpDisplayDuration;
            LevelUpPart.SetActive(true);
            LevelUpTxt.text = string.Format(FTableMgr.Instance.GetPopMsgStr(566), FPVPResultManger.GetRankString(newMilitaryRankLevel));
        }
    }

    public void Show(bool win)
    {
        // The joystick-hide event is fired synchronously before the panel activates. Share state
        // is reset so that ResetBtn starts from a fresh share status.
        FGameRoot.rootEventDispatcher.FireSynchorEvent(PvpEventDefs.HIDE_GUI_JOYSTICK, false, null);
        gameObject.SetActive(true);
        infopopPanel.SetActive(false);
        if (FShareManager.Instance != null)
        {
            FShareManager.Instance.ResetState();
        }
        IsWin = win;
        SetPersonInfo(FPVPManger.Instance.roomType,win);
        OnPVPDataChanged();

        // A button is hidden and its sprite made transparent only when both references are
        // assigned, so an unpaired button keeps its current state.
        if (btnOK && okSprite)
        {
            btnOK.SetActive(false);
            okSprite.alpha = 0;
        }
        if (btnGetTaskAward && getAwardSprite)
        {
            btnGetTaskAward.SetActive(false);
            getAwardSprite.alpha = 0;
        }
        if (btnShow && showSprite)
        {
            btnShow.SetActive(false);
            showSprite.alpha = 0;
        }

        if (popTipsGo)
            popTipsGo.SetActive(false);

        // Arms the delay that Update checks, measured in real time from this moment.
        startTime = Time.realtimeSinceStartup;
        durTime = 0;
        isCheckShowBtn = true;
    }

    private void SetPersonInfo(RoomType mode, bool win)
    {
        // Records the result in ResultMgr.IsNowWin, which OnPVPDataChanged reads next.
        WinPart.SetActive(win);
        effectObject.SetActive(win);
        FailPart.SetActive(!win);
        FPVPManger.Instance.ResultMgr.IsNowWin = win;

        if (null != idipAddScoreGO)
        {
            // While the bonus is active the row shows the percentage, for example 20 as "20%". A
            // missing label is logged but the row is still shown.
            if (FGameRoot.Instance.idipActiveMgr.CheckPVPScoreAddState())
            {
                int percentAddScore = FGameRoot.Instance.idipActiveMgr.GetPVPAddScorePercent();
                if (null != idipAddScore)
                {
                    idipAddScore.text = percentAddScore.ToString() + "%";
                }
                else
                {
                    FDebug.LogError("idipAddScore label is null");
                }
                idipAddScoreGO.SetActive(true);

            }
            else
            {
                idipAddScoreGO.SetActive(false);
            }
        }
        else
        {
            FDebug.LogError("idipAddScoreGO is null");
        }

        if (FGameManager.Instance != null)
        {
            OurScoreTxt.text = FGameManager.Instance.OurTeamScore.ToString();
            EnemyScoreTxt.text = FGameManager.Instance.EnemyTeamScore.ToString();
        }

        // All rows are hidden first, and only as many as there are players are turned back on.
        for (int i = 0; i < scoreItemList.Length; i++)
        {
            scoreItemList[i].gameObject.SetActive(false);
        }

        // Example: entries on teams A, B, A, B with own team A activate rows 0 and 1 for A and
        // rows 2 and 3 for B. This step only activates rows and does not bind the entries to them.
        if (FPVPManger.Instance.PVPNetMode == EPVPNetMode.PVP_MODE_ONLINE)
        {
            var list = FPVPManger.Instance.PlayerScoreList;
            int count = 0;
            for (int i = 0; i < list.Count; i++)
            {
                PlayerScoreData tmpData = list[i];
                if (tmpData.TeamNum == FPVPManger.Instance.PVPTeamNum)
                {
                    scoreItemList[count].gameObject.SetActive(true);
                    count++;
                }
            }
            count = 2;
            for (int i = 0; i < list.Count; i++)
            {
                PlayerScoreData tmpData = list[i];
                if (tmpData.TeamNum != FPVPManger.Instance.PVPTeamNum)
                {
                    scoreItemList[count].gameObject.SetActive(true);
                    count++;
                }
            }
        }
        else
        {
            // Offline mode shows only row 0 and fills it with the main player's info.
            if(scoreItemList.Length > 0)
            {
                scoreItemList[0].gameObject.SetActive(true);
            }
            scoreItemList[0].SetMainPlayerInfo();
        }
    }

    /// <summary>
    /// Every button sits at y = -19. On a shareable online win, a finished series-2 task gives
    /// three buttons at x -219, 0 and 219; otherwise OK sits at -109.5 and show at 109.5. In any
    /// other case show is hidden, and OK sits at -109.5 next to the award button at 109.5, or alone
    /// at 0 when no award is available.
    /// </summary>
    private void ResetBtn()
    {
        // The conditions short-circuit, so IsShareAllDone is evaluated only after all the earlier
        // checks pass.
        if (IsWin && (!FGlobalMiscData.Instance.isAppleReview) && (!FGlobalMiscData.Instance.IsGuestLogin) && FPVPManger.Instance.PVPNetMode != EPVPNetMode.PVP_MODE_OFFLINE && (!FShareManager.Instance.IsShareAllDone()))
        {
            if (FTaskSysMgr.Instance.HasTaskDoneBySeries(2) && FPVPManger.Instance.PVPNetMode == EPVPNetMode.PVP_MODE_ONLINE)
            {
                if (btnGetTaskAward)
                {
                    btnGetTaskAward.SetActive(true);
                    btnGetTaskAward.transform.localPosition = new Vector3(0, -19, 0);
                }
                if (btnOK)
                {
                    btnOK.SetActive(true);
                    btnOK.transform.localPosition = new Vector3(-219, -19, 0);
                }
                if (btnShow)
                {
                    btnShow.SetActive(true);
                    btnShow.transform.localPosition = new Vector3(219, -19, 0);
                }
            }
            else
            {
                if (btnGetTaskAward)
                {
                    btnGetTaskAward.SetActive(false);
                }
                if (btnOK)
                {
                    btnOK.SetActive(true);
                    btnOK.transform.localPosition = new Vector3(-109.5f, -19, 0);
                }
                if (btnShow)
                {
                    btnShow.SetActive(true);
                    btnShow.transform.localPosition = new Vector3(109.5f, -19, 0);
                }
            }
        }
        else
        {
            bool isGetTaskAward = (FTaskSysMgr.Instance.HasTaskDoneBySeries(2) && FPVPManger.Instance.PVPNetMode == EPVPNetMode.PVP_MODE_ONLINE);
            if (btnGetTaskAward)
            {
                btnGetTaskAward.SetActive(isGetTaskAward);
                btnGetTaskAward.transform.localPosition = new Vector3(109.5f, -19, 0);
            }
            if (btnOK)
            {
                btnOK.SetActive(true);
                if (isGetTaskAward)
                {
                    btnOK.transform.localPosition = new Vector3(-109.5f, -19, 0);
                }
                else
                {
                    btnOK.transform.localPosition = new Vector3(0.0f, -19, 0.0f);
                }
            }
            if (btnShow)
            {
                btnShow.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Passed as the callback for the offline confirmation. It exits with EnterMode, clears the
    /// task list to 0 and resumes the game.
    /// </summary>
    public void QuitGame(bool quit)
    {
        FGlobalMiscData.Instance.ExitGameInner(EExitGameType.EnterMode);
        FTaskManager.ClearAndInitTasksWith(0);
        FGameRoot.ResumeGame(0);
    }

    public void OnClickOK()
    {
        // Online mode quits straight to the main menu. Otherwise pop message 700061 is shown with
        // QuitGame as its callback.
        if (FPVPManger.Instance.PVPNetMode == EPVPNetMode.PVP_MODE_ONLINE)
        {
            FPlayerController.Instance.QuitToMainMenu(EExitGameType.EnterMode);
        }
        else
        {
            FPopMsgMgr.Instance.Show(FTableMgr.Instance.GetPopMsgStr(700061), POPMSG_TYPE.OK, string.Empty, QuitGame);
        }
    }

    public void OnClickGetTaskAward()
    {
        if (FPVPManger.Instance.PVPNetMode == EPVPNetMode.PVP_MODE_ONLINE)
        {
            // Leaves the PVE team first when ShouldReturnPVPFriendTeamPanel(true) says to, then
            // quits with OpenDailyTask. The offline branch uses the same confirmation as
            // OnClickOK.
            if (FTeamPVEMgr.Instance.ShouldReturnPVPFriendTeamPanel(true))
            {
                FTeamPVEMgr.Instance.NetDataMgr.SendQuitPVETeam();
            }

            FPlayerController.Instance.QuitToMainMenu(EExitGameType.OpenDailyTask);
        }
        else
        {
            FPopMsgMgr.Instance.Show(FTableMgr.Instance.GetPopMsgStr(700061), POPMSG_TYPE.OK, string.Empty, QuitGame);
        }
    }

    public void OnClickShow()
    {
        if (IsWin && (FPVPManger.Instance.PVPNetMode != EPVPNetMode.PVP_MODE_OFFLINE))
        {
            if (scoreItemList != null)
            {
                FDebug.Log("scoreItemList.Length:" + scoreItemList.Length);
                // Integer division: 2 or 3 entries give 1 and 4 or 5 give 2, so the branch follows
                // the player count per side.
                if ((FPVPManger.Instance.PlayerScoreList.Count / 2) == 1)
                {
                    if (FPlayerController.Instance.myHUD != null && FPlayerController.Instance.myHUD.sharePVPWinOne != null)
                    {
                    }
                }
                else if ((FPVPManger.Instance.PlayerScoreList.Count / 2) == 2)
                {
                    if (FPlayerController.Instance.myHUD != null && FPlayerController.Instance.myHUD.sharePVPWinTwo != null)
                    {
                    }
                }

            }
        }
    }

    public void ShowPopTips(ulong playerId, string name, bool isAI,Vector3 localPos)
    {
        // Positions the tip in the parent's local space and remembers the target for the
        // add-friend and report buttons.
        popTipsFriendId = playerId;
        popTipsFriendIsAI = isAI;
        if (popTipsName)
        {
            popTipsName.text = name;
        }
        if (popTipsGo)
        {
            popTipsGo.transform.localPosition = localPos;
            popTipsGo.SetActive(true);
        }
    }

    public void OnClickAddFriend()
    {
        // Uses the id and AI flag stored by the latest ShowPopTips.
        if (FFriendSysManager.Instance.ApplyAddFriend(popTipsFriendId, popTipsFriendIsAI))
        {
        }
    }

    public void ClosePopTips()
    {
        if (popTipsGo)
        {
            popTipsGo.SetActive(false);
        }
    }

    /// <summary>
    /// 点击举报按钮
    /// </summary>
    public void OnClickReport()
    {
        // Looks the scene path up by name. If it is not found, the method logs and returns before
        // any report panel is loaded.
        GameObject uiCmare = GameObject.Find("ObleRoUIRoot/UICamera");
        if (null == uiCmare)
        {
            FFileLogger.LogError("FPVPUIResault::OnClickReport() uiCmare is null");
            return;
        }

        // Loaded only once. If the loader or prefab is missing, the field stays null and the check
        // below logs and returns.
        if (null == freportPanel && null != FPlayerPrefabLoader.Instance)
        {
            GameObject prefab = FPlayerPrefabLoader.Instance.LoadReportInGamePanel();
            if (null != prefab)
            {
                freportPanel = prefab.GetComponent<FReportPanel>();
            }
        }
        if (null == freportPanel)
        {
            FFileLogger.LogError("FPVPUIResault::OnClickReport() freportPanel is null");
            return;
        }
        // Reports the player from the latest pop tip, tagged with the current PVP battle id.
        freportPanel.ShowReportPanel(CSReportType.REPORT_TYPE_PLAYER, popTipsFriendId, null, FPVPManger.Instance.pvpBattleId);
    }

    public void ShowInfoPanel()
    {
        infopopPanel.SetActive(true);
    }

    #region 举报过程回调
    /// <summary>
    /// 举报成功回调
    /// </summary>
    private void ReportSuccessCallBack()
    {
        // Runs from Lobby_Report_Success through OnFireEvent. It hides the report panel if one was
        // loaded, then closes the pop tip.
        if (null != freportPanel)
        {
            freportPanel.Hide();
        }
        
        ClosePopTips();
    }
    #endregion
}
