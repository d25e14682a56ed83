/*
 * Applies a buff's configured modifications to the FWeapon it targets and reverses them when the
 * buff is removed. Add computes a delta for each modification and applies it to the weapon, or to
 * the global gold and score counters. It stores that delta by modification index in modifyDeltas,
 * and Remove reads the stored deltas back and subtracts them times buffLayers. Parallel visual
 * effects are switched through the weapon's DoWeaponParallelEffect, and after Add the buff's
 * dependence list goes to the weapon through OnDependence. The remaining overrides answer
 * ammo-buff and local-player queries.
 */
using UnityEngine;

/// <summary>
/// Buff作用在武器上.
/// </summary>
[BuffTypeAttribute(EBufTargetType.BF_Weapon)]
public class FBuffWeapon : FBuffBase
{
    /// <summary>
    /// Buff ID that Add leaves out when flagging a player weapon's isAffectAmmoBuff.
    /// </summary>
    private const int PvpPathAmmoBuffId = 8003;

    /// <summary>
    /// Delta for each modification from the last Add, indexed like buffCfg.astModifications; Remove
    /// relies on it to take back the matching amount.
    /// </summary>
    private float[] modifyDeltas;

    public FBuffWeapon()
        : base()
    {

    }

    public override void Add()
    {
        base.Add();
        this.Enable();
        if (buffCfg == null)
        {
            return;
        }

        FWeapon weapon = buffTarget as FWeapon;
        if (null == weapon)
        {
            return;
        }

        // bToMax is true only when the buff can stack and has reached its top layer: with
        // BuffMaxLayers 3 and BuffLayers 3 it is true, and with BuffMaxLayers 1 it is never true.
        bool bToMax = false;
        if (BuffMaxLayers > 1 && BuffLayers == BuffMaxLayers)
        {
            bToMax = true;
        }
        // The effect is switched on for the first layer and again on reaching max, so a middle
        // layer (for example layer 2 of 3) changes stats without triggering the effect again.
        if (bToMax || BuffLayers == 1)
        {
            weapon.DoWeaponParallelEffect(true, buffCfg.stEffect, bToMax);
        }

        tdrStruct.BuffModification modify;
        // The array is reused across Add calls and is only reallocated when it is missing or
        // shorter than the configured modification count.
        if (modifyDeltas == null || modifyDeltas.Length < buffCfg.iModificationNum)
        {
            modifyDeltas = new float[buffCfg.iModificationNum];
        }
        for (int i = 0; i < buffCfg.iModificationNum; i++)
        {
            modify = buffCfg.astModifications[i];
            if (null == modify)
            {
                continue;
            }
            // deltaValue is a single field that each modification overwrites, so each
            // modification's value is also kept in modifyDeltas for Remove.
            DeltaValueType = (ValueType)modify.iValueType;
            switch (modify.iValueID)
            {
                case (int)EBaseAttributeValueId.EBA_Damage:
                    // GetModifyValue builds the delta from the weapon's base damage, the
                    // configured value, its value type and deltaChangeValue, and the delta is
                    // added on top of the current damage.
                    deltaValue = GetModifyValue(weapon.damageBaseValue, modify.fValue, (ValueType)modify.iValueType, deltaChangeValue);
                    weapon.damage += deltaValue;
                    // In challenge and expedition modes, a player-weapon percent damage buff of
                    // 0.5 or more is recorded in ChlgDmgBuffRatio, and the DesertStar is told of
                    // the change with the buff's ID; Remove clears both.
                    if (FGlobalMiscData.Instance.IsChlgMode() || FGlobalMiscData.Instance.IsChallengeNewMode() || FGlobalMiscData.Instance.IsExpeditionMode())
                    {
                        if (weapon.IsPlayerWeapon() && modify.iValueType == (int)ValueType.VT_Percent)
                        {
                            if (modify.fValue >= 0.5f)
                            {
                                weapon.ChlgDmgBuffRatio = modify.fValue;
                            }
                            //沙漠之星火箭补正Buff特殊处理
                            if (FGameManager.Instance != null && FGameManager.Instance.DesertStar != null)
                            {
                                FGameManager.Instance.DesertStar.OnPlayerWeaponAtkBuffChanged(true, modify.fValue, buffCfg.iID);
                            }
                        }
                    }
                    break;
                case (int)EBaseAttributeValueId.EBA_AmmoPerCharge:
                    deltaValue = GetModifyValue(weapon.ammoPerChargeBaseValue, modify.fValue, (ValueType)modify.iValueType, deltaChangeValue);
                    // The delta is floored before it goes through SetAmmo, so a delta of 2.7 adds
                    // 2 rounds.
                    weapon.SetAmmo(weapon.ammoPerCharge + Mathf.FloorToInt(deltaValue));
                    // Only weapons driven by FPlayerController are flagged, and the buff with
                    // PvpPathAmmoBuffId is left out.
                    if ((weapon.controller is FPlayerController) && buffCfg.iID != PvpPathAmmoBuffId)
                    {
                        weapon.isAffectAmmoBuff = true;
                    }                                                             
                    break;
                case (int)EBaseAttributeValueId.EBA_SetFireRate:
                    deltaValue = GetModifyValue(weapon.fireRateBaseValue, modify.fValue, (ValueType)modify.iValueType, deltaChangeValue);
                    weapon.SetFireRate(weapon.fireRate + deltaValue);
                    break;
                case (int)EBaseAttributeValueId.EBA_CriticalProbability:
                    // Critical probability takes the configured value plus deltaChangeValue
                    // directly, with no base value involved.
                    deltaValue = modify.fValue + deltaChangeValue;
                    weapon.critProbability += deltaValue;
                    break;
                case (int)EBaseAttributeValueId.EBA_AddGoldValue:
                case (int)EBaseAttributeValueId.EBA_AddGoldPercent:
                    // Gold and score changes use a base of 1.0 and are floored before they reach
                    // the global counters; Remove has no case for these IDs, so they stay in
                    // place.
                    FGameManager.Instance.GoldCount += Mathf.FloorToInt(GetModifyValue(1.0f, modify.fValue, (ValueType)modify.iValueType, deltaChangeValue));
                    break;
                case (int)EBaseAttributeValueId.EBA_GoldChangedInUI:
                    break;
                case (int)EBaseAttributeValueId.EBA_AddScoreValue:
                case (int)EBaseAttributeValueId.EBA_AddScorePercent:
                    FGameManager.Instance.PlayerScore += Mathf.FloorToInt(GetModifyValue(1.0f, modify.fValue, (ValueType)modify.iValueType, deltaChangeValue));
                    break;
                case (int)EBaseAttributeValueId.EBA_ScoreChangedInUI:
                    break;
                case (int)EBaseAttributeValueId.EBA_EscapeReloadWhenSwap:
                    // Only the raw configured value is recorded; nothing is applied to the weapon.
                    deltaValue = modify.fValue;
                    break;
                case (int)EBaseAttributeValueId.EBA_FastReload:
                    //快速换弹
                    weapon.OnFastReload(true);
                    break;
                default:
                    deltaValue = modify.fValue;
                    break;
            }
            modifyDeltas[i] = deltaValue;
        }
        // Dependences are handled only after every modification has been applied.
        this.OnDependence();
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
        base.Remove();
        if (buffCfg == null)
        {
            return;
        }
        FWeapon weapon = buffTarget as FWeapon;
        if (null == weapon)
        {
            return;
        }

        // Unlike Add, the effect is always switched off here; bToMax is passed through for the
        // weapon to use.
        bool bToMax = false;
        if (BuffMaxLayers > 1 && BuffLayers == BuffMaxLayers)
        {
            bToMax = true;
        }
        weapon.DoWeaponParallelEffect(false, buffCfg.stEffect, bToMax);

        tdrStruct.BuffModification modify;
        for (int i = 0; i < buffCfg.iModificationNum; i++)
        {
            modify = buffCfg.astModifications[i];
            if (null == modify)
            {
                continue;
            }
            // Falls back to the shared deltaValue when no stored delta exists for this index, for
            // example when Remove runs before any Add has filled modifyDeltas.
            float modDelta = (modifyDeltas != null && i < modifyDeltas.Length) ? modifyDeltas[i] : deltaValue;
            switch (modify.iValueID)
            {
                case (int)EBaseAttributeValueId.EBA_Damage:
                    // The stored per-layer delta is multiplied by the current layer count, so a
                    // delta of 5 at 3 layers takes 15 off damage.
                    weapon.damage -= buffLayers * modDelta;
                    if (FGlobalMiscData.Instance.IsChlgMode() || FGlobalMiscData.Instance.IsChallengeNewMode() || FGlobalMiscData.Instance.IsExpeditionMode())
                    {
                        if (weapon.IsPlayerWeapon() && modify.iValueType == (int)ValueType.VT_Percent)
                        {
                            if (modify.fValue >= 0.5f)
                            {
                                weapon.ChlgDmgBuffRatio = 0;
                            }
                            //沙漠之星火箭补正Buff特殊处理
                            if (FGameManager.Instance != null && FGameManager.Instance.DesertStar != null)
                            {
                                FGameManager.Instance.DesertStar.OnPlayerWeaponAtkBuffChanged(false, 0.0f, buffCfg.iID);
                            }
                        }
                    }
                    break;
                case (int)EBaseAttributeValueId.EBA_AmmoPerCharge:
                    // Each layer is floored as in Add, so the removal matches what was added.
                    weapon.SetAmmo(weapon.ammoPerCharge - buffLayers * Mathf.FloorToInt(modDelta));
                    break;
                case (int)EBaseAttributeValueId.EBA_SetFireRate:
                    weapon.SetFireRate(weapon.fireRate - buffLayers * modDelta);
                    break;
                case (int)EBaseAttributeValueId.EBA_CriticalProbability:
                    weapon.critProbability -= buffLayers * modDelta;
                    break;
                case (int)EBaseAttributeValueId.EBA_SpecialBehaviour:
                    // On removal, a special-behaviour modification fires an event carrying the
                    // buff target and the configured value; Add only records the value for this
                    // ID.
                    FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.Special_PlayerUseTechSmash, GetBuffTarget(), modify.fValue);
                    break;
                case (int)EBaseAttributeValueId.EBA_EscapeReloadWhenSwap:
                    break;
                default:
                    break;
            }
        }
    }

    public override void Tick()
    {

    }

    public override void Reset()
    {
        base.Reset();

    }

    public override void OnDependence()
    {
        base.OnDependence();

        // Sends the dependence config, the trigger target and the networked flag to the weapon;
        // this is skipped when there are no dependences or the target is not a weapon.
        if (Dependences != null && Dependences.iDependenceNum > 0)
        {
            FWeapon weapon = buffTarget as FWeapon;
            if (weapon)
            {
                weapon.OnDependenceBuff(Dependences, GetBuffTriggerTarget(), bNetBuff);
            }
        }
    }

    public override bool IsAmmoBuff()
    {
        // Only the two buff IDs listed return true; any other buff, or a missing config, gives
        // false.
        if (null != buffCfg)
        {
            if (buffCfg.iID == (int)EBuffID.BUFF_PVPPATH1 || buffCfg.iID == (int)EBuffID.BUFF_CHLGMAS_VT08)
            {
                return true;
            }
        }
        return false;
    }

    public override bool IsBuffTargetHasAmmoBuff()
    {
        // Asks the buff manager whether the target still holds an ammo buff. If it does not, the
        // weapon's flag and the flag on every weapon in its manager are cleared as a side effect.
        // With no buff manager the method returns false and clears nothing.
        if (FBuffMgr.Instance != null)
        {
            if (FBuffMgr.Instance.IsTargetHasAmmoBuff(buffTarget))
            {
                return true;
            }
            else
            {
                FWeapon weapon = buffTarget as FWeapon;
                if (weapon != null)
                {
                    weapon.isAffectAmmoBuff = false;
                    if (weapon.weaponManager != null)
                    {
                        weapon.weaponManager.SetAllWeaponAffectAmmoBuff(false);
                    }
                }
            }
        }
        return false;
    }

    public override bool IsLocalPlayerBuff()
    {
        // A buff counts as the local player's when its target weapon is controlled by an
        // FPlayerController.
        FWeapon weapon = GetBuffTarget() as FWeapon;
        if (weapon != null)
        {
            if (weapon.controller is FPlayerController)
            {
                return true;
            }
        }
        return false;
    }
}
