/*
 * Applies and reverts the stat changes that a buff config lists for a pawn target. Add runs the
 * base add, then UpModifyValue, which goes through each modification entry, works out a delta,
 * applies it to the pawn and stores it by index in modDeltas; after that it forwards dependences
 * and enables the buff. Remove runs the base removal, then goes through the same entries and
 * undoes each stored delta scaled by buffLayers. Tick can rerun UpModifyValue at most once a
 * second. Remove depends on UpModifyValue having filled modDeltas from the same config.
 */
using UnityEngine;
using tdrStruct;
using System;
using protocol;

//FPawn类
public class FBuffPawn : FBuffBase
{ 
    /// <summary>
    /// Holds the delta last computed for each modification index so that Remove can undo the same
    /// amount; each later call to UpModifyValue overwrites it.
    /// </summary>
    private float[] modDeltas;

    public FBuffPawn()
        : base()
    {
    }

    /// <summary>
    /// Order matters: base state first, then the stat deltas are applied and recorded, then
    /// dependences go to the target only if it is an FPawn with a nonzero count, and Enable runs
    /// last.
    /// </summary>
    public override void Add()
    {
        base.Add();
        UpModifyValue();
        if (null != Dependences && Dependences.iDependenceNum > 0)
        {
            FPawn target = buffTarget as FPawn;
            if (target)
                target.OnDependenceBuff(Dependences, this.bNetBuff);
        }
        Enable();
    }

