// Stands in for the game's server: the rest of the storage and mercenary answers (selling, batch decompose, the exchange store, opening gift bags, the hand swap, mercenary slots and the one-click quality-up), worked out from the request, the role's account and the game's tables.
using System;
using System.Collections.Generic;
using protocol;
using tdrStruct;

public partial class GameSession
{
    /// <summary>What a mercenary sells for: its quality times this (FUIActorSellFrame shows the same).</summary>
    private const int LANSQUENET_SELL_GOLD_PER_QUALITY = 1000;

    private bool HandleStorageMoreRequest(ushort msgID, CSMsgBody body, uint seq)
    {
        switch ((MsgID)msgID)
        {
            case MsgID.MSGID_SELL_REQ:
                Sell(body.stSellReq, seq);
                return true;
            case MsgID.MSGID_BATCH_WEAPON_DECOMPOSE_REQ:
                BatchDecompose(body.stBatchWeaponDecomposeReq, seq);
                return true;
            case MsgID.MSGID_MAT_EXCHANGE_TABLE_REQ:
                ExchangeTable(body.stMatExchangeTableReq, seq);
                return true;
            case MsgID.MSGID_OTHER_COMPOSE_REQ:
                Exchange(body.stOtherComposeReq, seq);
                return true;
            case MsgID.MSGID_USE_ITEM_REQ:
                UseItem(body.stUseItemReq, seq);
                return true;
            case MsgID.MSGID_CHANGE_MAINHAND_OFFHAND_REQ:
                SwapHands(seq);
                return true;
            case MsgID.MSGID_LANSQUENET_LATTICE_UNLOCK_REQ:
                UnlockSlot(body.stLansquenetLatticeUnlockReq, seq);
                return true;
            case MsgID.MSGID_ONECLICK_UPGRADE_INFO_REQ:
                CSOneclickUpgradeInfoRsp info = new CSOneclickUpgradeInfoRsp();
                lock (account)
                {
                    info.iEno = OneClickCost(body.stOneclickUpgradeInfoReq.iTarget, info, new Dictionary<int, int>(), new List<LansquenetDetail>());
                }
                Send((ushort)MsgID.MSGID_ONECLICK_UPGRADE_INFO_RSP, seq, info);
                return true;
            case MsgID.MSGID_ONECLICK_UPGRADE_GRADE_REQ:
                OneClickUpgrade(body.stOneclickUpgradeGradeReq, seq);
                return true;
        }
        return false;
    }

    /// <summary>
    /// Refuses a request whose answer carries no code: the protocol's error answer names the
    /// request and the code (FErrorMsg shows the item codes it knows); the empty answer follows,
    /// as the client's request waiter waits for it.
    /// </summary>
    private void Refuse(MsgID request, int code, uint seq)
    {
        CSCodeRes res = new CSCodeRes();
        res.iMsgID = (int)request;
        res.iCode = code;
        server.Log(request + " refused: " + code);
        Send((ushort)MsgID.MSGID_CSCODE_RES, seq, res);
    }

    /// <summary>Tells the client a weapon (type 1) or mercenary (type 2) is gone.</summary>
    private void Destroyed(sbyte type, int gid)
    {
        CSDestroyNotify notify = new CSDestroyNotify();
        notify.iCount = 1;
        notify.astTargets[0].chType = type;
        notify.astTargets[0].iID = gid;
        Send((ushort)MsgID.MSGID_DESTROY_NOTIFY, 0, notify);
    }

    /// <summary>Whether a substitute mercenary position holds the mercenary or weapon.</summary>
    private bool InLansOpt(int gid)
    {
        return Array.Exists(account.LansOpt, delegate(LansBriefEx o) { return o.iLansID == gid || o.iWeaponID == gid; });
    }

