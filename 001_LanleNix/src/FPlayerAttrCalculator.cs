using tdrStruct;

/// <summary>
/// The main role's attributes: health and armor of its level (ResPlayerUpgrade) plus the player
/// equipment upgrade tables. Its battle power is the attribute score itself.
/// </summary>
public class FPlayerAttrCalculator : FCharactorAttrCalculator
{
    public void CalcuMainRole(FTempRoleData data)
    {
        Clear();
        if (data == null || FTableMgr.Instance == null)
        {
            return;
        }
        FTableMgr tables = FTableMgr.Instance;
        ResPlayerUpgrade upgrade = tables.playerUpgradeTable == null ? null : tables.playerUpgradeTable.FindRecord(data.level);
        if (upgrade != null)
        {
            maxHealth = upgrade.iHP;
            finalArmor = upgrade.iArmor;
        }
        AddEquipments(data.equipmentLevel, PlayerEquipTable);
        CalcuBattlePower(0f, 1f);
    }

    private static RecordTable<ResEquipmentUpgrade> PlayerEquipTable(int slot)
    {
        FTableMgr tables = FTableMgr.Instance;
        switch (slot)
        {
            case 0: return tables.playerhelmetEquipmentUpgradeTable;
            case 1: return tables.playerjacketEquipmentUpgradeTable;
            case 2: return tables.playertrousersEquipmentUpgradeTable;
            case 3: return tables.playershoesEquipmentUpgradeTable;
            case 4: return tables.playerglovesEquipmentUpgradeTable;
            default: return null;
        }
    }
}
