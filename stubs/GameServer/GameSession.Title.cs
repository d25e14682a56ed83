// Stands in for the game's server: the answers to titles (the list, wearing and taking one off, the seen flag), worked out from ResTitleCfg's rules and the role's account.
using System;
using System.Collections.Generic;
using protocol;
using tdrStruct;

public partial class GameSession
{
    private bool HandleTitleRequest(ushort msgID, CSMsgBody body, uint seq)
    {
        switch ((MsgID)msgID)
        {
            case MsgID.MSGID_TITLE_GET_LIST_REQ:
                HandleTitleList(seq);
                return true;
            case MsgID.MSGID_TITLE_EQUIP_REQ:
                HandleTitleEquip(body.stTitleEquipReq, seq);
                return true;
            case MsgID.MSGID_TITLE_SET_SHOW_FLAG_REQ:
                HandleTitleShowFlag(body.stTitleSetShowFlagReq, seq);
                return true;
        }
        return false;
    }

    /// <summary>
    /// A role's score in a title's ranking: the ladder Elo for the PVP ranking, the free-move Elo
    /// for the free-move ranking. This server keeps no score of the other rankings and takes no
    /// payment, so those titles go to no role (false).
    /// </summary>
    private static bool TitleScore(GuestAccount role, int titleType, out int score)
    {
        lock (role)
        {
            switch (titleType)
            {
                case tdrStructMacros.TITLE_TYPE_PVP_RANK:
                    score = role.Pvp.iEloValue;
                    return true;
                case tdrStructMacros.TITLE_TYPE_FREEMOVE_RANK:
                    score = role.Pvp.iFreeModeEloValue;
                    return true;
            }
        }
        score = 0;
        return false;
    }

    /// <summary>
    /// The titles whose rule the role meets now: its place in the title's ranking among this
    /// server's roles (one more than the roles scoring higher) is within the first iAmount, and
    /// its score is at least iParam1. Worked out before the account is locked, as it reads every
    /// role.
    /// </summary>
    private List<int> TitlesMet()
    {
        List<int> met = new List<int>();
        List<GuestAccount> roles = server.Roles();
        foreach (ResTitleCfg cfg in GameServer.Table<ResTitleCfg>("ResTitleCfg"))
        {
            int score;
            if (!TitleScore(account, cfg.iTitleType, out score) || score < cfg.iParam1)
            {
                continue;
            }
            int place = 1;
            foreach (GuestAccount role in roles)
            {
                int other;
                if (role != account && TitleScore(role, cfg.iTitleType, out other) && other > score)
                {
                    place++;
                }
            }
            if (place <= cfg.iAmount)
            {
                met.Add(cfg.iTitleID);
            }
        }
        return met;
    }

    /// <summary>
    /// Brings the role's titles up to the time (the caller holds the account's lock): a title past
    /// its expiry is dropped, worn or not; a title of the table whose rule the role meets and that
    /// it does not hold is given, unseen, for the record's iInterval seconds (for good when 0).
    /// </summary>
    private void RefreshTitles(List<int> met, uint now)
    {
        List<int> expired = new List<int>();
        foreach (TitleInfo title in account.Titles.Values)
        {
            if (title.dwExpireTime <= now)
            {
                expired.Add(title.iID);
            }
        }
        foreach (int id in expired)
        {
            account.Titles.Remove(id);
        }
        foreach (ResTitleCfg cfg in GameServer.Table<ResTitleCfg>("ResTitleCfg"))
        {
            if (met.Contains(cfg.iTitleID) && !account.Titles.ContainsKey(cfg.iTitleID))
            {
                TitleInfo title = new TitleInfo();
                title.iID = cfg.iTitleID;
                title.chState = protocolMacros.TITLE_STATE_HAVE_GOT;
                title.dwExpireTime = cfg.iInterval > 0 ? now + (uint)cfg.iInterval : uint.MaxValue;
                account.Titles.Add(title.iID, title);
            }
        }
    }

