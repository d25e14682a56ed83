/*
 * Adds a rotate animation flag to the ranged controller. Entering Rotate sets it. Idle clears it
 * along with the fighting flag. Any other state clears it and defers to the ranged handling.
 * Re-entering the current state returns without touching the animator.
 */
using UnityEngine;
using protocol;

public class FNetController_Boss : FNetController_Range
{
    public override float SwitchState(EAIState newState)
    {
		if (newState == myState)
			return 1f;

        switch (newState)
        {
			case EAIState.AIState_Rotate:
			{
				myAnimator.SetBool("isRotate", true);
				break;
			}

            case EAIState.AIState_Idle:
                {
                    myAnimator.SetBool("isRotate", false);
                    myAnimator.SetBool("beFighting", false);
                    break;
                }

            default:
                {
                    myAnimator.SetBool("isRotate", false);
                    return base.SwitchState(newState);
                }
        }

        myState = newState;

        return 1f;
    }
}
