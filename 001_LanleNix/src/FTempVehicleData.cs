/*
 * Builds a client-side view of one vehicle from a server VehicleDetail. Init copies ids, level,
 * exp and twelve refine levels. It then fills the display strings from the vehicle info table and
 * the stats from the vehicle upgrade table. Each refined attribute comes from the upgrade row
 * keyed by that attribute's own refine level, not by the vehicle level. The remaining methods read
 * the same upgrade table at a clamped level, or combine RefineLevels with the power table. Init
 * must run first, because the exp and power helpers read Level, Exp and RefineLevels.
 */
using protocol;
using UnityEngine;

public class FTempVehicleData
{
    public int Id;
    public int ResId;
    public int Level;
    public int Exp;
    public string prefabPath;
    public string Name;
    public string Desc;
    public int HP;
    public int TotalExp;
    public float BulletProof;
    public float ArmourStrength;
    public float MachineGunDamage;
    public float MachineGunFireRate;
    public float MagazineCapacity;
    public float ReloadSpeed;
    public int MachineGunCritRate;
    public float MachineAccuracy;
    public int RocketDamage;
    public int RocketRange;
    public float RuningFire;
    public float OverHeatTime;
    public int GoldCost;
    public int MachineCrazeTime;
    public int ArmourRecovery;
    public int NuclearDamage;
    /// <summary>
    /// Init never writes index 0, so it stays 0. Indices 1–12 hold the refine levels in the order
    /// Init assigns them. The power methods index this array by the power table's iID, so any iID
    /// outside 0..12 throws IndexOutOfRangeException.
    /// </summary>
    public int[] RefineLevels = new int[13];

    public FTempVehicleData()
    {
    }

    public void Init(VehicleDetail detail)
    {
        Id = detail.iId;
        ResId = detail.iResId;
        Level = detail.iLevel;
        Exp = detail.iExp;
        RefineLevels[1] = detail.iBulletProofLevel;
        RefineLevels[2] = detail.iArmourStrengthLevel;
        RefineLevels[3] = detail.iMachineDamageLevel;
        RefineLevels[4] = detail.iMachineFireRateLevel;
        RefineLevels[5] = detail.iMagazineCapacityLevel;
        RefineLevels[6] = detail.iReloadSpeedLevel;
        RefineLevels[7] = detail.iMachineCritRateLevel;
        RefineLevels[8] = detail.iMachineAccuracyLevel;
        RefineLevels[9] = detail.iRockeDamageLevel;
        RefineLevels[10] = detail.iRocketRangeLevel;
        RefineLevels[11] = detail.iRuningFireLevel;
        RefineLevels[12] = detail.iOverHeatTimeLevel;
        // If the row is missing, the lookup only logs. prefabPath, Name and Desc then keep their
        // earlier values, which are null on a fresh object.
        var config = FTableMgr.Instance.vehicleInfoTable.FindRecord(ResId);
        if (config != null)
        {
            prefabPath = FTableMgr.BytesToString(ref config.szPrefabPath);
            Name = FTableMgr.BytesToString(ref config.szDisplayName);
            Desc = FTableMgr.BytesToString(ref config.szDesc);
        }
        else
        {
            FDebug.Log("resId=" + ResId + " vehicleBase does not exist!");
        }
        // This lookup is keyed by the vehicle's own Level and supplies the base stats. The
        // per-attribute lookups below reuse the same table with refine levels as keys.
        var upConfig = FTableMgr.Instance.vehicleUpInfoTable.FindRecord(Level);
        if (upConfig != null)
        {
            HP = upConfig.iHp;
            TotalExp = upConfig.iTotalExp;
            GoldCost = upConfig.iGoldCost;
            MachineCrazeTime = upConfig.iMachineCrazeTime;
            ArmourRecovery = upConfig.iArmourRecovery;
            NuclearDamage = upConfig.iNuclearDamage;
        }
        else
        {
            FDebug.Log("Level=" + Level + " vehicleUpInfo does not exist!");
        }
        // Here the key is the refine level, not the vehicle level. When no row exists, the
        // attribute keeps its prior value instead of being reset.
        upConfig = FTableMgr.Instance.vehicleUpInfoTable.FindRecord(detail.iBulletProofLevel);
        if (upConfig != null)
        {
            BulletProof = upConfig.fBulletProof;
        }
        upConfig = FTableMgr.Instance.vehicleUpInfoTable.FindRecord(detail.iArmourStrengthLevel);
        if (upConfig != null)
        {
            ArmourStrength = upConfig.fArmourStrength;
        }
        upConfig = FTableMgr.Instance.vehicleUpInfoTable.FindRecord(detail.iMachineDamageLevel);
        if (upConfig != null)
        {
            MachineGunDamage = upConfig.fMachineGunDamage;
        }
        upConfig = FTableMgr.Instance.vehicleUpInfoTable.FindRecord(detail.iMachineFireRateLevel);
        if (upConfig != null)
        {
            MachineGunFireRate = upConfig.fMachineGunFireRate;
        }
        upConfig = FTableMgr.Instance.vehicleUpInfoTable.FindRecord(detail.iMagazineCapacityLevel);
        if (upConfig != null)
        {
            MagazineCapacity = upConfig.fMagazineCapacity;
        }
        upConfig = FTableMgr.Instance.vehicleUpInfoTable.FindRecord(detail.iReloadSpeedLevel);
        if (upConfig != null)
        {
            ReloadSpeed = upConfig.fReloadSpeed;
        }
        upConfig = FTableMgr.Instance.vehicleUpInfoTable.FindRecord(detail.iMachineCritRateLevel);
        if (upConfig != null)
        {
            MachineGunCritRate = upConfig.iMachineGunCritRate;
        }
        upConfig = FTableMgr.Instance.vehicleUpInfoTable.FindRecord(detail.iMachineAccuracyLevel);
        if (upConfig != null)
        {
            MachineAccuracy = upConfig.fMachineAccuracy;
        }
        upConfig = FTableMgr.Instance.vehicleUpInfoTable.FindRecord(detail.iRockeDamageLevel);
        if (upConfig != null)
        {
            RocketDamage = upConfig.iRockeDamage;
        }
        upConfig = FTableMgr.Instance.vehicleUpInfoTable.FindRecord(detail.iRocketRangeLevel);
        if (upConfig != null)
        {
            RocketRange = upConfig.iRocketRange;
        }
        upConfig = FTableMgr.Instance.vehicleUpInfoTable.FindRecord(detail.iRuningFireLevel);
        if (upConfig != null)
        {
            RuningFire = upConfig.fRuningFire;
        }
        upConfig = FTableMgr.Instance.vehicleUpInfoTable.FindRecord(detail.iOverHeatTimeLevel);
        if (upConfig != null)
        {
            OverHeatTime = upConfig.fOverHeatTime;
        }
    }

