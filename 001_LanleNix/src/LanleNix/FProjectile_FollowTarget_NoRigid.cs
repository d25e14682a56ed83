/*
 * A homing projectile that re-aims every frame so that it reaches its target exactly when its
 * flight time runs out. RealUpdate places the destination next to the target pawn, or at the fixed
 * end position if the target is gone or dead. It sets the velocity to the remaining offset divided
 * by the remaining time, then steps and faces along it. Update moves the projectile itself only
 * when serverNotify is false, and after the explosion it counts down destroyTimer and then makes
 * the pawn disappear.
 */
using UnityEngine;
using LanleNix;

namespace LanleNix
{
	/// <summary>
	/// 追踪目标类的抛体
	/// A projectile which will follow the moving target with a per pixel movement algorithm.
	/// </summary>
	public class FProjectile_FollowTarget_NoRigid : FProjectile_NoRigid
	{
		// 爆炸检测距离
		public float explodeCheckRadius = 1.5f;

		public override Vector3 Simulate (float t)
		{
			// Returns zero and moves nothing; this class positions the projectile in RealUpdate
			// instead.
			return Vector3.zero;
		}

		protected override void Update ()
		{
			if (!hasInit) {
				return;
			}

			if (exploded) {
				if (destroyTimer > 0) {
					destroyTimer -= Time.deltaTime;

					if (destroyTimer <= 0) {
						hasInit = false;

						if (FGameManager.Instance.EffectManager != null) {
							FGameManager.Instance.EffectManager.OnProjectileDestroy (serialNumber);
						}

						FController controller = GetComponent<FController> ();
						if (controller != null && controller.MyPawn != null) {
							// When the countdown ends, the projectile leaves through its pawn's
							// Disappear into the projectile pool, not through FPoolUtils.Despawn
							// as in the base class.
							controller.MyPawn.Disappear (true, EPoolType.Projectile);
						}
					}
				}
			}

			// All the logic below here is executed on client side.
			if (!serverNotify) {
				RealUpdate (Time.deltaTime);
			}
		}

		public override void RealUpdate(float dt)
		{
			if (!hasInit)
			{
				return;
			}

			if (totalTimeDelta >= totalDuration)
			{
				Explode();
			}
			else
			{
				Vector3 dest = endPosition;

				// 随身锁定目标位置，计算Endposition
				if(targetPawn != null && !targetPawn.isDead)
				{
					Vector3 targetPos =  targetPawn.GetController().transform.position;
					Vector3 dir = Vector3.Normalize(this.transform.position - targetPos);
					dir.y = 0;
					// The destination lies explodeCheckRadius from the target, on the side toward
					// the projectile. y is zeroed after normalizing, so the offset is shorter when
					// heights differ. Example: target at the origin and projectile at (3,0,4) give
					// dir (0.6,0,0.8) and dest (0.9,0,1.2).
					dest = targetPos + dir * explodeCheckRadius;
				}

				float timeRemain = totalDuration - totalTimeDelta;
				if(timeRemain > 0)
				{
					Vector3 dirt = dest - this.transform.position;
					// Dividing the remaining offset by the remaining time makes the projectile
					// arrive on schedule. For example, 2 units left with 0.5 s left gives 4
					// units/s, so it moves 4*dt this frame. The timeRemain > 0 guard avoids
					// dividing by zero.
					velocity = dirt / timeRemain;

					Vector3 newPos = Vector3.zero;
					newPos.x = this.transform.position.x + velocity.x * dt;
					newPos.y = this.transform.position.y + velocity.y * dt;
					newPos.z = this.transform.position.z + velocity.z * dt;
					this.transform.position = newPos;

					this.transform.LookAt(dest);
				}

				// Time is advanced after the move, so the call that sees totalTimeDelta reach
				// totalDuration explodes instead of moving.
				totalTimeDelta += dt;
			}
		}

	}
}
