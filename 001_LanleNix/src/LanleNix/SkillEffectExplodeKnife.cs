/*
 * Throws a pooled knife projectile from the owner toward skillTargetPoint at projectileSpeed. When
 * it has FProjectile_ExplodeKnife, the skill's damage, owner pawn and id are passed to it.
 */
using UnityEngine;

namespace LanleNix
{
	public class SkillEffectExplodeKnife : SkillEffect
	{
        public GameObject projectilePrefab;

		public float projectileSpeed = 25.0f;

		public override bool Execute (bool isServerNotify = false)
		{ 
            // Returns true even when the owner is missing or nothing was spawned.
            ThrowExplodeKnife();
			return true;
		}

		protected void ThrowExplodeKnife()
		{
			if (null == parentSkill || null == parentSkill.OwnerPawn)
			{
				return;
			}

            Vector3 targetPos = parentSkill.skillTargetPoint;
            Vector3 forward;
            Vector3 pos;
            GameObject pawn = parentSkill.OwnerPawn.gameObject;

            if (null != parentSkill.OwnerPawn.DefaultEffectAttachTrans)
            {
                // Example: an attach point at (0,1,0) throws from (0,1.6,0), and the knife appears
                // 1 unit further along the direction to the target.
                Vector3 effectPoint = parentSkill.OwnerPawn.DefaultEffectAttachTrans.position + new Vector3(0f, 0.6f, 0f);
                forward = (targetPos - effectPoint).normalized;
                pos = effectPoint + 1 * forward;
            }
            else
            {
                forward = (targetPos - pawn.transform.position).normalized;
                pos = pawn.transform.position + 1 * forward;
            }

            GameObject projectileObject = FPoolUtils.Spawn(projectilePrefab, pos, Quaternion.identity, EPoolType.Projectile);
            if (!projectileObject)
            {
                return;
            }

            // The knife's right axis, not its forward, points along the flight direction.
            projectileObject.transform.right = forward.normalized;

            Rigidbody projectileRigidbody = projectileObject.rigidbody;
            // A Rigidbody is added when missing, so the velocity below can always be set.
            if (null == projectileObject.rigidbody)
            {
                projectileRigidbody = projectileObject.AddComponent<Rigidbody>();
            }

            projectileRigidbody.velocity = forward * projectileSpeed;

		    FProjectile_ExplodeKnife eknife = projectileObject.GetComponent<FProjectile_ExplodeKnife>();
            // Without this component the knife still flies but has no damage, owner or skill id
            // set.
            if (!eknife)
            {
                FDebug.LogWarning("[SkillEffectExplodeKnife]::ThrowExplodeKnife is null");
                return;
            }
            eknife.damage = parentSkill.skillEnv.skillValue;
            eknife.ownerPawn = parentSkill.OwnerPawn;
            eknife.skillId = parentSkill.skillId;
		}
	}
}
