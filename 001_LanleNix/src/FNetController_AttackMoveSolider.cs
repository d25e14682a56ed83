/*
 * Makes a soldier fire while moving when an attack move is requested. At move start it sets the
 * grenade hiding posture, takes the given target as its enemy and starts firing. At move end, for
 * paths and positions alike, it stops firing, clears the fighting flag and goes idle before the
 * base end handling runs.
 */
using UnityEngine;
using protocol;

public class FNetController_AttackMoveSolider : FNetController_Solider
{
	public override bool OnMovePathStart(bool attackMove, FPawn target)
	{
		if (attackMove)
		{
			if (MyAnimator != null)
				MyAnimator.SetInteger("HidingPosture", (int)FHidingPosture.ThrowGrenade);

			if (target != null)
			{
				SetEnemy(target.GetController().gameObject);
				curAttackTarget = target.GetController().gameObject;
			}
			// On a path, firing starts even without a target.
			StartFire();
		}

		return true;
	}

	public override bool OnMovePathEnd(GameObject sender)
	{
        StopFire();
        myAnimator.SetBool("beFighting", false);
        SwitchState(EAIState.AIState_Idle);

		return base.OnMovePathEnd(sender);
	}

	public override bool OnMovePosStart(Vector3 pos, int attackPointID, bool attackMove, FPawn target)
	{
		if (attackMove)
		{
			if (MyAnimator != null)
				MyAnimator.SetInteger("HidingPosture", (int)FHidingPosture.ThrowGrenade);

			if (target != null)
			{
				SetEnemy(target.GetController().gameObject);
				curAttackTarget = target.GetController().gameObject;
				// Unlike the path case, firing here starts only when a target is given.
				StartFire();
			}
		}

		return true;
	}

	public override bool OnMovePosEnd(Vector3 pos, int attackPointID)
	{
        StopFire();
        myAnimator.SetBool("beFighting", false);
        SwitchState(EAIState.AIState_Idle);

		return base.OnMovePosEnd(pos, attackPointID);
	}
}
