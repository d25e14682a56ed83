/*
 * Runs the PVE challenge mode, which loads the player's challenge data from the server before
 * showing the level panel. OnEnter sets the game mode and sends a ChlgRead request. Its reply
 * handler stores the weekly and historic records and then sends a LevelRead request, whose handler
 * initializes the challenge manager and calls DoEnterChlg. Both replies arrive on CS_MSG_CHLG, so
 * each handler unregisters itself on arrival before the next one registers. Failures show a popup
 * or leave the state through OnReturn.
 */
using System;
using UnityEngine;
using protocol;

public class FFEChallengeState : FFEStateBase
{
	public override bool OnEnter()
    {
        FGlobalMiscData.Instance.gameMode = JalvoLiaMode.Chlg;
        FGlobalMiscData.Instance.isFreeMoveMode = false;
        FFrontEndHUD.Instance.leftTopPanel.SetActiveState(true);
        // Entry returns true at once; the level panel appears only after both server replies
        // succeed.
        HandleChlgEnterReq();
        return true;
    }
	
	public override void OnExit()
    {
		if (FFrontEndHUD.Instance.challengeLevelPanel != null)
        {
            FFrontEndHUD.Instance.challengeLevelPanel.Hide();
		}
		if (FFrontEndHUD.Instance.leftTopPanel != null)
        {
            FFrontEndHUD.Instance.leftTopPanel.SetActiveState(false);
		}
	}

