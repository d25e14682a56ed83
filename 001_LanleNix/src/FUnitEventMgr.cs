/*
 * Runs per-unit reactions configured in the inspector. Init groups Triggers by triggerType.
 * TriggerEvent runs each trigger of the given type in list order. DoEvent resolves the affected
 * pawn through GetTarget, picks a handler by effectType and calls it with the event's pawn as
 * source. The damage passed to TriggerEvent is kept in _damageTaken for the damage handler.
 * Nothing fires until Init has run.
 */
using System.Collections.Generic;
using UnityEngine;

public class FUnitEventMgr : MonoBehaviour
{
    [Tooltip("触发器")]
    public List<FUnitEventTrigger> Triggers = new List<FUnitEventTrigger>();

    private Dictionary<FUnitEventTrigger.TriggerType, List<FUnitEventTrigger>> _triggerDict = new Dictionary<FUnitEventTrigger.TriggerType, List<FUnitEventTrigger>>();

    private int _damageTaken;

    /// <summary>
    /// Calling this again appends every trigger a second time, so each would then fire twice per
    /// event.
    /// </summary>
    public void Init()
    {
        for (int i = 0, iMax = this.Triggers.Count; i < iMax; ++i)
        {
            FUnitEventTrigger trigger = this.Triggers[i];
            // Null entries in the inspector list are skipped.
            if (null == trigger)
            {
                continue;
            }

            List<FUnitEventTrigger> legnth = null;
            if (this._triggerDict.ContainsKey(trigger.triggerType))
            {
                legnth = this._triggerDict[trigger.triggerType];
            }
            else
            {
                legnth = new List<FUnitEventTrigger>();
                this._triggerDict.Add(trigger.triggerType, legnth);
            }
            legnth.Add(trigger);
        }
    }

    /// <summary>
    /// Unknown trigger types are ignored; matching triggers run in list order. damage is the
    /// damage the pawn takes, which a feedback-damage trigger multiplies.
    /// </summary>
    public void TriggerEvent(FUnitEventTrigger.TriggerType triggerType, FPawn pawn, int damage = 0)
    {
        // Kept in a field because EventFunc carries no damage argument. It is overwritten on each
        // call, becoming 0 when the argument is omitted.
        this._damageTaken = damage;
        if (this._triggerDict.ContainsKey(triggerType))
        {
            List<FUnitEventTrigger> legnth = this._triggerDict[triggerType];
            if (null == legnth)
            {
                return;
            }

            for (int i = 0, iMax = legnth.Count; i < iMax; ++i)
            {
                this.DoEvent(legnth[i], pawn);
            }
        }
    }

    private void DoEvent(FUnitEventTrigger trigger, FPawn pawn)
    {
        // A trigger whose target resolves to null (the Target type, or a missing child or parent)
        // does nothing.
        FPawn targetPawn = this.GetTarget(trigger.effectTargetType, pawn);
        if (null == targetPawn)
        {
            return;
        }

        EventFunc eventFunc = null;
        // DoNothing and any unlisted effect leave eventFunc null.
        switch (trigger.effectType)
        {
            case FUnitEventTrigger.EffectType.BreakSkill:
                eventFunc = this.BreakSkill;
                break;
            case FUnitEventTrigger.EffectType.AddBuff:              // 加buff-
                eventFunc = this.AddBuff;
                break;
            case FUnitEventTrigger.EffectType.Suicide:              // 自爆
                eventFunc = this.Suicide;
                break;
            case FUnitEventTrigger.EffectType.Stiff:                // 僵直
                eventFunc = this.Stiff;
                break;
            case FUnitEventTrigger.EffectType.TakeDamage:           // 回馈伤害
                eventFunc = this.TakeDamage;
                break;
            case FUnitEventTrigger.EffectType.UseSkill:             // 使用技能
                eventFunc = this.UseSkill;
                break;
        }

        if (null != eventFunc)
        {
            // For example, a Died trigger with a Parent target and AddBuff gives the buff to the
            // parent, with the dying pawn as its source.
            eventFunc(pawn, targetPawn, trigger);
        }
    }

    private void BreakSkill(FPawn sourcePawn, FPawn targetPawn, FUnitEventTrigger trigger)
    {
        if (null == targetPawn.controller)
        {
            FDebug.LogForDebug("FUnitEventMgr::BreakSkill\tnull == targetPawn.controller");
            return;
        }

        if (trigger.IsBreakAllSkill)
        {
            targetPawn.controller.StopAllSkill(true);
        }
        else
        {
            // Only the skill with BreakSkillID is stopped when IsBreakAllSkill is unset.
            targetPawn.controller.StopSkillById(trigger.BreakSkillID, true);
        }
    }