    /// <summary>
    /// A sale: stacked items by resource id for their ResItemInfo price each; a weapon nobody holds
    /// for its item price and the gold its levels cost (FWeaponUtil.GetWeaponSalePrice); a
    /// mercenary in no slot and not locked for its quality times 1000. The answer is empty: the
    /// count, the gold and what went come by their notices, a refusal by the error answer.
    /// </summary>
    private void Sell(CSSellReq req, uint seq)
    {
        int code;
        lock (account)
        {
            switch ((SellOpType)req.chOpType)
            {
                case SellOpType.SELLOPTYPE_PROP:
                case SellOpType.SOLD_ITEM_OP_BY_RESID:
                    code = SellItem(req.iTarget, req.iCount);
                    break;
                case SellOpType.SELLOPTYPE_WEAPON:
                    code = SellWeapon(req.iTarget);
                    break;
                case SellOpType.SELLOPTYPE_LANSQUENET:
                    code = SellLansquenet(req.iTarget);
                    break;
                default:
                    code = (int)SellErrorReasonDef.ERR_SELL_UNKNOW_OPTYPE;
                    break;
            }
        }
        if (code != 0)
        {
            Refuse(MsgID.MSGID_SELL_REQ, code, seq);
        }
        Send((ushort)MsgID.MSGID_SELL_RES, seq, new CSSellRes());
    }

    private int SellItem(int resID, int count)
    {
        ResItemInfo info = ItemInfo(resID);
        if (count <= 0)
        {
            return (int)SellErrorReasonDef.ERR_SELL_INVALID_COUNT;
        }
        if (info == null)
        {
            return (int)SellErrorReasonDef.ERR_SELL_GET_ITEMINFO_CFG;
        }
        if (account.ItemCount(resID) < count)
        {
            return (int)SellErrorReasonDef.ERR_SELL_PROP_NOT_ENOUGH;
        }
        Give(resID, -count);
        Give(GameServer.GOLD_RESID, info.iPrice * count);
        return 0;
    }

    private int SellWeapon(int gid)
    {
        WeaponDetail weapon = account.Weapons.Find(delegate(WeaponDetail w) { return w.iId == gid; });
        if (weapon == null)
        {
            return (int)SellErrorReasonDef.ERR_SELL_WEAPON_NOT_EXIST;
        }
        if (weapon.chIsLock != 0 || weapon.dwExpireTime != 0 || Holds(gid) || InLansOpt(gid))
        {
            return (int)SellErrorReasonDef.ERR_SELL_WEAPON_DISABLE_SELL;
        }
        ResItemInfo info = ItemInfo(weapon.iResId);
        ResWeaponLevelUpCost cost = WeaponLevelCost(weapon.nLevel);
        account.Weapons.Remove(weapon);
        Destroyed(1, gid);
        Give(GameServer.GOLD_RESID, ((info == null) ? 0 : info.iPrice) + ((cost == null) ? 0 : cost.iAccumulationMoney));
        return 0;
    }

    private int SellLansquenet(int gid)
    {
        LansquenetDetail lans = account.Lansquenets.Find(delegate(LansquenetDetail l) { return l.iId == gid; });
        if (lans == null)
        {
            return (int)SellErrorReasonDef.ERR_SELL_LANSQUENET_NOT_EXIST;
        }
        if (lans.chIsLock != 0 || account.PlayList.Exists(delegate(PlayListDetail p) { return p.iRoleID == gid; }) || InLansOpt(gid))
        {
            return (int)SellErrorReasonDef.ERR_SELL_INVALID_OPERATION;
        }
        if (ItemInfo(lans.iResId) == null)
        {
            return (int)SellErrorReasonDef.ERR_SELL_GET_ITEMINFO_CFG;
        }
        account.Lansquenets.Remove(lans);
        Destroyed(2, gid);
        Give(GameServer.GOLD_RESID, lans.bQuality * LANSQUENET_SELL_GOLD_PER_QUALITY);
        return 0;
    }

