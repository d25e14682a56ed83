/*
 * Keeps the anniversary activity's data: stage descriptions and progress plans received from the
 * server, stored in dictionaries for the row items to read. Request methods send messages. The
 * registered response handlers fill the caches and fire FEventDefine events so panels can refresh.
 * Wish responses show tips and an award popup. The manager also picks which stage panel to open
 * from the active activity types. Daily share marks are kept in PlayerPrefs under keys built from
 * the server date. Instance is usable only after InstanceInit has run.
 */
using UnityEngine;
using protocol;
using tdrStruct;
using System;
using System.Collections.Generic;


// 周年庆活动
public class FYearFestivalMgr : MonoBehaviour
{
    /// <summary>
    /// Assigned in InstanceInit, not in Awake, and cleared in OnDestroy, so Instance is null before
    /// initialization and after destruction.
    /// </summary>
    static private FYearFestivalMgr mInstance;

    /// <summary>
    /// Set by the row items' Go handlers after they switch states; nothing in this class reads it.
    /// </summary>
    public bool isNeedShowYearPanel = false;

    //五局二年度活动详情
    private Dictionary<int, CSAnniversaryDesc[]> actDescDic = new Dictionary<int, CSAnniversaryDesc[]>();
    /// <summary>
    /// Keyed by iTagID; entries are replaced or added by progress responses and never removed.
    /// </summary>
    private Dictionary<int, CSAnniversaryPlan> actProcessDic = new Dictionary<int, CSAnniversaryPlan>();

    static public FYearFestivalMgr Instance
    {
        get { return mInstance; }
    }

    /// <summary>
    /// Handlers are unregistered with the same delegates that RegisterMsgHandle added.
    /// </summary>
    void OnDestroy()
    {
        mInstance = null;
        UnRegisterMsgHandle();
    }

    public void ClearAllData()
    {

    }

    /// <summary>
    /// Handlers are registered before the instance is published.
    /// </summary>
    public void InstanceInit()
    {
        RegisterMsgHandle();

        mInstance = this;
    }

    void RegisterMsgHandle()
    {
        FNetMsgManager.Instance.RegisterMsgHandler((ushort)CSMSG_ID_DEFINE.CSMSG_ID_GET_ANNIVERSAYDESC_RSP, HandleYearDescRsp);
        FNetMsgManager.Instance.RegisterMsgHandler((ushort)CSMSG_ID_DEFINE.CSMSG_ID_GET_ANNIVERSAYPROCESS_RSP, HandleYearProcessRsp);
        FNetMsgManager.Instance.RegisterMsgHandler((ushort)CSMSG_ID_DEFINE.CSMSG_ID_ANNIVERSAYWISH_RSP, HandleYearWishRsp);
    }

    void UnRegisterMsgHandle()
    {

        FNetMsgManager.Instance.UnRegisterMsgHandler(FGlobalMsgID.GetMsgID(CSMSG_ID_DEFINE.CSMSG_ID_GET_ANNIVERSAYDESC_RSP), HandleYearDescRsp);
        FNetMsgManager.Instance.UnRegisterMsgHandler(FGlobalMsgID.GetMsgID(CSMSG_ID_DEFINE.CSMSG_ID_GET_ANNIVERSAYPROCESS_RSP), HandleYearProcessRsp);
        FNetMsgManager.Instance.UnRegisterMsgHandler(FGlobalMsgID.GetMsgID(CSMSG_ID_DEFINE.CSMSG_ID_ANNIVERSAYWISH_RSP), HandleYearWishRsp);
    }

    /// <summary>
    /// A stage already cached is never requested again, so later changes for that stage are not
    /// fetched.
    /// </summary>
    public void HandleGetYearDescReq(int stage)
    {
        if (actDescDic.ContainsKey(stage)) return;

        CSGetAnniversaryDescReq csr = new CSGetAnniversaryDescReq();
        csr.iStage = stage;
        FNetMsgManager.Instance.SendMsgToServer((ushort)CSMSG_ID_DEFINE.CSMSG_ID_GET_ANNIVERSAYDESC_REQ, csr);
        FFileLogger.Log("FYearFestivalMgr::HandleGetYearDescReq(), stage:" + stage);
    }

