/*
 * Keeps the client's view of lansquenet cards and exchanges upgrade and team messages with the
 * server. Exp, quality and one-click upgrade requests check gold, diamond or level limits first.
 * They record the items to consume in tobeDeleteItemList and send a request. The matching response
 * handler, registered in Start, then writes the new values into StorageModule data, deletes the
 * consumed items and fires dispatcher events. Battle-power change is measured by building
 * temporary data before and after the update. When LoginControl.NET_TOGGLE is off, the exp and
 * quality requests build a response themselves and call the handler directly. For battle,
 * nowFightlans, subLansList and lansInGameStateList track slot occupants, server-sent substitutes
 * and per-lansquenet death state.
 */
using System;
using System.Collections.Generic;
using protocol;
using UnityEngine;

/// <summary>
/// Reached through the static Instance property. Start must have run before any method that touches
/// subLansList or nowFightlans, because both lists are created there.
/// </summary>
public class FLansquenetManager : MonoBehaviour, IEventListener
{
    /// <summary>
    /// Start resets this to 0. IsLansquentInBattle treats any positive value as a team member being
    /// present even when no owned lansquenet resolves.
    /// </summary>
    private ulong _battleFriendId;

    /// <summary>
    /// 豪赌多角牌战斗中的首发好友，由于CSGetEnterLevelInfoRsp 没有返回对应的好友，从CSStartLevelRsp 返回
    /// 这就导致主界面表露伙伴好友的时候，在战斗开始后，就会出现好友由伙伴展示的情况，为此增加这个变量来暂存好友信息。
    /// </summary>
    public ulong battleFriendId
    {
        get
        {
            return _battleFriendId;
        }

        set
        {
            _battleFriendId = value;
        }
    }

    /// <summary>
    /// Read by IsLansquentInBattle: when true, the team counts as having a member even with no
    /// resolvable lansquenets and no battle friend.
    /// </summary>
    public bool isHireGuangsSuBoy = false;

    /// <summary>
    /// Zero or negative means no explicit choice. The getter then fills it lazily from the first
    /// taken lansquenet.
    /// </summary>
    private int displayLansquenetGID;

    /// <summary>
    /// 显示的豪赌多角牌标识
    /// </summary>
    public int DisplayLansquenetGID
    {
        get
        {
            // After the first successful read the cached gid is kept. Later changes to the taken
            // list don't affect it until the setter stores a value of 0 or less again. If the
            // taken list is empty the getter returns the unset value.
            if (displayLansquenetGID <= 0)
            {
                // 获取已装备的豪赌多角牌
                List<int> takenLansquenetGIDList = StorageModule.Instance.GetLansquenetTaken();
                if (takenLansquenetGIDList.Count > 0)
                {
                    displayLansquenetGID = takenLansquenetGIDList[0];
                }
            }

            return displayLansquenetGID;
        }

        set
        {
            displayLansquenetGID = value;
        }
    }

    #region 队伍替补信息
    /// <summary>
    /// Filled only by HandLansSubSchemeRsp from the server's list. It is then padded with empty
    /// entries (lansGid 0) up to FConstants.MAX_ON_BATTLE_LANS_COUNT, so its count is at least that
    /// constant after any accepted response.
    /// </summary>
    public List<SubstituteLansquentInfo> subLansList;

    /// <summary>
    /// Entries are created on first use by UpdateLanParallelAttrStateInfo, also via
    /// GetParallelStateData. ClearParallelAttrState empties it.
    /// </summary>
    public Dictionary<int, ParallelAttrStateData> dicLanParalleState = new Dictionary<int, ParallelAttrStateData>();	// LanquinetGid : ParallelAttrStateData
    #endregion

    #region UI交互相关
    /// <summary>
    /// Filled in slot order by InitLansGameStateData or InitNowLegalLans. Non-positive gids are
    /// kept so that an index here matches the same index in the active list.
    /// </summary>
    public List<int> nowFightlans;              //当前战斗的UI上信息,只存Gid
    /// <summary>
    /// Used by GetNowSubsiteInfo as an index into subLansList.
    /// </summary>
    public int nowSubSelectUIIndex;                  //选择替补切换位置
    public bool IsShowLeftCharatorBtnList = true;    //设置左边角色按钮点击状态
    public int nowEnterPlayIndex = -1;               //进入游戏的位置  -1为没点击
    #endregion

    #region LansGame算法逻辑相关
    //战斗游戏中的lan状态,替补信息，复活信息
    public List<LansquenetInGameState> lansInGameStateList = new List<LansquenetInGameState>();

    #endregion

    /// <summary>
    /// Resolves through FGameRoot's lansquenetDataManager on every read rather than a static field,
    /// so it follows whatever component the root holds.
    /// </summary>
    public static FLansquenetManager Instance
    {
        get
        {
            return FGameRoot.Instance.lansquenetDataManager;
        }
    }

    #region Private Members

    /// <summary>
    /// List Use for delete items in bag
    /// </summary>
    private List<FBaseProp> tobeDeleteItemList = new List<FBaseProp>();
    #endregion

    #region MonoBehaviour

    /// <summary>
    /// Called by the root during setup. Real initialization happens in Start.
    /// </summary>
    public void InstanceInit()
    {
    }

    /// <summary>
    /// Handlers are registered here and removed in OnDestroy. Responses that arrive before Start
    /// are not handled by this component.
    /// </summary>
    private void Start()
    {
        AttachEvent();
        RegisterMsgHandlers();
        // Each new component instance begins with no battle friend, empty substitute and
        // fight-slot lists.
        _battleFriendId = 0;
        subLansList = new List<SubstituteLansquentInfo>();
        subLansList.Clear();
        nowFightlans = new List<int>();
        nowFightlans.Clear();
    }

    /// <summary>
    /// Mirrors Start: drops pending consumables and unregisters every message handler so no
    /// response reaches a destroyed component.
    /// </summary>
    private void OnDestroy()
    {
        tobeDeleteItemList.Clear();
        DetachEvent();
        UnRegisterMsgHandlers();
    }
    #endregion

    #region Public Functions
    /// <summary>
    /// Builds a fresh FTempLansquenetData from the stored detail. When resID is non-zero, it first
    /// overwrites the detail's iResId so Init sees that resource. It then writes the prop's own
    /// resID back, so the stored detail is left with prop.resID after the call. Returns null when
    /// the gid is unknown.
    /// </summary>
    public FTempLansquenetData FindLansquenetData(int lansquenetGID, int resID = 0)
    {
        FLansquenetProp LanquenetProp = StorageModule.Instance.GetLansqueneInfo(lansquenetGID);

        if (LanquenetProp == null)
        {
            // Only gids inside this range are logged as lookup failures. Zero, negative or larger
            // gids return null silently.
            if (lansquenetGID > 0 && lansquenetGID < 10000000)
            {
                FDebug.Log("GetFLanquenetProp Fail! lansquenetGID=" + lansquenetGID);
            }

            return null;
        }

        FTempLansquenetData data = new FTempLansquenetData();
        // Saved before the override so the stored detail can be restored once Init has read the
        // swapped value.
        int old = LanquenetProp.resID;
        if (resID != 0)
        {
            LanquenetProp.lansquenetDetail.iResId = resID;
        }

        // 初始化临时指针相关
        data.Init(LanquenetProp.lansquenetDetail);

        // 当resID大于0时恢复就的ResId
        LanquenetProp.lansquenetDetail.iResId = old;
        return data;
    }

