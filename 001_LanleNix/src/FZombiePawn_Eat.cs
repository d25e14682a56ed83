/*
 * Eating-zombie variant that records its controller's parent transform at death. ReallyDespawn
 * passes that transform as the pool root, despawning the parent object when it carries an
 * FController and this object otherwise.
 */
using System;
using UnityEngine;


using protocol;


[Serializable]
[AddComponentMenu("TDS/Pawns/ZombiePawn_Eat")]
public class FZombiePawn_Eat : FZombiePawn
{
    Transform parent = null;

    public override void ReallyDespawn()
    {
        FController fController = this.transform.parent.gameObject.GetComponent<FController>();

        if (fController)
        {
            //防止销毁导致空指针
            OnDiedDeSpawnCoroutine = FPoolUtils.Despawn(this.transform.parent.gameObject, deadBodyExitsTime, parent, EPoolType.Unit);
        }
        else
        {
            OnDiedDeSpawnCoroutine = FPoolUtils.Despawn(this.gameObject, deadBodyExitsTime, parent, EPoolType.Unit);
        }
    }
    public override void Died(DamageType damageType, bool bServerNotifyDied = false)
    {
        if (isDead)
        {
            return;
        }

        // Captured before base.Died runs; controller must be non-null here.
        parent = controller.transform.parent;
        base.Died(damageType,bServerNotifyDied);
    }

}
