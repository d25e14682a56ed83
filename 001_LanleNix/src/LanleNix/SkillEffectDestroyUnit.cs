/*
 * Removes the object recorded as the skill's last created object and then clears that record. For
 * skill id 1005 it needs the owner to have a child pawn. It destroys the object, calls
 * OnPlayerAirCarftStateChange(false) and makes the child pawn send a suicide. For other skills, an
 * object with a controlled pawn suicides unless it is already dead, and any other object is
 * returned to the pool or destroyed.
 */
using UnityEngine;
using protocol;

namespace LanleNix
{
    /// <summary>
    /// 销毁单位
    /// </summary>
	class SkillEffectDestroyUnit : SkillEffect
	{
        [Tooltip("创建单位时是否使用了内存池")]
        public bool IsUseMemPool;

        [Tooltip("使用的内存池的类型")]
        public EPoolType CreateUnitType = EPoolType.Unit;

		public override bool Execute(bool isServerNotify = false)
		{
            // Returns false and changes nothing when there is no skill or no recorded object.
            if (null == this.parentSkill || null == this.parentSkill.skillEnv.lastCreateObject)
            {
                return false;
            }
            if (parentSkill.skillId == 1005)
            {
                if (parentSkill.OwnerPawn.ChildPawn == null)
                {
                    // Returns false here without clearing lastCreateObject.
                    return false;
                }
                if (parentSkill.skillEnv.lastCreateObject != null)
                {
                    GameObject.Destroy(parentSkill.skillEnv.lastCreateObject);
                }
                if (FGameManager.Instance)
                {
                    if (FGameManager.Instance.DesertStar)
                    {
                        FGameManager.Instance.DesertStar.OnPlayerAirCarftStateChange(false);
                    }
                }
                if (parentSkill.OwnerPawn.ChildPawn)
                {
                    parentSkill.OwnerPawn.ChildPawn.SendSuicide(SuicideReason.SuicideReason_Skill);
				}
            }
            else
            {
                FController cr = parentSkill.skillEnv.lastCreateObject.GetComponent<FController>();
                if (null != cr && null != cr.MyPawn)
                {
                    if (!cr.MyPawn.isDead)
                    {
                        cr.MyPawn.Suicide(SuicideReason.SuicideReason_Skill);
                    }
                }
                else
                {
                    // IsUseMemPool and CreateUnitType must match how the object was created,
                    // because they choose between pool despawn and Destroy.
                    if (true == this.IsUseMemPool)
                    {
                        FPoolUtils.Despawn(this.parentSkill.skillEnv.lastCreateObject, CreateUnitType);
                    }
                    else
                    {
                        GameObject.Destroy(this.parentSkill.skillEnv.lastCreateObject);
                    }
                }
            }
			// Reached on every path past the early returns, so the next run starts with no
			// recorded object.
			this.parentSkill.skillEnv.lastCreateObject = null;
			return true;
		}
	}
}
