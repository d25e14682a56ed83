/*
 * Bridges server role messages and local role state. Start registers ten handlers with
 * FNetMsgManager and OnDestroy removes them. Each handler checks its message code, writes the
 * payload into StorageModule or FGlobalPlayerData, then fires an event through
 * FGameRoot.rootEventDispatcher; when the payload carries an error code, it shows a pop tip
 * instead. The lastLvInfo/curLvInfo pair is shared by UpdateRoleLvBaseInfo, CheckLevelUp and
 * RefreshRoleLvBaseInfo to detect level gains after a full role sync. The avatar lookups resolve a
 * configured avatar, falling back to the default ID, and choose one of three quality entries by
 * graphic level.
 */
using UnityEngine;
using tsf4g_tdr_csharp;
using tdrStruct;
using protocol;
using System;

/// <summary>
/// In this class the IEventListener members do no work: AttachEvent and DetachEvent have empty
/// bodies, OnFireEvent returns false for every key and GetListenerPriority returns 0. AttachEvent
/// and DetachEvent are virtual, so a subclass may override them.
/// </summary>
public class FRoleManager : MonoBehaviour, IEventListener
{
    public float bunkerRoutMoveSpeedRate;
    /// <summary>
    /// A value of zero or below means no role is chosen yet. The DisplayRoleGID getter fills it on
    /// first read.
    /// </summary>
    int displayRoleGID = 0;
    [HideInInspector]
    public FRoleLvBaseInfo lastLvInfo = new FRoleLvBaseInfo(0, 0, 0, 0);
    [HideInInspector]
    public FRoleLvBaseInfo curLvInfo = new FRoleLvBaseInfo(0, 0, 0, 0);

    /// <summary>
    /// When the stored GID is zero or negative, the getter reads the main role GID and caches it. A
    /// later change of main role is therefore not picked up until someone sets this back to 0.
    /// Example: set 0, then read; the getter stores and returns the current main GID.
    /// </summary>
    public int DisplayRoleGID
    {
        get
        {
            if (displayRoleGID <= 0)
            {
                displayRoleGID = StorageModule.Instance.GetMainRoleGID();
            }
            return displayRoleGID;
        }
        set { displayRoleGID = value; }
    }

    /// <summary>
    /// Unlike DisplayRoleGID, this queries storage on every call and never caches, so it always
    /// follows the current main role.
    /// </summary>
    public int GetActiveRoleGID()
    {
        return StorageModule.Instance.GetMainRoleGID();
    }

    /// <summary>
    /// There is no self-registration here; the property returns the component that FGameRoot holds,
    /// so it depends on FGameRoot.Instance being set up.
    /// </summary>
    public static FRoleManager Instance
    {
        get
        {
            return FGameRoot.Instance.roleDataManager;
        }
    }

    public void InstanceInit()
    {
    }

    // Use this for initialization
    void Start()
    {
        // Handlers are attached in Start, so server messages that arrive before this component's
        // first Start are not routed to it.
        AttachEvent();
        RegisterMsgHandlers();
    }

    void OnDestroy()
    {
        DetachEvent();
        // Each call builds a new delegate. C# delegates with the same target and method compare
        // equal, so these match the instances that were registered.
        UnRegisterMsgHandlers();
    }

    /// <summary>
    /// Builds a new FTempRoleData on every call from the stored teamMemberDetail, so derived values
    /// such as battle power reflect the stored data at that moment. Returns null when storage has
    /// no entry. A failure is logged only for positive GIDs, so lookups with 0 stay silent.
    /// </summary>
    public FTempRoleData FindSingleRoleData(int roleGID)
    {
        FMainRoleProp mainRoleProp = StorageModule.Instance.GetMainRoleInfo(roleGID);
        if (mainRoleProp == null)
        {
            if (roleGID > 0)
            {
                FDebug.Log("GetFMainRoleProp Fail! roleGID=" + roleGID);
            }
            return null;
        }
        FTempRoleData temp = new FTempRoleData();
        temp.Init(mainRoleProp.teamMemberDetail);
        return temp;
    }

    private void RegisterMsgHandlers()
    {
        // Each code maps to exactly one handler, and every handler re-checks msgID before it reads
        // the body.
        FNetMsgManager.Instance.RegisterMsgHandler((ushort)(tag_sc_Code.SC_RSP_STOCK), new HandlePackage(HandleStrengthRoleRsp));
        FNetMsgManager.Instance.RegisterMsgHandler((ushort)(tag_sc_Code.SC_NOTIFY_ATTRPOINTCHANGE), new HandlePackage(HandleAttrChangePointRsp));
        FNetMsgManager.Instance.RegisterMsgHandler((ushort)(tag_sc_Code.SC_UPDATEROLEDATA), new HandlePackage(HandleUpdateRoleDataRsp));
        FNetMsgManager.Instance.RegisterMsgHandler((ushort)(tag_sc_Code.SC_DESTROY_ITEM), new HandlePackage(HandleDestoryItemRsp));
        FNetMsgManager.Instance.RegisterMsgHandler((ushort)(tag_sc_Code.SC_NOTIFY_VIGORCHANGE), new HandlePackage(HandleEnergyChangePointRsp));
        FNetMsgManager.Instance.RegisterMsgHandler((ushort)(tag_sc_Code.SC_RSP_WARBLESSING), new HandlePackage(HandleWarBlessChange));
        FNetMsgManager.Instance.RegisterMsgHandler((ushort)(tag_sc_Code.SC_ADD_PLAYLIST), new HandlePackage(HandleAddLansquenetGeZiMsg));
        FNetMsgManager.Instance.RegisterMsgHandler((ushort)(tag_sc_Code.SC_RSP_GAMECONSUME), new HandlePackage(HandleGameComsume));
        FNetMsgManager.Instance.RegisterMsgHandler((ushort)(tag_sc_Code.SC_RSP_SKINTASKINFORENEW), new HandlePackage(HandleAvatarRspOp));
        FNetMsgManager.Instance.RegisterMsgHandler((ushort)(tag_sc_Code.SC_NOTIFY_SKIPCHLG_INFO_RENEW), new HandlePackage(HandChlgSkipLvInfoChange));
    }