    /// <summary>
    /// Builds temporary data for the partner listed in the base table for detail.iResId. It returns
    /// null when the base record is missing, when iParnterID is 0, or when the partner id has no
    /// base record.
    /// </summary>
    public FTempLansquenetData GetPartnerTempData(LansquenetDetail detail)
    {
        tdrStruct.ResLansquenetBase resLansquenetBase = FTableMgr.Instance.lansquenetBaseTable.FindRecord(detail.iResId);
        if (null == resLansquenetBase)
        {
            FDebug.LogError("resLans is null");
            return null;
        }

        // 配置表等于0表示没有伙伴
        if (resLansquenetBase.iParnterID == 0 || FTableMgr.Instance.lansquenetBaseTable.FindRecord(resLansquenetBase.iParnterID) == null)
        {
            return null;
        }

        int old = detail.iResId;
        // The caller's detail is mutated for the duration of Init and restored below, so the
        // partner's data is built from the owner's other fields with the partner's resource id.
        detail.iResId = resLansquenetBase.iParnterID;

        // 初始化临时指针相关
        FTempLansquenetData data = new FTempLansquenetData();
        data.Init(detail);

        // 当resID大于0时恢复就的ResId
        detail.iResId = old;

        return data;
    }

    /// <summary>
    /// Returns 1 for an unknown gid, so callers always get a usable level.
    /// </summary>
    public int GetLansquenetLevel(int lansquenetGID)
    {
        FLansquenetProp LanquenetProp = StorageModule.Instance.GetLansqueneInfo(lansquenetGID);

        if (LanquenetProp == null)
        {
            if (lansquenetGID > 0)
            {
                FDebug.Log("GetFLanquenetProp Fail! lansquenetGID=" + lansquenetGID);
            }

            return 1;
        }

        return LanquenetProp.RealLevel;
    }

    /// <summary>
    /// Writes RealLevel only. HandleAddLansquenetExpRsp sets wLevel on the detail separately, just
    /// before calling this.
    /// </summary>
    public void setLansquenetLevel(int lansquenetGID, int level)
    {
        FLansquenetProp LanquenetProp = StorageModule.Instance.GetLansqueneInfo(lansquenetGID);

        if (LanquenetProp == null)
        {
            if (lansquenetGID > 0)
            {
                FDebug.Log("GetFLanquenetProp Fail! lansquenetGID=" + lansquenetGID);
            }

            return;
        }

        LanquenetProp.RealLevel = level;
    }

    /// <summary>
    ///  得到已激活的豪赌多角牌标识列表
    /// </summary>
    /// <returns></returns>
    public List<int> GetActiveLansList()
    {
        // Slot gids as stored. GetActiveLansIndex and InitLansGameStateData rely on positions in
        // this list being team slots.
        return StorageModule.Instance.GetLansquenetTaken();
    }

    /// <summary>
    /// 得到已激活的豪赌多角牌位置下标
    /// </summary>
    public int GetActiveLansIndex(int gid)
    {
        // IndexOf returns -1 when the gid is not taken.
        var list = StorageModule.Instance.GetLansquenetTaken();
        return list.IndexOf(gid);
    }

    /// <summary>
    /// 得到已激活的豪赌多角牌游戏战斗中位置下标
    /// </summary>
    public int GetGameInActiveLansIndex(int gid)
    {
        // Searches the current fight slots, which can hold substitutes, rather than the stored
        // active list. Returns -1 when not present.
        for (int i = 0; i < nowFightlans.Count; i++)
        {
            if (nowFightlans[i] == gid)
            {
                return i;
            }
        }

        return -1;
    }
    #endregion

    #region Add Point
    /// <summary>
    /// Each pairing here is undone in UnRegisterMsgHandlers with the same delegate. Adding a
    /// handler needs an entry in both.
    /// </summary>
    private void RegisterMsgHandlers()
    {
        /** RCS消息响应 */
        FNetMsgManager.Instance.RegisterMsgHandler((ushort)MsgID.MSG_STRENGTHEN_LANSQUENET_RSP, HandleStrengthLansquenetRsp);
        /** RCS消息响应 */
        FNetMsgManager.Instance.RegisterMsgHandler((ushort)MsgID.MSG_ADD_EXP_LANSQUENET_RSP, HandleAddLansquenetExpRsp);
        /** RCS消息响应 */
        FNetMsgManager.Instance.RegisterMsgHandler((ushort)MsgID.MSG_UPGRADE_GRADE_RSP, HandleUpgradeLansquenetQuality);

        FNetMsgManager.Instance.RegisterMsgHandler((ushort)MsgID.MSG_ONECLICL_UPGRADE_GRADE_RSP, HandOneClickUpGradeRsp);
        FNetMsgManager.Instance.RegisterMsgHandler((ushort)MsgID.MSG_ONE_CLICK_UPGRADE_INFO_RSP, HandOneClickQualityUpInfoRsp);
        FNetMsgManager.Instance.RegisterMsgHandler((ushort)MsgID.MSG_CSLANSOPTSCHEMECHANGERSP, HandLansSubSchemeRsp);

    }