    private static void CopyTitle(TitleInfo from, TitleInfo to)
    {
        to.iID = from.iID;
        to.dwExpireTime = from.dwExpireTime;
        to.chState = from.chState;
        to.chHaveShow = from.chHaveShow;
    }

    /// <summary>
    /// Every title of the table, those the role holds with their expiry, state and seen flag, the
    /// others as not yet got.
    /// </summary>
    private void HandleTitleList(uint seq)
    {
        CSTitleGetListRsp rsp = new CSTitleGetListRsp();
        List<int> met = TitlesMet();
        lock (account)
        {
            RefreshTitles(met, GameServer.Now());
            foreach (ResTitleCfg cfg in GameServer.Table<ResTitleCfg>("ResTitleCfg"))
            {
                if (rsp.iTitleNum >= rsp.astTitles.Length)
                {
                    break;
                }
                TitleInfo entry = rsp.astTitles[rsp.iTitleNum++];
                TitleInfo held;
                if (account.Titles.TryGetValue(cfg.iTitleID, out held))
                {
                    CopyTitle(held, entry);
                }
                else
                {
                    entry.iID = cfg.iTitleID;
                    entry.chState = protocolMacros.TITLE_STATE_NOT_YET_GOT;
                }
            }
        }
        Send((ushort)MsgID.MSGID_TITLE_GET_LIST_RSP, seq, rsp);
    }

    /// <summary>
    /// Wears a title the role holds (id 0: takes off the one it wears); a title it does not hold is
    /// refused with TITLE_NOT_FOUND. Each title whose state changes is sent in a title notice.
    /// </summary>
    private void HandleTitleEquip(CSTitleEquipReq req, uint seq)
    {
        CSTitleEquipRsp rsp = new CSTitleEquipRsp();
        rsp.iID = req.iID;
        List<CSTitleNotify> notices = new List<CSTitleNotify>();
        List<int> met = TitlesMet();
        lock (account)
        {
            RefreshTitles(met, GameServer.Now());
            TitleInfo wear = null;
            if (req.iID != 0 && !account.Titles.TryGetValue(req.iID, out wear))
            {
                rsp.iEno = protocolMacros.TITLE_NOT_FOUND;
            }
            else
            {
                foreach (TitleInfo title in account.Titles.Values)
                {
                    sbyte state = (sbyte)(title == wear ? protocolMacros.TITLE_STATE_ON : protocolMacros.TITLE_STATE_HAVE_GOT);
                    if (title.chState != state)
                    {
                        title.chState = state;
                        CSTitleNotify notice = new CSTitleNotify();
                        CopyTitle(title, notice.stTitle);
                        notices.Add(notice);
                    }
                }
            }
        }
        server.Log("title equip " + req.iID + ": " + rsp.iEno);
        Send((ushort)MsgID.MSGID_TITLE_EQUIP_RSP, seq, rsp);
        foreach (CSTitleNotify notice in notices)
        {
            Send((ushort)MsgID.MSGID_TITLE_NOTIFY, 0, notice);
        }
    }

    /// <summary>
    /// Keeps whether the role has seen a title it holds; the next list carries it.
    /// </summary>
    private void HandleTitleShowFlag(CSTitleSetShowFlagReq req, uint seq)
    {
        CSTitleSetShowFlagRsp rsp = new CSTitleSetShowFlagRsp();
        rsp.iTitleId = req.iTitleId;
        rsp.chShowFlag = req.chShowFlag;
        lock (account)
        {
            TitleInfo title;
            if (account.Titles.TryGetValue(req.iTitleId, out title))
            {
                title.chHaveShow = req.chShowFlag;
            }
            else
            {
                rsp.iEno = protocolMacros.TITLE_NOT_FOUND;
            }
        }
        Send((ushort)MsgID.MSGID_TITLE_SET_SHOW_FLAG_RSP, seq, rsp);
    }
}
