/*
 * Manages level-up and refit for the player's current vehicle, which vehicleGID selects. The
 * experience cards the player places are kept in expCards, and userExpCards holds a saved copy of
 * them. The table exp of the placed cards drives two things: the preview fields (upTargetLevel,
 * upTargetGetExp, and upTargetNeedGold at one gold per ten exp) and the add-exp request. When
 * LoginControl.NET_TOGGLE is set, refit and exp requests go to the server. Otherwise a success
 * reply is built locally and passed to the same handler, so both paths update storage and fire the
 * same sync events. Vehicle state is read through GetVehicleData, which builds a fresh snapshot
 * from StorageModule.
 */
using UnityEngine;
using System.Collections.Generic;

using protocol;


/// <summary>
/// One entry per exp card resource and how many of it are placed; UpdateExpCard and
/// UpdateUserChoiceExpCard keep a single entry per resId.
/// </summary>
public class SVehicleExpCard
{
    public int resId;
    public int count;
}

public class FVehicleManager
{
    #region 静态成员
    /// <summary>
    /// 载具最高等级
    /// </summary>
    public static int VEHICLE_MAX_LEVEL = 70;

    /// <summary>
    /// Shared instance created when the type is first used; its constructor registers the two
    /// network handlers, and any further FVehicleManager would register them again.
    /// </summary>
    public static FVehicleManager Instance = new FVehicleManager();
    #endregion
    /// <summary>
    /// 载具
    /// </summary>
    public int vehicleGID;

    
    /// <summary>
    /// 缓存升级后的目标等级
    /// </summary>
    public int cacheTargetLevel = 0;
    /// <summary>
    /// 缓存升级后的总HP
    /// </summary>
    public int cacheHp = 0;
    /// <summary>
    /// 缓存升级后的总攻击力
    /// </summary>
    public int cachePower = 0;
    /// <summary>
    /// 缓存升级后的总炮台攻击力
    /// </summary>
    public int cacheFirePower = 0;

    /// <summary>
    /// 升级后的目标等级
    /// </summary>
    public int upTargetLevel;
    /// <summary>
    /// 升级后的总消耗
    /// </summary>
    public int upTargetNeedGold;
    /// <summary>
    /// 升级后的总经验值
    /// </summary>
    public int upTargetGetExp;
    /// <summary>
    /// Cards currently placed for the next add-exp request; ReqAddExp uses only its first six
    /// entries.
    /// </summary>
    public List<SVehicleExpCard> expCards = new List<SVehicleExpCard>();
    /// <summary>
    /// The player's own selection, copied to and from expCards by CachUserChoiceExpCards and
    /// OnUpdateUserChoiceExpCards; 6 is only the starting capacity, not a limit.
    /// </summary>
    public List<SVehicleExpCard> userExpCards = new List<SVehicleExpCard>(6);

    /// <summary>
    /// Filled by the offline branch of ReqAddExp with the storage entries of the offered cards;
    /// cleared at the start of every ReqAddExp.
    /// </summary>
    List<FBaseProp> tobeDeleteItemList = new List<FBaseProp>();

    public FVehicleManager()
    {
        RegisterMsgHandlers();
    }

    /// <summary>
    /// Builds a new FTempVehicleData from the stored detail of vehicleGID on every call, or logs
    /// and returns null when the vehicle is not in storage.
    /// </summary>
    public FTempVehicleData GetVehicleData()
    {
        FVehicleProp roleData = StorageModule.Instance.GetVehicleInfo(this.vehicleGID);
        if (roleData == null)
        {
            FDebug.Log("FVehicleManager GetData failed:" + this.vehicleGID);
            return null;
        }
        FTempVehicleData vehicleData = new FTempVehicleData();
        vehicleData.Init(roleData.detail);
        return vehicleData;
    }

    /// <summary>
    /// Adds or removes one card of resId in expCards, touching only the first matching entry.
    /// Removing drops the entry once its count reaches 0, and removing an unlisted card does
    /// nothing. Example: with {resId 5, count 1}, UpdateExpCard(5, false) removes the entry, and a
    /// later UpdateExpCard(5) appends a new one with count 1.
    /// </summary>
    public void UpdateExpCard(int resId,bool add = true)
    {
        for(int i = 0; i < expCards.Count; i++)
        {
            if(expCards[i].resId == resId)
            {
                if(add)
                    ++expCards[i].count;
                else
                {
                    expCards[i].count -= 1;
                    if(expCards[i].count <= 0)
                        expCards.RemoveAt(i);
                }
                return;
            }
        }

        if(add)
        {
            SVehicleExpCard card = new SVehicleExpCard();

            card.resId = resId;
            card.count = 1;
            expCards.Add(card);
        }
    }

