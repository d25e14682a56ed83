/*
 * Sends match, reconnect and PVP-mode requests to the match server through FMatchMsgManager, on
 * top of FControllerActionSender. The three HandleMessage overloads stamp each request before
 * sending it: time from GetCurTime and a character ID for match and PVP-mode requests, and a
 * sequence number from a separate counter for match and for reconnect requests. The public Send
 * methods build a typed request with GetCSMatchReq or GetCSPVPModeReq, fill its payload and pass
 * it to HandleMessage, most of them only in certain game modes. Update tunes the shot-data send
 * interval from the measured delay until the server sets it through SetPVPParam. Camera, on-look
 * delay and on-look heartbeat calls are forwarded only while an on-look sender exists.
 */
using UnityEngine;
using protocol;
using System.Collections.Generic;

public class FMatchMsgSender : FControllerActionSender
{
	/// <summary>
	/// Set once SetPVPParam has applied the server's shot-cache time; after that, Update no longer
	/// changes SendShotDataInterval.
	/// </summary>
	public bool isServerSetShootCacheData = false;

	protected override void Awake()
    {
        base.Awake();
        
       
    }   
    
    protected override void Start()
    {
        base.Start();      
    }   
    
    protected override void Update()
    {
        base.Update();
        // Tuning happens only in PVP mode and only until the server has supplied the interval.
        if (FGlobalMiscData.Instance.IsPVPMode() && !isServerSetShootCacheData)
        {
            int delay = FMatchMsgManager.Instance.GetNetDelay();
            // GetNetDelay returns -1 without a heartbeater, and then the interval is left as it
            // is.
            if (delay >= 0)
            {
                // Under 100 ms the interval is capped at 0.2 s, and over 200 ms it is raised to at
                // least 0.3 s; between 100 and 200 ms it is left alone. For example, 0.25 s
                // becomes 0.2 s at a delay of 80 ms and 0.3 s at 250 ms.
                if (delay < 100)
                {
                    SendShotDataInterval = Mathf.Min(SendShotDataInterval, 0.2f);

                }
                else if (delay > 200)
                {
                    SendShotDataInterval = Mathf.Max(SendShotDataInterval, 0.3f);
                }
            }
        }
    }
    
    //创建OnLookReqSender,开始观看对局
    public void CreateInGameOnLookReqSender()
    {
        // Only one on-look sender exists at a time; a second create logs an error and keeps the
        // existing one.
        if (inGameOnlookReqSender == null)
        {
            inGameOnlookReqSender = new FInGameOnLookReqSender(this);
        }
        else
        {
            FDebug.LogError("onLookMsgSender is not null!");
        }
    }

    //销毁OnLookReqSender, 结束观看对局
    public void DestroyInGameOnLookReqSender()
    {
        if (inGameOnlookReqSender != null)
        {

            // Clearing the reference stops camera, delay and heartbeat forwarding, because those
            // methods check it for null.
            inGameOnlookReqSender = null;
        }
        else
        {
            FDebug.LogError("onLookMsgSender is null, can't destoy twice!");
        }
    }

    //设置PVP参数
    public void SetPVPParam(CSPVPParamNotify settings)
    {        
        // The server's cache time is clamped between NAGLE_ALGORITHM_DELAY_TIME and
        // DEFAULT_SEND_SHOOT_DATA_INTERVAL before it replaces the tuned interval.
        SendShotDataInterval = Mathf.Clamp(settings.fShootDataCacheTime, NAGLE_ALGORITHM_DELAY_TIME, DEFAULT_SEND_SHOOT_DATA_INTERVAL);      
        isServerSetShootCacheData = true;
        SetRotateThreshold(settings.fFreeMoveDirectionChangeThreshold);

        // The server's dwPVPFlag is stored as the global free-move setting.
        FGlobalMiscData.Instance.FreeMoveSetting = settings.dwPVPFlag;

        FDebug.Log("shootDataCacheTime=" + settings.fShootDataCacheTime + ",SendShotDataInterval="+SendShotDataInterval);
    }

    protected override void OnDestroy()
    {
        // Only for the local player's controller outside a manual room is the game mode reset to
        // None, before base cleanup runs.
        if (controller is FPlayerController)
        {
            if (FPVPManger.Instance.RoomMgr.IsInManualRoom() == false)
            {
                FGlobalMiscData.Instance.gameMode = JalvoLiaMode.None;
            }
        }
        base.OnDestroy();
    }
    
    protected override void HandleMessage(MsgID msgId, CSMatchReq reqData, FPawn ownerPawn = null)
    {
        reqData.stMatchCommon.dwCurTime = GetCurTime();        
        // The character ID comes from the explicit owner pawn, then the controller's pawn, then
        // the controller's CharactorId.
        if (ownerPawn != null)
        {
            reqData.stMatchCommon.wCharacterId = ownerPawn.GetID();
        }
        else if (controller.MyPawn != null)
        {
            reqData.stMatchCommon.wCharacterId = controller.MyPawn.GetID();
        }
        else
        {
            reqData.stMatchCommon.wCharacterId = controller.CharactorId;
        }       
        // The request carries the current counter value and the counter then advances, so
        // successive match requests get consecutive numbers.
        reqData.dwSequence = curSequence;
        curSequence++;
        FMatchMsgManager.Instance.SendMsgToServer((ushort)msgId, reqData);
    }

