using tdrStruct;

/// <summary>
/// A mercenary's attributes: its base record (ResLansquenetBase) with each value's growth added
/// once per level above 1, plus the mercenary equipment upgrade tables. Its battle power is the
/// record's fInitBattlePower plus fBattlePowerFactor times the attribute score.
/// Example: iHP 500 and iHPGrow 20 at level 3 give 540 health before equipment.
/// </summary>
public class FLansquenetAttrCalculator : FCharactorAttrCalculator
{
    public void CalcuLansquenet(FTempLansquenetData data)
    {
        Clear();
        if (data == null || FTableMgr.Instance == null || FTableMgr.Instance.lansquenetBaseTable == null)
        {
            return;
        }
        ResLansquenetBase res = FTableMgr.Instance.lansquenetBaseTable.FindRecord(data.resId);
        if (res == null)
        {
            return;
        }
        int grow = data.level > 1 ? data.level - 1 : 0;
        maxHealth = res.iHP + res.iHPGrow * grow;
        finalArmor = res.iArmor + res.iArmorGrow * grow;
        CriticalRate = res.fCriticaPercent + res.fCriticaPercentGrow * grow;
        reloadSpeedFactor = res.fReloadTime + res.fReloadTimeGrow * grow;
        AIHitRate = res.fHitPercent + res.fHitPercentGrow * grow;
        AIBeDeamageAvoid = res.fDemageAvoid + res.fDemageAvoidGrow * grow;
        AICrouchDuration = res.fAttackInterval + res.fAttackIntervalGrow * grow;
        skillPower = res.iSkillPower + res.iSkillPowerGrow * grow;
        AddEquipments(data.equipmentLevel, LansquenetEquipTable);
        CalcuBattlePower(res.fInitBattlePower, res.fBattlePowerFactor);
    }

    private static RecordTable<ResEquipmentUpgrade> LansquenetEquipTable(int slot)
    {
        FTableMgr tables = FTableMgr.Instance;
        switch (slot)
        {
            case 0: return tables.lanshelmetEquipmentUpgradeTable;
            case 1: return tables.lansjacketEquipmentUpgradeTable;
            case 2: return tables.lanstrousersEquipmentUpgradeTable;
            case 3: return tables.lansshoesEquipmentUpgradeTable;
            case 4: return tables.lansglovesEquipmentUpgradeTable;
            default: return null;
        }
    }
}
