using System;
using tdrStruct;

/// <summary>
/// The fighting attributes of a role or mercenary, worked out from the tables: what the level
/// gives, plus what each of the five equipment slots (0 helmet, 1 jacket, 2 trousers, 3 shoes,
/// 4 gloves) gives at its level. A slot's upgrade row for level n holds the whole bonus at that
/// level, so level 0 (or a level with no row) adds nothing. Rates are fractions (0.05 = 5%).
/// </summary>
public class FCharactorAttrCalculator
{
    public float maxHealth;
    public float finalArmor;
    public float CriticalRate;
    public float reloadSpeedFactor;
    public float skillCDFactor;
    public float moveSpeedFactor;
    public float switchSpeedFactor;
    public float AIHitRate;
    public float AIBeDeamageAvoid;
    public float AICrouchDuration;
    public int skillPower;
    public int BattlePower;

    protected void Clear()
    {
        maxHealth = 0f;
        finalArmor = 0f;
        CriticalRate = 0f;
        reloadSpeedFactor = 0f;
        skillCDFactor = 0f;
        moveSpeedFactor = 0f;
        switchSpeedFactor = 0f;
        AIHitRate = 0f;
        AIBeDeamageAvoid = 0f;
        AICrouchDuration = 0f;
        skillPower = 0;
        BattlePower = 0;
    }

    /// <summary>Adds each slot's upgrade row for its level; tableOfSlot gives the slot's table.</summary>
    protected void AddEquipments(int[] equipmentLevel, Func<int, RecordTable<ResEquipmentUpgrade>> tableOfSlot)
    {
        if (equipmentLevel == null)
        {
            return;
        }
        for (int slot = 0; slot < equipmentLevel.Length; slot++)
        {
            if (equipmentLevel[slot] <= 0)
            {
                continue;
            }
            RecordTable<ResEquipmentUpgrade> table = tableOfSlot(slot);
            if (table == null)
            {
                continue;
            }
            ResEquipmentUpgrade row = table.FindRecord(equipmentLevel[slot]);
            if (row == null)
            {
                continue;
            }
            maxHealth += row.iHP;
            finalArmor += row.iArmor;
            CriticalRate += row.fCriticaPercent;
            reloadSpeedFactor += row.fReloadTime;
            skillCDFactor += row.fSkillCD;
            moveSpeedFactor += row.fMovePercent;
            AIHitRate += row.fHitPercent;
            AIBeDeamageAvoid += row.fDemageAvoid;
            AICrouchDuration += row.fAttackInterval;
            skillPower += row.iSkillPower;
        }
    }

    /// <summary>
    /// The attributes as one score: a tenth of the health, the armor and the skill power count
    /// one point each, and every percent of the rates one point.
    /// Example: 1000 health, 50 armor, 10 skill power and a 5% critical rate score 100+50+10+5 = 165.
    /// </summary>
    public float AttrScore()
    {
        float rates = CriticalRate + reloadSpeedFactor + skillCDFactor + moveSpeedFactor + AIHitRate;
        return maxHealth * 0.1f + finalArmor + skillPower + rates * 100f;
    }

    /// <summary>BattlePower = basePower + factor * AttrScore(), rounded to the nearest whole number.</summary>
    protected void CalcuBattlePower(float basePower, float factor)
    {
        BattlePower = (int)Math.Round(basePower + factor * AttrScore());
    }
}
