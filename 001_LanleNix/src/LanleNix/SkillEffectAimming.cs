/*
 * Puts the owner's FAIController into the aiming state and then calls OnStartAim; it returns false
 * when there is no owner pawn or when the owner's controller is not an FAIController.
 */
namespace LanleNix
{
    /// <summary>
    /// 让OwnerPawn进入瞄准状态
    /// 
    /// </summary>
    public class SkillEffectAimming : SkillEffect
    {
        public override bool Execute(bool isServerNotify = false)
        {
            base.Execute(isServerNotify);

            if (null == parentSkill.OwnerPawn)
            {
                return false;
            }
            FAIController controller = parentSkill.OwnerPawn.GetController() as FAIController;
            if (null == controller)
            {
                return false;
            }
            controller.SwitchState(FAIController.EAIState.AIState_Aiming);
            controller.OnStartAim();

            return true;
        }
    }
}
