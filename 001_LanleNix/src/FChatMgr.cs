using System;
using System.Collections.Generic;
using System.Text;
using protocol;

/// <summary>
/// Chat: the record of every channel (and the copies the side panels show), the players heard
/// from, the private-chat partners, and the chat requests to the lobby server. Lines beyond
/// MAX_RECORD_CNT push the oldest out; a line on a channel not on screen counts as unread.
/// </summary>
public class FChatMgr
{
    public const int MAX_RECORD_CNT = 50;
    /// <summary>The horn item a world message costs.</summary>
    public const int HORN_ITEM_ID = 3181;
    /// <summary>The bits of the chat select request, one per channel (bit = 1 &lt;&lt; channel).</summary>
    public const int SELECT_ALL = -1;

    public bool chatSwitch = true;
    public ulong myPlayerId;
    public ulong privateChatId;
    public EChatChn curShowChn = EChatChn.All;
    /// <summary>Server time of the last room link sent; the room panels count their cool-down from it.</summary>
    public uint lastSendLinkTime;

    public Dictionary<EChatChn, FChatRecord> dicChatRecord = new Dictionary<EChatChn, FChatRecord>();
    /// <summary>The records the side panels (main page, team, rooms) show.</summary>
    public Dictionary<EChatChn, FChatRecord> dicExternalChats = new Dictionary<EChatChn, FChatRecord>();
    public Dictionary<ulong, FChatPlayer> dicChatPlayer = new Dictionary<ulong, FChatPlayer>();
    public Dictionary<ulong, FChatPlayer> dicPrivatePlayer = new Dictionary<ulong, FChatPlayer>();
    /// <summary>Private-chat partners, latest first.</summary>
    public List<ulong> listPrivatePlayer = new List<ulong>();

    private int mSelectFlag = SELECT_ALL;
    private int mMsgId;
    /// <summary>The lines sent and not yet answered, by message id: the private partner (0 for none) and the text.</summary>
    private readonly Dictionary<int, KeyValuePair<ulong, string>> mPending = new Dictionary<int, KeyValuePair<ulong, string>>();

    public void InstanceInit()
    {
        foreach (EChatChn chn in Enum.GetValues(typeof(EChatChn)))
        {
            if (!dicChatRecord.ContainsKey(chn))
            {
                dicChatRecord.Add(chn, new FChatRecord(MAX_RECORD_CNT));
            }
        }
        dicExternalChats[EChatChn.MainPanel] = dicChatRecord[EChatChn.MainPanel];
        dicExternalChats[EChatChn.TeamPanel] = dicChatRecord[EChatChn.TeamPanel];
        dicExternalChats[EChatChn.PveRoomPanel] = dicChatRecord[EChatChn.PveRoomPanel];
        dicExternalChats[EChatChn.PvpRoomPanel] = dicChatRecord[EChatChn.PvpRoomPanel];
        dicExternalChats[EChatChn.PvpTeamPanel] = dicChatRecord[EChatChn.PvpTeamPanel];

        if (FNetMsgManager.Instance != null)
        {
            FNetMsgManager.Instance.RegisterMsgHandler((ushort)MsgID.MSGID_CHAT_ZONE_RES, HandleChatZoneRes);
            FNetMsgManager.Instance.RegisterMsgHandler((ushort)MsgID.MSGID_CHAT_PRIVATE_RES, HandleChatPrivateRes);
            FNetMsgManager.Instance.RegisterMsgHandler((ushort)MsgID.MSGID_CHAT_GUILD_RES, HandleChatGuildRes);
            FNetMsgManager.Instance.RegisterMsgHandler((ushort)MsgID.MSGID_CHAT_SELECT_RES, HandleChatSelectRes);
            FNetMsgManager.Instance.RegisterMsgHandler((ushort)MsgID.MSGID_CHAT_SWITCH_RES, HandleChatSwitchRes);
            FNetMsgManager.Instance.RegisterMsgHandler((ushort)MsgID.MSGID_CHAT_MSG_NOTIFY, HandleChatMsgNotify);
            FNetMsgManager.Instance.RegisterMsgHandler((ushort)MsgID.MSGID_CHAT_REMOVE_USR_CHAT_MSG_NOTIFY, HandleRemoveUserChatNotify);
        }
    }

    /// <summary>A new role: every record and player is forgotten.</summary>
    public void refreshRoleEnterData(CSRoleEnterData data)
    {
        myPlayerId = (data != null) ? data.ullGID : 0;
        privateChatId = 0;
        foreach (FChatRecord record in dicChatRecord.Values)
        {
            record.Clear();
        }
        dicChatPlayer.Clear();
        dicPrivatePlayer.Clear();
        listPrivatePlayer.Clear();
        mPending.Clear();
    }