    private void UnRegisterMsgHandlers()
    {
        FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)(tag_sc_Code.SC_RSP_STOCK), new HandlePackage(HandleStrengthRoleRsp));
        FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)(tag_sc_Code.SC_NOTIFY_ATTRPOINTCHANGE), new HandlePackage(HandleAttrChangePointRsp));
        FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)(tag_sc_Code.SC_UPDATEROLEDATA), new HandlePackage(HandleUpdateRoleDataRsp));
        FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)(tag_sc_Code.SC_DESTROY_ITEM), new HandlePackage(HandleDestoryItemRsp));
        FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)(tag_sc_Code.SC_NOTIFY_VIGORCHANGE), new HandlePackage(HandleEnergyChangePointRsp));
        FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)(tag_sc_Code.SC_RSP_WARBLESSING), new HandlePackage(HandleWarBlessChange));
        FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)(tag_sc_Code.SC_ADD_PLAYLIST), new HandlePackage(HandleAddLansquenetGeZiMsg));
        FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)(tag_sc_Code.SC_RSP_GAMECONSUME), new HandlePackage(HandleGameComsume));
        FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)(tag_sc_Code.SC_RSP_SKINTASKINFORENEW), new HandlePackage(HandleAvatarRspOp));
        FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)(tag_sc_Code.SC_NOTIFY_SKIPCHLG_INFO_RENEW), new HandlePackage(HandChlgSkipLvInfoChange));
    }
    //IEventListener;
    public virtual void AttachEvent()
    {

    }

    public virtual void DetachEvent()
    {

    }
    public bool OnFireEvent(uint key, System.Object param1, System.Object param2)
    {
        return false;
    }
    public int GetListenerPriority(uint eventKey)
    {
        return 0;
    }

    public void ReqUseSkillItem(int skillResId)
    {
        // Maps the skill resource ID to its item through skillBaseTable. An unknown skill returns
        // with nothing sent.
        tdrStruct.ResSkillBase skillConfig = FTableMgr.Instance.skillBaseTable.FindRecord(skillResId);
        if (skillConfig == null)
        {
            return;
        }
        CSGameConsumeReq req = new CSGameConsumeReq();
        req.iItemResId = skillConfig.iItemResId;
        // The request always consumes a single item; the reply arrives as SC_RSP_GAMECONSUME,
        // handled by HandleGameComsume.
        req.wCnt = 1;
        FNetMsgManager.Instance.SendMsgToServer((ushort)(tag_cs_Code.CS_REQ_GAMECONSUME), req);
    }

    public bool ReqStrengthRole(int roleGID, RoleAttrType attrType)
    {
        return true;
    }

    /// <summary>
    /// Only checks the message code and returns true on a match; the body is not read.
    /// </summary>
    bool HandleGameComsume(ushort msgID, ref CSMsgBody pkg)
    {
        if (msgID != (ushort)tag_sc_Code.SC_RSP_GAMECONSUME)
        {
            return false;
        }

        return true;
    }

    bool HandleAvatarRspOp(ushort msgID, ref CSMsgBody pkg)
    {
        if (msgID != (ushort)tag_sc_Code.SC_RSP_SKINTASKINFORENEW)
        {
            return false;
        }
        if (pkg == null)
        {
            return false;
        }
        // Hands the skin task result straight to StorageModule, which applies it.
        StorageModule.Instance.HandleAvatarRspOperation(pkg.stSkinTaskRes);
        return true;
    }

    /// <summary>
    /// On success, replaces the stored play list with the message's count and array. On an error
    /// code, shows a tip if one is configured. Returns false on every path.
    /// </summary>
    bool HandleAddLansquenetGeZiMsg(ushort msgID, ref CSMsgBody pkg)
    {
        if (msgID == (ushort)tag_sc_Code.SC_ADD_PLAYLIST)
        {
            CSAddPlayListRsp rspData = pkg.stAddPlayListRsp;
            if (rspData == null)
                return false;

            if (rspData.iEno == (int)ErrorCode.ERR_SUCCESS)
            {
                StorageModule.Instance.RefrehsPlayerWeaponTaken(rspData.iPlayListCount, rspData.astPlayList);
                // This handler fires its event asynchronously; the other handlers in this class
                // use synchronous events.
                FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.SomethingChanged, null, null);
            }
            else
            {
                // A zero pop type means no tip is configured for that error code, so nothing is
                // shown. Otherwise the table text is shown as TIPS with the fixed arguments 2f,
                // 0f, 0f, the same pattern every handler here uses.
                ushort msgType = (ushort)FTableMgr.Instance.GetPopMsgType(rspData.iEno);
                if (msgType != 0)
                {
                    FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(rspData.iEno), 2f, 0f, 0f);
                }
            }

        }
        return false;
    }

    bool HandleWarBlessChange(ushort msgID, ref CSMsgBody pkg)
    {
        if (msgID == (ushort)tag_sc_Code.SC_RSP_WARBLESSING)
        {
            CSWarBlessingChangeNotifyRsp rspData = pkg.stWarBlessingChangeNotifyRsp;
            if (rspData == null)
                return false;

            if (rspData.iEno == (int)ErrorCode.ERR_SUCCESS)
            {
                // chBlessSysType selects which blessing entry to update. If no entry exists the
                // values are dropped, but SG_Blessing_Change still fires.
                FBlessingInfo blessingInfo = FGlobalPlayerData.Instance.GetBlessingInfo(rspData.chBlessSysType);
                if (blessingInfo != null)
                {
                    blessingInfo.iID = rspData.iID;
                    blessingInfo.iType = rspData.iType;
                    blessingInfo.iValue = rspData.iValue;
                }
                FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.SG_Blessing_Change, null, null);
            }
            else
            {
                ushort msgType = (ushort)FTableMgr.Instance.GetPopMsgType(rspData.iEno);
                if (msgType != 0)
                {
                    FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(rspData.iEno), 2f, 0f, 0f);
                }
            }

        }
        return false;
    }

    bool HandChlgSkipLvInfoChange(ushort msgID, ref CSMsgBody pkg)
    {
        if (msgID == (ushort)tag_sc_Code.SC_NOTIFY_SKIPCHLG_INFO_RENEW)
        {
            // This message names its error field iENo, not iEno like the others.
            CSSkipChlgRsp rspData = pkg.stSkipChlgRsp;
            if (rspData == null)
            {
                return false;
            }

            if (rspData.iENo == (int)ErrorCode.ERR_SUCCESS)
            {
                // The jump-date refresh and its event happen only when stSkipChlg is present; a
                // successful reply without it changes nothing.
                if (rspData.stSkipChlg != null)
                {
                    StorageModule.Instance.RefreshChlgJumpDate(rspData.stSkipChlg.iSkipChlgResId, rspData.stSkipChlg.iExpireDate);
                    FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.SG_STORAGE_CHLG_JUMP_INFO_CHANGE,null,null);
                }
            }
            else
            {
                ushort msgType = (ushort)FTableMgr.Instance.GetPopMsgType(rspData.iENo);
                if (msgType != 0)
                {
                    FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(rspData.iENo), 2f, 0f, 0f);
                }
            }

        }
        return false;
    }

    /// <summary>
    /// Returns true only on success, after the point totals and timers have been written into
    /// FGlobalPlayerData.
    /// </summary>
    bool HandleAttrChangePointRsp(ushort msgID, ref CSMsgBody pkg)
    {
        if (msgID == (ushort)tag_sc_Code.SC_NOTIFY_ATTRPOINTCHANGE)
        {
            CSAttrPointChangeRsp rspData = pkg.stAttrPointChangeRsp;
            if (rspData == null)
                return false;

            if (rspData.iEno == (int)ErrorCode.ERR_SUCCESS)
            {
                FGlobalPlayerData gpd = FGlobalPlayerData.Instance;
                gpd.MaxAttrPoint = rspData.iMaxPointCount;
                gpd.AttrPointDeadTime = rspData.iDeadTime;
                gpd.AttrPoint = rspData.iCurrentPoints;
                // The start time is the client clock in whole seconds; integer division truncates,
                // so 12,999 ms becomes 12. Max, dead time and current count come from the server
                // as sent.
                gpd.AttrPointStartTime = (int)(ApplicationEX.GetCurrnSystemMillisecond() / 1000L);
                FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.EGM_ATTR_POINT_CHANGE, null, null);
                return true;
            }
            else
            {
                ushort msgType = (ushort)FTableMgr.Instance.GetPopMsgType(rspData.iEno);
                if (msgType != 0)
                {
                    FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(rspData.iEno), 2f, 0f, 0f);
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Same shape as the attribute-point handler: on success it writes current and max energy and
    /// fires EnergyPointChange, returning true; otherwise it shows a tip and returns false.
    /// </summary>
    bool HandleEnergyChangePointRsp(ushort msgID, ref CSMsgBody pkg)
    {
        if (msgID == (ushort)tag_sc_Code.SC_NOTIFY_VIGORCHANGE)
        {
            CSVigorChangeRsp rspData = pkg.stVigorChangeRsp;
            if (rspData == null)
                return false;
            if (rspData.iEno == (int)ErrorCode.ERR_SUCCESS)
            {
                FGlobalPlayerData gpd = FGlobalPlayerData.Instance;
                gpd.Energy = rspData.iCurrentPoints;
                gpd.Maxenergy = rspData.iMaxPointCount;
                FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.EnergyPointChange, null, null);
                return true;
            }
            else
            {
                ushort msgType = (ushort)FTableMgr.Instance.GetPopMsgType(rspData.iEno);
                if (msgType != 0)
                {
                    FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(rspData.iEno), 2f, 0f, 0f);
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Full role sync. The order matters: storage is refreshed first, then UpdateRoleLvBaseInfo
    /// reads the refreshed main role, CheckLevelUp compares the snapshots just updated, and drop
    /// popups come last. Returns false even after processing.
    /// </summary>
    bool HandleUpdateRoleDataRsp(ushort msgID, ref CSMsgBody pkg)
    {
        if (msgID != (ushort)tag_sc_Code.SC_UPDATEROLEDATA)
        {
            return false;
        }

        FDebug.Log("[FGMManager]::HandleUpdateRoleDataRsp msgID = " + msgID);

        CSUpdateRoleData rspData = pkg.stUpdateRoleData;
        if (rspData == null)
        {
            return false;
        }

        // Server time and client RealTime seconds (truncated to uint) are captured at the same
        // moment as a pair.
        FGameRoot.lastServerTime = rspData.dwSvrTime;
        FGameRoot.lastClientTime = (uint)RealTime.time;
        // The trailing true arguments on the lansquenet, weapon and skin refreshes are passed as
        // given; the main role and prop refreshes take only count and array.
        StorageModule.Instance.RefrehsMainRole(rspData.iTeamMemberCount, rspData.astTeamMember);
        StorageModule.Instance.RefrehsLansquenet(rspData.iLansquenetCount, rspData.astLansquenets, true);
        StorageModule.Instance.RefrehsWeapon(rspData.iWeaponCount, rspData.astWeapons, true);
        StorageModule.Instance.RefreshWeaponAvatarInfo(rspData.iWeaponSkinNum, rspData.astWeaponSkinList, true);
        StorageModule.Instance.RefrehsPropItem(rspData.iPropNum, rspData.astPropItems);
        UpdateRoleLvBaseInfo();
        CheckLevelUp();
        CheckSpecialDrop(rspData);

        // 仅头像的时候通知处理
        if (rspData.chUpdateReason == 8)
        {
            FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.EL_AvatarSuit_Change_Result, null, null);
        }
        return false;
    }

    /// <summary>
    /// Walks the first iCount targets. Type 1 entries are weapons, type 2 entries are lansquenets,
    /// and other types are skipped. Returns true once the loop ends.
    /// </summary>
    protected bool HandleDestoryItemRsp(ushort msgID, ref CSMsgBody pkg)
    {
        if (msgID != (ushort)tag_sc_Code.SC_DESTROY_ITEM)
        {
            return false;
        }

        FDebug.Log("[FRoleManager]::HandleDistoryItemRsp msgID = " + msgID);

        CSDestroyNotify rspData = pkg.stDestroyNotify;
        if (rspData == null)
        {
            return false;
        }
        int equipType = 4;
        int roleID = 0;
        PlayListDetail WeaponData = null;
        for (int i = 0; i < rspData.iCount; i++)
        {
            if (rspData.astTargets[i].chType == 1)
            {
                // The owner role and equip slot are looked up by weapon ID before DeleteWeaponInfo
                // removes that weapon from storage.
                roleID = FWeaponUtil.Instance.GetWeaponOwnerRoleID(rspData.astTargets[i].iID);
                WeaponData = StorageModule.Instance.GetPlayerWeaponTakenInfo(roleID);
                equipType = FWeaponUtil.Instance.GetWeaponEquipType(rspData.astTargets[i].iID);

                FDebug.Log("[FRoleManager]::HandleDistoryItemRsp roleID = " + roleID + " rspData.astTargets[i].iID = " + rspData.astTargets[i].iID + " equipType = " + equipType);
                // Slot values 1 and 3 clear iMainHandID, 2 clears iOffHandID, and any other value
                // leaves the play list untouched. In every case the weapon is still deleted
                // afterwards.
                if (equipType == 1)
                {
                    if (WeaponData != null)
                    {
                        WeaponData.iMainHandID = 0;
                    }
                }
                else if (equipType == 2)
                {
                    if (WeaponData != null)
                    {
                        WeaponData.iOffHandID = 0;
                    }
                }
                else if (equipType == 3)
                {
                    if (WeaponData != null)
                    {
                        WeaponData.iMainHandID = 0;
                    }
                }
                StorageModule.Instance.DeleteWeaponInfo(rspData.astTargets[i].iID);
            }
            else if (rspData.astTargets[i].chType == 2)
            {
                StorageModule.Instance.DeleteLansqueneInfo(rspData.astTargets[i].iID);
            }
        }
        return true;
    }

    /// <summary>
    /// Builds one destroy request with up to two targets that share the same itemType. Example:
    /// gid1=10, gid2=20 gives targets[0]=10, targets[1]=20, iCount=2. With gid1=0, gid2=20, gid2
    /// lands in slot 0 and iCount=1, because gid2 is written at the current count.
    /// </summary>
    public void HandleReqDestoryItemReq(int gid1, int gid2 = 0, int itemType = 1)
    {
        FDebug.Log("[FRoleManager]::HandleReqDestoryItemReq gid1 = " + gid1 + " gid2 = " + gid2 + " itemType = " + itemType);

        // Returns with nothing sent only when both IDs are zero or negative.
        if (gid1 <= 0 && gid2 <= 0)
        {
            return;
        }

        CSDestroyNotify reqData = new CSDestroyNotify();
        if (reqData == null)
        {
            return;
        }

        if (gid1 != 0)
        {
            // The count is raised before slot 0 is filled, so the gid2 branch below writes to slot
            // 1.
            reqData.iCount++;
            reqData.astTargets[0].chType = (sbyte)itemType;
            reqData.astTargets[0].iID = gid1;
        }
        if (gid2 != 0)
        {
            reqData.astTargets[reqData.iCount].chType = (sbyte)itemType;
            reqData.astTargets[reqData.iCount].iID = gid2;
            reqData.iCount++;
        }
        if (reqData.iCount > 0)
        {
            FNetMsgManager.Instance.SendMsgToServer((ushort)(tag_cs_Code.CS_DESTROY_ITEM), reqData);
        }
    }

    bool HandleStrengthRoleRsp(ushort msgID, ref CSMsgBody pkg)
    {
        return false;
    }

    /// <summary>
    /// Writes the chosen attribute level into roleData.teamMemberDetail on the client. It then
    /// rebuilds the role from storage before and after the write to measure the battle-power
    /// change. An unknown attrType only logs an error; the events below still fire.
    /// </summary>
    public void ClientDoPlayerRefine(FMainRoleProp roleData, RoleAttrType attrType, int targetRefineLevel)
    {
        if (roleData == null || roleData.teamMemberDetail == null)
        {
            FDebug.LogError("ClientDoPlayerRefine roleData == null || roleData.teamMemberDetail == null");
            return;
        }
        FTempRoleData curRoleData = this.FindSingleRoleData(roleData.teamMemberDetail.iId);
        // A missing role counts as 0 power, so the delta stays consistent when one lookup fails.
        int oldBattlePower = curRoleData == null ? 0 : curRoleData.attrCalculator.BattlePower;
        switch (attrType)
        {
            case RoleAttrType.RoleAttr_Attack:
                roleData.teamMemberDetail.iAttr2Level = targetRefineLevel;
                break;
            case RoleAttrType.RoleAttr_Armor:
                roleData.teamMemberDetail.iAttr3Level = targetRefineLevel;
                break;
            case RoleAttrType.RoleAttr_Vitality:
                roleData.teamMemberDetail.iAttr4Level = targetRefineLevel;
                break;
            case RoleAttrType.RoleAttr_Magic:
                roleData.teamMemberDetail.iAttr5Level = targetRefineLevel;
                break;
            case RoleAttrType.RoleAttr_Ailments:
                roleData.teamMemberDetail.iAttr6Level = targetRefineLevel;
                break;
            default:
                FDebug.LogError("Invalid attrType=" + attrType);
                break;
        }

        curRoleData = this.FindSingleRoleData(roleData.teamMemberDetail.iId);
        int curBattlePower = curRoleData == null ? 0 : curRoleData.attrCalculator.BattlePower;
        // Sends the power delta as the first parameter: 1200 before and 1350 after gives 150.
        // RefineSuccess carries the attribute and the new level, and the panel update carries the
        // role ID and the current attribute points.
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.Battle_Process_RSPSTRENGTHROLE, curBattlePower - oldBattlePower, null);
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.RefineSuccess, attrType, targetRefineLevel);
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.AttrPointCtrlPanelUpdateCalAtrr, roleData.teamMemberDetail.iId, FGlobalPlayerData.Instance.AttrPoint);
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.EGM_ATTR_POINT_CHANGE, null, null);
    }

    /// <summary>
    /// Linear scan that returns the first record whose item ID matches. An item ID of 0 returns
    /// null without scanning, and a missing table also gives null.
    /// </summary>
    public static ResSkillBase GetSkillByItemResId(int itemResId)
    {
        if (itemResId == 0)
        {
            return null;
        }
        RecordTable<ResSkillBase> table = FTableMgr.Instance.skillBaseTable;
        if (table != null)
        {
            for (int i = 0; i < table.Count; ++i)
            {
                if (table.GetRecord(i).iItemResId == itemResId)
                    return table.GetRecord(i);
            }
        }
        return null;
    }

    /// <summary>
    /// Selects the upgrade table for the slot; EquipmentType_Min maps to the headgear table. It
    /// returns true only when all four checks pass: a record for the next level exists, materials
    /// are enough, the current level is below the role level, and gold and diamonds cover the cost.
    /// Example: current 9, role 10 needs key 10 present and uses record 9's costs; current 10 with
    /// role 10 returns false.
    /// </summary>
    public bool IsEquipmentCanUpgrade(FRefinablePawn.EquipmentType equipmentIndex, int equipmentCurLevel, int roleLevel)
    {
        RecordTable<ResEquipmentConsume> upgradeTable = null;
        switch (equipmentIndex)
        {
            case FRefinablePawn.EquipmentType.EquipmentType_Min:
                upgradeTable = FTableMgr.Instance.equipmentHeadgearUpgradeTable;
                break;
            case FRefinablePawn.EquipmentType.EquipmentType_Clothes:
                upgradeTable = FTableMgr.Instance.equipmentClothesUpgradeTable;
                break;
            case FRefinablePawn.EquipmentType.EquipmentType_Trousers:
                upgradeTable = FTableMgr.Instance.equipmentTrousersUpgradeTable;
                break;
            case FRefinablePawn.EquipmentType.EquipmentType_Shoes:
                upgradeTable = FTableMgr.Instance.equipmentShoesUpgradeTable;
                break;
            case FRefinablePawn.EquipmentType.EquipmentType_Glove:
                upgradeTable = FTableMgr.Instance.equipmentGloveUpgradeTable;
                break;
            default:
                FDebug.LogError("equipmentIndex is error");
                break;
        }
        if (upgradeTable == null)
            return false;

        // Despite its name, curLevel holds the next level, and its presence in the table means a
        // further level exists.
        int curLevel = equipmentCurLevel + 1;

        if (!upgradeTable.ContainsKey(curLevel))
            return false;


        // The cost is read from the record keyed by the current level, not the next one.
        ResEquipmentConsume upLevelConsume = upgradeTable.FindRecord(equipmentCurLevel);
        // IsMatrialEnough returns false for a null record, so upLevelConsume is non-null for the
        // gold check below.
        if (!IsMatrialEnough(upLevelConsume))
            return false;

        // min遍历的层数上限和角色等级的上限都是一样的
        if (equipmentCurLevel >= roleLevel)
            return false;

        // Both currencies must each be at least the cost; falling short on either one rejects the
        // upgrade.
        if (FGlobalPlayerData.Instance.Gold < upLevelConsume.iNeedGold || FGlobalPlayerData.Instance.Diamond < upLevelConsume.iNeedDiamond)
            return false;

        return true;
    }

    /// <summary>
    /// Checks the five fixed material tiers, white through orange. A tier with a need of zero or
    /// less is skipped, and a material missing from storage counts as 0 owned. Example: green needs
    /// 3 and 2 are owned, so the method returns false.
    /// </summary>
    bool IsMatrialEnough(ResEquipmentConsume upLevelCost)
    {
        if (upLevelCost == null)
            return false;

        for (int i = 0; i < 5; ++i)
        {
            int needCount = 0;
            int curlvMtrId = 0;
            if (i == 0)
            {
                needCount = upLevelCost.iWhitePieceNum;
                curlvMtrId = upLevelCost.iWhitePieceID;
            }
            else if (i == 1)
            {
                needCount = upLevelCost.iGreenPieceNum;
                curlvMtrId = upLevelCost.iGreenPieceID;
            }
            else if (i == 2)
            {
                needCount = upLevelCost.iBluePieceNum;
                curlvMtrId = upLevelCost.iBluePieceID;
            }
            else if (i == 3)
            {
                needCount = upLevelCost.iPurplePieceNum;
                curlvMtrId = upLevelCost.iPurplePieceID;
            }
            else if (i == 4)
            {
                needCount = upLevelCost.iOrangePieceNum;
                curlvMtrId = upLevelCost.iOrangePieceID;
            }
            if (needCount <= 0)
                continue;
            FMaterialProp matrialProp = StorageModule.Instance.GetMaterialInfo(curlvMtrId);
            int haveCount = matrialProp == null ? 0 : matrialProp.count;
            if (needCount > haveCount)
                return false;
        }
        return true;
    }

    /// <summary>
    /// Fires only once a baseline exists (lastLvInfo.lv is not 0) and the level has risen. The
    /// event's first parameter is the new level and the second is the old level.
    /// </summary>
    public void CheckLevelUp()
    {
        if (curLvInfo != null && lastLvInfo != null
                    && lastLvInfo.lv != 0 && lastLvInfo.lv < curLvInfo.lv)
        {
            // Copies are passed so that the popup and listeners keep these values when the shared
            // snapshot fields are overwritten by the next sync.
            FRoleLvBaseInfo lastLvInfoCopy = new FRoleLvBaseInfo(lastLvInfo.lv, lastLvInfo.exp, lastLvInfo.hp, lastLvInfo.power);
            FRoleLvBaseInfo curLvInfoCopy = new FRoleLvBaseInfo(curLvInfo.lv, curLvInfo.exp, curLvInfo.hp, curLvInfo.power);
            FGameRoot.Instance.popUIMgr.PushUI(new FPopUILevelUp(lastLvInfoCopy, curLvInfoCopy));
            FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.EL_UPGRADE_ROLE_LEVEL,
                    curLvInfoCopy.lv, lastLvInfoCopy.lv);
        }
    }

    /// <summary>
    /// Refreshes curLvInfo from the main role and shifts the previous value into lastLvInfo when
    /// progress is seen. In PVP mode, gameMode is set to None for the role rebuild and restored
    /// right after.
    /// </summary>
    public void UpdateRoleLvBaseInfo()
    {
        JalvoLiaMode gameModeOnStart = FGlobalMiscData.Instance.gameMode;
        if (FGlobalMiscData.Instance.IsPVPMode())
        {
            FGlobalMiscData.Instance.gameMode = JalvoLiaMode.None;
        }

        FTempRoleData tempMainRoleData = FRoleManager.Instance.FindSingleRoleData(StorageModule.Instance.GetMainRoleGID());
        FGlobalMiscData.Instance.gameMode = gameModeOnStart;

        if (tempMainRoleData != null)
        {
            // The previous snapshot moves into lastLvInfo only if the new data shows more exp or a
            // higher level than lastLvInfo. Example: first sync with last all zeros and new level
            // 5: last copies the zeroed cur and cur becomes 5, so CheckLevelUp sees lv 0 and shows
            // nothing. Later with last{5,100}, cur{5,300} and new level 6 exp 20: last becomes
            // {5,300} and cur {6,20}.
            if (lastLvInfo.exp < tempMainRoleData.curExp || lastLvInfo.lv < tempMainRoleData.level)
            {
                lastLvInfo.lv = curLvInfo.lv;
                lastLvInfo.exp = curLvInfo.exp;
                lastLvInfo.hp = curLvInfo.hp;
                lastLvInfo.power = curLvInfo.power;
            }

            curLvInfo.lv = tempMainRoleData.level;
            curLvInfo.exp = tempMainRoleData.curExp;
            // Max health is truncated to int. power takes iTotalHealth from the level's upgrade
            // record; with no record it keeps its previous value.
            curLvInfo.hp = (int)(tempMainRoleData.attrCalculator.maxHealth);
            tdrStruct.ResPlayerUpgrade upgradeConfig = FTableMgr.Instance.playerUpgradeTable.FindRecord(curLvInfo.lv);
            if (upgradeConfig != null)
                curLvInfo.power = upgradeConfig.iTotalHealth;
        }
    }

    /// <summary>
    /// Sets the baseline equal to the fresh values, so the next CheckLevelUp does not report a gain
    /// that was already seen.
    /// </summary>
    public void RefreshRoleLvBaseInfo()
    {
        UpdateRoleLvBaseInfo();
        lastLvInfo.lv = curLvInfo.lv;
        lastLvInfo.exp = curLvInfo.exp;
        lastLvInfo.hp = curLvInfo.hp;
        lastLvInfo.power = curLvInfo.power;
    }

    /// <summary>
    /// Update reason 6 shows a TeamPVE drop popup and reason 5 a Chlg one; other reasons show
    /// nothing. Existing SpecialAward popups are cleared first so only one is queued.
    /// </summary>
    void CheckSpecialDrop(CSUpdateRoleData rspData)
    {
        if (rspData == null)
            return;

        switch (rspData.chUpdateReason)
        {
            case 6:
                FGameRoot.Instance.popInnerUIMgr.ClearType(EPopUIType.SpecialAward);
                FGameRoot.Instance.popInnerUIMgr.PushUI(new FPopSpecialDrop(rspData.astAddPropItems, rspData.iAddPropNum, FPopSpecialDrop.EDropType.TeamPVE));
                break;
            case 5:
                FGameRoot.Instance.popInnerUIMgr.ClearType(EPopUIType.SpecialAward);
                FGameRoot.Instance.popInnerUIMgr.PushUI(new FPopSpecialDrop(rspData.astAddPropItems, rspData.iAddPropNum, FPopSpecialDrop.EDropType.Chlg));
                break;
        }
    }

    /// <summary>
    /// 获取玩家默认装扮所使用的装扮编号
    /// </summary>
    public AvatarResDeail GetRoleGameAvatarResCfg(int avatarID, bool bFreeMode = false, EGraphicLevel usergLevel = EGraphicLevel.INVALID)
    {
        //1先查询是否存在装扮编号，不存在，使用默认的编号
        ResAvatarType resAvatarInfo = StorageModule.Instance.GetLocalAvatarInfo(avatarID);
        // Returns null only when both the requested avatar and DEFAULT_AVATAR_ID are missing from
        // local config.
        if (resAvatarInfo == null)
        {
            //使用默认编号
            resAvatarInfo = StorageModule.Instance.GetLocalAvatarInfo(FGlobalPlayerData.DEFAULT_AVATAR_ID);
            if (resAvatarInfo == null)
            {
                return null;
            }
        }

        AvatarResDeail avatarInfo = null;
        EGraphicLevel level = EGraphicLevel.INVALID;
        // An explicit usergLevel overrides the stored setting. GetMobileGraphicDeviceLevel then
        // receives the level by ref and may change it based on the device name.
        if (usergLevel == EGraphicLevel.INVALID)
        {
            level = FSystemSetting.GetGraphicLevel();
        }
        else
        {
            level = usergLevel;
        }
        string graphDeviceName = SystemInfo.graphicsDeviceName;
        FSystemSetting.GetMobileGraphicDeviceLevel(graphDeviceName, ref level);

        // HIGH reads quality entry 0, MIDDLE entry 1, and LOW or any other level entry 2, so
        // astQualityAvatarCfg is indexed up to 2. bFreeMode chooses the FreeMode variant of the FP
        // detail.
        if (!bFreeMode)
        {
            switch (level){
            case EGraphicLevel.HIGH:
                avatarInfo = resAvatarInfo.astQualityAvatarCfg[0].stFPAvataraDetail;
                break;
            case EGraphicLevel.MIDDLE:
                avatarInfo = resAvatarInfo.astQualityAvatarCfg[1].stFPAvataraDetail;
                break;
            case EGraphicLevel.LOW:
                avatarInfo = resAvatarInfo.astQualityAvatarCfg[2].stFPAvataraDetail;
                break;
            default:
                avatarInfo = resAvatarInfo.astQualityAvatarCfg[2].stFPAvataraDetail;
                break;     
            }
        }
        else
        {
            switch (level)
            {
                case EGraphicLevel.HIGH:
                    avatarInfo = resAvatarInfo.astQualityAvatarCfg[0].stFPFreeModeAvataraDetail;
                    break;
                case EGraphicLevel.MIDDLE:
                    avatarInfo = resAvatarInfo.astQualityAvatarCfg[1].stFPFreeModeAvataraDetail;
                    break;
                case EGraphicLevel.LOW:
                    avatarInfo = resAvatarInfo.astQualityAvatarCfg[2].stFPFreeModeAvataraDetail;
                    break;
                default:
                    avatarInfo = resAvatarInfo.astQualityAvatarCfg[2].stFPFreeModeAvataraDetail;
                    break;
            }
        }

        return avatarInfo;
    }
    /// <summary>
    /// Returns true only for an owned skin with a positive expiry time; a skin with expiry 0 or one
    /// not found gives false.
    /// </summary>
    public bool IsLeaseAvatar(int avatarID)
    {
        SkinOne localInfo = StorageModule.Instance.GetAvatarInfoByID(avatarID);
        if (localInfo == null)
        {
            return false;
        }
        if (localInfo.dwExpireTime > 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Same fallback and quality-tier rules as GetRoleGameAvatarResCfg, but reads the TPF detail
    /// fields, or their FreeMode variants when bFreeMode is set.
    /// </summary>
    public tdrStruct.AvatarResDeail GetFThirdRoleAvatarResCfg(int avatarID, bool bFreeMode = false, EGraphicLevel usergLevel = EGraphicLevel.INVALID)
    {
        //1先查询是否存在装扮编号，不存在，使用默认的编号
        ResAvatarType resAvatarInfo = StorageModule.Instance.GetLocalAvatarInfo(avatarID);
        if (resAvatarInfo == null)
        {    
            //使用默认编号
            resAvatarInfo = StorageModule.Instance.GetLocalAvatarInfo(FGlobalPlayerData.DEFAULT_AVATAR_ID);
            if (resAvatarInfo == null)
            {
                return null;
            }
        }

        AvatarResDeail avatarInfo = null;
        EGraphicLevel level = EGraphicLevel.INVALID;
        if (usergLevel == EGraphicLevel.INVALID)
        {
            level = FSystemSetting.GetGraphicLevel();
        }
        else
        {
            level = usergLevel;
        }
        string graphDeviceName = SystemInfo.graphicsDeviceName;
        FSystemSetting.GetMobileGraphicDeviceLevel(graphDeviceName, ref level);
        if (!bFreeMode)
        {
            switch (level)
            {
                case EGraphicLevel.HIGH:
                    avatarInfo = resAvatarInfo.astQualityAvatarCfg[0].stTPFAvataraDetail;
                    break;
                case EGraphicLevel.MIDDLE:
                    avatarInfo = resAvatarInfo.astQualityAvatarCfg[1].stTPFAvataraDetail;
                    break;
                case EGraphicLevel.LOW:
                    avatarInfo = resAvatarInfo.astQualityAvatarCfg[2].stTPFAvataraDetail;
                    break;
                default:
                    avatarInfo = resAvatarInfo.astQualityAvatarCfg[2].stTPFAvataraDetail;
                    break;
            }
        }
        else
        {
            switch (level)
            {
                case EGraphicLevel.HIGH:
                    avatarInfo = resAvatarInfo.astQualityAvatarCfg[0].stTPFFreeModeAvataraDetail;
                    break;
                case EGraphicLevel.MIDDLE:
                    avatarInfo = resAvatarInfo.astQualityAvatarCfg[1].stTPFFreeModeAvataraDetail;
                    break;
                case EGraphicLevel.LOW:
                    avatarInfo = resAvatarInfo.astQualityAvatarCfg[2].stTPFFreeModeAvataraDetail;
                    break;
                default:
                    avatarInfo = resAvatarInfo.astQualityAvatarCfg[2].stTPFFreeModeAvataraDetail;
                    break;
            }
        }

        return avatarInfo;
    }

    /// <summary>
    /// Same rules again, reading the TPE detail fields. GetAvatarResDetail uses this one when the
    /// target is neither a friend nor seen by an observer.
    /// </summary>
    public AvatarResDeail GetEThirdRoleAvatarResCfg(int avatarID, bool bFreeMode = false, EGraphicLevel usergLevel = EGraphicLevel.INVALID)
    {
        //1先查询需要目标编号，不存在，使用默认的编号
        ResAvatarType resAvatarInfo = StorageModule.Instance.GetLocalAvatarInfo(avatarID);
        if (resAvatarInfo == null)
        {
            //使用默认编号
            resAvatarInfo = StorageModule.Instance.GetLocalAvatarInfo(FGlobalPlayerData.DEFAULT_AVATAR_ID);
            if (resAvatarInfo == null)
            {
                return null;
            }
        }

        AvatarResDeail avatarInfo = null;
        EGraphicLevel level = EGraphicLevel.INVALID;
        if (usergLevel == EGraphicLevel.INVALID)
        {
            level = FSystemSetting.GetGraphicLevel();
        }
        else
        {
            level = usergLevel;
        }
        string graphDeviceName = SystemInfo.graphicsDeviceName;
        FSystemSetting.GetMobileGraphicDeviceLevel(graphDeviceName, ref level);
        if (!bFreeMode)
        {
           switch (level)
           {
               case EGraphicLevel.HIGH:
                   avatarInfo = resAvatarInfo.astQualityAvatarCfg[0].stTPEAvataraDetail;
                   break;
               case EGraphicLevel.MIDDLE:
                   avatarInfo = resAvatarInfo.astQualityAvatarCfg[1].stTPEAvataraDetail;
                   break;
               case EGraphicLevel.LOW:
                   avatarInfo = resAvatarInfo.astQualityAvatarCfg[2].stTPEAvataraDetail;
                   break;
               default:
                   avatarInfo = resAvatarInfo.astQualityAvatarCfg[2].stTPEAvataraDetail;
                   break;
           }
        }
        else
        {
            switch (level)
            {
                case EGraphicLevel.HIGH:
                    avatarInfo = resAvatarInfo.astQualityAvatarCfg[0].stTPEFreeModeAvataraDetail;
                    break;
                case EGraphicLevel.MIDDLE:
                    avatarInfo = resAvatarInfo.astQualityAvatarCfg[1].stTPEFreeModeAvataraDetail;
                    break;
                case EGraphicLevel.LOW:
                    avatarInfo = resAvatarInfo.astQualityAvatarCfg[2].stTPEFreeModeAvataraDetail;
                    break;
                default:
                    avatarInfo = resAvatarInfo.astQualityAvatarCfg[2].stTPEFreeModeAvataraDetail;
                    break;
            }
        }

        return avatarInfo;
    }

    /// <summary>
    /// Takes no free-mode flag; it always reads the TPF lansquenet detail from the tier chosen by
    /// graphic level.
    /// </summary>
    public AvatarResDeail GetRoleLansquenetAvatarResCfg(int avatarID, EGraphicLevel usergLevel = EGraphicLevel.INVALID)
    {
        //1先查询需要目标编号，不存在，使用默认的编号
        ResAvatarType avatarIDInfo = StorageModule.Instance.GetLocalAvatarInfo(avatarID);
        if (avatarIDInfo == null)
        {
            //使用默认编号
             avatarIDInfo = StorageModule.Instance.GetLocalAvatarInfo(FGlobalPlayerData.DEFAULT_AVATAR_ID);
            if (avatarIDInfo == null)
            {
                return null;
            }
        }

        AvatarResDeail avatarInfo = null;
        EGraphicLevel level = EGraphicLevel.INVALID;
        if (usergLevel == EGraphicLevel.INVALID)
        {
            level = FSystemSetting.GetGraphicLevel();
        }
        else
        {
            level = usergLevel;
        }
        string graphDeviceName = SystemInfo.graphicsDeviceName;
        FSystemSetting.GetMobileGraphicDeviceLevel(graphDeviceName, ref level);
        switch (level)
        {
            case EGraphicLevel.HIGH:
                avatarInfo = avatarIDInfo.astQualityAvatarCfg[0].stTPFLansquenetAvataraDetail;
                break;
            case EGraphicLevel.MIDDLE:
                avatarInfo = avatarIDInfo.astQualityAvatarCfg[1].stTPFLansquenetAvataraDetail;
                break;
            case EGraphicLevel.LOW:
                avatarInfo = avatarIDInfo.astQualityAvatarCfg[2].stTPFLansquenetAvataraDetail;
                break;
            default:
                avatarInfo = avatarIDInfo.astQualityAvatarCfg[2].stTPFLansquenetAvataraDetail;
                break;
        }
        return avatarInfo;
    }

    /// <summary>
    /// Reads the UI detail field from the tier chosen by graphic level, using the same fallback to
    /// DEFAULT_AVATAR_ID.
    /// </summary>
    public AvatarResDeail GetRoleUIAvatarResCfg(int avatarID, bool bFreeMode = false, EGraphicLevel usergLevel = EGraphicLevel.INVALID)
    {
        //1先查询是否存在装扮编号，不存在，使用默认的编号
        ResAvatarType resAvatarInfo = StorageModule.Instance.GetLocalAvatarInfo(avatarID);
        if (resAvatarInfo == null)
        {
            //使用默认编号
            resAvatarInfo = StorageModule.Instance.GetLocalAvatarInfo(FGlobalPlayerData.DEFAULT_AVATAR_ID);
            if (resAvatarInfo == null)
            {
                return null;
            }
        }

        AvatarResDeail avatarInfo = null;
        EGraphicLevel level = EGraphicLevel.INVALID;
        if (usergLevel == EGraphicLevel.INVALID)
        {
            level = FSystemSetting.GetGraphicLevel();
        }
        else
        {
            level = usergLevel;
        }
        string graphDeviceName = SystemInfo.graphicsDeviceName;
        FSystemSetting.GetMobileGraphicDeviceLevel(graphDeviceName, ref level);

        switch (level)
        {
            case EGraphicLevel.HIGH:
                avatarInfo = resAvatarInfo.astQualityAvatarCfg[0].stUIAvataraDetail;
                break;
            case EGraphicLevel.MIDDLE:
                avatarInfo = resAvatarInfo.astQualityAvatarCfg[1].stUIAvataraDetail;
                break;
            case EGraphicLevel.LOW:
                avatarInfo = resAvatarInfo.astQualityAvatarCfg[2].stUIAvataraDetail;
                break;
            default:
                avatarInfo = resAvatarInfo.astQualityAvatarCfg[2].stUIAvataraDetail;
                break;
        }
        return avatarInfo;
    }

    /// <summary>
    /// For every input it sets icon to an empty string and returns false.
    /// </summary>
    public bool GetPlatVipDesc(int vipLevel, int platLogin, out string icon)
    {
        icon = string.Empty;
        return false;
    }

    /// <summary>
    /// A friend, or any target while the local player is an observer in the PVP room, gets the F
    /// third-person config; everyone else gets the E one. The free-mode flag passed on comes from
    /// FPlayerPrefabLoader.Instance.isFreeMoveMode.
    /// </summary>
    public virtual AvatarResDeail GetAvatarResDetail(int resID, bool isFriend, bool bFreeMode)
    {
        if (isFriend || FPVPManger.Instance.RoomMgr.IsObserver())
        {
            return FRoleManager.Instance.GetFThirdRoleAvatarResCfg(resID, FPlayerPrefabLoader.Instance.isFreeMoveMode);
        }
        else
        {
            return FRoleManager.Instance.GetEThirdRoleAvatarResCfg(resID, FPlayerPrefabLoader.Instance.isFreeMoveMode);
        }
    }
}
