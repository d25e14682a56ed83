/*
 * Holds the client's picture of the shops: the shop table's goods merged with the operations
 * config, buy limits and tips the server sends, each store's daily goods and refresh costs, the
 * raw material exchange table, and the item use record. Awake binds one handler to each answer;
 * every handler replaces or updates one of the dictionaries below, and the getters build
 * FShopItemInfo lists from the table and those dictionaries on each call, so a list always
 * reflects the config last received. RefreshRoleEnterData clears what belongs to the role when it
 * enters. Requests go out through FNetMsgManager, and results reach the screens as events on
 * FGameRoot.rootEventDispatcher.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using protocol;
using tdrStruct;

/// <summary>
/// The shops: the shop table's goods with the operations config (IDIP) the server sends over
/// them, the buy limits, the daily shops of each store and their refreshes, the raw material
/// exchange, the item use record, and the buy, sell and lock requests.
/// </summary>
public class FBusinessMgr : MonoBehaviour
{
    /// <summary>
    /// Looked up through FGameRoot.Instance on every access; this class keeps no static reference
    /// to itself.
    /// </summary>
    public static FBusinessMgr Instance
    {
        get { return FGameRoot.Instance.businessMgr; }
    }

    /// <summary>Stores of the daily shops.</summary>
    private const int STORE_PVE = (int)StoreType.STORE_TYPE_PVE;
    /// <summary>
    /// Each store value is both the iStoreType sent in daily shop requests and the key of
    /// dailyLists and dailyRemain.
    /// </summary>
    private const int STORE_PVP = (int)StoreType.STORE_TYPE_PVP;
    private const int STORE_CHLG = (int)StoreType.STORE_TYPE_CHLG;
    private const int STORE_GUILD = (int)StoreType.STORE_TYPE_GUILD;

    /// <summary>Seconds between two exchange table requests.</summary>
    private const int EXCHANGE_UPDATE_INTERVAL = 300;

    /// <summary>
    /// Operations config per shop item ID, replaced wholesale by HandleIDIPCfgRsp; a good with no
    /// entry here counts as on the shelf in MakeItem.
    /// </summary>
    private Dictionary<int, ShopCfg> idipCfg = new Dictionary<int, ShopCfg>();
    /// <summary>
    /// Buy limit per shop item ID; HandleBuyRsp raises boughtCount only for goods found here.
    /// </summary>
    private Dictionary<int, int> countLimit = new Dictionary<int, int>();
    /// <summary>
    /// Bought so far per limited good: set by the count query answer, raised by buy answers,
    /// cleared when the role enters.
    /// </summary>
    private Dictionary<int, int> boughtCount = new Dictionary<int, int>();
    /// <summary>
    /// Tips per shop item ID, passed into each FShopItemInfo that MakeItem builds.
    /// </summary>
    private Dictionary<int, ShopTipsCfg> tipsCfg = new Dictionary<int, ShopTipsCfg>();
    /// <summary>
    /// Tips per BuyType value; a new one for the same type replaces the old.
    /// </summary>
    private Dictionary<int, ShopTipsCfg> shopTipsAD = new Dictionary<int, ShopTipsCfg>();
    /// <summary>
    /// A store's daily goods exist here only after a daily shop answer for that store has arrived.
    /// </summary>
    private Dictionary<int, List<FShopItemInfo>> dailyLists = new Dictionary<int, List<FShopItemInfo>>();
    /// <summary>
    /// Filled on demand by Remain, so a lookup through it never yields null.
    /// </summary>
    private Dictionary<int, FPVPDailyShopRemainInfo> dailyRemain = new Dictionary<int, FPVPDailyShopRemainInfo>();
    /// <summary>
    /// Today's use of each exchange, taken from compose answers.
    /// </summary>
    private Dictionary<int, CSItemComposeUsedTime> exchangeUsed = new Dictionary<int, CSItemComposeUsedTime>();
    /// <summary>
    /// Copied from the role enter data.
    /// </summary>
    private List<ItemUseNode> itemUse = new List<ItemUseNode>();
    /// <summary>
    /// Starts one interval in the past so the first time check passes even at start-up: 0 - (-300)
    /// = 300, which is not below 300.
    /// </summary>
    private float lastExchangeUpdate = -EXCHANGE_UPDATE_INTERVAL;
    /// <summary>
    /// Result of the last RefreshActPropBag.
    /// </summary>
    private bool actPropBagOpen = false;

    /// <summary>
    /// The last successful exchange table answer; null until one arrives, and its iUpdateTime goes
    /// back to the server with the next request.
    /// </summary>
    public CSMatExchangeTableRsp ExchangeStoreTableData = null;

    /// <summary>
    /// True once a daily shop answer for that store has been stored.
    /// </summary>
    public bool IsDownPVEDailyShop { get { return dailyLists.ContainsKey(STORE_PVE); } }
    public bool IsDownPVPDailyShop { get { return dailyLists.ContainsKey(STORE_PVP); } }
    public bool IsDownChlgDailyShop { get { return dailyLists.ContainsKey(STORE_CHLG); } }
    public bool IsDownGuildDailyShop { get { return dailyLists.ContainsKey(STORE_GUILD); } }

    /// <summary>
    /// Remain creates an empty record when none exists, so these never return null, but hold
    /// default values until the server answers.
    /// </summary>
    public FPVPDailyShopRemainInfo PVEDailyShopRemain { get { return Remain(STORE_PVE); } }
    public FPVPDailyShopRemainInfo PVPDailyShopRemain { get { return Remain(STORE_PVP); } }
    public FPVPDailyShopRemainInfo ClgDailyShopRemain { get { return Remain(STORE_CHLG); } }
    public FPVPDailyShopRemainInfo GuildDailyShopRemain { get { return Remain(STORE_GUILD); } }

    /// <summary>
    /// Handlers are registered only here, so FNetMsgManager must exist before this component wakes;
    /// otherwise none of the answers below reach this class.
    /// </summary>
    void Awake()
    {
        FNetMsgManager net = FNetMsgManager.Instance;
        if (net == null)
        {
            return;
        }
        // Each answer ID is bound to one handler; the matching requests are sent by the public
        // methods further down.
        net.RegisterMsgHandler((ushort)MsgID.MSGID_IDIP_SHOP_CFG_RSP, new HandlePackage(HandleIDIPCfgRsp));
        net.RegisterMsgHandler((ushort)MsgID.MSGID_IDIP_SHOP_COUNT_LIMIT_CFG_RSP, new HandlePackage(HandleCountLimitRsp));
        net.RegisterMsgHandler((ushort)MsgID.MSGID_IDIP_SHOP_COUNT_LIMIT_QUERY_RSP, new HandlePackage(HandleCountQueryRsp));
        net.RegisterMsgHandler((ushort)MsgID.MSGID_IDIP_SHOP_TIPS_CFG_RSP, new HandlePackage(HandleTipsCfgRsp));
        net.RegisterMsgHandler((ushort)MsgID.MSGID_BUY_RES, new HandlePackage(HandleBuyRsp));
        net.RegisterMsgHandler((ushort)MsgID.MSGID_QUERY_PVP_DAILY_INFO_RSP, new HandlePackage(HandleDailyShopRsp));
        net.RegisterMsgHandler((ushort)MsgID.MSGID_UPDATE_PVP_DAILY_INFO_RSP, new HandlePackage(HandleDailyRefreshRsp));
        net.RegisterMsgHandler((ushort)MsgID.MSGID_MAT_EXCHANGE_TABLE_RSP, new HandlePackage(HandleExchangeTableRsp));
        net.RegisterMsgHandler((ushort)MsgID.MSGID_OTHER_COMPOSE_RSP, new HandlePackage(HandleOtherComposeRsp));
        net.RegisterMsgHandler((ushort)MsgID.MSGID_BUY_PVE_TIMES_RES, new HandlePackage(HandleBuyPveTimesRsp));
    }

    /// <summary>
    /// Only role-bound state is cleared; the operations config, count limits, tips and exchange
    /// data are kept.
    /// </summary>
    public void RefreshRoleEnterData(CSRoleEnterData data)
    {
        boughtCount.Clear();
        dailyLists.Clear();
        dailyRemain.Clear();
        itemUse.Clear();
        // Bounded by both chNum and the array length, so a count larger than the array stops at
        // the array's end.
        if (data != null && data.stItemUseRecord != null && data.stItemUseRecord.astItemUse != null)
        {
            for (int i = 0; i < data.stItemUseRecord.chNum && i < data.stItemUseRecord.astItemUse.Length; i++)
            {
                itemUse.Add(data.stItemUseRecord.astItemUse[i]);
            }
        }
    }

    #region goods

    /// <summary>
    /// The item a good sells is the first entry of its item list when it has one; with iItemCount 0
    /// the good's own iID is looked up as an item res ID.
    /// </summary>
    private ResItemInfo ItemOf(ResShopCfg cfg)
    {
        int resID = (cfg.astItems != null && cfg.iItemCount > 0) ? cfg.astItems[0].iResID : cfg.iID;
        return FTableMgr.Instance.itemDescTable.FindRecord(resID);
    }

    private FShopItemInfo MakeItem(ResShopCfg cfg)
    {
        ShopCfg idip;
        idipCfg.TryGetValue(cfg.iID, out idip);
        ShopTipsCfg tips;
        tipsCfg.TryGetValue(cfg.iID, out tips);
        FShopItemInfo info = new FShopItemInfo(cfg, ItemOf(cfg), idip, tips);
        // With no operations record the good is on sale; with one, it must not be marked off-store
        // and the current time must fall inside its window.
        info.inShelf = (idip == null) || (idip.chIsOffStore == 0 && InTime(idip.dwTimeStart, idip.dwTimeEnd));
        info.isVIP = cfg.chIsVIP != 0;
        return info;
    }

    /// <summary>
    /// A bound of 0 means open, start is inclusive and end exclusive: with start 100 and end 200,
    /// 100 is inside and 200 is not.
    /// </summary>
    private static bool InTime(uint start, uint end)
    {
        // The local clock is converted to server time before comparing with the server's bounds.
        uint now = Utility.LocalTimeToServerTime(DateTime.Now);
        return (start == 0 || now >= start) && (end == 0 || now < end);
    }

    /// <summary>The goods of a shop type on the shelf, in the shop's order.</summary>
    /// <summary>The goods a sell source offers: its value is the shop type (BUY_GOLD: the gold shop).</summary>
    public List<FShopItemInfo> GetShopItemList(FSellSourceType source)
    {
        // The sell source's numeric value is taken as the shop type.
        return GetShopItemList((int)source);
    }

    /// <summary>
    /// Walks the whole table on each call, keeps goods of the shop type that are on the shelf, then
    /// orders them by iOrder.
    /// </summary>
    public List<FShopItemInfo> GetShopItemList(int shopType)
    {
        List<FShopItemInfo> list = new List<FShopItemInfo>();
        RecordTable<ResShopCfg> table = FTableMgr.Instance.shopCfg;
        // A missing table yields an empty list.
        for (int i = 0; table != null && i < table.Count; i++)
        {
            ResShopCfg cfg = table.GetRecord(i);
            if (cfg.chShopType != shopType)
            {
                continue;
            }
            FShopItemInfo info = MakeItem(cfg);
            if (info.inShelf)
            {
                list.Add(info);
            }
        }
        // List.Sort is not stable, so goods with equal iOrder may come back in any order.
        list.Sort(delegate(FShopItemInfo a, FShopItemInfo b) { return a.cfg.iOrder.CompareTo(b.cfg.iOrder); });
        return list;
    }

    /// <summary>
    /// Built even when the good is off the shelf; callers read inShelf to know whether it may be
    /// sold.
    /// </summary>
    public FShopItemInfo GetShopItem(int shopItemID)
    {
        ResShopCfg cfg = FTableMgr.Instance.shopCfg.FindRecord(shopItemID);
        return (cfg == null) ? null : MakeItem(cfg);
    }

    /// <summary>The goods of the new players' shop.</summary>
    public List<FShopItemInfo> GetNewerShopItemList()
    {
        // The gift package goods whose chGiftPackageType is non-zero.
        return GetShopItemList((int)ShopType.SHOP_TYPE_GIFT_PACKAGE).FindAll(delegate(FShopItemInfo i) { return i.cfg.chGiftPackageType != 0; });
    }

    /// <summary>The gift goods whose buy needs a cd-key ticket (bought for 0 with the ticket).</summary>
    public List<FShopItemInfo> GetCDGift()
    {
        return GetShopItemList((int)ShopType.SHOP_TYPE_GIFT_PACKAGE).FindAll(delegate(FShopItemInfo i) { return i.cfg.iPriceItemResID != 0; });
    }

    /// <summary>
    /// True when any good selling this item is on the shelf; builds an FShopItemInfo for each
    /// match, so the operations config is applied.
    /// </summary>
    public bool CheckIsInShelf(int itemResID)
    {
        RecordTable<ResShopCfg> table = FTableMgr.Instance.shopCfg;
        for (int i = 0; table != null && i < table.Count; i++)
        {
            ResShopCfg cfg = table.GetRecord(i);
            ResItemInfo res = ItemOf(cfg);
            if (res != null && res.iItemResId == itemResID && MakeItem(cfg).inShelf)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>Where a weapon of a quality tier stands on the weapon shelf; -1 when it is not sold.</summary>
    public int GetWeaponInShelfIndex(int weaponResID, int qualityTier)
    {
        // The index is a position in the sorted on-shelf list, so it shifts whenever goods come on
        // or go off the shelf.
        List<FShopItemInfo> list = GetShopItemList((int)ShopType.SHOP_TYPE_WEAPON);
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].res != null && list[i].res.iItemResId == weaponResID && list[i].res.iColor == qualityTier)
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>How many of a limited good the role has bought.</summary>
    public int GetShopCountLimitCurCount(int shopItemID)
    {
        // 0 for goods with no recorded buys.
        int count;
        return boughtCount.TryGetValue(shopItemID, out count) ? count : 0;
    }

    /// <summary>Whether the role's level and VIP level may buy a good; tips says why not.</summary>
    public bool CheckIsLevelAndVipEnable(ShopCfg idip, bool showTips = false)
    {
        // A good with no operations config has no level or VIP limit.
        if (idip == null)
        {
            return true;
        }
        // The level counts as 0 when the role manager or its level info is missing, so any minimum
        // level then refuses the buy.
        int level = (FRoleManager.Instance == null || FRoleManager.Instance.curLvInfo == null) ? 0 : FRoleManager.Instance.curLvInfo.lv;
        int vip = FGlobalPlayerData.Instance.VipLevel;
        // A bound of 0 or below is no bound: with min 10, max 0 and level 25 the level passes.
        bool levelOk = (idip.chBuyableMinLevel <= 0 || level >= idip.chBuyableMinLevel) && (idip.chBuyableMaxLevel <= 0 || level <= idip.chBuyableMaxLevel);
        // The VIP range applies only when chIsVIP is set; the minimum is inclusive and a maximum
        // of 0 or below is unbounded.
        bool vipOk = (idip.chIsVIP == 0) || (vip >= idip.chVIPLevelMin && (idip.chVIPLevelMax <= 0 || vip <= idip.chVIPLevelMax));
        if (showTips && !(levelOk && vipOk))
        {
            // The level is judged first: a level failure shows 400012, and 400013 is shown only
            // when the level passes but the VIP check fails.
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(levelOk ? 400013 : 400012), 2f, 0f, 0f);
        }
        return levelOk && vipOk;
    }

    /// <summary>The sprite of a currency; CS_LESS (1) the one shown when the player has too little.</summary>
    public string GetMoneyTypeName(int priceType, int status = 0)
    {
        // Gems and gold have fixed sprite names; any other price type is named by its number, so
        // type 5 gives "T_Icon_Money_5", and "T_Icon_Money_5_Less" with status 1.
        string name;
        switch (priceType)
        {
            case (int)PriceType.PRICE_TYPE_GEM:
                name = "T_Icon_Diamond_01";
                break;
            case (int)PriceType.PRICE_TYPE_GOLD:
                name = "T_Icon_Gold_01";
                break;
            default:
                name = "T_Icon_Money_" + priceType;
                break;
        }
        return (status == 1) ? name + "_Less" : name;
    }

    public void AddShopTipsAD(BuyType type, ShopTipsCfg tips)
    {
        // Keyed by the buy type's numeric value.
        shopTipsAD[(int)type] = tips;
    }

    public void RemoveShopTipsAD(BuyType type)
    {
        shopTipsAD.Remove((int)type);
    }

    /// <summary>Asks for the operations config every ten minutes while in the front end (goods come and go with it).</summary>
    public void StartShopItemStateTimer()
    {
        // Cancelling first keeps a second call from starting a second repeat.
        CancelInvoke("RefreshShopItemState");
        // The first request comes after 600 seconds, not at once.
        InvokeRepeating("RefreshShopItemState", 600f, 600f);
    }

    public void StopShopItemStateTimer()
    {
        CancelInvoke("RefreshShopItemState");
    }

    /// <summary>
    /// Invoked by name through InvokeRepeating, so renaming it stops the timer without any compile
    /// error.
    /// </summary>
    private void RefreshShopItemState()
    {
        HandleIDIPCfgReq();
    }

    #endregion

    #region daily shops

    /// <summary>
    /// Creates and stores an empty record for a store that has none yet.
    /// </summary>
    private FPVPDailyShopRemainInfo Remain(int store)
    {
        FPVPDailyShopRemainInfo info;
        if (!dailyRemain.TryGetValue(store, out info))
        {
            info = new FPVPDailyShopRemainInfo();
            dailyRemain[store] = info;
        }
        return info;
    }

    /// <summary>
    /// A store with no answer yet gets a fresh empty list that is not stored, so anything added to
    /// it is lost.
    /// </summary>
    private List<FShopItemInfo> Daily(int store)
    {
        List<FShopItemInfo> list;
        return dailyLists.TryGetValue(store, out list) ? list : new List<FShopItemInfo>();
    }

    public List<FShopItemInfo> GetPVEShopItemDailyList() { return Daily(STORE_PVE); }
    public List<FShopItemInfo> GetPVPShopItemDailyList() { return Daily(STORE_PVP); }
    public List<FShopItemInfo> GetChlgShopItemDailyList() { return Daily(STORE_CHLG); }
    public List<FShopItemInfo> GetGuildShopItemDailyList() { return Daily(STORE_GUILD); }

    /// <summary>The weekly goods of a store: the shop table's goods sold in that store.</summary>
    private List<FShopItemInfo> Weekly(int store)
    {
        // Filters on chStoreType, not chShopType, and keeps table order without sorting.
        List<FShopItemInfo> list = new List<FShopItemInfo>();
        RecordTable<ResShopCfg> table = FTableMgr.Instance.shopCfg;
        for (int i = 0; table != null && i < table.Count; i++)
        {
            ResShopCfg cfg = table.GetRecord(i);
            if (cfg.chStoreType == store)
            {
                FShopItemInfo info = MakeItem(cfg);
                if (info.inShelf)
                {
                    list.Add(info);
                }
            }
        }
        return list;
    }

    public List<FShopItemInfo> GetPVPShopItemNormalList() { return Weekly(STORE_PVP); }
    public List<FShopItemInfo> GetChlgShopItemNormalList() { return Weekly(STORE_CHLG); }
    public List<FShopItemInfo> GetGuildShopItemNormalList() { return Weekly(STORE_GUILD); }

    /// <summary>
    /// 0 until the store's daily answer arrives.
    /// </summary>
    public int GetPVEDailyRefreshTimes() { return Remain(STORE_PVE).refreshTimes; }
    public int GetPVPDailyRefreshTimes() { return Remain(STORE_PVP).refreshTimes; }
    public int GetCLGDailyRefreshTimes() { return Remain(STORE_CHLG).refreshTimes; }
    public int GetGuildDailyRefreshTimes() { return Remain(STORE_GUILD).refreshTimes; }

    /// <summary>Asks for a store's daily goods.</summary>
    public void HandQueryDailyShopInfoReq(int storeType)
    {
        CSPvpDailyShopCfgReq req = new CSPvpDailyShopCfgReq();
        req.iStoreType = storeType;
        FNetMsgManager.Instance.SendMsgToServer((ushort)MsgID.MSGID_QUERY_PVP_DAILY_INFO_REQ, req);
    }

    /// <summary>A store's daily goods and what a refresh of them costs.</summary>
    private bool HandleDailyShopRsp(ushort msgID, ref CSMsgBody pkg)
    {
        // On a missing answer or a non-zero iEno nothing changes and no event fires.
        CSPvpDailyShopCfgRsp rsp = pkg.stPvpDailyShopCfgRsp;
        if (rsp == null || rsp.iEno != 0)
        {
            return false;
        }
        DailyPvpShopInfo shop = rsp.stDailyPvpShop;
        List<FShopItemInfo> list = new List<FShopItemInfo>();
        // Bounded by both wCnt and the array length.
        for (int i = 0; shop.astDailyPvpShopItemList != null && i < shop.wCnt && i < shop.astDailyPvpShopItemList.Length; i++)
        {
            DailyPvpShopItemInfo item = shop.astDailyPvpShopItemList[i];
            // Daily goods are built from the server's item, with iResID1 as the item shown, and
            // are always on the shelf.
            FShopItemInfo info = new FShopItemInfo(item, FTableMgr.Instance.itemDescTable.FindRecord(item.iResID1));
            info.inShelf = true;
            list.Add(info);
        }
        // Replaces the store's whole list, which also makes its IsDown property true.
        dailyLists[rsp.iStoreType] = list;
        FPVPDailyShopRemainInfo remain = Remain(rsp.iStoreType);
        remain.dwLastUpdateTime = (int)shop.dwLastUpdateTime;
        remain.iUpdateCostGem = shop.iUpdateCostGem;
        remain.iUpdateCostPvpMoney = shop.iUpdateCostPvpMoney;
        remain.refreshTimes = shop.iDailyUpdateCount;
        remain.iUpdateCostMoneyType = shop.iUpdateCostMoneyType;
        remain.iUpdateCostMoneyValue = shop.iUpdateCostMoneyValue;
        // UpdateDailyShopInfo fires before QueryDailyShopInfo, and both after the list and costs
        // are stored.
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.UpdateDailyShopInfo);
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.QueryDailyShopInfo);
        return false;
    }

    /// <summary>Pays for new daily goods of a store; too little gold or diamonds for the price stops it here.</summary>
    public void HandleRefreshDailyShopReq(int price, int priceType, int storeType)
    {
        // Only gold and diamond prices are checked locally; any other price type is left for the
        // server to judge.
        if ((priceType == (int)PriceType.PRICE_TYPE_GOLD && !FGlobalPlayerData.Instance.CheckIsGoldEnough(price))
            || (priceType == (int)PriceType.PRICE_TYPE_GEM && !FGlobalPlayerData.Instance.CheckIsDiamondEnough(price)))
        {
            return;
        }
        CSPvpDailyShopCfgUpdateReq req = new CSPvpDailyShopCfgUpdateReq();
        req.iStoreType = storeType;
        // iType carries the price type chosen for the refresh.
        req.iType = priceType;
        FNetMsgManager.Instance.SendMsgToServer((ushort)MsgID.MSGID_UPDATE_PVP_DAILY_INFO_REQ, req);
    }

    private bool HandleDailyRefreshRsp(ushort msgID, ref CSMsgBody pkg)
    {
        CSPvpDailyShopCfgUpdateRsp rsp = pkg.stPvpDailyShopCfgUpdateRsp;
        if (rsp == null || rsp.iEno != 0)
        {
            return false;
        }
        // Only the refresh count comes back here; the new goods arrive with the query answer sent
        // next, and the screens learn of them through UpdateDailyShopInfo.
        Remain(rsp.iStoreType).refreshTimes = rsp.iDailyUpdateCount;
        HandQueryDailyShopInfoReq(rsp.iStoreType);
        return true;
    }

    #endregion

    #region buy, sell, lock

    /// <summary>Buys a good; false when the request could not go out.</summary>
    public bool HandleBuyReq(sbyte shopType, int shopItemID, int price, sbyte priceType, int num = 1, int ticketID = 0)
    {
        CSBuyReq req = new CSBuyReq();
        req.chBuyType = shopType;
        req.iCommodityID = shopItemID;
        req.chPriceType = priceType;
        // A buy with a ticket sends a price of 0.
        req.iPrice = (ticketID != 0) ? 0 : price;
        // A num below 1 is sent as 1.
        req.iBuyNum = Math.Max(1, num);
        // A SendMsgToServer result of 0 counts as sent.
        return FNetMsgManager.Instance.SendMsgToServer((ushort)MsgID.MSGID_BUY_REQ, req) == 0;
    }

    /// <summary>Buys a daily good of a store.</summary>
    public bool HandlePVPCLGBuyReq(int shopItemID, int price, int storeType, int priceType, int num)
    {
        // Both the store type and the price type are narrowed to sbyte, and the store type goes as
        // the buy type.
        return HandleBuyReq((sbyte)storeType, shopItemID, price, (sbyte)priceType, num);
    }

    public void HandleBuyPveTimesReq(int subLevelID)
    {
        CSBuyPveTimesReq req = new CSBuyPveTimesReq();
        req.iLevelId = subLevelID;
        FNetMsgManager.Instance.SendMsgToServer((ushort)MsgID.MSGID_BUY_PVE_TIMES_REQ, req);
    }

    /// <summary>
    /// The answer to a buy of a level's tries: the level's plays and today's buys as the server
    /// keeps them (the diamonds come by the money notice), or the refusal's tip.
    /// </summary>
    private bool HandleBuyPveTimesRsp(ushort msgID, ref CSMsgBody pkg)
    {
        CSBuyPveTimesRes rsp = pkg.stBuyPveTimesRes;
        if (rsp == null)
        {
            return false;
        }
        if (rsp.iEno != 0)
        {
            if (FTableMgr.Instance.GetPopMsgType(rsp.iEno) != POPMSG_TYPE.NONE)
            {
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(rsp.iEno), 2f, 0f, 0f);
            }
            return false;
        }
        FLevelMgr levels = FGameRoot.Instance.levelMgr;
        // The level's play count is set to the server's value.
        levels.SetLevelTimes(rsp.iLevelId, (short)rsp.iTimes);
        // Adds the difference between the server's reset count and the local one, so the local
        // count ends equal to the server's: local 1 and server 3 adds 2.
        levels.AddPveResetTimes(rsp.iLevelId, rsp.iResetTimes - levels.GetPveResetTimes(rsp.iLevelId));
        return false;
    }

    /// <summary>Buys stamina with gems: the first stamina good of the shop.</summary>
    public bool HandleBuyPower()
    {
        // The first stamina good in iOrder order; false when none is on the shelf.
        List<FShopItemInfo> list = GetShopItemList((int)ShopType.SHOP_TYPE_VIGOR);
        if (list.Count == 0)
        {
            return false;
        }
        return HandleBuyReq(list[0].cfg.chShopType, list[0].cfg.iID, list[0].cfg.iPrice, list[0].cfg.chPriceType);
    }

    /// <summary>Whether the player holds a sweep ticket.</summary>
    public bool CheckMopUpTicket()
    {
        // Only sweep goods on the shelf are checked, so a held ticket whose good is off the shelf
        // is not found.
        List<FShopItemInfo> list = GetShopItemList((int)ShopType.SHOP_TYPE_SKIP_CHLG);
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].res != null && StorageModule.Instance.GetItemCount(list[i].res.iItemResId) > 0)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// The answer to a buy. The server sends the new money and item counts before it; here the
    /// screens learn of the bought good and its count (BuySucceed), or of the refusal's code (BuyError).
    /// </summary>
    private bool HandleBuyRsp(ushort msgID, ref CSMsgBody pkg)
    {
        CSBuyRes rsp = pkg.stBuyRes;
        if (rsp == null)
        {
            return false;
        }
        if (rsp.iEno != 0)
        {
            // Only codes that have a pop message type get a tip; BuyError fires in either case.
            if (FTableMgr.Instance.GetPopMsgType(rsp.iEno) != POPMSG_TYPE.NONE)
            {
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(rsp.iEno), 2f, 0f, 0f);
            }
            FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.BuyError, rsp.iEno);
            return false;
        }
        FShopItemInfo bought = null;
        // Raised only for goods with a buy limit, by the bought number of at least 1: 2 bought
        // before and 3 now gives 5.
        if (countLimit.ContainsKey(rsp.iCommodityID))
        {
            boughtCount[rsp.iCommodityID] = GetShopCountLimitCurCount(rsp.iCommodityID) + Math.Max(1, rsp.iBuyNum);
        }
        // Every store's list is searched; a commodity found in several stores is raised in each,
        // and bought keeps the last one found.
        foreach (List<FShopItemInfo> list in dailyLists.Values)
        {
            FShopItemInfo item = list.Find(delegate(FShopItemInfo i) { return i.dailyCfg != null && i.dailyCfg.iID == rsp.iCommodityID; });
            if (item != null)
            {
                item.dailyCfg.iBuyCount += Math.Max(1, rsp.iBuyNum);
                bought = item;
            }
        }
        // A gold buy also fires FED_RspBuyGold with the whole answer, before BuySucceed.
        if (rsp.chBuyType == (sbyte)ShopType.SHOP_TYPE_GOLD)
        {
            FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.FED_RspBuyGold, rsp);
        }
        // Falls back to the table's good when no daily good matched; that is null when the ID is
        // not in the shop table.
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.BuySucceed, bought ?? GetShopItem(rsp.iCommodityID), Math.Max(1, rsp.iBuyNum));
        return false;
    }

    /// <summary>Sells count of an item (by the sell kind); the storage changes when the server answers.</summary>
    public void SoldItem(SellOpType opType, int target, int count)
    {
        CSSellReq req = new CSSellReq();
        req.chOpType = (sbyte)opType;
        req.iTarget = target;
        req.iCount = count;
        FNetMsgManager.Instance.SendMsgToServer((ushort)MsgID.MSGID_SELL_REQ, req);
    }

    public void SoldWeapons(List<int> weaponGIDs)
    {
        if (weaponGIDs == null)
        {
            return;
        }
        // One sell request per weapon, each with a count of 1.
        for (int i = 0; i < weaponGIDs.Count; i++)
        {
            SoldItem(SellOpType.SELLOPTYPE_WEAPON, weaponGIDs[i], 1);
        }
    }

    /// <summary>
    /// Shared by the lock and unlock requests; the password goes as bytes through
    /// FTableMgr.StringToBytes.
    /// </summary>
    private void LockReq(MsgID msgID, int target, string passwd)
    {
        CSWeaponLockReq req = new CSWeaponLockReq();
        req.iTarget = target;
        req.szPasswd = FTableMgr.StringToBytes(passwd);
        FNetMsgManager.Instance.SendMsgToServer((ushort)msgID, req);
    }

    public void HandleLockActor(int lansquenetGID)
    {
        // A lock sends an empty password.
        LockReq(MsgID.MSGID_LANSQUENET_LOCK_REQ, lansquenetGID, string.Empty);
    }

    public void HandleUnLockActor(int lansquenetGID, string passwd)
    {
        LockReq(MsgID.MSGID_LANSQUENET_UNLOCK_REQ, lansquenetGID, passwd);
    }

    public void HandleUnLockWeapon(int weaponGID, string passwd)
    {
        LockReq(MsgID.MSGID_WEAPON_UNLOCK_REQ, weaponGID, passwd);
    }

    #endregion

    #region operations config (IDIP)

    public void HandleIDIPCfgReq()
    {
        // The three answers arrive separately and each replaces only its own dictionary, so
        // between them goods may mix old and new config.
        FNetMsgManager.Instance.SendMsgToServer((ushort)MsgID.MSGID_IDIP_SHOP_CFG_REQ, new CSIDIPShopCfgReq());
        FNetMsgManager.Instance.SendMsgToServer((ushort)MsgID.MSGID_IDIP_SHOP_COUNT_LIMIT_CFG_REQ, new CSIDIPShopCountLimitCfgReq());
        FNetMsgManager.Instance.SendMsgToServer((ushort)MsgID.MSGID_IDIP_SHOP_TIPS_CFG_REQ, new CSIDIPShopTipsCfgReq());
    }

    private bool HandleIDIPCfgRsp(ushort msgID, ref CSMsgBody pkg)
    {
        CSIDIPShopCfgRsp rsp = pkg.stIDIPShopCfgRsp;
        if (rsp == null || rsp.iEno != 0)
        {
            return false;
        }
        // Cleared before filling: a good missing from the answer loses its config and counts as on
        // the shelf again.
        idipCfg.Clear();
        for (int i = 0; rsp.astShopCfgList != null && i < rsp.iNum && i < rsp.astShopCfgList.Length; i++)
        {
            // When an ID comes twice, the later record wins.
            idipCfg[rsp.astShopCfgList[i].iID] = rsp.astShopCfgList[i];
        }
        return false;
    }

    private bool HandleCountLimitRsp(ushort msgID, ref CSMsgBody pkg)
    {
        CSIDIPShopCountLimitCfgRsp rsp = pkg.stIDIPShopCountLimitCfgRsp;
        if (rsp == null || rsp.iEno != 0)
        {
            return false;
        }
        countLimit.Clear();
        for (int i = 0; rsp.astShopCountLimitList != null && i < rsp.iNum && i < rsp.astShopCountLimitList.Length; i++)
        {
            // The stored value is the good's buy limit.
            countLimit[rsp.astShopCountLimitList[i].iID] = rsp.astShopCountLimitList[i].iNum;
        }
        return false;
    }

    private bool HandleCountQueryRsp(ushort msgID, ref CSMsgBody pkg)
    {
        CSQueryShopCountLimitRsp rsp = pkg.stQueryShopCountLimitRsp;
        if (rsp == null || rsp.iEno != 0)
        {
            return false;
        }
        // Sets the count rather than adding, overriding what local buys had counted.
        boughtCount[rsp.iID] = rsp.iNum;
        return false;
    }

    private bool HandleTipsCfgRsp(ushort msgID, ref CSMsgBody pkg)
    {
        CSIDIPShopTipsCfgRsp rsp = pkg.stIDIPShopTipsCfgRsp;
        if (rsp == null || rsp.iEno != 0)
        {
            return false;
        }
        tipsCfg.Clear();
        for (int i = 0; rsp.astShopTipsCfgList != null && i < rsp.iNum && i < rsp.astShopTipsCfgList.Length; i++)
        {
            // Keyed by the tip's shop item ID.
            tipsCfg[rsp.astShopTipsCfgList[i].iShopItemID] = rsp.astShopTipsCfgList[i];
        }
        return false;
    }

    #endregion

    #region item use, act bag

    public ItemUseNode GetItemUse(int itemResID)
    {
        // The first record whose dwResID equals the item; null when there is none.
        return itemUse.Find(delegate(ItemUseNode n) { return n.dwResID == (uint)itemResID; });
    }

    /// <summary>Opens an activity prop bag (uses the item).</summary>
    public void HandleActPropBagUseReq(int itemResID)
    {
        CSUseItemReq req = new CSUseItemReq();
        req.iResID = itemResID;
        FNetMsgManager.Instance.SendMsgToServer((ushort)MsgID.MSGID_USE_ITEM_REQ, req);
    }

    /// <summary>The activity prop bag is open while the player holds a bag the shop sells.</summary>
    public void RefreshActPropBag(object param)
    {
        // Recomputed from false on every call, so a bag no longer held closes it.
        actPropBagOpen = false;
        List<FShopItemInfo> bags = GetShopItemList((int)ShopType.SHOP_TYPE_GIFT_PACKAGE);
        for (int i = 0; i < bags.Count; i++)
        {
            if (bags[i].res != null && StorageModule.Instance.GetItemCount(bags[i].res.iItemResId) > 0)
            {
                actPropBagOpen = true;
            }
        }
    }

    public bool CheckActBagOpen()
    {
        return actPropBagOpen;
    }

    #endregion

    #region raw material exchange

    public bool IsCanUpdateExchangeStoreData()
    {
        // True when no table is held yet or 300 seconds have passed since the last request was
        // sent.
        return ExchangeStoreTableData == null || Time.realtimeSinceStartup - lastExchangeUpdate >= EXCHANGE_UPDATE_INTERVAL;
    }

    /// <summary>Asks for the exchange table (force: even when it was asked for lately).</summary>
    public void UpdateExchangeStoreData(bool force)
    {
        if (!force && !IsCanUpdateExchangeStoreData())
        {
            return;
        }
        // Stamped when the request is sent, so even an answer that fails blocks the next unforced
        // request for 300 seconds.
        lastExchangeUpdate = Time.realtimeSinceStartup;
        CSMatExchangeTableReq req = new CSMatExchangeTableReq();
        // Sends the held table's iUpdateTime, or 0 when none is held.
        req.iUpdateTime = (ExchangeStoreTableData == null) ? 0 : ExchangeStoreTableData.iUpdateTime;
        FNetMsgManager.Instance.SendMsgToServer((ushort)MsgID.MSGID_MAT_EXCHANGE_TABLE_REQ, req);
    }

    public CSRawMatExchange GetExchangeMatInfo(int exchangeResID)
    {
        if (ExchangeStoreTableData == null || ExchangeStoreTableData.astExchangeEntry == null)
        {
            return null;
        }
        // Bounded by both iCount and the array length; null when no entry matches.
        for (int i = 0; i < ExchangeStoreTableData.iCount && i < ExchangeStoreTableData.astExchangeEntry.Length; i++)
        {
            if (ExchangeStoreTableData.astExchangeEntry[i].iExchangeResID == exchangeResID)
            {
                return ExchangeStoreTableData.astExchangeEntry[i];
            }
        }
        return null;
    }

    public CSItemComposeUsedTime GetOntherExchangeDailyInfo(int exchangeResID)
    {
        CSItemComposeUsedTime used;
        // null until a compose answer for that exchange has arrived.
        exchangeUsed.TryGetValue(exchangeResID, out used);
        return used;
    }

    private bool HandleExchangeTableRsp(ushort msgID, ref CSMsgBody pkg)
    {
        CSMatExchangeTableRsp rsp = pkg.stMatExchangeTableRsp;
        if (rsp != null && rsp.iEno == 0)
        {
            // A failed answer keeps the old table; a successful one replaces it whole.
            ExchangeStoreTableData = rsp;
        }
        return false;
    }

    /// <summary>An exchange done: how many times it has been used today, of how many.</summary>
    private bool HandleOtherComposeRsp(ushort msgID, ref CSMsgBody pkg)
    {
        CSOtherComposeRsp rsp = pkg.stOtherComposeRsp;
        if (rsp != null && rsp.iRetCode == 0)
        {
            CSItemComposeUsedTime used = new CSItemComposeUsedTime();
            used.iTime = rsp.iUsedTime;
            used.iMaxUseTime = rsp.iMaxUseTime;
            // Each answer replaces the exchange's record.
            exchangeUsed[rsp.iExchangeResID] = used;
        }
        return false;
    }

    /// <summary>The exchanges the player holds enough raw material for.</summary>
    public List<int> OnTipUserToOtherExchange()
    {
        List<int> list = new List<int>();
        if (ExchangeStoreTableData == null || ExchangeStoreTableData.astExchangeEntry == null)
        {
            return list;
        }
        for (int i = 0; i < ExchangeStoreTableData.iCount && i < ExchangeStoreTableData.astExchangeEntry.Length; i++)
        {
            CSRawMatExchange entry = ExchangeStoreTableData.astExchangeEntry[i];
            // An entry with no details counts as not enough.
            bool enough = entry.astExchangeDetail != null && entry.iCount > 0;
            for (int j = 0; enough && j < entry.iCount && j < entry.astExchangeDetail.Length; j++)
            {
                CSExchangeDetail d = entry.astExchangeDetail[j];
                // Every detail must be met and the loop stops at the first shortfall: needing 5 of
                // A and 2 of B while holding 6 A and 1 B leaves the exchange out.
                enough = StorageModule.Instance.GetItemCount(d.iRawResID) >= d.iNeedRawCount;
            }
            if (enough)
            {
                list.Add(entry.iExchangeResID);
            }
        }
        return list;
    }

    #endregion
}
