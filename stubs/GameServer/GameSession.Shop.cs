// Stands in for the game's server: the answers to shop, VIP, recharge and lottery.
using System;
using System.Collections.Generic;
using protocol;
using tdrStruct;

/// <summary>
/// Goods, prices and lottery draws come from the shipped tables (shopCfg, itemDesc, the lottery
/// table, the VIP table); what is paid is taken from the account and what is bought or drawn is
/// given to it (Give), and the client learns of both by the money and item notices sent before the answer.
/// The server keeps no operations (IDIP) config and stocks no daily goods, so those lists come back
/// empty. Nothing is ever paid for real: the billing stand-in answers unpaid.
/// </summary>
public partial class GameSession
{
    private bool HandleShopRequest(ushort msgID, CSMsgBody body, uint seq)
    {
        switch ((MsgID)msgID)
        {
            case MsgID.MSGID_IDIP_SHOP_CFG_REQ:
                Send((ushort)MsgID.MSGID_IDIP_SHOP_CFG_RSP, seq, new CSIDIPShopCfgRsp());
                return true;
            case MsgID.MSGID_IDIP_SHOP_COUNT_LIMIT_CFG_REQ:
                Send((ushort)MsgID.MSGID_IDIP_SHOP_COUNT_LIMIT_CFG_RSP, seq, new CSIDIPShopCountLimitCfgRsp());
                return true;
            case MsgID.MSGID_IDIP_SHOP_TIPS_CFG_REQ:
                Send((ushort)MsgID.MSGID_IDIP_SHOP_TIPS_CFG_RSP, seq, new CSIDIPShopTipsCfgRsp());
                return true;
            case MsgID.MSGID_BUY_REQ:
                HandleBuy(body.stBuyReq, seq);
                return true;
            case MsgID.MSGID_QUERY_PVP_DAILY_INFO_REQ:
                CSPvpDailyShopCfgRsp daily = new CSPvpDailyShopCfgRsp();
                daily.iStoreType = body.stPvpDailyShopCfgReq.iStoreType;
                daily.stDailyPvpShop.dwLastUpdateTime = GameServer.Now();
                lock (account)
                {
                    account.DailyShopRefreshes.TryGetValue(daily.iStoreType, out daily.stDailyPvpShop.iDailyUpdateCount);
                }
                Send((ushort)MsgID.MSGID_QUERY_PVP_DAILY_INFO_RSP, seq, daily);
                return true;
            case MsgID.MSGID_UPDATE_PVP_DAILY_INFO_REQ:
                // No daily goods are stocked, so no refresh price is set: a refresh is only counted.
                CSPvpDailyShopCfgUpdateRsp refresh = new CSPvpDailyShopCfgUpdateRsp();
                refresh.iStoreType = body.stPvpDailyShopCfgUpdateReq.iStoreType;
                lock (account)
                {
                    account.DailyShopRefreshes.TryGetValue(refresh.iStoreType, out refresh.iDailyUpdateCount);
                    account.DailyShopRefreshes[refresh.iStoreType] = ++refresh.iDailyUpdateCount;
                }
                Send((ushort)MsgID.MSGID_UPDATE_PVP_DAILY_INFO_RSP, seq, refresh);
                return true;
            case MsgID.MSGID_USER_VIP_LEVEL_GIFTFLAG_REQ:
                CSUsrVipGiftFlagRsp flags = new CSUsrVipGiftFlagRsp();
                lock (account)
                {
                    flags.iVipLevel = VipLevel();
                    for (int level = 1; level <= flags.iVipLevel && level <= flags.szVipGiftStatus.Length; level++)
                    {
                        flags.szVipGiftStatus[level - 1] = (sbyte)(account.VipGiftsTaken.Contains(level) ? 1 : 0);
                    }
                }
                Send((ushort)MsgID.MSGID_USER_VIP_LEVEL_GIFTFLAG_RSP, seq, flags);
                return true;
            case MsgID.MSGID_USER_VIP_LEVEL_GET_GIFT_REQ:
                HandleVipGift(body.stUsrVipGiftGetReq.iVipLevel, seq);
                return true;
            case MsgID.MSGID_PAY_RELATED_REQ:
                HandlePayRelated(body.stPayRelatedReq, seq);
                return true;
            case MsgID.MSGID_LOTTERY_ROLE_INFO_REQ:
                SendLotteryRoleInfo(seq);
                return true;
            case MsgID.MSGID_LOTTERY_CFG_INFO_REQ:
                SendLotteryCfg(seq);
                return true;
            case MsgID.MSGID_LOTTERY_REQ:
                HandleLottery(body.stLotteryReq, seq);
                return true;
        }
        return false;
    }