    public int GetGoldCost(int lv)
    {
        // Only the upper bound is clamped. A level of zero or below is passed through, and if no
        // row matches, the method returns 0.
        lv = Mathf.Min(lv, FVehicleManager.VEHICLE_MAX_LEVEL);
        var upConfig = FTableMgr.Instance.vehicleUpInfoTable.FindRecord(lv);
        if (upConfig != null)
        {
            return upConfig.iGoldCost;
        }
        return 0;
    }

    public int GetHP(int lv)
    {
        lv = Mathf.Min(lv, FVehicleManager.VEHICLE_MAX_LEVEL);
        var upConfig = FTableMgr.Instance.vehicleUpInfoTable.FindRecord(lv);
        if (upConfig != null)
        {
            return upConfig.iHp;
        }
        return 0;
    }

    public int GetTotalExp(int lv)
    {
        lv = Mathf.Min(lv, FVehicleManager.VEHICLE_MAX_LEVEL);
        var upConfig = FTableMgr.Instance.vehicleUpInfoTable.FindRecord(lv);
        if (upConfig != null)
        {
            return upConfig.iTotalExp;
        }
        return 0;
    }

    /// <summary>
    /// Integer columns such as crit rate, rocket damage and rocket range are widened to float. A
    /// missing row returns 0, and so does a type not listed in the switch.
    /// </summary>
    public float GetAttrValue(int lv, VehicleTypeMacros type)
    {
        lv = Mathf.Min(lv, FVehicleManager.VEHICLE_MAX_LEVEL);
        var upConfig = FTableMgr.Instance.vehicleUpInfoTable.FindRecord(lv);
        if (upConfig == null)
        {
            return 0;
        } 
        switch (type)
        {
            case VehicleTypeMacros.VehicleType_BulletProof: return upConfig.fBulletProof;
            case VehicleTypeMacros.VehicleType_ArmourStrength: return upConfig.fArmourStrength;
            case VehicleTypeMacros.VehicleType_MachineDamage: return upConfig.fMachineGunDamage;
            case VehicleTypeMacros.VehicleType_MachineFireRate: return upConfig.fMachineGunFireRate;
            case VehicleTypeMacros.VehicleType_MagazineCapacity: return upConfig.fMagazineCapacity;
            case VehicleTypeMacros.VehicleType_ReloadSpeed: return upConfig.fReloadSpeed;
            case VehicleTypeMacros.VehicleType_MachineCritRate: return upConfig.iMachineGunCritRate;
            case VehicleTypeMacros.VehicleType_MachineAccuracy: return upConfig.fMachineAccuracy;
            case VehicleTypeMacros.VehicleType_RocketDamage: return upConfig.iRockeDamage;
            case VehicleTypeMacros.VehicleType_RocketRange: return upConfig.iRocketRange;
            case VehicleTypeMacros.VehicleType_RuningFire: return upConfig.fRuningFire;
            case VehicleTypeMacros.VehicleType_OverHeatTime: return upConfig.fOverHeatTime;
        }
        return 0;
    }

