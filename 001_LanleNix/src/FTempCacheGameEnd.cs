/*
 * Holds the server's game-end responses for challenge, festival and normal games. Each handler
 * first unregisters itself from FNetMsgManager, so one registration yields at most one call. It
 * then stores the payload and checks iEno. On error it logs, usually shows a popup and returns
 * false. On success it writes results into the global player, game and misc data, shows the
 * matching HUD panel and returns true. OnPopMsgCallback is the popup OK action shared by the three
 * handlers: it ends tasks and leaves for the main menu.
 */
using protocol;

public class FTempCacheGameEnd : FTempItem
{
    public CSGameEndRsp rspData;

    public CSChlgRes chlgRspData;

    public CSFestivalEndChlgRsp festivalRspData;

    public FTempCacheGameEnd()
    {
    }

    public bool ChlgRsp_S2C(ushort msgID, ref CSMsgBody pkg)
    {
        FDebug.Log("---ChlgRsp_S2C");
        FFileLogger.Log("CHALLENGE: ChlgReportRes or ChlgGameEndRes Received");
        // Done before any check, so even an early return leaves the handler unregistered.
        FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)MsgID.MSGID_CHLG_RES, new HandlePackage(this.ChlgRsp_S2C));
        // Stored before the null check, so chlgRspData may hold null after an empty response.
        this.chlgRspData = pkg.stChlgRes;
        CSChlgRes chlgRes = pkg.stChlgRes;
        if (chlgRes == null)
        {
            FDebug.LogError("recv incorrect resp from server");
            FFileLogger.LogError("CHALLENGE: ChlgReportRes or ChlgGameEndRes Empty Response");
            return false;
        }
        // Four listed codes each show a popup whose OK either quits the game or returns to the
        // main page, and clear FChallengeManager.IsChlging. The closed and disabled codes also
        // call HandleGlobaFuncSwitchReq when FGlobalMiscData exists.
        if (chlgRes.iEno != 0)
        {
            if (chlgRes.iEno == protocolMacros.PVE_ERR_CHLG_LOW_VERSION)
            {
                FPopMsgMgr.Instance.Show(chlgRes.iEno, POPMSG_TYPE.OK, string.Empty, new POPMSG_CALLBACK(FGameRoot.Instance.CallBackQuitGame), null, null, 0);
                FChallengeManager.IsChlging = false;
                return false;
            }
            if (chlgRes.iEno == protocolMacros.PVE_ERR_CHLG_LOCKED)
            {
                FPopMsgMgr.Instance.Show(chlgRes.iEno, POPMSG_TYPE.OK, string.Empty, new POPMSG_CALLBACK(FGameRoot.Instance.CallBackToMainPage), null, null, 0);
                FChallengeManager.IsChlging = false;
                return false;
            }
            if (chlgRes.iEno == protocolMacros.PVE_ERR_OLD_CHLG_CLOSED)
            {
                FPopMsgMgr.Instance.Show(chlgRes.iEno, POPMSG_TYPE.OK, string.Empty, new POPMSG_CALLBACK(FGameRoot.Instance.CallBackToMainPage), null, null, 0);
                FChallengeManager.IsChlging = false;
                if (FGlobalMiscData.Instance != null)
                {
                    FGlobalMiscData.Instance.HandleGlobaFuncSwitchReq();
                }
                return false;
            }
            if (chlgRes.iEno == protocolMacros.PVE_ERR_NEW_CHLG_DISABLE)
            {
                FPopMsgMgr.Instance.Show(chlgRes.iEno, POPMSG_TYPE.OK, string.Empty, new POPMSG_CALLBACK(FGameRoot.Instance.CallBackToMainPage), null, null, 0);
                FChallengeManager.IsChlging = false;
                if (FGlobalMiscData.Instance != null)
                {
                    FGlobalMiscData.Instance.HandleGlobaFuncSwitchReq();
                }
                return false;
            }
            FFileLogger.LogError(string.Concat("CHALLENGE: ChlgReportRes or ChlgGameEndRes Error Number", chlgRes.iEno.ToString()));
            // -1 is only logged. Any other unlisted code pops message 202, whose callback is
            // OnPopMsgCallback.
            if (chlgRes.iEno != -1)
            {
                FPopMsgMgr.Instance.Show(chlgRes.iEno, POPMSG_TYPE.OK, FTableMgr.Instance.GetPopMsgStr(202), new POPMSG_CALLBACK(this.OnPopMsgCallback), null, null, 0);
            }
            return false;
        }
        // A success carries either a stage report or an end result. The report is taken if both
        // are set. If neither is set, nothing changes but true is still returned.
        CSChlgReportRes reportRes = chlgRes.stDataRes.stChlgReportRes;
        CSChlgEndRes endRes = chlgRes.stDataRes.stChlgEndRes;
        if (reportRes != null)
        {
            FGlobalMiscData.Instance.OnRecvGameStartRsp();
            // The per-stage score and gold in FGameManager drop to zero, while the server's values
            // go into the challenge fields.
            FGameManager.Instance.PlayerScore = 0;
            FGameManager.Instance.GoldCount = 0;
            FGlobalPlayerData.Instance.ChlgCurScore = reportRes.iScore;
            FGlobalPlayerData.Instance.ChlgTotalScore = reportRes.iTotalScore;
            FGlobalPlayerData.Instance.ChlgCurGold = reportRes.iGoldNum;
            FGlobalPlayerData instance = FGlobalPlayerData.Instance;
            // Gold and ChlgMoney totals are summed across reports (300 plus a report of 50 gives
            // 350), whereas ChlgTotalScore is taken from the server as given.
            instance.ChlgTotalGold = instance.ChlgTotalGold + reportRes.iGoldNum;
            FGlobalPlayerData.Instance.ChlgReachGoldBound = reportRes.bIsGoldNumMax != 0;
            FGlobalPlayerData.Instance.ChlgCurChlgMoney = reportRes.iChlgMoney;
            FGlobalPlayerData instance1 = FGlobalPlayerData.Instance;
            instance1.ChlgTotalChlgMoney = instance1.ChlgTotalChlgMoney + reportRes.iChlgMoney;
            FGlobalPlayerData.Instance.ChlgReachChlgMoneyBound = reportRes.bIsChlgMoneyMax != 0;
            // One entry per report, typed Award, carrying this stage's gold and ChlgMoney.
            FChallengeStageRewardData stageReward = new FChallengeStageRewardData()
            {
                levelType = ELevelType.Award,
                gold = FGlobalPlayerData.Instance.ChlgCurGold,
                chlgMoney = FGlobalPlayerData.Instance.ChlgCurChlgMoney
            };
            FGlobalPlayerData.Instance.ChlgStageRewardDataList.Add(stageReward);
            FGlobalPlayerData.Instance.ChlgCurRewardItems = reportRes.stChlgDropList;
            FFileLogger.Log("####### server confirm score：" + reportRes.iScore.ToString());
            FFileLogger.Log("####### server confirm gold：" + reportRes.iGoldNum.ToString());
            FFileLogger.Log(string.Format("CHALLENGE: ChlgReportRes Data TotalScore {0} TotalGold {1}", FGlobalPlayerData.Instance.ChlgTotalScore, FGlobalPlayerData.Instance.ChlgTotalGold));
            if (FPlayerController.Instance.MyHUD.stageResult != null)
            {
                // Shows the stage result panel as a pass.
                FPlayerController.Instance.MyHUD.stageResult.Show(3f, ELevelType.Pass, false, false);
            }
        }
        else if (endRes != null)
        {
            // On the end result, totals are taken from the server outright rather than added to.
            FGlobalMiscData.Instance.ClearPlayerGameWeaponInfo();
            FGameManager.Instance.PlayerScore = 0;
            FGlobalPlayerData.Instance.ChlgTotalScore = endRes.iTotalScore;
            FGlobalMiscData.Instance.chlgWeeklyHighestScore = endRes.iWeekMaxScore;
            FGlobalMiscData.Instance.chlghistoricHighestScore = endRes.iMaxScore;
            FGameManager.Instance.GoldCount = endRes.iGoldNum;
            FGlobalPlayerData.Instance.ChlgTotalGold = endRes.iTotalGold;
            FGlobalPlayerData.Instance.ChlgTotalChlgMoney = endRes.iChlgMoney;
            // A non-battle current level records passedIdx, a battle level passedIdx + 1; with
            // passedIdx 4 that is 4 or 5.
            if (!FChallengeManager.IsBattleLevel(FChallengeManager.curLevelIdx))
            {
                FGlobalMiscData.Instance.RefreshWeekMaxLevel(FChallengeManager.levels4Show.passedIdx);
            }
            else
            {
                FGlobalMiscData.Instance.RefreshWeekMaxLevel(FChallengeManager.levels4Show.passedIdx + 1);
            }
            FFileLogger.Log(string.Format("CHALLENGE: ChlgGameEndRes Data TotalScore {0} TotalGold {1}", FGlobalPlayerData.Instance.ChlgTotalScore, FGlobalPlayerData.Instance.ChlgTotalGold));
            if (FGlobalMiscData.Instance.IsChlgVS())
            {
                // In challenge VS mode, gamebleMgr also gets a result request.
                FGameRoot.Instance.gamebleMgr.HandleResultReq(0ul, true);
            }
            if (FPlayerController.Instance.myHUD.fightFailChlg != null)
            {
                if (FGlobalMiscData.Instance.isAppleReview)
                {
                    // bPlatVip is zeroed in the response itself while the global review flag is
                    // set, before the fail panel reads it.
                    endRes.bPlatVip = 0;
                }
                FPlayerController.Instance.myHUD.fightFailChlg.Show(endRes.bPlatVip, FGlobalPlayerData.Instance.GameCenterLogin, endRes.bAddFacor, endRes.bPlatLoginAddFactor);
            }
            // The rank-up panel needs a share manager whose CheckIsUpFriend is true and whose
            // CheckIsAppleReviewOrGuest is false.
            if (FShareManager.Instance != null && FShareManager.Instance.CheckIsUpFriend() && !FShareManager.Instance.CheckIsAppleReviewOrGuest() && FPlayerController.Instance.myHUD.rankUpChlg != null)
            {
                FPlayerController.Instance.myHUD.rankUpChlg.Show();
            }
        }
        return true;
    }

    public bool FestivalRsp_S2C(ushort msgID, ref CSMsgBody pkg)
    {
        FFileLogger.Log("FTempCacheGameEnd FestivalRsp_S2C");
        FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)MsgID.MSGID_FESTIVAL_ACTIVITY_CHLG_END_RSP, new HandlePackage(this.FestivalRsp_S2C));
        this.festivalRspData = pkg.stFActivityChlgEndRsp;
        CSFestivalEndChlgRsp festivalRsp = pkg.stFActivityChlgEndRsp;
        // PVE_ERR_FESTIVAL_NO_PASS counts as success here, so the result panel still appears for
        // it.
        if (festivalRsp.iEno != 0 && festivalRsp.iEno != protocolMacros.PVE_ERR_FESTIVAL_NO_PASS)
        {
            FFileLogger.LogError(string.Concat("FestivalRsp_S2C: Error Number", festivalRsp.iEno.ToString()));
            if (festivalRsp.iEno == protocolMacros.PVE_ERR_FESTIVAL_GOV_FORBIDDEN)
            {
                // This code turns festivals off globally and stops the festival request timer
                // before the usual popup.
                FGlobalMiscData.Instance.IsDisableFestival = true;
                FFestivalManager.Instance.StopFestivalReqTimer();
                FFileLogger.Log("[FFestivalManager]:HandleFestivalCfgRsp FestivalActivity is be Shut down!");
            }
            if (festivalRsp.iEno != -1)
            {
                FPopMsgMgr.Instance.Show(festivalRsp.iEno, POPMSG_TYPE.OK, FTableMgr.Instance.GetPopMsgStr(202), new POPMSG_CALLBACK(this.OnPopMsgCallback), null, null, 0);
            }
            return false;
        }
        // The game is paused with CHALLENGE_SETTLE before the result panel, chosen by bPlayerWin,
        // is shown; tasks are cleared after.
        FGameRoot.PauseGame(EPauseSrouceType.CHALLENGE_SETTLE);
        FPlayerController.Instance.myHUD.festivalResult.Show(FPlayerController.Instance.bPlayerWin);
        FTaskManager.Instance.ClearTasks();
        return true;
    }

    public override FTempItemKey key
    {
        get
        {
            return FTempItemKey.GAME_END_RSP_DATA;
        }
    }

    public void OnPopMsgCallback(bool bAccept)
    {
        // Runs the same way for either answer; the quit is skipped when no player controller
        // exists.
        FTaskManager.NotifyGameEnd(null);
        FPlayerController instance = FPlayerController.Instance;
        if (instance != null)
        {
            instance.QuitToMainMenu(EExitGameType.EnterMode);
        }
    }

    public bool Rsp_S2C(ushort msgID, ref CSMsgBody pkg)
    {
        FFileLogger.Log("FTempCacheGameEnd Rsp_S2C");
        FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)MsgID.MSGID_GAME_END_RSP, new HandlePackage(this.Rsp_S2C));
        this.rspData = pkg.stGameEndRsp;
        if (this.rspData.iEno != 0)
        {
            FFileLogger.LogError(string.Concat("CSGAMEENDRSP: Error Number", this.rspData.iEno.ToString()));
            if (this.rspData.iEno != -1)
            {
                FPopMsgMgr.Instance.Show(this.rspData.iEno, POPMSG_TYPE.OK, FTableMgr.Instance.GetPopMsgStr(202), new POPMSG_CALLBACK(this.OnPopMsgCallback), null, null, 0);
            }
            return false;
        }
        // A win refreshes the tutorial phase before the win panel; a loss shows the fail panel.
        if (FPlayerController.Instance.bPlayerWin)
        {
            FGlobalMiscData.Instance.RefreshTutorialPhaseAtLevelEnd();
            FPlayerController.Instance.myHUD.fightWin.Show();
        }
        else
        {
            FPlayerController.Instance.myHUD.fightFail.Show();
        }
        return true;
    }
}
