/*
 * Serializable inspector settings for one unit reaction, read by FUnitEventMgr. triggerType
 * chooses the event, effectTargetType the affected pawn, and effectType the action. The remaining
 * fields are parameters that only the matching action reads.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class FUnitEventTrigger
{
    [Tooltip("名称")]
    public string Name;

    [Tooltip("触发事件类型")]
    public TriggerType triggerType;

    [Tooltip("目标类型")]
    public EffectTargetType effectTargetType;

    [Tooltip("效果类型")]
    public EffectType effectType;

    [Tooltip("是否打断所有技能,false则只打断特定ID的技能")]
    public bool IsBreakAllSkill;

    /// <summary>
    /// Read only when IsBreakAllSkill is false.
    /// </summary>
    [Tooltip("要打断的特定技能ID")]
    public int BreakSkillID;

    [Tooltip("要加的buff ID")]
    public int BuffID;

    [Tooltip("使用的技能ID")]
    public int SkillID;

    [Tooltip("是否忽略CD")]
    public bool IsIgnoreCD;

    /// <summary>
    /// Read only by UseSkill, measured from the pawn chosen by effectTargetType.
    /// </summary>
    [Tooltip("技能目标类型")]
    public EffectTargetType SkillTargetType;

    /// <summary>
    /// Passed whole to the target pawn's Stiff call.
    /// </summary>
    public List<EffectParameter> EffectParameterList = new List<EffectParameter>();

    /// <summary>
    /// Read only by TakeDamage, which deals the damage taken times this multiple.
    /// </summary>
    [Tooltip("回馈伤害的倍数")]
    public float DamageMultiple = 1f;

    public enum EffectType
    {
        DoNothing,                  // 什么都不做
        AddBuff,                    // 加buff
        BreakSkill,                 // 打断技能
        TakeDamage,                 // 回馈伤害
        Stiff,                      // 僵直
        Suicide,                    // 自爆
        UseSkill,                   // 使用技能
    }

    public enum TriggerType
    {
        Died,           // 在死亡时触发
        Spawn,          // 在出生时触发
        TakeDamage,     // 在受到伤害时触发
    }

    /// <summary>
    /// Target resolves to no pawn in FUnitEventMgr, so triggers using it have no effect.
    /// </summary>
    public enum EffectTargetType
    {
        Self,
        Target,
        Child,
        Parent,
    }

    [Serializable]
    public class EffectParameter
    {
        public float Time;
        public LanleNix.AnimParameter[] AnimParameter;
        public AudioClip AudioClip;
        public LanleNix.PawnActionParameter[] ActionParameter;
        public bool IsCrossFadeInAnim;
        public string CrossFadeInAnimName;
    }
}
