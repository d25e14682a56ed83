/*
 * Flies a projectile along a computed straight or parabolic path rather than using rigidbody
 * physics. Init stores the launch parameters and derives the initial velocity and the flight time.
 * It can also draw the predicted track and collect the layer indices that should stop the
 * projectile. Each frame Update advances the elapsed time and positions the projectile through
 * Simulate, and when the time is up it schedules Explode. With IsCollideAppointedLayer set, Update
 * casts a ray one fixed step ahead, and FixedUpdate explodes at the recorded hit point.
 * ExplodeLogic either applies damage locally or, when serverNotify is set, asks the effect manager
 * to run the effect. After the explosion, destroyTimer counts down to a pool despawn.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using System;

namespace LanleNix
{
	/// <summary>
	/// Base class for projectiles used in the game.
	/// It handles the falling of he projectile and the explosion.
	/// </summary>
	public class FProjectile_NoRigid : FProjectile
	{
		public GameObject trackDrawerObj;

		protected FPawn pawn;

		/// <summary>
		/// Identifies this projectile to the effect manager, both for ExecuteProjectileEffect and
		/// for OnProjectileDestroy.
		/// </summary>
		protected uint serialNumber;

		protected int step = -1;

		protected FPawn targetPawn;

		protected UnityEngine.Vector3 initPosition;

		protected UnityEngine.Vector3 initVelocity;

		protected UnityEngine.Vector3 endPosition;

		/// <summary>
		/// Replaced with the flight time by GetTrajectoryVelocity during Init; 1.3 only applies
		/// before that.
		/// </summary>
		protected float totalDuration = 1.3f;

		protected float totalTimeDelta = 0;

		/// <summary>
		/// Stored as a positive magnitude; the motion formulas subtract it to pull the projectile
		/// down.
		/// </summary>
		protected float gravity = 9.8f;

		/// <summary>
		/// Current velocity: x and z stay constant, while for parabolas y is rewritten by Simulate
		/// and CalcTrack. Update also uses it as the raycast direction.
		/// </summary>
		protected UnityEngine.Vector3 velocity;

		/// <summary>
		/// Update does nothing until Init sets this; it is cleared when the projectile is
		/// despawned.
		/// </summary>
		protected bool hasInit = false;

		protected bool serverNotify = false;

		/// <summary>
		/// Reset to 1 on every Init and passed to ExecuteProjectileEffect.
		/// </summary>
		protected int damageTimeCount = 1;

		protected LanleNix.SkillEffectThrowProjectile.EProjectileFlyKind kind;

		[Tooltip ("是否绘制抛体运行轨迹")]
		public bool IsDrawTrack = true;

		[Tooltip ("是否只与指定层碰撞")]
		public bool IsCollideAppointedLayer = false;

		/// <summary>
		/// Layer indices from excludeColLayers; a raycast hit on any of these layers triggers the
		/// explosion.
		/// </summary>
		private List<int> _excludeColLayerList;
		/// <summary>
		/// Set by Update when the look-ahead ray hits a listed layer; FixedUpdate then explodes at
		/// _explodePosition.
		/// </summary>
		protected bool _isCrossObj = false;

		protected UnityEngine.Vector3 _explodePosition;

		/// <summary>
		/// Allows at most one raycast between fixed steps; FixedUpdate clears it.
		/// </summary>
		private bool _alreadyCheckCross = false;

		/// <summary>
		/// Inits the specified param.
		/// Used for both client and server to init the projectile.
		/// </summary>
		/// <returns><c>true</c>, if init was successful, <c>false</c> otherwise.</returns>
		/// <param name="param">Parameter.</param>
		public bool Init (LanleNix.SkillEffectThrowProjectile.ProjectileParam param)
		{
			pawn = param.ownerPawn;
			serialNumber = param.serialNumber;
			step = param.step;
			initPosition = param.startPos;
			// This call also sets totalDuration, which CalcTrack and StartDraw use below, so it
			// must run before the track is drawn.
			initVelocity = GetTrajectoryVelocity (param.startPos, param.endPos, param.kind, param.flyTimeOrSpeed, param.gravity);
			endPosition = param.endPos;
			totalTimeDelta = 0f;
			kind = param.kind;
			velocity = initVelocity;
			gravity = param.gravity;
			hasInit = true;
			transform.position = param.startPos;
			serverNotify = param.serverNotify;
			damageTimeCount = 1;
			targetPawn = param.targetPawn;

			skillId = param.skillId;

			// 设置抛体朝向
			if (kind == LanleNix.SkillEffectThrowProjectile.EProjectileFlyKind.Line) {
				// Only straight shots are turned to face the end point; other kinds keep their
				// current rotation.
				this.transform.LookAt (param.endPos);
			}

			if (IsDrawTrack) {
				// 计算未来的轨迹
				UnityEngine.Vector3[] trackVectors = CalcTrack ();

				if (trackDrawerObj != null) {
					FTrackDrawer trackDrawer = trackDrawerObj.GetComponent<FTrackDrawer> ();
					if (trackDrawer != null) {
						// The line is shown for the flight time; FTrackDrawer adds its own fade
						// time on top.
						trackDrawer.StartDraw (trackVectors, totalDuration);
					}
				}
			}

			if (IsCollideAppointedLayer) {
				_isCrossObj = false;
				_explodePosition = UnityEngine.Vector3.zero;
				_alreadyCheckCross = false;
				if (_excludeColLayerList == null) {
					_excludeColLayerList = new List<int> ();
				}
				_excludeColLayerList.Clear ();
				int cnt = excludeColLayers.Length;
				for (int i = 0, imax = cnt; i < imax; ++i) {
					// Unity's NameToLayer returns -1 for a name that is not defined.
					_excludeColLayerList.Add (LayerMask.NameToLayer (excludeColLayers [i]));
				}
			}

			return true;
		}

		/// <summary>
		/// Gets the trajectory velocity.
		/// </summary>
		/// <returns>The trajectory velocity.</returns>
		/// <param name="startingPosition">Starting position.</param>
		/// <param name="targetPosition">Target position.</param>
		/// <param name="kind">Kind.</param>
		/// <param name="flyTimeOrSpeed">Fly time or speed.</param>
		/// <param name="gravity">Gravity.</param>
		private UnityEngine.Vector3 GetTrajectoryVelocity (UnityEngine.Vector3 startingPosition, UnityEngine.Vector3 targetPosition, 
		                                                  LanleNix.SkillEffectThrowProjectile.EProjectileFlyKind kind, float flyTimeOrSpeed, float gravity)
		{
			UnityEngine.Vector3 velocity = UnityEngine.Vector3.zero;

			switch (kind) {
			case LanleNix.SkillEffectThrowProjectile.EProjectileFlyKind.Line:
			case LanleNix.SkillEffectThrowProjectile.EProjectileFlyKind.FollowTarget:
				UnityEngine.Vector3 direction = targetPosition - startingPosition;
				float distance = UnityEngine.Vector3.Magnitude (direction);
				// For these kinds flyTimeOrSpeed is used as the flight time. For example, start
				// (0,0,0), end (10,0,0) and 2 give a velocity of (5,0,0).
				totalDuration = flyTimeOrSpeed;
				velocity = direction / totalDuration;
				break;
			case LanleNix.SkillEffectThrowProjectile.EProjectileFlyKind.Parabola:
				UnityEngine.Vector3 actualDistance = targetPosition - startingPosition;
				float tempValue = 1f / flyTimeOrSpeed;

				velocity.x = actualDistance.x * tempValue;
				// gravity must be negative to move down
				velocity.y = (actualDistance.y - (0.5f * ((-1) * gravity) * flyTimeOrSpeed * flyTimeOrSpeed)) * tempValue;
				velocity.z = actualDistance.z * tempValue;

				totalDuration = flyTimeOrSpeed;
				break;
			}

			return velocity;
		}

		/// <summary>
		/// Simulate the specified t.
		/// 飞行的脚本
		/// </summary>
		/// <param name="t">T.</param>
		public virtual Vector3 Simulate (float t)
		{
			UnityEngine.Vector3 result = UnityEngine.Vector3.zero;

			switch (kind) {
			case LanleNix.SkillEffectThrowProjectile.EProjectileFlyKind.Line:
				// A straight shot has a constant vertical speed, so y is linear in t.
				result.y = initPosition.y + velocity.y * t;
				break;
			case LanleNix.SkillEffectThrowProjectile.EProjectileFlyKind.Parabola:
				// gravity must be negative to move down
				velocity.y = initVelocity.y + (-1) * gravity * t;
				// The average of the initial and current vertical speeds times t equals vy0*t -
				// g*t²/2.
				result.y = initPosition.y + ((initVelocity.y + velocity.y) / 2f) * t;
				break;
			}

			result.x = initPosition.x + velocity.x * t;
			result.z = initPosition.z + velocity.z * t;

			// Simulate moves the transform as well as returning the point, which is why CalcTrack
			// puts the transform back afterwards.
			transform.position = result;

			return result;
		}

		/// <summary>
		/// 计算完整的抛物线轨迹
		/// </summary>
		/// <returns>The track.</returns>
		public UnityEngine.Vector3[] CalcTrack ()
		{
			List<UnityEngine.Vector3> trackVectors = new List<UnityEngine.Vector3> ();
			// 拆分间隔
			float intervalTimeDelta = 0.05f;

			switch (kind) {
			case LanleNix.SkillEffectThrowProjectile.EProjectileFlyKind.Line:
				UnityEngine.Vector3 nextPos = Simulate (totalDuration);
				// Simulate moved the projectile to its end point, so the transform is restored to
				// the launch position.
				transform.position = initPosition;
				trackVectors.Add (initPosition);
				trackVectors.Add (nextPos); 
				break;

			case LanleNix.SkillEffectThrowProjectile.EProjectileFlyKind.Parabola:

				float tempTotalTime = 0;
				// 加入初始位置
				trackVectors.Add (initPosition);

				// Samples every 0.05 s, starting from the launch point. The loop test runs after
				// each sample, so the last sample can lie up to one interval past totalDuration.
				// Kinds other than Line and Parabola get an empty array.
				do {
					tempTotalTime += intervalTimeDelta;

					UnityEngine.Vector3 result = UnityEngine.Vector3.zero;
					// gravity must be negative to move down
					velocity.y = initVelocity.y + (-1) * gravity * tempTotalTime;
					result.y = initPosition.y + ((initVelocity.y + velocity.y) / 2f) * tempTotalTime;
					result.x = initPosition.x + velocity.x * tempTotalTime;
					result.z = initPosition.z + velocity.z * tempTotalTime;

					trackVectors.Add(result);

				} while(tempTotalTime <= totalDuration);
				break;
			}

			return trackVectors.ToArray ();
		}

		/// <summary>
		/// Fixed update - border case.
		/// </summary>
		protected override void FixedUpdate ()
		{
			if (!IsCollideAppointedLayer) {
				return;
			}

			// Update can run several times per fixed step; clearing the flag here allows one new
			// raycast per fixed step.
			_alreadyCheckCross = false;
			if (!_isCrossObj) {
				return;
			}

			// Snaps to the recorded ray hit point so the explosion happens on the surface rather
			// than where the projectile has flown to.
			this.transform.position = _explodePosition;
			Explode ();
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
						// hasInit was cleared above, so this pooled object stays idle until it is
						// initialised again.
						FPoolUtils.Despawn (gameObject, EPoolType.Projectile);
					}
				}
			} else {

				/* begin
				 * 对抛体设定碰撞检测，只检测指定的层
				 * 子弹还没有碎掉
				*/
				if (IsCollideAppointedLayer && !_alreadyCheckCross && !_isCrossObj) {
					_alreadyCheckCross = true;

					// 计算抛体在下一帧的时候的运动距离
					UnityEngine.Vector3 nextMoveDistance = velocity * Time.fixedDeltaTime;

					// 前后两帧，抛体的位置所连成的直线之间的碰撞检测
					RaycastHit[] raycastHits = Physics.RaycastAll (this.transform.position, velocity,
					                                              nextMoveDistance.magnitude);

					if (raycastHits == null) {
						return;
					}

					for (int i = 0; i < raycastHits.Length; ++i) {
						RaycastHit rayCastHit = raycastHits [i];
						Collider collider = rayCastHit.collider;
						// 抛体的碰撞检测发生变化
						int hitLayer = collider.gameObject.layer;
						if (_excludeColLayerList.Contains (hitLayer)) {
							// 抛体的碰撞检测发生变化
							_isCrossObj = true;
							// 记录下抛体的位置
							_explodePosition = rayCastHit.point;
							break;
						}
					}
				}
				/* end 对抛体设定碰撞检测，只检测指定的层*/

				totalTimeDelta += Time.deltaTime;
				if (totalTimeDelta < totalDuration) {
					Simulate (totalTimeDelta);
				} else {
					// Clamps to the landing point instead of simulating past the end of the
					// flight.
					Simulate (totalDuration);
					// 子弹碎了，碎片飞出去
					Invoke ("Explode", collideExplosionDelay);
				}
			}

		}

		/// <summary>
		/// The collision callbacks are left empty, so physics contacts do nothing here; in this
		/// class the explosion comes from the flight timer or the layer raycast.
		/// </summary>
		protected override void OnCollide (Collision c)
		{
		}

		protected override void OnCollisionEnter (Collision c)
		{
		}

		protected override void OnCollisionStay (Collision c)
		{
		}

		protected override void OnCollisionExit (Collision c)
		{
		}

		protected override void ExplodeLogic ()
		{
			// All the logic below here is executed on client side.
			if (!serverNotify) {
				UnityEngine.Vector3 position = thisTransform.position;

				if (IsAttenuation) {
					_attenuationCalcOpt = (explosionRadius - AttenuationRadius) / (1 - MaxAttenuation);
				}

				Collider[] colliders = Physics.OverlapSphere (position, explosionRadius);

				UnityEngine.Vector3 direction;
				// The push direction comes from the rigidbody velocity if there is one, otherwise
				// from the owner toward the projectile, and otherwise it is zero.
				if (projRigidBody != null) {
					direction = projRigidBody.velocity.normalized;
				} else if (ownerPawn != null) {
					direction = (thisTransform.position - ownerPawn.transform.position).normalized;
				} else {
					direction = Vector3.zero;
				}

				if (colliders != null) {
					CollectPawnsAndDoDamage (ref colliders, hit.point, direction, ref position);
					CollectChunksAndDoDamage (ref colliders, hit.point, ref position);
					CollectAddAddExplosionForce (ref colliders, ref position);
				}
			}

			// Only the server will notify the effect manager to execute full effect.
			else {
				if (FGameManager.Instance != null) {
					if (FGameManager.Instance.EffectManager != null) {
						FGameManager.Instance.EffectManager.ExecuteProjectileEffect (serialNumber, step, damageTimeCount);
					}
				}
			}

			// The camera shake runs on both the local-damage path and the server-notify path.
			VibrationCamera ();
		}

		#region Serialized

		public override void SerializeToXml (XmlDocument doc, XmlElement parent)
		{
			base.SerializeToXml (doc, parent);
			parent.SetAttribute ("collideExplosionDelay", this.collideExplosionDelay.ToString ());
			// Non-poison projectiles still write this attribute, with the value 0.
			parent.SetAttribute ("poisonTick", "0");
		}
		#endregion
	}
}