    /// <summary>
    /// A buy of a shop table good: its price (in gold or diamonds, or in a ticket item) times the
    /// count is taken, its items times the count are given.
    /// </summary>
    private void HandleBuy(CSBuyReq req, uint seq)
    {
        CSBuyRes res = new CSBuyRes();
        res.chBuyType = req.chBuyType;
        res.iCommodityID = req.iCommodityID;
        res.iBuyNum = Math.Max(1, req.iBuyNum);
        ResShopCfg cfg = GameServer.Table<ResShopCfg>("ResShopCfg").Find(delegate(ResShopCfg c) { return c.iID == req.iCommodityID; });
        res.iStoreType = (cfg == null) ? 0 : cfg.chStoreType;
        lock (account)
        {
            if (cfg == null)
            {
                res.iEno = protocolMacros.BUY_OP_ERR_NO_IN_SHOP_CFG;
            }
            else if (cfg.chIsVIP != 0 && VipLevel() < cfg.chVIPLevelMin)
            {
                res.iEno = protocolMacros.BUY_OP_ERR_VIP_LEVEL_NO_MATCH;
            }
            else if (cfg.iPriceItemResID != 0)
            {
                res.iEno = Pay(0, 0, cfg.iPriceItemResID, cfg.iPriceItemNum * res.iBuyNum);
            }
            else if (cfg.chPriceType != req.chPriceType)
            {
                res.iEno = protocolMacros.BUY_OP_ERR_NOT_MATCH_CFG;
            }
            else
            {
                res.iEno = Pay(cfg.chPriceType, cfg.iPrice * res.iBuyNum, 0, 0);
            }
            if (res.iEno == 0)
            {
                int gold = account.Gold;
                for (int i = 0; i < cfg.iItemCount && i < cfg.astItems.Length; i++)
                {
                    Give(cfg.astItems[i].iResID, cfg.astItems[i].iNum * res.iBuyNum);
                }
                res.iGoldAdd = account.Gold - gold;
            }
        }
        Send((ushort)MsgID.MSGID_BUY_RES, seq, res);
    }

    /// <summary>
    /// Takes a price in gold or diamonds (PriceType) and in an item (the caller holds the
    /// account's lock); 0 when the account holds both, else the refusal's code and nothing is taken.
    /// </summary>
    private int Pay(int priceType, int price, int itemResID, int itemNum)
    {
        int held = account.ItemCount(itemResID);
        int money = (priceType == (int)PriceType.PRICE_TYPE_GOLD) ? account.Gold : (priceType == (int)PriceType.PRICE_TYPE_GEM) ? account.Diamond : -1;
        if (itemResID != 0 && held < itemNum)
        {
            return protocolMacros.BUY_OP_ERR_BUY_NO_ENOUGH_PAY_ITEM;
        }
        if (price > 0 && money < 0)
        {
            return protocolMacros.BUY_OP_ERR_INVALID_TYPE;
        }
        if (price > 0 && price > money)
        {
            return (priceType == (int)PriceType.PRICE_TYPE_GOLD) ? protocolMacros.BUY_OP_ERR_NO_ENOUGH_GOLD : protocolMacros.BUY_OP_ERR_NO_ENOUGH_GEM;
        }
        if (price > 0)
        {
            Give((priceType == (int)PriceType.PRICE_TYPE_GOLD) ? GameServer.GOLD_RESID : GameServer.DIAMOND_RESID, -price);
        }
        if (itemResID != 0)
        {
            Give(itemResID, -itemNum);
        }
        return 0;
    }

    /// <summary>The highest VIP table level whose diamonds the role has paid (the caller holds the account's lock).</summary>
    private int VipLevel()
    {
        int level = 0;
        foreach (ResVipCfg cfg in GameServer.Table<ResVipCfg>("ResVipCfg"))
        {
            if (cfg.iSaveGem <= account.SaveGem && cfg.iLevel > level)
            {
                level = cfg.iLevel;
            }
        }
        return level;
    }

