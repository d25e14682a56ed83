/*
 * Keeps the client's copy of the player's weapon plans, each a main-hand and off-hand weapon id
 * keyed by plan number, and exchanges plan requests with the server. The request methods each
 * build a CSEquipSchemeGameReq for query, update, set or unlock. Replies and unlock notifications
 * come through the handlers registered in AttachEvent, update the dictionary and curPlanID, and
 * fire events that lobby screens listen for. Local plan state changes only when a reply arrives,
 * never when a request is sent. InstanceInit must run before Instance is read, because it sets the
 * singleton and registers the handlers.
 */
using protocol;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One plan's two weapon ids; 0 marks an empty hand, as a freshly unlocked plan starts with both at
/// 0.
/// </summary>
public class WeaponPlan
{
    public int mainWeaponId;
    public int offWeaponId;
    public WeaponPlan(int mainId, int offId)
    {
        mainWeaponId = mainId;
        offWeaponId = offId;
    }
}

public class FWeaponPlanMgr : MonoBehaviour
{
    //替换武器方案成功
    public const int Replace_Weapon_Plan_Success_TipsId = 720;
    //武器方案界面
    public const int Weapon_Plan_TipsId = 719;
    //提取的武器在装备方案，不能替换
    public const int Weapon_Is_In_Plan_TipsId_Tiqu = 700193;
    //出售的武器在装备方案，不能替换
    public const int Weapon_Is_In_Plan_TipsId_Sale = 700194;
    //分解的武器在装备方案，不能替换
    public const int Weapon_Is_In_Plan_TipsId_Fenjie = 700195;
    //主武器为空，不能切换武器方案
    public const int Plan_Main_Weapon_Is_Empty_TipsID = 700196;
    //主武器为空,提示不能换装TipsID
    public const int Main_Weapon_Is_Empty_Could_Not_Equip_TipsID = 700221;
    //您的主副武器中含有蓝卡的武器，切换武器方案将会替换成默认武器，您还要切换武器方案吗？
    public const int Plan_Weapon_Is_On_Lans_TipsID = 700197;
    public const int Weapon_Plan_Is_Already_Use_TipsID = 700229;
    //绑定替换成功
    public const int Equip_Eapon_Success_Tips_Id = 206;
    //新增武器方案
    public const int Weapon_Plan_Tips_Id = 700222;
    //确认使用宝石解锁武器方案吗？
    public const int Ensure_Use_Gem_UnLock_Weapon_Plan_Tips_Id = 700289;
    //解锁武器方案成功
    public const int UnLock_Weapon_Plan_Tips_Id = 700290;

    //武器方案数量
    public const int MAX_WEAPON_PLAN_NUM = 4;
    /// <summary>
    /// Set only by InstanceInit and cleared in OnDestroy, so Instance is null before init and after
    /// destroy.
    /// </summary>
    private static FWeaponPlanMgr mInstance;

    /// <summary>
    /// Current plan number as last reported by the server; 0 means none, which ClearAllData sets
    /// and UpdateCurWeaponPlan treats as a reason to do nothing.
    /// </summary>
    public int curPlanID;
    /// <summary>
    /// Holds an entry only for unlocked plans, so key presence is the unlock test used by
    /// CheckWeaponPlanIsUnLock.
    /// </summary>
    private Dictionary<int, WeaponPlan> weaponPlanDic = new Dictionary<int, WeaponPlan>();

    /// <summary>
    /// Plan chosen in SwitchEquipPlay and read later by EnSureSwitchWeapon once the player answers
    /// the confirmation.
    /// </summary>
    private int waitReplacePlanID;
    /// <summary>
    /// Record the chosen plan's weapons when the confirmation is shown.
    /// </summary>
    private int replaceMainWeaponGid;
    private int replaceOffWeaponGid;
    public static FWeaponPlanMgr Instance
    {
        get
        {
            return mInstance;
        }
    }

    public int CurPlanID
    {
        get { return curPlanID; }
    }


    void Start()
    {

    }

    void OnDestroy()
    {
        mInstance = null;
    }

    public void InstanceInit()
    {
        // The singleton is set before the handlers are registered, so a reply handled right after
        // registration already finds Instance.
        mInstance = this;
        AttachEvent();
    }

