/*
 * Zombie pawn whose death by head shot hides the head by scaling it to zero and turns on a head
 * explosion object. OnDespawned restores the head's scale and hides the effect so a pooled zombie
 * comes back whole.
 */
using System;
using UnityEngine;


using protocol;

[Serializable]
[AddComponentMenu("TDS/Pawns/ZombiePawn")]
public class FZombiePawn : FBotPawn
{
    public GameObject headExplosionEffect;
    public bool playHeadExplosionEffect = true;

    protected override void Awake()
    {
        base.Awake();
        // Sets the category after base.Awake, so this value replaces whatever the base assigned.
        this.pawnCat = EPawnCategory.CAT_ZOMBIE;
    }

    public override void Died(DamageType damageType, bool bServerNotifyDied = false)
    {
        // An early return keeps the head effect from replaying on a repeated death call.
        if (this.IsDied())
        {
            return;
        }

        base.Died(damageType, bServerNotifyDied);

        if (playHeadExplosionEffect && isHeadShoot && myHead != null)
        {
            myHead.localScale = Vector3.zero;

            if (headExplosionEffect != null)
            {
                headExplosionEffect.SetActive(true);
            }
        }
    }

    public override void OnDespawned()
    {
        base.OnDespawned();
        if (myHead != null) { myHead.localScale = Vector3.one; }

        if (headExplosionEffect != null)
        {
            headExplosionEffect.SetActive(false);
        }
    }
}
