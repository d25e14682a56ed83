/*
 * Builds a parent pawn that only records damage and a child pawn linked to it. On the child goes
 * an FUnitEventMgr with one trigger that turns the child's TakeDamage into damage on the parent at
 * multiple 1.5. The manager is initialised after the trigger is added, then a TakeDamage event of
 * 30 is fired on the child.
 */
using UnityEngine;
using Xunit;

namespace LanleNix.Tests.Battle
{
    // A unit's event triggers: a feedback-damage trigger on a hurt child unit deals its parent the
    // damage taken times the trigger's multiple.
    public class UnitEventTests
    {
        /// <summary>
        /// Replaces damage handling with a running total, so the test reads exactly what the
        /// trigger dealt.
        /// </summary>
        sealed class HurtRecorder : FPawn
        {
            public int taken;

            public override int TakeDamage(int damage, FPawn instigatedBy, Vector3 hitLocation, Vector3 momentum, DamageType damageType, float weaponSunder = 0)
            {
                taken += damage;
                return damage;
            }
        }

        [Fact]
        public void FeedbackDamageIsTheDamageTakenTimesTheMultiple()
        {
            GameObject parentObject = new GameObject("parent");
            parentObject.SetActive(false);
            HurtRecorder parent = parentObject.AddComponent<HurtRecorder>();
            GameObject childObject = new GameObject("child");
            childObject.SetActive(false);
            FPawn child = childObject.AddComponent<FPawn>();
            child.ParentPawn = parent;

            FUnitEventMgr events = childObject.AddComponent<FUnitEventMgr>();
            FUnitEventTrigger feedback = new FUnitEventTrigger();
            feedback.triggerType = FUnitEventTrigger.TriggerType.TakeDamage;
            feedback.effectTargetType = FUnitEventTrigger.EffectTargetType.Parent;
            feedback.effectType = FUnitEventTrigger.EffectType.TakeDamage;
            feedback.DamageMultiple = 1.5f;
            events.Triggers.Add(feedback);
            events.Init();

            // 30 damage times the 1.5 multiple gives the 45 the parent must have taken.
            events.TriggerEvent(FUnitEventTrigger.TriggerType.TakeDamage, child, 30);
            Assert.Equal(45, parent.taken);
        }
    }
}
