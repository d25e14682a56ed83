/*
 * Handles the client side of the team protocol for PVE and PVP rooms. Send methods build a
 * CSTeamReq through GetReqByOp, fill in the payload for one operation and send it on STYPE_TEAM.
 * Server replies come back on STYPE_TEAM_RSP and STYPE_TEAM_NTF, and the two registered handlers
 * switch on chOperation to pass the matching payload to a per-operation Rsp or Notify method.
 * Those methods write into the shared teamMgr state (teamInfo, teamMemberList, inviter and invitee
 * lists), set the global mode and room type, and fire dispatcher events so views can redraw. A
 * response error is turned into a pop-up or log line first, and the per-operation method is still
 * called afterwards with the same error code.
 */
using UnityEngine;
using System;
using protocol;
using System.Collections.Generic;
using System.Text;


/// <summary>
/// Implements IEventListener but reacts to no events; all of its work is done in the two network
/// callbacks registered by the constructor.
/// </summary>
public class FTeamPVENetDataMgr : IEventListener
{
    /// <summary>
    /// Shared team state that every handler and most senders read and write. It is dereferenced
    /// without a null check, so it has to be assigned before the first team message is sent or
    /// received.
    /// </summary>
    public FTeamPVEMgr teamMgr;
    /// <summary>
    /// Registration happens during construction, so responses and notifications are routed here as
    /// soon as the object exists, even before teamMgr is assigned.
    /// </summary>
    public FTeamPVENetDataMgr()
    {
        FNetMsgManager.Instance.RegisterMsgHandler((ushort)STYPE.STYPE_TEAM_RSP, HandleGetTeamPVEDataRsp);
        FNetMsgManager.Instance.RegisterMsgHandler((ushort)STYPE.STYPE_TEAM_NTF, HandleGetTeamPVEDataNotify);
        AttachEvent();
    }
    /// <summary>
    /// The finalizer removes the same two handlers with the same method groups; it runs only when
    /// the garbage collector finalizes the object, not at a fixed point in the program.
    /// </summary>
    ~FTeamPVENetDataMgr()
    {
        FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)STYPE.STYPE_TEAM_RSP, HandleGetTeamPVEDataRsp);
        FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)STYPE.STYPE_TEAM_NTF, HandleGetTeamPVEDataNotify);
        DetachEvent();
    }

    #region EventHandler
    /// <summary>
    /// The listener members are stubs: OnFireEvent returns false for any key, the priority is -1,
    /// and AttachEvent and DetachEvent attach nothing.
    /// </summary>
    public bool OnFireEvent(uint key, object param1, object param2)
    {
        return false;
    }

    public int GetListenerPriority(uint eventKey)
    {
        return -1;
    }

    public void AttachEvent()
    {

    }

    public void DetachEvent()
    {

    }
    #endregion

    #region handle net data
    /// <summary>
    /// Entry point for every team response. It rejects a wrong message ID, a null body or a null
    /// stTeamRsp, turns a nonzero iEno into a pop-up or log line, and then always falls through to
    /// the per-operation switch, so each Rsp method sees the same error code. It returns false on
    /// every path.
    /// </summary>
    private bool HandleGetTeamPVEDataRsp(ushort msgID, ref CSMsgBody pkg)
    {
        if (msgID != (ushort)STYPE.STYPE_TEAM_RSP || pkg == null)
        {
            return false;
        }
        CSTeamRsp rspData = pkg.stTeamRsp;
        if (rspData == null)
        {
            FDebug.LogError("CSTeamRsp is null in HandleGetTeamPVEDataRsp");
            return false;
        }
        // The error branches are tested in order and only the first match runs; whichever branch
        // is taken, the error code is still passed on to the switch below.
        if (rspData.iEno != 0)
        {
            // 处理错误码信息。 
            if (rspData.iEno == (int)ERR_CODE.TEAM_ENO_LOOK_ON_CHECKPOINT || rspData.iEno == (int)ERR_CODE.TEAM_ENO_LOOK_ON_MATCH)
            {
                // Both watch-mode codes show the same text: table message 50030 is used as a
                // format string with table message 114 as its argument, in an OK pop-up whose
                // callback is FUIActorUtil's OnMainActorWeaponExpired.
                string auctionremain = FTableMgr.Instance.GetPopMsgStr(50030);
                auctionremain = string.Format(auctionremain, FTableMgr.Instance.GetPopMsgStr(114));
                FPopMsgMgr.Instance.Show(auctionremain, POPMSG_TYPE.OK, string.Empty, new POPMSG_CALLBACK(FUIActorUtil.Instance.OnMainActorWeaponExpired), null, null);
            }
            else if (rspData.iEno == (int)ERR_CODE.TEAM_ENO_WEAPON_EXPIRED && rspData.chOperation != (sbyte)CSTEAM_OPTYPE.OP_START_REQ)
            {
                // Weapon expired on any operation other than start. The text defaults to message
                // 896 in a PVE room and is swapped for 909 in free-move mode or 908 otherwise,
                // based on FPVPManger's current roomType.
                string msg = FTableMgr.Instance.GetPopMsgStr(896);

                if (FPVPManger.Instance.roomType == RoomType.PVE_Room)
                {
                }
                else if (FPVPManger.Instance.IsFreeMoveMode())
                {
                    msg = FTableMgr.Instance.GetPopMsgStr(909);
                }
                else
                {
                    msg = FTableMgr.Instance.GetPopMsgStr(908);
                }

                // Only create-team and single-match failures produce a tip; for any other
                // operation in this branch the chosen text is never shown. The operation's
                // iReserve is passed through FLoginMgr.SecondsToDate and inserted as the format
                // argument.
                if (rspData.chOperation == (sbyte)CSTEAM_OPTYPE.OP_CREATETEAM_REQ)
                {
                    FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, string.Format(msg, FLoginMgr.SecondsToDate(rspData.stTeamDataRes.stTeamCreateRsp.iReserve)));
                }
                else if (rspData.chOperation == (sbyte)CSTEAM_OPTYPE.OP_SINGLEMATCH_REQ) //快速匹配取消武器失效
                {
                    FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, string.Format(msg, FLoginMgr.SecondsToDate(rspData.stTeamDataRes.stTeamSingleRsp.iReserve)));
                }
            }
            else if (rspData.iEno == (int)ERR_CODE.TEAM_ERR_UNVALID_AEMERID)
            {
                // For an invalid armor scheme, the equipment scheme is resynced through
                // ArmorDataSource before the tip, whose text is looked up by the error code
                // itself.
                ArmorDataSource.Instance.SyncEquipScheme();
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(rspData.iEno));
            }
            else if (rspData.iEno == (int)ERR_CODE.TEAM_ENO_WEAPON_EXPIRED)
            {
                // Reached for weapon-expired only when the operation is start, because the earlier
                // branch takes every other operation with this code. The start response's iReserve
                // fills message 897 in an OK pop-up.
                string msg = FTableMgr.Instance.GetPopMsgStr(897);
                if (rspData.chOperation == (sbyte)CSTEAM_OPTYPE.OP_START_REQ)
                {
                    FPopMsgMgr.Instance.Show(
                        string.Format(msg, FLoginMgr.SecondsToDate(rspData.stTeamDataRes.stTeamStartRsp.iReserve)),
                        POPMSG_TYPE.OK);
                }
                else if (rspData.chOperation == (sbyte)CSTEAM_OPTYPE.OP_SINGLEMATCH_REQ) //快速匹配开始比赛武器失效
                {
                    FPopMsgMgr.Instance.Show(
                        string.Format(msg, FLoginMgr.SecondsToDate(rspData.stTeamDataRes.stTeamSingleRsp.iReserve)), POPMSG_TYPE.OK);   
                }
            }
            else if (rspData.iEno == (int)ERR_CODE.TEAM_ENO_LEAVE_TIMEOUT)
            {
                // Leave timeout is only written to the file log; no pop-up is shown.
                FFileLogger.Log("HandleGetTeamPVEDataRsp iEno： TEAM_ENO_LEAVE_TIMEOUT");
            }
            else
            {
                // Any other code is used directly as the pop-up table key, so the text comes from
                // the table entry whose key equals the error code.
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(rspData.iEno));
            }
        }

        // Dispatch runs even after an error and passes the union member that matches chOperation.
        // Chat and change-team responses are accepted and ignored here, as is any unknown
        // operation.
        switch (rspData.chOperation)
        {
            case ((sbyte)CSTEAM_OPTYPE.OP_CREATETEAM_REQ):
                CreatePVETeamRsp(rspData.stTeamDataRes.stTeamCreateRsp, rspData.iEno);
                break;
            case ((sbyte)CSTEAM_OPTYPE.OP_JOINTEAM_REQ):
                JoinPVETeamRsp(rspData.stTeamDataRes.stTeamJoinRsp, rspData.iEno);
                break;
            case ((sbyte)CSTEAM_OPTYPE.OP_QUITTEAM_REQ):
                QuitPVETeamRsp(rspData.stTeamDataRes.stTeamQuitRsp, rspData.iEno);
                break;
            case ((sbyte)CSTEAM_OPTYPE.OP_READY_REQ):
                TeamPVEReadyRsp(rspData.stTeamDataRes.stTeamReadyRsp, rspData.iEno);
                break;
            case ((sbyte)CSTEAM_OPTYPE.OP_START_REQ):
                StartMatchRsp(rspData.stTeamDataRes.stTeamStartRsp, rspData.iEno);
                break;
            case ((sbyte)CSTEAM_OPTYPE.OP_INVITE_REQ):
                TeamPVEFriendInviteRsp(rspData.stTeamDataRes.stTeamInviteRsp, rspData.iEno);
                break;
            case ((sbyte)CSTEAM_OPTYPE.OP_BEINVITE_REQ):
                TeamPVEBeInviteRsp(rspData.stTeamDataRes.stTeamBeInviteRsp, rspData.iEno);
                break;
            case ((sbyte)CSTEAM_OPTYPE.OP_CANCEL_REQ):
                CancleMatchRsp(rspData.stTeamDataRes.stTeamCancelRsp, rspData.iEno);
                break;
            case ((sbyte)CSTEAM_OPTYPE.OP_KICK_REQ):
                KickPlayerRsp(rspData.stTeamDataRes.stTeamKickRsp, rspData.iEno);
                break;
            case ((sbyte)CSTEAM_OPTYPE.OP_SINGLEMATCH_REQ):
                SingleMatchRsp(rspData.stTeamDataRes.stTeamSingleRsp, rspData.iEno);
                break;
            case ((sbyte)CSTEAM_OPTYPE.OP_MEMBERREFRESH_REQ):
                MemberRefreshRsp(rspData.stTeamDataRes.stTeamRefreshRsp, rspData.iEno);
                break;
            case ((sbyte)CSTEAM_OPTYPE.OP_TEAM_CHAT_REQ):
                break;
            case ((sbyte)CSTEAM_OPTYPE.OP_CHANGETEAM_REQ):
                break;
            case ((sbyte)CSTEAM_OPTYPE.OP_BREATH_REQ):
                // Breath takes a flag instead of the code, and any nonzero iEno becomes true. For
                // example, iEno 0 gives false and member network info is updated, while iEno 7
                // gives true and the team is reset.
                BreathRsp(rspData.stTeamDataRes.stTeamBreathRsp, rspData.iEno == 0 ? false : true);
                break;
            default:
                break;
        }
        return false;
    }


    /// <summary>
    /// Entry point for server-pushed team notifications. After the same message-ID and null checks
    /// as the response handler, it switches on chOperation and forwards the matching
    /// stTeamDataNotify member. There is no error code, unknown operations are ignored, and it
    /// returns false on every path.
    /// </summary>
    private bool HandleGetTeamPVEDataNotify(ushort msgID, ref CSMsgBody pkg)
    {
        if (msgID != (ushort)STYPE.STYPE_TEAM_NTF || pkg == null)
        {
            return false;
        }
        CSTeamNotify notifydata = pkg.stTeamNotify;
        if (notifydata == null)
        {
            FDebug.LogError("notifydata is null in HandleGetTeamPVEDataNotify");
            return false;
        }
        switch (notifydata.chOperation)
        {
            case ((sbyte)CSTEAM_OPTYPE.OP_JOINTEAM_NOTIFY):
                JoinPVETeamNotify(notifydata.stTeamDataNotify.stTeamJoinNtf);
                break;
            case ((sbyte)CSTEAM_OPTYPE.OP_QUITTEAM_NOTIFY):
                QuitPVETeamNotify(notifydata.stTeamDataNotify.stTeamQuitNtf);
                break;
            case ((sbyte)CSTEAM_OPTYPE.OP_READY_NOTIFY):
                TeamPVEReadyNotify(notifydata.stTeamDataNotify.stTeamReadyNtf);
                break;
            case ((sbyte)CSTEAM_OPTYPE.OP_TEAM_CHAT_NOTIFY):
                PVETeamChatNotify(notifydata.stTeamDataNotify.stTeamChatNtf);
                break;
            case ((sbyte)CSTEAM_OPTYPE.OP_START_NOTIFY):
                StartMatchNotify(notifydata.stTeamDataNotify.stTeamStartNtf);
                break;
            case ((sbyte)CSTEAM_OPTYPE.OP_INVITE_NOTIFY):
                TeamPVEFriendInviteNotify(notifydata.stTeamDataNotify.stTeamInviteNtf);
                break;
            case ((sbyte)CSTEAM_OPTYPE.OP_BEINVITE_NOTIFY):
                TeamPVEBeInviteNotify(notifydata.stTeamDataNotify.stTeamBeInviteNtf);
                break;
            case ((sbyte)CSTEAM_OPTYPE.OP_SYNC_DATA_NOTIFY):
                SyncDataNotify(notifydata.stTeamDataNotify.stTeamSyncDataNtf);
                break;
            case ((sbyte)CSTEAM_OPTYPE.OP_CANCEL_NOTIFY):
                CancleMatchNotify(notifydata.stTeamDataNotify.stTeamCancelNtf);
                break;
            case ((sbyte)CSTEAM_OPTYPE.OP_KICK_NOTIFY):
                KickPlayerNotify(notifydata.stTeamDataNotify.stTeamKickNtf);
                break;
            case ((sbyte)CSTEAM_OPTYPE.OP_REMOVERINVITER_NOTIFY):
                RemoveInviterNotify(notifydata.stTeamDataNotify.stRemoveInviteNtf);
                break;
            case ((sbyte)CSTEAM_OPTYPE.OP_MEMBERREFRESH_NOTIFY):
                MemberReFreshNotify(notifydata.stTeamDataNotify.stTeamRefreshNtf);
                break;
            case ((sbyte)CSTEAM_OPTYPE.OP_CHANGETEAM_NOTIFY):
                ChangeTeaminfoNotify(notifydata.stTeamDataNotify.stTeamChangeNtf);
                break;
            default:
                break;
        }
        return false;
    }
    #endregion
    #region method

    /// <summary>
    /// Every request is built here: the payload is constructed for opType and chOperation is set to
    /// the same value, so the member a sender fills and the operation code agree. The value is
    /// narrowed to sbyte, so only request codes in that range survive the cast unchanged.
    /// </summary>
    public CSTeamReq GetReqByOp(int opType)
    {
        CSTeamReq req = new CSTeamReq();
        req.stTeamDataReq.construct(opType);
        req.chOperation = (sbyte)opType;
        return req;
    }

    /// <summary>
    /// Creates a new team for the given map, difficulty, room type and match subtype, and attaches
    /// network quality, the current armor scheme and the main role's weapon play list.
    /// </summary>
    public void SendCreatePVETeam(int mapId, int hardType, RoomType roomtype = RoomType.PVE_Room, PVPMatchSubType subType = PVPMatchSubType.MatchST_Normal)
    {
        // Clearing IsInTeamPVEInvite lets the next SyncDataNotify switch the front end to the team
        // panel, because that check only replaces the state while the flag is false.
        teamMgr.IsInTeamPVEInvite = false;
        CSTeamReq req = GetReqByOp((int)CSTEAM_OPTYPE.OP_CREATETEAM_REQ);
        CSTeamCreateReq data = req.stTeamDataReq.stTeamCreateReq;
        data.iRoomType = (int)roomtype;
        data.iMatchSubType = (int)subType;
        data.iMapID = mapId;
        data.iHardLevel = hardType;
        // The raw Unity NetworkReachability value is sent: NotReachable is 0,
        // ReachableViaCarrierDataNetwork is 1 and ReachableViaLocalAreaNetwork is 2.
        data.chNetworkType = (sbyte)(Application.internetReachability);
        data.iNetworkDelay = FPVPManger.Instance.GetNetDelay();
        data.iArmerSchemeID = ArmorDataSource.Instance.GetCurArmorSchemeIndex();
        data.stArmerEquipScheme = ArmorDataSource.Instance.GetCurAromorSchemeToSrv();

        // Only the main role's weapon is sent, as a one-entry play list written into slot 0. When
        // no info is found, the count, model, career and look fields keep whatever GetReqByOp left
        // in them.
        PlayListDetail playerWeaponInfo = StorageModule.Instance.GetPlayerWeaponTakenInfo(StorageModule.Instance.GetMainRoleGID());
        if (playerWeaponInfo != null)
        {
            data.iPlayListCount = 1;
            data.astPlayList[0] = playerWeaponInfo;

            data.iModelID = (uint)playerWeaponInfo.iModelID;
            data.iCarrerID = (uint)playerWeaponInfo.iCarrerID;
            data.iLookID = (uint)playerWeaponInfo.iLookID;
        }

        FNetMsgManager.Instance.SendMsgToServer((ushort)STYPE.STYPE_TEAM, req, null);
    }

    /// <summary>
    /// Nothing is updated on success; this method only logs a null payload or a failure code.
    /// </summary>
    public void CreatePVETeamRsp(CSTeamCreateRsp rspdata, int eno)
    {
        if (rspdata == null)
        {
			FDebug.LogError("CSTeamCreateRsp is null, eno=" + eno);
            return;
        }
        if (eno != 0)
        {
            FFileLogger.LogWarning("CSTeamCreateRsp failed, eno=" + eno);
            return;
        }
    }

	/// <summary>
	/// Only the failure path does anything: a nonzero code resets teamMgr's play-again team info.
	/// SendAutoCreateTeam also uses the join operation, so its failures end here too.
	/// </summary>
	public void JoinPVETeamRsp(CSTeamJoinRsp rspData, int eno)
    {
        if (eno != 0)
        {
            teamMgr.ResetPlayAgainTeamInfo();

			FFileLogger.LogWarning("JoinPVETeam failed, eno=" + eno);
            return;
        }
    }

    /// <summary>
    /// Appends the joined member as received, without searching the list for an existing entry, so
    /// a repeated notify for the same role adds a second row.
    /// </summary>
    public void JoinPVETeamNotify(CSTeamJoinNotify notifydata)
    {
        if (notifydata == null)
        {
            FDebug.LogError("CSTeamJoinNotify is null in JoinPVETeamNotify");
            return;
        }
        if (teamMgr.teamMemberList == null)
        {
            teamMgr.teamMemberList = new List<TmpTeamMember>();
            teamMgr.teamMemberList.Clear();
        }
        teamMgr.teamMemberList.Add(notifydata.stTeamMember);
        // The notify carries the current master; a different ID replaces teamInfo's master and is
        // logged. teamInfo must already be set here, because it is read without a null check.
        if (notifydata.ullMasterID != teamMgr.teamInfo.ullMasterID)
        {
            FFileLogger.Log("Change master from" + teamMgr.teamInfo.ullMasterID + " to " + notifydata.ullMasterID);
            teamMgr.teamInfo.ullMasterID = notifydata.ullMasterID;
        }
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.EVENT_TEAMPVE_ALLMEMBERVIEW_UPDATE, null, null);
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.EVENT_TEAMPVE_FRIENDINVITE_UPDATE, null, null);
    }

    /// <summary>
    /// Sends a quit request with an empty payload; local state is only reset when a successful
    /// response reaches QuitPVETeamRsp.
    /// </summary>
    public void SendQuitPVETeam()
    {
        CSTeamReq req = GetReqByOp((int)CSTEAM_OPTYPE.OP_QUITTEAM_REQ);

        CSTeamQuitReq data = req.stTeamDataReq.stTeamQuitReq;
        FNetMsgManager.Instance.SendMsgToServer((ushort)STYPE.STYPE_TEAM, req, null);
    }

    /// <summary>
    /// A failure leaves local team state untouched. On success, a null payload is only logged and
    /// the reset still runs because the code alone decides; the front-panel event then fires.
    /// </summary>
    public void QuitPVETeamRsp(CSTeamQuitRsp rspData, int eno)
    {
        if (eno != 0)
        {
            return;
        }
        if (rspData == null)
        {
            FDebug.LogError("CSTeamQuitRsp is null in QuitPVETeamRsp");
        }
        teamMgr.ResetData();
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.EVENT_TEAMPVE_FRONT_PANEL_STATE, null, null);
    }

    /// <summary>
    /// Handles another member leaving. The first entry with the matching role ID is removed, the
    /// role is also dropped from the invitee list, and the master is taken from the notify because
    /// it may have changed. If no entry matches, the list stays as it is, but the invitee and
    /// master updates still happen.
    /// </summary>
    public void QuitPVETeamNotify(CSTeamQuitNotify notifyData)
    {
        if (notifyData == null)
        {
            FDebug.LogError("CSTeamQuitNotify is null in QuitPVETeamNotify");
            return;
        }
        if (teamMgr.teamMemberList == null)
        {
            FDebug.LogError("teamMemberList is null in QuitPVETeamNotify");
            return;
        }
        for (int i = 0; i < teamMgr.teamMemberList.Count; ++i)
        {
            if (teamMgr.teamMemberList[i].ullRoleID == notifyData.ullRoleID)
            {
                teamMgr.teamMemberList.RemoveAt(i);
                break;
            }
        }
        teamMgr.RemoveInvitee(notifyData.ullRoleID);
        teamMgr.teamInfo.ullMasterID = notifyData.ullMasterID;
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.EVENT_TEAMPVE_FRIENDINVITE_UPDATE, null, null);
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.EVENT_TEAMPVE_ALLMEMBERVIEW_UPDATE, null, null);
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.EVENT_TEAMPVE_UPDATESTATEINTRO, null, null);
    }

    /// <summary>
    /// The text is sent as UTF-8 bytes; PVETeamChatNotify turns notify bytes back into a string
    /// with FTableMgr.BytesToString.
    /// </summary>
    public void SendPVETeamChat(string content)
    {
        CSTeamReq req = GetReqByOp((int)CSTEAM_OPTYPE.OP_TEAM_CHAT_REQ);

        CSTeamChatReq reqData = req.stTeamDataReq.stTeamChatReq;
        reqData.szChatContent = UTF8Encoding.UTF8.GetBytes(content);
        FNetMsgManager.Instance.SendMsgToServer((ushort)STYPE.STYPE_TEAM, req, null);
    }

    /// <summary>
    /// Chat lines are accepted only from roles found in teamMgr's member list, because the sender's
    /// name, VIP level and title come from that entry. A message from an unknown role is logged and
    /// dropped.
    /// </summary>
    public void PVETeamChatNotify(CSTeamChatNotify notifyData)
    {
        if (notifyData == null)
        {
            FDebug.LogError("CSTeamChatNotify is null in PVETEamChatNotify");
            return;
        }
        string content = FTableMgr.BytesToString(ref notifyData.szChatContent);
        TmpTeamMember memberInfo = teamMgr.GetTeamMemberByID(notifyData.ullRoleId);
        if (memberInfo == null)
        {
            FDebug.LogError("TmpTeamMember is null in PVETeamChatNotify,roleID is " + notifyData.ullRoleId);
            return;
        }
        string nameStr = FTableMgr.BytesToString(ref memberInfo.szPlayerName);
        FGameRoot.Instance.chatMgr.AddChat(EChatChn.PveRoom, content, notifyData.ullRoleId, nameStr, (sbyte)memberInfo.iVipLevel, 0, memberInfo.iTitleId);
    }

    /// <summary>
    /// Sends the ready state only after two guards. The first is the low-power dialog check; the
    /// second, outside PVE mode and outside the modes IsLansquenetPK covers, checks that all
    /// equipment is worn. If either fails, the method returns silently and nothing is sent.
    /// </summary>
    public void SendTeamPVEReady(int readyState)
    {
        // 低电量不可匹配～
        if (FGlobalMiscData.Instance.CheckNeedShowLowPowerModeDialog())
        {
            return;
        }
        bool synok = true;
        // 增加装备未穿戴检查，排除local PVP/训练模式/自由对战。
        if (!FTeamPVEMgr.Instance.IsPVEMode() && !FPVPManger.Instance.IsLansquenetPK() //local PVP/训练模式/自由对战
            && !ArmorDataSource.Instance.CheckAllEquiped())
        {
            synok = false;
        }

        if (synok == false)
        {
            return;
        }

        CSTeamReq req = GetReqByOp((int)CSTEAM_OPTYPE.OP_READY_REQ);

        CSTeamReadyReq data = req.stTeamDataReq.stTeamReadyReq;
        data.iArmerSchemeID = ArmorDataSource.Instance.GetCurArmorSchemeIndex();
        data.stArmerEquipScheme = ArmorDataSource.Instance.GetCurAromorSchemeToSrv();

        PlayListDetail playerWeaponInfo = StorageModule.Instance.GetPlayerWeaponTakenInfo(StorageModule.Instance.GetMainRoleGID());
        if (playerWeaponInfo != null)
        {
            data.iPlayListCount = 1;
            data.astPlayList[0] = playerWeaponInfo;
        }

        // readyState is narrowed to sbyte. TeamPVEReadyRsp stores the status the server returns in
        // the local member entry, not this argument.
        data.chReadyStatus = (sbyte)readyState;
        FNetMsgManager.Instance.SendMsgToServer((ushort)STYPE.STYPE_TEAM, req, null);
    }

    /// <summary>
    /// Applies the server's ready status to the local player's own member entry. Other members'
    /// changes are applied by TeamPVEReadyNotify, which looks the member up by role ID.
    /// </summary>
    public void TeamPVEReadyRsp(CSTeamReadyRsp rspData, int eno)
    {
        if (eno != 0)
        {
            return;
        }
        if (rspData == null)
        {
            FDebug.LogError("CSTeamReadyRsp is null in TeamPVEReadyRsp");
            return;
        }
        TmpTeamMember myMemberInfo = teamMgr.GetMySelfTeamMember();
        if (myMemberInfo == null)
        {
            FDebug.LogError("myMemberInfo is null in TeamPveReadRsp");
            return;
        }
        // chReadyStatus is stored as a byte, and SendBreath's check code treats bIsReady == 1 as
        // ready.
        myMemberInfo.bIsReady = (byte)rspData.chReadyStatus;
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.EVENT_TEAMPVE_ALLMEMBERVIEW_UPDATE, null, null);
    }

    public void TeamPVEReadyNotify(CSTeamReadyNotify notifyData)
    {
        if (notifyData == null)
        {
            FDebug.LogError("CSTeamReadyNotify is null in TeamPVEReadyNotify");
            return;
        }
        TmpTeamMember memberInfo = teamMgr.GetTeamMemberByID(notifyData.ullRoleID);
        if (memberInfo == null)
        {
            FDebug.LogError("memberInfo is null in TeamPVEReadyNotiy! RoleID is " + notifyData.ullRoleID);
            return;
        }
        memberInfo.bIsReady = (byte)notifyData.chReadyStatus;
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.EVENT_TEAMPVE_ALLMEMBERVIEW_UPDATE, null, null);
    }

    /// <summary>
    /// 发送好友邀请  source= 0：组队PVE；1：PVP；2：排位赛 参见（CSG_INVITE_SOURCE_TYPE）
    /// </summary>
    /// <param name="roleID"></param>
    /// <param name="source"></param>
    public void SendTeamPVEFriendInvite(ulong roleID, int source = 0)
    {
        // IsNowCanInvite gates the request; when it returns false, nothing is sent and no message
        // is shown here.
        if (teamMgr.IsNowCanInvite() == false)
        {
            return;
        }
        CSTeamReq req = GetReqByOp((int)CSTEAM_OPTYPE.OP_INVITE_REQ);

        CSTeamInviteReq data = req.stTeamDataReq.stTeamInviteReq;
        if (teamMgr.teamInfo == null)
        {
            FDebug.LogError("teamInfo is null in SendTeamPVEFriendInvite");
        }
        data.ullTeamID = teamMgr.teamInfo.ullTeamID;
        data.ullInviteeID = roleID;
        data.chSource = (sbyte)source;
        FNetMsgManager.Instance.SendMsgToServer((ushort)STYPE.STYPE_TEAM, req, null);
    }

    /// <summary>
    /// Offline invites bypass the team protocol and go through the friend system with this team's
    /// ID and room type, so teamInfo must be set.
    /// </summary>
    public void SendTeamPVEOfflineFriendInvite(UInt64 friendId)
    {
        FGameRoot.Instance.friendSysManager.HandleOfflinePlatFriendInvite(friendId, teamMgr.teamInfo.ullTeamID, teamMgr.teamInfo.iRoomType);
    }

    /// <summary>
    /// On success, the invitee is recorded as pending in teamMgr and both the team and friend
    /// invite views are told to refresh. Failures were already handled by the error branches of
    /// HandleGetTeamPVEDataRsp.
    /// </summary>
    public void TeamPVEFriendInviteRsp(CSTeamInviteRsp rspData, int eno)
    {
        if (eno != 0)
        {
            return;
        }
        if (rspData == null)
        {
            FDebug.LogError("CSTeamInviteRsp is null in TeamPVEFriendInviteRsp");
            return;
        }
        teamMgr.AddInvitee(rspData.ullInviteeID);

        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.EVENT_TEAMPVE_FRIENDINVITE_UPDATE, null, null);
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.EVENT_FRIEND_INVITESTATE_UPDATE, null, null);
    }

    /// <summary>
    /// Runs on the invited player's client, and the checks are ordered. If invites can't be
    /// received now, or the room is not PVE and PVP is still locked, the invite is declined at once
    /// with a BeInvite reply carrying the matching error code, and it is never stored.
    /// </summary>
    public void TeamPVEFriendInviteNotify(CSTeamInviteNotify notifyData)
    {
        if (notifyData == null)
        {
            FDebug.LogError("CSTeamInviteNotify is null in TeamPVEFriendNotify");
            return;
        }

        if (FPVPManger.Instance.InviteMgr.IsCanReciveInvite() == false)
        {
            SendTeamPVEBeInviteReq((int)TEAM_ERROR_CODE.TEAM_ERR_INVITEE_CANSNT_START_MATCH,
                                    notifyData.stTeamInfo, notifyData.ullInviterID);
            return;
        }

        if (notifyData.stTeamInfo.iRoomType != (int)RoomType.PVE_Room && !FPVPManger.Instance.IsUnlockPVP())
        {
            SendTeamPVEBeInviteReq((int)TEAM_ERROR_CODE.TEAM_ERR_TEAM_DENNY_INVITE_WHEN_PLAYER_NOT_RUN_CHECKPOINT,
                notifyData.stTeamInfo, notifyData.ullInviterID);
            return;
        }

        // An accepted invite is stored by room type: PVE invites go to teamMgr and set its
        // new-inviter flag, and every other room type goes to InviteMgr's PVP list. In both cases
        // the be-invited tip is shown when the HUD and its tip widget exist.
        if (notifyData.stTeamInfo.iRoomType == (int)RoomType.PVE_Room)
        {
            teamMgr.AddInviter(notifyData.ullInviterID, notifyData.stTeamInfo, notifyData.chSource, notifyData.szInviterName,
                        notifyData.szHeadImgUrl, notifyData.bGameVip, (int)notifyData.dwCombatPower, (int)notifyData.dwFirePower,
                        notifyData.iTitleId);
            teamMgr.isHasNewInviter = true;

            FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.EVENT_TEAMPVE_BEINVITE_UPDATE, null, null);
        }else {
            FPVPManger.Instance.InviteMgr.AddPVPTeamInviter(notifyData.ullInviterID, notifyData.stTeamInfo, notifyData.chSource, notifyData.szInviterName,
                        notifyData.szHeadImgUrl, notifyData.bGameVip, (int)notifyData.dwCombatPower, (int)notifyData.dwFirePower,
                        notifyData.iTitleId);
        }
        

        if (FFrontEndHUD.Instance != null && FFrontEndHUD.Instance.PVPBeInviteTips != null)
        {
            FFrontEndHUD.Instance.PVPBeInviteTips.Show();
        }
    }

    /// <summary>
    /// Answers an invitation with a result code. Team ID, room type, difficulty, map and match
    /// subtype are copied from the invite's team info, together with this player's armor scheme,
    /// network quality and weapon play list.
    /// </summary>
    public void SendTeamPVEBeInviteReq(int result, TmpTeamInfo info, ulong inviterID)
    {
        CSTeamReq req = GetReqByOp((int)CSTEAM_OPTYPE.OP_BEINVITE_REQ);

        CSTeamBeInviteReq data = req.stTeamDataReq.stTeamBeInviteReq;
        data.iResult = result;
        data.iArmerSchemeID = ArmorDataSource.Instance.GetCurArmorSchemeIndex();
        data.stArmerEquipScheme = ArmorDataSource.Instance.GetCurAromorSchemeToSrv();
        data.ullInviterID = inviterID;
        data.ullTeamID = info.ullTeamID;
        data.iRoomType = info.iRoomType;
        data.iHardLevel = info.iHardLevel;
        data.iMapID = info.iMapID;
        data.chNetworkType = (sbyte)Application.internetReachability;
        data.iNetworkDelay = FPVPManger.Instance.GetNetDelay();
        data.iMatchSubType = info.iMatchSubType;

        PlayListDetail playerWeaponInfo = StorageModule.Instance.GetPlayerWeaponTakenInfo(StorageModule.Instance.GetMainRoleGID());
        if (playerWeaponInfo != null)
        {
            data.iPlayListCount = 1;
            data.astPlayList[0] = playerWeaponInfo;

            data.iModelID = (uint)playerWeaponInfo.iModelID;
            data.iCarrerID = (uint)playerWeaponInfo.iCarrerID;
            data.iLookID = (uint)playerWeaponInfo.iLookID;
        }
        FNetMsgManager.Instance.SendMsgToServer((ushort)STYPE.STYPE_TEAM, req, null);
    }


    /// <summary>
    /// Runs whatever the code: the inviter is removed from both teamMgr's and InviteMgr's lists, so
    /// a pending invite disappears once it has been answered.
    /// </summary>
    public void TeamPVEBeInviteRsp(CSTeamBeInviteRsp rspData, int eno)
    {
        if (rspData == null)
        {
            FDebug.LogError("CSTeamBeInviteRsp is null in TeamPVEBeInviteRsp");
            return;
        }
        teamMgr.RemoveIviter(rspData.ullInviterID);
        FPVPManger.Instance.InviteMgr.RemoveRoomInviter(rspData.ullInviterID);
    }

    /// <summary>
    /// Runs on the inviting side when an invitee answers or cannot be reached. Offline shows
    /// message 700124 with the friend's name when the friend is found, rejection shows 700009, and
    /// any other result is looked up by its own code. In every case the invitee is removed from the
    /// pending list and the invite view is refreshed.
    /// </summary>
    public void TeamPVEBeInviteNotify(CSTeamBeInviteNotify notifyData)
    {
        if (notifyData == null)
        {
            FDebug.LogError("CSTeamBeInviteNotify is null in TeamPVEBeInviteNotify");
            return;
        }

        // 移除被邀请的玩家
        if (notifyData.iResult == (int)ERR_CODE.TEAM_ENO_INVITEE_OFFLINE)
        {
            FriendNewBaseInfo invitee = null;


            invitee = FFriendSysManager.Instance.GetFriendById(notifyData.ullInviteeID, false);

            if (invitee != null)
            {
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, string.Format(FTableMgr.Instance.GetPopMsgStr(700124), FTableMgr.BytesToString(ref invitee.stRoleBaseInfo.szName)));
            }
        }
        else if (notifyData.iResult == (int)ERR_CODE.TEAM_ENO_INVITEE_REJECT_INVITE)
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, string.Format(FTableMgr.Instance.GetPopMsgStr(700009), FPVPManger.Instance.InviteMgr.GetInviterName(notifyData.ullInviteeID)));
        }
        else
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(notifyData.iResult));
        }

        teamMgr.RemoveInvitee(notifyData.ullInviteeID);
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.EVENT_TEAMPVE_FRIENDINVITE_UPDATE, null, null);
    }


    /// <summary>
    /// Starts matching for the current team after the same low-power and equipment guards as
    /// SendTeamPVEReady. The request carries the armor scheme, the main role's weapon play list and
    /// the immediate flag as 1 or 0.
    /// </summary>
    public void SendStartMatch(bool isImmediate)
    {
        // 低电量不可匹配～
        if (FGlobalMiscData.Instance.CheckNeedShowLowPowerModeDialog())
        {
            return;
        }
        bool synok = true;
        // 增加装备未穿戴检查，排除local PVP/训练模式/自由对战。
        if (!FTeamPVEMgr.Instance.IsPVEMode() && !FPVPManger.Instance.IsLansquenetPK() //local PVP/训练模式/自由对战
            && !ArmorDataSource.Instance.CheckAllEquiped())
        {
            synok = false;
        }
       
        if (synok == false)
        {
            return;
        }
        CSTeamReq req = GetReqByOp((int)CSTEAM_OPTYPE.OP_START_REQ);

        CSTeamStartReq data = req.stTeamDataReq.stTeamStartReq;
        data.iArmerSchemeID = ArmorDataSource.Instance.GetCurArmorSchemeIndex();
        data.stArmerEquipScheme = ArmorDataSource.Instance.GetCurAromorSchemeToSrv();
        PlayListDetail playerWeaponInfo = StorageModule.Instance.GetPlayerWeaponTakenInfo(StorageModule.Instance.GetMainRoleGID());
        if (playerWeaponInfo != null)
        {
            data.iPlayListCount = 1;
            data.astPlayList[0] = playerWeaponInfo;
        }

        if (isImmediate)
        {
            data.bImmediate = 1;
        }
        else
        {
            data.bImmediate = 0;
        }
        FNetMsgManager.Instance.SendMsgToServer((ushort)STYPE.STYPE_TEAM, req, null);
    }

    /// <summary>
    /// On success, pending pop-ups are cleared before the null check, so they disappear even if the
    /// payload is missing. The match-begin event and the matching layer follow only when a payload
    /// is present.
    /// </summary>
    public void StartMatchRsp(CSTeamStartRsp rspData, int eno)
    {
        if (eno != 0)
        {
            return;
        }

        FPopMsgMgr.Instance.ClearAll();

        if (rspData == null)
        {
            FDebug.LogError("CSTeamStartRsp is null in StartMatchRsp");
            return;
        }
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.EVENT_TEAMPVE_MATCHSTATE_BEGIN, null, null);
        teamMgr.ShowMatchingLayer();
    }

    /// <summary>
    /// Other members follow the same path as the starter (match-begin event, then matching layer)
    /// but without clearing pop-ups.
    /// </summary>
    public void StartMatchNotify(CSTeamStartNotify notifyData)
    {
        if (notifyData == null)
        {
            FDebug.LogError("CSTeamStartNotify is null in StartMatchNotify");
            return;
        }
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.EVENT_TEAMPVE_MATCHSTATE_BEGIN, null, null);
        teamMgr.ShowMatchingLayer();
    }

    /// <summary>
    /// Applies a full snapshot of the team. teamInfo, leave time, map and difficulty are replaced,
    /// and the member list is cleared and refilled with the first iCount entries of astMemberList,
    /// so any row missing from the snapshot disappears.
    /// </summary>
    public void SyncDataNotify(CSTeamSyncDataNotify notifyData)
    {
        if (notifyData == null)
        {
            FDebug.LogError("CSTeamSyncDataNotify is null in SyncDataNotify");
            return;
        }
        teamMgr.teamInfo = notifyData.stTeamInfo;
        teamMgr.nowleaveTime = notifyData.stTeamInfo.iLeaveTime;
        teamMgr.curMapID = notifyData.stTeamInfo.iMapID;
        teamMgr.curHardType = notifyData.stTeamInfo.iHardLevel;
        if (teamMgr.teamMemberList == null)
        {
            teamMgr.teamMemberList = new List<TmpTeamMember>();
        }
        teamMgr.teamMemberList.Clear();
        for (int i = 0; i < notifyData.iCount; ++i)
        {
            teamMgr.teamMemberList.Add(notifyData.astMemberList[i]);
        }
        // The room type picks the front-end path. The panel state is only swapped in when the HUD
        // exists, the current state is not already that panel, and IsInTeamPVEInvite is still
        // false. Setting the flag to true afterwards stops later snapshots from replacing the
        // state again until SendCreatePVETeam clears it.
        if (teamMgr.IsPVEMode())
        {
            FPVPManger.Instance.roomType = (RoomType)teamMgr.teamInfo.iRoomType;
            if (FFrontEndHUD.Instance != null && FFEStateManager.Instance.GetCurrentState() as FPVETeamMemberPanelState == null
                && !FTeamPVEMgr.Instance.IsInTeamPVEInvite)
            {
                FFEStateManager.Instance.ReplaceState(typeof(FPVETeamMemberPanelState));
            }
            FGlobalMiscData.Instance.gameMode = JalvoLiaMode.TeamPVE;
            FTeamPVEMgr.Instance.IsInTeamPVEInvite = true;
        }
        else if (teamMgr.IsPVPMode())
        {
            FPVPManger.Instance.roomType = (RoomType)teamMgr.teamInfo.iRoomType;
            if (FFrontEndHUD.Instance != null && FFEStateManager.Instance.GetCurrentState() as FPVPUIRoomteamState == null
                && !FTeamPVEMgr.Instance.IsInTeamPVEInvite)
            {
                FFEStateManager.Instance.ReplaceState(typeof(FPVPUIRoomteamState));
            }
            FGlobalMiscData.Instance.gameMode = JalvoLiaMode.Pvp;
            FTeamPVEMgr.Instance.IsInTeamPVEInvite = true;
            // PVP additionally hides the happy-PVP entrance panel when it is active.
            if (FFrontEndHUD.Instance != null && (FFrontEndHUD.Instance._happyPvpEntrancePanel != null)
                && FFrontEndHUD.Instance._happyPvpEntrancePanel.gameObject.activeSelf == true)
            {
                FFrontEndHUD.Instance._happyPvpEntrancePanel.gameObject.SetActive(false);
            }
        }
        else
        {
            // Neither mode matched. The snapshot has still been stored above, and the two refresh
            // events below still fire.
            FFileLogger.LogError("SyncDataNotify failed, teamMgr.teamInfo=" + teamMgr.teamInfo);
        }

        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.EVENT_TEAMPVE_UPDATESTATEINTRO, null, null);
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.EVENT_TEAMPVE_ALLMEMBERVIEW_UPDATE, null, null);
    }

    /// <summary>
    /// Solo matchmaking without a team. Unlike the team senders, it decides the equipment guard
    /// from its own arguments: the check applies only outside a PVE room and outside the train,
    /// room-single and free-combat subtypes.
    /// </summary>
    public void SendSinglematch(int mapID, int hardLevel, RoomType roomtype, PVPMatchSubType subtype = PVPMatchSubType.MatchST_Normal)
    {
        // 低电量不可匹配～
        if (FGlobalMiscData.Instance.CheckNeedShowLowPowerModeDialog())
        {
            return;
        }

        bool synok = true;
        // 增加装备未穿戴检查，排除local PVP/训练模式/自由对战。
        if (roomtype != RoomType.PVE_Room && subtype != PVPMatchSubType.MatchST_TrainMode
            && subtype != PVPMatchSubType.MatchST_RoomSingle && subtype != PVPMatchSubType.MatchST_FreeCombat
            && !ArmorDataSource.Instance.CheckAllEquiped())
        {
            synok = false;
        }

        if (synok == false)
        {
            return;
        }

        CSTeamReq req = GetReqByOp((int)CSTEAM_OPTYPE.OP_SINGLEMATCH_REQ);
        CSTeamSingleReq data = req.stTeamDataReq.stTeamSingleReq;
        data.iMapID = mapID;
        data.iRoomType = (int)roomtype;
        data.chMatchSubType = (sbyte)subtype;
        data.iHardLevel = hardLevel;
        data.iArmerSchemeID = ArmorDataSource.Instance.GetCurArmorSchemeIndex();
        data.stArmerEquipScheme = ArmorDataSource.Instance.GetCurAromorSchemeToSrv();

        // Network type is mapped explicitly here: LAN is 1, carrier data is 2 and anything else is
        // 0. The other senders cast the NetworkReachability value directly instead.
        if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork) //wifi网络
        {
            data.chNetworkType = 1;
        }
        else if (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)//客户端4G或3G
        {
            data.chNetworkType = 2;
        }
        else  //无网络连接
        {
            data.chNetworkType = 0;
        }
        // The delay prefers the last match's average. A value of 0 or below falls back to the game
        // server delay; for example, 85 is sent as is, while 0 sends the FNetMsgManager value.
        // Both cases are written to the file log.
        int lastMatchNetDelay = FMatchMsgManager.Instance.GetLastMatchAvgDelay();
        if (lastMatchNetDelay > 0)
        {
            data.iNetworkDelay = lastMatchNetDelay;
            FFileLogger.Log("lastMatchNetDelay=" + lastMatchNetDelay);
        }
        else
        {
            data.iNetworkDelay = FNetMsgManager.Instance.GetNetDelay(); 
            FFileLogger.Log("lastMatchNetDelay= 0, use GameSvr NetDelay=" + data.iNetworkDelay);
        }

        PlayListDetail playerWeaponInfo = StorageModule.Instance.GetPlayerWeaponTakenInfo(StorageModule.Instance.GetMainRoleGID());
        if (playerWeaponInfo != null)
        {
            data.iPlayListCount = 1;
            data.astPlayList[0] = playerWeaponInfo;

            data.iModelID = (uint)playerWeaponInfo.iModelID;
            data.iCarrerID = (uint)playerWeaponInfo.iCarrerID;
            data.iLookID = (uint)playerWeaponInfo.iLookID;
        }

        // roomType is set before sending, so when the reply comes back, the weapon-expired branch
        // of HandleGetTeamPVEDataRsp picks its text from this room type.
        FPVPManger.Instance.roomType = roomtype;

        FNetMsgManager.Instance.SendMsgToServer((ushort)STYPE.STYPE_TEAM, req, null);
    }

    /// <summary>
    /// Same success path as StartMatchRsp: pop-ups are cleared, then the match-begin event fires
    /// and the matching layer is shown.
    /// </summary>
    public void SingleMatchRsp(CSTeamSingleRsp rspData, int eno)
    {
        if (eno != 0)
        {
            return;
        }

        FPopMsgMgr.Instance.ClearAll();
        if (rspData == null)
        {
            FDebug.LogError("CSTeamSingleRsp is null in SingleMatchRsp");
            return;
        }
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.EVENT_TEAMPVE_MATCHSTATE_BEGIN, null, null);
        teamMgr.ShowMatchingLayer();
    }

    /// <summary>
    /// Cancel carries no fields; the payload reference is taken but nothing is set in it.
    /// </summary>
    public void SendCancleMatch()
    {
        CSTeamReq req = GetReqByOp((int)CSTEAM_OPTYPE.OP_CANCEL_REQ);

        CSTeamCancelReq data = req.stTeamDataReq.stTeamCancelReq;

        FNetMsgManager.Instance.SendMsgToServer((ushort)STYPE.STYPE_TEAM, req, null);
    }

    /// <summary>
    /// The cancel-back event fires even when the code is nonzero or the payload is null, so
    /// listeners hear about the cancel whatever the server answered.
    /// </summary>
    public void CancleMatchRsp(CSTeamCancelRsp rspData, int eno)
    {
        if (rspData == null)
        {
            FDebug.LogError("CSTeamCancleRsp is null in CancleMatchRsp");
        }
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.EVENT_TEAMPVE_CANCLEMATCH_BACK, null, null);
    }

    /// <summary>
    /// Another member cancelled: tip 700114 is shown and the same cancel-back event as the response
    /// fires.
    /// </summary>
    public void CancleMatchNotify(CSTeamCancelNotify notifyData)
    {
        if (notifyData == null)
        {
            FDebug.LogError("CSTeamCancleNotify is nul in CancleMatchNotify");
            return;
        }
        FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(700114));
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.EVENT_TEAMPVE_CANCLEMATCH_BACK, null, null);
    }

    public void SendKickPlayer(ulong roleID)
    {
        CSTeamReq req = GetReqByOp((int)CSTEAM_OPTYPE.OP_KICK_REQ);

        CSTeamKickReq data = req.stTeamDataReq.stTeamKickReq;
        data.ullKickPlayer = roleID;

        FNetMsgManager.Instance.SendMsgToServer((ushort)STYPE.STYPE_TEAM, req, null);
    }

    /// <summary>
    /// Kick responses are only checked for a null payload; removing the member is left to
    /// KickPlayerNotify.
    /// </summary>
    public void KickPlayerRsp(CSTeamKickRsp rspData, int eno)
    {

        if (rspData == null)
        {
            FDebug.LogError("CSTeamKickRsp is null in KickPlayerRsp");
            return;
        }
    }

    /// <summary>
    /// Ignored unless FTeamPVEMgr's instance reports team mode; otherwise the kicked role is
    /// removed from teamMgr by ID.
    /// </summary>
    public void KickPlayerNotify(CSTeamKickNotify notifyData)
    {
        if (!FTeamPVEMgr.Instance.IsInTeamMode())
        {
            return;
        }
        if (notifyData == null)
        {
            FDebug.LogError("CSTeamkickNotify is null in KickPlayerNotify");
            return;
        }
        teamMgr.RemoveTeamMemberByID(notifyData.ullKickedPlayer);
    }

    /// <summary>
    /// Team heartbeat. It needs both teamInfo and the member list; if either is missing, an error
    /// is logged and nothing is sent.
    /// </summary>
    public void SendBreath()
    {
        if (teamMgr.teamInfo == null)
        {
            FDebug.LogError("TeamInfo is null in SendBreath");
            return;
        }
        CSTeamReq req = GetReqByOp((int)CSTEAM_OPTYPE.OP_BREATH_REQ);
        CSTeamBreathReq data = req.stTeamDataReq.stTeamBreathReq;
        data.ullTeamID = teamMgr.teamInfo.ullTeamID;
        if (teamMgr.teamMemberList == null)
        {
            FDebug.LogError("teamMemberList is null in Sendbreath");
            return;
        }
        // The check code weights each member by role: the master counts three times its role ID, a
        // ready member twice, and anyone else once. With master 10, ready member 20 and unready
        // member 30, it is 30 + 40 + 30 = 100. The sum is a ulong and wraps on overflow in the
        // default unchecked context.
        data.ullCheckCode = 0;
        for (int i = 0; i < teamMgr.teamMemberList.Count; ++i)
        {
            data.ullCheckCode += teamMgr.teamMemberList[i].ullRoleID;
            if (teamMgr.teamInfo.ullMasterID == teamMgr.teamMemberList[i].ullRoleID)
            {
                data.ullCheckCode += teamMgr.teamMemberList[i].ullRoleID * 2;
            }
            else
            {
                if (teamMgr.teamMemberList[i].bIsReady == 1)
                {
                    data.ullCheckCode += teamMgr.teamMemberList[i].ullRoleID;
                }
            }
        }
        data.chNetworkType = (sbyte)Application.internetReachability;
        data.iNetworkDelay = FPVPManger.Instance.GetNetDelay();

        FNetMsgManager.Instance.SendMsgToServer((ushort)STYPE.STYPE_TEAM, req, null);
    }

    /// <summary>
    /// isunusunal is true for any nonzero response code. In that case the pending exit type may be
    /// upgraded to a play-again type when the matching ShouldReturn check passes, then all team
    /// data is reset and the front-panel event fires.
    /// </summary>
    public void BreathRsp(CSTeamBreathRsp rspData, bool isunusunal)
    {
        if (rspData == null)
        {
            FDebug.LogError("CSTeamBreathRsp is null in BreathRsp");
            return;
        }
        if (isunusunal)
        {
            if (FGlobalMiscData.Instance.ExitGameType == EExitGameType.ReturnPVPFriendTeamPanel)
            {
                if (teamMgr.ShouldReturnPVPFriendTeamPanel(true))
                {
                    FGlobalMiscData.Instance.ExitGameType = EExitGameType.PlayPVPAgain;
                }
            }
            else if (FGlobalMiscData.Instance.ExitGameType == EExitGameType.ReturnTeamPVEFriendTeamPanel)
            {
                if (teamMgr.ShouldReturnTeamPVEFriendTeamPanel(true))
                {
                    FGlobalMiscData.Instance.ExitGameType = EExitGameType.PlayTeamPVEAgain;
                }
            }
            teamMgr.ResetData();
            FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.EVENT_TEAMPVE_FRONT_PANEL_STATE, null, null);
            return;
        }
        // Normal heartbeat reply: network type and delay are copied for each of the first
        // iMemberCnt entries whose role is still in the member list, and unknown roles are
        // skipped.
        for (int i = 0; i < rspData.iMemberCnt; ++i)
        {
            TmpTeamMember member = teamMgr.GetTeamMemberByID(rspData.astMemberNetworkInfo[i].ullRoleId);
            if (member != null)
            {
                member.chNetworkType = rspData.astMemberNetworkInfo[i].chNetworkType;
                member.iNetworkDelay = rspData.astMemberNetworkInfo[i].iNetworkDelay;
            }
        }
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.EVENT_TEAMPVE_MEMBER_NETDELAY, null, null);
    }

    /// <summary>
    /// An inviter withdrew. It is removed from both teamMgr's and InviteMgr's lists, as in
    /// TeamPVEBeInviteRsp, though through RemoveInviterInfo rather than RemoveIviter.
    /// </summary>
    public void RemoveInviterNotify(CSRemoveInviteNotify notifyData)
    {
        if (notifyData == null)
        {
            FDebug.LogError("CSRemoveInviteNotify is null in RemoveInviterNotify");
            return;
        }
        teamMgr.RemoveInviterInfo(notifyData.ullInviterID);
        FPVPManger.Instance.InviteMgr.RemoveRoomInviter(notifyData.ullInviterID);
    }

    /// <summary>
    /// Requests a refresh without setting any payload fields; local data only changes when a
    /// refresh notify arrives.
    /// </summary>
    public void SendMemberRefresh()
    {
        CSTeamReq req = GetReqByOp((int)CSTEAM_OPTYPE.OP_MEMBERREFRESH_REQ);
        FNetMsgManager.Instance.SendMsgToServer((ushort)STYPE.STYPE_TEAM, req, null);
    }

    public void MemberRefreshRsp(CSTeamRefreshRsp rsp, int eno)
    {
        if (rsp == null)
        {
            FDebug.LogError("CSTeamRefreshRsp is null in FTeamPVENetDataMgr");
            return;
        }
    }

    /// <summary>
    /// The refreshed member entry is passed to teamMgr.RefreshMember as received.
    /// </summary>
    public void MemberReFreshNotify(CSTeamRefreshNotify notify)
    {
        if (notify == null)
        {
            FDebug.LogError("CSTeamRefeshNotify is null MemberReFreshNotify");
            return;
        }
        teamMgr.RefreshMember(notify.stTeamMember);
    }

    /// <summary>
    /// Changes the team's mode, map or difficulty. The request is skipped when teamMgr says the
    /// room type can't be switched to; map and difficulty default to 0.
    /// </summary>
    public void SendChangeTeamInfo(int roomType, int mapId = 0, int hardtype = 0, PVPMatchSubType subtype = PVPMatchSubType.MatchST_Normal)
    {
        if (!teamMgr.IsCanChangeToMode((RoomType)roomType))
        {
            return;
        }
        CSTeamReq req = GetReqByOp((int)CSTEAM_OPTYPE.OP_CHANGETEAM_REQ);
        CSTeamChangeReq data = req.stTeamDataReq.stTeamChangeReq;
        data.iRoomType = roomType;
        data.iMapID = mapId;
        data.iHardLevel = hardtype;
        data.iMatchSubType = (int)subtype;
        FNetMsgManager.Instance.SendMsgToServer((ushort)STYPE.STYPE_TEAM, req, null);
    }

    public void ChangeTeaminfoRsp(CSTeamChangeRsp changeRsp)
    {
    }

    /// <summary>
    /// Replaces teamInfo and the global room type from the notify. The member list is left as it
    /// is, and only the state-intro event fires.
    /// </summary>
    public void ChangeTeaminfoNotify(CSTeamChangeNotify changeNotify)
    {
        if (changeNotify == null)
        {
            FDebug.LogError("CSTeamChangeNotify is null in ChangeTeaminfoNotify FTeamPVENetDataMgr");
            return;
        }
        teamMgr.teamInfo = changeNotify.stTeamInfo;
        FPVPManger.Instance.roomType = (RoomType)teamMgr.teamInfo.iRoomType;
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.EVENT_TEAMPVE_UPDATESTATEINTRO, null, null);
    }

    /// <summary>
    /// Sends a join request, not a create request, built from a saved team's info: team, master,
    /// room, map and difficulty are reused, while the match subtype comes from FPVPManger. A
    /// failure lands in JoinPVETeamRsp, which resets the play-again info.
    /// </summary>
    public void SendAutoCreateTeam(TmpTeamInfo playAgainTeamInfo)
    {
        CSTeamReq req = GetReqByOp((int)CSTEAM_OPTYPE.OP_JOINTEAM_REQ);

        CSTeamJoinReq data = req.stTeamDataReq.stTeamJoinReq;
        data.ullTeamID = playAgainTeamInfo.ullTeamID;
        data.ullMasterID = playAgainTeamInfo.ullMasterID;
        data.iRoomType = playAgainTeamInfo.iRoomType;
        data.iMapID = playAgainTeamInfo.iMapID;
        data.iHardLevel = playAgainTeamInfo.iHardLevel;
        data.chNetworkType = (sbyte)Application.internetReachability;
        data.iNetworkDelay = FPVPManger.Instance.GetNetDelay();
        data.iArmerSchemeID = ArmorDataSource.Instance.GetCurArmorSchemeIndex();
        data.stArmerEquipScheme = ArmorDataSource.Instance.GetCurAromorSchemeToSrv();
        data.iMatchSubType = (int)FPVPManger.Instance.matchSubType;
        PlayListDetail playerWeaponInfo = StorageModule.Instance.GetPlayerWeaponTakenInfo(StorageModule.Instance.GetMainRoleGID());
        if (playerWeaponInfo != null)
        {
            data.iPlayListCount = 1;
            data.astPlayList[0] = playerWeaponInfo;


            data.iModelID = (uint)playerWeaponInfo.iModelID;
            data.iCarrerID = (uint)playerWeaponInfo.iCarrerID;
            data.iLookID = (uint)playerWeaponInfo.iLookID;

        }

        FNetMsgManager.Instance.SendMsgToServer((ushort)STYPE.STYPE_TEAM, req, null);
    }
    #endregion
}
