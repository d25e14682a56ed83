/*
 * Trigger volume that tracks whether the local player's pawn is inside, using the same
 * pawn-or-damage-part lookup as the bomb area. In online play, a player on the area's own team
 * never sets the flag.
 */
using UnityEngine;
using protocol;

public class FPVPClearBombArea : MonoBehaviour
{
	private bool isMainPlayerIn = false;
	[HideInInspector]
	public int teamNum;
	void Awake()
	{
		isMainPlayerIn = false;
	}

	void OnTriggerEnter(Collider c)
	{
		if(isMainPlayerIn)
		{
			return;
		}
        FPawn pawn = c.gameObject.GetComponent<FPawn>();
        if (null == pawn)
        {
            FDamagePart dp = c.gameObject.GetComponent<FDamagePart>();
            if (null != dp)
            {
                pawn = dp.GetOwnerPawn();
            }
        }
        if (null != pawn && pawn.controller is FPlayerController)
        {
			// Offline, any local player counts; online, only a player whose team differs from
			// teamNum sets the flag.
			if (!FPVPManger.Instance.IsOfflinePVP () && pawn.teamNum == this.teamNum) {
				return;
			} else {
				isMainPlayerIn = true;
			}
        }
	}

	void OnTriggerExit(Collider c)
	{
		if(!isMainPlayerIn)
		{
			return;
		}
        FPawn pawn = c.gameObject.GetComponent<FPawn>();
        if (null == pawn)
        {
            FDamagePart dp = c.gameObject.GetComponent<FDamagePart>();
            if (null != dp)
            {
                pawn = dp.GetOwnerPawn();
            }
        }
		if (null != pawn && pawn.controller is FPlayerController)
		{
			isMainPlayerIn = false;
		}
	}
}