    /// <summary>
    /// 更新buff修改的属性
    /// </summary>
    protected void UpModifyValue()
    {
        // Without a config nothing is applied or recorded, and Remove returns early in the same
        // case.
        if (buffCfg == null)
        {
            return;
        }
        tdrStruct.BuffModification buffModification;
        FPawn pawn = null;
        FPawn srcPawn = null;
        // The invincibility notice is sent before the loop for player-controlled pawns, so it
        // fires even when the config lists zero modifications.
        if (buffCfg.iSubType == BUFF_SUBTYPE.BST_INVINCIBLE)
        {
            pawn = GetBuffTarget() as FPawn;
            if (pawn != null && pawn.IsPlayerControlledPawn() && FGameManager.Instance != null )
            {
                FGameManager.Instance.DesertStar.OnPlayerInvincibleChanged(true);
            }
        }
      
        // Only the first iModificationNum entries are read; null entries and non-pawn targets skip
        // the loop body, so modDeltas[pos] keeps its earlier value.
        for (int pos = 0; pos < buffCfg.iModificationNum; ++pos)
        {
            buffModification = buffCfg.astModifications[pos];
            if (buffModification == null)
                continue;
            pawn = GetBuffTarget() as FPawn;

            if (pawn == null)
                continue;
            // Called once for each usable entry, so a config with several modifications triggers
            // the effect several times.
            pawn.DoParallelEffect(true, buffCfg.stEffect);
            DeltaValueType = (ValueType)buffModification.iValueType;
            switch (buffModification.iValueID)
            {
                case BUFF_DATA.TYPE_HEALTH:
                    // The delta is derived from the pawn's base max health through GetModifyValue,
                    // using the entry's value and type plus deltaChangeValue.
                    deltaValue = GetModifyValue(pawn.maxHealthBaseValue, buffModification.fValue, (ValueType)buffModification.iValueType, deltaChangeValue);
                    // Reporting happens before HealDamage, so the clamp inside uses the health
                    // from before the heal.
                    OnDesertarHealDropBuffProcess(Mathf.FloorToInt(deltaValue), pawn);
                    if (FPVPManger.IsClientCalcuDamage())
                    {
                        pawn.HealDamage(Mathf.FloorToInt(deltaValue), pawn, false);
                    }
                    // A negative delta is shown as parallel damage text only while the pawn is
                    // still alive.
                    if (deltaValue < 0 && pawn.Health > 0)
                    {
                        pawn.ShowDamageText(Mathf.FloorToInt(Mathf.Abs(deltaValue)), GetBuffSrc(), DamageNumberType.TEXT_PARALLEL);
                    }
                    break;

                case BUFF_DATA.TYPE_SPEED:
                    // Without a controller nothing is assigned here, so whatever deltaValue
                    // already holds is what gets recorded for this index.
                    if (pawn.controller)
                    {
                        deltaValue = GetModifyValue(pawn.moveSpeedBaseValue, buffModification.fValue, (ValueType)buffModification.iValueType, deltaChangeValue);
                        float totalSpeed = pawn.controller.GetMoveSpeed();
                        totalSpeed += deltaValue;
                        // Speed is floored at zero. Example: speed 3 with delta -5 gives a total
                        // of -2 and is set to 0, and an AI controller is disabled because the
                        // total is below 0.1. The recorded delta is still -5.
                        pawn.controller.SetMoveSpeed(Mathf.Max(0.0f,totalSpeed));
                        //deltaValue is negative removed from the original value,
                        //when DeltaValue is negative means speed is decreased
                        if (pawn.controller is FAIController && totalSpeed < 0.1f)
                        {
                            FAIController aicontroller = (pawn.controller as FAIController);
                            if (aicontroller)
                            {
                                aicontroller.DisableAI();
                            }
                        }
                    }
                    break;
                case BUFF_DATA.TYPE_CRIT:
                    // Crit ignores the value type and any base value: it adds the raw fValue plus
                    // deltaChangeValue.
                    deltaValue = buffModification.fValue + deltaChangeValue;
                    pawn.SetPawnCrit(pawn.GetPawnCrit() + deltaValue);
                    break;
                case BUFF_DATA.TYPE_AIHITPERCENT:
                    deltaValue = GetModifyValue(pawn.AIHitPercentBaseValue, buffModification.fValue, (ValueType)buffModification.iValueType, deltaChangeValue);
                    deltaValue += deltaChangeValue;
                    // The result is floored. Example: AIHitPercent 50 with delta 7.6 sets 57.
                    pawn.SetPawnWeaponHitPercent(Mathf.FloorToInt(pawn.AIHitPercent + deltaValue));
                    break;
                case BUFF_DATA.TYPE_BLEED:
                    // Bleed deals its fValue as a negative heal on every call. This is not gated
                    // by IsClientCalcuDamage, and Remove has no case that undoes it.
                    deltaValue = -1.0f * buffModification.fValue;
                    pawn.HealDamage(Mathf.FloorToInt(deltaValue), pawn, false);
                    break;
                case BUFF_DATA.TYPE_AMOR_DIS:
                    deltaValue = GetModifyValue(pawn.armorBaseValue, buffModification.fValue, (ValueType)buffModification.iValueType, deltaChangeValue);
                    // Armor reduction subtracts the delta here, and Remove adds it back.
                    pawn.SetPawnAmor(pawn.GetPawnAmor() - deltaValue);
                    break;
                case BUFF_DATA.TYPE_ARMOR_MOD:
                    deltaValue = GetModifyValue(pawn.armorBaseValue, buffModification.fValue, (ValueType)buffModification.iValueType, deltaChangeValue);
                    pawn.SetPawnAmor(pawn.GetPawnAmor() + deltaValue);
                    // Only gains above 2000 on a human-controlled pawn are reported, and the same
                    // threshold applies on removal.
                    if (deltaValue > 2000.0f && pawn.IsHummanControlled() &&
                        null != FGameManager.Instance && null != FGameManager.Instance.DesertStar)
                    {
                        FGameManager.Instance.DesertStar.OnGainArmorBuff((int)deltaValue);
                    }
                    break;
                case BUFF_DATA.TYPE_AGILITY:
                    // The delta is based on the pawn's current agility rather than a stored base,
                    // so repeated calls can start from different inputs.
                    deltaValue = GetModifyValue(pawn.GetPawnAgility(), buffModification.fValue, (ValueType)buffModification.iValueType, deltaChangeValue);
                    pawn.SetPawnAgility(Mathf.FloorToInt(pawn.GetPawnAgility() + deltaValue));
                    break;
                case BUFF_DATA.TYPE_TAUNT:
                    if (pawn.controller)
                    {
                        srcPawn = GetBuffSrc() as FPawn;

                        if (srcPawn != null && srcPawn.controller != null)
                        {
                            pawn.controller.OnTauntOn(srcPawn.controller.gameObject);
                        }                       
                    }
                    break;
                case BUFF_DATA.TYPE_MAXHEALTH:
                    deltaValue = GetModifyValue(pawn.maxHealthBaseValue, buffModification.fValue, (ValueType)buffModification.iValueType, deltaChangeValue);
                    // Health follows the new maximum only if the pawn was full. Example: at
                    // 100/100 a +20 delta gives max 120, and 100+20 equals 120, so health becomes
                    // 120. At 80/100 health stays at 80.
                    pawn.maxHealth += Mathf.FloorToInt(deltaValue);
                    if (pawn.Health + Mathf.FloorToInt(deltaValue) == pawn.maxHealth)
                    {
                        pawn.Health = pawn.maxHealth;
                    }
                    if (pawn.IsPlayerControlledPawn())
                    {
                        FGameManager.Instance.DesertStar.OnPlayerMaxHPChanged(pawn.maxHealth);
                    }
                    break;
                case BUFF_DATA.TYPE_WEAPON_CRITDAMAGE:
                    FWeapon buffSrcWeapon = GetBuffSrc() as FWeapon;
                    if (buffSrcWeapon)
                    {
                        // Damage is derived from the source weapon's final damage with no extra
                        // change value and is applied as a negative heal. The damage text is shown
                        // whenever the source is a weapon.
                        deltaValue = GetModifyValue(buffSrcWeapon.WeaponFinalDamage, buffModification.fValue, (ValueType)buffModification.iValueType, 0.0f);
                        if (FPVPManger.IsClientCalcuDamage())
                        {
                            pawn.HealDamage(-1 * Mathf.FloorToInt(deltaValue), pawn, false);
                        }
                        if(null != buffSrcWeapon.playerController && FGameManager.Instance != null && FGameManager.Instance.DesertStar != null)
                        {
                            FGameManager.Instance.DesertStar.OnWeaponParallelHealDamage(this.buffCfg.iID,
                                    -1 * Mathf.FloorToInt(deltaValue), buffSrcWeapon.WeaponFinalDamage);
                        }
                        pawn.ShowDamageText(Mathf.FloorToInt(Mathf.Abs(deltaValue)), GetBuffSrc(), DamageNumberType.TEXT_PARALLEL);
                    }
                    break;
                case BUFF_DATA.TYPE_WEAPON_PIERCING:
                    // Piercing is set straight from fValue, and Remove resets it to zero instead
                    // of subtracting.
                    DeltaValue = buffModification.fValue;
                    pawn.SetWeaponPiercing(DeltaValue);
                    break;
                case BUFF_DATA.TYPE_PAWN_EXPLOSION:
                    // Needs at least one configured effect. The first effect's path is used, and
                    // the explosion is credited to the pawn of the source weapon's controller.
                    if (buffCfg.stEffect.iNum>0)
                    {
                        FWeapon weapon = GetBuffSrc() as FWeapon;
                        if (weapon && weapon.controller)
                        {
                            pawn.AddExplode(buffID, Mathf.FloorToInt(buffModification.fValue), 
                                FTableMgr.BytesToString(ref buffCfg.stEffect.astEffects[0].szEffectPath), weapon.controller.MyPawn,
                                DamageNumberType.TEXT_PARALLEL_ICE);
                        }
                    }
                    break;
                default:
                    DeltaValue = buffModification.fValue;
                    break;

            }
            // The array is created on first use and replaced when the config lists more entries;
            // replacing it discards the earlier values.
            if (modDeltas == null || modDeltas.Length < buffCfg.iModificationNum)
                modDeltas = new float[buffCfg.iModificationNum];
            // Written after the switch for every case, including those that leave deltaValue
            // unchanged.
            modDeltas[pos] = deltaValue;
        }
    }

