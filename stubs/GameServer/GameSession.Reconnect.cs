// Stands in for the game's server: a role that signs in while its team PVE match is under way is told the match's room and url (the match-reconnect notice), and its answer -- back into the match, or out of it for good -- is taken.
using protocol;

public partial class GameSession
{
    /// <summary>
    /// The answer to the notice: going back needs nothing here (the player comes back on the
    /// match server); giving up leaves the match as a forfeit.
    /// </summary>
    private bool HandleReconnectRequest(ushort msgID, CSMsgBody body, uint seq)
    {
        if ((MsgID)msgID != MsgID.MsgID_RECONNECT_REQ || body.stReconnectReq.chOperation != (sbyte)ReconnectOpType.ReconnectOpType_MatchReconnect)
        {
            return false;
        }
        MatchRoom room = server.Match.RoomOf(account.RoleGID);
        if (room != null && room.IsTeamPVE && body.stReconnectReq.stReconnectDataReq.stMatchReconnectReq.chOperate == 0)
        {
            server.Match.Leave(room, account.RoleGID);
        }
        return true;
    }

    /// <summary>
    /// Sent after the login: the role's team PVE match it still plays in, if any.
    /// </summary>
    private void NotifyMatchReconnect()
    {
        MatchRoom room = server.Match.RoomOf(account.RoleGID);
        if (room == null || !room.IsTeamPVE || !server.Match.Playing(room, account.RoleGID))
        {
            return;
        }
        CSReconnectNotify notify = new CSReconnectNotify();
        notify.chOperation = (sbyte)ReconnectOpType.ReconnectOpType_MatchReconnectNotify;
        MatchRoomInfo info = ((CSMatchReconnectNotify)notify.stReconnectDataNotify.select(notify.chOperation)).stMatchRoomInfo;
        info.iRoomType = room.RoomType;
        info.ullRoomId = room.RoomID;
        info.szPvpUrl = CString(server.Match.Url, (int)MatchRoomInfo.LENGTH_szPvpUrl);
        Send((ushort)MsgID.MsgID_RECONNECT, 0, notify);
    }
}