    /// <summary>
    /// Weapons broken up at once: each a weapon nobody holds, not locked or leased, whose quality
    /// ResWeaponDecomposQuality lists; each costs its quality's gold and gives its raw materials,
    /// the base count and more for each part level (FWeaponUtil.HandleWeaponDecompos shows the same).
    /// All or none: one weapon that cannot go, or too little gold, refuses them all.
    /// </summary>
    private void BatchDecompose(CSBatchWeaponDecomposeReq req, uint seq)
    {
        CSBatchWeaponDecomposeRsp rsp = new CSBatchWeaponDecomposeRsp();
        lock (account)
        {
            List<WeaponDetail> chosen = new List<WeaponDetail>();
            SortedDictionary<int, int> back = new SortedDictionary<int, int>();
            int gold = 0;
            if (req.iTargetNum <= 0 || req.iTargetNum > protocolMacros.MAX_BATCH_DECOMPOSE_NUM)
            {
                rsp.iRetCode = protocolMacros.WEAPON_ERR_INVALID_COUNT;
            }
            for (int i = 0; rsp.iRetCode == 0 && i < req.iTargetNum; i++)
            {
                int gid = req.Targets[i];
                WeaponDetail weapon = account.Weapons.Find(delegate(WeaponDetail w) { return w.iId == gid; });
                ResWeaponDecomposQuality cfg = (weapon == null) ? null : GameServer.Table<ResWeaponDecomposQuality>("ResWeaponDecomposQuality").Find(delegate(ResWeaponDecomposQuality r) { return r.iQuality == weapon.bQuality; });
                if (weapon == null)
                {
                    rsp.iRetCode = protocolMacros.WEAPON_ERR_INVALID_TARGET;
                }
                else if (chosen.Contains(weapon))
                {
                    rsp.iRetCode = protocolMacros.WEAPON_ERR_CONSUME_DUP;
                }
                else if (weapon.chIsLock != 0)
                {
                    rsp.iRetCode = protocolMacros.WEAPON_ERR_HAVE_LOCK;
                }
                else if (Holds(gid) || InLansOpt(gid))
                {
                    rsp.iRetCode = protocolMacros.WEAPON_ERR_HAVE_INLIST;
                }
                else if (weapon.dwExpireTime != 0)
                {
                    rsp.iRetCode = protocolMacros.WEAPON_ERR_DECOMPOSE;
                }
                else if (cfg == null)
                {
                    rsp.iRetCode = protocolMacros.WEAPON_ERR_DECOMPOSE_CFG;
                }
                else
                {
                    int parts = 0;
                    foreach (ushort part in weapon.Part)
                    {
                        parts += part;
                    }
                    int count = cfg.stQualityWeaponDecompos.iRawMatRetBase + cfg.stQualityWeaponDecompos.iRawMatReAddtion * parts;
                    foreach (int raw in cfg.RawMatResIDS)
                    {
                        int sum;
                        back.TryGetValue(raw, out sum);
                        back[raw] = sum + count;
                    }
                    gold += cfg.stQualityWeaponDecompos.iGoldBase;
                    chosen.Add(weapon);
                }
            }
            if (rsp.iRetCode == 0 && gold > account.Gold)
            {
                rsp.iRetCode = protocolMacros.WEAPON_ERR_NO_ENOUGH_MONEY;
            }
            if (rsp.iRetCode == 0)
            {
                foreach (WeaponDetail weapon in chosen)
                {
                    account.Weapons.Remove(weapon);
                    rsp.Targets[rsp.iTargetNum++] = weapon.iId;
                }
                Give(GameServer.GOLD_RESID, -gold);
                foreach (KeyValuePair<int, int> raw in back)
                {
                    if (raw.Key != 0 && raw.Value > 0)
                    {
                        Give(raw.Key, raw.Value);
                    }
                }
            }
        }
        Send((ushort)MsgID.MSGID_BATCH_WEAPON_DECOMPOSE_RSP, seq, rsp);
    }

    private static List<ResRawMatExchange> ExchangeEntries()
    {
        return GameServer.Table<ResRawMatExchange>("ResRawMatExchange");
    }

