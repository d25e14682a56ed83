/*
 * Despawns into the Unit pool after deadBodyExitsTime with OriginalRoot. When the parent carries
 * an FController the whole parent object goes back; otherwise this object does. transform.parent
 * must exist. The returned handle is stored in OnDiedDeSpawnCoroutine.
 */
using System;
using UnityEngine;
using protocol;

[Serializable]
[AddComponentMenu("TDS/Pawns/FTargetPawn_Attachable")]
public class FTargetPawn_Attachable : FTargetPawn
{
    public override void ReallyDespawn()
    {
        FController fController = this.transform.parent.gameObject.GetComponent<FController>();

        if (fController)
        {
            OnDiedDeSpawnCoroutine = FPoolUtils.Despawn(this.transform.parent.gameObject, deadBodyExitsTime, OriginalRoot,
                                                        EPoolType.Unit);
        }
        else
        {
            OnDiedDeSpawnCoroutine = FPoolUtils.Despawn(this.gameObject, deadBodyExitsTime, OriginalRoot,
                                                        EPoolType.Unit);
        }
    }
}
