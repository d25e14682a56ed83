// Stands in for the game's server: the vehicle's refits (strengthen) and exp, worked out from the request, the role's account and the ResVehicle* tables.
using System.Collections.Generic;
using protocol;
using tdrStruct;

public partial class GameSession
{
    /// <summary>The vehicle's highest level and refit level (the client's FVehicleManager.VEHICLE_MAX_LEVEL).</summary>
    private const int VEHICLE_MAX_LEVEL = 70;
    /// <summary>The item type and sub type of vehicle exp items (ResItemInfo; the client's MISC_ITEM_SUBTYPE.MISC_VEHICLE_EXP).</summary>
    private const int VEHICLE_EXP_ITEM_TYPE = 3;
    private const int VEHICLE_EXP_ITEM_SUBTYPE = 8;

    private bool HandleVehicleRequest(ushort msgID, CSMsgBody body, uint seq)
    {
        switch ((MsgID)msgID)
        {
            case MsgID.MSGID_STRENGTHEN_VEHICLE_REQ:
                StrengthenVehicle(body.stStrengthenVehicleReq, seq);
                return true;
            case MsgID.MSGID_ADD_VEHICLE_EXP_REQ:
                AddVehicleExp(body.stAddVehicleEXPReq, seq);
                return true;
        }
        return false;
    }

    private static ResVehicleUpInfo VehicleUpInfo(int level)
    {
        return GameServer.Table<ResVehicleUpInfo>("ResVehicleUpInfo").Find(delegate(ResVehicleUpInfo r) { return r.iLevel == level; });
    }

    /// <summary>Adds to the refit level of one attribute (VehicleTypeMacros 1 to 12) and gives it; -1 for no such attribute.</summary>
    private static int AddRefine(VehicleDetail v, int attr, int add)
    {
        switch ((VehicleTypeMacros)attr)
        {
            case VehicleTypeMacros.BULLET_PROOF: return v.iBulletProofLevel += add;
            case VehicleTypeMacros.ARMOUR_STRENG: return v.iArmourStrengthLevel += add;
            case VehicleTypeMacros.MACHINE_DAMAGE: return v.iMachineDamageLevel += add;
            case VehicleTypeMacros.MACHINE_FIRE: return v.iMachineFireRateLevel += add;
            case VehicleTypeMacros.MACHINE_CAPACITY: return v.iMagazineCapacityLevel += add;
            case VehicleTypeMacros.RELOAD_SPEED: return v.iReloadSpeedLevel += add;
            case VehicleTypeMacros.MACHINE_CRIT_RATE: return v.iMachineCritRateLevel += add;
            case VehicleTypeMacros.MACHINE_ACCURACY: return v.iMachineAccuracyLevel += add;
            case VehicleTypeMacros.ROCKE_DAMAGE: return v.iRockeDamageLevel += add;
            case VehicleTypeMacros.ROCKE_RANGE: return v.iRocketRangeLevel += add;
            case VehicleTypeMacros.RUNING_FIRE: return v.iRuningFireLevel += add;
            case VehicleTypeMacros.OVER_HEATTIME: return v.iOverHeatTimeLevel += add;
        }
        return -1;
    }