    /// <summary>
    /// Always requests with tag 0 and installs a timeout callback; the response may hold several
    /// plans, which are merged by tag.
    /// </summary>
    public void HandleGetYearProcessReq()
    {
        CSGetAnniversaryPlanReq csr = new CSGetAnniversaryPlanReq();
        csr.iTagID = 0;
        FNetMsgManager.Instance.SendMsgToServer((ushort)CSMSG_ID_DEFINE.CSMSG_ID_GET_ANNIVERSAYPROCESS_REQ, csr, GetYearProcessTimeoutHandle, false, false, true);
        FFileLogger.Log("FYearFestivalMgr::HandleGetYearProcessReq()");
    }

    /// <summary>
    /// Only a plain timeout is logged; other timeout kinds are ignored.
    /// </summary>
    public void GetYearProcessTimeoutHandle(FTimeOutType timeOutType, ushort msgID)
    {
        if (timeOutType == FTimeOutType.TimeOut)
        {
            FFileLogger.LogError("FYearFestivalMgr::GetYearProcessTimeoutHandle() Get Year Process TimeOut");
        }
    }

    /// <summary>
    /// The row's GetAward path sends 58 with giftID 0; the result comes back in HandleYearWishRsp.
    /// </summary>
    public void HandleGetYearWishReq(int actID, int giftID = 0)
    {
        CSAnniversaryWishReq csr = new CSAnniversaryWishReq();
        csr.iAnniversaryID = actID;
        csr.iSelectIndex = giftID;
        FNetMsgManager.Instance.SendMsgToServer((ushort)CSMSG_ID_DEFINE.CSMSG_ID_ANNIVERSAYWISH_REQ, csr);
        FFileLogger.Log("FYearFestivalMgr::HandleGetYearProcessReq()");
    }