    /// <summary>The exchange store's entries, as the shipped exchange table holds them.</summary>
    private void ExchangeTable(CSMatExchangeTableReq req, uint seq)
    {
        CSMatExchangeTableRsp rsp = new CSMatExchangeTableRsp();
        rsp.iUpdateTime = req.iUpdateTime;
        List<ResRawMatExchange> entries = ExchangeEntries();
        rsp.iCount = Math.Min(entries.Count, rsp.astExchangeEntry.Length);
        for (int i = 0; i < rsp.iCount; i++)
        {
            ResRawMatExchange from = entries[i];
            CSRawMatExchange to = rsp.astExchangeEntry[i];
            to.iExchangeResID = from.iExchangeResID;
            to.iExchangeRevID = from.iExchangeRevID;
            to.iTagID = from.iTagID;
            to.iCount = Math.Min(Math.Min(from.iCount, from.astExchangeDetail.Length), to.astExchangeDetail.Length);
            to.iDailyExchangeMaxCount = from.iDailyExchangeMaxCount;
            for (int j = 0; j < to.iCount; j++)
            {
                to.astExchangeDetail[j].iNeedRawCount = from.astExchangeDetail[j].iNeedRawCount;
                to.astExchangeDetail[j].iRawResID = from.astExchangeDetail[j].iRawResID;
            }
        }
        Send((ushort)MsgID.MSGID_MAT_EXCHANGE_TABLE_RSP, seq, rsp);
    }

    /// <summary>
    /// One exchange: the raw material the entry asks (one of its choices) is taken and one of its
    /// item given, up to the entry's exchanges a day. The shipped entries give stacked items.
    /// </summary>
    private void Exchange(CSOtherComposeReq req, uint seq)
    {
        CSOtherComposeRsp rsp = new CSOtherComposeRsp();
        rsp.iRawResID = req.iRawResID;
        rsp.iExchangeResID = req.iExchangeResID;
        lock (account)
        {
            ResRawMatExchange entry = ExchangeEntries().Find(delegate(ResRawMatExchange e) { return e.iExchangeResID == req.iExchangeResID; });
            ExchangeDetail detail = null;
            for (int i = 0; entry != null && i < entry.iCount && i < entry.astExchangeDetail.Length; i++)
            {
                if (entry.astExchangeDetail[i].iRawResID == req.iRawResID && req.iRawResID != 0)
                {
                    detail = entry.astExchangeDetail[i];
                }
            }
            int used = account.ExchangedToday(req.iExchangeResID);
            if (detail == null)
            {
                rsp.iRetCode = (int)ComposeWeaponError.ERROR_COMPOSE_WEAPON_RESID_CFG_NO_FIND;
            }
            else if (entry.iDailyExchangeMaxCount > 0 && used >= entry.iDailyExchangeMaxCount)
            {
                rsp.iRetCode = protocolMacros.WEAPON_ERR_DAILY_LIMIT_TIMES;
            }
            else if (account.ItemCount(req.iRawResID) < detail.iNeedRawCount)
            {
                rsp.iRetCode = (int)ComposeWeaponError.ERROR_COMPOSE_WEAPON_ITEM_NO_ENOUGH;
            }
            else
            {
                Give(req.iRawResID, -detail.iNeedRawCount);
                Give(req.iExchangeResID, 1);
                account.Exchanges[req.iExchangeResID] = ++used;
            }
            rsp.iUsedTime = used;
            rsp.iMaxUseTime = (entry == null) ? 0 : entry.iDailyExchangeMaxCount;
        }
        Send((ushort)MsgID.MSGID_OTHER_COMPOSE_RSP, seq, rsp);
    }