    /// <summary>
    /// A refit: one attribute's level up by one, below the vehicle's own level and within
    /// ResVehicleUpInfo, for one strength point and the gold of the row of the level it has
    /// (FTempVehicleData.GetGoldCost, as the refit screen shows it).
    /// </summary>
    private void StrengthenVehicle(CSStrengthenVehicleReq req, uint seq)
    {
        CSStrengthenVehicleRsp rsp = new CSStrengthenVehicleRsp();
        rsp.iTarget = req.iTarget;
        rsp.iAttrType = req.iAttrType;
        lock (account)
        {
            VehicleDetail vehicle = account.Vehicles.Find(delegate(VehicleDetail v) { return v.iId == req.iTarget; });
            int level = (vehicle == null) ? 0 : AddRefine(vehicle, req.iAttrType, 0);
            ResVehicleUpInfo row = VehicleUpInfo(level);
            int nextIn;
            if (vehicle == null)
            {
                rsp.iEno = protocolMacros.ROLE_OP_ERR_INVALID_TARGET;
            }
            else if (level < 0)
            {
                rsp.iEno = protocolMacros.ROLE_OP_ERR_INVALID_ATTR;
            }
            else if (level >= vehicle.iLevel || level >= VEHICLE_MAX_LEVEL || row == null || VehicleUpInfo(level + 1) == null)
            {
                rsp.iEno = protocolMacros.ROLE_OP_ERR_MAX_GRADE;
            }
            else if (account.AttrPointsNow(out nextIn) <= 0)
            {
                rsp.iEno = protocolMacros.ROLE_OP_ERR_ATTR_POINT_NULL;
            }
            else if (account.Gold < row.iGoldCost)
            {
                rsp.iEno = protocolMacros.ROLE_OP_ERR_NOT_ENOUGH_GOLD;
            }
            else
            {
                Give(GameServer.GOLD_RESID, -row.iGoldCost);
                account.SpendAttrPoint();
                CSAttrPointChangeRsp points = new CSAttrPointChangeRsp();
                points.iCurrentPoints = account.AttrPointsNow(out nextIn);
                points.iDeadTime = nextIn;
                points.iMaxPointCount = GuestAccount.MAX_ATTR_POINTS;
                Send((ushort)MsgID.MSGID_ATTR_POINT_CHANGE, 0, points);
                rsp.iAttrLevel = AddRefine(vehicle, req.iAttrType, 1);
            }
        }
        Send((ushort)MsgID.MSGID_STRENGTHEN_VEHICLE_RSP, seq, rsp);
    }

    /// <summary>
    /// Vehicle exp items (ResItemInfo type 3, sub type 8) fed to the vehicle: their iExp is added
    /// to its total exp for a tenth of it in gold, and it reaches each level whose ResVehicleUpInfo
    /// total that exp reaches, as the level-up screen previews it (FVehicleManager.GetLevelUpByExpGet).
    /// </summary>
    private void AddVehicleExp(CSAddVehicleEXPReq req, uint seq)
    {
        CSAddVehicleEXPRsp rsp = new CSAddVehicleEXPRsp();
        rsp.iTarget = req.iTarget;
        lock (account)
        {
            VehicleDetail vehicle = account.Vehicles.Find(delegate(VehicleDetail v) { return v.iId == req.iTarget; });
            Dictionary<int, int> items = new Dictionary<int, int>();
            int exp = 0;
            for (int i = 0; i < req.iItemCnt && i < req.astItemList.Length; i++)
            {
                CSItemEntry entry = req.astItemList[i];
                ResItemInfo info = ItemInfo(entry.iResId);
                if (info == null || info.iType != VEHICLE_EXP_ITEM_TYPE || info.iSubType != VEHICLE_EXP_ITEM_SUBTYPE || entry.nCnt <= 0)
                {
                    rsp.iEno = protocolMacros.ROLE_OP_ERR_INVALID_CONSUME;
                    break;
                }
                int count;
                items.TryGetValue(entry.iResId, out count);
                items[entry.iResId] = count + entry.nCnt;
                exp += info.iExp * entry.nCnt;
            }
            if (vehicle == null)
            {
                rsp.iEno = protocolMacros.ROLE_OP_ERR_INVALID_TARGET;
            }
            else if (rsp.iEno != 0 || items.Count == 0)
            {
                rsp.iEno = protocolMacros.ROLE_OP_ERR_INVALID_CONSUME;
            }
            else if (new List<int>(items.Keys).Exists(delegate(int id) { return account.ItemCount(id) < items[id]; }))
            {
                rsp.iEno = protocolMacros.ROLE_OP_ERR_CONSUME_ITEM_LESS;
            }
            else if (account.Gold < exp / 10)
            {
                rsp.iEno = protocolMacros.ROLE_OP_ERR_NOT_ENOUGH_GOLD;
            }
            else
            {
                foreach (KeyValuePair<int, int> item in items)
                {
                    Give(item.Key, -item.Value);
                }
                Give(GameServer.GOLD_RESID, -(exp / 10));
                vehicle.iExp += exp;
                for (ResVehicleUpInfo next; vehicle.iLevel < VEHICLE_MAX_LEVEL && (next = VehicleUpInfo(vehicle.iLevel + 1)) != null && next.iTotalExp <= vehicle.iExp; )
                {
                    vehicle.iLevel++;
                }
            }
            if (vehicle != null)
            {
                rsp.iLevel = vehicle.iLevel;
                rsp.iExp = vehicle.iExp;
            }
        }
        Send((ushort)MsgID.MSGID_ADD_VEHICLE_EXP_RSP, seq, rsp);
    }
}