    protected override void HandleMessage(MsgID msgId, CSReconnectReq reqData)
    {
        

        // Reconnect requests use their own counter and are sent without a time or character stamp.
        reqData.dwSequence = curReconnSequence;
        curReconnSequence++;
        FMatchMsgManager.Instance.SendMsgToServer((ushort)msgId, reqData);
    }    
    
    protected override void HandleMessage(MsgID msgId, CSPVPModeReq reqData)
    {
        // PVP-mode requests get a time and a character ID but no sequence number.
        reqData.stMatchCommon.dwCurTime = GetCurTime();        
        if (controller.MyPawn != null)
        {
            reqData.stMatchCommon.wCharacterId = controller.MyPawn.GetID();
        }
        else
        {
            reqData.stMatchCommon.wCharacterId = controller.CharactorId;
        }              
        FMatchMsgManager.Instance.SendMsgToServer((ushort)msgId, reqData);
    }
    
    public override bool SendShotData(Quaternion rotation)
    {
        return base.SendShotData(rotation);
    }        
    
    /// <summary>
    /// Builds its request directly and sends it straight to the manager, so it skips
    /// HandleMessage's sequence number and always uses controller.CharactorId.
    /// </summary>
    private void SendCommonReq(int type, int dataLen, sbyte[] data)
    {
        CSMatchReq matchReq = new CSMatchReq();
        matchReq.stMatchCommon.dwCurTime = GetCurTime();
        matchReq.stMatchCommon.wCharacterId = controller.CharactorId;
        matchReq.chOperation = (int)MatchOpType.COMMON;
        // construct is called with the operation type before the cookie data fields are filled in.
        matchReq.stMatchDataReq.construct(matchReq.chOperation);
        CSMatchCookieData matchData = matchReq.stMatchDataReq.stCookieData;
        matchData.iType = type;
        matchData.iContentLen = dataLen;
        matchData.szContent = data;
        
        FMatchMsgManager.Instance.SendMsgToServer((ushort)MsgID.MSG_MATCH_REQ, matchReq);
    }

    public override void SendDestroyWidget(int widgetId)
    {
        // Widget destruction is sent only outside PVP mode.
        if (FGlobalMiscData.Instance.IsPVPMode())
        {
            return;
        }
        
        CSMatchReq matchReq = GetCSMatchReq(MatchOpType.MATCH_OP_TYPE_DESTROY_WIDGET);
        CSMatchDestroyWidgetReq destroyWidgetReq = matchReq.stMatchDataReq.stDestroyWidgetReq;
        destroyWidgetReq.iWidgetID = widgetId;
        
        HandleMessage(MsgID.MSG_MATCH_REQ, matchReq);
    }

    public override void SendSuicide(int damage, int reason)
    {
        // Suicide is sent only in team PVE mode.
        if (!FGlobalMiscData.Instance.IsTeamPVEMode())
        {
            return;
        }

        CSMatchReq matchReq = GetCSMatchReq(MatchOpType.MATCH_OP_TYPE_SUICIDE);
        CSMatchSuicideReq suicideReq = matchReq.stMatchDataReq.stSuicideReq;
        suicideReq.iDamage = damage;
        suicideReq.iReason = reason;

        HandleMessage(MsgID.MSG_MATCH_REQ, matchReq);
    }

    public override void AddCameraChangeData(Quaternion rotion)
    {
        if (inGameOnlookReqSender != null)
        {
            inGameOnlookReqSender.AddCameraChangeData(rotion);
        }
    }

    public override void UpdateCameraData()
    {
        if (inGameOnlookReqSender != null)
        {
            inGameOnlookReqSender.UpdateCameraChangeData();
        }
    }

    //发送网络延时
    public override void SendOnLookNetDelay(int netDelay)
    {
        if (inGameOnlookReqSender != null)
        {
            inGameOnlookReqSender.SendOnLookNetDelay(netDelay);
        }
    }

    //发送OB心跳
    public override void SendOnLookHeartBeat(int netDelay)
    {
        if (inGameOnlookReqSender != null)
        {
            inGameOnlookReqSender.SendOnLookHeartBeat(netDelay);
        }
    }

    public override void SendSwitchPawnReq(ushort targetCharId)
    {
        // Pawn switching goes through the PVP-mode request, so it carries no sequence number.
        CSPVPModeReq pvpModeReq = GetCSPVPModeReq(CSPVPModeOpType.CSPVPMODE_OP_TYPE_CONTROL_PAWN);
        CSPVPModeControlPawnReq controlPawnReq = pvpModeReq.stPVPModeDataReq.stControlPawnReq;
        controlPawnReq.wTargetCharId = targetCharId;

        HandleMessage(MsgID.MSG_PVPMODE_REQ, pvpModeReq);
    }