    /// <summary>
    /// Called from OnDestroy.
    /// </summary>
    private void UnRegisterMsgHandlers()
    {
        FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)MsgID.MSG_STRENGTHEN_LANSQUENET_RSP, HandleStrengthLansquenetRsp);
        FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)MsgID.MSG_ADD_EXP_LANSQUENET_RSP, HandleAddLansquenetExpRsp);
        FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)MsgID.MSG_UPGRADE_GRADE_RSP, HandleUpgradeLansquenetQuality);
        FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)MsgID.MSG_ONECLICL_UPGRADE_GRADE_RSP, HandOneClickUpGradeRsp);
        FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)MsgID.MSG_ONE_CLICK_UPGRADE_INFO_RSP, HandOneClickQualityUpInfoRsp);
        FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)MsgID.MSG_CSLANSOPTSCHEMECHANGERSP, HandLansSubSchemeRsp);
    }

    #endregion

    #region IEventListener implement (event attach & dispatch)
    /// <summary>
    /// Attach to root event dispatcher.
    /// </summary>
    public virtual void AttachEvent()
    {
    }

    /// <summary>
    /// Dettach the root event dispatcher.
    /// </summary>
    public virtual void DetachEvent()
    {
    }

    /// <summary>
    /// Never consumes an event.
    /// </summary>
    public bool OnFireEvent(uint key, object param1, object param2)
    {
        return false;
    }

    public int GetListenerPriority(uint eventKey)
    {
        return 0;
    }
    #endregion

    #region Lansquenet Strength 

    public bool ReqStrengthLansquenet(int roleGID, RoleAttrType attrType)
    {
        return true;
    }

    private bool HandleStrengthLansquenetRsp(ushort msgID, ref CSMsgBody pkg)
    {
        return false;
    }

    /// <summary>
    /// Measures battle power before and after writing targetRefineLevel into one attribute level.
    /// It fires the difference, then the confirm events carrying the attribute, level and the
    /// player's current AttrPoint. Only ROLE_ATTR_2 to ROLE_ATTR_6 change data. Any other type logs
    /// an error, yet all three events still fire with the detail unchanged.
    /// </summary>
    public void ClientDoLansquenetRefine(FLansquenetProp roleData, RoleAttrType attrType, int targetRefineLevel)
    {
        // Stays 0 when the lansquenet has no temp data, so the reported delta is then the full
        // current power.
        int old = 0;

        // 计算角色的战力
        FTempLansquenetData roleTauntData = FindLansquenetData(roleData.lansquenetDetail.iId, 0);
        if (roleTauntData != null)
        {
            old = roleTauntData.attrCalculator.BattlePower;
        }

        // targetRefineLevel is cast to ushort, so values outside 0..65535 wrap.
        switch (attrType)
        {
            case RoleAttrType.ROLE_ATTR_2:
                roleData.lansquenetDetail.wAttr2Level = (ushort)targetRefineLevel;
                break;
            case RoleAttrType.ROLE_ATTR_3:
                roleData.lansquenetDetail.wAttr3Level = (ushort)targetRefineLevel;
                break;
            case RoleAttrType.ROLE_ATTR_4:
                roleData.lansquenetDetail.wAttr4Level = (ushort)targetRefineLevel;
                break;
            case RoleAttrType.ROLE_ATTR_5:
                roleData.lansquenetDetail.wAttr5Level = (ushort)targetRefineLevel;
                break;
            case RoleAttrType.ROLE_ATTR_6:
                roleData.lansquenetDetail.wAttr6Level = (ushort)targetRefineLevel;
                break;
            default:
                FDebug.LogError("Invalid attrType=" + attrType);
                break;
        }

        // 获取当前战力
        roleTauntData = FindLansquenetData(roleData.lansquenetDetail.iId, 0);
        int current = 0;
        if (roleTauntData != null)
        {
            current = roleTauntData.attrCalculator.BattlePower;
        }

        // A rise from 1200 to 1350 power fires 150. A fall fires a negative delta.
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.STRENGTHE_DA_LansKnGT_LANSETDATA, current - old);

        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.STRENGTHE_UP_Confirm_LansKnGT, attrType, targetRefineLevel);
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.STRENGTHE_UP_Confirm_END_LansKnGT, roleData.lansquenetDetail.iId, FGlobalPlayerData.Instance.AttrPoint);
    }

    /// <summary>
    /// Exp upgrade by consumable resource ids. The gold cost is a tenth of the exp of the selected
    /// items, capped by FUIActorUtil at the exp needed to reach the current max level. Example:
    /// 5300 exp with a cap of 4000 costs 400 gold; integer division drops remainders. Leveling is
    /// refused once the lansquenet's level reaches the main role's level. Success means the request
    /// was sent or simulated, not that the server accepted it.
    /// </summary>
    public bool ReqAddLansquenetExp(int lansGID, List<int> resIds)
    {
        FTempLansquenetData roleData = FindLansquenetData(lansGID, 0);
        if (roleData == null)
        {
            FDebug.LogError("roleData is null!");
            return false;
        }

        // Level before the upgrade, compared with the main role's level further down.
        int old = roleData.level;
        int iAllExpPrice = FUIActorUtil.Instance.GetNowAllItemExp();
        if (iAllExpPrice > FUIActorUtil.Instance.GetToNowMaxLevelNeedExp())
        {
            iAllExpPrice = FUIActorUtil.Instance.GetToNowMaxLevelNeedExp();
        }

        // Integer division: 2345 exp becomes 234 gold.
        iAllExpPrice = iAllExpPrice / 10;
        // The second argument asks the check to handle the not-enough case itself. This method
        // just returns false.
        if (!FGlobalPlayerData.Instance.CheckIsGoldEnough(iAllExpPrice, true))
        {
            return false;
        }

		//等级超过队长等级      
		if (StorageModule.Instance == null)
		{
			return false;
		}

		// If the main role can't be found, the level cap is not applied.
		FMainRoleProp role = StorageModule.Instance.GetMainRoleInfo(StorageModule.Instance.GetMainRoleGID());
		if (role != null && old >= role.teamMemberDetail.iLevel)
		{
			FPopMsgMgr.Instance.Show(FTableMgr.Instance.GetPopMsgStr(700004), POPMSG_TYPE.OK, FTableMgr.Instance.GetPopMsgStr(102));
			return false;
		}

        // Cleared before filling so the response handler deletes only the items of this request.
        // The list stays filled until the next request clears it.
        tobeDeleteItemList.Clear();
        if (LoginControl.NET_TOGGLE)
        {
            CSAddLansquenetEXPReq req = new CSAddLansquenetEXPReq();
            req.iTarget = roleData.lansquenetGID;
            req.iItemCnt = resIds.Count;
            // At most six items go into the request. Only ids with a consume prop are queued for
            // deletion when the response arrives.
            for (int i = 0; i < resIds.Count && i < 6; ++i)
            {
                FConsumeProp consumeProp = StorageModule.Instance.GetConsumeInfo(resIds[i]);
                if (consumeProp != null)
                {
                    tobeDeleteItemList.Add(consumeProp);
                }
                req.astItemList[i].iResId = resIds[i];
                req.astItemList[i].iInstId = 0;
                req.astItemList[i].nCnt = 1;
            }

            // The reply comes back through HandleAddLansquenetExpRsp, which was registered in
            // Start.
            FNetMsgManager.Instance.SendMsgToServer((ushort)MsgID.MSG_ADD_EXP_LANSQUENET_REQ, req);
        }
        else
        {

            // Offline path: same bookkeeping as the networked path, then a response is built
            // locally.
            for (int i = 0; i < resIds.Count && i < 6; ++i)
            {
                FConsumeProp consumeProp = StorageModule.Instance.GetConsumeInfo(resIds[i]);
                if (consumeProp != null)
                {
                    tobeDeleteItemList.Add(consumeProp);
                }
            }

            CSMsgBody msg = new CSMsgBody();
            msg.construct((long)MsgID.MSG_ADD_EXP_LANSQUENET_RSP);
            CSAddLansquenetEXPRsp rsp = msg.stAddLansquenetEXPRsp;
            rsp.iEno = 0;
            rsp.iTarget = roleData.lansquenetGID;

            // Offline exp counts every id in resIds, not just the first six. Each id adds
            // ItemToExp, which is 0 for ids missing from the item table.
            int expToGain = 0;
            for (int i = 0; i < resIds.Count; i++)
            {
                expToGain += ItemToExp(resIds[i]);
            }

            // GetLevelAfterGainExp writes the leftover exp into rsp.iExp and returns the new
            // level. Its last argument passes the lansquenet's max level.
            rsp.iLevel = roleData.GetLevelAfterGainExp(expToGain, out rsp.iExp, roleData.maxlevel);

            // Runs the same handler as a server reply, so storage, deletions and events follow one
            // path in both modes.
            HandleAddLansquenetExpRsp((ushort)MsgID.MSG_ADD_EXP_LANSQUENET_RSP, ref msg);
        }

        return true;
    }

    /// <summary>
    /// Variant taking items with counts. The gold cost here is a tenth of the total exp between the
    /// current level and the next in the upgrade table. Example: totals 8000 and 9500 cost 150
    /// gold. It fails if either level has no row, if gold is short, or if the main role's level is
    /// reached. Only the networked path sends anything.
    /// </summary>
    public bool ReqAddLansquenetExp(int lansGID, List<ActorEatItem> resIds)
    {
        FTempLansquenetData roleData = FindLansquenetData(lansGID, 0);
        if (roleData == null)
        {
            FDebug.LogError("roleData is null!");
            return false;
        }

        // Also used as the upgrade-table key, so level N looks up rows N and N+1.
        int old = roleData.level;

        tdrStruct.ResLansquenetUpgrade resOldLevel = FTableMgr.Instance.lansquenetUpgrade.FindRecord(old);
        tdrStruct.ResLansquenetUpgrade resNewLevel =  FTableMgr.Instance.lansquenetUpgrade.FindRecord(old+1);
        if (resOldLevel == null || resNewLevel == null)
        {
            return false;
        }
        int iAllExpPrice = (resNewLevel.iTotalExp - resOldLevel.iTotalExp) / 10;
        if (!FGlobalPlayerData.Instance.CheckIsGoldEnough(iAllExpPrice, true))
        {
            return false;
        }

		//等级超过队长等级      
		FMainRoleProp role = StorageModule.Instance.GetMainRoleInfo(StorageModule.Instance.GetMainRoleGID());
		// Same level cap as the other overload, but shown as a timed tip instead of an OK dialog.
		if (role != null && old >= role.teamMemberDetail.iLevel)
		{
			FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(700004), 2f, 0f, 0f);
			return false;
		}

        // Holds props for the response handler to delete, as in the other overload.
        tobeDeleteItemList.Clear();
        if (LoginControl.NET_TOGGLE)
        {
            CSAddLansquenetEXPReq req = new CSAddLansquenetEXPReq();
            req.iTarget = roleData.lansquenetGID;
            req.iItemCnt = resIds.Count;
            // Up to six entries are written. iItemCnt still carries the full list count.
            for (int i = 0; i < resIds.Count && i < 6; ++i)
            {
                FConsumeProp consumeProp = StorageModule.Instance.GetConsumeInfo(resIds[i].resid);
                if (consumeProp != null)
                {
                    tobeDeleteItemList.Add(consumeProp);
                }
                req.astItemList[i].iResId = resIds[i].resid;
                // A missing consumeProp is sent with instance id 0.
                req.astItemList[i].iInstId = consumeProp != null ? consumeProp.gID : 0;
                // The count is cast to Int16, so a count above 32767 wraps.
                req.astItemList[i].nCnt = (Int16)resIds[i].num;
            }

            FNetMsgManager.Instance.SendMsgToServer((ushort)MsgID.MSG_ADD_EXP_LANSQUENET_REQ, req);
        }
        else
        {
        }

        return true;
    }

    /// <summary>
    /// Returns false only for a wrong message id or a missing body. Once the response is recognised
    /// it returns true, even when it carries an error or names an unknown target.
    /// </summary>
    private bool HandleAddLansquenetExpRsp(ushort msgID, ref CSMsgBody pkg)
    {
        if (msgID != (ushort)MsgID.MSG_ADD_EXP_LANSQUENET_RSP)
        {
            FDebug.LogError("invalid Msg=" + msgID);
            return false;
        }

        CSAddLansquenetEXPRsp rsp = pkg.stAddLansquenetEXPRsp;
        if (rsp == null)
        {
            FDebug.LogError(MsgID.MSG_ADD_EXP_LANSQUENET_RSP + " 's pkg is not an valid CSAddLansquenetEXPRsp");
            return false;
        }

        // On an error the pending item list is left as is and no storage changes. The popup shows
        // only when the table maps the error code to a popup type.
        if (rsp.iEno != 0)
        {
            if (FTableMgr.Instance.GetPopMsgType(rsp.iEno) != POPMSG_TYPE.NONE)
            {
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(rsp.iEno), 2f, 0f, 0f);
            }

            FDebug.LogError("AddLansquenetExp Failed, ErrorNumber=" + rsp.iEno);
            return true;
        }

        FLansquenetProp RoleData = StorageModule.Instance.GetLansqueneInfo(rsp.iTarget);
        if (RoleData == null)
        {
            FDebug.LogError("msg.iTarget=" + rsp.iTarget + " 's FSingleRoleData is not exits!");
            return true;
        }

		// Items whose gID is 0 or less are skipped, so only real instances are removed from the
		// bag.
		for (int i = 0; i < tobeDeleteItemList.Count; i++)
		{
			if (tobeDeleteItemList[i].gID <= 0)
			{
				continue;
			}
			
			StorageModule.Instance.DeleteProp(tobeDeleteItemList[i]);
		}

        // 记录原始角色战力
        FTempLansquenetData roleTauntData = FindLansquenetData(RoleData.lansquenetDetail.iId, 0);
        // Power is read before the level and exp are written, so the event below carries only the
        // change caused by this response.
        int old = roleTauntData == null ? 0 : roleTauntData.attrCalculator.BattlePower; ;
        // The detail's wLevel and RealLevel are kept in step here. FindLansquenetData reads the
        // detail, so both must be set before the second measurement.
        RoleData.lansquenetDetail.wLevel = (ushort)rsp.iLevel;
        setLansquenetLevel(RoleData.lansquenetDetail.iId, rsp.iLevel);
        RoleData.lansquenetDetail.iLevelExp = rsp.iExp;

        // 记录当前角色战力
        roleTauntData = FindLansquenetData(RoleData.lansquenetDetail.iId, 0);
        int current = roleTauntData == null ? 0 : roleTauntData.attrCalculator.BattlePower; ;
        // Fired before the level and exp events, so power listeners run first.
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.STRENGTHE_DA_LansKnGT_LANSETDATA, current - old);

        // Pushes the new level, then the exp, to the UI through two more events.
        ClientDoLansquenetGainExp(RoleData);

        return true;
    }

    /// <summary>
    /// Fires events only. The caller has already written the values it reports.
    /// </summary>
    public bool ClientDoLansquenetGainExp(FLansquenetProp lansData)
    {
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.STRENGTHE_DA_LansKnSE_LEVEL, lansData.lansquenetDetail.wLevel);
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.STRENGTHE_DA_LansKnSE_LEVELEXP, lansData.lansquenetDetail.iLevelExp);
        return true;
    }

    /// <summary>
    /// Requests a quality step, using other lansquenet instances as material. It refuses at max
    /// quality, when the quality table has no row for the current quality, or when gold or diamonds
    /// from that row are short. Offline it simulates a response at quality + 1.
    /// </summary>
    public bool ReqUpgradeLansquenetQuality(int lansGID, List<int> lansGIDs)
    {
		FTempLansquenetData tempRole = FindLansquenetData(lansGID, 0);
        if (tempRole == null)
        {
            FDebug.Log("lansGID 's data not extits!");
            return false;
        }

        // With quality 5 and maxQuality 5, nothing is sent.
        if (tempRole.quality >= tempRole.maxQuality)
        {
            FDebug.Log("lansquenet has reached max quality!");
            return false;
        }

        // The cost row is keyed by the current quality, not the target quality.
        tdrStruct.ResLansquenetQuality qualityCfg = FTableMgr.Instance.lansquenetQualityTable.FindRecord(tempRole.quality);
        if (null == qualityCfg)
        {
            FDebug.LogError("GetqualityCfg Error In ReqUpgradeLansquenetquality");
            return false;
        }
        if (!FGlobalPlayerData.Instance.CheckIsGoldEnough(qualityCfg.iNeedGold, true))
        {
            return false;
        }

        if (!FGlobalPlayerData.Instance.CheckIsDiamondEnough(qualityCfg.iNeedDiamond, true, 400003, null))
        {
            return false;
        }

        // The material lansquenets found in storage are held here until the response deletes them.
        tobeDeleteItemList.Clear();
        if (LoginControl.NET_TOGGLE)
        {
            CSUpgradeGradeReq req = new CSUpgradeGradeReq();
			req.iTarget = tempRole.lansquenetGID;
			req.iGrade = tempRole.quality;
            req.iItemCnt = lansGIDs.Count;
            // iInstId is always the gid given. iResId is 0 when the gid is not found in storage.
            // At most six materials are written.
            for (int i = 0; i < lansGIDs.Count && i < 6; ++i)
            {
                FLansquenetProp lansProp = StorageModule.Instance.GetLansqueneInfo(lansGIDs[i]);
                if (lansProp != null)
                {
                    tobeDeleteItemList.Add(lansProp);
                    req.astItemList[i].iResId = lansProp.resID;
                }
                else
                {
                    req.astItemList[i].iResId = 0;
                }

                req.astItemList[i].iInstId = lansGIDs[i];
                req.astItemList[i].nCnt = 1;
            }

            FNetMsgManager.Instance.SendMsgToServer((ushort)MsgID.MSG_UPGRADE_GRADE_REQ, req);
        }
        else
        {

            for (int i = 0; i < lansGIDs.Count && i < 6; ++i)
            {
                FLansquenetProp lansProp = StorageModule.Instance.GetLansqueneInfo(lansGIDs[i]);
                if (lansProp != null)
                {
                    tobeDeleteItemList.Add(lansProp);
                }
            }

            CSMsgBody msg = new CSMsgBody();
            msg.construct((long)MsgID.MSG_UPGRADE_GRADE_RSP);
            CSUpgradeGradeRsp rsp = msg.stUpgradeGradeRsp;
            rsp.iEno = 0;
            rsp.iTarget = tempRole.lansquenetGID;
			// The simulated result is one step above the current quality.
			rsp.iGrade = tempRole.quality + 1;

            HandleUpgradeLansquenetQuality((ushort)MsgID.MSG_UPGRADE_GRADE_RSP, ref msg);
        }

        return true;
    }

    /// <summary>
    /// Same return pattern as the exp handler: true once the message is recognised, even on error
    /// or unknown target.
    /// </summary>
    private bool HandleUpgradeLansquenetQuality(ushort msgID, ref CSMsgBody pkg)
    {
        if (msgID != (ushort)MsgID.MSG_UPGRADE_GRADE_RSP)
        {
            FDebug.LogError("invalid Msg=" + msgID);
            return false;
        }

        CSUpgradeGradeRsp rsp = pkg.stUpgradeGradeRsp;
        if (rsp == null)
        {
            FDebug.LogError(MsgID.MSG_UPGRADE_GRADE_RSP + " 's pkg is not an valid CSUpgradeGradeRsp");
            return false;
        }

        if (rsp.iEno != 0)
        {
            if (FTableMgr.Instance.GetPopMsgType(rsp.iEno) != POPMSG_TYPE.NONE)
            {
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(rsp.iEno), 2f, 0f, 0f);
            }

            FDebug.LogError("UpgradeLansquenetQuality Failed, ErrorNumber=" + rsp.iEno);
            return true;
        }

        FLansquenetProp RoleData = StorageModule.Instance.GetLansqueneInfo(rsp.iTarget);
        if (RoleData == null)
        {
            FDebug.LogError("msg.iTarget=" + rsp.iTarget + " 's FSingleRoleData is not exits!");
            return true;
        }

        // iGrade is truncated to a byte when stored in bQuality.
        UpgradeLansquenetQuality(RoleData, (byte)rsp.iGrade);
        return true;
    }

    // 强化成功，同步强化数据(品阶信息)
    private bool ClientDoUpgradeLansquenetQuality(FLansquenetProp lansData)
    {
        if (lansData == null)
        {
            FDebug.Log("lansGID 's data not extits!");
            return false;
        }

        // Sends the lansquenet gid and its new quality to listeners.
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.STRENGTHE_DA_LansKnGT_QUALITY, lansData.lansquenetDetail.iId, lansData.lansquenetDetail.bQuality);
        return true;
    }

    /// <summary>
    /// 返回升为1级经验换算升多级的经验和物品换算成经验
    /// </summary>
    /// <param name="resId"></param>
    /// <returns></returns>
    private int ItemToExp(int resId)
    {
        // Returns the table exp for any found item. An item outside the checked type and subtype
        // is only logged and still counts. An unknown id gives 0.
        tdrStruct.ResItemInfo itemInfo = FTableMgr.Instance.itemDescTable.FindRecord(resId);
        if (null != itemInfo)
        {
            if (itemInfo.iType != 3 || itemInfo.iSubType != 6)
            {
                FDebug.Log("Item itemResId=" + resId + " is not an expcard");
            }

            return itemInfo.iExp;
        }

        return 0;
    }

    public void RemoveLansquenet(int lansquenetGID)
    {
        StorageModule.Instance.RemoveLansquenet(lansquenetGID);
    }

    /// <summary>
    /// 判断某个多角牌是否在activeList，激活列表中
    /// </summary>
    public bool IsLansquentIsActive(int lansquenetGID)
    {
		List<int> activeList = StorageModule.Instance.GetLansquenetTaken();

        // True when the gid appears in any taken slot.
        return activeList.FindIndex(i => { return i == lansquenetGID; }) >= 0;
    }


    /// <summary>
    /// 请求转换Player
    /// </summary>
    /// <param name="lansquenetGID"></param>
	public void HandlePlayChangeReq(int lansquenetGID, int index)
	{
        // Nothing is sent when the slot index has no active lansquenet according to StorageModule.
        if (StorageModule.Instance.GetActiveLanquenetGIdByIndex(index) < 0)
        {
            return;
        }

		CSChangePlayListReq changeReq = new CSChangePlayListReq();
		// The request carries index + 1, so slot 0 here is sent as 1.
		changeReq.iIndex = index + 1;
		changeReq.iChangeType = FConstants.NET_PLAY_LIST_INEX_TYPE_POS;
		changeReq.iTarget = lansquenetGID;

		FDebug.Log("[FLansquenetManager]:HandlePlayChangeReq slot:" + changeReq.iIndex + " roleGID:" + changeReq.iTarget);
		FNetMsgManager.Instance.SendMsgToServer((ushort)MsgID.MSG_CHANGE_PLAY_NUM, changeReq);
	}
    #endregion

    //检查现在是否全部是token武器
    public bool IsAllTokenWeapon()
    {
        // Returns false as soon as a taken lansquenet with weapon info has an empty main or off
        // hand. Entries without weapon info are skipped, and an empty team returns true.
        List<int> lanList = StorageModule.Instance.GetLansquenetTaken();
        for (int i=0;i< lanList.Count;i++)
        {
            PlayListDetail info = StorageModule.Instance.GetPlayerWeaponTakenInfo(lanList[i]);
            if (info != null)
            {
                if (info.iMainHandID == 0 || info.iOffHandID == 0)
                {
                    //任意一个武器位上的lan没装备
                    return false;
                }
            }
        }

        //全是token武器
        return true;
    }

    //检查是否有Lan在队伍里
    public bool IsLansquentInBattle()
    {
        // True if any taken gid still resolves to stored data. Failing that, a battle friend or
        // the hire flag also counts.
        List<int> lanList = StorageModule.Instance.GetLansquenetTaken();
        for(int i=0;i< lanList.Count;i++)
        {
            FTempLansquenetData tempData = FindLansquenetData(lanList[i],0);
            if (tempData!=null)
            {
                //有一个活着的就返回
                return true;
            }
        }

        if(Instance.battleFriendId > 0 || Instance.isHireGuangsSuBoy)
        {
            //除了lans有boy也是有
            return true;
        }
        return false;
    }

    /// <summary>
    /// Checks whether a lansquenet may occupy slot index without duplicating a resource already on
    /// the team. The base table flag iIsCanMulitOnBattle allows duplicates outright. Otherwise
    /// every other active slot is compared by resId, ignoring the slot being filled. Example:
    /// active [11, 12, 13], placing a lansquenet whose resId equals that of 13 into slot 0 fails.
    /// Placing it into slot 2 passes, since slot 2 is skipped.
    /// </summary>
    public bool IsLansquenetCanOnBattle(int gid,int index)
    {
        FTempLansquenetData tempData = FindLansquenetData(gid, 0);
        if (tempData == null)
        {
            FDebug.LogError("GetFtempLansquenetData Is Null In IsLansquenetCanONbattle");
            return false;
        }

        // Resource id comes from the temp data, so it reflects the stored detail after
        // FindLansquenetData's restore.
        int resId = tempData.resId;
        tdrStruct.ResLansquenetBase resData = FTableMgr.Instance.lansquenetBaseTable.FindRecord(resId);

        //如果有重复上阵效果标识直接返回true，不需要判断是否有重复的
        if (resData.iIsCanMulitOnBattle > 0)
        {
            return true;
        }

        //以下是没有重复上阵的效果：
        //一个lans上阵后把其他所有的lans判断一下
        bool isCanOn = true;
        var list = GetActiveLansList();
        for (int i = 0; i < list.Count; i++)
        {
            // The target slot is skipped, so replacing a lansquenet with another of the same
            // resource is allowed.
            if (index == i)
            {
                continue;
            }

            FTempLansquenetData tem = FindLansquenetData(list[i], 0);
            if (tem != null)
            {
                if (tem.resId == resId)
                {
                    //如果当前位置不是那个index,那说明有重复的lans上阵
                    isCanOn = false;
                }
            }
        }

        //所有上阵的都没有这个resid，说明当前上阵没问题
        return isCanOn;
    }

    #region 并发属性相关
    /// <summary>
    /// 判断一个lans并发属性是否有主动触发的效果 
    /// 判断并发属性当前等级，基于主动触发的buff,item,以及那个Event
    /// </summary>
    public bool IsZhuDongSkillLans(int resId, int quality)
    {
        // Always false in PVP, whatever the table says.
        if (FGlobalMiscData.Instance.IsPVPMode())
        {
            return false;
        }

        // quality is 1-based: quality 3 reads astParallels[2]. Values above the array length are
        // logged; zero or negative values return false.
        tdrStruct.ResParallel parallalData = FTableMgr.Instance.parallelTable.FindRecord(resId);
        if (parallalData.astParallels.Length < quality)
        {
            FFileLogger.LogError("FUITeamInfoPanel::IsZhuDongSkillLans() localParalles.astParallels.Length is less than quality, length:" + parallalData.astParallels.Length + " quality:" + quality);
            return false;
        }
        else if (quality <= 0)
        {
            return false;
        }

        // Attribute ids at this quality are checked in order, and the first one whose trigger
        // event is 9 decides the result. Missing ids are logged as warnings and skipped.
        int[] parallelIDs = parallalData.astParallels[quality - 1].ParallelIDs;
        tdrStruct.ResParallelAttr parallelAttr = null;
        //主动触发的类别之后添加
        for (int i = 0; i < parallelIDs.Length; i++)
        {
            parallelAttr = FTableMgr.Instance.parallelAttrTable.FindRecord(parallelIDs[i]);
            if (null == parallelAttr)
            {
                FDebug.LogWarning("FUITeamInfoPanel::IsZhuDongSkillLans() attr is null, buffId:" + parallelIDs[i]);
            }
            else
            {
                //默认Event是9表示是主动触发的效果
                if (parallelAttr.iTriggerEventID == 9)
                {
                    return true;
                }
            }
        }

        return false;
    }
    //刷新并发buff列表
    public void UpdateLanParallelAttrStateInfo(int gid, int passedTime, bool isActive)
    {
        // PVP and non-positive gids leave the dictionary untouched.
        if (FGlobalMiscData.Instance.IsPVPMode())
        {
            return;
        }

        if (gid <= 0)
        {
            return;
        }

        if (dicLanParalleState == null)
        {
            dicLanParalleState = new Dictionary<int, ParallelAttrStateData>();
        }

        // Negative times are stored as 0.
        passedTime = Mathf.Max(0, passedTime);
        ParallelAttrStateData data = null;
        // An existing null entry is left as is. Only a missing key creates a new state.
        if (dicLanParalleState.ContainsKey(gid))
        {
            data = dicLanParalleState[gid];
            if(data != null)
            {
                data.passedTime = passedTime;
                data.isActive = isActive;
            }
        }
        else
        {
            data = new ParallelAttrStateData(gid, passedTime, isActive);
            dicLanParalleState.Add(gid, data);
        }
    }


    /// <summary>
    /// On a miss this returns null but seeds an entry with time 0 and inactive. A second call for
    /// the same gid then returns that entry, except in PVP or for gid 0 or less, where nothing is
    /// seeded.
    /// </summary>
    public ParallelAttrStateData GetParallelStateData(int gid)
    {
        if (dicLanParalleState.ContainsKey(gid))
        {
            return dicLanParalleState[gid];
        }

        //没有列表则刷新一次列表
        UpdateLanParallelAttrStateInfo(gid, 0, false);
        // Still null on this first call, even though an entry may now exist.
        return null;
    }
    //清除上阵多角牌数据
    public void ClearParallelAttrState()
    {
        // The null check guards against the dictionary being absent.
        if (dicLanParalleState != null)
        {
            dicLanParalleState.Clear();
        }
    }
    #endregion

    #region 多角牌升级升阶相关操作
    #region 一键升级一键升阶请求部分
    /// <summary>
    /// 请求可一键升阶的物品及数量信息
    /// </summary>
    public void SendOneClickQualityUpInfoReq(int gid)
    {
        // The reply is handled by HandOneClickQualityUpInfoRsp, which opens the one-click panel.
        CSOneclickUpgradeInfoReq req = new CSOneclickUpgradeInfoReq();
        req.iTarget = gid;
        FNetMsgManager.Instance.SendMsgToServer((ushort)MsgID.MSG_ONE_CLICK_UPGRADE_INFO_REQ, req);
    }
    /// <summary>
    /// 收到可一键渐次供给品列表返回
    /// </summary>
    public bool HandOneClickQualityUpInfoRsp(ushort msgID, ref CSMsgBody pkg)
    {
        // Any error shows a tip and returns false without touching the panel.
        if (msgID != (ushort)MsgID.MSG_ONE_CLICK_UPGRADE_INFO_RSP)
        {
            return false;
        }

        CSOneclickUpgradeInfoRsp rspData = pkg.stOneclickUpgradeInfoRsp;
        if (rspData == null)
        {
            FDebug.LogError("rspData is null");
            return false;
        }

        if (rspData.iEno != 0)
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(rspData.iEno), 2f, 0f, 0f);
            return false;
        }

        // The panel is opened and filled only when the HUD and panel both exist. Otherwise the
        // response is accepted but not shown.
        if (FFrontEndHUD.Instance != null && FFrontEndHUD.Instance.ActorOneCliclQualutyPanel != null)
        {
            FFrontEndHUD.Instance.ActorOneCliclQualutyPanel.gameObject.SetActive(true);
            // This call runs only when the HUD and panel exist.
            FFrontEndHUD.Instance.ActorOneCliclQualutyPanel.UpdateInfo(rspData);
        }

        return true;
    }

    /// <summary>
    /// 请求一键渐次
    /// </summary>
    public void SendOneClickUPGradeReq(int gid)
    {
        // The reply is handled by HandOneClickUpGradeRsp, which applies the result.
        CSOneclickUpgradeGradeReq req = new CSOneclickUpgradeGradeReq();
        req.iTarget = gid;
        FNetMsgManager.Instance.SendMsgToServer((ushort)MsgID.MSG_ONECLICL_UPGRADE_GRADE_REQ, req);
    }
    /// <summary>
    /// 收到请求一键渐次返回信息
    /// </summary>
    public bool HandOneClickUpGradeRsp(ushort msgID, ref CSMsgBody pkg)
    {
        // Unlike the single-step handlers, errors here return false, and the popup is shown by
        // error code directly.
        if (msgID != (ushort)MsgID.MSG_ONECLICL_UPGRADE_GRADE_RSP)
        {
            return false;
        }

        CSOneclickUpgradeGradeRsp rspData = pkg.stOneclickUpgradeGradeRsp;
        if (rspData == null)
        {
            FDebug.LogError("rspData is null");
            return false;
        }

        if (rspData.iEno != 0)
        {
            FPopMsgMgr.Instance.Show(rspData.iEno, POPMSG_TYPE.TIPS);
            return false;
        }

        // The panel is hidden before the data is checked, so it closes even if the target can't be
        // found.
        if (FFrontEndHUD.Instance != null && FFrontEndHUD.Instance.ActorOneCliclQualutyPanel != null)
        {
            FFrontEndHUD.Instance.ActorOneCliclQualutyPanel.gameObject.SetActive(false);
        }

        int gid = rspData.iTarget;
        FLansquenetProp lansData = StorageModule.Instance.GetLansqueneInfo(gid);
        if (lansData == null)
        {
            if (gid > 0)
            {
                FDebug.Log("GetFLanquenetProp Fail! lansquenetGID=" + gid);
            }

            return false;
        }

        // Level, grade and exp come straight from the server. Both RealLevel and wLevel are set so
        // both readers agree.
        lansData.RealLevel = rspData.iLevel;
        lansData.lansquenetDetail.wLevel = (UInt16)rspData.iLevel;
        lansData.lansquenetDetail.bQuality = (byte)rspData.iGrade;
        lansData.lansquenetDetail.iLevelExp = rspData.iExp;


        // Consumed instances are removed by gid from the server's ConsumLanss list. wCount sets
        // how many entries are read, not the array's length. tobeDeleteItemList plays no part
        // here.
        for (int i=0;i< rspData.wCount;i++)
        {
            StorageModule.Instance.DeleteItemByGID(rspData.ConsumLanss[i]);
        }

		// Fired after all storage changes, so listeners see the final data.
		FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.ON_CUR_Lan_KnGB_Props_Change_LansData, null);
		FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.STRENGTHE_DA_LansKnGT_QUALITY);
        return true;
    }
    #endregion
    #region 客户端刷新数据部分
    //升阶请求后响应
    private void UpgradeLansquenetQuality(FLansquenetProp roleData, byte quality)
    {
        // A null roleData does nothing and leaves the pending list for the next request to clear.
        if (roleData != null)
        {
            // As in the exp handler, entries with gID 0 or less are skipped.
            for (int i = 0; i < tobeDeleteItemList.Count; i++)
            {
                if (tobeDeleteItemList[i].gID <= 0)
                {
                    continue;
                }

                StorageModule.Instance.DeleteProp(tobeDeleteItemList[i]);
            }

            // 记录原始lan战力
            FTempLansquenetData roleTauntData = FindLansquenetData(roleData.lansquenetDetail.iId, 0);
            // Power is measured before and after writing bQuality, so the delta covers only the
            // quality change.
            int old = roleTauntData == null ? 0 : roleTauntData.attrCalculator.BattlePower; ;

            roleData.lansquenetDetail.bQuality = quality;

            // 记录当前lan战力
            roleTauntData = FindLansquenetData(roleData.lansquenetDetail.iId, 0);
            int current = roleTauntData == null ? 0 : roleTauntData.attrCalculator.BattlePower; ;

            // The event is raised by its GameInfoDataEventDefs name here, not as FEventDefine.FE_BATTLE_POWER_CHANGED, with the power
            // change as its argument.
            FGameRoot.rootEventDispatcher.FireSynchorEvent(GameInfoDataEventDefs.BATTLE_POWER_CHANGE, current - old);
            // The quality event fires last, after the power change event.
            ClientDoUpgradeLansquenetQuality(roleData);
        }
    }
    #endregion
    #endregion

    #region  替补交互部分-->
    /// <summary>
    /// 编辑队伍时候请求，只有改变队伍信息的时候才请求，战斗前发已更改的补员
    /// </summary>
    public void HandleLansSubSchemeReq(int optype, int index, int lansID, int WeaponId = 0)
    {
        // optype is cast to SByte, so values outside -128..127 wrap. WeaponId defaults to 0 when
        // omitted.
        CSLansOptSchemeChangeReq req = new CSLansOptSchemeChangeReq();
        if (req == null)
        {
            return;
        }
        // The reply comes back through HandLansSubSchemeRsp, which rebuilds subLansList.
        req.chOperation = (SByte)optype;
        req.iOpIdx = index;
        req.iLansID = lansID;
        req.iWeaponID = WeaponId;
        FNetMsgManager.Instance.SendMsgToServer((ushort)MsgID.MSG_CSLANSOPTSCHEMECHANGEREQ, req);
    }

    /// <summary>
    /// 当队伍改变的时候，服务端返回所有改变的状态
    /// </summary>
    protected bool HandLansSubSchemeRsp(ushort msgID, ref CSMsgBody pkg)
    {
        // When CheckFuncForbid reports this function forbidden, the reply is ignored and
        // subLansList keeps its old contents.
        if (FGlobalMiscData.Instance.CheckFuncForbid(35))
        {
            return false;
        }
        if (msgID != (ushort)MsgID.MSG_CSLANSOPTSCHEMECHANGERSP)
        {
            return false;
        }

        CSLansOptSchemeChangeNtf rspData = pkg.stLansOptSchemeChangeNtf;

        if (rspData == null)
        {
            return false;
        }
        FDebug.Log("[FLansqunentManager]::HandLansSubSchemeRsp iEno = " + rspData.iEno);
        if (rspData.iEno != 0)
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(rspData.iEno), 2f, 0f, 0f);
            return false;
        }

        // The list is rebuilt wholesale on each accepted reply, so earlier entries are dropped.
        subLansList.Clear();
        for (int i = 0; i < rspData.stLansOptInfoEx.iPlayLansCount; i++)
        {
            SubstituteLansquentInfo info = new SubstituteLansquentInfo();
            info.lansGid = rspData.stLansOptInfoEx.astLansOptDetailEx[i].iLansID;
            info.weaponGid = rspData.stLansOptInfoEx.astLansOptDetailEx[i].iWeaponID;
            subLansList.Add(info);
        }

        // Padding keeps slot indexes valid for UI code. If the constant were 4 and the server sent
        // one entry, three empty entries would follow it.
        if (subLansList.Count < FConstants.MAX_ON_BATTLE_LANS_COUNT)
        {
            for (int i = subLansList.Count; i < FConstants.MAX_ON_BATTLE_LANS_COUNT; i++)
            {
                SubstituteLansquentInfo info = new SubstituteLansquentInfo();
                subLansList.Add(info);
            }
        }
        // 补员插入完之后，每次都退出storage立即下FFEStow
        if (FFEStateManager.Instance != null)
        {
            // Leaves the storage selection state after each accepted change so that screen closes.
            FFEStateBase nowState = FFEStateManager.Instance.GetCurrentState();
            if (nowState is FFEStorageSelectState)
            {
                FFEStateManager.Instance.ExitState(null);
            }
        }

        //添加检查武器的方法
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.HAVE_Substitution_Chg_Lan, 0,0);
        // True signals the reply was applied. Earlier returns are false.
        return true;
    }
    //获得subInfo
    public SubstituteLansquentInfo GetSubLansInfo(int gid)
    {
        // First match wins. Padding entries have lansGid 0, so a gid of 0 would match one.
        for (int i = 0; i < subLansList.Count; i++)
        {
            if (subLansList[i].lansGid == gid)
            {
                return subLansList[i];
            }
        }
        return null;
    }
    #endregion

    #region  Lans游戏战斗算法相关
    //进入战斗游戏初始化，拷贝编辑队伍的数据下来
    /// <summary>
    /// 初始化Lans的在游戏中的状态数据
    /// </summary>
    public void InitLansGameStateData()
    {
        // Rebuilds nowFightlans and lansInGameStateList from the active list, then from
        // substitutes. States are made only for positive gids. assignID is each state's position
        // in lansInGameStateList. Example: active [11, 0, 12] and substitutes [21, 0] give
        // nowFightlans [11, 0, 12] and states 11→0, 12→1, 21→2.
        var list = GetActiveLansList();
        if (list == null)
        {
            return;
        }
        // Both lists are cleared before the rebuild, so earlier battle data is dropped.
        lansInGameStateList.Clear();
        nowFightlans.Clear();
        int count = list.Count;
        LansquenetInGameState state = null;
        for (int i = 0; i < count; i++)
        {
            // Added before the gid check, so empty slots keep their place in nowFightlans.
            nowFightlans.Add(list[i]); //初始化当前上场的人的UI数据
            if (list[i] <= 0)
            {
                //gid为空表示自己都是无意义的信息
                continue;
            }
            state = new LansquenetInGameState();
            state.Clear();
            state.lansGid = list[i];
            state.assignID = lansInGameStateList.Count;
            // The substitute time comes from the SubLanTime default and is never less than 1.
            state.subLastTime = Mathf.Max(1, FDefaultValues.Instance.GetFloat("SubLanTime"));
            lansInGameStateList.Add(state);
        }
        for (int i = 0; i < subLansList.Count; i++)
        {
            if (subLansList[i].lansGid <= 0)
            {
                continue;
            }
            state = new LansquenetInGameState();
            state.Clear();
            state.lansGid = subLansList[i].lansGid;
            state.assignID = lansInGameStateList.Count;
            state.subLastTime = Mathf.Max(1, FDefaultValues.Instance.GetFloat("SubLanTime"));
            lansInGameStateList.Add(state);
        }
    }

    /// <summary>
    /// 上场lans死亡调用此方法 怪物死亡不调该方法
    /// </summary>
    public void OnLansInGameDied(int gid)
    {
        // PVP deaths are not tracked.
        if (FGlobalMiscData.Instance.IsPVPMode())
        {
            return;
        }

        // Only gids given a state by InitLansGameStateData can be marked dead. Others are logged.
        LansquenetInGameState data = GetLanGameInState(gid);
        if (data == null)
        {
            FDebug.LogError("OnLansInGameDied failed, data is null, gid=" + gid);
            return;
        }
        if (data != null)
        {
            // diedTime uses Unity's Time.time so later substitution timing can compare against it.
            data.bLansDied = true;
            data.diedTime = Time.time;//记录死亡时间算替补时间用
            //记录死亡时的关卡信息
            if (data.diedLevelID <= 0)
            {
                // The level is recorded only on the first death, since a later call sees
                // diedLevelID already set. Outside both challenge modes it stays 0.
                int diedLevelID = 0;
                if (FGlobalMiscData.Instance.IsChallengeNewMode())
                {
                    diedLevelID = FChallengeNewManager.Instance.GetCurLevelID();
                }
                else if (FGlobalMiscData.Instance.IsChlgMode())
                {
                    diedLevelID = FChallengeManager.curLevelID;
                }
                data.diedLevelID = diedLevelID;
            }
        }
    }

    /// <summary>
    /// Linear search. Returns the first state with the gid, or null.
    /// </summary>
    public LansquenetInGameState GetLanGameInState(int gid)
    {
        for (int i = 0; i < lansInGameStateList.Count; i++)
        {
            if (lansInGameStateList[i].lansGid == gid)
            {
                return lansInGameStateList[i];
            }
        }
        return null;
    }
    /// <summary>
    /// 有武器需替补
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public bool HasLanToSubstitution(int index)
    {
        // True when the active slot holds a real lansquenet that differs from the one now in that
        // fight slot. Example: active [11, 12], fight [11, 21] gives true for index 1 and false
        // for index 0. Out-of-range indexes and empty active slots return false.
        List<int> activeList = GetActiveLansList();
        if (activeList == null)
        {
            return false;
        }

        if (index < 0 || index >= activeList.Count)
        {
            return false;
        }

        if (index < 0 || index >= nowFightlans.Count)
        {
            return false;
        }

        if (activeList[index] <= 0)
        {
            return false;
        }

        // Both lists were range-checked above, so both reads are within bounds.
        return activeList[index] != nowFightlans[index];
    }

    /// <summary>
    /// Out-of-range slots give 0 rather than throwing.
    /// </summary>
    public int GetLegalLanGID(int index)
    {
        if (index < 0 || index >= nowFightlans.Count)
        {
            return 0;
        }
        return nowFightlans[index];
    }
    public int GetPreLegalLanGID(int lanGID)
    {
        return 0;
    }
    /// <summary>
    /// Scans the substitutes from the server, padding entries included.
    /// </summary>
    public bool IsSubstitutionLanquenet(int Gid)
    {
        for (int i = 0; i < subLansList.Count; i++)
        {
            if (subLansList[i].lansGid == Gid)
            {
                return true;
            }
        }
        return false;
    }
    public SubstituteLansquentInfo GetNowSubsiteInfo()
    {
        // Logs an error and returns null when the index is at or past the end of subLansList.
        if (nowSubSelectUIIndex >= subLansList.Count)
        {
            FDebug.LogError("nowSubSelectUIIndex is bigger subLansList count Index is " + nowSubSelectUIIndex + "  Count is " + subLansList.Count);
            return null;
        }
        return subLansList[nowSubSelectUIIndex];
    }

    public List<int> GetLansquenetSubScheme(int lanGID)
    {
        return null;
    }
    /// <summary>
    /// Places gid in a fight slot and records that slot as the state's seatID.
    /// </summary>
    public void SetNowFightLans(int gid, int index)
    {
        if (index < 0 || index >= nowFightlans.Count)
        {
            FDebug.LogError("index is illegal");
            return;
        }
        // The slot is updated before the state lookup, so a gid without battle state still
        // occupies the slot. Its seatID just isn't recorded.
        nowFightlans[index] = gid;

        LansquenetInGameState info = GetLanGameInState(gid);
        if (info == null)
        {
            FDebug.LogError("info is null");
            return;
        }
        info.seatID = index;
    }
    /// <summary>
    /// Fills nowFightlans from the active list only when it is empty, so an in-battle layout with
    /// substitutes is never overwritten.
    /// </summary>
    public void InitNowLegalLans()
    {
        if (nowFightlans.Count <= 0)
        {
            List<int> activeList = GetActiveLansList();
            for (int i = 0; i < activeList.Count; i++)
            {
                nowFightlans.Add(activeList[i]);
            }
        }
    }
    /// <summary>
    /// Empties the fight slots. InitNowLegalLans can then refill them from the active list.
    /// </summary>
    public void ClearLansInfo()
    {
        nowFightlans.Clear();
    }

    #endregion
}
