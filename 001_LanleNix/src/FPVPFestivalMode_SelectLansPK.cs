/*
 * Handles the mode where players pick a rare unit: the server's selection notice queues the player
 * data and starts async creation of a simulated controller, and the local player's death and
 * reborn fire SelectLan and PawnReborn events. EnterGame registers DispatchPVPModeMsg for mode
 * responses and notices, and ExitGame removes it. Per unit resource id it also keeps a trigger
 * time and active flag, stored through UpdateLanParallelAttrStateInfo and read back as elapsed
 * time through GetParallelStateData.
 */
using System.Collections.Generic;
using UnityEngine;

public class FPVPFestivalMode_SelectLansPK : FPVPFestivalModeBase
{
    /// <summary>
    /// Keyed by unit resource ID; the passedTime field holds a trigger timestamp in milliseconds.
    /// GetParallelStateData returns a copy holding the elapsed time.
    /// </summary>
    private Dictionary<int, ParallelAttrStateData> dicLanParalleState = new Dictionary<int, ParallelAttrStateData>();
    public FPVPFestivalMode_SelectLansPK()
    {
    }

    public override void EnterGame()
    {
        FMatchMsgManager.Instance.RegisterMsgHandler((ushort)protocol.MsgID.MSG_PVPMODE_RSP, DispatchPVPModeMsg);
        FMatchMsgManager.Instance.RegisterMsgHandler((ushort)protocol.MsgID.MSG_PVPMODE_NTF, DispatchPVPModeMsg);
    }

    public override void ExitGame()
    {
        FMatchMsgManager.Instance.UnRegisterMsgHandler((ushort)protocol.MsgID.MSG_PVPMODE_RSP, DispatchPVPModeMsg);
        FMatchMsgManager.Instance.UnRegisterMsgHandler((ushort)protocol.MsgID.MSG_PVPMODE_NTF, DispatchPVPModeMsg);
    }

    public override void StartGameLoadUI()
    {
		if( FPlayerController.Instance.myHUD.lansPKPanel == null )
		{
		}
    }

    /// <summary>
    /// Ids of 0 or less are ignored. A known id has its entry changed in place, keeping the same
    /// object; a new id gets a new entry.
    /// </summary>
    public override void UpdateLanParallelAttrStateInfo(int lansResId, int lastTriggerTime, bool isActive)
    {
        if (lansResId <= 0)
        {
            return;
        }
        ParallelAttrStateData newParallelAttrStateData;
        if (dicLanParalleState.ContainsKey(lansResId))
        {
            newParallelAttrStateData = dicLanParalleState[lansResId];
            // A key mapped to null stays null, so nothing is stored for it.
            if (newParallelAttrStateData != null)
            {
                newParallelAttrStateData.gid = lansResId;
                newParallelAttrStateData.passedTime = lastTriggerTime;
                newParallelAttrStateData.isActive = isActive;
            }
        }
        else
        {
            newParallelAttrStateData = new ParallelAttrStateData(lansResId, lastTriggerTime, isActive);
            dicLanParalleState.Add(lansResId, newParallelAttrStateData);
        }
    }

    public override ParallelAttrStateData GetParallelStateData(int lansResId)
    {
        if (dicLanParalleState.ContainsKey(lansResId))
        {
            ParallelAttrStateData tpasd = dicLanParalleState[lansResId];
            // A copy carries the elapsed time, so the stored trigger time is kept: a trigger at
            // 5000 ms read at Time.time 8.0 gives 3000.
            tpasd = new ParallelAttrStateData(tpasd.gid, (int)(UnityEngine.Time.time * 1000f) - tpasd.passedTime, tpasd.isActive);
            // A trigger time later than the current clock would give a negative value, which is
            // clamped to 0.
            if (tpasd.passedTime < 0)
                tpasd.passedTime = 0;
            return tpasd;
        }
        else
        {
            // An unknown id is registered with trigger time 0 and inactive, and this call returns
            // null; a later read at Time.time 4.0 then returns 4000 ms elapsed.
            UpdateLanParallelAttrStateInfo(lansResId, 0, false);
            return null;
        }
    }

	public override void OnDied(FPawn victim, FPawn killer)
	{
		if (null == victim)
		{
            FFileLogger.LogError("SelectLansPK, OnDied failed, victim=" + victim + ",killer=" + killer);
			return;
		}

        // Only the local player's death fires SelectLan, and it is fired synchronously.
        if( victim.controller is FPlayerController )
        {
            FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.SelectLan, null);
        }
	}

    public override void OnReborn(FPawn pawn)
    {
        if (null == pawn)
        {
            FFileLogger.LogError("SelectLansPK reborn failed, pawn is null!");
            return;
        }

        // Only the local player's reborn fires PawnReborn, and it is fired asynchronously.
        if (pawn.controller is FPlayerController)
        {
            FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.PawnReborn, null);
        }
    }

    /// <summary>
    /// Response error codes are shown as tips, and only the select-unit notice is acted on; every
    /// path returns false.
    /// </summary>
    public bool DispatchPVPModeMsg(ushort msgID, ref protocol.CSMsgBody pkg)
    {
        protocol.MsgID id = (protocol.MsgID)msgID;
        if (id == protocol.MsgID.MSG_PVPMODE_RSP)
        {
            protocol.CSPVPModeRsp rspdata = pkg.stPVPModeRsp;
            if (null == rspdata)
            {
                FDebug.LogError("rspdata is null");
                return false;
            }

            if (0 != rspdata.iEno)
            {
                FPopMsgMgr.Instance.Show(rspdata.iEno, POPMSG_TYPE.TIPS);
            }
        }
        else if (id == protocol.MsgID.MSG_PVPMODE_NTF)
        {
            protocol.CSPVPModeNtf notifydata = pkg.stPVPModeNtf;
            if (null == notifydata)
            {
                FDebug.LogError("notifydata is null");
                return false;
            }

            switch ((protocol.CSPVPModeOpType)notifydata.nOperation)
            {
                //选择稀有单位pk信息同步通知
                case protocol.CSPVPModeOpType.CS_PVPMODE_SELECT_LANSQUENET_NTF:
                    SelectLansquenetPawnNotify(notifydata.stPVPModeDataNotify.stSelectLansquenetNtf);
                    break;

                default:
                    FDebug.LogForDebug("DispatchPVPModeMsg, Unsolved notify msg=" + (protocol.CSPVPModeOpType)notifydata.nOperation);
                    break;
            }
        }

        return false;
    }

    private void SelectLansquenetPawnNotify(protocol.CSPVPModeSelectLansquenetNtf notifyData)
    {
        if ( null == notifyData)
        {
            FDebug.LogError("SelectLansquenetPawnNotify failed, notifyData is null");
            return;
        }

        // The player data is queued under its character id before the controller creation is
        // requested.
        FGameManager.Instance.MatchMsgDispatcher.AddToDelayCreateMatchPlayerData(notifyData.stPlayerData.wCharacterId, notifyData.stPlayerData);

        FGameManager.Instance.PVPModeMsgDispatcher.AsynCreateSimController(notifyData.stPlayerData);
    }
}
