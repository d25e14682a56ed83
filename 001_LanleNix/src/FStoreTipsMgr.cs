/*
 * Keeps the "new" and "hot" badge flags for the store screens. Each flag is a pair of times: the
 * latest time reported by the server and the time the player last acknowledged it. A badge shows
 * while the acknowledged time is lower. SetTips routes server updates by status into a per-store
 * FStoreTips entry, which maps the buy type to a tab and raises that tab's time along with an
 * aggregate tab. Acknowledged "new" times are persisted in PlayerPrefs under keys built from store
 * type and tab. "Hot" times live only in memory. RefreshRoleEnterData must run first; until then
 * the dictionary is empty, so every check returns false and every update is dropped.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using protocol;



public class FStoreTipsMgr
{
    /// <summary>
    /// One entry per store, keyed by the int value of EStoreTipsType. InitStoreTips fills it with
    /// five entries.
    /// </summary>
    private Dictionary<int, FStoreTips> dicStoreTips = new Dictionary<int, FStoreTips>();

    public FStoreTipsMgr()
    {

    }

    //初始化商店得数据
    public void RefreshRoleEnterData(CSRoleEnterData data)
    {

        //重置数据
        dicStoreTips.Clear();

        InitStoreTips();
    }






    //更新新与热的表现
    public void SetTips(sbyte status, sbyte storeType, sbyte buyType, Boolean isNew, UInt32 time, Boolean isVip)
    {
        // Status 1 routes to the "new" flags and status 2 to the "hot" flags. Any other status is
        // ignored.
        if (status == 1)
        {//出新
            SetHewTips(storeType, buyType, time, isNew, isVip);
        }
        else if (status == 2)
        {//热卖
            SetHotTips(storeType, buyType, time, isNew, isVip);
        }
    }

    //标记 nTime：存储的时间
    private void SetHewTips(sbyte storeType, sbyte buyType, UInt32 netTime, Boolean isNew, Boolean isVip)
    {
        //当开启了运营活动的时候 附带光环的礼包类型会发生变化

        if (isVip)
        {
            // VIP updates are shifted by 100. Such an update only reaches an entry if storeType +
            // 100 equals a key added in InitStoreTips; otherwise it is silently dropped. The sum
            // is cast back to sbyte, so it stays in range only for storeType up to 27.
            storeType = (sbyte)(storeType + 100);
        }

        if (dicStoreTips.ContainsKey(storeType))
        {
            // The uint time is cast with (int). Under default unchecked arithmetic, values above
            // int.MaxValue turn negative, and SetNetTime then ignores them unless the stored time
            // is lower still.
            dicStoreTips[storeType].SetNewTips(buyType, (int)netTime, isNew);
        }
    }

    //查询是否需要提示
    public bool CheckIsNew(EStoreTipsType storeTipsType, int tabType = -1)
    {

        // A store type with no entry reports no badge rather than throwing.
        if (dicStoreTips.ContainsKey((int)storeTipsType))
        {
            return dicStoreTips[(int)storeTipsType].CheckIsNew(tabType);
        }

        return false;

    }

    //移除提示
    public void RemoveNew(EStoreTipsType storeTipsType, int tabType = -1)
    {

        if (dicStoreTips.ContainsKey((int)storeTipsType))
        {
            // For PVE and VIP stores this also writes the acknowledged time to PlayerPrefs. The
            // PVP-style override only updates memory.
            dicStoreTips[(int)storeTipsType].RemoveNew(tabType);
        }
    }

    //标记 nTime：从服务器端记取得时间
    private void SetHotTips(sbyte storeType, sbyte buyType, UInt32 time, Boolean isNew, Boolean isVip)
    {

        //当开启了运营活动的时候 附带光环的礼包类型会发生变化
        if (isVip)
        {
            // Same VIP shift and sbyte range as for the "new" flags.
            storeType = (sbyte)(storeType + 100);
        }

        if (dicStoreTips.ContainsKey(storeType))
        {
            dicStoreTips[storeType].SetHotTips(buyType, (int)time, isNew);
        }
    }

    //查询是否需要提示
    public Boolean CheckIsHot(EStoreTipsType storeTipsType, int tabType = -1)
    {

        if (dicStoreTips.ContainsKey((int)storeTipsType))
        {
            return dicStoreTips[(int)storeTipsType].CheckIsHot(tabType);
        }

        return false;

    }

    //移除提示
    public void RemoveHot(EStoreTipsType storeTipsType, int tabType = -1)
    {

        if (dicStoreTips.ContainsKey((int)storeTipsType))
        {
            dicStoreTips[(int)storeTipsType].RemoveHot(tabType);
        }
    }

    /// <summary>
    /// 界面关闭时 把活动性的东东都清楚掉
    /// </summary>
    public void ClearAllHotFlag()//只有热卖可以清楚
    {
        // Each of the five store entries is checked separately. "New" flags are not touched here,
        // so their persisted acknowledgements survive.
        if (dicStoreTips.ContainsKey((int)EStoreTipsType.StorePVE))
        {
            dicStoreTips[(int)EStoreTipsType.StorePVE].ClearAllHot();
        }

        if (dicStoreTips.ContainsKey((int)EStoreTipsType.StorePVP))
        {
            dicStoreTips[(int)EStoreTipsType.StorePVP].ClearAllHot();
        }

        if (dicStoreTips.ContainsKey((int)EStoreTipsType.StoreCHLG))
        {
            dicStoreTips[(int)EStoreTipsType.StoreCHLG].ClearAllHot();
        }


        if (dicStoreTips.ContainsKey((int)EStoreTipsType.StoreGUILD))
        {
            dicStoreTips[(int)EStoreTipsType.StoreGUILD].ClearAllHot();
        }

        if (dicStoreTips.ContainsKey((int)EStoreTipsType.StoreVIP))
        {
            dicStoreTips[(int)EStoreTipsType.StoreVIP].ClearAllHot();
        }
    }



    private void InitStoreTips()
    {
        //初始化列表
        dicStoreTips.Add((int)EStoreTipsType.StorePVE, new FStoreTips(EStoreTipsType.StorePVE));
        // PVP, CHLG and GUILD use the FStorePVPTips override, which ignores buy type and isNew.
        // PVE and VIP use the base mapping.
        dicStoreTips.Add((int)EStoreTipsType.StorePVP, new FStorePVPTips(EStoreTipsType.StorePVP));
        dicStoreTips.Add((int)EStoreTipsType.StoreCHLG, new FStorePVPTips(EStoreTipsType.StoreCHLG));
        dicStoreTips.Add((int)EStoreTipsType.StoreGUILD, new FStorePVPTips(EStoreTipsType.StoreGUILD));
        dicStoreTips.Add((int)EStoreTipsType.StoreVIP, new FStoreTips(EStoreTipsType.StoreVIP));

        //添加商店提示要看的东东
        FStoreTips storePVE = dicStoreTips[(int)EStoreTipsType.StorePVE];
        // Every tab a store will be asked about must be added here. Set, check and remove calls
        // for unregistered tabs are skipped, and the base SetNewTips indexes Recommend without a
        // check, so PVE and VIP need Recommend.
        storePVE.AddTips((int)eStoreTabType.LimitedTime);
        storePVE.AddTips((int)eStoreTabType.eRecharge_Tip);
        storePVE.AddTips((int)eStoreTabType.eDiscount_Tip);
        storePVE.AddTips((int)eStoreTabType.eHotSale_Tip);
        storePVE.AddTips((int)eStoreTabType.eShopping_Tip);
        storePVE.AddTips((int)eStoreTabType.FirstCharge);
        storePVE.AddTips((int)eStoreTabType.Recommend);



        // The PVP-style overrides read eDiscount_Tip without a ContainsKey check, so each of these
        // stores must register it.
        storePVE = dicStoreTips[(int)EStoreTipsType.StorePVP];
        storePVE.AddTips((int)eStoreTabType.eRecharge_Tip);
        storePVE.AddTips((int)eStoreTabType.eDiscount_Tip);


        storePVE = dicStoreTips[(int)EStoreTipsType.StoreCHLG];
        storePVE.AddTips((int)eStoreTabType.eRecharge_Tip);
        storePVE.AddTips((int)eStoreTabType.eDiscount_Tip);

        storePVE = dicStoreTips[(int)EStoreTipsType.StoreGUILD];
        storePVE.AddTips((int)eStoreTabType.eRecharge_Tip);
        storePVE.AddTips((int)eStoreTabType.eDiscount_Tip);

        storePVE = dicStoreTips[(int)EStoreTipsType.StoreVIP];
        storePVE.AddTips((int)eStoreTabType.eRecharge_Tip);
        storePVE.AddTips((int)eStoreTabType.eDiscount_Tip);
        storePVE.AddTips((int)eStoreTabType.eHotSale_Tip);
        storePVE.AddTips((int)eStoreTabType.eShopping_Tip);
        storePVE.AddTips((int)eStoreTabType.FirstCharge);
        storePVE.AddTips((int)eStoreTabType.Recommend);
    }

    private void RemoveTipsList()
    {

    }

    public static void SetNewTips(FNewTips tips)
    {
        // A null entry, or key 0 (storeType 0 with tabType 0), is not saved.
        if (tips == null || tips.key == 0)
            return;

        PlayerPrefs.SetInt(GetStrKey(tips.key, 1), tips.localTime);
    }


    //工具函数
    public static int GetKey(int storeType, int buyType)
    {
        // Combines store and tab into one int. For example, storeType 3 and buyType 5 give 305.
        // This is unique only while the second value stays below 100.
        return storeType * 100 + buyType;
    }

    //获取Str的key
    public static string GetStrKey(int key, int num)
    {
        // Appends the key and num as decimal text, so key 305 with num 1 gives "Tips3051".
        return "Tips" + key + num;  //1：服务器端返回的最后一次领取的时间
    }
    //提示类型的详细

    public static FNewTips GetNewTips(int storeType, int tabType)
    {

        int key = FStoreTipsMgr.GetKey(storeType, tabType);

        //加载服务器端的记录时间
        if (PlayerPrefs.HasKey(FStoreTipsMgr.GetStrKey(key, 1)))
        {
            // Starts with netTime 0, so the badge stays off until a server time greater than the
            // saved local time arrives. With no saved value, any positive server time turns it on.
            return new FNewTips(key, PlayerPrefs.GetInt(FStoreTipsMgr.GetStrKey(key, 1)));
        }
        else
        {
            return new FNewTips(key, 0);
        }
    }

    private void DeleteNewTips(int key)
    {
        PlayerPrefs.DeleteKey(FStoreTipsMgr.GetStrKey(key, 1));
    }




    //提示类型的特殊处理
    private class FStoreTips
    {


        public EStoreTipsType storeType;

        /// <summary>
        /// Per-tab "new" state. Its local times are loaded from PlayerPrefs by AddTips.
        /// </summary>
        public Dictionary<int, FNewTips> dicNewTips = new Dictionary<int, FNewTips>();
        /// <summary>
        /// Per-tab "hot" state. It always starts at zero and is never persisted.
        /// </summary>
        public Dictionary<int, FHotTips> dicHotTips = new Dictionary<int, FHotTips>();

        public FStoreTips()
        {
        }

        public FStoreTips(EStoreTipsType type)
        {
            storeType = type;

            dicNewTips.Clear();
            dicHotTips.Clear();
        }

        /// <summary>
        /// 只有HOT标记有清楚的功能
        /// </summary>
        public void ClearAllHot()
        {
            // Zeroing both times makes CheckIsHot false until a server time above zero arrives
            // again.
            foreach (FHotTips hot in dicHotTips.Values)
            {
                hot.netTime = 0;
                hot.localTime = 0;
            }
        }

        //添加要监控的东东==必须添加，否则检测不到
        public virtual void AddTips(int tabType)
        {
            // Calling this twice for a tab keeps the first entry, so the loaded local time is not
            // reread.
            if (!dicNewTips.ContainsKey(tabType))
            {
                dicNewTips.Add(tabType, FStoreTipsMgr.GetNewTips((int)storeType, tabType));
            }

            if (!dicHotTips.ContainsKey(tabType))
            {
                dicHotTips.Add(tabType, new FHotTips());
            }
        }


        //设置提示
        //下面是为了点击推荐的时候找到物理标签位置 需要转换一下
        public virtual void SetNewTips(int buyType, int time, Boolean isNew)
        {

            // The tab is chosen like this: isNew forces LimitedTime, a known buy type maps to its
            // tab, and any other buy type falls back to Recommend.
            int index = (int)eStoreTabType.Recommend;

            if (isNew)
            {
                index = (int)eStoreTabType.LimitedTime;
            }
            else
            {
                switch ((BuyType)buyType)
                {
                    case BuyType.BUY_TYPE_MONTH_CARD:
                        {
                            index = (int)eStoreTabType.eRecharge_Tip;
                        }
                        break;

                    case BuyType.BUY_TYPE__WEEK_CARD:
                        {
                            index = (int)eStoreTabType.eDiscount_Tip;
                        }
                        break;

                    case BuyType.BUY_TYPE_YINBI_PACK:
                    case BuyType.BUY_TYPE_YINBI_PACK_VIP:
                        {
                            index = (int)eStoreTabType.eShopping_Tip;
                        }
                        break;

                    case BuyType.BUY_TYPE_GOU_PACK:
                        {
                            index = (int)eStoreTabType.FirstCharge;
                        }
                        break;

                    case BuyType.BUY_TYPE_HOT_SALE:
                        {
                            index = (int)eStoreTabType.eHotSale_Tip;
                        }
                        break;
                }
            }

            if (dicNewTips.ContainsKey(index))
            {
                // Month card at time 1000: eRecharge_Tip and Recommend both rise to 1000 if they
                // were lower. Because Recommend is always raised, its badge lights for any update
                // to this store.
                dicNewTips[index].SetNetTime(time);
            }

            //刷新推荐的时间---为了推荐标签
            dicNewTips[(int)eStoreTabType.Recommend].SetNetTime(time);

        }

        //查询是否做提示
        public virtual Boolean CheckIsNew(int tabType)
        {
            // A negative tab means the aggregate Recommend badge. This is also the default for the
            // manager's tabType = -1.
            if (tabType < 0)
            {
                tabType = (int)eStoreTabType.Recommend;
            }

            if (dicNewTips.ContainsKey(tabType))
            {
                return dicNewTips[tabType].CheckIsNew();
            }

            return false;
        }

        //移除操作
        public virtual void RemoveNew(int tabType)
        {

            if (tabType < 0)
            {
                tabType = (int)eStoreTabType.Recommend;
            }

            if (dicNewTips.ContainsKey(tabType))
            {
                // Acknowledging copies the server time into the local time, which turns the badge
                // off. It is then saved so the badge stays off across sessions.
                dicNewTips[tabType].SetLocalTime();
                FStoreTipsMgr.SetNewTips(dicNewTips[tabType]);
            }
        }

        //Hot--------------------------------------------------------------------
        //设置提示
        public virtual void SetHotTips(int buyType, int time, Boolean isNew)
        {

            int index = (int)eStoreTabType.Recommend;

            if (isNew)
            {
                index = (int)eStoreTabType.LimitedTime;
            }
            else
            {
                switch ((BuyType)buyType)
                {
                    case BuyType.BUY_TYPE_MONTH_CARD:
                        {
                            index = (int)eStoreTabType.eRecharge_Tip;
                        }
                        break;

                    case BuyType.BUY_TYPE__WEEK_CARD:
                        {
                            index = (int)eStoreTabType.eDiscount_Tip;
                        }
                        break;

                    case BuyType.BUY_TYPE_YINBI_PACK:
                    case BuyType.BUY_TYPE_YINBI_PACK_VIP:
                        {
                            index = (int)eStoreTabType.eShopping_Tip;
                        }
                        break;

                    case BuyType.BUY_TYPE_GOU_PACK:
                        {
                            index = (int)eStoreTabType.FirstCharge;
                        }
                        break;

                    case BuyType.BUY_TYPE_HOT_SALE:
                        {
                            index = (int)eStoreTabType.eHotSale_Tip;
                        }
                        break;
                }
            }

            // Unlike the "new" path, Recommend is checked before use here.
            if (dicHotTips.ContainsKey(index))
            {
                dicHotTips[index].SetNetTime(time);
            }
            //刷新推荐的时间---为了推荐标签
            if (dicHotTips.ContainsKey((int)eStoreTabType.Recommend))
            {
                dicHotTips[(int)eStoreTabType.Recommend].SetNetTime(time);
            }

        }

        //查询是否做提示
        public virtual Boolean CheckIsHot(int tabType)
        {
            if (tabType < 0)
            {
                tabType = (int)eStoreTabType.Recommend;
            }

            if (dicHotTips.ContainsKey(tabType))
            {
                return dicHotTips[tabType].CheckIsHot();
            }

            return false;
        }

        //移除操作
        public virtual void RemoveHot(int tabType)
        {

            if (tabType < 0)
            {
                tabType = (int)eStoreTabType.Recommend;
            }

            if (dicHotTips.ContainsKey(tabType))
            {
                // Only memory is updated, so ClearAllHot or a later, larger server time decides
                // the next state.
                dicHotTips[tabType].SetLocalTime();

            }
        }



    }

    private class FStorePVPTips : FStoreTips
    {

        /// <summary>
        /// The field initializers in FStoreTips create the dictionaries; the base parameterless
        /// constructor adds nothing.
        /// </summary>
        public FStorePVPTips(EStoreTipsType type)
        {
            storeType = type;
        }

        //设置提示
        public override void SetNewTips(int buyType, int time, Boolean isNew)
        {

            // Every update goes to eRecharge_Tip plus the aggregate eDiscount_Tip, whatever the
            // buy type or isNew value.
            int index = (int)eStoreTabType.eRecharge_Tip;


            if (dicNewTips.ContainsKey(index))
            {
                dicNewTips[index].SetNetTime(time);
            }

            //整体提示
            dicNewTips[(int)eStoreTabType.eDiscount_Tip].SetNetTime(time);

        }

        //查询是否做提示
        public override Boolean CheckIsNew(int tabType)
        {
            if (tabType < 0)
            {
                // For these stores the aggregate badge is eDiscount_Tip rather than Recommend.
                tabType = (int)eStoreTabType.eDiscount_Tip;
            }

            if (dicNewTips.ContainsKey(tabType))
            {
                return dicNewTips[tabType].CheckIsNew();
            }

            return false;
        }

        //移除操作
        public override void RemoveNew(int tabType)
        {

            if (tabType < 0)
            {
                tabType = (int)eStoreTabType.eDiscount_Tip;
            }

            if (dicNewTips.ContainsKey(tabType))
            {
                // This only updates memory; nothing is written to PlayerPrefs on this path.
                dicNewTips[tabType].SetLocalTime();
            }
        }

        ////PVP和Challenge设置 Hot
        public override void SetHotTips(int buyType, int time, Boolean isNew)
        {
            // Buy type and isNew are ignored, and the same two tabs are raised as for "new".
            if (dicHotTips.ContainsKey((int)eStoreTabType.eRecharge_Tip))
            {
                dicHotTips[(int)eStoreTabType.eRecharge_Tip].SetNetTime(time);
            }

            if (dicHotTips.ContainsKey((int)eStoreTabType.eDiscount_Tip))
            {
                dicHotTips[(int)eStoreTabType.eDiscount_Tip].SetNetTime(time);
            }
        }

        //查询是否做提示
        public override Boolean CheckIsHot(int tabType)
        {
            if (tabType < 0)
            {
                tabType = (int)eStoreTabType.eDiscount_Tip;
            }

            if (dicHotTips.ContainsKey(tabType))
            {
                return dicHotTips[tabType].CheckIsHot();
            }

            return false;
        }

        //移除操作
        public override void RemoveHot(int tabType)
        {

            if (tabType < 0)
            {
                tabType = (int)eStoreTabType.eDiscount_Tip;
            }

            if (dicHotTips.ContainsKey(tabType))
            {
                dicHotTips[tabType].SetLocalTime();

            }
        }

    }

    //新提示的key和时间
    public class FNewTips
    {
        /// <summary>
        /// The value from GetKey for the store and tab. It also names the PlayerPrefs entry.
        /// </summary>
        public int key;         //key 有 storeType--buyType 确定得来的。
        public int netTime;     //net获取的最新的时间
        public int localTime;   //local最后一次点击的时间

        public FNewTips(int key, int localTime)
        {
            this.key = key;
            this.netTime = 0;
            this.localTime = localTime;
        }
        //设置新提示的时间
        public void SetNetTime(int time)
        {
            // Times only move forward: with netTime 500, a time of 400 is ignored and 600 replaces
            // it.
            if (netTime < time)
            {
                netTime = time;
            }

        }
        //检测是否需要提示
        public Boolean CheckIsNew()
        {
            // Equal times mean acknowledged, so 600 against 600 shows no badge.
            return localTime < netTime;
        }
        //设置本地时间
        public void SetLocalTime()
        {
            localTime = netTime;
        }

    }
    public class FHotTips
    {
        public int netTime;     //net获取的最新的时间
        public int localTime;   //local最后一次点击的时间

        public FHotTips()
        {
            this.netTime = 0;
            this.localTime = 0;
        }


        //设置新提示的时间
        public void SetNetTime(int time)
        {
            // Same forward-only rule as FNewTips.SetNetTime.
            if (netTime < time)
            {
                netTime = time;
            }
        }
        //检测是否需要提示
        public Boolean CheckIsHot()
        {
            return localTime < netTime;
        }
        //设置本地时间
        public void SetLocalTime()
        {
            localTime = netTime;
        }

    }
}
