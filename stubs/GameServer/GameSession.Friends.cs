// Stands in for the game's server: the month sign-in's extra awards and a role's detail as its friends see it, worked out from the request and the accounts.
using System;
using protocol;

public partial class GameSession
{
    private bool HandleFriendsRequest(ushort msgID, CSMsgBody body, uint seq)
    {
        switch ((MsgID)msgID)
        {
            case MsgID.MSGID_ROLE_ADDMONTHSIGING_REQ:
                ClaimMonthSignExtra(body.stRoleAddMonthSigingAwardReq, seq);
                return true;
            case MsgID.MSGID_FRIEND_REQ:
                return FriendDetail(body.stFriendReq, seq);
        }
        return false;
    }

    /// <summary>
    /// An extra award of this month's sign-in: its items once a month, when the role has signed in
    /// on as many days this month as it needs. The answer lists the awards taken this month.
    /// </summary>
    private void ClaimMonthSignExtra(CSRoleAddMonthSigingAwardReq req, uint seq)
    {
        CSRoleAddMonthSigingAwardRes res = new CSRoleAddMonthSigingAwardRes();
        res.chID = req.chID;
        DateTime today = GameServer.Today();
        CSUsrMonthSignCfgRsp cfg = GameServer.MonthSignConfig(today);
        MonthSignAwardExtraCfg extra = Array.Find(cfg.astMonthSignAwardExtraCfgs, delegate(MonthSignAwardExtraCfg e) { return e.iID != 0 && e.iID == req.chID; });
        lock (account)
        {
            // What the role keeps of the sign-in is this month's only once it signed in this month (GameSession.Task.cs).
            bool thisMonth = account.MonthSignMonth == new DateTime(today.Year, today.Month, 1, 0, 0, 0, DateTimeKind.Utc);
            if (extra == null)
            {
                res.iEno = protocolMacros.ROLE_OP_ERR_NO_IN_CFG;
            }
            else if (thisMonth && account.MonthSignExtras.Contains((uint)extra.iID))
            {
                res.iEno = protocolMacros.ROLE_OP_ERR_SIGINGED_RECEIVED;
            }
            else if (!thisMonth || account.MonthSignDays.Count < extra.iAddDay)
            {
                res.iEno = protocolMacros.ROLE_OP_ERR_NOT_ENOUGH_SIGING_DAY;
            }
            else
            {
                for (int i = 0; i < extra.iCount; i++)
                {
                    Give((int)extra.astItemInfo[i].dwResID, extra.astItemInfo[i].wNum);
                }
                account.MonthSignExtras.Add((uint)extra.iID);
            }
            if (thisMonth)
            {
                res.iCount = account.MonthSignExtras.Count;
                account.MonthSignExtras.CopyTo(res.IDList);
            }
        }
        Send((ushort)MsgID.MSGID_ROLE_ADDMONTHSIGING_RSP, seq, res);
    }

    /// <summary>
    /// A role's detail (friend op 7: from the friend list, chat or the rankings), for any role the
    /// server holds; a role id no player has is refused.
    /// </summary>
    private bool FriendDetail(CSFriendReq req, uint seq)
    {
        if (req.chOperation != (sbyte)FriendOpType.FriendOpType_FriendDetail)
        {
            return false;
        }
        CSFriendRes res = new CSFriendRes();
        res.chOperation = req.chOperation;
        FriendDetailRes detail = (FriendDetailRes)res.stFriendDataRes.select(req.chOperation);
        GuestAccount role = server.AccountOfRole(req.stFriendDataReq.stFriendDetailReq.ullFriendGid);
        if (role == null)
        {
            res.iEno = (int)FriendErrCode.FRIEND_ERR_NOTEXIT;
        }
        else
        {
            lock (role)
            {
                role.WriteDetail(detail);
            }
        }
        Send((ushort)MsgID.MSGID_FRIEND_RES, seq, res);
        return true;
    }
}
