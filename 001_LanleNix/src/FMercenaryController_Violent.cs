/*
 * Violent mercenary that re-issues an attack each frame whenever the player's target differs from
 * its own. Once the damage it has taken passes crouchWhenMaxHurt, it idles, clears the issued
 * target and resets the total.
 */
using UnityEngine;

public class FMercenaryController_Violent : FLansquenetController
{
    protected override void Update()
    {
        base.Update();
        if (playerAttackTarget != null && playerAttackTarget != curAttackTarget)
        {
            IssuseAttackTarget(playerAttackTarget);
        }
    }

    public override void OnTakeDamage(int damage, FPawn instigatedBy, Vector3 hitLocation, Vector3 momentum, DamageType damageType)
    {
        base.OnTakeDamage(damage, instigatedBy, hitLocation, momentum, damageType);
        curTotalHurt += damage;

        if (curTotalHurt > crouchWhenMaxHurt)
        {
            IssuseIdle();
            this.curIssuseAttackTarget = null;
            curTotalHurt = 0f;
        }
    }
};
