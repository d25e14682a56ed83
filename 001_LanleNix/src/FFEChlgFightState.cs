/*
 * Drives the challenge fight screen and the network steps that start a challenge. On entry it
 * picks the game mode from the lock and forbid checks on function 36, shows the fight view and
 * requests the session list; while active, OnUpdate refreshes session data every 60 seconds of
 * real time. Dispatcher events only trigger refresh calls on HUD panels. Starting a challenge is a
 * chain on the shared CS_CMD_CHLG handler slot: HandleChlgEnterReq sends op 1, its response stores
 * the player's challenge stats and sends op 7, and that response initialises FChallengeManager and
 * replaces this state with FFEFightPrepareState.
 */
using System;
using protocol;
using UnityEngine;

//主要是处理UI事件,并不实现游戏逻辑
//游戏逻辑在FChallengeManager中实现
public class FFEChlgFightState : FFEStateBase
{
    /// <summary>
    /// Seconds gathered since the last periodic session refresh. OnEnter does not reset it, so if
    /// the same instance is entered again, time left over from the earlier visit counts toward the
    /// next refresh.
    /// </summary>
    private float timer;

    public FFEChlgFightState()
    {
    }

    public override bool OnEnter()
    {
        // Clears any exit reason left by a previous game on both challenge managers; the newer
        // manager is only touched if its Instance exists.
        FChallengeManager.lastExitGameType = EExitGameType.None;

        if (FChallengeNewManager.Instance)
        {
            FChallengeNewManager.Instance.lastExitGameType = EExitGameType.None;
        }

        // If function 36 is either locked or forbidden, the older Chlg mode is used; only when it
        // is neither is the ChallengeNew mode chosen.
        if (FGlobalMiscData.Instance.CheckFuncLock(36) ||
            FGlobalMiscData.Instance.CheckFuncForbid(36))
        {
            FGlobalMiscData.Instance.gameMode = JalvoLiaMode.Chlg;
        }
        else
        {
            FGlobalMiscData.Instance.gameMode = JalvoLiaMode.ChallengeNew;
        }
        
        FGlobalMiscData.Instance.isFreeMoveMode = false;
        FGameRoot.Instance.gamebleMgr.curSelectStartId = 0;

        FFrontEndHUD.Instance.chlgMainPanel.ShowFightView();
        FFrontEndHUD.Instance.leftTopPanel.SetActiveState(true);

        // The current session info is cleared before the list request goes out, so nothing from an
        // earlier visit is left in it when the response arrives.
        FGameRoot.Instance.gamebleMgr.ClearCurSessionInfo();
        FGameRoot.Instance.gamebleMgr.HandleSessionListReq(0, true);
        return true;
    }

    public override void OnExit()
    {
        // A missing HUD skips all cleanup. The underscore-prefixed fields are tested with Unity's
        // bool check, so panels that are absent or destroyed are skipped one by one.
        if (FFrontEndHUD.Instance == null)
            return;
        if (FFrontEndHUD.Instance._chlgMainPanel)
            FFrontEndHUD.Instance._chlgMainPanel.Hide();
        if (FFrontEndHUD.Instance._leftTopPanel)
            FFrontEndHUD.Instance._leftTopPanel.SetActiveState(false);
    }

    public override void OnUpdate()
    {
        timer += RealTime.deltaTime;
        // When the timer reaches 60 it is set back to 0 rather than reduced by 60, so any time
        // beyond 60 is dropped. For example, a frame that takes it to 60.4 leaves the next refresh
        // a full 60 seconds away.
        if (timer >= 60.0f)
        {
            //更新挑战赛匹配列表
            FGameRoot.Instance.gamebleMgr.UpdateSessionsData(false);
            timer = 0.0f;
        }
    }