    public override void Enable()
    {
        base.Enable();
    }

    public override void Disable()
    {
        base.Disable();
    }

    public override void Remove()
    {
        // The base removal runs before the stat reverts.
        base.Remove();

        if (buffCfg == null)
        {
            return;
        }
        FPawn pawn = null;
        tdrStruct.BuffModification buffModification;
        for (int pos = 0; pos < buffCfg.iModificationNum; ++pos)
        {
            buffModification = buffCfg.astModifications[pos];
            if (buffModification == null)
                continue;
            pawn = GetBuffTarget() as FPawn;
            if (pawn == null)
                continue;
            pawn.DoParallelEffect(false, buffCfg.stEffect);
            // When no delta is stored for this index, deltaValue keeps whatever it last held.
            if (modDeltas != null && pos < modDeltas.Length)
                deltaValue = modDeltas[pos];
            switch (buffModification.iValueID)
            {
                case BUFF_DATA.TYPE_HEALTH:
                    // Health changes are not reverted.
                    break;

                case BUFF_DATA.TYPE_SPEED:
                    if (pawn.controller)
                    {
                        float totalSpeed = pawn.controller.GetMoveSpeed();
                        // Example: speed 4 with a stored delta of -2 and one layer gives 4 - (-2)
                        // = 6. The AI controller is re-enabled whether or not it had been
                        // disabled.
                        pawn.controller.SetMoveSpeed(totalSpeed - buffLayers * deltaValue);//delta value is negative 
                        //to remove a speed reseting buff, we must sutract deltaValue from moveSpeed
                        //when DeltaValue is negative means speed is decreased
                        if (pawn.controller is FAIController)
                        {
                            FAIController aicontroller = (pawn.controller as FAIController);
                            if (aicontroller)
                            {
                                aicontroller.EnableAI();
                            }
                        }
                    }
                    break;
                case BUFF_DATA.TYPE_CRIT:
                    // Every revert multiplies the stored delta by buffLayers. Example: delta 5
                    // with 3 layers removes 15 crit.
                    pawn.SetPawnCrit(pawn.GetPawnCrit() - buffLayers * deltaValue);
                    break;
                case BUFF_DATA.TYPE_AIHITPERCENT:
                    pawn.SetPawnWeaponHitPercent(Mathf.FloorToInt(pawn.AIHitPercent - buffLayers * deltaValue));
                    break;
                case BUFF_DATA.TYPE_AMOR_DIS:
                    pawn.SetPawnAmor(pawn.GetPawnAmor() + buffLayers * deltaValue);
                    break;
                case BUFF_DATA.TYPE_AGILITY:
                    pawn.SetPawnAgility(Mathf.FloorToInt(pawn.GetPawnAgility() - buffLayers * deltaValue));
                    break;
                case BUFF_DATA.TYPE_TAUNT:
                    if (pawn.controller)
                    {
                        // Taunt is cleared with a null target instead of the source that started
                        // it.
                        pawn.controller.OnTauntOff(null);
                    }
                    break;
                case BUFF_DATA.TYPE_ARMOR_MOD:
                    pawn.SetPawnAmor(pawn.GetPawnAmor() - buffLayers * deltaValue);
                    // Loss is reported on the layered total, mirroring the 2000 threshold used on
                    // gain.
                    if (buffLayers * deltaValue > 2000.0f && pawn.IsHummanControlled() &&
                        null != FGameManager.Instance && null != FGameManager.Instance.DesertStar)
                    {
                        FGameManager.Instance.DesertStar.OnLostArmorBuff((int)(buffLayers * deltaValue));
                    }
                    break;
                case BUFF_DATA.TYPE_MAXHEALTH:
                    // Health is clamped only for a living pawn. Example: 120/120 losing 20 becomes
                    // 100/100.
                    pawn.maxHealth -= Mathf.FloorToInt(buffLayers * deltaValue);
                    if (!pawn.isDead)
                    {
                        pawn.Health = Mathf.Min(pawn.Health, pawn.maxHealth);
                    }
                    break;
                case BUFF_DATA.TYPE_WEAPON_PIERCING:
                    pawn.SetWeaponPiercing(0.0f);
                    break;
                // Removing this buff ends the summoned unit. Player-summoned aircraft with an
                // action sender notify DesertStar, then the pawn sends a suicide.
                case BUFF_DATA.TYPE_AIRCRAFT_INCOMING:
                    if (pawn.IsPlayerSummonAirCraft() && 
                        null != pawn.controller && 
                        null != pawn.controller.actionSender &&
                        FGameManager.Instance && FGameManager.Instance.DesertStar )
                    {
                        FGameManager.Instance.DesertStar.OnPlayerAirCarftStateChange(false);
                    }
                    pawn.SendSuicide(SuicideReason.SR_FINISH_EFFECT);
                    if (pawn.controller)
                    {
                        // In PVP a player-controlled pawn is torn down through
                        // FControllerPawnSwitcher. Any other controlled pawn returns its
                        // controller object to the unit pool, and a pawn with no controller
                        // returns itself.
                        if (FGlobalMiscData.Instance.IsPVPMode())
                        {
                            if (pawn.controller is FPlayerController)
                            {
                                FControllerPawnSwitcher.DestroyControlledPawn(pawn);
                            }
                            else
                            {
                                FPoolUtils.Despawn(pawn.controller.gameObject, EPoolType.Unit);
                            }
                        }
                        else
                        {
                            FPoolUtils.Despawn(pawn.controller.gameObject, EPoolType.Unit);
                        }
                       
                       
                    }
                    else
                    {
                        FPoolUtils.Despawn(pawn.gameObject, EPoolType.Unit);
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Throttles periodic reapplication to at most once per second after the base tick.
    /// </summary>
    public override void Tick()
    {
        base.Tick();

        //每s执行一次
        if ((Time.time * 1000 - ticks) < 1000)
            return;
        // The cast applies before the multiplication, so ticks lands on a whole second. Example:
        // time 3.7 stores 3000.
        ticks = (int)Time.time * 1000;

        if (!NeedTick())
            return;

        // Each accepted tick applies every delta again on top of the current stats and overwrites
        // modDeltas.
        UpModifyValue();
    }

    public override void Reset()
    {
        base.Reset();
    }

    public override void OnDependence()
    {
        // Forwards dependences to the target pawn in the same way as Add, for when dependence
        // handling is triggered later.
        base.OnDependence();
        if (null != Dependences && Dependences.iDependenceNum > 0)
        {
            FPawn target = buffTarget as FPawn;
            if (target)
                target.OnDependenceBuff(Dependences, this.bNetBuff);
        }
    }

    //是无敌Buff啊。。。
    public override bool IsInvincibleBuff()
    {
        // True only when a config is present and its subtype is BST_INVINCIBLE.
        if (buffCfg != null && buffCfg.iSubType == BUFF_SUBTYPE.BST_INVINCIBLE)
        {
            return true;
        }
        return false;
    }

    public override bool IsBuffTargetInvincible()
    {
        // Asks the target pawn whether it holds any invincible buff, not just this one.
        FPawn pawn = buffTarget as FPawn;
        if (pawn)
        {
            return pawn.HasInvincibleBuff();
        }
        return false;
    }

    public override bool IsLocalPlayerBuff()
    {
        // Treats the buff as local whenever its target is a player-controlled pawn.
        FPawn pawn = GetBuffTarget() as FPawn;
        if (pawn != null &&
            pawn.IsPlayerControlledPawn())
        {
            return true;
        }
        return false;
    }

    protected void OnDesertarHealDropBuffProcess(int healValue, FPawn pawn)
    {
        // Reporting needs a pawn and a DesertStar instance; otherwise it does nothing.
        if (pawn == null || FGameManager.Instance == null || FGameManager.Instance.DesertStar == null )
        {
            return;
        }

        // The reported amount is read from the shared deltaValue and floored.
        int actulHealValue = Mathf.FloorToInt(deltaValue);

        FWeapon buffSrcWeapon = GetBuffSrc() as FWeapon;
        if (buffSrcWeapon != null && buffSrcWeapon.playerController != null)
        {
            // The heal is clamped to the health still missing. Example: at 90/100 a heal of 25
            // reports 10.
            if (pawn.Health + actulHealValue > pawn.maxHealth)
            {
                actulHealValue = pawn.maxHealth - pawn.Health;
            }

            // Damage and heals on a full pawn come out non-positive and are not reported.
            if (actulHealValue > 0)
            {
                FGameManager.Instance.DesertStar.OnWeaponParallelHealDamage(this.buffCfg.iID,
                                                                            actulHealValue, 0.0f);
            }
        }
        else
        {
            FPawn srcPawn = GetBuffSrc() as FPawn;

            // Without a player-controlled weapon source, only a pawn source from another team
            // healing a player-controlled target is reported, as a drop-buff heal.
            if (srcPawn != null && pawn.controller is FPlayerController && pawn.teamNum != srcPawn.teamNum)
            {
                if (pawn.Health + actulHealValue > pawn.maxHealth)
                {
                    actulHealValue = pawn.maxHealth - pawn.Health;
                }

                if (actulHealValue > 0)
                { 
                    FGameManager.Instance.DesertStar.OnDropBuffHealHealth(actulHealValue);    
                }
            }
        }

    }

}
