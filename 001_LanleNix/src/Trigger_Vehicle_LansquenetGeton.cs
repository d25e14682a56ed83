/*
 * Vehicle trigger that boards the player's lansquenets: each one whose current attack position is
 * an FLansquenetPosition with a vehiclePoint gets on at that point. It returns false only when the
 * player controller or its manager is missing.
 */
using UnityEngine;

public class Trigger_Vehicle_LansquenetGeton : Trigger_Vehicle
{
    public override bool OnTrigger (FWayPoint wayPoint, GameObject sender)
    {
		// It skips the base call, so no vehicle controller is cached and no trigger count applies.
		if (FPlayerController.Instance == null || FPlayerController.Instance.LansqunetMgr == null)
        {
            return false;
        }

        for (int i = 0; i < FPlayerController.Instance.LansqunetMgr.LansquenetList.Count; i++)
        {
            FLansquenetController lansquenet = FPlayerController.Instance.LansqunetMgr.LansquenetList[i] as FLansquenetController;

            if (lansquenet.currentAttackPosition is FLansquenetPosition)
            {
                FLansquenetPosition myPos = lansquenet.currentAttackPosition as FLansquenetPosition;
                if (myPos.vehiclePoint != null)
                {
                    lansquenet.GetonVehicle(myPos.vehiclePoint);
                }
            }
        }
        return true;
    }
}