    /// <summary>
    /// The same four events must appear in DetachEvent, so keep both lists in step when adding or
    /// removing an event.
    /// </summary>
    public override void AttachEvent()
    {
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.FEVENT_CHALLENGE_UPDATE_DATA);
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.FEVEN_CHALLENGE_RANKING_UPDATE);
        FGameRoot.rootEventDispatcher.AttachListenerNow(this,
            FEventDefine.FEVEN_CHALLENGE_RECORD_LIST_UPDATE);
        FGameRoot.rootEventDispatcher.AttachListenerNow(this,
            FEventDefine.FEVEN_CHALLENGE_VS_RESULT_UPDATE);
    }

    public override void DetachEvent()
    {
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.FEVENT_CHALLENGE_UPDATE_DATA);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.FEVEN_CHALLENGE_RANKING_UPDATE);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.FEVEN_CHALLENGE_RECORD_LIST_UPDATE);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.FEVEN_CHALLENGE_VS_RESULT_UPDATE);
    }

    /// <summary>
    /// Each case refreshes a single panel, and only if that panel field is present. The method
    /// returns false for every key, handled or not.
    /// </summary>
    public override bool OnFireEvent(uint key, object param1, object param2)
    {
        switch (key)
        {
            case FEventDefine.FEVENT_CHALLENGE_UPDATE_DATA:
            {
                if (FFrontEndHUD.Instance._chlgMainPanel)
                    FFrontEndHUD.Instance._chlgMainPanel.RefreshData();
                break;
            }
            case FEventDefine.FEVEN_CHALLENGE_RANKING_UPDATE:
            {
                if (FFrontEndHUD.Instance._chlgSessionDetail)
                    FFrontEndHUD.Instance._chlgSessionDetail.RefreshRanking();
                break;
            }
            case FEventDefine.FEVEN_CHALLENGE_RECORD_LIST_UPDATE:
            {
                if (FFrontEndHUD.Instance._chlgRecordPanel)
                    FFrontEndHUD.Instance._chlgRecordPanel.RefreshRecordList();
                break;
            }
            case FEventDefine.FEVEN_CHALLENGE_VS_RESULT_UPDATE:
            {
                if (FFrontEndHUD.Instance._chlgMainPanel)
                    FFrontEndHUD.Instance._chlgMainPanel.RefreshChlgVSResult();
                break;
            }
        }

        return false;
    }

    /// <summary>
    /// The handler is unregistered before it is registered, so sending the request again before a
    /// reply arrives does not leave two copies of it. Removal works because C# delegates built from
    /// the same instance and method compare equal.
    /// </summary>
    public void HandleChlgEnterReq()
    {
        CSChlgReq req = new CSChlgReq();
        req.chOp = 1;
        FNetMsgManager.Instance.UnRegisterMsgHandler((ushort) CS_CMD_ID.CS_CMD_CHLG,
            new HandlePackage(HandleChlgEnterRes));
        FNetMsgManager.Instance.RegisterMsgHandler((ushort) CS_CMD_ID.CS_CMD_CHLG, new HandlePackage(HandleChlgEnterRes));
        FNetMsgManager.Instance.SendMsgToServer((ushort) CS_CMD_ID._CS_CMD_CHLGREQ, req, null);
    }

    /// <summary>
    /// The handler first unregisters itself, so it runs for one CS_CMD_CHLG reply only; this leaves
    /// the slot free for the op 7 handler that follows.
    /// </summary>
    private bool HandleChlgEnterRes(ushort msgID, ref CSMsgBody pkg)
    {
        FNetMsgManager.Instance.UnRegisterMsgHandler((ushort) CS_CMD_ID.CS_CMD_CHLG,
            new HandlePackage(HandleChlgEnterRes));
        CSChlgRes res = pkg.stChlgRes;

        // An empty body is logged, and OnReturn then leaves this state.
        if (res == null)
        {
            FFileLogger.LogError("CHALLENGE: ChlgEnterRes Empty Response");
            OnReturn(false);
            return false;
        }
        else if (res.iEno != (uint) CS_RESULTCODE.CODE_RET_OK)
        {
            // Three groups of error codes skip OnReturn and clear IsChlging themselves. The first
            // group's popup ends the game through CallBackQuitGame, while the open-time and
            // month-card groups go back to the main page. The month-card group also asks
            // FGlobalMiscData for the function-switch data again.
            if (res.iEno == (int) ERROR_CODE.LEVEL_CHALLENGE_RES_NOT_FIT_ERR)
            {
                //弹窗提示消息后“关闭游戏”显示，点击后自动返回游戏首页
                FPopMsgMgr.Instance.Show(res.iEno, POPMSG_TYPE.OK, String.Empty,
                    FGameRoot.Instance.CallBackQuitGame, null, null, 0);
                FChallengeManager.IsChlging = false;
                return false;
            }
            else if (res.iEno == (int) ERROR_CODE.LEVEL_CHALLENGE_NOT_IN_OPEN_TIME_ERR)
            {
                FPopMsgMgr.Instance.Show(res.iEno, POPMSG_TYPE.OK, String.Empty,
                    FGameRoot.Instance.CallBackToMainPage, null, null, 0);
                FChallengeManager.IsChlging = false;
                return false;
            }
            else if (res.iEno == (int) ERROR_CODE.LEVEL_CHALLENGE_MONTHCARD_RES_LESS_ERR ||
                     res.iEno == (int) ERROR_CODE.LEVEL_CHALLENGE_MONTHCARD_RES_NOT_ENOUGH_ERR)
            {
                FPopMsgMgr.Instance.Show(res.iEno, POPMSG_TYPE.OK, String.Empty,
                    FGameRoot.Instance.CallBackToMainPage, null, null, 0);
                FChallengeManager.IsChlging = false;
                if (FGlobalMiscData.Instance != null)
                    FGlobalMiscData.Instance.HandleGlobaFuncSwitchReq();
                return false;
            }

            // Any other error code shows its popup and passes OnReturn as the popup callback.
            FPopMsgMgr.Instance.Show(res.iEno, POPMSG_TYPE.OK, String.Empty, OnReturn, null, null, 0);
            return false;
        }

        // A reply carrying an op other than 1 is treated as a failure.
        if (res.chOp != 1)
        {
            OnReturn(false);
            return false;
        }

        ChlgState state = res.stDataRes.stGetStat;
        if (state == null)
        {
            OnReturn(false);
            return false;
        }

        FGlobalMiscData.Instance.chlgWeeklyHighestScore = state.iChlgCurWkScore;
        FGlobalMiscData.Instance.chlghistoricHighestScore = state.iMaxScore;
        // A (number, sub-level) pair is flattened into one index, taking numbers to start at 1
        // with three sub-levels each. For example, iMaxScoreNo 4 with iMaxScoreSubLv 2 gives
        // (4-1)*3+2 = 11.
        FChallengeManager.historicHighestScoreLevelIdx = (state.iMaxScoreNo -1 ) * 3 + state.iMaxScoreSubLv;
        FChallengeManager.historicMaxLevelIdx = (state.iMaxNo - 1) * 3 + state.iMaxNoSubLv;
        FGlobalPlayerData.Instance.ChlgTodayGold = state.iTodayGold;
        FGlobalPlayerData.Instance.ChlgTodayChlgMoney = state.iTodayChlgMoney;

        // The level list is requested only after the stats above are stored, which continues the
        // chain with op 7.
        HandleChlgLevelListReq();

        return true;
    }

    private void HandleChlgLevelListReq()
    {
        CSChlgReq req = new CSChlgReq();
        req.chOp = 7;
        FNetMsgManager.Instance.UnRegisterMsgHandler((ushort) CS_CMD_ID.CS_CMD_CHLG,
            new HandlePackage(HandleChlgLevelListRes));
        FNetMsgManager.Instance.RegisterMsgHandler((ushort) CS_CMD_ID.CS_CMD_CHLG,
            new HandlePackage(HandleChlgLevelListRes));
        FNetMsgManager.Instance.SendMsgToServer((ushort) CS_CMD_ID._CS_CMD_CHLGREQ, req, null);
    }

    /// <summary>
    /// Error handling is the same as in HandleChlgEnterRes, but here an op other than 7 counts as a
    /// failure.
    /// </summary>
    private bool HandleChlgLevelListRes(ushort msgID, ref CSMsgBody pkg)
    {
        FNetMsgManager.Instance.UnRegisterMsgHandler((ushort) CS_CMD_ID.CS_CMD_CHLG,
            new HandlePackage(HandleChlgLevelListRes));
        CSChlgRes res = pkg.stChlgRes;

        if (res == null)
        {
            FFileLogger.LogError("CHALLENGE: ChlgLevelListRes Empty Response");
            OnReturn(false);
            return false;
        }
        else if (res.iEno != (uint) CS_RESULTCODE.CODE_RET_OK)
        {
            if (res.iEno == (int) ERROR_CODE.LEVEL_CHALLENGE_RES_NOT_FIT_ERR)
            {
                //弹窗提示消息后“关闭游戏”显示，点击后自动返回游戏首页
                FPopMsgMgr.Instance.Show(res.iEno, POPMSG_TYPE.OK, String.Empty,
                    FGameRoot.Instance.CallBackQuitGame, null, null, 0);
                FChallengeManager.IsChlging = false;
                return false;
            }
            else if (res.iEno == (int) ERROR_CODE.LEVEL_CHALLENGE_NOT_IN_OPEN_TIME_ERR)
            {
                FPopMsgMgr.Instance.Show(res.iEno, POPMSG_TYPE.OK, String.Empty,
                    FGameRoot.Instance.CallBackToMainPage, null, null, 0);
                FChallengeManager.IsChlging = false;
                return false;
            }
            else if (res.iEno == (int) ERROR_CODE.LEVEL_CHALLENGE_MONTHCARD_RES_LESS_ERR ||
                     res.iEno == (int) ERROR_CODE.LEVEL_CHALLENGE_MONTHCARD_RES_NOT_ENOUGH_ERR)
            {
                FPopMsgMgr.Instance.Show(res.iEno, POPMSG_TYPE.OK, String.Empty,
                    FGameRoot.Instance.CallBackToMainPage, null, null, 0);
                FChallengeManager.IsChlging = false;
                if (FGlobalMiscData.Instance != null)
                    FGlobalMiscData.Instance.HandleGlobaFuncSwitchReq();
                return false;
            }

            FPopMsgMgr.Instance.Show(res.iEno, POPMSG_TYPE.OK, String.Empty, OnReturn, null, null, 0);
            return false;
        }

        if (res.chOp != 7)
        {
            OnReturn(false);
            return false;
        }

        protocol.ChlgLevelList levelList = res.stDataRes.stGetLevelList;

        // If FChallengeManager rejects the level list, this counts as a failure and the state is
        // left through OnReturn.
        if (!FChallengeManager.InitChlgMode(levelList))
        {
            OnReturn(false);
            return false;
        }

        // IsChlging is set before the state is replaced because FFEFightPrepareState.OnEnter reads
        // it. There it rules out the vehicle variant and the tutorial tips.
        FChallengeManager.IsChlging = true;
        FGlobalMiscData.Instance.chlgType = EChlgType.vs;
        FFEStateManager.Instance.ReplaceState(typeof(FFEFightPrepareState), null);

        return true;
    }

    /// <summary>
    /// The accept argument is ignored; the parameter exists so the method can serve as a popup
    /// callback. It pops this state and clears IsChlging.
    /// </summary>
    private void OnReturn(bool accept)
    {
        FFEStateManager.Instance.ExitState();

        FChallengeManager.IsChlging = false;
    }
}