    private void AddBuff(FPawn sourcePawn, FPawn targetPawn, FUnitEventTrigger trigger)
    {
        BuffDataMsg buffData = new BuffDataMsg();
        buffData.buffID = trigger.BuffID;
        buffData.buffTargetType = 1;
        buffData.source = sourcePawn;
        buffData.targetList.Clear();
        buffData.targetList.Add(targetPawn);

        // The buff reaches the target only through whoever handles BUFF_ADD_EVENT. The source info
        // tags it as coming from a trigger, with the source pawn's ID.
        FGameRoot.rootEventDispatcher.FireSynchorEvent(GameLogicEventDefs.BUFF_ADD_EVENT, buffData, new FBuffSrcInfo(protocol.BuffSrcType.BUFF_SRDTYPE_TRIGGER, 0, sourcePawn.GetID()));
    }

    private void Suicide(FPawn sourcePawn, FPawn targetPawn, FUnitEventTrigger trigger)
    {
        targetPawn.Suicide(protocol.SuicideReason.SRLOV_NORMAL);
    }

    private void Stiff(FPawn sourcePawn, FPawn targetPawn, FUnitEventTrigger trigger)
    {
        targetPawn.Stiff(trigger.EffectParameterList);
    }

    /// <summary>
    /// With _damageTaken 40, a DamageMultiple of 1.5 deals 60; with 5 damage, 0.3 gives 1.5, which
    /// becomes 1. The source pawn is credited as the instigator.
    /// </summary>
    private void TakeDamage(FPawn sourcePawn, FPawn targetPawn, FUnitEventTrigger trigger)
    {
        // Deals the damage taken times the multiple, cut to a whole number after multiplying.
        targetPawn.TakeDamage((int)(this._damageTaken * trigger.DamageMultiple), sourcePawn, Vector3.zero, Vector3.zero, DamageType.DAMAGETYPE_UNKNOW, 0f);
    }

    private void UseSkill(FPawn sourcePawn, FPawn targetPawn, FUnitEventTrigger trigger)
    {
        GameObject effectObj = null;
        Vector3 position = Vector3.zero;
        // Resolved from the already chosen targetPawn, so Parent here with a Parent effect target
        // aims at the grandparent. Child and Target only log and cast nothing.
        switch (trigger.SkillTargetType)
        {
            case FUnitEventTrigger.EffectTargetType.Child:
                FDebug.LogForDebug("FUnitEventMgr::UseSkill\tFUnitEventTrigger.SkillTargetType.Child Not implement!");
                break;
            case FUnitEventTrigger.EffectTargetType.Parent:
                if (null != targetPawn && null != targetPawn.ParentPawn)
                {
                    GameObject obj = targetPawn.ParentPawn.gameObject;
                    effectObj = obj;
                    position = obj.transform.position;
                }
                break;
            case FUnitEventTrigger.EffectTargetType.Self:
                if (null != targetPawn)
                {
                    GameObject obj = targetPawn.gameObject;
                    effectObj = obj;
                    position = obj.transform.position;
                }
                break;
            case FUnitEventTrigger.EffectTargetType.Target:
                FDebug.LogForDebug("FUnitEventMgr::GetTarget\tFUnitEventTrigger.EffectTargetType.Target Not implement!");
                break;
        }

        if (null != effectObj)
        {
            // targetPawn casts the skill through its own weapon manager, aimed at the chosen
            // object's position.
            targetPawn.weaponManager.UseSkillById(trigger.SkillID, effectObj, null, position, false);
        }
    }

    private FPawn GetTarget(FUnitEventTrigger.EffectTargetType targetType, FPawn pawn)
    {
        switch (targetType)
        {
            case FUnitEventTrigger.EffectTargetType.Self:
                return pawn;
            case FUnitEventTrigger.EffectTargetType.Child:
                // May be null, which makes DoEvent skip the trigger.
                return pawn.ChildPawn;
            case FUnitEventTrigger.EffectTargetType.Parent:
                return pawn.ParentPawn;
            case FUnitEventTrigger.EffectTargetType.Target:
                FDebug.LogForDebug("FUnitEventMgr::GetTarget\tFUnitEventTrigger.EffectTargetType.Target Not implement!");
                return null;
        }

        return null;
    }

    private delegate void EventFunc(FPawn sourcePawn, FPawn targetPawn, FUnitEventTrigger trigger);
}
