/*
 * Makes the skill owner reach a stance and moves the skill on with GotoStep(-1, false) once it is
 * there. For the local player controller it compares against playerState and requests it, through
 * Crouch for the crouch state and ChangeToState otherwise. For simulated and offline AI
 * controllers it only looks at crouching, whatever playerState holds. Execute makes the first
 * attempt, and Update keeps polling while the skill is running at step stepindex, so a stance
 * reached later still releases the step.
 */
using System;
using UnityEngine;

namespace LanleNix
{
    [Serializable]
    public class SkillEffectChangePlayerState : SkillEffect
    {
        public FPlayerController.EPlayerState playerState;
        /// <summary>
        /// Step of the parent skill during which Update polls; Execute ignores it.
        /// </summary>
        public int stepindex;

        public override void Update()
        {
            if (parentSkill.skillState != SkillBase.SkillState.SkillState_Running ||
                parentSkill.Step != stepindex)
            {
                return;
            }
            // The type check is on the owner's controller, but the state read belongs to
            // FPlayerController.Instance.
            if (parentSkill.OwnerPawn.controller is FPlayerController)
            {
                if (FPlayerController.Instance.PlayerState.GetState() == playerState)
                {
                    parentSkill.GotoStep(-1, false);
                }
            }
            else if (parentSkill.OwnerPawn.controller is FSimulateController)
            {
                FSimulateController controller = parentSkill.OwnerPawn.controller as FSimulateController;
                if (null != controller && controller.IsCrouchState())
                {
                    parentSkill.GotoStep(-1, false);
                }
            }else if(parentSkill.OwnerPawn.controller is FOfflinePlayerAIController)
            {
                FOfflinePlayerAIController controller = parentSkill.OwnerPawn.controller as FOfflinePlayerAIController;
                if(null != controller)
                {
                    // Offline AI is told to crouch on every poll until it reports crouching, and
                    // then the step advances.
                    if(!controller.IsCrouchState())
                    {
                        controller.Crouch();
                    }
                    else
                    {
                        parentSkill.GotoStep(-1, false);
                    }
                }
            }
        }
        public override bool Execute(bool isServerNotify = false)
        {
            if (parentSkill.OwnerPawn.controller is FPlayerController)
            {
                if (FPlayerController.Instance.PlayerState.GetState() == playerState)
                {
                    parentSkill.GotoStep(-1, false);
                    return true;
                }
                // The crouch state goes through the dedicated Crouch call, and every other state
                // goes through ChangeToState with false.
                if (playerState == FPlayerController.EPlayerState.Crouch)
                {
                    FPlayerController.Instance.Crouch();
                }
                else
                {
                    FPlayerController.Instance.ChangeToState(playerState, false);
                }
            }
            else if (parentSkill.OwnerPawn.controller is FSimulateController)
            {
                FSimulateController controller = parentSkill.OwnerPawn.controller as FSimulateController;
                if (null != controller && controller.IsCrouchState())
                {
                    parentSkill.GotoStep(-1, false);
                }
            }
            else if (parentSkill.OwnerPawn.controller is FOfflinePlayerAIController)
            {
                FOfflinePlayerAIController controller = parentSkill.OwnerPawn.controller as FOfflinePlayerAIController;
                if (null != controller)
                {
                    if (!controller.IsCrouchState())
                    {
                        controller.Crouch();
                    }
                    else
                    {
                        parentSkill.GotoStep(-1, false);
                    }
                }
            }
            // Always true, whether or not the stance was already reached.
            return true;
        }
    }
}