    /// <summary>
    /// Every branch returns false; the handler's work is the cache update and the event.
    /// </summary>
    public bool HandleYearDescRsp(ushort msgId, ref CSMsgBody pkg)
    {
        FFileLogger.Log("FYearFestivalMgr::HandleYearDescRsp()");

        if (msgId != FGlobalMsgID.GetMsgID(CSMSG_ID_DEFINE.CSMSG_ID_GET_ANNIVERSAYDESC_RSP)) return false;
        if (pkg == null || pkg.stGetAnniversaryDescRsp == null)
        {
            FFileLogger.LogError("FCompetitionMgr::HandleCompetitionRsp() pkg.stGetAnniversaryDescRsp");
            return false;
        }

        CSGetAnniversaryDescRsp csr = pkg.stGetAnniversaryDescRsp;
        // A response for an already cached stage overwrites it, so the latest array wins.
        if (actDescDic.ContainsKey(csr.iStage))
        {
            actDescDic[csr.iStage] = csr.astAnniversaryDesc;
        }
        else
        {
            actDescDic.Add(csr.iStage, csr.astAnniversaryDesc);
        }
        // Fired after the cache update, so listeners calling GetActDesc see the new array.
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.YearFestivalDesc, null, null);
        return false;
    }
    public bool HandleYearProcessRsp(ushort msgId, ref CSMsgBody pkg)
    {
        FFileLogger.Log("FYearFestivalMgr::HandleYearProcessRsp()");

        if (msgId != FGlobalMsgID.GetMsgID(CSMSG_ID_DEFINE.CSMSG_ID_GET_ANNIVERSAYPROCESS_RSP)) return false;
        if (pkg == null || pkg.stGetAnniversaryPlanRsp == null)
        {
            FFileLogger.LogError("FCompetitionMgr::HandleYearProcessRsp() pkg.stGetAnniversaryDescRsp");
            return false;
        }
        CSGetAnniversaryPlanRsp csr = pkg.stGetAnniversaryPlanRsp;
        CSAnniversaryPlan[] plans = pkg.stGetAnniversaryPlanRsp.astAnniversaryPlan;

        // A null plan array returns before the event, so listeners are not told to refresh.
        if (plans == null) return false;
        for (int i = 0; i < plans.Length; i++)
        {
            // Merging keeps tags missing from this response with their old values; a tag repeated
            // in one response keeps its last plan.
            if (actProcessDic.ContainsKey(plans[i].iTagID))
            {
                actProcessDic[plans[i].iTagID] = plans[i];
            }
            else
            {
                actProcessDic.Add(plans[i].iTagID, plans[i]);
            }
        }

        // Listeners calling GetActProcess and UpdateProcess after this event see the merged
        // values.
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.YearFestivalProcess, null, null);

        return false;
    }

    public bool HandleYearWishRsp(ushort msgId, ref CSMsgBody pkg)
    {
        FFileLogger.Log("FYearFestivalMgr::HandleYearWishRsp()");

        if (msgId != FGlobalMsgID.GetMsgID(CSMSG_ID_DEFINE.CSMSG_ID_ANNIVERSAYWISH_RSP)) return false;
        if (pkg == null || pkg.stAnniversaryWishRsp == null)
        {
            FFileLogger.LogError("FCompetitionMgr::HandleYearWishRsp() pkg.stAnniversaryWishRsp");
            return false;
        }

        CSAnniversaryWishRsp csr = pkg.stAnniversaryWishRsp;
        // A non-success code is shown as a tip using the code itself as the pop message id, and no
        // award popup follows.
        if (csr.iEno != (int)ERROR_TYPE.ERR_SUCCEED)
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(csr.iEno), 2f, 0, 0);
            return false;
        }

        // Only responses with id 57 get the success tip and the FEventDefine.YearFestivalWish
        // event carrying iSelectIndex; other ids just get the award popup.
        if (csr.iAnniversaryID == 57)
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(FPopMsgID.Wish_Success_Tips_ID), 2f, 0, 0);
        }
        ShowWishAward(csr.iItemId, csr.iItemRes, csr.iItemNum, csr.iAnniversaryID == 57);
        if (csr.iAnniversaryID == 57) {
            FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.YearFestivalWish, csr.iSelectIndex, null);
        }

        return false;
    }

    /// <summary>
    /// Checks the start, wish and end activities in that order, so the first active one wins if
    /// several are active.
    /// </summary>
    public FestivalStage GetYearFestivalStage()
    {

        if (FGameRoot.Instance.idipActiveMgr.CheckActiveState(WFActivityType.eWF_AC_YVAN_2016_start, 0))
        {
            return FestivalStage.One;
        }
        else if (FGameRoot.Instance.idipActiveMgr.CheckActiveState(WFActivityType.eWF_AC_YVAN_2016_wish, 0))
        {
            return FestivalStage.Two;
        }
        else if (FGameRoot.Instance.idipActiveMgr.CheckActiveState(WFActivityType.eWF_AC_YVAN_2016_end, 0))
        {
            return FestivalStage.Three;
        }

        // When none of the three activities is active, the enum value 0 is returned.
        return 0;
    }

    //打开周年庆活动界面
    public void OpenYearActPanel(FestivalStage step)
    {
        // Both overloads refuse to open any stage panel while the shop system is disabled.
        if (FSysAccessController.Instance.CheckAccessState(FSysAccessController.SystemType.TYPE_ShopSystem) == FSysAccessController.AccessState.FSAS_DISABLE)
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(400024), 2f, 0, 0);
            return;
        }

        switch (step)
        {
            case FestivalStage.One:
                FFrontEndHUD.Instance.YearActOnePanel.Show();
                break;
            case FestivalStage.Two:
                FFrontEndHUD.Instance.YearActTwoPanel.Show();
                break;
            case FestivalStage.Three:
                FFrontEndHUD.Instance.YearActThreePanel.Show();
                break;
        }
    }

    /// <summary>
    /// Uses the stage from GetYearFestivalStage; a value outside One, Two and Three opens nothing.
    /// </summary>
    public void OpenYearActPanel()
    {
        if (FSysAccessController.Instance.CheckAccessState(FSysAccessController.SystemType.TYPE_ShopSystem) == FSysAccessController.AccessState.FSAS_DISABLE)
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(400024), 2f, 0, 0);
            return;
        }

        FestivalStage step = GetYearFestivalStage();

        switch (step)
        {
            case FestivalStage.One:
                FFrontEndHUD.Instance.YearActOnePanel.Show();
                break;
            case FestivalStage.Two:
                FFrontEndHUD.Instance.YearActTwoPanel.Show();
                break;
            case FestivalStage.Three:
                FFrontEndHUD.Instance.YearActThreePanel.Show();
                break;
        }
    }

    /// <summary>
    /// Returns null for a stage with no description response yet.
    /// </summary>
    public CSAnniversaryDesc[] GetActDesc(int stage)
    {
        if (actDescDic.ContainsKey(stage))
        {
            return actDescDic[stage];
        }

        return null;
    }
    /// <summary>
    /// Returns null until a progress response has included this tag; UpdateProcess relies on that
    /// to skip unloaded rows.
    /// </summary>
    public CSAnniversaryPlan GetActProcess(int id)
    {
        if (actProcessDic.ContainsKey(id))
        {
            return actProcessDic[id];
        }

        return null;
    }

    /// <summary>
    /// Diamond items and items whose type is resource or weapon get no popup. Every other case,
    /// including an id missing from the item table, pushes the wish award popup.
    /// </summary>
    public void ShowWishAward(int resID, int revID, int num, bool isWish)
    {
        if (resID == (int)YVANItemDefine.YVAN_DIAMOND_ID)
        {
            return;
        }

        //ItemType类型：普通物品，武器
        ResItemInfo item = FTableMgr.Instance.itemDescTable.FindRecord(resID);
        int itemQuality = 0; //物品品阶
        ResItemRevInfo itemRev = FTableMgr.Instance.itemIDRevTable.FindRecord(revID);

        // An unknown revision id leaves the quality at 0.
        if (itemRev == null)
            itemQuality = 0;
        else
            itemQuality = itemRev.iQuality;

        // The category check applies only when the item id is found in the table.
        if (item != null)
        {
            switch (item.iType)//物品类型，2为资源
            {
                case (int)ItemCategory.ITEM_RESOURCE:
                    {
                        return;
                    }
                case (int)ItemCategory.ITEM_WEAPON:
                    {
                        return;
                    }
                default:
                    break;
            }
        }


        // The title and content strings come from the pop message table and are passed with the
        // raw ids and count.
        FGameRoot.Instance.popUIMgr.PushUI(new FPopUIWishAward(FTableMgr.Instance.GetPopMsgStr(FPopMsgID.Award_Wish_Title_Tips_ID), resID, revID, num, FTableMgr.Instance.GetPopMsgStr(FPopMsgID.Award_Wish_Content_Tips_ID)));
    }

    #region 转盘-年周庆活动分享
    /// <summary>
    /// True only when both the type 0 and type 1 marks exist for today.
    /// </summary>
    public bool IsSharedAnniTodayAll()
    {
        if (IsSharedAnniTodayByType(0) && IsSharedAnniTodayByType(1))
        {
            return true;
        }

        return false;
    }

    public bool IsSharedAnniTodayByType(int num)
    {
        string keyStr = GetTodayShareAnniStorePath(num);
        // PlayerPrefs.GetInt returns 0 for a missing key, so a type never marked today counts as
        // not shared; only a stored value above zero counts.
        int tagday = PlayerPrefs.GetInt(keyStr);
        if (tagday < 0)
            tagday = 0;

        if (tagday > 0)
            return true;

        return false;
    }
    /// <summary>
    /// Writes 1 or 0 under today's key; a later day builds a new key, so the mark does not carry
    /// over.
    /// </summary>
    public void SetAnniversaryShared(int num, bool tag = true)
    {
        string keyStr = GetTodayShareAnniStorePath(num);
        if (tag)
            PlayerPrefs.SetInt(keyStr, 1);
        else
            PlayerPrefs.SetInt(keyStr, 0);
    }

    /// <summary>
    /// Type 0 uses "fri" and any other number uses "spa", so 1 and 2 share the same key.
    /// </summary>
    string GetTodayShareAnniStorePath(int num)
    {
        string typeStr = String.Empty;
        if (num == 0)
        {
            typeStr = "fri";
        }
        else
        {
            typeStr = "spa";
        }

        DateTime datatime = getDateTime();

        // The key joins "AnniverShare", the unpadded year, month and day digits, the type text and
        // the global id string, so marks are kept per day and per id.
        string todaystorestr = "AnniverShare" + datatime.Year.ToString() + datatime.Month.ToString() + datatime.Day.ToString() + typeStr + FGlobalMiscData.gTutorialGIDStr;
        return todaystorestr;
    }

    /// <summary>
    /// Converts server seconds since the epoch into local time the same way the row items do, so
    /// the share keys follow the server clock, not the device clock.
    /// </summary>
    public DateTime getDateTime()
    {
        uint timesec = FGlobalPlayerData.Instance.NowServerTime;

        DateTime time = DateTime.MinValue;
        time = System.TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1, 0, 0, 0)).AddSeconds(timesec);

        return time;
    }
    #endregion
}