    /// <summary>
    /// 更新玩家用户选择的经验卡数量
    /// </summary>
    /// <param name="resId"></param>
    /// <param name="add"></param>
    public void UpdateUserChoiceExpCard(int resId, bool add = true)
    {
        // Same add and remove rules as UpdateExpCard, applied to userExpCards.
        for (int i = 0; i < userExpCards.Count; i++)
        {
            if (userExpCards[i].resId == resId)
            {
                if (add)
                    ++userExpCards[i].count;
                else
                {
                    userExpCards[i].count -= 1;
                    if (userExpCards[i].count <= 0)
                        userExpCards.RemoveAt(i);
                }
                return;
            }
        }

        if (add)
        {
            SVehicleExpCard card = new SVehicleExpCard();

            card.resId = resId;
            card.count = 1;
            userExpCards.Add(card);
        }
    }

    /// <summary>
    /// Sums ItemToExp times count over every placed card; unlike ReqAddExp it counts all entries,
    /// not just the first six. Example: card A worth 300 ×2 plus card B worth 1000 ×1 gives 1600.
    /// </summary>
    public int GetAllItemExp()
    {
        int sumExp = 0;
        for (int i = 0; i < expCards.Count; ++i)
        {
            sumExp += ItemToExp(expCards[i].resId) * expCards[i].count;
        }

        return sumExp;
    }

    public int GetUserChoiceItemExp()
    {
        // Same sum as GetAllItemExp, taken over userExpCards.
        int sumExp = 0;
        for (int i = 0; i < userExpCards.Count; ++i)
        {
            sumExp += ItemToExp(userExpCards[i].resId) * userExpCards[i].count;
        }

        return sumExp;
    }

    /// <summary>
    /// 获取从某一等级到某一等级需要花费金币, 消耗经验
    /// </summary>
    /// <param name="upLevel">升级到某等级</param>
    /// <param name="needExp">需要的经验值</param>
    /// <param name="needGold">需要的金币</param>
    /// <returns></returns>
    public bool GetLevelUpNeedExp(FTempVehicleData data, int upLevel, out int needExp, out int needGold)
    {
        // The outs are zeroed first so they are defined on the null return; otherwise both come
        // from FTempVehicleData.GetLeveUpNeedExp for upLevel.
        needExp = 0;
        needGold = 0;
        if (data == null)
        {
            return false;
        }

        data.GetLeveUpNeedExp(upLevel, out needExp, out needGold);
        return true;
    }

    /// <summary>
    /// 自动放入卡片 1： 用货币不足 2：经验不足 0：成功
    /// </summary>
    /// <returns></returns>
    public int AutoPutExpItem()
    {
        // Starts from an empty placement, so cards placed by hand are discarded.
        expCards.Clear();

        // Takes the exp cards from storage (item type 3, vehicle-exp subtype), ordered by
        // CompareExpValue; the loop below places them in that order.
        List<FBaseProp> expItems = StorageModule.Instance.GetPropItemByType(3, (int)MISC_ITEM_SUBTYPE.MISC_VEHICLE_EXP);
        expItems.Sort(StorageModule.Instance.CompareExpValue);

        int sumGetExp = 0;
        FTempVehicleData data = GetVehicleData();

        // These locals hide the fields of the same name; UpdateVehicleLevelUpInfo sets the fields
        // later.
        int upTargetLevel = 0;
        int upTargetNeedGold = 0;

        int maxPlayerCanLevelUp = 0;

        // GetVehicleUpLevelByGold fills its outs in the order level, exp, gold. Here
        // upTargetNeedGold therefore receives the exp needed for the highest level the gold
        // covers, and maxPlayerCanLevelUp receives that gold. A missing vehicle gives -1.
        if (!GetVehicleUpLevelByGold(data,
              out upTargetLevel,
              out upTargetNeedGold,
              out maxPlayerCanLevelUp))
            return -1;

        int count = 0;
        int retCode = 0;
        FBaseProp expItem = null;

        // Places cards one at a time, stack by stack, until the running exp would cost more gold
        // than the player has, at ten exp per gold. Example: with 50 gold and cards worth 200 exp
        // each, 200→20 and 400→40 are placed; 600→60 exceeds 50, so retCode becomes 1 and two
        // cards stay placed.
        for (int i = 0; i < expItems.Count; ++i)
        {
            expItem = expItems[i];
            if (expItem == null)
                continue;

            count = expItem.count;
            for (int j = 0; j < count; ++j)
            {
                // The exp of the card that trips the limit stays in sumGetExp, but it is only read
                // again when retCode is not 1.
                sumGetExp += ItemToExp(expItems[i].resID);

                if (sumGetExp / 10 > FGlobalPlayerData.Instance.Gold)
                {
                    retCode = 1;
                    break;
                }
                UpdateExpCard(expItems[i].resID, true);
            }

            if (retCode == 1)
                break;
        }

        // Gives 2 when gold did not stop the loop but all cards together give less exp than the
        // amount worked out above.
        if(retCode != 1 && sumGetExp < upTargetNeedGold)
        {
            retCode = 2;
        }

        // No exp cards in storage at all also gives 2.
        if (expItems.Count <= 0)
        {
            retCode = 2;
        }

        // Any placed card turns 1 or 2 into success, so 1 and 2 are only returned when nothing was
        // placed.
        if (expCards.Count != 0)
        {
            if (retCode == 1 || retCode == 2)
                retCode = 0;
        }

        // The level-up screen refreshes itself after this (FVehicleLevelUpPanel.OnClickAutoPutItem):
        // FE_VEHICLE_LEVEL_UP is the exp answer's, on which it drops the chosen cards.
        UpdateVehicleLevelUpInfo();

        return retCode;
    }

