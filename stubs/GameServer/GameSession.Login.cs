// Stands in for the game's server: the answers to the login's own requests (settings, activities, switches, ...).
using System;
using System.Text;
using protocol;

public partial class GameSession
{
    /// <summary>
    /// What the login asks for besides the role: each answer is the account's state or the
    /// server's (its activities, GameServer.Activities), and this server runs no rules or bans,
    /// so those lists come back empty.
    /// </summary>
    private bool HandleLoginRequest(ushort msgID, CSMsgBody body, uint seq)
    {
        switch ((MsgID)msgID)
        {
            case MsgID.MSGID_USER_SETTING_QUERY_REQ:
                CSUsrSettingQueryRsp settings = new CSUsrSettingQueryRsp();
                lock (account)
                {
                    settings.stUsrQuerySetting = account.Settings;
                    Send((ushort)MsgID.MSGID_USER_SETTING_QUERY_RSP, seq, settings);
                }
                return true;
            case MsgID.MSGID_USER_SETTING_UPLOAD_REQ:
                lock (account)
                {
                    account.Settings = body.stUsrSettingUploadReq.stUsrUploadSetting;
                }
                Send((ushort)MsgID.MSGID_USER_SETTING_UPLOAD_RSP, seq, new CSUsrSettingUploadRsp());
                return true;
            case MsgID.MSGID_USER_SPECIAL_VERSION_REQ:
                // The client offers a special version when chNeedUpdate is 0; there is none here.
                CSUsrSpecialVersionRsp special = new CSUsrSpecialVersionRsp();
                special.chNeedUpdate = 1;
                special.iNewVersion = body.stUsrSpecialVersionReq.iClientVersion;
                Send((ushort)MsgID.MSGID_USER_SPECIAL_VERSION_RSP, seq, special);
                return true;
            case MsgID.MSGID_CLOUD_LOG_CFG_REQ:
                Send((ushort)MsgID.MSGID_CLOUD_LOG_CFG_RES, seq, new CSCloudLogCfgRes());
                return true;
            case MsgID.MSGID_CHAT_SWITCH_REQ:
                CSChatSwitchRes chat = new CSChatSwitchRes();
                chat.bIsOpen = 1;
                Send((ushort)MsgID.MSGID_CHAT_SWITCH_RES, seq, chat);
                return true;
            case MsgID.MSGID_PING_ADDR_REQ:
                CSPingAddrRes ping = new CSPingAddrRes();
                ping.szAddr = Encoding.UTF8.GetBytes(server.PingAddress);
                Send((ushort)MsgID.MSGID_PING_ADDR_RES, seq, ping);
                return true;
            case MsgID.MSGID_OFFLINEEVENT_REQ:
                HandleOfflineEvent(body.stOflnEvtReq, seq);
                return true;
            case MsgID.MSGID_NEWYEAR_ACTIVITY_REQ:
                CSNewyearActivityRsp newyear = new CSNewyearActivityRsp();
                if (body.stNewyearActivityReq.chOp != (sbyte)NewyearOp.NewyearOp_Cfg)
                {
                    newyear.iEno = protocolMacros.NEWYEARACTIVITY_OUTOFACTIVITY;
                }
                Send((ushort)MsgID.MSGID_NEWYEAR_ACTIVITY_RSP, seq, newyear);
                return true;
            case MsgID.MSGID_ACTIVITY_REQ:
                Send((ushort)MsgID.MSGID_ACTIVITY_RES, seq, ActivityList(body.stActivityReq));
                return true;
            case MsgID.MSGID_GET_PUNISH_RULE_REQ:
                Send((ushort)MsgID.MSGID_GET_PUNISH_RULE_RES, seq, new CSGetPunishRuleRes());
                return true;
            case MsgID.MSGID_GAME_FORBID_REQ:
                Send((ushort)MsgID.MSGID_GAME_FORBID_RES, seq, new CSGameForbidRes());
                return true;
            case MsgID.MSGID_OTHER_COMPOSE_DAILYLIMIT_REQ:
                Send((ushort)MsgID.MSGID_OTHER_COMPOSE_DAILYLIMIT_RSP, seq, new CSOtherComposeDailyLimitRsp());
                return true;
        }
        return false;
    }

    /// <summary>
    /// The role's offline events: listed with the unread count, handled (taken off the list),
    /// all set read, or those of one type deleted.
    /// </summary>
    private void HandleOfflineEvent(CSOflnEvtReq req, uint seq)
    {
        CSOflnEvtRes res = new CSOflnEvtRes();
        res.chOp = req.chOp;
        res.stDataRes.select(req.chOp);
        lock (account)
        {
            switch ((OflnEvtOp)req.chOp)
            {
                case OflnEvtOp.OflnEvtOp_Get:
                    CSOflnEvtGetRes list = res.stDataRes.stOflnEvtGetRes;
                    list.iEventListCount = Math.Min(account.OfflineEvents.Count, list.astEventList.Length);
                    account.OfflineEvents.CopyTo(account.OfflineEvents.Count - list.iEventListCount, list.astEventList, 0, list.iEventListCount);
                    list.iNotReadNum = account.NotReadEvents;
                    break;
                case OflnEvtOp.OflnEvtOp_Handle:
                    int id = req.stDataReq.stOflnEvtHandleReqData.iEventId;
                    if (account.OfflineEvents.RemoveAll(delegate(CSOfflineEvent e) { return e.iEventId == id; }) == 0)
                    {
                        res.iEno = protocolMacros.OFLNEVT_ERR_EVTNOTEXIST;
                    }
                    break;
                case OflnEvtOp.OflnEvtOp_SetRead:
                    account.NotReadEvents = 0;
                    break;
                case OflnEvtOp.OflnEvtOp_DelTypeEvt:
                    byte type = req.stDataReq.stOflnEvtDelTypeReq.bEventType;
                    account.OfflineEvents.RemoveAll(delegate(CSOfflineEvent e) { return e.bEventType == type; });
                    account.NotReadEvents = Math.Min(account.NotReadEvents, account.OfflineEvents.Count);
                    res.stDataRes.stOflnEvtDelTypeRes.bEventType = type;
                    break;
                default:
                    res.iEno = (int)ErrorCode.ERR_FAILED;
                    break;
            }
            Send((ushort)MsgID.MSGID_OFFLINEEVENT_RES, seq, res);
        }
    }
}
