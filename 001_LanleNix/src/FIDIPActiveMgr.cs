/*
 * Keeps the client's view of server-run activities and the player's progress in them.
 * FIDIPActiveMgr sends list and per-activity state requests, and its registered handlers do two
 * jobs. One rebuilds dicActive, a map from activity type code to a FIDIPActiveBase subclass made
 * by CreateActive. The other fills dicActiveState, keyed by activity ID. Each type object holds
 * its configs in a list and an ID map, and the base queries read only the list's first entry.
 * UpdateIDIPActiveState is driven with server time to prune ended configs, fire the refresh event
 * and request a full list shortly after local midnight.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using protocol;
using tdrStruct;
using tsf4g_tdr_csharp;

/// <summary>
/// Pairs one activity ID with its config; args holds the first iArgListCount entries of the
/// config's astArgList, copied by FIDIPActiveBase.OnAdd.
/// </summary>
public class FIdipAct
{
    public FIdipAct(int id, ActivityCfg cfg = null)
    {
        this.id = id;
        this.cfg = cfg;
    }

    public int id;
    public ActivityCfg cfg;
    /// <summary>
    /// Stays null when the config has no args, so every subclass loop skips such activities instead
    /// of iterating an empty list.
    /// </summary>
    public List<ActivityArgInfo> args;
}

/// <summary>
/// Holds every concurrent activity of one type, in server order. Base queries use only listAct[0],
/// while keyed subclasses look activities up through dicActKey, then dicAct.
/// </summary>
public abstract class FIDIPActiveBase
{
    /// <summary>
    /// Insertion order is the order configs arrived in; UpdateState removes entries here and in
    /// dicAct together so the two stay in step.
    /// </summary>
    public List<FIdipAct> listAct = new List<FIdipAct>();
    public Dictionary<int, FIdipAct> dicAct = new Dictionary<int, FIdipAct>();
    /// <summary>
    /// Filled only by subclasses, mapping an arg key (iCon1) to the activity ID that owns it; the
    /// base never prunes it, so a key can outlive its activity.
    /// </summary>
    public Dictionary<int, int> dicActKey = new Dictionary<int, int>();

    //创建可能多个相似活动，注意清除
    public virtual bool OnCreate(ActivityCfg net)
    {
        // Clearing first lets an object be re-created from a new config without leftover entries;
        // subclasses that keep extra maps must clear them before calling this, because the OnAdd
        // call below refills them.
        listAct.Clear();
        dicAct.Clear();
        dicActKey.Clear();
        //活动窗口OnCreate()里面不再额外添加，只调用OnAdd()
        OnAdd(net);
        return true;
    }

    /// <summary>
    /// Returns true only when a new, non-null config with an unseen iActivityID is stored; a null
    /// or duplicate ID returns false and changes nothing. UpdateState relies on the null case to
    /// let overrides rebuild their key maps without adding anything.
    /// </summary>
    public virtual bool OnAdd(ActivityCfg net)
    {
        if (net != null)
        {
            if (!dicAct.ContainsKey(net.iActivityID))
            {
                FIdipAct pAct = new FIdipAct(net.iActivityID);
                pAct.cfg = net;
                dicAct.Add(pAct.id, pAct);
                listAct.Add(pAct);

                // iArgListCount bounds the copy, so it must not exceed astArgList's length or the
                // indexer throws.
                if (pAct.cfg.iArgListCount > 0)
                {
                    pAct.args = new List<ActivityArgInfo>();
                    for (int i = 0; i < pAct.cfg.iArgListCount; ++i)
                    {
                        pAct.args.Add(pAct.cfg.astArgList[i]);
                    }
                }

                // The max fields are passed by ref, so the call can rewrite them on the stored
                // config object itself, which listAct and dicAct both reference.
                FGlobalMiscData.SetMaxForVipAndLevel(ref net.chCompassableMaxVIPLevel, net.chCompassableMinVIPLevel,
                                                     ref net.chCompassableMaxLevel, net.chCompassableMinLevel);

                return true;
            }
        }

        return false;
    }

    public virtual void OnDestroy()
    {
        listAct.Clear();
        dicAct.Clear();
        dicActKey.Clear();
    }

    /// <summary>
    /// The obj argument is ignored here. Only the first config is checked: if it has ended, all
    /// ended configs are pruned and the new first one is checked. Example: listAct [A end 100, B
    /// end 500], now 200 → A is removed, then B's begin time and visibility decide the result.
    /// </summary>
    public virtual bool CheckActiveState(int obj = 0)
    {
        uint nowSrvTime = FGlobalPlayerData.Instance.NowServerTime;

        if (listAct.Count <= 0)
        {
            return false;
        }

        FIdipAct v = listAct[0];
        //先快速比较一下，如果可能需要更新，则刷新活动列表
        if (v.cfg.dwEndTimeStamp < nowSrvTime)
        {
            UpdateState(nowSrvTime);
        }

        // The prune can empty the list, so its count is checked again before indexing.
        if (listAct.Count > 0)
        {
            return CheckCommonState(listAct[0].cfg, nowSrvTime);
        }

        return false;
    }

    /// <summary>
    /// The base ignores obj2; subclasses needing both keys must override this.
    /// </summary>
    public virtual bool CheckActiveState(int obj1, int obj2)
    {
        return CheckActiveState(obj1);
    }

    /// <summary>
    /// The loop runs at most the original count of times while j moves only past kept entries,
    /// because RemoveAt shifts the next item into slot j. Example: [A ended, B live, C ended] → A
    /// removed (j stays 0), B kept (j becomes 1), C removed, leaving [B].
    /// </summary>
    public virtual void UpdateState(uint nowSrvTime)
    {
        FIdipAct v;
        int count = listAct.Count;
        int j = 0;
        for (int i = 0; i < count; ++i)
        {
            // Once removals shrink the list, later iterations find j past its end and do nothing.
            if (j < listAct.Count)
            {
                v = listAct[j];
                //活动过期，清除
                if (v.cfg.dwEndTimeStamp < nowSrvTime)
                {
                    dicAct.Remove(v.id);
                    listAct.RemoveAt(j);
                }
                else
                {
                    ++j;
                }
            }
        }
        //额外查询下有没有新活动:传null刷新新活动
        OnAdd(null);
    }

    /// <summary>
    /// The base ignores obj and returns the first config or null when no activity is held.
    /// </summary>
    public virtual ActivityCfg GetActivityCfg(int obj = 0)
    {
        return listAct.Count > 0 ? listAct[0].cfg : null;
    }

    /// <summary>
    /// True only for a non-null config whose begin time is strictly before svrTime and whose
    /// visible VIP and level range passes; the end time is not tested here.
    /// </summary>
    protected bool CheckCommonState(ActivityCfg cfg, uint svrTime)
    {
        if (cfg != null)
        {
            if (cfg.dwBeginTimeStamp < svrTime)
            {
                return FGlobalMiscData.CheckVipAndLevelEnable(cfg.chVisableMinVIPLevel, cfg.chVisableMaxVIPLevel,
                                                                    cfg.chVisableMinLevel, cfg.chVisableMaxLevel);
            }
        }
        return false;
    }

    /// <summary>
    /// The getters below are defaults for subclasses to override: no arg info, empty text, zero
    /// rewards.
    /// </summary>
    public virtual ActivityArgInfo GetActivityInfo(int obj1, int obj2)
    { return null; }
    public virtual ActivityArgInfo GetActivityInfo(int obj = 0)
    { return null; }
    public virtual void RemoveArg(int argKey = 0)
    { }
    public virtual string GetActiveDesc(int obj = 0)
    {
        return string.Empty;
    }
    /// <summary>
    /// Returns a boxed 0; the manager unboxes with an (int) cast, so overrides must return a boxed
    /// int.
    /// </summary>
    public virtual object GetValue(int obj = 0)
    {
        return 0;
    }
    public virtual int GetAwardDiamond(int obj = 0)
    {
        return 0;
    }
    public virtual int GetAwardGold(int obj = 0)
    {
        return 0;
    }
}

/// <summary>
/// One activity's per-player data from the server: iMiscData plus the records that
/// CheckAwardIsGetted matches by iCon1 and iCon2.
/// </summary>
public class FIDIPActiveState
{
    public FIDIPActiveState(int iMiscData, ActivityUDOne[] activityUDOne = null)
    {
        this.activityUDOne = activityUDOne;
        this.iMiscData = iMiscData;
    }

    public ActivityUDOne[] activityUDOne;
    public int iMiscData;                       //杂项数据
}

/// <summary>
/// Single owner of all activity objects and states. Network handlers write dicActive and
/// dicActiveState, and the query methods only read them, returning false, null or 0 when a type or
/// ID is absent.
/// </summary>
public class FIDIPActiveMgr
{
    /// <summary>
    /// Local event ID fired after each list response, each state response and each
    /// UpdateIDIPActiveState call while any activity is held.
    /// </summary>
    private const uint EV_GET_IDIP_ACTIVE = 5043u;

    /// <summary>
    /// Type of the last list request. WF_ACTIVITY_TYPE_INVALID means a full list, which makes the
    /// response handler clear every type; any other value clears only that type, and the handler
    /// then resets it to INVALID.
    /// </summary>
    private WFActivityType curReqListType;
    /// <summary>
    /// Counts UpdateIDIPActiveState calls since the last prune; the prune runs on the call that
    /// lifts it past 10.
    /// </summary>
    private int refreshListTimer;
    /// <summary>
    /// Keyed by the config's chType, so each type has at most one object holding all of its
    /// activities.
    /// </summary>
    private Dictionary<int, FIDIPActiveBase> dicActive = new Dictionary<int, FIDIPActiveBase>();
    private Dictionary<string, string> dicIdipResPath = new Dictionary<string, string>();
    private Dictionary<int, FIDIPActiveState> dicActiveState = new Dictionary<int, FIDIPActiveState>();

    #region 初始化/销毁

    /// <summary>
    /// Clears the type map without calling OnDestroy on old entries, unlike ClearActives, then
    /// registers the handlers and loads the resource path table.
    /// </summary>
    public void InstanceInit()
    {
        dicActive.Clear();

        AttachNetEvent();
        InitIdipAdCfg();
    }

    /// <summary>
    /// Reverses InstanceInit: destroys the activities, removes the same handler delegates and drops
    /// the path table.
    /// </summary>
    private void OnDetroy()
    {          
        ClearActives();

        DetachNetEvent();
        dicIdipResPath.Clear();

    }    

    #endregion

    #region IDIP

    /// <summary>
    /// Builds a key-to-path map from the resource table; when two records share a key, the first
    /// one read is kept.
    /// </summary>
    private void InitIdipAdCfg()
    {
        dicIdipResPath.Clear();
        ResIDIPResCfg info = null;
        string keyValue = null;
        for (int i = 0; i < FTableMgr.Instance.idipResCfg.Count; ++i)
        {
            info = FTableMgr.Instance.idipResCfg.GetRecord(i);
            keyValue = FTableMgr.BytesToString(ref info.szKeyValue);
            if (!dicIdipResPath.ContainsKey(keyValue))
            {
                dicIdipResPath.Add(keyValue, FTableMgr.BytesToString(ref info.szPath));
            }
        }        
    }

    /// <summary>
    /// A null key and an unknown key both return null.
    /// </summary>
    public string GetIdipResPath(string keyValue)
    {
        if (keyValue != null && dicIdipResPath.ContainsKey(keyValue))
        {
            return dicIdipResPath[keyValue];
        }
        return null;
    }

    #endregion

    #region 网络协议

    private void AttachNetEvent()
    {
        // The same method delegates are passed to UnRegisterMsgHandler, which is what lets
        // DetachNetEvent remove them.
        FNetMsgManager.Instance.RegisterMsgHandler((ushort)SvrMsg.SVRMSG_ACTIVITYRES, HandleActityRes);
        FNetMsgManager.Instance.RegisterMsgHandler((ushort)SvrMsg.SVRMSG_ACTIVITYUDRES, HandleActityStateRsp);
    }

    private void DetachNetEvent()
    {
        FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)SvrMsg.SVRMSG_ACTIVITYRES, HandleActityRes);
        FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)SvrMsg.SVRMSG_ACTIVITYUDRES, HandleActityStateRsp);
    }

    /// <summary>
    /// Remembers the requested type before sending, so HandleActityRes knows whether to rebuild
    /// every type or only this one.
    /// </summary>
    public void HandleActityReq(WFActivityType type = WFActivityType.WF_ACTIVITY_TYPE_INVALID)
    {
        curReqListType = type;

        CSActivityReq req = new CSActivityReq();
        req.chActivityType = (sbyte)type;
        FNetMsgManager.Instance.SendMsgToServer((ushort)(SvrMsg.SVRMSG_ACTIVITYREQ), req);
    }


    /// <summary>
    /// Handles the state list and the config list independently; either can be absent. Always
    /// returns false.
    /// </summary>
    private bool HandleActityRes(ushort msgID, ref CSMsgBody pkg)
    {
        CSActivityRes res = pkg.stActivityRes;
        if (res == null)
        {
            FDebug.Log("HandleBuyRes res is null");
            return false;
        }

        if (res.stActivityUDList != null && res.stActivityUDList.astActivityUDs != null)
        {
            // The map is replaced only when a state list is present, so a response without one
            // keeps the old states; within the list the first entry for an ID wins.
            dicActiveState.Clear();
            ActivityUD[] udList = res.stActivityUDList.astActivityUDs;
            for (int i = 0; i < udList.Length; ++i)
            {
                if (!dicActiveState.ContainsKey(udList[i].iID))
                {
                    dicActiveState.Add(udList[i].iID, new FIDIPActiveState(udList[i].iMiscData, udList[i].astActivityUDOne));
                }
            }
        }

        if (res.stActivityCfgList != null && res.stActivityCfgList.astActivityCfg != null)
        {
            // Example: after HandleActityReq() every type is destroyed; after
            // HandleActityReq(WF_ACTIVITY_TYPE_CDKEY) only the CDKEY object is destroyed, and the
            // other types stay as they were.
            if (curReqListType == WFActivityType.WF_ACTIVITY_TYPE_INVALID)
            {
                ClearActives();
            }
            else
            {
                if (dicActive.ContainsKey((int)curReqListType))
                {
                    dicActive[(int)curReqListType].OnDestroy();
                    dicActive.Remove((int)curReqListType);
                }

                // Reset so that a later list response without a preceding typed request is treated
                // as a full refresh.
                curReqListType = WFActivityType.WF_ACTIVITY_TYPE_INVALID;
            }

            uint nowTime = FGlobalPlayerData.Instance.NowServerTime;
            ActivityCfg[] list = res.stActivityCfgList.astActivityCfg;
            // The loop is bounded by iNum, not the array length, so iNum must not exceed
            // astActivityCfg's length.
            for (int i = 0; i < res.stActivityCfgList.iNum; i++)
            {
                // Configs that have already ended are never stored; for example, end 1000 with now
                // 1200 is skipped.
                if (list[i].dwEndTimeStamp < nowTime)
                {
                    continue;
                }

                CreateActive(list[i]);
            }

            // Fired only when a config list arrived, after every config has been placed.
            FGameRoot.rootEventDispatcher.FireAsynchorEvent(EV_GET_IDIP_ACTIVE, null, null);
        }

        return false;
    }

    
    /// <summary>
    /// Inserts or overwrites one activity's state, then fires the refresh event; returns false on
    /// every path.
    /// </summary>
    private bool HandleActityStateRsp(ushort msgID, ref CSMsgBody pkg)
    {
        CSActivityUDRes res = pkg.stActivityUDRes;
        if (res == null)
        {
            FFileLogger.Log("HandleActityStateRes stActivityUDRes is null");
            return false;
        }

        if (res.stActivityUDs == null)
        {
            return false;
        }

        // An existing entry is updated in place, so an FIDIPActiveState reference a caller got
        // earlier from GetIdipActivityState sees the new values.
        if (dicActiveState.ContainsKey(res.stActivityUDs.iID))
        {
            dicActiveState[res.stActivityUDs.iID].iMiscData = res.stActivityUDs.iMiscData;
            dicActiveState[res.stActivityUDs.iID].activityUDOne = res.stActivityUDs.astActivityUDOne;
        }
        else
        {
            dicActiveState.Add(res.stActivityUDs.iID, new FIDIPActiveState(res.stActivityUDs.iMiscData, res.stActivityUDs.astActivityUDOne));
        }

        FGameRoot.rootEventDispatcher.FireAsynchorEvent(EV_GET_IDIP_ACTIVE, null, null);

        return false;
    }

    public FIDIPActiveState GetIdipActivityState(int activityId)
    {
        if (!dicActiveState.ContainsKey(activityId))
        {
            return null;
        }

        return dicActiveState[activityId];
    }

    /// <summary>
    /// Returns the first config of the type, like the base GetActivityCfg but with extra null
    /// checks; no expiry pruning happens here.
    /// </summary>
    public ActivityCfg GetActCfg(WFActivityType type)
    {
        FIDIPActiveBase activityBase = GetActivity(type);
        if (activityBase == null)
        {
            return null;
        }

        if (activityBase.listAct == null || activityBase.listAct.Count <= 0)
        {
            return null;
        }

        FIdipAct act = activityBase.listAct[0];
        if (act == null || act.cfg == null)
        {
            return null;
        }

        return act.cfg;
    }

    /// <summary>
    /// The reply arrives through HandleActityStateRsp, which stores it under the same ID.
    /// </summary>
    public void ReqGetActityState(int activityId)
    {
        CSActivityUDReq req = new CSActivityUDReq();
        req.iID = activityId;
        FNetMsgManager.Instance.SendMsgToServer((ushort)SvrMsg.SVRMSG_ACTIVITYUDREQ, req);
    }    
    #endregion

    /// <summary>
    /// OnDestroy runs only for type keys 1 to 99; Clear then drops every entry, including any key
    /// outside that range.
    /// </summary>
    public void ClearActives()
    {
        for (int i = 1; i < 100; ++i)
        {
            if (dicActive.ContainsKey(i))
            {
                dicActive[i].OnDestroy();
            }
        }
        dicActive.Clear();
    }

    /// <summary>
    /// Factory keyed by chType. The first config of a type creates its object and runs OnCreate,
    /// and later configs of that type go through OnAdd. An unknown type logs a warning and stores
    /// nothing, so the next config of that type logs again.
    /// </summary>
    private void CreateActive(ActivityCfg net)
    {
        if (net == null)
        {
            return;
        }

        if (!dicActive.ContainsKey(net.chType))
        {
            FIDIPActiveBase pActive = null;
            switch ((WFActivityType)net.chType)
            {
                case WFActivityType.WF_ACTIVITY_TYPE_FIRST_CHARGE: pActive = new FActiveFristPayCash(); break;
                case WFActivityType.WF_ACTIVITY_TYPE_VIP_LOTTERY: pActive = new FActiveLotteryReward(); break;
                case WFActivityType.WF_ACTIVITY_TYPE_LOGIN_REWARD: pActive = new FActiveLoginReward(); break;
                case WFActivityType.WF_ACTIVITY_TYPE_CHALLENGE: pActive = new FActivePassLevel(); break;
                case WFActivityType.WF_ACTIVITY_TYPE_GET_THREE_STARES: pActive = new FActiveGetThreeStars(); break;
                case WFActivityType.WF_ACTIVITY_TYPE_JOIN_PK: pActive = new FActiveJoinPK(); break;
                case WFActivityType.WF_ACTIVITY_TYPE_PK_WIN: pActive = new FActivePKWin(); break;
                case WFActivityType.WF_ACTIVITY_TYPE_LEVEL_DOUBLE_EXP: pActive = new FActiveLevelDoubleExp(); break;
                case WFActivityType.WF_ACTIVITY_TYPE_CHALLENGE_SCORE_UP: pActive = new FActiveChlgScoreAdd(); break;
                case WFActivityType.WF_ACTIVITY_TYPE_NORMAL_GOLD_UP: pActive = new FActiveNormalGoldAdd(); break;
                case WFActivityType.WF_ACTIVITY_TYPE_PK_SCORE_UP: pActive = new FActivePVPScoreAdd(); break;
                case WFActivityType.WF_ACTIVITY_TYPE_CHALLENGE_KILL_ALL_MONSTER: pActive = new FActiveChlgPassLevel(); break;
                case WFActivityType.WF_ACTIVITY_TYPE_TOTAL_LOGIN: pActive = new FActiveTotallogin(); break;
                case WFActivityType.WF_ACTIVITY_TYPE_LOTTERY_DISCOUNT: pActive = new FActiveLotteryDisCount(); break;
                case WFActivityType.WF_ACTIVITY_TYPE_PAY_REWARD: pActive = new FActivePayCashReward(); break;
                case WFActivityType.WF_ACTIVITY_TYPE_FREE_MOVE_PVP_OPENED: pActive = new FActiveFreeMovePVPOpen(); break;
                case WFActivityType.WF_ACTIVITY_TYPE_ACT_PROP_BAG: pActive = new FActiveActPropBag(); break;
                case WFActivityType.WF_ACTIVITY_TYPE_GVG_PVE_CLOSED: pActive = new FActiveMultiPVEClose(); break;
                case WFActivityType.WF_ACTIVITY_TYPE_GVG_TEAMPVE_AWARD: pActive = new FActiveMultiPVEReward(); break;
                case WFActivityType.WF_ACTIVITY_TYPE_GVG_PVE_SCORE_UP: pActive = new FActiveMultiPVEScore(); break;
                case WFActivityType.WF_ACTIVITY_TYPE_TOTAL_RECHARGE_REWARD: pActive = new FActiveTotalRechargeReward(); break;
                case WFActivityType.WF_ACTIVITY_TYPE_CUMULATIVE_RECHARGE_REWARD: pActive = new FActivePayReward(); break; //10天内累计充值
                case WFActivityType.WF_ACTIVITY_TYPE_ONLINE_REWARD: pActive = new FActiveOnlineReward(); break;
                case WFActivityType.WF_ACTIVITY_TYPE_JOIN_MTT_GAME: pActive = new FActiveJoinMttGame(); break;
                // WHEEL and RISING_STAR share a class but get separate instances, because their
                // chType keys differ.
                case WFActivityType.WF_ACTIVITY_TYPE_WHEEL: pActive = new FActiveSpecialDrop(); break;
                case WFActivityType.WF_ACTIVITY_TYPE_RISING_STAR: pActive = new FActiveSpecialDrop(); break;
                case WFActivityType.WF_ACTIVITY_TYPE_LOTTERY_MULTI_DISCOUNT: pActive = new FActiveLotteryMultiDiscount(); break;
                case WFActivityType.WF_ACTIVITY_TYPE_CASH_BONUS: pActive = new FActiveCashBonus(); break;
                case WFActivityType.WF_ACTIVITY_TYPE_ELD_GOAL: pActive = new FActiveOlderGoal(); break;
                case WFActivityType.WF_ACTIVITY_TYPE_NOTIFICATION_UPGRADE: pActive = new FActiveUpdateVersion(); break;
                case WFActivityType.WF_ACTIVITY_TYPE_CHALLENGE_GET_HIGH_SCORE: pActive = new FActiveChlgGetHighScore(); break;
                case WFActivityType.WF_ACTIVITY_TYPE_LM_ACTIVITY: pActive = new FActiveLMOpen(); break;
                case WFActivityType.WF_ACTIVITY_TYPE_CDKEY: pActive = new FActiveCDKey(); break;
                case WFActivityType.WF_ACTIVITY_TYPE_SHARE_REWARD: pActive = new FActiveShareAward(); break;
                case WFActivityType.WF_ACTIVITY_TYPE_ROLE_UPGRADE: pActive = new FActiveRoleUpgrade(); break;
                case WFActivityType.WF_ACTIVITY_TYPE_WX_GZH: pActive = new FActiveWXGZH(); break;
                case WFActivityType.WF_ACTIVITY_TYPE_PLATFORM_ACTIVITY: pActive = new FActivePlatformActivity(); break;
                case WFActivityType.WF_ACTIVITY_TYPE_LM_MATCH_WIN: pActive = new FActiveLMMatchWin(); break;
                case WFActivityType.WF_ACTIVITY_TYPE_LM_RANK_GOLD: pActive = new FActiveLMRankMatchXX(); break;
                case WFActivityType.WF_ACTIVITY_TYPE_LM_PROMOTION: pActive = new FActiveLMPromotion(); break;
                case WFActivityType.WF_ACTIVITY_TYPE_SHOP_GIVE_GIFT: pActive = new FActiveShopGiveGift(); break;
                case WFActivityType.WF_ACTIVITY_TYPE_IMPORTANT_MAIL: pActive = new FActiveImportMail(); break;
                case WFActivityType.WF_ACTIVITY_TYPE_HOLIDAY_MUSIC: pActive = new FActiveHolidyMusic(); break;
                case WFActivityType.WF_ACTIVITY_TYPE_SEND_BACK: pActive = new FActiveHaulBack(); break;
                case WFActivityType.WF_ACTIVITY_TYPE_YEAR_HAPPY_01: pActive = new FActiveYearActOne(); break;
                case WFActivityType.WF_ACTIVITY_TYPE_YEAR_HAPPY_02: pActive = new FActiveYearActTwo(); break;
                case WFActivityType.WF_ACTIVITY_TYPE_YEAR_HAPPY_03: pActive = new FActiveYearActThree(); break;
                case WFActivityType.WF_ACTIVITY_TYPE_SPRING_ACTIVITY_200: pActive = new FActiveSpringFestival(); break;
                case WFActivityType.WF_ACTIVITY_TYPE_DROP_BOX: pActive = new FActiveDropBox(); break;
                case WFActivityType.WF_ACTIVITY_CNEW_YEAR_FUN: pActive=new FActiveNewYearBanger(); break;
                // The welfare call runs only when this type's object is first created, not when
                // later configs are added, and only while the welfare manager exists and
                // isClearWMRed is false.
                case WFActivityType.WF_ACTIVITY_WELFARE_MC_CARD_RED:
                    pActive = new FActiveWMCardRed();
                    if (FWelfareMgr.Instance && FWelfareMgr.Instance.isClearWMRed == false)
                    {
                        FWelfareMgr.Instance.DoWMCardNewLocal();
                    }
                    break;
                case WFActivityType.WF_ACTIVITY_TYPE_STORE_LABEL_COLOR: pActive = new FActiveStoreLabelColor(); break;
				case WFActivityType.WF_ACTIVITY_NEWER_TOTAL_RECHARGE: pActive = new FActiveNewerTotalRechargeReward(); break;
				default: FDebug.LogWarning("invalid activity type:" + (WFActivityType)net.chType); break;
            }

            if (pActive != null)
            {
                // Stored before OnCreate, so the object is already in the map while its configs
                // are being added.
                dicActive.Add(net.chType, pActive);
                dicActive[net.chType].OnCreate(net);
            }
        }
        else
        {
            dicActive[net.chType].OnAdd(net);
        }

        // Runs for every prop-bag config, whether it created the object or was added to it.
        if(net.chType == (int)WFActivityType.WF_ACTIVITY_TYPE_ACT_PROP_BAG)
        {
            FBusinessMgr.Instance.RefreshActPropBag(null);
        }                                                                            
    }

    /// <summary>
    /// Each call with at least one activity bumps the counter and fires the refresh event, and
    /// every 11th such call prunes ended configs in types 1 to 100. Example: counter 10 → 11 &gt;
    /// 10 → prune, reset to 0.
    /// </summary>
    public void UpdateIDIPActiveState(uint nowSvrTime)
    {
        if (dicActive.Count > 0)
        {
            refreshListTimer++;

            if (refreshListTimer > 10)
            {
                for (int i = 1; i <= 100; ++i) //类型为1 ~ 100
                {
                    if (dicActive.ContainsKey(i))
                    {
                        dicActive[i].UpdateState(nowSvrTime);
                    }
                }

                refreshListTimer = 0;

            }
            FGameRoot.rootEventDispatcher.FireAsynchorEvent(EV_GET_IDIP_ACTIVE, null, null);
        }

        // Turns the server's seconds-since-1970 into a local date, so the window below follows the
        // device's time zone.
        System.DateTime dt = DateTime.MinValue;
        System.DateTime dtStart = System.TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1, 0, 0, 0));
        dt = dtStart.AddSeconds(nowSvrTime);
        if (dt.Hour == 0)
        {
            int time = dt.Minute * 60 + dt.Second;
            // Only 1 to 79 seconds past local midnight qualifies: 00:00:30 gives 30 and requests a
            // full list, 00:01:30 gives 90 and does not, 00:00:00 gives 0 and does not. Every call
            // inside that window sends a request.
            if (time > 0 && time < 80)
            {
                HandleActityReq();
            }
        }

    }

    #region IDIP活动

    /// <summary>
    /// The obj meaning depends on the type's class; types with no object report false.
    /// </summary>
    public bool CheckActiveState(WFActivityType type, int obj = 0)
    {
        if (!dicActive.ContainsKey((int)type))
        {
            return false;
        }

        return dicActive[(int)type].CheckActiveState(obj);
    }

    public bool CheckActiveState(WFActivityType type, int obj1, int obj2)
    {
        if (!dicActive.ContainsKey((int)type))
        {
            return false;
        }

        return dicActive[(int)type].CheckActiveState(obj1, obj2);
    }

    public bool CheckStoreLabelColorState(int labelId)
    {
        return CheckActiveState(WFActivityType.WF_ACTIVITY_TYPE_STORE_LABEL_COLOR, labelId);
    }

    public bool CheckShopGiveGiftState(int shopId)
    {
        return this.CheckActiveState(WFActivityType.WF_ACTIVITY_TYPE_SHOP_GIVE_GIFT, shopId);
    }

    public bool CheckShareAwardState(int key)
    {
        return this.CheckActiveState(WFActivityType.WF_ACTIVITY_TYPE_SHARE_REWARD, key);
    }

    public bool CheckLotteryMultiDiscount(int discount = 10)
    {
        return this.CheckActiveState(WFActivityType.WF_ACTIVITY_TYPE_LOTTERY_MULTI_DISCOUNT, discount);
    }

    public bool CheckDropBoxState()
    {
        return this.CheckActiveState(WFActivityType.WF_ACTIVITY_TYPE_DROP_BOX, 0);
    }

    public bool CheckSpecialDropState(int mode)
    {
        // Crazy mode maps to the WHEEL type and every other mode to RISING_STAR.
        if (mode == (int)OperateTime.OPERATE_TYPE_OP_CRAZY_MODE)
        {
            return CheckActiveState(WFActivityType.WF_ACTIVITY_TYPE_WHEEL);
        }

        return CheckActiveState(WFActivityType.WF_ACTIVITY_TYPE_RISING_STAR);
    }

    public bool CheckJoinChlgVSState()
    {
        return this.CheckActiveState(WFActivityType.WF_ACTIVITY_TYPE_JOIN_MTT_GAME, 0);
    }

    public bool CheckTeamPVEPassState(int levelId = 0, int idx = 0)
    {
        // Packs two numbers into one key: levelId 25, idx 2 → 25 + 2 × 10000 = 20025. The key
        // stays unique only while levelId is between 0 and 9999.
        return this.CheckActiveState(WFActivityType.WF_ACTIVITY_TYPE_GVG_TEAMPVE_AWARD, levelId + idx * 10000);
    }

    public bool CheckMultiPVECloseState()
    {
        return this.CheckActiveState(WFActivityType.WF_ACTIVITY_TYPE_GVG_PVE_CLOSED);
    }

    public bool CheckActPropBagState(int type)
    {
        return this.CheckActiveState(WFActivityType.WF_ACTIVITY_TYPE_ACT_PROP_BAG, type);
    }

    public bool CheckFreeMovePVPCloseState()
    {
        // Negated, so this also returns true when no free-move PVP activity is held at all.
        return !this.CheckActiveState(WFActivityType.WF_ACTIVITY_TYPE_FREE_MOVE_PVP_OPENED);
    }

    public bool CheckPayCashRewardState(int payNum)
    {
        return CheckActiveState(WFActivityType.WF_ACTIVITY_TYPE_PAY_REWARD, payNum);
    }

    public bool CheckLotteryDisCountState(int type)
    {
        return CheckActiveState(WFActivityType.WF_ACTIVITY_TYPE_LOTTERY_DISCOUNT, type);
    }

    public bool CheckFirstPayCashState()
    {
        return CheckActiveState(WFActivityType.WF_ACTIVITY_TYPE_FIRST_CHARGE);
    }

    public bool CheckPassLevelState(int levelId)
    {
        return CheckActiveState(WFActivityType.WF_ACTIVITY_TYPE_CHALLENGE, levelId);
    }

    public bool CheckGetThreeStarsState(int levelId)
    {
        return CheckActiveState(WFActivityType.WF_ACTIVITY_TYPE_GET_THREE_STARES, levelId);
    }
    public bool CheckLevelDoubleExpState()
    {
        //限制多倍经验开启等级
        ResGlobalCfg cfg = FTableMgr.Instance.globalCfg.FindRecord(global.MULTI_EXP_LEVEL_LIMIT_ID);
        // When the global record is missing the level gate is skipped; otherwise a role below the
        // configured level gets false without checking the activity.
        if (cfg != null && FGameRoot.Instance.roleDataManager.curLvInfo.lv < cfg.iValue)
            return false;

        return CheckActiveState(WFActivityType.WF_ACTIVITY_TYPE_LEVEL_DOUBLE_EXP);
    }

    //邀请官开启
    public bool CheckLMActivityState()
    {
        return CheckActiveState(WFActivityType.WF_ACTIVITY_TYPE_LM_ACTIVITY);
    }

    //CDKEY开启
    public bool CheckCDKeyActivityState()
    {
        return CheckActiveState(WFActivityType.WF_ACTIVITY_TYPE_CDKEY);
    }

    public bool CheckChlgScoreAddState()
    {
        return CheckActiveState(WFActivityType.WF_ACTIVITY_TYPE_CHALLENGE_SCORE_UP);
    }
    public bool CheckNormalGoldAddState(int levelType=1)
    {
        return CheckActiveState(WFActivityType.WF_ACTIVITY_TYPE_NORMAL_GOLD_UP,levelType);
    }

    public bool CheckPVPScoreAddState()
    {
        return CheckActiveState(WFActivityType.WF_ACTIVITY_TYPE_PK_SCORE_UP);
    }

    public bool CheckPVPWinState()
    {
        return CheckActiveState(WFActivityType.WF_ACTIVITY_TYPE_PK_WIN);
    }
    public bool CheckPVPJoinState()
    {
        return CheckActiveState(WFActivityType.WF_ACTIVITY_TYPE_JOIN_PK);
    }

    public bool CheckHolidayMusicState()
    {
        return CheckActiveState(WFActivityType.WF_ACTIVITY_TYPE_HOLIDAY_MUSIC);
    }

    public bool CheckNewYearBanger()
    {
        return CheckActiveState(WFActivityType.WF_ACTIVITY_CNEW_YEAR_FUN);
    }

    /// <summary>
    /// Unboxes the type object's GetValue result; returns 0 when the type has no object.
    /// </summary>
    public int GetChlgAddScorePercent()
    {
        int percent = 0; //手Q弹窗传值所要的百分数，为0为异常
        int type = (int)WFActivityType.WF_ACTIVITY_TYPE_CHALLENGE_SCORE_UP;
        if (!dicActive.ContainsKey(type))
        {
            return 0;
        }
        percent = (int)dicActive[type].GetValue();
        return percent;
    }
    public int GetNormalAddGoldPercent(int levelType=1)
    {
        int percent = 0; //手Q弹窗传值所要的百分数，为0为异常
        int type = (int)WFActivityType.WF_ACTIVITY_TYPE_NORMAL_GOLD_UP;
        if (!dicActive.ContainsKey(type))
        {
            return 0;
        }
        // Passes levelType through to GetValue, defaulting to 1 as in CheckNormalGoldAddState.
        percent=(int)dicActive[type].GetValue(levelType);
        return percent;
    }

    public int GetPVPAddScorePercent()
    {
        int percent = 0;
        int type = (int)WFActivityType.WF_ACTIVITY_TYPE_PK_SCORE_UP;
        if (!dicActive.ContainsKey(type))
        {
            return 0;
        }
        percent = (int)dicActive[type].GetValue();
        return percent;
    }

    /// <summary>
    /// Delegates to the type's own GetActivityCfg, so the meaning of obj belongs to that class.
    /// </summary>
    public ActivityCfg GetActivityCfg(WFActivityType type, int obj = 0)
    {
        if (!dicActive.ContainsKey((int)type))
        {
            return null;
        }

        return dicActive[(int)type].GetActivityCfg(obj);
    }

    /// <summary>
    /// Drops the type's object without calling its OnDestroy.
    /// </summary>
    public void RemoveActivity(WFActivityType type)
    {
        if (dicActive.ContainsKey((int)type))
        {
            dicActive.Remove((int)type);
        }
    }

    public void RemoveFirstPayCashAct()
    {
        RemoveActivity(WFActivityType.WF_ACTIVITY_TYPE_FIRST_CHARGE);
    }

    public FIDIPActiveBase GetActivity(WFActivityType type)
    {
        if (!dicActive.ContainsKey((int)type))
        {
            return null;
        }

        return dicActive[(int)type];
    }

    /// <summary>
    /// Returns the live map rather than a copy, so changes a caller makes affect the manager.
    /// </summary>
    public Dictionary<int, FIDIPActiveBase> GetAllIdipActive()
    {
        return dicActive;
    }
  
    public ActivityArgInfo GetActivityArgInfo(WFActivityType type, int obj = 0)
    {
        if (!dicActive.ContainsKey((int)type))
        {
            return null;
        }

        return dicActive[(int)type].GetActivityInfo(obj);
    }

    /// <summary>
    /// Types with no object ignore the call; what a removed arg means is up to the type's
    /// RemoveArg.
    /// </summary>
    public void RemoveActivityArg(WFActivityType type, int argKey)
    {
        if (dicActive.ContainsKey((int)type))
        {
            dicActive[(int)type].RemoveArg(argKey);
        }
    }

    //由于物品可能有多次，服务端规定activityID、iCon1、iCon2合起来才是唯一的，打开界面要比对要三个参数
    public bool CheckAwardIsGetted(int activityID, int con1, int con2)
    {
        // No state, or state without records, counts as not yet collected.
        FIDIPActiveState activityState = GetIdipActivityState(activityID);
        if (activityState == null || activityState.activityUDOne == null)
        {
            return false;
        }

        // Linear scan that stops at the first record matching both conditions; activityID has
        // already chosen the state entry.
        for (int i = 0; i < activityState.activityUDOne.Length; ++i)
        {
            if (activityState.activityUDOne[i].iCon1 == con1 && activityState.activityUDOne[i].iCon2 == con2)
                return true;
        }

        return false;
    }

    /// <summary>
    /// Reaches into the shop-gift object, if held, and asks it to run its own CheckShopItemExist.
    /// </summary>
    public void CheckShopItemExist()
    {
        if (dicActive.ContainsKey((int)WFActivityType.WF_ACTIVITY_TYPE_SHOP_GIVE_GIFT))
        {
            FActiveShopGiveGift giftAct = dicActive[(int)WFActivityType.WF_ACTIVITY_TYPE_SHOP_GIVE_GIFT] as FActiveShopGiveGift;
            giftAct.CheckShopItemExist();
        }
    }
    #endregion
}
#region 首冲活动
/// <summary>
/// Relies fully on the base behaviour: only the first config's begin time and visibility are
/// checked.
/// </summary>
public class FActiveFristPayCash : FIDIPActiveBase
{
    public FActiveFristPayCash()
    { }
}
#endregion

#region 随机抽取怪物列表
/// <summary>
/// No overrides; the base first-config check applies.
/// </summary>
public class FActiveLotteryReward : FIDIPActiveBase
{
    public FActiveLotteryReward()
    { }
}
#endregion

#region 登陆活动
/// <summary>
/// No overrides; the base first-config check applies.
/// </summary>
public class FActiveLoginReward : FIDIPActiveBase
{
    public FActiveLoginReward()
    { }
}
#endregion

#region 更新登陆奖励
/// <summary>
/// No overrides; the base first-config check applies.
/// </summary>
public class FActiveTotallogin : FIDIPActiveBase
{
    public FActiveTotallogin()
    { }
}
#endregion

#region 抽奖折扣
/// <summary>
/// Tracks discounts per arg key: dicActKey maps each arg's iCon1 to the activity that offers it,
/// and queries pass that key as obj.
/// </summary>
public class FActiveLotteryDisCount : FIDIPActiveBase
{
    public FActiveLotteryDisCount()
    { }

    /// <summary>
    /// After the base add, every held activity is rescanned, so a call with null (from UpdateState)
    /// rebuilds keys for the survivors. The first activity in list order claims a key; example: A
    /// args {1,2}, B args {2,3} → 1→A, 2→A, 3→B. Always returns false, whatever the base returned.
    /// </summary>
    public override bool OnAdd(ActivityCfg net)
    {
        base.OnAdd(net);
        ActivityArgInfo arg;
        FIdipAct act;

        for (int i = 0; i < listAct.Count; ++i)
        {
            act = listAct[i];
            if (act.args == null)
            {
                continue;
            }

            for (int j = 0; j < act.args.Count; ++j)
            {
                arg = act.args[j];
                if (!dicActKey.ContainsKey(arg.iCon1))
                {
                    dicActKey.Add(arg.iCon1, act.cfg.iActivityID);
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Looks up which activity owns key obj and checks that activity's begin time and visibility;
    /// the end time is not rechecked on this path.
    /// </summary>
    public override bool CheckActiveState(int obj)
    {
        if (dicActKey.ContainsKey(obj))
        {
            FIdipAct act;
            int actId = dicActKey[obj];

            uint nowSrvTime = FGlobalPlayerData.Instance.NowServerTime;
            // The owner was pruned earlier, so the stale key is dropped and the list is pruned and
            // rekeyed. OnAdd(null) adds no activity, so actId stays absent and this path returns
            // false, though the key may now point at another activity for the next call.
            if (!dicAct.ContainsKey(actId))
            {
                dicActKey.Remove(obj);
                UpdateState(nowSrvTime);
                if (!dicActKey.ContainsKey(obj) || !dicAct.ContainsKey(actId))
                {
                    return false;
                }
            }

            act = dicAct[actId];
            return CheckCommonState(act.cfg, nowSrvTime);
        }

        return false;
    }

    /// <summary>
    /// Removes the first arg of the owning activity whose iCon1 equals argKey, then drops the key;
    /// another activity offering the same key is not mapped until the next OnAdd rescan.
    /// </summary>
    public override void RemoveArg(int argKey = 0)
    {
        if (!dicActKey.ContainsKey(argKey))
        {
            return;
        }

        int actId = dicActKey[argKey];
        if (!dicAct.ContainsKey(actId))
        {
            return;
        }

        FIdipAct it = dicAct[actId];
        if (it.args == null)
        {
            return;
        }

        for (int i = 0; i < it.args.Count; ++i)
        {
            if (argKey == it.args[i].iCon1)
            {
                it.args.RemoveAt(i);
                dicActKey.Remove(argKey);
                break;
            }
        }
    }
}
#endregion

#region 累计充值送钻石
/// <summary>
/// Same arg-key scheme as the lottery discount, plus dicPayCash holding each key's iDiamond; the
/// two maps are meant to hold the same keys.
/// </summary>
public class FActivePayCashReward : FIDIPActiveBase
{
    /// <summary>
    /// Maps arg key (iCon1) to the diamond amount of the arg that first claimed that key.
    /// </summary>
    public Dictionary<int, int> dicPayCash = new Dictionary<int, int>();

    public FActivePayCashReward()
    { }

    public override bool OnCreate(ActivityCfg net)
    {
        // Cleared before the base call because the base OnCreate calls OnAdd, which refills this
        // map; clearing afterwards would wipe the new values.
        dicPayCash.Clear();
        base.OnCreate(net);

        return true;
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        dicPayCash.Clear();
    }

    /// <summary>
    /// Rebuilds both key maps from every held activity after the base add; unlike the lottery
    /// discount it always returns true.
    /// </summary>
    public override bool OnAdd(ActivityCfg net)
    {
        base.OnAdd(net);
        ActivityArgInfo arg;
        FIdipAct act;

        for (int i = 0; i < listAct.Count; ++i)
        {
            act = listAct[i];
            if (act.args == null)
            {
                continue;
            }

            for (int j = 0; j < act.args.Count; ++j)
            {
                arg = act.args[j];
                if (!dicActKey.ContainsKey(arg.iCon1))
                {
                    dicActKey.Add(arg.iCon1, act.cfg.iActivityID);
                    // Guarded by the dicActKey check, so Add does not throw as long as both maps
                    // hold the same keys.
                    dicPayCash.Add(arg.iCon1, arg.iDiamond);
                }
            }
        }

        return true;
    }

    /// <summary>
    /// Same lookup and stale-key handling as the lottery discount, but the diamond entry is dropped
    /// along with the key.
    /// </summary>
    public override bool CheckActiveState(int obj)
    {
        if (dicActKey.ContainsKey(obj))
        {
            FIdipAct act;
            int actId = dicActKey[obj];

            uint nowSrvTime = FGlobalPlayerData.Instance.NowServerTime;
            if (!dicAct.ContainsKey(actId))
            {
                dicActKey.Remove(obj);
                // Removed together with the key so a later OnAdd rescan can add both again without
                // a duplicate-key exception.
                dicPayCash.Remove(obj);

                UpdateState(nowSrvTime);
                if (!dicActKey.ContainsKey(obj) || !dicAct.ContainsKey(actId))
                {
                    return false;
                }
            }

            act = dicAct[actId];
            return CheckCommonState(act.cfg, nowSrvTime);
        }

        return false;
    }

    /// <summary>
    /// Removes the first matching arg, and then the key from both maps, keeping them aligned.
    /// </summary>
    public override void RemoveArg(int argKey = 0)
    {
        if (!dicActKey.ContainsKey(argKey))
        {
            return;
        }

        int actId = dicActKey[argKey];
        if (!dicAct.ContainsKey(actId))
        {
            return;
        }

        FIdipAct it = dicAct[actId];
        if (it.args == null)
        {
            return;
        }

        for (int i = 0; i < it.args.Count; ++i)
        {
            if (argKey == it.args[i].iCon1)
            {
                it.args.RemoveAt(i);
                dicActKey.Remove(argKey);
                dicPayCash.Remove(argKey);
                break;
            }
        }
    }
}
#endregion

#region 累计充值送钻石(新版-10天)
/// <summary>
/// Arg-key variant with no diamond map; its OnCreate only forwards to the base and returns true.
/// </summary>
public class FActiveTotalRechargeReward : FIDIPActiveBase
{
    public FActiveTotalRechargeReward()
    { }

    public override bool OnCreate(ActivityCfg net)
    {
        base.OnCreate(net);
        return true;
    }

    /// <summary>
    /// Rebuilds dicActKey from every held activity after the base add, first claimant winning;
    /// always returns true.
    /// </summary>
    public override bool OnAdd(ActivityCfg net)
    {
        base.OnAdd(net);
        ActivityArgInfo arg;
        FIdipAct act;

        for (int i = 0; i < listAct.Count; ++i)
        {
            act = listAct[i];
            if (act.args == null)
            {
                continue;
            }

            for (int j = 0; j < act.args.Count; ++j)
            {
                arg = act.args[j];
                if (!dicActKey.ContainsKey(arg.iCon1))
                {
                    dicActKey.Add(arg.iCon1, act.cfg.iActivityID);
                }
            }
        }

        return true;
    }

    /// <summary>
    /// Same lookup as the other keyed types: a key whose activity was pruned is dropped, and after
    /// the rebuild this path returns false.
    /// </summary>
    public override bool CheckActiveState(int obj)
    {
        if (dicActKey.ContainsKey(obj))
        {
            FIdipAct act;
            int actId = dicActKey[obj];

            uint nowSrvTime = FGlobalPlayerData.Instance.NowServerTime;
            if (!dicAct.ContainsKey(actId))
            {
                dicActKey.Remove(obj);

                UpdateState(nowSrvTime);
                if (!dicActKey.ContainsKey(obj) || !dicAct.ContainsKey(actId))
                {
                    return false;
                }
            }

            act = dicAct[actId];
            return CheckCommonState(act.cfg, nowSrvTime);
        }

        return false;
    }

    /// <summary>
    /// Removes the first arg whose iCon1 equals argKey from the owning activity, then drops the
    /// key.
    /// </summary>
    public override void RemoveArg(int argKey = 0)
    {
        if (!dicActKey.ContainsKey(argKey))
        {
            return;
        }

        int actId = dicActKey[argKey];
        if (!dicAct.ContainsKey(actId))
        {
            return;
        }

        FIdipAct it = dicAct[actId];
        if (it.args == null)
        {
            return;
        }

        for (int i = 0; i < it.args.Count; ++i)
        {
            if (argKey == it.args[i].iCon1)
            {
                it.args.RemoveAt(i);
                dicActKey.Remove(argKey);
                break;
            }
        }
    }
}
#endregion