    /// <summary>
    /// 获取载具可升级等级
    /// </summary>
    /// <param name="data"></param>
    /// <param name="canUpLevel"></param>
    /// <returns></returns>
    protected bool GetVehicleUpLevelByGold(FTempVehicleData data,
        out int canUpLevel, out int needExp , out int needGold)
    {
        // The outs are zeroed for the null-data return.
        canUpLevel = 0;
        needGold = 0;
        needExp = 0;

        if (data == null)
            return false;

        canUpLevel = data.Level;
        int needGoldTemp = 0;
        int needExpTemp = 0;
        // Walks upward from the next level to VEHICLE_MAX_LEVEL and keeps the last level whose
        // gold cost the player can pay; the first unaffordable level ends the search. Example: at
        // level 10 with 500 gold and costs of 200, 450 and 700 for levels 11, 12 and 13, the
        // result is level 12 with gold 450.
        for (int level = canUpLevel + 1; level <= VEHICLE_MAX_LEVEL; ++level)
        {
            data.GetLeveUpNeedExp(level, out needExpTemp, out needGoldTemp);
            if (FGlobalPlayerData.Instance.Gold < needGoldTemp)
                break;

            canUpLevel = level;
            needGold = needGoldTemp;
            needExp = needExpTemp;
        }

        // When not even the next level is affordable, the outs describe spending all gold instead:
        // needGold is the current gold and needExp is ten per gold, so 37 gold gives 370 exp.
        if (canUpLevel == data.Level)
        {
            needGold = FGlobalPlayerData.Instance.Gold;
            needExp = 10 * needGold;
        }

        return true;
    }


    #region 
    /// <summary>
    /// 网络消息
    /// </summary>