    /// <summary>A VIP level's gift (the VIP table's gifts), once, for a level the role has reached.</summary>
    private void HandleVipGift(int level, uint seq)
    {
        CSUsrVipGiftGetRsp res = new CSUsrVipGiftGetRsp();
        ResVipCfg cfg = GameServer.Table<ResVipCfg>("ResVipCfg").Find(delegate(ResVipCfg c) { return c.iLevel == level; });
        lock (account)
        {
            if (cfg == null || level < 1 || level > VipLevel())
            {
                res.iErrNo = protocolMacros.BUY_OP_ERR_VIP_LEVEL_NO_MATCH;
            }
            else if (account.VipGiftsTaken.Contains(level))
            {
                res.iErrNo = protocolMacros.BUY_OP_ERR_BUY_COUNT_LIMIT;
            }
            else
            {
                account.VipGiftsTaken.Add(level);
                for (int i = 0; i < cfg.iGiftCount && i < cfg.astGifts.Length && i < res.astItemInfo.Length; i++)
                {
                    Give(cfg.astGifts[i].iResID, cfg.astGifts[i].iNum);
                    res.astItemInfo[res.iItemCount].dwResID = (uint)cfg.astGifts[i].iResID;
                    res.astItemInfo[res.iItemCount].dwRevID = (uint)cfg.astGifts[i].iRevID;
                    res.astItemInfo[res.iItemCount++].wNum = (ushort)cfg.astGifts[i].iNum;
                }
            }
        }
        Send((ushort)MsgID.MSGID_USER_VIP_LEVEL_GET_GIFT_RSP, seq, res);
    }

    /// <summary>
    /// Payment matters. Nothing is ever paid: a finished card purchase is refused, a diamond change
    /// notice answers with the diamonds the account holds, the rest is acknowledged.
    /// </summary>
    private void HandlePayRelated(CSPayRelatedReq req, uint seq)
    {
        CSPayRelatedRes res = new CSPayRelatedRes();
        res.bType = req.bType;
        res.stRespInfo.construct(req.bType);
        if (req.bType == (byte)Pay_Related_Type.PAY_RELATED_TYPE_CHARGE_INFO && req.stReqInfo.stCharge != null)
        {
            byte charge = req.stReqInfo.stCharge.bType;
            if (charge == protocolMacros.PAY_RELATED_CHARGE_TYPE_MONTHCARD_SUCC || charge == protocolMacros.PAY_RELATED_CHARGE_TYPE_WEEKCARD_SUCC
                || charge == protocolMacros.PAY_RELATED_CHARGE_TYPE_WEEK_MONTH_CARD_SUCC)
            {
                res.iErrNo = protocolMacros.BUY_OP_ERR_BUY_PAY_FAIL;
            }
            else
            {
                res.stRespInfo.stCharge = new PayChargeInfo();
                res.stRespInfo.stCharge.bType = charge;
                res.stRespInfo.stCharge.bReason = protocolMacros.PAY_RELATED_CHARGE_REASON_NA;
            }
        }
        else if (req.bType == (byte)Pay_Related_Type.PAY_RELATED_TYPE_NOTIFY_GEM_CHANGE)
        {
            lock (account)
            {
                Give(GameServer.DIAMOND_RESID, 0);
            }
        }
        Send((ushort)MsgID.MSGID_PAY_RELATED_RES, seq, res);
    }

    /// <summary>
    /// The lottery table: each record is one draw (iLotteryCount prizes, 1 or 10) of a lottery
    /// (iPrizePoolType, a LotteryTypeDef), for iCurrencyNum of iCurrencyType (PriceType) and
    /// iConsumItemNum of item iConsumItemID. A lottery's prizes are the items whose iLootId is its
    /// type. Lotteries are in the order of their first record, draws in table order.
    /// </summary>
    private static List<List<ResLotteryCfg>> Lotteries()
    {
        List<List<ResLotteryCfg>> lotteries = new List<List<ResLotteryCfg>>();
        foreach (ResLotteryCfg cfg in GameServer.Table<ResLotteryCfg>("ResLotteryCfg"))
        {
            List<ResLotteryCfg> draws = lotteries.Find(delegate(List<ResLotteryCfg> l) { return l[0].iPrizePoolType == cfg.iPrizePoolType; });
            if (draws == null && lotteries.Count < protocolMacros.MAX_LOTTERY_TYPE_NUM)
            {
                draws = new List<ResLotteryCfg>();
                lotteries.Add(draws);
            }
            if (draws != null && draws.Count < protocolMacros.MAX_LOTTERY_CLASS_NUM)
            {
                draws.Add(cfg);
            }
        }
        return lotteries;
    }

    private static int LotteryClass(ResLotteryCfg cfg)
    {
        return (int)(cfg.iLotteryCount > 1 ? LotteryClassDef.TEN : LotteryClassDef.ONE);
    }

    private static List<ResItemInfo> Prizes(int lotteryType)
    {
        return GameServer.Table<ResItemInfo>("ResItemInfo").FindAll(delegate(ResItemInfo item) { return item.iLootId == lotteryType; });
    }