    /// <summary>
    /// 同步新技能
    /// </summary>    
    public override void SendSyncNewSkill(FPawn ownerPawn, int skillId, int skillPhase, NewSkillSynType syncType, CSNewSkillSyncData syncData)
    {
        // Skills that don't use the new sync path are logged and nothing is sent.
        if (!FPVPSkillManager.IsUseNewSkillSync(skillId))
        {
            FDebug.LogForDebug("SendSyncNewSkill failed, not new skill, skillId="+skillId+",syncType="+syncType+",syncData="+syncData);
            return;
        }

        CSMatchReq matchReq = GetCSMatchReq(MatchOpType.MATCH_OP_TYPE_SYN_NEW_SKILL);
        CSMatchSyncNewSkillReq syncNewSkillReq = matchReq.stMatchDataReq.stSyncNewSkillReq;
        syncNewSkillReq.iSkillID = skillId;
        syncNewSkillReq.nSkillPhase = (short)skillPhase;
        syncNewSkillReq.chSyncDataType = (sbyte)syncType;
        // Without caller data, the payload is built for chSyncDataType instead.
        if (syncData != null)
        {
            syncNewSkillReq.stNewSkillData = syncData;
        }
        else
        {
            syncNewSkillReq.stNewSkillData.construct(syncNewSkillReq.chSyncDataType);
        }

        // The owner pawn is passed on so the request carries that pawn's ID rather than the
        // controller's.
        HandleMessage(MsgID.MSG_MATCH_REQ, matchReq, ownerPawn);
    }
    
    /// <summary>
    /// 同步新技能效果
    /// </summary>    
    public override void SendSyncNewSkillEffectSet(FPawn ownerPawn, int skillId, int skillPhase, short effectCount, CSNewSkillEffectSetData[] astEffectList)
    {
        if (!FPVPSkillManager.IsUseNewSkillSync(skillId))
        {
            FDebug.LogForDebug("SendSyncNewSkill failed, not new skill, skillId=" + skillId + ",effectCount=" + effectCount + ",astEffectList=" + astEffectList);
            return;
        }

        CSMatchReq matchReq = GetCSMatchReq(MatchOpType.MATCH_OP_TYPE_SYNC_NEW_SKILL_EFFECT_SET);
        CSMatchSyncNewSkillEffectSetReq syncNewSkillEffectSetReq = matchReq.stMatchDataReq.stSyncNewSkillEffectSetReq;
        syncNewSkillEffectSetReq.iSkillID = skillId;
        syncNewSkillEffectSetReq.nSkillPhase = (short)skillPhase;
        // nEffectCount is taken from the caller, separately from the array's length.
        syncNewSkillEffectSetReq.nEffectCount = effectCount;
        syncNewSkillEffectSetReq.astEffectList = astEffectList;
        HandleMessage(MsgID.MSG_MATCH_REQ, matchReq, ownerPawn);
    }

    public override void SendChangeTargetReq(FPawn ownerPawn, ushort targetId)
    {
        // Target changes are sent only in PVP mode.
        if (!FGlobalMiscData.Instance.IsPVPMode())
        {
            return;
        }

        CSMatchReq matchReq = GetCSMatchReq(MatchOpType.MATCH_OP_TYPE_CHANGE_TARGET);
        CSMatchChangeTargetReq changeTargetReq = matchReq.stMatchDataReq.stChangeTargetReq;
        changeTargetReq.wTargetCharId = targetId;

        HandleMessage(MsgID.MSG_MATCH_REQ, matchReq, ownerPawn);
    }

    public override void SendTriggerParallelReq(int parallelId, List<ushort> targetList)
    {
        if (!FGlobalMiscData.Instance.IsPVPMode())
        {
            return;
        }

        CSMatchReq matchReq = GetCSMatchReq(MatchOpType.MATCH_OP_TYPE_TRIGGER_PARALLEL);
        CSMatchTriggerParallelReq triggerParallelReq = matchReq.stMatchDataReq.stTriggerParallelReq;
        triggerParallelReq.iParallelId = parallelId;
        // At most 10 IDs are copied, and iTargetIdCount is incremented once per copied ID; 12
        // targets send the first 10, and an empty list sets the count to 0.
        if (targetList.Count > 0)
        {
            for (int i = 0; i < targetList.Count && i < 10; ++i)
            {
                triggerParallelReq.TargetIdList[i] = targetList[i];
                ++triggerParallelReq.iTargetIdCount;
            }
        }
        else
        {
            triggerParallelReq.iTargetIdCount = 0;
        }
        // No owner pawn is passed here, so the character ID comes from the controller.
        HandleMessage(MsgID.MSG_MATCH_REQ, matchReq);
    }
}
