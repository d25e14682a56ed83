/*
 * Avatar skill that layers network notices and HUD cooldown display on the SkillBase lifecycle.
 * Init caches the skill's avatar description and the owner's HUD. The cast, confirm and finish
 * steps each send a start, confirm or end message through the owner controller's actionSender, but
 * only when the owner, controller and sender all exist. Cooldown is shown on the HUD's teammate
 * menu. Kills made during cooldown can advance the elapsed cooldown by an amount that depends on
 * the enemy's difficulty.
 */
using tsf4g_tdr_csharp;
using UnityEngine;

namespace LanleNix
{
    public class SkillAvatar : SkillBase
    {
        protected FHUD myHud;
        protected tdrStruct.AvatarSkillDesc avtarSkillDesc;

        /// <summary>
        /// Base.Init runs first so the base fields are set before the checks. Each early return
        /// leaves the remaining fields null: without skill data, avtarSkillDesc stays null and kill
        /// bonuses are ignored, and without a controller, myHud stays null and UpdateSkillCD does
        /// nothing.
        /// </summary>
        public override void Init(FPawn pawn, Animator animator, tdrStruct.ResSkillBase skillData, int skillPower, int index, int skillType)
        {
            base.Init(pawn, animator, skillData, skillPower, index, skillType);
            if (skillData == null)
            {
                return;
            }

            avtarSkillDesc = skillData.stAvatarSkillDesc;

            if (OwnerPawn == null)
            {
                return;
            }
            FController controller = OwnerPawn.GetController();
            if (controller == null)
            {
                return;
            }
            myHud = controller.MyHUD;
        }

        /// <summary>
        /// Only a SkillCastResult_None result from CheckCanCast blocks the skill; every other
        /// result passes, provided ownerPawn is set. The target and destPos arguments do not affect
        /// the answer.
        /// </summary>
        public override bool CanUseSkill(GameObject target, Vector3 destPos, bool serverNotify = false)
        {
            SkillBase.SkillCastResult codition = CheckCanCast();

            this.Log(string.Format(" function CanUseSkill: {0}", codition.ToString()));
            if (codition == SkillCastResult.SkillCastResult_None)
            {
                return false;
            }
            if (ownerPawn == null)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Only target, destPos and serverNotify are passed to base.Cast. The start message carries
        /// skillTargetPoint as it stands after the base cast, and the base result is returned
        /// unchanged.
        /// </summary>
        public override float Cast(GameObject target, Vector3 destPos, bool serverNotify = false, uint serialNumber = 0, uint serverTime = 0, bool isPVPSync = false)
        {
            float ret = base.Cast(target, destPos, serverNotify);

            if((OwnerPawn)&&(OwnerPawn.controller)&&(OwnerPawn.controller.actionSender))
                OwnerPawn.controller.actionSender.SendUseSkillStart(skillId, skillTargetPoint);
            return ret;
        }

        public override void OnSkillFinished()
        {
            base.OnSkillFinished();

            // After a successful cast, the HUD is reset to a full cooldown (rest equals total).
            // The end message below is sent whatever the result.
            if (castResult == SkillBase.SkillCastResult.SkillCastResult_Success)
            {
                UpdateSkillCD(cdTime, cdTime);
            }
            if((OwnerPawn)&&(OwnerPawn.controller)&&(OwnerPawn.controller.actionSender))
                OwnerPawn.controller.actionSender.SendUseSkillEnd(skillId);
        }

        public override bool FinishCurrentStep()
        {
            // The confirm message is sent before base.FinishCurrentStep, and only when the cast
            // succeeded; it always passes 0 as its third argument.
            if (castResult == SkillBase.SkillCastResult.SkillCastResult_Success)
            {
                if((OwnerPawn)&&(OwnerPawn.controller)&&(OwnerPawn.controller.actionSender))
                    OwnerPawn.controller.actionSender.SendConfirmSkill(skillId, skillTargetPoint, 0);
            }

            return base.FinishCurrentStep();
        }

        /// <summary>
        /// Only drives the HUD display; if the HUD or its teammate menu is missing, the call does
        /// nothing.
        /// </summary>
        public override void UpdateSkillCD(float resttime, float totalTime)
        {
            if (myHud == null || myHud.teamateMenu == null)
            {
                return;
            }

            myHud.teamateMenu.SetAvatarSkillCD(resttime, totalTime);
        }

        /// <summary>
        /// Only acts while the skill is cooling down and a kill type is given. Enemy types without
        /// a case add 0 but still refresh the HUD.
        /// </summary>
        public virtual void UpdateSkillCDAddtion(EPawnDiffType diffType)
        {
            if (skillState != SkillState.SkillState_CoolDown)
            {
                return;
            }

            if (diffType == EPawnDiffType.EPawnDiffType_Non)
            {
                return;
            }

            if (avtarSkillDesc == null)
            {
                return;
            }

            float addtion = 0.0f;
            switch (diffType)
            {
                case EPawnDiffType.EPawnDiffType_Common:
                    addtion = avtarSkillDesc.fKillCommonSolider;
                    break;
                case EPawnDiffType.EPawnDiffType_Elite:
                    addtion = avtarSkillDesc.fKillEliteSolider;
                    break;
                case EPawnDiffType.EPawnDiffType_Boss:
                    addtion = avtarSkillDesc.fKillBossSolider;
                    break;
                default:
                    break;
            }

            // Worked example: with cdTime 30, cdPassTime 10 and an elite bonus of 5, cdPassTime
            // becomes 15 and the HUD shows 15 of 30. If the bonus pushes cdPassTime past cdTime,
            // the displayed rest is clamped to 0.
            cdPassTime += addtion;
            UpdateSkillCD(Mathf.Max(cdTime - cdPassTime, 0), cdTime);

            FDebug.Log("[SkillAvatar]::UpdateSkillCDAddtion diffType = " + diffType + " addtion = " + addtion);
        }

        /// <summary>
        /// Retargeting is accepted only while the skill is running; other states keep the old
        /// skillTargetPoint.
        /// </summary>
        public override void UpdateSkillInfo(Vector3 desPos)
        {
            if (skillState != SkillState.SkillState_Running)
            {
                return;
            }

            skillTargetPoint = desPos;
        }
    }
    
}
