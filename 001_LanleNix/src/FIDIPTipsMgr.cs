/*
 * Stores the server-sent shop tip configs (adverts and red dots) and answers which ones should
 * show. A throttled request fetches the list, and its handler replaces every stored tip.
 * Shop-category tips go to the business manager, loading images to a list, and other types to a
 * dictionary by type. A repeating timer applies tips as their time windows open and drops expired
 * ones. Dismissals are saved in PlayerPrefs under one of five rotating slot keys picked by the
 * last login ID, so a dismissed tip ID stays hidden until a different ID arrives.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class FIDIPTipsMgr : MonoBehaviour
{
    /// <summary>
    /// Slot key from localTipsChnKey that matched the current login ID, combined with a tip type by
    /// GetKey; it is set only by the matching loop in GetLocalTipsChnKey, and 0 means no slot
    /// matched.
    /// </summary>
    private int curLocalTipsChnKey = 0;
    /// <summary>
    /// Active tips of the types handled by AddCommonTipsAD, one per iType; a later tip of the same
    /// type replaces the earlier one.
    /// </summary>
    private Dictionary<int, protocol.ShopTipsCfg> dicTipsAD = new Dictionary<int, protocol.ShopTipsCfg>();
    /// <summary>
    /// Every tip from the latest response, including ones not yet started, so the timer can apply
    /// them later; expired ones are pruned by UpdateTipsADState.
    /// </summary>
    private List<protocol.ShopTipsCfg> listTipsAD = new List<protocol.ShopTipsCfg>();
    //IDIP广告刷新时间
    bool isEnableRefreshIDIPTips = true;

    /// <summary>
    /// Five slot keys, each holding saved dismissal records for one login ID; index i pairs with
    /// listLocalTips[i].
    /// </summary>
    int[] localTipsChnKey = new int[] { 10, 11, 12, 13, 14 };
    /// <summary>
    /// Saved dismissal record: key is slot*100+type, and id is the tip iID last dismissed, or 0 if
    /// none.
    /// </summary>
    private class LocalTips
    {
        public int key;
        public int type;
        public int id;

        public LocalTips(int key, int type, int id)
        {
            this.key = key;
            this.type = type;
            this.id = id;
        }
    }
    /// <summary>
    /// One record list per slot, built in the same order as localTipsChnKey.
    /// </summary>
    List<List<LocalTips>> listLocalTips = new List<List<LocalTips>>();
    /// <summary>
    /// Records of all slots by combined key; 5 slots times 11 types gives 55 entries after
    /// InitLocalTips.
    /// </summary>
    Dictionary<int, LocalTips> dicLocalTips = new Dictionary<int, LocalTips>();

    //可供随机更换的LoadingBG列表
    private List<protocol.ShopTipsCfg> listLoadingADBG = new List<protocol.ShopTipsCfg>();

    /// <summary>
    /// 初始化.
    /// </summary>
    public void InstanceInit()
    {
        // Needs to run before any response arrives: the local records are built and the response
        // handler is registered here.
        dicTipsAD.Clear();
        listTipsAD.Clear();

        InitLocalTips();
        AttachNetEvent();
    }

    void OnDestroy()
    {
        // Unregisters the handler so responses stop reaching this component once it is destroyed.
        DetachNetEvent();
        dicTipsAD = null;
    }

    /// <summary>
    /// 清理广告数据.
    /// </summary>
    private void ClearTipsData()
    {
        dicTipsAD.Clear();
        listTipsAD.Clear();
    }

    private void AttachNetEvent()
    {
        FNetMsgManager.Instance.RegisterMsgHandler((ushort)protocol.sc_msg_def.ID_MSG_SC_IDIP_TIPS_CFG, new HandlePackage(HandleIDIPTipsCfgRes));
    }

    private void DetachNetEvent()
    {
        FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)protocol.sc_msg_def.ID_MSG_SC_IDIP_TIPS_CFG, new HandlePackage(HandleIDIPTipsCfgRes));
    }

    /// <summary>
    /// 更新广告状态.
    /// </summary>
    private void UpdateTipsADState()
    {
        // Expired tips are collected in listTmp and taken out of listTipsAD only after the loop,
        // because removing while indexing forward would skip the next entry.
        List<protocol.ShopTipsCfg> listTmp = new List<protocol.ShopTipsCfg>();
        uint time = FGlobalPlayerData.Instance.NowServerTime;

        for (int i = 0; i < listTipsAD.Count; ++i)
        {
            // Tips that have not started stay in the list untouched so a later tick can apply
            // them.
            if (listTipsAD[i].dwTimeStart > time)
            { continue; }

            if (listTipsAD[i].dwTimeEnd < time)
            {
                listTmp.Add(listTipsAD[i]);
                RemoveTipsAD(listTipsAD[i]);
            }
            else
            {
                // Still-active tips are applied again on every tick: common types overwrite their
                // own dictionary slot, loading images are deduplicated by iID, and shop types go
                // to the business manager again.
                AddTipsAD(listTipsAD[i]);
            }
        }

        for (int i = 0; i < listTmp.Count; ++i)
        { listTipsAD.Remove(listTmp[i]); }
        listTmp.Clear();

        // Both refresh events fire on every tick, whether or not anything changed.
        FGameRoot.rootEventDispatcher.FireSynchorEvent(LobbyUIEventDefs.Lobby_PropBag_Refresh, null, null);
        FGameRoot.rootEventDispatcher.FireSynchorEvent(LobbyUIEventDefs.Lobby_Prop_Refresh, null, null);
    }

    //刷新IDIP配置
    //拉取间隔不能小于180秒
    void OnRefreshIDIPTipsCfg()
    {
        // Reopens the request gate and tells listeners they may ask for the config again.
        isEnableRefreshIDIPTips = true;
        FGameRoot.rootEventDispatcher.FireSynchorEvent(LobbyUIEventDefs.Lobby_IDIPTipsCfg_Refresh, null, null);
    }

    bool CheckRefreshIDIPTipsCfg()
    {
        // Lets one request through per window: the first call closes the gate and schedules
        // OnRefreshIDIPTipsCfg in 620 seconds, and calls in between return false. CancelInvoke
        // keeps a single reopen pending.
        if (!isEnableRefreshIDIPTips)
            return false;

        isEnableRefreshIDIPTips = false;
        CancelInvoke("OnRefreshIDIPTipsCfg");
        Invoke("OnRefreshIDIPTipsCfg", 620f);
        return true;
    }

    /// <summary>
    /// 监测广告状态时间.
    /// </summary>
    public void StartTipsADStateTimer()
    {
        CancelInvoke("UpdateTipsADState");
        // Runs UpdateTipsADState at once and then every 250 seconds; cancelling first avoids
        // stacked repeats if this is called twice.
        InvokeRepeating("UpdateTipsADState", 0f, 250f);
    }

    public void StopTipsADStateTimer()
    {
        CancelInvoke("UpdateTipsADState");
    }

    /// <summary>
    /// 刷新广告提示.
    /// </summary>
    /// <param name="tips"></param>
    private void RefreshTipsAD(protocol.ShopTipsCfg[] tips, int count)
    {
        // A null or empty response leaves current tips as they are. Otherwise everything is
        // cleared, each received tip is kept in listTipsAD, and only those whose window contains
        // now are applied. Example: start 100, end 200, now 150 applies it; now 90 only stores it,
        // and the timer applies it later.
        if (null == tips || count <= 0)
        { return; }

        RemoveAllIDIPTips();
        uint time = FGlobalPlayerData.Instance.NowServerTime;
        for (int index = 0; index < count; ++index)
        {
            listTipsAD.Add(tips[index]);
            if (tips[index].dwTimeStart > time || tips[index].dwTimeEnd < time)
            { continue; }

            AddTipsAD(tips[index]);
        }

        // Picks a slot for the last login ID, or recycles one, after each refresh.
        GetLocalTipsChnKey((int)FGlobalMiscData.LastLoginId);
    }

    /// <summary>
    /// 添加一个广告.
    /// </summary>
    /// <param name="tips"></param>
    private void AddTipsAD(protocol.ShopTipsCfg tips)
    {
        // Five shop categories go to the business manager, Box is ignored, LoadImg joins the
        // loading image list, and every other type becomes a common tip keyed by its iType.
        switch (tips.iType)
        {
            //商城
            case (int)FIDIPDefine.TipsType.Mall:
                AddShopTipsAD(protocol.BuyType.BUY_SHOP, tips);
                break;
            //主题
            case (int)FIDIPDefine.TipsType.Theme:
                AddShopTipsAD(protocol.BuyType.BUY_THEME, tips);
                break;
            //动作
            case (int)FIDIPDefine.TipsType.Action:
                AddShopTipsAD(protocol.BuyType.BUY_ACTION, tips);
                break;
            //头像
            case (int)FIDIPDefine.TipsType.HeadIcon:
                AddShopTipsAD(protocol.BuyType.BUY_HEADICON, tips);
                break;
            //消耗品
            case (int)FIDIPDefine.TipsType.Consume:
                AddShopTipsAD((protocol.BuyType)12, tips);
                break;
            //宝箱
            case (int)FIDIPDefine.TipsType.Box:
                break;

            //load背景图
            //load摇一摇图
            case (int)FIDIPDefine.TipsType.LoadImg:
                AddTipsLoadingBGAD(tips);
                break;
            //----通用的活动
            default:
                AddCommonTipsAD(tips.iType, tips);
                break;
        }
    }

    void AddShopTipsAD(protocol.BuyType type, protocol.ShopTipsCfg tips)
    {
        FGameRoot.Instance.businessMgr.AddShopTipsAD(type, tips);
    }

    /// <summary>
    /// 移除所有广告.
    /// </summary>
    public void RemoveAllIDIPTips()
    {
        // Also reopens the request gate, so a request right after a clear is not held back by the
        // 620-second window.
        isEnableRefreshIDIPTips = true;

        listTipsAD.Clear();
        RemoveShopTipsAD((protocol.BuyType)5);
        RemoveShopTipsAD((protocol.BuyType)6);
        RemoveShopTipsAD((protocol.BuyType)7);
        RemoveShopTipsAD((protocol.BuyType)9);
        RemoveShopTipsAD((protocol.BuyType)12);

        listLoadingADBG.Clear();
        dicTipsAD.Clear();
    }

    private void RemoveTipsAD(protocol.ShopTipsCfg tips)
    {
        if (null == tips)
        { return; }

        switch (tips.iType)
        {
            //商城
            case (int)FIDIPDefine.TipsType.Mall:
                RemoveShopTipsAD((protocol.BuyType)5);
                break;
            //主题
            case (int)FIDIPDefine.TipsType.Theme:
                RemoveShopTipsAD((protocol.BuyType)6);
                break;
            //动作
            case (int)FIDIPDefine.TipsType.Action:
                RemoveShopTipsAD((protocol.BuyType)7);
                break;
            //头像
            case (int)FIDIPDefine.TipsType.HeadIcon:
                RemoveShopTipsAD((protocol.BuyType)9);
                break;
            //消耗品
            case (int)FIDIPDefine.TipsType.Consume:
                RemoveShopTipsAD((protocol.BuyType)12);
                break;

            case (int)FIDIPDefine.TipsType.LoadImg:
                RemoveTipsLoadingBGAD(tips);
                break;

            //----通用的活动
            default:
                // Removes the entry only while it still holds this tip's iID, so an older tip
                // expiring never removes a newer tip of the same type that replaced it.
                if (dicTipsAD.ContainsKey(tips.iType) && dicTipsAD[tips.iType].iID == tips.iID)
                { dicTipsAD.Remove(tips.iType); }
                break;
        }
    }

    void RemoveShopTipsAD(protocol.BuyType type)
    {
        FGameRoot.Instance.businessMgr.RemoveShopTipsAD(type);
    }

    //场景开关通用

    /// <summary>
    /// 添加通用.
    /// </summary>
    /// <param name="tips"></param>
    private void AddCommonTipsAD(int type, protocol.ShopTipsCfg tips)
    {
        // Add or overwrite: the latest tip per type wins.
        if (!dicTipsAD.ContainsKey(type))
        { dicTipsAD.Add(type, tips); }
        else
        { dicTipsAD[type] = tips; }
    }

    /// <summary>
    /// 查询某类型广告状态.
    /// </summary>
    /// <param name="type">广告类型.</param>
    /// <returns></returns>
    private bool CheckTipsState(int type)
    {
        //先检查红点是否存在，存在才检查是否在界面可以显示
        if (dicTipsAD.ContainsKey(type))
        {
            protocol.ShopTipsCfg tips = dicTipsAD[type];
            // Expired entries are removed when read, so this check also prunes between timer
            // ticks.
            if (tips.dwTimeEnd < FGlobalPlayerData.Instance.NowServerTime)
            {
                dicTipsAD.Remove(type);
                return false;
            }

            // Hidden once the slot record for this type holds the same iID; a new tip ID on that
            // type shows again. Types with no record, such as the Hot types, skip this step and go
            // straight to the VIP and level check.
            int chnkey = GetKey(curLocalTipsChnKey, type);
            if (dicLocalTips.ContainsKey(chnkey) && dicLocalTips[chnkey].id == tips.iID)
            { return false; }
            return FGlobalMiscData.CheckVipAndLevelEnable(tips.chVisableMinVIPLevel, tips.chVisableMaxVIPLevel, tips.chVisableMinLevel, tips.chVisableMaxLevel);
        }

        return false;
    }

    /// <summary>
    /// 获取充值广告.
    /// </summary>
    /// <returns></returns>
    public protocol.ShopTipsCfg GetRechargeAD()
    {
        // Keys 20, 22, 23 and 32 are fixed tip types read straight from dicTipsAD; each getter
        // returns null when no tip of its type is stored.
        if (dicTipsAD.ContainsKey(20))
        { return dicTipsAD[20]; }
        return null;
    }

    /// <summary>
    /// 获取彩票广告.
    /// </summary>
    /// <returns></returns>
    public protocol.ShopTipsCfg GetLotteryGoldAD()
    {
        if (dicTipsAD.ContainsKey(23))
        { return dicTipsAD[23]; }
        return null;
    }

    public protocol.ShopTipsCfg GetLotteryDiamondAD()
    {
        if (dicTipsAD.ContainsKey(22))
        { return dicTipsAD[22]; }
        return null;
    }

    //-------------------------------------------------------------
    //---------------------------LoadingBG-------------------------
    //-------------------------------------------------------------
    private void AddTipsLoadingBGAD(protocol.ShopTipsCfg tips)
    {
        // Duplicates by iID are ignored, which matters because the timer adds active images again
        // on every tick.
        for (int index = 0; index < listLoadingADBG.Count; ++index)
        {
            if (listLoadingADBG[index].iID == tips.iID)
            { return; }
        }
        listLoadingADBG.Add(tips);
    }

    private void RemoveTipsLoadingBGAD(protocol.ShopTipsCfg tips)
    {
        for (int index = 0; index < listLoadingADBG.Count; ++index)
        {
            // Matches by reference and removes only the first equal instance.
            if (listLoadingADBG[index] == tips)
            {
                listLoadingADBG.RemoveAt(index);
                break;
            }
        }
    }

    public protocol.ShopTipsCfg GetLoadingBGAD()
    {
        int count = listLoadingADBG.Count;
        if (count > 0)
        {
            // Next(1, Count+1) yields 1..Count, so with 3 images a result of 1, 2 or 3 maps to
            // index 0, 1 or 2. A new clock-seeded Random is made on every call.
            System.Random r = new System.Random((int)System.DateTime.Now.Ticks);
            count = r.Next(1, listLoadingADBG.Count + 1);
            if (count <= 0 || count > listLoadingADBG.Count)
                return null;
            return listLoadingADBG[count - 1];
        }
        return null;
    }

    //LOADING上的广告
    public protocol.ShopTipsCfg GetLoadingFGAD()
    {
        if (dicTipsAD.ContainsKey(32))
        { return dicTipsAD[32]; }
        return null;
    }

    /// <summary>
    /// Each Check method reads one fixed tip type through CheckTipsState; the New and Hot variants
    /// of an area use different types.
    /// </summary>
    public bool CheckShopEnterNew()
    {
        return CheckTipsState(1);
    }
    public bool CheckShopEnterHot()
    {
        return CheckTipsState(2);
    }

    public bool CheckShopPropNew()
    {
        return CheckTipsState(6);
    }
    public bool CheckShopPropHot()
    {
        return CheckTipsState(5);
    }

    public bool CheckShopWeaponNew()
    {
        return CheckTipsState(8);
    }
    public bool CheckShopWeaponHot()
    {
        return CheckTipsState(7);
    }

    public bool CheckShopRoleNew()
    {
        return CheckTipsState(10);
    }
    public bool CheckShopRoleHot()
    {
        return CheckTipsState(9);
    }

    public bool CheckShopConsumNew()
    {
        return CheckTipsState(12);
    }
    public bool CheckShopConsumHot()
    {
        return CheckTipsState(11);
    }

    public bool CheckShopPropBagNew()
    {
        return CheckTipsState(14);
    }
    public bool CheckShopPropBagHot()
    {
        return CheckTipsState(13);
    }

    public bool CheckPVPShopEnterNew()
    {
        return CheckTipsState(28);
    }
    public bool CheckPVPShopEnterHot()
    {
        return CheckTipsState(29);
    }
    public bool CheckPVPShopNew()
    {
        return CheckTipsState(26);
    }
    public bool CheckPVPShopHot()
    {
        return CheckTipsState(27);
    }

    public bool CheckChlgShopEnterNew()
    {
        return CheckTipsState(36);
    }
    public bool CheckChlgShopEnterHot()
    {
        return CheckTipsState(37);
    }
    public bool CheckChlgShopNew()
    {
        return CheckTipsState(38);
    }
    public bool CheckChlgShopHot()
    {
        return CheckTipsState(39);
    }

    public bool CheckShopSkinNew()
    {
        return CheckTipsState(33);
    }
    public bool CheckShopSkinHot()
    {
        return CheckTipsState(34);
    }

    /// <summary>
    /// Remove methods exist only for New types, and they record a dismissal rather than deleting
    /// the tip.
    /// </summary>
    public void RemoveShopEnterNew()
    {
        RemoveTipsState(1);
    }
    public void RemoveShopPropNew()
    {
        RemoveTipsState(6);
    }
    public void RemoveShopWeaponNew()
    {
        RemoveTipsState(8);
    }
    public void RemoveShopRoleNew()
    {
        RemoveTipsState(10);
    }
    public void RemoveShopConsumNew()
    {
        RemoveTipsState(12);
    }
    public void RemoveShopPropBagNew()
    {
        RemoveTipsState(14);
    }
    public void RemovePVPShopEnterNew()
    {
        RemoveTipsState(28);
    }
    public void RemovePVPShopNew()
    {
        RemoveTipsState(26);
    }
    public void RemoveChlgShopEnterNew()
    {
        RemoveTipsState(36);
    }
    public void RemoveChlgShopNew()
    {
        RemoveTipsState(38);
    }
    public void RemoveShopSkinNew()
    {
        RemoveTipsState(33);
    }

    private void RemoveTipsState(int type)
    {
        //记录下本地，再移除，在监测器了移除
        if (dicTipsAD.ContainsKey(type))
        {
            // Nothing leaves dicTipsAD: the current tip's iID is written into the slot record and
            // saved, which makes CheckTipsState return false for it afterwards. Types with no
            // record in the current slot are not saved.
            protocol.ShopTipsCfg tips = dicTipsAD[type];
            int key = GetKey(curLocalTipsChnKey, type);
            if (dicLocalTips.ContainsKey(key))
            {
                LocalTips tmp = dicLocalTips[key];
                tmp.id = tips.iID;
                SetLocalTips(tmp);
            }
        }
    }

    public void HandleIDIPTipsCfgReq()
    {
        // The request is sent only when the throttle gate is open.
        if (!CheckRefreshIDIPTipsCfg())
            return;

        protocol.CSIDIPShopTipsCfgReq req = new protocol.CSIDIPShopTipsCfgReq();

        FNetMsgManager.Instance.SendMsgToServer((ushort)protocol.cs_msg_def.ID_MSG_CS_IDIP_TIPS_CFG_REQ, req);
    }

    bool HandleIDIPTipsCfgRes(ushort msgID, ref protocol.CSMsgBody pkg)
    {
        // A null body or a non-zero iEno leaves the current tips unchanged; the handler returns
        // false on every path.
        protocol.CSIDIPShopTipsCfgRsp rsp = pkg.stIDIPShopTipsCfgRsp;
        if (null == rsp)
        {
            FDebug.Log("HandleIDIPTipsCfgRes is null!!!");
            return false;
        }

        int iEno = rsp.iEno;
        if (iEno == 0)
        {
            FDebug.Log("HandleIDIPTipsCfgRes !!!");
            RefreshTipsAD(rsp.astShopTipsCfgList, rsp.iNum);
        }
        return false;
    }

    //------------------------------
    // 处理本地通知的红点
    //------------------------------

    void InitLocalTips()
    {
        // Creates five slot lists and fills each from PlayerPrefs for its slot key; the loop
        // indexes both arrays, so the list count has to match localTipsChnKey.
        dicLocalTips.Clear();
        listLocalTips.Clear();

        listLocalTips.Add(new List<LocalTips>());
        listLocalTips.Add(new List<LocalTips>());
        listLocalTips.Add(new List<LocalTips>());
        listLocalTips.Add(new List<LocalTips>());
        listLocalTips.Add(new List<LocalTips>());
        for (int i = 0; i < localTipsChnKey.Length; i++)
        { AddLocalTipsList(listLocalTips[i], localTipsChnKey[i]); }
    }

    void AddLocalTipsList(List<LocalTips> list, int chnKey)
    {
        if (null == list)
            return;
        list.Clear();
        // Tracks the 11 New types, the ones that have Remove methods.
        list.Add(GetLocalTips(chnKey, 1));
        list.Add(GetLocalTips(chnKey, 6));
        list.Add(GetLocalTips(chnKey, 8));
        list.Add(GetLocalTips(chnKey, 10));
        list.Add(GetLocalTips(chnKey, 12));
        list.Add(GetLocalTips(chnKey, 14));
        list.Add(GetLocalTips(chnKey, 33));
        list.Add(GetLocalTips(chnKey, 28));
        list.Add(GetLocalTips(chnKey, 26));
        list.Add(GetLocalTips(chnKey, 36));
        list.Add(GetLocalTips(chnKey, 38));

        // Dictionary.Add throws on a key already present, so a slot has to be emptied with
        // RemoveLocalTipsList before it is rebuilt.
        for (int i = 0; i < list.Count; i++)
        { dicLocalTips.Add(list[i].key, list[i]); }
    }

    void RemoveLocalTipsList(List<LocalTips> list)
    {
        if (null == list)
            return;
        for (int i = 0; i < list.Count; i++)
        {
            // Deletes the saved prefs as well as the dictionary entries, so a rebuilt slot starts
            // with id 0 for every type.
            DeleteLocalTips(list[i].key);
            dicLocalTips.Remove(list[i].key);
        }
        list.Clear();
    }

    void GetLocalTipsChnKey(int curChnId = 0)
    {
        curLocalTipsChnKey = 0;
        for (int i = 0; i < localTipsChnKey.Length; i++)
        {
            // Finds the slot whose saved ChnKey pref equals the login ID; if several match, the
            // last one wins.
            int id = PlayerPrefs.GetInt("ChnKey" + localTipsChnKey[i].ToString());
            if (curChnId == id)
                curLocalTipsChnKey = localTipsChnKey[i];
        }

        if (curLocalTipsChnKey == 0)
        {
            // No match means the slot after the last one used is recycled, wrapping to 0. Example:
            // stored index 4 becomes 5, which is at least 5, so index 0 is used and slot key 10 is
            // cleared, rebuilt and bound to this login ID. With no stored index, slot 0 is used.
            int index = 0;
            if (PlayerPrefs.HasKey("LastLocalTipsChnKeyIndex"))
            {
                index = PlayerPrefs.GetInt("LastLocalTipsChnKeyIndex");
                index++;
            }
            int dataCount = Mathf.Min(localTipsChnKey.Length, listLocalTips.Count);
            if (index >= dataCount) index = 0;

            int newKey = localTipsChnKey[index];
            RemoveLocalTipsList(listLocalTips[index]);
            AddLocalTipsList(listLocalTips[index], newKey);
            PlayerPrefs.SetInt("LastLocalTipsChnKeyIndex", index);
            PlayerPrefs.SetInt("ChnKey" + newKey.ToString(), curChnId);
        }
    }

    void SetLocalTips(LocalTips tips)
    {
        // A zero type or key is not saved.
        if (tips == null || tips.type == 0 || tips.key == 0)
            return;
        // Two prefs per record: suffix 1 holds the type and suffix 2 the dismissed tip iID.
        PlayerPrefs.SetInt(GetStrKey(tips.key, 1), tips.type);
        PlayerPrefs.SetInt(GetStrKey(tips.key, 2), tips.id);
    }

    LocalTips GetLocalTips(int chnkey, int type)
    {
        int key = GetKey(chnkey, type);
        // Both prefs must exist for stored values to be used; otherwise a fresh record with the
        // requested type and id 0 is returned.
        if (PlayerPrefs.HasKey(GetStrKey(key, 1)) && PlayerPrefs.HasKey(GetStrKey(key, 2)))
            return new LocalTips(key, PlayerPrefs.GetInt(GetStrKey(key, 1)), PlayerPrefs.GetInt(GetStrKey(key, 2)));
        return new LocalTips(key, type, 0);
    }

    void DeleteLocalTips(int key)
    {
        PlayerPrefs.DeleteKey(GetStrKey(key, 1));
        PlayerPrefs.DeleteKey(GetStrKey(key, 2));
    }

    int GetKey(int chnkey, int type)
    {
        // Example: slot 12 and type 33 give 1233; types must stay below 100 for keys to stay
        // distinct across slots.
        return chnkey * 100 + type;
    }
    string GetStrKey(int key, int num)
    {
        // Example: key 1233 with num 2 gives Tips12332.
        return "Tips" + key.ToString() + num.ToString();
    }
}