    /// <summary>
    /// Adds the gained exp to the current Exp, then climbs while the running total reaches the
    /// current level's total-exp threshold. The climb stops at FGlobalMiscData.MAX_LEVEL. restExp
    /// is the running total minus the threshold of the level reached, so it is usually negative.
    /// Example: Level 3, Exp 50, gain 100 gives 150. With thresholds of 120 at level 3 and 200 at
    /// level 4, the result is level 4 with restExp −50. A missing row counts as threshold 0, so the
    /// loop passes it.
    /// </summary>
    public int GetLevelAfterGainExp(int exp, out int restExp)
    {
        restExp = 0;
        // Gaining no exp returns Level unchanged, with restExp 0 rather than a value based on
        // thresholds.
        if (exp == 0)
        {
            return Level;
        }
        int lvTmp = Level;
        int expTmp = Exp + exp;
        while (lvTmp < FGlobalMiscData.MAX_LEVEL && expTmp >= GetTotalExp(lvTmp))
        {
            lvTmp++;
        }
        restExp = expTmp - GetTotalExp(lvTmp);
        return lvTmp;
    }

    /// <summary>
    /// Compares against the literal 70 rather than FVehicleManager.VEHICLE_MAX_LEVEL.
    /// </summary>
    public bool IsVehicleMaxLevel(int level)
    {
        if (level >= 70)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// The result is delivered only through the out parameters, and the return value is always 0.
    /// needExp is never negative, and gold is needExp / 10 using integer division. Example: total
    /// exp 500 and Exp 405 give needExp 95 and needGold 9.
    /// </summary>
    public int GetLeveUpNeedExp(int upLevel, out int needExp, out int needGold)
    {
        needExp = 0;
        needGold = 0;
        if (upLevel > FVehicleManager.VEHICLE_MAX_LEVEL)
        {
            upLevel = FVehicleManager.VEHICLE_MAX_LEVEL;
        }
        int levelTotalExp = GetLevelTotalExp(upLevel);
        needExp = Mathf.Max(0, levelTotalExp - Exp);
        needGold = needExp / 10;
        return 0;
    }

    /// <summary>
    /// Same lookup as GetTotalExp, except that it clamps with an if statement instead of Mathf.Min.
    /// It returns 0 when the row is missing.
    /// </summary>
    public int GetLevelTotalExp(int level)
    {
        if (level > FVehicleManager.VEHICLE_MAX_LEVEL)
        {
            level = FVehicleManager.VEHICLE_MAX_LEVEL;
        }
        var upConfig = FTableMgr.Instance.vehicleUpInfoTable.FindRecord(level);
        if (upConfig == null)
        {
            return 0;
        }
        return upConfig.iTotalExp;
    }

    /// <summary>
    /// Sums power from power-table rows 0 to 2 only. A row with iID 0 scales by the lv argument.
    /// Any other row scales by the refine level at RefineLevels[iID]. Example: row iID 0 with
    /// iPower 5 and row iID 1 with iPower 2, at lv 10 with RefineLevels[1] = 3, gives 50 + 6 = 56.
    /// </summary>
    public int GetPower(int lv)
    {
        int power = 0;
        tdrStruct.ResVehiclePower refinePower = null;
        for (int i = 0; i < FTableMgr.Instance.vehiclePowerTable.Count; i++)
        {
            // Breaking once past index 2 limits this sum to rows 0–2. GetVehicleFirePower covers
            // the rows from index 3 onward.
            if (i > 2)
            {
                break;
            }
            refinePower = FTableMgr.Instance.vehiclePowerTable.GetRecord(i);
            // Null rows are skipped, so they contribute nothing and do not stop the sum.
            if (refinePower == null)
            {
                continue;
            }
            if (refinePower.iID == 0)
            {
                power += lv * refinePower.iPower;
            }
            else
            {
                power += RefineLevels[refinePower.iID] * refinePower.iPower;
            }
        }
        return power;
    }

    /// <summary>
    /// The complement of GetPower. It sums rows from index 3 onward, and every row scales by
    /// RefineLevels[iID]. A row with iID 0 here uses RefineLevels[0], which Init leaves at 0, so it
    /// does not use the vehicle level.
    /// </summary>
    public int GetVehicleFirePower()
    {
        int power = 0;
        tdrStruct.ResVehiclePower refinePower = null;
        for (int i = 0; i < FTableMgr.Instance.vehiclePowerTable.Count; i++)
        {
            if (i <= 2)
            {
                continue;
            }
            refinePower = FTableMgr.Instance.vehiclePowerTable.GetRecord(i);
            if (refinePower == null)
            {
                continue;
            }
            power += RefineLevels[refinePower.iID] * refinePower.iPower;
        }
        return power;
    }

}