    /// <summary>
    /// Opens a held item that ResItemUseCfg lists (a gift bag): the item goes when its record says
    /// so, and the record's award items (gold, diamonds or stacked items) come in by their notices.
    /// </summary>
    private void UseItem(CSUseItemReq req, uint seq)
    {
        int code = 0;
        lock (account)
        {
            ResItemUseCfg cfg = GameServer.Table<ResItemUseCfg>("ResItemUseCfg").Find(delegate(ResItemUseCfg r) { return r.iItemResId == req.iResID; });
            if (account.ItemCount(req.iResID) <= 0)
            {
                code = (int)CSMSG_SUB_ITEM.USE_ITEM_NOT_EXIST;
            }
            else if (cfg == null)
            {
                code = (int)CSMSG_SUB_ITEM.USE_ITEM_NOT_VALID;
            }
            else
            {
                if (cfg.bDelete != 0)
                {
                    Give(req.iResID, -1);
                }
                for (int i = 0; i < cfg.iAwardCount && i < cfg.astAwardItems.Length; i++)
                {
                    Give(cfg.astAwardItems[i].iResID, cfg.astAwardItems[i].iNum);
                }
            }
        }
        if (code != 0)
        {
            Refuse(MsgID.MSGID_USE_ITEM_REQ, code, seq);
        }
        Send((ushort)MsgID.MSGID_USE_ITEM_RSP, seq, new CSUseItemRsp());
    }

    /// <summary>The main role's main and off hand change places; both must hold a weapon.</summary>
    private void SwapHands(uint seq)
    {
        CSChangeMainhandAndOffhandRsp rsp = new CSChangeMainhandAndOffhandRsp();
        lock (account)
        {
            PlayListDetail main = (account.PlayList.Count > 0) ? account.PlayList[0] : null;
            if (main == null || main.iMainHandID == 0 || main.iOffHandID == 0)
            {
                rsp.iEno = protocolMacros.ROLE_OP_ERR_INVALID_TARGET;
            }
            else
            {
                int hand = main.iMainHandID;
                main.iMainHandID = main.iOffHandID;
                main.iOffHandID = hand;
                rsp.iPlayListCount = account.PlayList.Count;
                account.PlayList.CopyTo(rsp.astPlayList);
            }
        }
        Send((ushort)MsgID.MSGID_CHANGE_MAINHAND_OFFHAND_RSP, seq, rsp);
    }

    /// <summary>
    /// Opens mercenary slot iReserve, the next one (the play list's length): its
    /// ResLansquenetLatticeUnlock row asks the main role's level or the VIP level, or else one of
    /// its item, which is taken. The new slot comes as a new play list entry.
    /// </summary>
    private void UnlockSlot(CSLansquenetLatticeUnlockReq req, uint seq)
    {
        CSLansquenetLatticeUnlockRsp rsp = new CSLansquenetLatticeUnlockRsp();
        CSAddPlayListRsp added = null;
        lock (account)
        {
            ResLansquenetLatticeUnlock row = GameServer.Table<ResLansquenetLatticeUnlock>("ResLansquenetLatticeUnlock").Find(delegate(ResLansquenetLatticeUnlock r) { return r.iID == req.iReserve; });
            bool reached = row != null && ((account.MainRole != null && account.MainRole.iLevel >= row.iUnlockLevel) || VipLevel() >= row.iUnlockVipLevel);
            int items = (row == null) ? 0 : Math.Max(1, row.iUnlockItemNum);
            if (row == null)
            {
                rsp.iEno = protocolMacros.ROLE_OP_ERR_NO_IN_CFG;
            }
            else if (req.iReserve != account.PlayList.Count)
            {
                rsp.iEno = protocolMacros.ROLE_OP_ERR_PLAY_LIST_INVALID_INDEX;
            }
            else if (!reached && (row.iUnlockItemId == 0 || account.ItemCount(row.iUnlockItemId) < items))
            {
                rsp.iEno = protocolMacros.ROLE_OP_ERR_CONSUME_ITEM_LESS;
            }
            else
            {
                if (!reached)
                {
                    Give(row.iUnlockItemId, -items);
                }
                account.PlayList.Add(new PlayListDetail());
                added = new CSAddPlayListRsp();
                added.iPlayListCount = account.PlayList.Count;
                account.PlayList.CopyTo(added.astPlayList);
            }
        }
        if (added != null)
        {
            Send((ushort)MsgID.MSGID_ADD_PLAY_LIST_RSP, 0, added);
        }
        Send((ushort)MsgID.MSGID_LANSQUENET_LATTICE_UNLOCK_RSP, seq, rsp);
    }