    /// <summary>The role's draws of each lottery; no draw is free.</summary>
    private void SendLotteryRoleInfo(uint seq)
    {
        CSLotteryRoleInfoRsp res = new CSLotteryRoleInfoRsp();
        List<List<ResLotteryCfg>> lotteries = Lotteries();
        lock (account)
        {
            foreach (List<ResLotteryCfg> draws in lotteries)
            {
                LotteryTypeInfo type = res.stResultInfo.astLotteryTypeList[res.stResultInfo.iLotteryTypeNum++];
                type.iLotteryType = draws[0].iPrizePoolType;
                foreach (ResLotteryCfg cfg in draws)
                {
                    LotteryClassNodeInfo node = type.astLotteryClassList[type.iLotteryClassNum++];
                    node.iNodeClass = LotteryClass(cfg);
                    int count;
                    account.LotteryDraws.TryGetValue(cfg.iID, out count);
                    node.stNodeData.dwLotteryCount = (uint)count;
                    node.stNodeData.dwUpdateTime = GameServer.Now();
                }
            }
        }
        Send((ushort)MsgID.MSGID_LOTTERY_ROLE_INFO_RSP, seq, res);
    }

    /// <summary>Each lottery's draws with their prices, and its prizes.</summary>
    private void SendLotteryCfg(uint seq)
    {
        CSLotteryCfgInfoRsp res = new CSLotteryCfgInfoRsp();
        foreach (List<ResLotteryCfg> draws in Lotteries())
        {
            LotteryCfgInfo type = res.stResultInfo.astLotteryTypeList[res.stResultInfo.iLotteryTypeNum++];
            type.iLotteryType = draws[0].iPrizePoolType;
            foreach (ResLotteryCfg cfg in draws)
            {
                LotteryClassNode node = type.stLotteryClassList.astClassNode[type.stLotteryClassList.iLotteryClassNum++];
                node.iLotteryClass = LotteryClass(cfg);
                node.dwValue = (uint)cfg.iCurrencyNum;
            }
            foreach (ResItemInfo prize in Prizes(type.iLotteryType))
            {
                if (type.stLotteryGoods.iGoodsNum < type.stLotteryGoods.astNode.Length)
                {
                    GoodsNode goods = type.stLotteryGoods.astNode[type.stLotteryGoods.iGoodsNum++];
                    goods.iGoodsId = prize.iItemResId;
                    goods.iNum = 1;
                }
            }
        }
        Send((ushort)MsgID.MSGID_LOTTERY_CFG_INFO_RSP, seq, res);
    }

    /// <summary>A draw: its price is taken and each of its prizes is drawn from the lottery's items.</summary>
    private void HandleLottery(CSLotteryReq req, uint seq)
    {
        CSLotteryRsp res = new CSLotteryRsp();
        res.iLotteryFlag = (int)LotteryFlag.LOTTERY_DEFAULT;
        ResLotteryCfg cfg = GameServer.Table<ResLotteryCfg>("ResLotteryCfg").Find(delegate(ResLotteryCfg c) { return c.iPrizePoolType == req.iLotteryType && LotteryClass(c) == req.iLotteryClass; });
        List<ResItemInfo> prizes = (cfg == null) ? new List<ResItemInfo>() : Prizes(cfg.iPrizePoolType);
        lock (account)
        {
            if (cfg == null || prizes.Count == 0)
            {
                res.iEno = (int)LotteryResultCodeDef.LOTTERY_RES_CFG_ERR;
            }
            else
            {
                int paid = Pay(cfg.iCurrencyType, cfg.iCurrencyNum, cfg.iConsumItemID, cfg.iConsumItemNum);
                res.iEno = (paid == protocolMacros.BUY_OP_ERR_NO_ENOUGH_GEM) ? (int)LotteryResultCodeDef.LOTTERY_DIAMOND_ERR
                    : (paid != 0) ? (int)LotteryResultCodeDef.LOTTERY_GAME_CURRENCY_ERR : 0;
            }
            if (res.iEno == 0)
            {
                LotteryGoodsInfo won = res.stResultInfo.stLotteryGoods;
                for (int i = 0; i < cfg.iLotteryCount && won.iGoodsNum < won.astNode.Length; i++)
                {
                    ResItemInfo prize = prizes[Random.Shared.Next(prizes.Count)];
                    Give(prize.iItemResId, 1);
                    won.astNode[won.iGoodsNum].iGoodsId = prize.iItemResId;
                    won.astNode[won.iGoodsNum++].iNum = 1;
                }
                res.stResultInfo.iValue = cfg.iCurrencyNum;
                int count;
                account.LotteryDraws.TryGetValue(cfg.iID, out count);
                account.LotteryDraws[cfg.iID] = count + 1;
            }
        }
        Send((ushort)MsgID.MSGID_LOTTERY_RSP, seq, res);
    }
}