    public virtual void AttachEvent()
    {
        // DetachEvent must remove these same two handlers; both methods are virtual.
        FNetMsgManager.Instance.RegisterMsgHandler((ushort)CSMsgId.CS_MSGID_CSEQUIPSCHEMEGAME_RSP, HandleWeaponPlanRsp);
        FNetMsgManager.Instance.RegisterMsgHandler((ushort)MsgID.MSGID_EQUIP_SCHEME_NOTIFY, HandleWeaponPlanNotifyRsp);
    }

    public virtual void DetachEvent()
    {
        FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)CSMsgId.CS_MSGID_CSEQUIPSCHEMEGAME_RSP, HandleWeaponPlanRsp);
        FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)MsgID.MSGID_EQUIP_SCHEME_NOTIFY, HandleWeaponPlanNotifyRsp);
    }

    public void HandleGetWeaponPlanListReq()
    {
        CSEquipSchemeGameReq req = new CSEquipSchemeGameReq();
        // A query carries an empty query body; its reply rebuilds the whole dictionary in
        // HandleWeaponQueryRsp.
        req.chOperation = (sbyte)EQUIPSCHEME_OP_TYPE.EQUIPSCHEME_OP_QUERY;
        req.stEquipSchemeDataReq = new CSEquipSchemeDataReq();
        req.stEquipSchemeDataReq.stEquipSchemeQueryReq = new CSEquipSchemeQueryReq();
        FNetMsgManager.Instance.SendMsgToServer((ushort)CSMsgId.CS_MSGID_CSEQUIPSCHEMEGAME_REQ, req);
    }

    public void HandlePlanReplaceReq(int planId, bool isMain, int weaponGId)
    {
        CSEquipSchemeGameReq req = new CSEquipSchemeGameReq();
        req.chOperation = (sbyte)EQUIPSCHEME_OP_TYPE.EQUIPSCHEME_OP_UPDATE;

        req.stEquipSchemeDataReq = new CSEquipSchemeDataReq();
        req.stEquipSchemeDataReq.stEquipSchemeUpdateReq = new CSEquipSchemeUpdateReq();
        req.stEquipSchemeDataReq.stEquipSchemeUpdateReq.iSchemeId = planId;
        // isMain picks the main-hand or off-hand update type; the stored plan changes only when
        // HandleWeaponUpdateRsp receives the reply.
        req.stEquipSchemeDataReq.stEquipSchemeUpdateReq.iUpdateType = isMain ? (int)EQUIPSCHEME_UPDATE_TYPE.EQUIPSCHEME_UPDATE_MAINHAND : (int)EQUIPSCHEME_UPDATE_TYPE.EQUIPSCHEME_UPDATE_OFFHAND; ;
        req.stEquipSchemeDataReq.stEquipSchemeUpdateReq.iId = weaponGId;

        FNetMsgManager.Instance.SendMsgToServer((ushort)CSMsgId.CS_MSGID_CSEQUIPSCHEMEGAME_REQ, req);
    }

    public void HandleChangePlanReq(int planId)
    {
        CSEquipSchemeGameReq req = new CSEquipSchemeGameReq();
        // curPlanID is not changed here; it changes when the set reply arrives.
        req.chOperation = (sbyte)EQUIPSCHEME_OP_TYPE.EQUIPSCHEME_OP_SET;

        req.stEquipSchemeDataReq = new CSEquipSchemeDataReq();
        req.stEquipSchemeDataReq.stEquipSchemeSetReq = new CSEquipSchemeSetReq();
        req.stEquipSchemeDataReq.stEquipSchemeSetReq.iSchemeId = planId;

        FNetMsgManager.Instance.SendMsgToServer((ushort)CSMsgId.CS_MSGID_CSEQUIPSCHEMEGAME_REQ, req);
    }

    public void HandleUnLockPlanReq(int planId)
    {
        CSEquipSchemeGameReq req = new CSEquipSchemeGameReq();
        req.chOperation = (sbyte)EQUIPSCHEME_OP_TYPE.EQUIPSCHEME_OP_UNLOCK;

        req.stEquipSchemeDataReq = new CSEquipSchemeDataReq();
        req.stEquipSchemeDataReq.stEquipSchemeUnlockReq = new CSEquipSchemeUnlockReq();
        req.stEquipSchemeDataReq.stEquipSchemeUnlockReq.iSchemeId = planId;

        FNetMsgManager.Instance.SendMsgToServer((ushort)CSMsgId.CS_MSGID_CSEQUIPSCHEMEGAME_REQ, req);
    }

    /// <summary>
    /// Only unlock notifications are acted on; other operations are ignored, and every path returns
    /// false.
    /// </summary>
    public bool HandleWeaponPlanNotifyRsp(ushort msgID, ref CSMsgBody pkg)
    {
        var csGameNotify = pkg.stEquipSchemeNotify;
        if (csGameNotify == null)
        {
            FFileLogger.Log("FWeaponPlanMgr::HandleWeaponPlanNotifyRsp() res is null");
            return false;
        }
        switch (csGameNotify.chOperation)
        {
            case (sbyte)EQUIPSCHEME_OP_TYPE.EQUIPSCHEME_OP_UNLOCK:
                if (csGameNotify.stEquipSchemeDataNotify == null || csGameNotify.stEquipSchemeDataNotify.stEquipSchemeUnlockNotify == null)
                {
                    FFileLogger.Log("FWeaponPlanMgr::HandleWeaponPlanNotifyRsp() stEquipSchemeDataNotify or stEquipSchemeUnlockNotify is null");
                    return false;
                }
                HandleWeaponPlanUnLock(csGameNotify.stEquipSchemeDataNotify.stEquipSchemeUnlockNotify.iSchemeId);
                break;
        }
        return false;
    }

    public bool HandleWeaponPlanRsp(ushort msgID, ref CSMsgBody pkg)
    {
        var responce = pkg.stEquipSchemeRsp;
        if (responce == null)
        {
            FFileLogger.Log("FWeaponPlanMgr::HandleWeaponPlanRsp() res is null");
            return false;
        }
        if(responce.iEno != 0)
        {
            // A nonzero error code is itself used as the message id for the popup text, and the
            // rest of the reply is skipped.
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(responce.iEno), 2f);
            return false;
        }
        if(responce.stEquipSchemeDataRsp == null)
        {
            FFileLogger.LogError("FWeaponPlanMgr::HandleWeaponPlanRsp() res.stEquipSchemeDataRsp is null");
            return false;
        }

        switch (responce.chOperation)
        {
            case (sbyte)EQUIPSCHEME_OP_TYPE.EQUIPSCHEME_OP_QUERY:
                // The query and update sub-replies may be null here; both handlers check for null
                // themselves.
                HandleWeaponQueryRsp(responce.stEquipSchemeDataRsp.stEquipSchemeQueryRsp);
                break;
            case (sbyte)EQUIPSCHEME_OP_TYPE.EQUIPSCHEME_OP_UPDATE:
                HandleWeaponUpdateRsp(responce.stEquipSchemeDataRsp.stEquipSchemeUpdateRsp);
                break;
            case (sbyte)EQUIPSCHEME_OP_TYPE.EQUIPSCHEME_OP_SET:
                if (responce.stEquipSchemeDataRsp.stEquipSchemeSetRsp == null)
                {
                    FFileLogger.LogError("FWeaponPlanMgr::HandleWeaponPlanRsp() stEquipSchemeSetRsp is null");
                    break;
                }
                // The id is stored before the synchronous event fires, so listeners read the new
                // plan.
                curPlanID = responce.stEquipSchemeDataRsp.stEquipSchemeSetRsp.iSchemeId;
                FGameRoot.rootEventDispatcher.FireSynchorEvent(GameLogicEventDefs.EVENT_SELECT_WEAPON_PLAN_CHANGE);
                break;
            case (sbyte)EQUIPSCHEME_OP_TYPE.EQUIPSCHEME_OP_UNLOCK:
                if (responce.stEquipSchemeDataRsp.stEquipSchemeUnlockRsp == null)
                {
                    FFileLogger.LogError("FWeaponPlanMgr::HandleWeaponPlanRsp() stEquipSchemeUnlockRsp is null");
                    break;
                }
                HandleWeaponPlanUnLock(responce.stEquipSchemeDataRsp.stEquipSchemeUnlockRsp.iSchemeId);
                break;
        }
        return false;
    }

    private void HandleWeaponQueryRsp(CSEquipSchemeQueryRsp rsp)
    {
        FFileLogger.Log("FWeaponPlanMgr::HandleWeaponQueryRsp()");
        // Clearing comes before the null check, so a malformed reply leaves no plans at all.
        weaponPlanDic.Clear();
        if(rsp == null || rsp.astEquipSchemeArray == null)
        {
            FFileLogger.LogError("FWeaponPlanMgr::HandleWeaponQueryRsp() rsp or rsp.astEquipSchemeArray is null");
            return;
        }
        for(int index=0; index<rsp.astEquipSchemeArray.Length; index++)
        {
            // Keys are the array index plus one, and locked entries are skipped: if only indexes 0
            // and 2 are unlocked, the keys are 1 and 3.
            if(rsp.astEquipSchemeArray[index].iUnlocked == 1)
            {
                weaponPlanDic.Add(index + 1, new WeaponPlan(rsp.astEquipSchemeArray[index].iMainHand, rsp.astEquipSchemeArray[index].iOffHand));
            }
        }
        // curPlanID is taken from the server even when that plan has no entry here.
        curPlanID = rsp.iCurrSchemeId;
    }

    private void HandleWeaponUpdateRsp(CSEquipSchemeUpdateRsp rsp)
    {
        FFileLogger.Log("FWeaponPlanMgr::HandleWeaponUpdateRsp()");
        if (rsp == null)
        {
            FFileLogger.LogError("FWeaponPlanMgr::HandleWeaponUpdateRsp() rsp or rsp.astEquipSchemeArray is null");
            return;
        }
        if(weaponPlanDic.ContainsKey(rsp.iSchemeId))
        {
            // Any update type other than main hand is stored as the off hand.
            if(rsp.iUpdateType == (int)EQUIPSCHEME_UPDATE_TYPE.EQUIPSCHEME_UPDATE_MAINHAND)
            {
                weaponPlanDic[rsp.iSchemeId].mainWeaponId = rsp.iId;
            }
            else
            {
                weaponPlanDic[rsp.iSchemeId].offWeaponId = rsp.iId;
            }
        }
        else
        {
            // An update for an unknown plan is logged and fires no success event.
            FFileLogger.LogError("FWeaponPlanMgr::HandleWeaponUpdateRsp() iSchemeId is invaild,iSchemeId:" + rsp.iSchemeId);
            return;
        }
        // The replace panel listens for this event to show its tip and leave the state.
        FGameRoot.rootEventDispatcher.FireSynchorEvent(LobbyUIEventDefs.Lobby_Replace_WeaponPlan_Success);
    }

    private void HandleWeaponPlanUnLock(int planID)
    {
        if(weaponPlanDic == null)
        {
            weaponPlanDic = new Dictionary<int, WeaponPlan>();
        }
        // The unlock reply and the unlock notification both reach this method; a second call for
        // the same plan logs and returns without firing the event again.
        if(weaponPlanDic.ContainsKey(planID))
        {
            FFileLogger.LogError("FWeaponPlanMgr::HandleWeaponPlanUnLock() is already unlock,planID:" + planID);
            return;
        }
        weaponPlanDic.Add(planID, new WeaponPlan(0, 0));
        FGameRoot.rootEventDispatcher.FireSynchorEvent(LobbyUIEventDefs.Lobby_UnLock_WeaponPlan_Success);
    }

    public void ClearAllData()
    {
        FFileLogger.Log("FWeaponPlanMgr::ClearAllData()");
        weaponPlanDic.Clear();
        curPlanID = 0;
    }

    public void SwitchEquipPlay(int planId)
    {
        // Nothing is sent when the plan is already current, unknown or has no main weapon.
        if(planId == curPlanID)
        {
            return;
        }
        if(!weaponPlanDic.ContainsKey(planId))
        {
            FFileLogger.LogError("FweaponPlanMgr::SwitchEquipPlay() planId is invaild, planId:" + planId);
            return;
        }
        if(weaponPlanDic[planId].mainWeaponId == 0)
        {
            FFileLogger.LogError("FweaponPlanMgr::SwitchEquipPlay() mainWeaponId is 0, planId:" + planId);
            return;
        }
        waitReplacePlanID = planId;
        // If either hand holds a weapon that CheckIsLansWeapon flags, the switch waits for an
        // OK/NO popup whose answer goes to EnSureSwitchWeapon; otherwise the request is sent at
        // once.
        if (FWeaponUtil.Instance.CheckIsLansWeapon(weaponPlanDic[planId].mainWeaponId) || FWeaponUtil.Instance.CheckIsLansWeapon(weaponPlanDic[planId].offWeaponId))
        {
            replaceMainWeaponGid = weaponPlanDic[planId].mainWeaponId;
            replaceOffWeaponGid = weaponPlanDic[planId].offWeaponId;
            FPopMsgMgr.Instance.Show(FTableMgr.Instance.GetPopMsgStr(FWeaponPlanMgr.Plan_Weapon_Is_On_Lans_TipsID), POPMSG_TYPE.OK_NO, string.Empty, EnSureSwitchWeapon);
            return;
        }
        HandleChangePlanReq(waitReplacePlanID);
    }

    public void EnSureSwitchWeapon(bool isSwitch)
    {
        if (isSwitch == false)
        {
            return;
        }
        // Reads the plan stored when the popup was shown; a later SwitchEquipPlay call before the
        // answer replaces it.
        HandleChangePlanReq(waitReplacePlanID);
    }

    public int GetMainWeaponGIdByPlanId(int planId)
    {
        if(!weaponPlanDic.ContainsKey(planId))
        {
            FFileLogger.LogError("FweaponPlanMgr::GetMainWeaponGIdByPlanId() planId is invaild, planId:" + planId);
            // Returns 0 for an unknown plan, the same value as an empty hand, so callers cannot
            // tell the two apart.
            return 0;
        }
        return weaponPlanDic[planId].mainWeaponId;
    }

    public int GetOffWeaponGIdByPlanId(int planId)
    {
        if (!weaponPlanDic.ContainsKey(planId))
        {
            FFileLogger.LogError("FweaponPlanMgr::GetOffWeaponGIdByPlanId() planId is invaild, planId:" + planId);
            return 0;
        }
        return weaponPlanDic[planId].offWeaponId;
    }

    public bool CheckHaveMainWeaponByPlanId(int planId)
    {
        // False both for an unknown plan and for a plan with an empty main hand.
        return GetMainWeaponGIdByPlanId(planId) != 0;
    }

    public List<int> GetPlanList()
    {
        var planList = new List<int>();
        // Returns 1 up to the entry count, capped at MAX_WEAPON_PLAN_NUM, not the actual keys:
        // with keys 1 and 3 it returns 1 and 2.
        for(int index=0; index<weaponPlanDic.Count && index < MAX_WEAPON_PLAN_NUM; index++)
        {
            planList.Add(index + 1);
        }
        return planList;
    }

    public bool CheckIsInWeaponPlan(int weaponGid)
    {
        // Scans every plan; a weaponGid of 0 matches any plan with an empty hand.
        foreach (var item in weaponPlanDic.Keys)
        {
            if (weaponPlanDic[item].mainWeaponId == weaponGid || weaponPlanDic[item].offWeaponId == weaponGid)
            {
                return true;
            }
        }
        return false;
    }

    public bool IsInWeaponPlan(int weaponGid, int planId)
    {
        if (weaponPlanDic.ContainsKey(planId))
        {
            return weaponPlanDic[planId].mainWeaponId == weaponGid || weaponPlanDic[planId].offWeaponId == weaponGid ; 
        }
        return false;
    }

    /// <summary>
    /// Sends at most two requests, one for each hand that differs from the stored current plan; the
    /// stored ids update only when the replies arrive.
    /// </summary>
    public void UpdateCurWeaponPlan(int mainGid, int offGid)
    {
        if(curPlanID == 0)
        {
            return;
        }
        if(!weaponPlanDic.ContainsKey(curPlanID))
        {
            FFileLogger.LogError("FWeaponPlanMgr::UpdateCurWeaponPlan() curPlanID is invaild:" + curPlanID);
            return;
        }
        if(mainGid != weaponPlanDic[curPlanID].mainWeaponId)
        {
            HandlePlanReplaceReq(curPlanID, true, mainGid);
        }
        if (offGid != weaponPlanDic[curPlanID].offWeaponId)
        {
            HandlePlanReplaceReq(curPlanID, false, offGid);
        }
    }

    //检查功能是否限制
    public bool IsFuncDisable()
    {
        return FGlobalMiscData.Instance.CheckFuncForbid(8) || FGlobalMiscData.Instance.CheckFuncLock(8);
    }

    public bool CheckWeaponPlanIsUnLock(int planID)
    {
        return weaponPlanDic.ContainsKey(planID);
    }
}