    void RegisterMsgHandlers()
    {
        // The two replies are dispatched by message id to the handlers below; the offline branches
        // of ReqStrength and ReqAddExp call the same handlers directly.
        FNetMsgManager.Instance.RegisterMsgHandler((ushort)MsgID.MSG_CS_STRENGHTEN_VEHICLE_RSP, HandleStrengthRsp);
        FNetMsgManager.Instance.RegisterMsgHandler((ushort)MsgID.MSG_CS_ADD_VEHICLE_EXPIRENCE_RSP, HandleAddExpRsp);
    }
    void UnRegisterMsgHandlers()
    {
        FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)MsgID.MSG_CS_STRENGHTEN_VEHICLE_RSP, HandleStrengthRsp);
        FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)MsgID.MSG_CS_ADD_VEHICLE_EXPIRENCE_RSP, HandleAddExpRsp);
    }
    /// <summary>
    /// 请求改造载具
    /// </summary>
    public bool ReqStrength(int gid, VehicleTypeMacros attrType)
    {
        // Checks in this order: vehicle present, refit below VEHICLE_MAX_LEVEL, a table row for
        // the next refit level, a free attribute point, refit below the vehicle level, and enough
        // gold. Each failure returns false before anything is sent.
        FTempVehicleData vehicleData = GetVehicleData();
        if(vehicleData == null)
        {
            FDebug.LogError("ReqStrength data is null!");
            return false;
        }

        //载具改造等级已经达到最高级，无法继续改造
        if (vehicleData.RefineLevels[(int)attrType] >= VEHICLE_MAX_LEVEL)
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS,
                FTableMgr.Instance.GetPopMsgStr((int)(POP_MSG_ID.POP_VEHICLE_LEVEL_IS_ALREADY_MAXEXT)), 2.0f);
            return false;
        }

        tdrStruct.ResVehicleUpInfo vehicleInfo = FTableMgr.Instance.vehicleUpInfoTable.FindRecord(vehicleData.RefineLevels[(int)attrType] + 1);
        if (vehicleInfo == null)
        {
            FDebug.Log("invalid vehicleData.refineLevel=" + (vehicleData.RefineLevels[(int)attrType] + 1));
            return false;
        }

        //强化点改造
        if (FGlobalPlayerData.Instance.AttrPoint <= 0)
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS,
                FTableMgr.Instance.GetPopMsgStr((int)(POP_MSG_ID.POP_VEHICLE_STRENGTH_POINT_NOT_ENOUGH)), 2.0f);
            FDebug.Log("not enough skill point!");
            return false;
        }

        // 改造等级不能超过载具的等级
        if (vehicleData.Level <= vehicleData.RefineLevels[(int)attrType])
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS,
                FTableMgr.Instance.GetPopMsgStr((int)(POP_MSG_ID.POP_VEHICLE_OVER_MAX_STRENGTH_LEVEL)), 2.0f);
            return false;
        }

        //检查金币是否足够，不足显示金币不足
        int needGold = vehicleData.GetGoldCost(vehicleData.RefineLevels[(int)attrType]);
        if (!FGlobalPlayerData.Instance.CheckIsGoldEnough(needGold, true))
        {
            return false;
        }

        // 是否单机
        if (LoginControl.NET_TOGGLE)
        {
            // Online: the server decides the outcome and its reply arrives at HandleStrengthRsp.
            protocol.CSStrengthenVehicleReq req = new CSStrengthenVehicleReq();
            req.iTarget = vehicleData.Id;
            req.iAttrType = (int)attrType;
            FNetMsgManager manager = FNetMsgManager.Instance;
            manager.SendMsgToServer((ushort)MsgID.MSGID_STRENGTHEN_VEHICLE_REQ, req, null);
        }
        else
        {
            // Offline: a success reply one refit level above the current one is built here and
            // handed to HandleStrengthRsp, so storage and events change the same way as online.
            CSMsgBody no_csmsgbody = new CSMsgBody();
            no_csmsgbody.construct(103);
            CSStrengthenVehicleRsp rsp = no_csmsgbody.stStrengthenVehicleRsp;
            rsp.iEno = 0;
            rsp.iTarget = vehicleData.Id;
            rsp.iAttrLevel = vehicleData.RefineLevels[(int)attrType] + 1;
            rsp.iAttrType = (int)attrType;
            HandleStrengthRsp(103, ref no_csmsgbody);
        }
        return true;
    }
    //改造载具应答包
    bool HandleStrengthRsp(ushort msgID, ref protocol.CSMsgBody pkg)
    {
        // Checks the message id, the body, the error code and the target vehicle in turn. An error
        // code shows a tip only when the pop-msg table gives it a non-zero type.
        if (msgID != (ushort)MsgID.MSG_CS_STRENGHTEN_VEHICLE_RSP)
        {
            FDebug.LogError("invalid Msg=" + msgID);
            return false;
        }

        CSStrengthenVehicleRsp rsp = pkg.stStrengthenVehicleRsp;
        if (rsp == null)
        {
            FDebug.LogError(protocol.MsgID.MSG_CS_STRENGHTEN_VEHICLE_RSP + " 's pkg is not an valid CSStrengthenVehicleRsp");
            return false;
        }

        if (rsp.iEno != 0)
        {
            if (FTableMgr.Instance.GetPopMsgType(rsp.iEno) != 0)
            {
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS,
                  FTableMgr.Instance.GetPopMsgStr(
                  rsp.iEno
                  ),
                  2.0f
                );
            }
            FDebug.LogError("HandleStrengthRsp Failed, ErrorNumber=" + rsp.iEno);
            return false;
        }
        FVehicleProp roleData = StorageModule.Instance.GetVehicleInfo(rsp.iTarget);
        if (roleData == null)
        {
            FDebug.LogError("msg.iTarget="+ rsp.iTarget + " FVehicleProp is not exits!");
            return false;
        }

        // The reply's attr type and level are applied as given.
        ClientDoVehicleRefine(roleData, (VehicleTypeMacros)(rsp.iAttrType), rsp.iAttrLevel);
        return true;
    }

    /// <summary>
    /// 客户端本地修改载具数据
    /// </summary>
    /// <param name="roleData"></param>
    /// <param name="attrType"></param>
    /// <param name="targetRefineLevel"></param>
    public void ClientDoVehicleRefine(FVehicleProp roleData, VehicleTypeMacros attrType, int targetRefineLevel)
    {
        // The gain is taken before the field is overwritten: target minus old level. It can be
        // zero or negative, and then no tip or strength event follows.
        int increaseLevelCount = 0;
        // Each known attr type maps to exactly one level field of roleData.detail.
        switch (attrType)
        {
            //护甲改造
            case VehicleTypeMacros.VEHICLE_TYPE_USE_MATERIAL:
                increaseLevelCount = targetRefineLevel - roleData.detail.iBulletProofLevel;
                roleData.detail.iBulletProofLevel = targetRefineLevel;
                break;
            //装甲强化
            case VehicleTypeMacros.VEHICLE_TYPE_USE_NEWCARD:
                increaseLevelCount = targetRefineLevel - roleData.detail.iArmourStrengthLevel;
                roleData.detail.iArmourStrengthLevel = targetRefineLevel;
                break;
            //炮管改造
            case VehicleTypeMacros.VEHICLE_TYPE_MACHINE_GUN_DAMAGE:
                increaseLevelCount = targetRefineLevel - roleData.detail.iMachineDamageLevel;
                roleData.detail.iMachineDamageLevel = targetRefineLevel;
                break;
            //炮台射速改造
            case VehicleTypeMacros.VEHICLE_TYPE_MACHINE_GUN_FIRE_RATE:
                increaseLevelCount = targetRefineLevel - roleData.detail.iMachineFireRateLevel;
                roleData.detail.iMachineFireRateLevel = targetRefineLevel;
                break;
            //扩容弹匣
            case VehicleTypeMacros.VEHICLE_TYPE_MAGAZINE_CAPACITY:
                increaseLevelCount = targetRefineLevel - roleData.detail.iMagazineCapacityLevel;
                roleData.detail.iMagazineCapacityLevel = targetRefineLevel;
                break;
            //加速装填
            case VehicleTypeMacros.VEHICLE_TYPE_RELOAD_SPEED:
                increaseLevelCount = targetRefineLevel - roleData.detail.iReloadSpeedLevel;
                roleData.detail.iReloadSpeedLevel = targetRefineLevel;
                break;
            //炮台暴击率改造
            case VehicleTypeMacros.VEHICLE_TYPE_MACHINE_GUN_CRIT_RATE:
                increaseLevelCount = targetRefineLevel - roleData.detail.iMachineCritRateLevel;
                roleData.detail.iMachineCritRateLevel = targetRefineLevel;
                break;
            //炮台精准改造
            case VehicleTypeMacros.VEHICLE_TYPE_MACHINE_GUN_ACCURACY:
                increaseLevelCount = targetRefineLevel - roleData.detail.iMachineAccuracyLevel;
                roleData.detail.iMachineAccuracyLevel = targetRefineLevel;
                break;
            //导弹威力改造
            case VehicleTypeMacros.VEHICLE_TYPE_ROCKET_DAMAGE:
                increaseLevelCount = targetRefineLevel - roleData.detail.iRockeDamageLevel;
                roleData.detail.iRockeDamageLevel = targetRefineLevel;
                break;
            //导弹范围改造
            case VehicleTypeMacros.VEHICLE_TYPE_ROCKET_RANGE:
                increaseLevelCount = targetRefineLevel - roleData.detail.iRocketRangeLevel;
                roleData.detail.iRocketRangeLevel = targetRefineLevel;
                break;
            //喷射器连发
            case VehicleTypeMacros.VEHICLE_TYPE_RUNNING_FIRE:
                increaseLevelCount = targetRefineLevel - roleData.detail.iRuningFireLevel;
                roleData.detail.iRuningFireLevel = targetRefineLevel;
                break;
            //过热时间改造
            case VehicleTypeMacros.VEHICLE_TYPE_MACHINE_OVER_HEAT_TIME:
                increaseLevelCount = targetRefineLevel - roleData.detail.iOverHeatTimeLevel;
                roleData.detail.iOverHeatTimeLevel = targetRefineLevel;
                break;
            default:
                // An unknown type logs and returns without firing any event.
                FDebug.LogError("Invalid attrType=" + attrType);
                return;
        }

        // Power gain is levels gained × the table's iPower for this attr type. Example: going from
        // level 3 to 5 with iPower 12 gives +24, both in the tip and in
        // EVENT_SYNC_PLAYERDB_STRENGTH.
        tdrStruct.ResVehiclePower tableVehiclePower = FTableMgr.Instance.vehiclePowerTable.GetRecord((int)attrType);
        if (increaseLevelCount > 0 && tableVehiclePower != null)
        {
            string upStr = string.Format(FTableMgr.Instance.GetPopMsgStr(1000001),
                increaseLevelCount * tableVehiclePower.iPower);

            // The two armour types format the same number with a different tip template.
            if(attrType == VehicleTypeMacros.VEHICLE_TYPE_USE_MATERIAL ||
                attrType == VehicleTypeMacros.VEHICLE_TYPE_USE_NEWCARD)
            {
                upStr = string.Format(FTableMgr.Instance.GetPopMsgStr(1000002),
                increaseLevelCount * tableVehiclePower.iPower);
            }
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, upStr , 2.0f);

            FGameRoot.rootEventDispatcher.FireSynchorEvent(
                FEventDefine.EVENT_SYNC_PLAYERDB_STRENGTH, 
                increaseLevelCount * tableVehiclePower.iPower);
        }

        // Fired for every known attr type, even when the level did not rise.
        FGameRoot.rootEventDispatcher.FireSynchorEvent(
            FEventDefine.EVNET_SYNC_VEHICLE_REFINE_LEVEL, attrType, targetRefineLevel);
    }

    /// <summary>
    /// 请求提升载具经验
    /// </summary>
    /// <returns></returns>
    public bool ReqAddExp()
    {
        FTempVehicleData vehicleData = GetVehicleData();
        if (vehicleData == null)
        {
            FDebug.LogError("ReqAddExp roleData is null!");
            return false;
        }

        // Cleared on every call; only the offline branch refills it.
        tobeDeleteItemList.Clear();
        if (LoginControl.NET_TOGGLE)
        {
            CSAddVehicleEXPReq req = new CSAddVehicleEXPReq();
            req.iTarget = vehicleData.Id;
            // iItemCnt sends the number of entries copied into astItemList, at most 6.
            req.iItemCnt = Mathf.Min(expCards.Count, 6);
            for(int i = 0; i < expCards.Count && i < 6; ++i)
            {
                // Instance id is sent as 0, and the count is narrowed to short.
                req.astItemList[i].iResId = expCards[i].resId;
                req.astItemList[i].iInstId = 0;
                req.astItemList[i].nCnt = (short)expCards[i].count;
            }
            FNetMsgManager manager = FNetMsgManager.Instance;
            manager.SendMsgToServer((ushort)MsgID.MSGID_ADD_VEHICLE_EXP_REQ, req, null);
        }
        else
        {
            // Offline: collects the storage entries of the offered cards, works out the new level
            // and exp locally, and feeds a success reply to HandleAddExpRsp.
            for (int i = 0; i < expCards.Count && i < 6; ++i)
            {
                // Cards missing from storage are skipped here, but their exp is still counted
                // below.
                FConsumeProp expItem = StorageModule.Instance.GetConsumeInfo(expCards[i].resId);
                if (expItem != null)
                {
                    tobeDeleteItemList.Add(expItem);
                }
            }

            CSMsgBody no_csmsgbody = new CSMsgBody();
            no_csmsgbody.construct(105);
            CSAddVehicleEXPRsp rsp = no_csmsgbody.stAddVehicleEXPRsp;
            rsp.iEno = 0;
            rsp.iTarget = vehicleData.Id;
            int sumExp = 0;
            for(int i = 0; i < expCards.Count && i < 6; ++i)
            {
                sumExp += ItemToExp(expCards[i].resId) * expCards[i].count;
            }
            // The offline result is worked out from the same first 6 cards that are sent when
            // online.
            rsp.iLevel = vehicleData.GetLevelAfterGainExp(sumExp, out rsp.iExp);
            HandleAddExpRsp(105, ref no_csmsgbody);
        }
        return true;
    }

    /// <summary>
    /// 请求载具增加经验应答消息
    /// </summary>
    /// <param name="pkg"></param>
    bool HandleAddExpRsp(ushort msgID, ref protocol.CSMsgBody pkg)
    {
        // Same validation steps as HandleStrengthRsp.
        if (msgID != (ushort)MsgID.MSG_CS_ADD_VEHICLE_EXPIRENCE_RSP)
        {
            FDebug.LogError("invalid Msg=" + msgID);
            return false;
        }
        CSAddVehicleEXPRsp rsp = pkg.stAddVehicleEXPRsp;
        if (rsp == null)
        {
            FDebug.LogError(MsgID.MSG_CS_ADD_VEHICLE_EXPIRENCE_RSP + " 's pkg is not an valid CSAddVehicleEXPRsp");
            return false;
        }

        if (rsp.iEno != 0)
        {
            if (FTableMgr.Instance.GetPopMsgType(rsp.iEno) != 0)
            {
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, 
                  FTableMgr.Instance.GetPopMsgStr(
                  rsp.iEno
                  ),
                  2.0f
                );
            }
            FDebug.LogError("HandleAddExpRsp Failed, ErrorNumber=" + rsp.iEno);
            return false;
        }

        // The snapshot comes from vehicleGID, while the reply is applied to rsp.iTarget.
        FTempVehicleData data = GetVehicleData();
        if (data == null)
            return false;

        FVehicleProp roleData = StorageModule.Instance.GetVehicleInfo(rsp.iTarget);
        if (roleData == null)
        {
            FDebug.LogError("msg.iTarget=" + rsp.iTarget + " 's FVehicleProp is not exits!");
            return false;
        }

        // Filled before iLevel and iExp are written, so these fields hold the values from before
        // this reply.
        cacheTargetLevel = data.Level;
        cacheHp = data.HP;
        cachePower = data.GetPower(data.Level);
        cacheFirePower = data.GetVehicleFirePower();

        // Level and exp are replaced with the reply's values, not added to.
        roleData.detail.iLevel = rsp.iLevel;
        roleData.detail.iExp = rsp.iExp;


        FGameRoot.rootEventDispatcher.FireSynchorEvent(
            FEventDefine.EVNET_SYNC_VEHICLE_EXP, null);
        return true;
    }

    /// <summary>
    /// 根据物品ID获取该物品可提供的经验值
    /// </summary>
    /// <param name="resId"></param>
    /// <returns></returns>
    int ItemToExp(int resId)
    {
        // Returns the table exp for resId even when the item is not a vehicle exp card, which only
        // logs; returns 0 when the table has no record.
        tdrStruct.ResItemInfo info = FTableMgr.Instance.itemDescTable.FindRecord(resId);
        if(info != null)
        {
            if(info.iType != 3
                || info.iSubType != (int)MISC_ITEM_SUBTYPE.MISC_VEHICLE_EXP)
            {
                FDebug.Log("Item itemResId=" + resId+ " is not an expcard");
            }
            return info.iExp;
        }
        return 0;
    }


    public void UpdateVehicleLevelUpInfo()
    {
        // Recomputes the preview from expCards: total exp, the level it reaches, and the gold at
        // one per ten exp by integer division. Example: 1234 exp gives upTargetNeedGold 123.
        // Without vehicle data the fields stay unchanged.
        FTempVehicleData data = GetVehicleData();

        if (data == null)
            return;

        int expCount = expCards.Count;

        SVehicleExpCard card = null;
        tdrStruct.ResItemInfo info = null;

        int sumExp = 0;
        for (int i = 0; i < expCount; ++i)
        {
            card = expCards[i];
            if (card == null)
                continue;

            // Reads exp from the item table directly, so unlike ItemToExp it skips unknown ids
            // silently and does not log non-exp items.
            info = FTableMgr.Instance.itemDescTable.FindRecord(card.resId);

            if (info == null)
                continue;

            sumExp += (card.count * info.iExp);
        }

        // 经验卡可以升到的等级
        int targetLevel = GetLevelUpByExpGet(sumExp);

        this.upTargetLevel = targetLevel;
        this.upTargetGetExp = sumExp;
        this.upTargetNeedGold = sumExp / 10;
    }

    /// <summary>
    /// 获取当前可以升级的等级
    /// </summary>
    /// <param name="expGet">当前经验</param>
    /// <returns></returns>
    public int GetLevelUpByExpGet(int expGet)
    {
        // Returns 0 without vehicle data.
        FTempVehicleData data = GetVehicleData();
        if (data == null)
            return 0;

        // The stored exp plus the offered exp is compared against GetLevelTotalExp for each level.
        int curTotalExp = data.Exp + expGet;
        
        int levelToExp = 0;
        int canUpLevel = data.Level;

        // Starts at the current level, so the result is never below it, and stops at the first
        // level whose total exceeds the available exp, capped at VEHICLE_MAX_LEVEL. Example: level
        // 5, Exp 100 and expGet 900 give 1000; with totals 500, 800 and 1200 for levels 5, 6 and
        // 7, the result is 6.
        for (int level = data.Level; level <= VEHICLE_MAX_LEVEL; ++level)
        {
             levelToExp = data.GetLevelTotalExp(level);
            if (levelToExp > curTotalExp)
            {        
                break;
            }
            canUpLevel = level;
        }

        return canUpLevel;
    }

    /// <summary>
    /// 重置升级信息
    /// </summary>
    public void OnResetLevelUpInfo()
    {
        // Returns the level-up state to empty: both card lists, the preview fields, and the cached
        // level, HP and power.
        expCards.Clear();
        userExpCards.Clear();
        this.upTargetLevel = 0;
        this.upTargetGetExp = 0;
        this.upTargetNeedGold = 0;

        cacheTargetLevel = 0;
        cacheHp = 0;
        cachePower = 0;
        
    }

    public void CachUserChoiceExpCards()
    {
        // Copies expCards into userExpCards as new objects, so later count changes in one list do
        // not show in the other; null entries are dropped.
        userExpCards.Clear();

        SVehicleExpCard card = null;

        for(int i = 0; i < expCards.Count; ++i)
        {
            if (expCards[i] == null)
                continue;
            
            card = new SVehicleExpCard();
            if(card != null)
            {
                card.count = expCards[i].count;
                card.resId = expCards[i].resId;

                userExpCards.Add(card);
            }
        }
    }

    public void OnUpdateUserChoiceExpCards()
    {
        // Reverse of CachUserChoiceExpCards: rebuilds expCards from new copies of userExpCards,
        // discarding what was placed.
        expCards.Clear();

        SVehicleExpCard card = null;

        for (int i = 0; i < userExpCards.Count; ++i)
        {
            if (userExpCards[i] == null)
                continue;

            card = new SVehicleExpCard();
            if (card != null)
            {
                card.count = userExpCards[i].count;
                card.resId = userExpCards[i].resId;

                expCards.Add(card);
            }
        }
    }

    public bool CanUpgrade()
    {
        // Nothing counts as upgradable until progress has passed the vehicle unlock level; after
        // that, any one of the three checks is enough.
        if (FGlobalMiscData.ProgressInfo.MaxPassedLevelID < FGlobalMiscData.Instance.vehicleUnlockLevel)
            return false;

        return (CanUpgradeVehicle() || CanUpgradeMainWeapon() || CanUpgradeSubWeapon());
    }

    public bool CanUpgradeVehicle()
    {
        FTempVehicleData data = GetVehicleData();

        // At level 70 or above the vehicle cannot gain levels; with no vehicle data the check
        // falls through to the card count.
        if (data != null && data.Level >= 70)
            return false;

        // 当前有可吃的经验卡
        List<FBaseProp> expItems = StorageModule.Instance.GetPropItemByType(3, (int)MISC_ITEM_SUBTYPE.MISC_VEHICLE_EXP);
        // True when storage holds any vehicle exp card, whether or not the gold covers it.
        return (expItems.Count > 0);
    }

    public bool CanUpgradeMainWeapon()
    {
        FTempVehicleData data = GetVehicleData();

        // True when a free attribute point exists and any of RefineLevels 1 to 8 is below the
        // vehicle level, the same limit ReqStrength enforces.
        if (data != null && FGlobalPlayerData.Instance.AttrPoint > 0)
        {
            if ((data.Level > data.RefineLevels[1]) ||
                (data.Level > data.RefineLevels[2]) ||
                (data.Level > data.RefineLevels[3]) ||
                (data.Level > data.RefineLevels[4]) ||
                (data.Level > data.RefineLevels[5]) ||
                (data.Level > data.RefineLevels[6]) ||
                (data.Level > data.RefineLevels[7]) ||
                (data.Level > data.RefineLevels[8]))
                return true;
        }

        return false;
    }

    public bool CanUpgradeSubWeapon()
    {
        FTempVehicleData data = GetVehicleData();

        // Same rule as CanUpgradeMainWeapon for RefineLevels 9 to 12.
        if (data != null && FGlobalPlayerData.Instance.AttrPoint > 0)
        {
            if ((data.Level > data.RefineLevels[9]) ||
                (data.Level > data.RefineLevels[10]) ||
                (data.Level > data.RefineLevels[11]) ||
                (data.Level > data.RefineLevels[12]))
                return true;
        }

        return false;
    }
    #endregion
}