    /// <summary>
    /// Adds a line to a channel. Every line also goes to All, and room and team lines to their side
    /// panel's copy.
    /// </summary>
    public void AddChat(EChatChn chn, string text, ulong senderId, string senderName, sbyte gameVip = 0, sbyte platVip = 0,
        int titleID = 0, ulong reciverId = 0, string reciverName = null)
    {
        FChatInfo info = new FChatInfo();
        info.SetData(chn, text);
        if (senderId != 0 || senderName != null)
        {
            info.sender = GetPlayer(senderId, senderName, gameVip, platVip, titleID);
        }
        if (reciverId != 0)
        {
            info.reciver = GetPlayer(reciverId, reciverName, 0, 0, 0);
        }
        AddToRecord(chn, info);
        if (chn != EChatChn.All)
        {
            AddToRecord(EChatChn.All, info);
        }
        EChatChn panel = GetPanelChn(chn);
        if (panel != chn)
        {
            AddToRecord(panel, info);
        }
        if (chn == EChatChn.Private)
        {
            ulong partner = (senderId == myPlayerId) ? reciverId : senderId;
            AddPrivateChatPlayer(partner, (senderId == myPlayerId) ? reciverName : senderName);
            FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.Private_Chat_Event, null);
        }
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.CHAT_UPDATE_SHOW, chn);
    }

    /// <summary>Adds a red line from no one, such as a refusal, to a channel.</summary>
    public void AddErrTips(EChatChn chn, string text)
    {
        FChatInfo info = new FChatInfo();
        info.SetData(chn, text);
        AddToRecord(chn, info);
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.CHAT_UPDATE_SHOW, chn);
    }

    public void ClearRecord(EChatChn chn)
    {
        FChatRecord record;
        if (dicChatRecord.TryGetValue(chn, out record))
        {
            for (int i = 0; i < record.chats.Count; ++i)
            {
                Unquote(record.chats[i]);
            }
            record.Clear();
        }
    }

    /// <summary>Forgets the players no kept line refers to.</summary>
    public void ClearNoQuotePlayerInfo()
    {
        List<ulong> unused = new List<ulong>();
        foreach (KeyValuePair<ulong, FChatPlayer> pair in dicChatPlayer)
        {
            if (pair.Value.quoteCnt <= 0)
            {
                unused.Add(pair.Key);
            }
        }
        for (int i = 0; i < unused.Count; ++i)
        {
            dicChatPlayer.Remove(unused[i]);
        }
    }

    /// <summary>Puts a player first in the private-chat list.</summary>
    public void AddPrivateChatPlayer(ulong id, string name)
    {
        if (id == 0 || id == myPlayerId)
        {
            return;
        }
        FChatPlayer player;
        if (dicPrivatePlayer.TryGetValue(id, out player))
        {
            if (name != null)
            {
                player.name = name;
            }
        }
        else
        {
            dicPrivatePlayer.Add(id, new FChatPlayer(id, name));
        }
        listPrivatePlayer.Remove(id);
        listPrivatePlayer.Insert(0, id);
    }

    /// <summary>Whether the channel is on (the chat select flags); a closed channel shows nothing new.</summary>
    public bool CheckChatChnOpenState(EChatChn chn)
    {
        return (mSelectFlag & (1 << (int)chn)) != 0;
    }

    /// <summary>A world message costs a horn; without one the player is told so.</summary>
    public bool CheckIsHornEnough(EChatChn chn)
    {
        if (chn != EChatChn.World && chn != EChatChn.All)
        {
            return true;
        }
        if (StorageModule.Instance.GetItemCount(HORN_ITEM_ID) > 0)
        {
            return true;
        }
        AddErrTips(chn, FTableMgr.Instance.GetPopMsgStr(453));
        return false;
    }

    public string GetRoomLinkDesc(int roomType, int mapId)
    {
        string desc = ((RoomType)roomType).ToString();
        return (mapId > 0) ? desc + " " + mapId : desc;
    }

    /// <summary>Sends a message inviting to the player's room; the room panels start their cool-down.</summary>
    public void SendRoomLink(EChatChn chn, RoomType roomType, string text)
    {
        lastSendLinkTime = FGlobalPlayerData.Instance.NowServerTime;
        string line = "[" + GetRoomLinkDesc((int)roomType, 0) + "]" + (text ?? string.Empty);
        if (chn == EChatChn.Team)
        {
            HandleChatGuildReq(line);
        }
        else
        {
            HandleChatZoneReq(line);
        }
    }

    public void HandleChatZoneReq(string text)
    {
        CSChatZoneReq req = new CSChatZoneReq();
        req.iMsgId = Pend(0, text, req.stChatBody);
        FNetMsgManager.Instance.SendMsgToServer((ushort)MsgID.MSGID_CHAT_ZONE_REQ, req);
    }

    public void HandleChatPrivateReq(ulong targetId, string text)
    {
        CSChatPrivateReq req = new CSChatPrivateReq();
        req.ullRecverID = targetId;
        req.iMsgId = Pend(targetId, text, req.stChatBody);
        FNetMsgManager.Instance.SendMsgToServer((ushort)MsgID.MSGID_CHAT_PRIVATE_REQ, req);
    }

    public void HandleChatGuildReq(string text)
    {
        CSChatGuildReq req = new CSChatGuildReq();
        req.iMsgId = Pend(0, text, req.stChatBody);
        FNetMsgManager.Instance.SendMsgToServer((ushort)MsgID.MSGID_CHAT_GUILD_REQ, req);
    }

    /// <summary>Puts the text in the body and keeps it until the answer to the new message id.</summary>
    private int Pend(ulong targetId, string text, ChatBody body)
    {
        byte[] content = Encoding.UTF8.GetBytes(text ?? string.Empty);
        Array.Copy(content, body.szContent, Math.Min(content.Length, body.szContent.Length - 1));
        mPending[++mMsgId] = new KeyValuePair<ulong, string>(targetId, text);
        return mMsgId;
    }

    /// <summary>Turns a channel on or off.</summary>
    public void HandleChatSelectReq(EChatChn chn, bool isOpen)
    {
        int flag = isOpen ? (mSelectFlag | (1 << (int)chn)) : (mSelectFlag & ~(1 << (int)chn));
        CSChatSelectReq req = new CSChatSelectReq();
        req.iSwitchFlg = flag;
        FNetMsgManager.Instance.SendMsgToServer((ushort)MsgID.MSGID_CHAT_SELECT_REQ, req);
    }

    /// <summary>Asks whether chat is open at all.</summary>
    public void HandleChatSysSwitchReq()
    {
        FNetMsgManager.Instance.SendMsgToServer((ushort)MsgID.MSGID_CHAT_SWITCH_REQ, new CSChatSwitchReq());
    }

    private bool HandleChatZoneRes(ushort msgID, ref CSMsgBody pkg)
    {
        CSChatZoneRes rsp = pkg.stChatZoneRes;
        return rsp != null && OnChatRes(EChatChn.World, rsp.iMsgId, rsp.iEno);
    }

    private bool HandleChatPrivateRes(ushort msgID, ref CSMsgBody pkg)
    {
        CSChatPrivateRes rsp = pkg.stChatPrivateRes;
        return rsp != null && OnChatRes(EChatChn.Private, rsp.iMsgId, rsp.iEno);
    }

    private bool HandleChatGuildRes(ushort msgID, ref CSMsgBody pkg)
    {
        CSChatGuildRes rsp = pkg.stChatGuildRes;
        return rsp != null && OnChatRes(EChatChn.Team, rsp.iMsgId, rsp.iEno);
    }

    /// <summary>The answer to a line sent: refused, the reason goes to the channel; else the line is the player's own.</summary>
    private bool OnChatRes(EChatChn chn, int msgId, int eno)
    {
        KeyValuePair<ulong, string> sent;
        if (!mPending.TryGetValue(msgId, out sent))
        {
            return false;
        }
        mPending.Remove(msgId);
        if (eno != 0)
        {
            AddErrTips(chn, FTableMgr.Instance.GetPopMsgStr(eno));
            FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.CHAT_SEND_FAIL, null);
            return true;
        }
        FChatPlayer target = null;
        if (sent.Key != 0)
        {
            dicPrivatePlayer.TryGetValue(sent.Key, out target);
        }
        AddOwnChat(chn, sent.Value, sent.Key, target != null ? target.name : null);
        return true;
    }

    /// <summary>Another player's line, handed on by the server to the zone, the guild or this player alone.</summary>
    private bool HandleChatMsgNotify(ushort msgID, ref CSMsgBody pkg)
    {
        ChatMsgNotify notify = pkg.stChatMsgNotify;
        if (notify == null)
        {
            return false;
        }
        ChatMsg msg = notify.stChatMsg;
        EChatChn chn = notify.bChatType == (byte)ChatType.ChatType_Private ? EChatChn.Private
            : notify.bChatType == (byte)ChatType.ChatType_Guild ? EChatChn.Team : EChatChn.World;
        AddChat(chn, FTableMgr.BytesToString(ref msg.stChatBody.szContent), msg.ullSenderId, FTableMgr.BytesToString(ref msg.szSenderName),
            msg.chGameVip, msg.chPlatVip, msg.iTitleId, chn == EChatChn.Private ? myPlayerId : 0);
        return true;
    }

    private bool HandleChatSelectRes(ushort msgID, ref CSMsgBody pkg)
    {
        CSChatSelectRes rsp = pkg.stChatSelectRes;
        if (rsp == null || rsp.iEno != 0)
        {
            return false;
        }
        mSelectFlag = rsp.iSwitchFlg;
        return true;
    }

    private bool HandleChatSwitchRes(ushort msgID, ref CSMsgBody pkg)
    {
        CSChatSwitchRes rsp = pkg.stChatSwitchRes;
        if (rsp == null)
        {
            return false;
        }
        chatSwitch = rsp.bIsOpen != 0;
        return true;
    }

    /// <summary>A player's lines are taken out of every record (a ban, say).</summary>
    private bool HandleRemoveUserChatNotify(ushort msgID, ref CSMsgBody pkg)
    {
        CSChatRemoveUsrChatMsgNotify notify = pkg.stChatRemoveUsrChatMsgNotify;
        if (notify == null)
        {
            return false;
        }
        foreach (FChatRecord record in dicChatRecord.Values)
        {
            for (int i = record.chats.Count - 1; i >= 0; --i)
            {
                if (record.chats[i].sender != null && record.chats[i].sender.id == notify.ullRoleID)
                {
                    Unquote(record.chats[i]);
                    record.chats.RemoveAt(i);
                }
            }
        }
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.CHAT_UPDATE_SHOW, EChatChn.All);
        return true;
    }

    private void AddOwnChat(EChatChn chn, string text, ulong reciverId, string reciverName)
    {
        FGlobalPlayerData player = FGlobalPlayerData.Instance;
        AddChat(chn, text, myPlayerId, player != null ? player.PlayerName : null, 0, 0, 0, reciverId, reciverName);
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.CHAT_SEND_SUCCESS, chn);
    }

    private FChatPlayer GetPlayer(ulong id, string name, sbyte gameVip, sbyte platVip, int titleID)
    {
        FChatPlayer player;
        if (dicChatPlayer.TryGetValue(id, out player))
        {
            player.SetData(id, name ?? player.name, gameVip, platVip, titleID);
        }
        else
        {
            player = new FChatPlayer(id, name, gameVip, platVip, titleID);
            dicChatPlayer.Add(id, player);
        }
        return player;
    }

    private void AddToRecord(EChatChn chn, FChatInfo info)
    {
        FChatRecord record;
        if (!dicChatRecord.TryGetValue(chn, out record))
        {
            record = new FChatRecord(MAX_RECORD_CNT);
            dicChatRecord.Add(chn, record);
        }
        record.chats.Add(info);
        Quote(info);
        if (record.maxCnt > 0 && record.chats.Count > record.maxCnt)
        {
            Unquote(record.chats[0]);
            record.chats.RemoveAt(0);
            record.overCnt++;
        }
        if (chn != curShowChn)
        {
            record.unreadCnt++;
        }
    }

    private static void Quote(FChatInfo info)
    {
        if (info.sender != null) info.sender.quoteCnt++;
        if (info.reciver != null) info.reciver.quoteCnt++;
    }

    private static void Unquote(FChatInfo info)
    {
        if (info.sender != null) info.sender.quoteCnt--;
        if (info.reciver != null) info.reciver.quoteCnt--;
    }

    /// <summary>The side panel that shows a channel's lines; the channel itself when none does.</summary>
    private static EChatChn GetPanelChn(EChatChn chn)
    {
        switch (chn)
        {
            case EChatChn.World:
            case EChatChn.System:
                return EChatChn.MainPanel;
            case EChatChn.Team:
                return EChatChn.TeamPanel;
            case EChatChn.PveRoom:
                return EChatChn.PveRoomPanel;
            case EChatChn.PvpRoom:
                return EChatChn.PvpRoomPanel;
            case EChatChn.PvpTeam:
                return EChatChn.PvpTeamPanel;
            default:
                return chn;
        }
    }
}