    /// <summary>
    /// What a mercenary's one-click quality-up takes, from its quality's ResLansquenetQuality row:
    /// iOneClickNeedExp of experience from the role's mercenary exp items (the smallest first; the
    /// smallest kind counts as the small card, the biggest as the big one),
    /// iOneClickNeedNum idle mercenaries of its kind within the row's eaten qualities (the lowest
    /// first), and the row's gold and diamonds. Fills the info answer (what is missing too), the
    /// items and mercenaries it would eat; 0, or the code that refuses it (the caller holds the
    /// account's lock).
    /// </summary>
    private int OneClickCost(int gid, CSOneclickUpgradeInfoRsp info, Dictionary<int, int> cards, List<LansquenetDetail> eaten)
    {
        LansquenetDetail lans = account.Lansquenets.Find(delegate(LansquenetDetail l) { return l.iId == gid; });
        ResLansquenetBase kind = (lans == null) ? null : GameServer.Table<ResLansquenetBase>("ResLansquenetBase").Find(delegate(ResLansquenetBase r) { return r.iID == lans.iResId; });
        ResLansquenetQuality quality = (lans == null) ? null : LansquenetQuality(lans.bQuality);
        if (lans == null)
        {
            return protocolMacros.ROLE_OP_ERR_LANS_INVALID;
        }
        if (kind == null || quality == null || lans.bQuality >= kind.iMaxQuality)
        {
            return protocolMacros.ROLE_OP_ERR_QUALITY_REACH_LIMIT;
        }
        List<ResItemInfo> kinds = GameServer.Table<ResItemInfo>("ResItemInfo").FindAll(delegate(ResItemInfo r) { return r.iType == ITEM_TYPE_CONSUME && r.iSubType == SUBTYPE_LANSQUENET_EXP && r.iExp > 0; });
        kinds.Sort(delegate(ResItemInfo a, ResItemInfo b) { return a.iExp.CompareTo(b.iExp); });
        int left = quality.iOneClickNeedExp;
        for (int i = 0; i < kinds.Count; i++)
        {
            int held = account.ItemCount(kinds[i].iItemResId);
            int take = Math.Min(held, (Math.Max(left, 0) + kinds[i].iExp - 1) / kinds[i].iExp);
            if (take > 0)
            {
                cards[kinds[i].iItemResId] = take;
                left -= take * kinds[i].iExp;
            }
            if (i == 0)
            {
                info.iSmallExpHaveNum = held;
            }
            else if (i == kinds.Count - 1)
            {
                info.iMaxExpHaveNum = held;
            }
            else
            {
                info.iMiddleExpHaveNum += held;
            }
        }
        if (left > 0 && kinds.Count == 0)
        {
            return protocolMacros.ROLE_OP_ERR_NOT_ENOUGH_EXP;
        }
        info.iNeedConsumExp = quality.iOneClickNeedExp;
        info.iNeedSmallExpNum = (left > 0) ? (left + kinds[0].iExp - 1) / kinds[0].iExp : 0;
        List<LansquenetDetail> idle = account.Lansquenets.FindAll(delegate(LansquenetDetail l)
        {
            return l != lans && l.iResId == lans.iResId && l.bQuality >= quality.iMinConsumGrade && l.bQuality <= quality.iMaxConsumGrade
                && !account.PlayList.Exists(delegate(PlayListDetail p) { return p.iRoleID == l.iId; }) && !InLansOpt(l.iId);
        });
        idle.Sort(delegate(LansquenetDetail a, LansquenetDetail b) { return a.bQuality.CompareTo(b.bQuality); });
        foreach (LansquenetDetail l in idle)
        {
            OneclickHaveLansquenet have = Array.Find(info.astHaveLansquenet, delegate(OneclickHaveLansquenet h) { return h.bNum > 0 && h.bQuality == l.bQuality; });
            if (have == null && info.wCount < info.astHaveLansquenet.Length)
            {
                have = info.astHaveLansquenet[info.wCount++];
                have.bQuality = l.bQuality;
            }
            if (have != null)
            {
                have.bNum++;
            }
            if (eaten.Count < quality.iOneClickNeedNum)
            {
                eaten.Add(l);
            }
        }
        info.stConsumLansCount.bQuality = (byte)quality.iMinConsumGrade;
        info.stConsumLansCount.bNum = (byte)quality.iOneClickNeedNum;
        info.stNeedLansquenet.bQuality = (byte)quality.iMinConsumGrade;
        info.stNeedLansquenet.bNum = (byte)(quality.iOneClickNeedNum - eaten.Count);
        info.iNeedGold = quality.iNeedGold;
        info.iNeedGem = quality.iNeedDiamond;
        return 0;
    }

