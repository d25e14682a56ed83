/*
 * Controls a ranged unit by mapping AI states to animator flags, with idle and move variants
 * rolled once per spawn. Damage triggers the same timed hurt reaction as the melee unit: the AI is
 * disabled and then re-enabled by a delayed call.
 */
using System;
using UnityEngine;
using protocol;

public class FNetController_Range : FNetController
{
    private int moveType;
    private int idleType;

    /// <summary>
    /// Random.Range with ints excludes the upper bound, so idleType is 0 or 1 and moveType is 0 to
    /// 3.
    /// </summary>
    private int idleAnimCount = 2;
    private int moveAnimCount = 4;

	public override float SwitchState(EAIState newState)
    {
		// Re-entering the current state returns before any animator parameter is rewritten.
		if (newState == myState)
			return 1f;

        switch (newState)
        {
            case EAIState.AIState_Idle:
			case EAIState.AIState_Rotate:
            {
				myAnimator.SetBool("beFighting", false);
				myAnimator.SetInteger("IdleType", idleType);
				break;
            }

            case EAIState.AIState_Moving:
            {
                myAnimator.SetInteger("MoveType", moveType);
                break;
            }

            // Detecting and Aiming change no animator parameters but are still recorded as the
            // current state.
            case EAIState.AIState_Detecting:
			case EAIState.AIState_Aiming:
            {
                break;
            }

            case EAIState.AIState_Shooting:
            case EAIState.AIState_UseSkill:
			{
                myAnimator.SetBool("beFighting", true);
				break;
			}

			case EAIState.AIState_DefaultMove:
			{
				myAnimator.SetBool("beFighting", false);
				myAnimator.SetInteger("MoveType", moveType);
				break;
			}
        }

        myState = newState;

        return 1f;
    }


	public override void ResetAnimParams()
    {
        myAnimator.SetFloat("MoveSpeed", 0);
        myAnimator.SetBool("beFighting", false);        
        myAnimator.SetInteger("MoveType", 0);
    }
    

	public override bool IsStandState()
	{
		return true;
	}


	public override void EnterHurtState()
	{
		DisableAI();
		isPlayingHurtAnim = true;
		myAnimator.SetBool("IsHurt", true);
		myAnimator.SetInteger("HurtType", UnityEngine.Random.Range(0, 4));

		// The delayed call is bound by method name, so renaming LeaveHurtState breaks it silently.
		Invoke("LeaveHurtState", hurtAnimDuration);
	}


	public override void LeaveHurtState()
	{
		EnableAI();
		isPlayingHurtAnim = false;
		myAnimator.SetBool("IsHurt", false);
	}


	public override void OnTakeDamage(int damage, FPawn instigatedBy, Vector3 hitLocation, Vector3 momentum,
									DamageType damageType)
	{
		// The base Start and OnSpawned set CanInHurtState to false, so this only reacts after
		// something enables it, and never while the hurt animation is already playing.
		if (CanInHurtState && !isPlayingHurtAnim)
		{
			EnterHurtState();
		}
	}

	protected override void OnSpawned()
	{
		base.OnSpawned();

		isPlayingHurtAnim = false;
		moveType = UnityEngine.Random.Range(0, moveAnimCount);
		idleType = UnityEngine.Random.Range(0, idleAnimCount);
		setHidingPostureWhenMoveEnd = false;
	}
}
