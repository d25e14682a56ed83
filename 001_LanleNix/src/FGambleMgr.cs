/*
 * Keeps the client's view of timed tournament rounds in step with the server, based on MTT
 * protocol requests, responses and notifications. Rounds are sorted into three lists (not yet
 * started, in game, ended) by AddSession, from their state and a server clock estimated from the
 * last server timestamp plus elapsed client seconds. Responses and notifications rebuild or patch
 * these lists, then raise ROOTEVENT_CHLGFIGHT_SESSIONS_UPDATE so the UI can redraw. A set of
 * unread round IDs and a matching counter track settled results that have not yet been requested.
 * Settle reminders, and checks against the selected round's settle time, can end the running
 * challenge game through QuitChlgVSGame.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using protocol;

public class FGambleMgr
{
	#region define
	/// <summary>
	/// Server time in seconds from the last list response or notification; zero means the clock has
	/// not been synced since Init.
	/// </summary>
	private int svrTime = 0;
	/// <summary>
	/// Client clock in whole seconds taken when svrTime was stored, so NowSvrTime can add the
	/// elapsed time.
	/// </summary>
	private int clnTime = 0;

	// 记录数据
	public List<CSMttRoundInfo> sessionsUnStart = new List<CSMttRoundInfo>();
	public List<CSMttRoundInfo> sessionsInGame = new List<CSMttRoundInfo>();
	public List<CSMttRoundInfo> sessionsEnd = new List<CSMttRoundInfo>();
	public List<MttResultItem> curSessionResult = new List<MttResultItem>();
	public CSMttRoundInfo curSelectSessionInfo = null;
	public ulong curSelectStartId = 0;
	public CSMttStartRsp curSessionStart = null;
	public CSMttGetHistoryRsp chlghistory = null;
	/// <summary>
	/// Round ID that QuitChlgVSGame last ended by force; cleared when a round is selected.
	/// </summary>
	public ulong forceEndId = 0;
	/// <summary>
	/// When equal to the selected round, QuitChlgVSGame does nothing for that round.
	/// </summary>
	public ulong curGetChlgResultId = 0;
	/// <summary>
	/// Remembers the isGameEnd flag of the last HandleResultReq, so HandleResultRsp can decide
	/// whether to open the result panel.
	/// </summary>
	private bool isGameEndResult = false;
	/// <summary>
	/// Round ID mapped to itself, used as a set; unReadResultCnt is raised and lowered with each
	/// add and remove so the two stay equal.
	/// </summary>
	private Dictionary<ulong, ulong> dicUnReadResult = new Dictionary<ulong, ulong>();
	/// <summary>
	/// Server time of the last full list rebuild, used to limit list requests to one per 600
	/// seconds.
	/// </summary>
	private int lastGetListTime = 0;
	private int unReadResultCnt = 0;


	#endregion

	#region interface

	/// <summary>
	/// Resets clock, selection and all session buckets; the handlers registered by AttachNetEvent
	/// stay in place.
	/// </summary>
	void Init()
	{
		svrTime = 0;
		clnTime = 0;
		curGetChlgResultId = 0;
		curSelectStartId = 0;
		forceEndId = 0;
		curSelectSessionInfo = null;
		isGameEndResult = false;
		lastGetListTime = 0;
		curSessionStart = null;
		chlghistory = null;
		unReadResultCnt = 0;
		dicUnReadResult.Clear();
		sessionsUnStart.Clear();
		sessionsInGame.Clear();
		sessionsEnd.Clear();
	}

	/// <summary>
	/// Resets state and registers the two MTT message handlers; calling it twice would register
	/// them twice.
	/// </summary>
	public void InstanceInit()
	{
		Init();
		AttachNetEvent();
	}

	public void RefreshRoleEnterData(CSRoleEnterData data)
	{
		Init();
	}

	void AttachNetEvent()
	{
		// rsp
		FNetMsgManager.Instance.RegisterMsgHandler((ushort)MsgID.MSGID_MTT_OP_RSP, new HandlePackage(HandleMttOpRsp));
		// notify
		FNetMsgManager.Instance.RegisterMsgHandler((ushort)MsgID.MSGID_MTT_OP_NOTIFY, new HandlePackage(HandleMttOpNotify));
	}

	void DetachNetEvent()
	{
		// rsp
		FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)MsgID.MSGID_MTT_OP_RSP, new HandlePackage(HandleMttOpRsp));
		// notify
		FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)MsgID.MSGID_MTT_OP_NOTIFY, new HandlePackage(HandleMttOpNotify));
	}

	#region public
	/// <summary>
	/// Estimated server time: for svrTime 1000 stored when the client clock read 500, a client
	/// reading of 530 gives 1000 + (530 - 500) = 1030.
	/// </summary>
	public int NowSvrTime
	{
		get { return this.svrTime + ((int)(ApplicationEX.GetCurrnSystemMillisecond() / 1000) - this.clnTime); }
	}

	// 更新场次状态
	public void UpdateSessionsData(bool isForce = false)
	{
		// Temporary list of sessions to remove, filled first and removed after each loop so the
		// lists are not changed while being indexed.
		var overSignUps = new List<CSMttRoundInfo>();
		overSignUps.Clear();
		var nowSvrTime = NowSvrTime;
		// 检查报名中的赛事是否到时间，到时间的移除
		CSMttRoundInfo session = null;
		for (int i = 0; i < sessionsUnStart.Count; i++)
		{
			session = sessionsUnStart[i];
			if (session.chRoundState == (byte)MttRoundState.STATE_SIGN_UP &&
				nowSvrTime > session.iSignupEndTime)
			{
				overSignUps.Add(session);
			}
		}
		for (int i = 0; i < overSignUps.Count; i++)
		{
			sessionsUnStart.Remove(overSignUps[i]);
		}
		overSignUps.Clear();

		// 检查比赛中的赛事是否到时间，到时间的放入结束类别，并移除
		for (int i = 0; i < sessionsInGame.Count; i++)
		{
			if (nowSvrTime > sessionsInGame[i].iRoundSettleTime)
			{
				overSignUps.Add(sessionsInGame[i]);
				// Ended rounds are moved to sessionsEnd locally with state STATE_TAKEN_AWARD; the
				// list request below replaces this guess on a full rebuild.
				sessionsInGame[i].chRoundState = (sbyte)MttRoundState.STATE_TAKEN_AWARD;
				sessionsEnd.Add(sessionsInGame[i]);
			}
		}
		for (int i = 0; i < overSignUps.Count; i++)
		{
			sessionsInGame.Remove(overSignUps[i]);
		}
		overSignUps.Clear();

		FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.ROOTEVENT_CHLGFIGHT_SESSIONS_UPDATE, null, null);

		// Without isForce this request is skipped if a full list arrived less than 600 seconds
		// ago.
		HandleSessionListReq(0, isForce);
	}

	// session_id !=0 时强制拉列表
	public void HandleSessionListReq(ulong sessionId = 0, bool forceReq = false)
	{
		// 按时间间隔拉取
		if (!forceReq && sessionId == 0 && svrTime > 0
			&& (NowSvrTime - lastGetListTime) < 600)
		{
			return;
		}
		CSMttGameReq req = new CSMttGameReq();
		req.chOperation = (sbyte)MttOpType.STAGE_GET_LIST;
		req.stMttDataReq.stMttGetListReq = new CSMttGetListReq();
		// Zero asks for the full list; a nonzero ID asks about one round, and HandleSessionListRsp
		// merges a one-round reply in place.
		req.stMttDataReq.stMttGetListReq.ullRoundID = sessionId;
		FNetMsgManager.Instance.SendMsgToServer((ushort)MsgID.MSGID_MTT_OP_REQ, req);
	}

	public void HandleSignupReq(ulong sessionId)
	{
		CSMttGameReq req = new CSMttGameReq();
		req.chOperation = (sbyte)MttOpType.STAGE_SIGNUP;
		req.stMttDataReq.stMttSignupReq = new CSMttSignupReq();
		req.stMttDataReq.stMttSignupReq.ullRoundID = sessionId;
		FNetMsgManager.Instance.SendMsgToServer((ushort)MsgID.MSGID_MTT_OP_REQ, req);
	}

	public void HandleSignoutReq(ulong sessionId)
	{
		CSMttGameReq req = new CSMttGameReq();
		req.chOperation = (sbyte)MttOpType.STAGE_SIGNOUT;
		req.stMttDataReq.stMttSignoutReq = new CSMttSignoutReq();
		req.stMttDataReq.stMttSignoutReq.ullRoundID = sessionId;
		FNetMsgManager.Instance.SendMsgToServer((ushort)MsgID.MSGID_MTT_OP_REQ, req);
	}

	//点击进入界面调用
	public void SetCurSelectStartSession(CSMttRoundInfo info)
	{
		// A null selection is logged and leaves the current selection and IDs unchanged.
		if (info == null)
		{
			FFileLogger.Log("[FGamebleMgr]::SetCurSelectStartSession info is null");
			return;
		}

		curSelectStartId = info.ullRoundID;
		curSelectSessionInfo = info;
		// Clearing both IDs lets QuitChlgVSGame act on the newly selected round.
		curGetChlgResultId = 0;
		forceEndId = 0;

		if(FFEStateManager.Instance == null)
		{
			return;
		}

		// The enter request is sent only while the front-end state is FFEChlgFightState; otherwise
		// the selection is kept but nothing is sent.
		if(FFEStateManager.Instance.GetCurrentState() == null || !(FFEStateManager.Instance.GetCurrentState() is FFEChlgFightState))
		{
			FFileLogger.LogError("[FGambleMgr]::SetCurSelectStartSession curState is null");
			return;
		}

		FFEChlgFightState chlgState = FFEStateManager.Instance.GetCurrentState() as FFEChlgFightState;

		if (FGlobalMiscData.Instance.IsChlgMode())
		{
			chlgState.HandleChlgEnterReq();
		}
		else if (FGlobalMiscData.Instance.IsChallengeNewMode())//新大乱斗
		{
			FGameRoot.Instance.challengeNewMgr.OnEnterChallengeReq();
		}
	}

	//拿到开始通知进入游戏调用
	public void HandleStartGameReq(ulong sessionId = 0)
	{
		CSMttGameReq req = new CSMttGameReq();
		req.chOperation = (sbyte)MttOpType.STAGE_START;
		req.stMttDataReq.stMttStartReq = new CSMttStartReq();
		if (sessionId == 0)
		{
			// Zero means the round chosen through SetCurSelectStartSession.
			req.stMttDataReq.stMttStartReq.ullRoundID = curSelectStartId;
		}
		else
		{
			req.stMttDataReq.stMttStartReq.ullRoundID = sessionId;
		}
		var modul = StorageModule.Instance;
		if (modul == null)
		{
			FFileLogger.LogError("storage is null");
			return;
		}

		var mygid = modul.GetMainRoleGID();
		var mainPlay = modul.GetPlayerWeaponTakenInfo(mygid);
		if (mainPlay == null)
		{
			FFileLogger.LogError("main role is null");
			return;
		}
		// Slot 0 always holds the main role; lansquenets follow from slot 1 in list order.
		req.stMttDataReq.stMttStartReq.astPlayList[0] = mainPlay;
		var lanslist = FLansquenetManager.Instance.GetActiveLansList();
		PlayListDetail item = null;
		int slotIdx = 1;
		for (int i = 0; i < lanslist.Count; i++)
		{
			item = modul.GetPlayerWeaponTakenInfo(lanslist[i]);
			if (item == null)
			{
				// Lansquenets with no weapon info are skipped without leaving a gap, so slots stay
				// contiguous.
				continue;
			}
			req.stMttDataReq.stMttStartReq.astPlayList[slotIdx++] = item;
		}
		// Example: main role plus three active lansquenets, one without info, fills slots 0 to 2
		// and sets the count to 3.
		req.stMttDataReq.stMttStartReq.iPlayListCount = slotIdx;//玩家 1 + 侍从数量

		FNetMsgManager.Instance.SendMsgToServer((ushort)MsgID.MSGID_MTT_OP_REQ, req);
	}

	/// <summary>
	/// Marks the selected round as the one whose result is being fetched, so a later settle
	/// reminder will not force-quit it.
	/// </summary>
	public void SetGetChlgResultId()
	{
		this.curGetChlgResultId = curSelectStartId;
	}

	//游戏结算时调用
	public void HandleResultReq(ulong sessionId = 0, bool isGameEnd = false)
	{
		this.isGameEndResult = isGameEnd;
		CSMttGameReq req = new CSMttGameReq();
		req.chOperation = (sbyte)MttOpType.STAGE_RESULT;
		req.stMttDataReq.stMttResultReq = new CSMttResultReq();
		if (sessionId == 0)
		{
			req.stMttDataReq.stMttResultReq.ullRoundID = curSelectStartId;
		}
		else
		{
			req.stMttDataReq.stMttResultReq.ullRoundID = sessionId;
		}
		FNetMsgManager.Instance.SendMsgToServer((ushort)MsgID.MSGID_MTT_OP_REQ, req);

		ulong roundId = req.stMttDataReq.stMttResultReq.ullRoundID;
		// Only a game-end result request marks the round as read; other requests leave the unread
		// set unchanged.
		if (isGameEnd && dicUnReadResult.ContainsKey(roundId))
		{
			dicUnReadResult.Remove(roundId);
			unReadResultCnt--;
		}
	}

	//进入历史记录界面
	public void HandleChlgHistoryReq()
	{
		CSMttGameReq req = new CSMttGameReq();
		req.chOperation = (sbyte)MttOpType.STAGE_GET_HISTORY;
		req.stMttDataReq.stMttGetHistoryReq = new CSMttGetHistoryReq();
		FNetMsgManager.Instance.SendMsgToServer((ushort)MsgID.MSGID_MTT_OP_REQ, req);
	}

	public bool CheckHasUnReadResult()
	{
		return unReadResultCnt > 0;
	}

	public bool CheckIsUnReadResult(ulong sessionId)
	{
		return dicUnReadResult.ContainsKey(sessionId);
	}

	/// <summary>
	/// True when any in-game round is in a state other than STATE_START or STATE_FINISH.
	/// </summary>
	public bool CheckHasUnStartSession()
	{
		for (int i = 0; i < sessionsInGame.Count; i++)
		{
			if (sessionsInGame[i].chRoundState != (byte)MttRoundState.STATE_START &&
				sessionsInGame[i].chRoundState != (byte)MttRoundState.STATE_FINISH)
			{
				return true;
			}
		}
		return false;
	}

	public void CheckCurSessionForceGameEnd()
	{
		if (curSelectStartId == 0 || curSelectSessionInfo == null)
		{
			return;
		}
		var nowSvrTime = NowSvrTime;
		// Quits when settle time has passed or is under 60 seconds away; with settle 1000 and now
		// 950, 50 < 60 triggers the quit.
		if (nowSvrTime > curSelectSessionInfo.iRoundSettleTime
			|| curSelectSessionInfo.iRoundSettleTime - nowSvrTime < 60)
		{
			QuitChlgVSGame(curSelectStartId);
		}
	}

	public void ClearCurSessionInfo()
	{
		curSelectSessionInfo = null;
		curSelectStartId = 0;
	}

	/// <summary>
	/// Resets the global value to 0, then takes the signup end time of the signed-up round nearest
	/// the end of sessionsUnStart; it stays 0 if there is none.
	/// </summary>
	public void SaveMaxSignupEndTime()
	{
		FGlobalMiscData.Instance.MaxChlgVSSignupEndTime = 0;
		for (int i = sessionsUnStart.Count - 1; i >= 0; i--)
		{
			if (sessionsUnStart[i].chRoundState == (byte)MttRoundState.STATE_SIGNED_UP)
			{
				FGlobalMiscData.Instance.MaxChlgVSSignupEndTime = sessionsUnStart[i].iSignupEndTime;
				break;
			}
		}
	}
	#endregion
	#endregion

	#region handle msg
	/// <summary>
	/// Every path returns false; errors show the server's message before HandleRspErr runs.
	/// </summary>
	private bool HandleMttOpRsp(ushort msgID, ref CSMsgBody pkg)
	{
		CSMttGameRsp rsp = pkg.stMttGameRsp;
		if (rsp == null)
		{
			FFileLogger.Log("HandleGambleDataRsp is null");
			return false;
		}
		if (rsp.iEno != (byte)MttResult.E_OP_SUCC)
		{
			FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(rsp.iEno), 2.0f, 0, 0);
			HandleRspErr(rsp);
			return false;
		}
		switch ((MttOpType)rsp.chOperation)
		{
			case MttOpType.STAGE_GET_LIST:
				HandleSessionListRsp(rsp.stMttDataRes.stMttGetListRsp);
				break;
			// Cancel responses need no local change.
			case MttOpType.STAGE_CANCEL:
				break;
			case MttOpType.STAGE_SIGNUP:
				HandleSignupRsp(rsp.stMttDataRes.stMttSignupRsp);
				break;
            case MttOpType.STAGE_SIGNOUT:
				HandleSingoutRsp(rsp.stMttDataRes.stMttSignoutRsp);
				break;
            case MttOpType.STAGE_START:
				HandleGameStartRsp(rsp.stMttDataRes.stMttStartRsp);
				break;
            case MttOpType.STAGE_RESULT:
				HandleResultRsp(rsp.stMttDataRes.stMttResultRsp);
				break;
			case MttOpType.STAGE_GET_HISTORY:
				HandleChlgHistroyRsp(rsp.stMttDataRes.stMttGetHistoryRsp);
				break;
		}
		return false;
	}

	/// <summary>
	/// After a failed signup, signout or start, that round is requested again; a nonzero ID
	/// bypasses the 600-second limit so the list reflects the server state.
	/// </summary>
	void HandleRspErr(CSMttGameRsp rsp)
	{
		switch ((MttOpType)rsp.chOperation)
		{
			case MttOpType.STAGE_SIGNUP:
				HandleSessionListReq(rsp.stMttDataRes.stMttSignupRsp.ullRoundID);
				break;
			case MttOpType.STAGE_SIGNOUT:
				HandleSessionListReq(rsp.stMttDataRes.stMttSignoutRsp.ullRoundID);
				break;
			case MttOpType.STAGE_START:
				HandleSessionListReq(rsp.stMttDataRes.stMttStartRsp.ullRoundID);
				break;
			default:
				FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.ROOTEVENT_CHLGFIGHT_SESSIONS_UPDATE, null, null);
				break;
		}
	}

	private bool HandleMttOpNotify(ushort msgID, ref CSMsgBody pkg)
	{
		CSMttGameNotify notify = pkg.stMttGameNotify;
		if (notify == null || notify.stMttDataNotify == null || notify.stMttDataNotify.stMttRemindtNtf == null)
		{
			FFileLogger.Log("HandleGambleNotify is null");
			return false;
		}
		// Each notification also resyncs the clock before the tip times below are computed.
		CSMttRemindNtf remind = notify.stMttDataNotify.stMttRemindtNtf;
		// 用于计算比赛倒计时
		svrTime = remind.iServerTime;
		clnTime = (int)(ApplicationEX.GetCurrnSystemMillisecond() / 1000);

		//先处理荧幕提示
		switch ((MttRemindReason)remind.iReason)
		{
			case MttRemindReason.STAGE_SIGNUP_END_REMIND://报名结束前提示
				if (remind.stMttRoundInfo.iSignupEndTime > svrTime)
				{
					int deltaTime = remind.stMttRoundInfo.iSignupEndTime - svrTime;
					// Tips only near the 5-minute and 2-minute marks. The +5 rounds up before
					// dividing: delta 300 gives 305/60 = 5, delta 245 gives 250/60 = 4, delta 120
					// gives 2, delta 65 gives 1.
					if ((deltaTime <= 305 && deltaTime >= 245) || (deltaTime >= 65 && deltaTime <= 125))
					{
						HandleErrTips(string.Format(FTableMgr.Instance.GetPopMsgStr(FPopMsgID.CHLG_VS_PREGAME_TIPS),
							FTableMgr.BytesToString(ref remind.stMttRoundInfo.szRoundName),
							(deltaTime % 3600 + 5) / 60));
					}
				}
				break;
			case MttRemindReason.STAGE_ROUND_START_REMIND://比赛开始
				// More than 60 seconds after start counts as joining late, so the tip shows
				// minutes left: 1500 remaining seconds gives 1500 % 3600 / 60 = 25; an already
				// passed end time gives 0.
				if (svrTime > remind.stMttRoundInfo.iRoundStartTime && (svrTime - remind.stMttRoundInfo.iRoundStartTime) > 60)
				{
					int remainSec = 0;
					if (remind.stMttRoundInfo.iRoundEndTime > svrTime)
					{
						remainSec = remind.stMttRoundInfo.iRoundEndTime - svrTime;
					}
					HandleErrTips(string.Format(FTableMgr.Instance.GetPopMsgStr(FPopMsgID.CHLG_VS_INGAME_TIPS),
						FTableMgr.BytesToString(ref remind.stMttRoundInfo.szRoundName), remainSec % 3600 / 60));
				}
				else
				{
					HandleErrTips(string.Format(FTableMgr.Instance.GetPopMsgStr(FPopMsgID.CHLG_VS_START_TIPS),
						FTableMgr.BytesToString(ref remind.stMttRoundInfo.szRoundName)));
				}
				break;
			case MttRemindReason.STAGE_ROUND_PAUSE_REMIND://异常
				// Pause and cancel tips pass false, so they show only in the front end and not
				// during a game.
				HandleErrTips(string.Format(FTableMgr.Instance.GetPopMsgStr(FPopMsgID.CHLG_VS_SYSCANCEL_TIPS),
					FTableMgr.BytesToString(ref remind.stMttRoundInfo.szRoundName)), false);
				break;
			case MttRemindReason.STAGE_ROUND_CANCEL_REMIND://取消
				HandleErrTips(string.Format(FTableMgr.Instance.GetPopMsgStr(FPopMsgID.CHLG_VS_WITHDRAW_TIPS)), false);
				break;
			case MttRemindReason.STAGE_ROUND_SETTLE://结算
				// While playing a challenge VS game, settlement ends that game; otherwise the
				// round is added to the unread set once.
				if ((FGlobalMiscData.Instance.IsChlgMode() || FGlobalMiscData.Instance.IsChallengeNewMode())
						&& FGlobalMiscData.Instance.IsChlgVS() && FGlobalMiscData.Instance.gameState == JalvoLiaState.GameInner)
				{
					QuitChlgVSGame(remind.stMttRoundInfo.ullRoundID);
				}
				else
				{
					if (!dicUnReadResult.ContainsKey(remind.stMttRoundInfo.ullRoundID))
					{
						dicUnReadResult.Add(remind.stMttRoundInfo.ullRoundID, remind.stMttRoundInfo.ullRoundID);
						unReadResultCnt++;
					}
				}
				break;
			case MttRemindReason.STAGE_TAKE_AWARD_REMIND://结算后7天
				if ((FGlobalMiscData.Instance.IsChlgMode() || FGlobalMiscData.Instance.IsChallengeNewMode())
					&& FGlobalMiscData.Instance.IsChlgVS() && FGlobalMiscData.Instance.gameState == JalvoLiaState.GameInner)
				{
					QuitChlgVSGame(remind.stMttRoundInfo.ullRoundID);
				}
				break;
		}

		// 通知主界面刷新
		RemoveSession(remind.stMttRoundInfo);
		List<CSMttRoundInfo> dest = AddSession(remind.stMttRoundInfo);
		if (dest != null)
		{
			dest.Sort(CompareSessionOrderFunc);
		}
		FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.ROOTEVENT_CHLGFIGHT_SESSIONS_UPDATE, null, null);

		return false;
	}

	/// <summary>
	/// Front end shows a top tip; in game a 3-second popup appears only if enableGameInner is true.
	/// </summary>
	void HandleErrTips(string tips, bool enableGameInner = true)
	{
		if (FGlobalMiscData.Instance.gameState == JalvoLiaState.FrontEnd)
		{
			FPopMsgMgr.Instance.ShowTopTips(tips);
		}
		else if (enableGameInner)
		{
			FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, tips, 3.0f, 0, 0);
		}
	}

	void QuitChlgVSGame(ulong sessionId)
	{
		// Acts only for the selected round, and not when its result is already being fetched
		// through SetGetChlgResultId.
		if (sessionId != curSelectStartId)
		{
			return;
		}
		if (sessionId == 0 || curGetChlgResultId == sessionId)
		{
			return;
		}

		// Set before the FGameManager check, so the forced end is recorded even if no game manager
		// exists.
		forceEndId = sessionId;

		if (FGameManager.Instance == null)
		{
			return;
		}

		FGlobalMiscData.Instance.OnGameLogicEnd();
		FGlobalMiscData.Instance.CalcuPauseTime();
		// Freezes game time and ends game logic before any end request is sent.
		Time.timeScale = 0.0f;
		FPlayerController.Instance.CameraController.LockCamera(false);
		FTaskManager.NotifyGameEnd(null);

		// During revive pause or end-result display the game stays frozen, but no end request is
		// sent and the countdown is not closed.
		if (FGameManager.Instance.IsInChlgRevivePause || FGameManager.Instance.IsInChlgEndResult)
		{
			FFileLogger.Log("CHALLENGE: InChlgRevivePause or InChlgEndResult, DO NOT Send ChlgEndReq");
			return;
		}

		if (FGlobalMiscData.Instance.IsChlgMode())
		{
			FGameManager.Instance.CalculateChlgScoreAndMoney();
			FGameManager.Instance.SaveChlgLevelResult(FChallengeManager.curLevelIdx);
			FGameManager.Instance.ChlgGameEndReq_C2S(false, true);
		}
		else if (FGlobalMiscData.Instance.IsChallengeNewMode())//新大乱斗
		{
			FChallengeNewManager.Instance.OnExitChallengeLevel(FGlobalMiscData.ProgressInfo.CurLevelID, false);
		}

		//关闭倒计时
		FGameRoot.rootEventDispatcher.FireAsynchorEvent(GameLogicEventDefs.EVENT_UI_COUNTDOWN, new CountdownUIEvent(false), null);
	}

	void HandleSessionListRsp(CSMttGetListRsp rsp)
	{
		if (rsp == null)
		{
			return;
		}
		svrTime = rsp.iServerTime;
		clnTime = (int)(ApplicationEX.GetCurrnSystemMillisecond() / 1000);

		// A reply with exactly one round is treated as a single-round update and merged in place;
		// any other count, zero included, rebuilds every bucket and the unread set from scratch.
		if (rsp.iRoundCnt == 1)
		{
			RemoveSession(rsp.astMttRoundList[0]);
			List<CSMttRoundInfo> dest = AddSession(rsp.astMttRoundList[0]);
			if (dest != null)
			{
				dest.Sort(CompareSessionOrderFunc);
			}
			FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.ROOTEVENT_CHLGFIGHT_SESSIONS_UPDATE, null, null);
		}
		else
		{
			// Only a full rebuild restarts the 600-second interval used by HandleSessionListReq.
			lastGetListTime = svrTime;
			sessionsUnStart.Clear();
			sessionsInGame.Clear();
			sessionsEnd.Clear();
			dicUnReadResult.Clear();
			unReadResultCnt = 0;
			for (int i = 0; i < rsp.iRoundCnt; i++)
			{
				AddSession(rsp.astMttRoundList[i]);
			}
			// sorting
			sessionsUnStart.Sort(CompareSessionOrderFunc);
			sessionsInGame.Sort(CompareSessionOrderFunc);
			sessionsEnd.Sort(CompareSessionOrderFunc);

			FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.ROOTEVENT_CHLGFIGHT_SESSIONS_UPDATE, null, null);
			if (CheckHasUnReadResult())
			{
				FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.ROOTEVENT_CHLGFIGHT_UNREAD_RESULT_REMIND, null, null);
			}
		}
	}

	/// <summary>
	/// Sorts one round into a bucket and returns that bucket, or null if it is dropped. Checks run
	/// in order and rely on the numeric order of MttRoundState: an unstarted round past its end is
	/// dropped; a round past settle time or at STATE_RESULT or later is ended; a round past signup
	/// end, not in sign-up, pause or cancel, is in game. Anything else goes to unstarted, except a
	/// round still in sign-up after signup end, which is dropped.
	/// </summary>
	List<CSMttRoundInfo> AddSession(CSMttRoundInfo session)
	{
		if (session == null)
		{
			return null;
		}
		if (svrTime >= session.iRoundEndTime && session.chRoundState < (byte)MttRoundState.STATE_START)
		{
			return null;
		}
		if (svrTime >= session.iRoundSettleTime || session.chRoundState >= (byte)MttRoundState.STATE_RESULT)
		{
			sessionsEnd.Add(session);
			// Ended rounds are unread unless the award is already taken; the ContainsKey check
			// keeps the counter from counting a round twice.
			if (session.chRoundState != (byte)MttRoundState.STATE_TAKEN_AWARD && !dicUnReadResult.ContainsKey(session.ullRoundID))
			{
				dicUnReadResult.Add(session.ullRoundID, session.ullRoundID);
				unReadResultCnt++;
			}
			return sessionsEnd;
		}
		if (svrTime >= session.iSignupEndTime && session.chRoundState != (byte)MttRoundState.STATE_SIGN_UP
			&& session.chRoundState != (byte)MttRoundState.STATE_PAUSE
			&& session.chRoundState != (byte)MttRoundState.STATE_CANCEL)
		{
			sessionsInGame.Add(session);
			return sessionsInGame;
		}
		else if (session.chRoundState != (byte)MttRoundState.STATE_SIGN_UP || svrTime < session.iSignupEndTime)
		{
			sessionsUnStart.Add(session);
			return sessionsUnStart;
		}
		return null;
	}

	/// <summary>
	/// Removes at most the first match from each of the three lists, compared by round ID rather
	/// than by reference.
	/// </summary>
	void RemoveSession(CSMttRoundInfo session)
	{
		for (int i = 0; i < sessionsUnStart.Count; i++)
		{
			if (sessionsUnStart[i].ullRoundID == session.ullRoundID)
			{
				sessionsUnStart.RemoveAt(i);
				break;
			}
		}
		for (int i = 0; i < sessionsInGame.Count; i++)
		{
			if (sessionsInGame[i].ullRoundID == session.ullRoundID)
			{
				sessionsInGame.RemoveAt(i);
				break;
			}
		}
		for (int i = 0; i < sessionsEnd.Count; i++)
		{
			if (sessionsEnd[i].ullRoundID == session.ullRoundID)
			{
				sessionsEnd.RemoveAt(i);
				break;
			}
		}
	}

	void HandleSignupRsp(CSMttSignupRsp rsp)
	{
		if (rsp == null)
		{
			return;
		}
		// Updates the local copy at once: marks it signed up, counts the player and raises the
		// global latest signup end time if needed.
		for (int i = 0; i < sessionsUnStart.Count; i++)
		{
			if (sessionsUnStart[i].ullRoundID == rsp.ullRoundID)
			{
				sessionsUnStart[i].chRoundState = (sbyte)MttRoundState.STATE_SIGNED_UP;
				sessionsUnStart[i].iSignupNum ++;
				FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, string.Format(FTableMgr.Instance.GetPopMsgStr(FPopMsgID.CHLG_VS_JION_TIPS), FTableMgr.BytesToString(ref sessionsUnStart[i].szRoundName)), 2.0f, 0, 0);
				if (FGlobalMiscData.Instance.MaxChlgVSSignupEndTime < sessionsUnStart[i].iSignupEndTime)
				{
					FGlobalMiscData.Instance.MaxChlgVSSignupEndTime = sessionsUnStart[i].iSignupEndTime;
				}
				break;
			}
		}

		// Then requests that round again so the server's version replaces the local change.
		HandleSessionListReq(rsp.ullRoundID);
	}

	void HandleSingoutRsp(CSMttSignoutRsp rsp)
	{
		if (rsp == null)
		{
			return;
		}

		for (int i = 0; i < sessionsUnStart.Count; i++)
		{
			if (sessionsUnStart[i].ullRoundID == rsp.ullRoundID)
			{
				// Signing out marks the round STATE_CANCEL; AddSession keeps cancelled rounds in
				// sessionsUnStart even after signup end.
				sessionsUnStart[i].chRoundState = (sbyte)MttRoundState.STATE_CANCEL;
				FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, string.Format(FTableMgr.Instance.GetPopMsgStr(FPopMsgID.CHLG_VS_QUIT_TIPS), FTableMgr.BytesToString(ref sessionsUnStart[i].szRoundName)), 2.0f, 0, 0);
				break;
			}
		}

		HandleSessionListReq(rsp.ullRoundID);
	}

	void HandleGameStartRsp(CSMttStartRsp rsp)
	{
		if (rsp == null)
		{
			return;
		}

		for (int i = 0; i < sessionsUnStart.Count; i++)
		{
			// Matches the selected round rather than the ID in the response; the loop stops right
			// after removal, so changing the list inside it does not skip items.
			if (sessionsUnStart[i].ullRoundID == curSelectStartId)
			{
				sessionsUnStart[i].chRoundState = (sbyte)MttRoundState.STATE_START;
				sessionsInGame.Add(sessionsUnStart[i]);
				sessionsUnStart.Remove(sessionsUnStart[i]);
				break;
			}
		}

		curSessionStart = rsp;
		FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.ROOTEVENT_CHLGFIGHT_SESSION_GAME_START, null, null);
	}

	void HandleResultRsp(CSMttResultRsp rsp)
	{
		if (rsp == null)
		{
			return;
		}

		// The whole result list is replaced, copying iItemCnt entries from the response array.
		curSessionResult.Clear();
		for (int i = 0; i < rsp.iItemCnt; i++)
		{
			curSessionResult.Add(rsp.astResultItemList[i]);
		}
		curSessionResult.Sort(CompareRankingOrderFunc);
		FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.ROOTEVENT_CHLGFIGHT_UPDATE_RESULT, null, null);

		// The result panel opens only for a game-end request, and only in the front end with a HUD
		// present.
		if (this.isGameEndResult && FGlobalMiscData.Instance.gameState == JalvoLiaState.FrontEnd && FFrontEndHUD.Instance != null)
		{
			FFrontEndHUD.Instance.chlgVSResult.Show(FShareManager.PanelStyle.MainPage);
			FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.ROOTEVENT_CHLGFIGHT_SESSIONS_UPDATE, null, null);
		}
	}

	void HandleChlgHistroyRsp(CSMttGetHistoryRsp rsp)
	{
		if (rsp == null)
		{
			return;
		}
		this.chlghistory = rsp;
		FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.ROOTEVENT_CHLGFIGHT_UPDATE_HISTORY, null, null);
	}

	#endregion

	#region permanent function
	// 比较列表排序
	public static int CompareSessionOrderFunc(CSMttRoundInfo a, CSMttRoundInfo b)
	{
		if (a == null || b == null || a == b)
		{
			return 0;
		}
		else if (b.iRoundStartTime < a.iRoundStartTime)
		{
			return 1;
		}
		else
		{
			return -1;
		}
	}

	public static int CompareRankingOrderFunc(MttResultItem a, MttResultItem b)
	{
		if (a == null || b == null || a == b)
		{
			return 0;
		}

		// The names are crossed: scoreA holds b's score and scoreB holds a's, so a positive result
		// puts higher scores first.
		int scoreA = b.iMttScore;
		int scoreB = a.iMttScore;
		// Players below STATE_HAS_RANK count as -1, so they sort after every ranked score of zero
		// or more.
		if (b.iMttState < (byte)MttPlayerState.STATE_HAS_RANK)
		{
			scoreA = -1;
		}
		if (a.iMttState < (byte)MttPlayerState.STATE_HAS_RANK)
		{
			scoreB = -1;
		}
		// Example: a ranked with 50 and b ranked with 80 give scoreA 80 and scoreB 50, returning 1
		// so b comes first; an unranked a with 100 also goes after b, since scoreB becomes -1.
		if (scoreA > scoreB)
		{
			return 1;
		}
		else if (scoreA < scoreB)
		{
			return -1;
		}
		else if (b.iRankResult < a.iRankResult)
		{
			return 1;
		}
		else
		{
			return -1;
		}
	}
	#endregion
}