    public override void AttachEvent()
    {
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.UPDATE_IDIPACT_BUTTON);
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.CHLG_REFRESH_REMAIN_COUNT);
    }

    public override void DetachEvent()
    {
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.UPDATE_IDIPACT_BUTTON);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.CHLG_REFRESH_REMAIN_COUNT);
    }

    public override bool OnFireEvent(uint key, object param1, object param2)
    {
        switch (key)
        {
            case FEventDefine.UPDATE_IDIPACT_BUTTON:
                if (FFrontEndHUD.Instance._challengeLevelPanel)
                {
                    FFrontEndHUD.Instance._challengeLevelPanel.RefreshIDIPAct();
                }
                break;
            case FEventDefine.CHLG_REFRESH_REMAIN_COUNT:
                if (FFrontEndHUD.Instance._challengeLevelPanel)
                {
                    FFrontEndHUD.Instance._challengeLevelPanel.RefreshTodayDnaChlg();
                }
                break;
        }
        // Returns false for every key, including the handled ones.
        return false;
    }

    #region PVE极限挑战
    /// <summary>
    /// Final step of the entry sequence, reached only from a successful level-list reply. It marks
    /// the challenge as running, selects the normal challenge type and shows the level panel.
    /// </summary>
    void DoEnterChlg()
    {
        FDebug.Log("---FFEChallengeState.DoEnterChlg");
        FFileLogger.Log("CHALLENGE: DoEnterChlg");
        FChallengeManager.IsChlging = true;

        FGlobalMiscData.Instance.chlgType = EChlgType.normal;
        FFrontEndHUD.Instance.challengeLevelPanel.Show();
        // After a replay exit the battle starts at once; otherwise the event for showing the
        // historic high is fired instead.
        if (FChallengeManager.lastExitGameType == EExitGameType.PlayChlgAgain)
        {
            FChallengLevelPanel.DoChlgStartBattle();
        }
        else
        { 
            FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.CHLG_SHOW_HISTORIC_HIGH_AFTER_ENTERGAME, null, null);
        }
        // Cleared so that a later entry does not start a battle again unless a new replay sets the
        // flag.
        FChallengeManager.lastExitGameType = EExitGameType.None;
    }

    void HandleChlgEnterReq()
    {
        CSChlgReq req = new CSChlgReq();
        req.chOp = (sbyte)EChallengeOptType.ChlgRead;

        // Removing any earlier registration before adding it guards against a duplicate handler
        // when entry repeats before a reply arrives.
        FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)ProtocolID.CS_MSG_CHLG, HandleChlgEnterRes);
        FNetMsgManager.Instance.RegisterMsgHandler((ushort)ProtocolID.CS_MSG_CHLG, HandleChlgEnterRes);

        FDebug.Log("---HandleChlgEnterReq end");

        // The handler is registered before the send, so even an immediate reply has a receiver.
        FNetMsgManager.Instance.SendMsgToServer((ushort)ProtocolID.CS_MSG_CHLG_REQ, req);

        FFileLogger.Log("CHALLENGE: ChlgEnterReq Sent");
    }

    /// <summary>
    /// Handles the ChlgRead reply. It returns true only when the state was read, stored and
    /// followed by the level-list request.
    /// </summary>
    bool HandleChlgEnterRes(ushort msgID, ref CSMsgBody pkg)
    {
        FFileLogger.Log("CHALLENGE: ChlgEnterRes Received");
        // Unregistered on arrival, so the next reply on the same message ID goes to the level-list
        // handler instead.
        FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)ProtocolID.CS_MSG_CHLG, HandleChlgEnterRes);

        CSChlgRes rsp = pkg.stChlgRes;

        if (rsp == null)
        {
            FFileLogger.LogError("CHALLENGE: ChlgEnterRes Empty Response");
            OnReturn(false);
            return false;
        }
        else if (rsp.iEno != 0)
        {
            FFileLogger.LogError("CHALLENGE: ChlgEnterRes Error Number " + rsp.iEno);
            // Fired for every non-zero error code before the popup variant is chosen.
            FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.CHLG_STOP_WAITING_NET_RSP, null, null);
            if (rsp.iEno == (int)(EChallengeError.LCHL_ERR_ACT_END))
            {
                // When the activity has ended, confirming the popup quits the game.
                FPopMsgMgr.Instance.Show(rsp.iEno, POPMSG_TYPE.OK, string.Empty, new POPMSG_CALLBACK(FGameRoot.Instance.CallBackQuitGame));
                FChallengeManager.IsChlging = false;
                return false;
            }
            else if (rsp.iEno == (int)(EChallengeError.LCHL_CLOSE))
            {
                // When the mode is closed, confirming the popup returns to the main page.
                FPopMsgMgr.Instance.Show(rsp.iEno, POPMSG_TYPE.OK, string.Empty, new POPMSG_CALLBACK(FGameRoot.Instance.CallBackToMainPage));
                FChallengeManager.IsChlging = false;
                return false;
            }
            else if (rsp.iEno == (int)EChallengeError.LCHL_DATA_MISMATCH ||
                    rsp.iEno == (int)EChallengeError.LCHL_SERVER_BUSY)
            {
                FPopMsgMgr.Instance.Show(rsp.iEno, POPMSG_TYPE.OK, string.Empty, new POPMSG_CALLBACK(FGameRoot.Instance.CallBackToMainPage));
                FChallengeManager.IsChlging = false;
                //屏蔽玩法对应停服维护
                if (FGlobalMiscData.Instance != null)
                {
                    // Data mismatch or a busy server also re-requests the global function
                    // switches, which the adjacent comment ties to maintenance blocking of this
                    // mode.
                    FGlobalMiscData.Instance.HandleGlobaFuncSwitchReq();
                }
                return false;
            }
            else
            {
                // Any other error shows a generic message, and OnReturn leaves the state only once
                // the popup is dismissed.
                FPopMsgMgr.Instance.Show(rsp.iEno, POPMSG_TYPE.OK, FTableMgr.Instance.GetPopMsgStr((int)EPopMsgID.Net_Ret_Param), new POPMSG_CALLBACK(OnReturn));
                return false;
            }
        }
        else if (rsp.chOp != (byte)EChallengeOptType.ChlgRead)
        {
            // A reply for a different operation is treated as a failure.
            FFileLogger.LogError("CHALLENGE: ChlgEnterRes Error Operation Type " + rsp.chOp);
            OnReturn(false);
            return false;
        }

        ChlgState st = rsp.stDataRes.stGetStat;
        if (st == null)
        {
            FFileLogger.LogError("CHALLENGE: ChlgEnterRes Empty State");
            OnReturn(false);
            return false;
        }

        FGlobalMiscData.Instance.chlgWeeklyHighestScore = st.iChlgCurWkScore;
        FGlobalMiscData.Instance.chlghistoricHighestScore = st.iMaxScore;
        // Flattens stage and sub-level into one index with three sub-levels per stage; for
        // example, stage 4, sub-level 2 gives (4 - 1) * 3 + 2 = 11.
        FChallengeManager.historicHighestScoreLevelIdx = (st.iMaxScoreNo - 1) * 3 + st.iMaxScoreSubLv;
        // Uses the same flattening for the furthest level reached; stage 1, sub-level 3 gives 3.
        FChallengeManager.historicMaxLevelIdx = (st.iMaxNo - 1) * 3 + st.iMaxNoSubLv;

        FGlobalPlayerData.Instance.ChlgTodayGold = st.iTodayGold;
        FGlobalPlayerData.Instance.ChlgTodayChlgMoney = st.iTodayChlgMoney;

        // Update challenge level pool
        HandleChlgLevelListReq();

        return true;
    }

    /// <summary>
    /// Second request of the sequence, sent only after a good ChlgRead reply, with the same
    /// unregister-then-register pattern.
    /// </summary>
    void HandleChlgLevelListReq()
    {
        CSChlgReq req = new CSChlgReq();
        req.chOp = (sbyte)EChallengeOptType.LevelRead;

        FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)ProtocolID.CS_MSG_CHLG, HandleChlgLevelListRes);
        FNetMsgManager.Instance.RegisterMsgHandler((ushort)ProtocolID.CS_MSG_CHLG, HandleChlgLevelListRes);

        FNetMsgManager.Instance.SendMsgToServer((ushort)ProtocolID.CS_MSG_CHLG_REQ, req);

        FFileLogger.Log("CHALLENGE: ChlgLevelListReq Sent");
    }

    /// <summary>
    /// Mirrors HandleChlgEnterRes for the LevelRead reply, with the same error branches. On success
    /// it hands the level list to the challenge manager and enters the mode.
    /// </summary>
    bool HandleChlgLevelListRes(ushort msgID, ref CSMsgBody pkg)
    {
        FFileLogger.Log("CHALLENGE: ChlgLevelListRes Received");
        FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)ProtocolID.CS_MSG_CHLG, HandleChlgLevelListRes);

        CSChlgRes rsp = pkg.stChlgRes;

        if (rsp == null)
        {
            FFileLogger.LogError("CHALLENGE: ChlgLevelListRes Empty Response");
            OnReturn(false);
            return false;
        }
        else if (rsp.iEno != 0)
        {
            FFileLogger.LogError("CHALLENGE: ChlgLevelListRes Error Number " + rsp.iEno);
            FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.CHLG_STOP_WAITING_NET_RSP, null, null);
            if (rsp.iEno == (int)(EChallengeError.LCHL_ERR_ACT_END))
            {
                FPopMsgMgr.Instance.Show(rsp.iEno, POPMSG_TYPE.OK, string.Empty, new POPMSG_CALLBACK(FGameRoot.Instance.CallBackQuitGame));
                FChallengeManager.IsChlging = false;
                return false;
            }
            else if (rsp.iEno == (int)(EChallengeError.LCHL_CLOSE))
            {
                FPopMsgMgr.Instance.Show(rsp.iEno, POPMSG_TYPE.OK, string.Empty, new POPMSG_CALLBACK(FGameRoot.Instance.CallBackToMainPage));
                FChallengeManager.IsChlging = false;
                return false;
            }
            else if (rsp.iEno == (int)EChallengeError.LCHL_DATA_MISMATCH ||
                    rsp.iEno == (int)EChallengeError.LCHL_SERVER_BUSY)
            {
                FPopMsgMgr.Instance.Show(rsp.iEno, POPMSG_TYPE.OK, string.Empty, new POPMSG_CALLBACK(FGameRoot.Instance.CallBackToMainPage));
                FChallengeManager.IsChlging = false;
                //屏蔽玩法对应停服维护
                if (FGlobalMiscData.Instance != null)
                {
                    FGlobalMiscData.Instance.HandleGlobaFuncSwitchReq();
                }
                return false;
            }
            else
            {
                FPopMsgMgr.Instance.Show(rsp.iEno, POPMSG_TYPE.OK, FTableMgr.Instance.GetPopMsgStr((int)EPopMsgID.Net_Ret_Param), new POPMSG_CALLBACK(OnReturn));
                return false;
            }
        }
        else if (rsp.chOp != (byte)EChallengeOptType.LevelRead)
        {
            FFileLogger.LogError("CHALLENGE: ChlgLevelListRes Error Operation Type " + rsp.chOp);
            OnReturn(false);
            return false;
        }

        ChlgLevelList lvl = rsp.stDataRes.stGetLevelList;
        // Init challenge mode
        if (!FChallengeManager.InitChlgMode(lvl))
        {
            OnReturn(false);
            return false;
        }

        DoEnterChlg();

        return true;
    }

    /// <summary>
    /// Used both as a popup callback and as the failure path. It leaves the current front-end
    /// state, clears IsChlging and ignores accept.
    /// </summary>
    void OnReturn(bool accept)
    {
        FFEStateManager.Instance.ExitState();
        FChallengeManager.IsChlging = false;
    }

    /// <summary>
    /// Drops both reply handlers so a reply arriving after destruction does not reach this object.
    /// </summary>
    void OnDestroy()
    {
        FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)ProtocolID.CS_MSG_CHLG, HandleChlgEnterRes);
        FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)ProtocolID.CS_MSG_CHLG, HandleChlgLevelListRes);
    }
    #endregion
}