    /// <summary>
    /// The one-click quality-up: what OneClickCost names is taken (missing exp items or mercenaries,
    /// gold or diamonds refuse it), the mercenary takes the next quality and the items' experience.
    /// </summary>
    private void OneClickUpgrade(CSOneclickUpgradeGradeReq req, uint seq)
    {
        CSOneclickUpgradeGradeRsp rsp = new CSOneclickUpgradeGradeRsp();
        rsp.iTarget = req.iTarget;
        lock (account)
        {
            CSOneclickUpgradeInfoRsp cost = new CSOneclickUpgradeInfoRsp();
            Dictionary<int, int> cards = new Dictionary<int, int>();
            List<LansquenetDetail> eaten = new List<LansquenetDetail>();
            rsp.iEno = OneClickCost(req.iTarget, cost, cards, eaten);
            if (rsp.iEno == 0 && cost.iNeedSmallExpNum > 0)
            {
                rsp.iEno = protocolMacros.ROLE_OP_ERR_NOT_ENOUGH_EXP;
            }
            else if (rsp.iEno == 0 && cost.stNeedLansquenet.bNum > 0)
            {
                rsp.iEno = protocolMacros.ROLE_OP_ERR_NOT_ENOUGH_LANS;
            }
            else if (rsp.iEno == 0 && cost.iNeedGold > account.Gold)
            {
                rsp.iEno = protocolMacros.ROLE_OP_ERR_NOT_ENOUGH_GOLD;
            }
            else if (rsp.iEno == 0 && cost.iNeedGem > account.Diamond)
            {
                rsp.iEno = protocolMacros.ROLE_OP_ERR_NOT_ENOUGH_GEM;
            }
            LansquenetDetail lans = account.Lansquenets.Find(delegate(LansquenetDetail l) { return l.iId == req.iTarget; });
            if (rsp.iEno == 0)
            {
                Give(GameServer.GOLD_RESID, -cost.iNeedGold);
                Give(GameServer.DIAMOND_RESID, -cost.iNeedGem);
                int exp = 0;
                foreach (KeyValuePair<int, int> card in cards)
                {
                    exp += ItemInfo(card.Key).iExp * card.Value;
                    Give(card.Key, -card.Value);
                }
                foreach (LansquenetDetail l in eaten)
                {
                    account.Lansquenets.Remove(l);
                    rsp.ConsumLanss[rsp.wCount++] = l.iId;
                }
                lans.bQuality++;
                AddLevelExp(lans, exp);
            }
            if (lans != null)
            {
                rsp.iExp = lans.iLevelExp;
                rsp.iGrade = lans.bQuality;
                rsp.iLevel = lans.wLevel;
            }
        }
        Send((ushort)MsgID.MSGID_ONECLICK_UPGRADE_GRADE_RSP, seq, rsp);
    }
}
