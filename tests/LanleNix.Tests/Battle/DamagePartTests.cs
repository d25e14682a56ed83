/*
 * Checks that a rifle's damage rate comes from the hurt-table entry for the body part hit,
 * switches to the critical entry on a crit, and shrinks with distance between the weapon's two
 * hurt ranges. A small FWeapon subclass sets the table and range attributes directly and reaches
 * the rate lookup with a part's body type.
 */
using tdrStruct;
using UnityEngine;
using Xunit;

namespace LanleNix.Tests.Battle
{
    // A weapon's damage rate by the body part hit (the part a pawn's damage collider names),
    // with the critical rate for critical hits, scaled down with range past the full-damage
    // range to the weapon's attenuation.
    public class DamagePartTests
    {
        sealed class Rifle : FWeapon
        {
            public void Arm(WeaponHurt hurt, ResWeaponBaseAttr attr)
            {
                weaponHurtInfo = hurt;
                weaponBaseAttr = attr;
            }

            public float Rate(FDamagePart part, bool isCrit, float distance)
            {
                return GetWeaponHurtInfo(part.bodyType, isCrit, distance);
            }
        }

        [Fact]
        public void RateFollowsThePartHitAndFallsOffWithRange()
        {
            GameObject weaponObject = new GameObject("rifle");
            weaponObject.SetActive(false);
            Rifle rifle = weaponObject.AddComponent<Rifle>();
            WeaponHurt hurt = new WeaponHurt();
            hurt.fHeadhurt = 2f;
            hurt.fHeadhurty = 3f;
            hurt.fChesthurt = 1f;
            hurt.fLimbshurt = 0.5f;
            ResWeaponBaseAttr attr = new ResWeaponBaseAttr();
            attr.fWeaponMaxHurtRange = 20f;
            attr.fWeaponMinHurtRange = 50f;
            attr.fWeaponAttenuate = 0.5f;
            rifle.Arm(hurt, attr);

            GameObject body = new GameObject("body");
            body.SetActive(false);
            FDamagePart head = body.AddComponent<FDamagePart>();
            head.bodyType = PawnBodyType.PAWN_BODY_HEAD;
            FDamagePart leg = body.AddComponent<FDamagePart>();
            leg.bodyType = PawnBodyType.PAWN_BODY_LIMBS;

            // At 10, inside the full-damage range of 20, the asserted head rate is the table's 2
            // unchanged.
            Assert.Equal(2f, rifle.Rate(head, false, 10f), 3);
            // A critical hit on the head asserts fHeadhurty, 3, in place of fHeadhurt.
            Assert.Equal(3f, rifle.Rate(head, true, 10f), 3);
            Assert.Equal(0.5f, rifle.Rate(leg, false, 10f), 3);
            // 35 is 15 of the 30 between 20 and 50, and the asserted 1.5 matches 2 × (1 − 0.5 ×
            // 0.5): halfway down to the attenuated rate.
            Assert.Equal(1.5f, rifle.Rate(head, false, 35f), 3);
            // At 80, past the far range of 50, the asserted rate is the head rate times the
            // attenuation, 2 × 0.5 = 1, with no further drop.
            Assert.Equal(1f, rifle.Rate(head, false, 80f), 3);
        }
    }
}
