/*
 * Skill effect that launches a projectile from the caster toward a computed end point. Execute
 * first finds or creates an FProjectile_NoRigid. It can come from the owner's controller or pawn,
 * from the object the previous effect created, or from a unit spawned at a socket. Execute then
 * picks the end point from server data or from the skill's target type. It fills a ProjectileParam
 * and initializes the projectile, which may trigger a lock-on warning for the player and an
 * explosion-range marker. RealUpdate then steps a successfully initialized projectile by hand, but
 * only for server-notified skills. SerializeToXml exports the effect's settings.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;
using tsf4g_tdr_csharp;

namespace LanleNix
{
	public class SkillEffectThrowProjectile : SkillEffect {

		/// <summary>
		/// 抛体的类型
		/// </summary>
		public enum  EProjectileFlyKind
		{ 
			None,
			Line,
			Parabola,
			FollowTarget,
		}
		/// <summary>
		/// 抛投的数据封装
		/// </summary>
		public struct ProjectileParam
		{
			public Vector3 startPos;
			public Vector3 endPos;
			public EProjectileFlyKind kind;
			public float flyTimeOrSpeed;
			public FPawn ownerPawn;
			public FPawn targetPawn;
			public float gravity;
			public bool serverNotify;
			public uint serialNumber;
			public int step;
			public int skillId;
		}

		[Tooltip("投掷单位")]
		public GameObject throwUnitPrefab;

        [Tooltip("抛体的类型")]
        public EProjectileFlyKind projectileKind;

		[Tooltip("单位绑定的位置")]
		public HoldWeaponType unitSocket = HoldWeaponType.HOLE_WEAPON_TYPE_NA;

		[Tooltip("如果没有指定绑定位置，使用单位绑定的socketID")]
		public int socketID;

		[Tooltip("目标单位的socketID")]
		public int targetSocketID;

        [Tooltip("目标单位绑定的位置")]
        public HoldWeaponType targetUnitSocket = HoldWeaponType.HOLE_WEAPON_TYPE_NA;

		[Tooltip("飞行速度或者运行时间")]
		public float flyTimeOrSpeed = 1.3f;

		[Tooltip("是否向玩家发送警告")]
		public bool sendWarningToPlayer = true;

		[Tooltip("提示锁定的类型")]
		public LockedWarningType lockWarningType;

		/// <summary>
		/// Cleared at the start of each Execute and set only when the projectile's Init succeeds,
		/// so RealUpdate drives nothing after a failed launch.
		/// </summary>
		FProjectile projectile;


		/// <summary>
		/// 抛体小兵资源ID
		/// </summary>
		[Tooltip("抛体小兵资源ID")]
		public int projectNpcResId;

		/// <summary>
		/// When true and the skill targets a point, the end point is destPointList[pointIndex],
		/// falling back to skillTargetPoint if the list is too short.
		/// </summary>
		[Tooltip("是否为列表攻击")]
		public bool IsListPoint = false;
		[Tooltip("攻击索引")]
		public int pointIndex = 0;

        [Tooltip("是否绘制爆炸范围")]
        public bool IsShowRangeDrawer = true;

		/// <summary>
		/// Returns false only when the socket transform for a spawned unit cannot be found. Every
		/// other bail-out, such as a missing owner, object or component, returns true.
		/// </summary>
		public override bool Execute(bool isServerNotify = false) {

			base.Execute(isServerNotify);

            projectile = null;
			if (parentSkill == null || parentSkill.OwnerPawn == null)  {
				return true;
			}
			FProjectile_NoRigid projectileNoRigid = null;
			// A projectile component already on the owner's controller, or on the pawn if there is
			// no controller, takes priority over both the last-created object and spawning.
			if (parentSkill.OwnerPawn.GetController () != null) {
				projectileNoRigid = parentSkill.OwnerPawn.GetController ().GetComponent<FProjectile_NoRigid> ();
			} else {
				projectileNoRigid = parentSkill.OwnerPawn.GetComponent<FProjectile_NoRigid> ();
			}

			Vector3 startPos = Vector3.zero;
			GameObject tempProjectileObj = null;
            
			if(projectileNoRigid != null) {
				startPos = projectileNoRigid.transform.position;
			}else if(throwUnitPrefab == null) {
				// 检测上一个技能效果创建的物体
				if(null == parentSkill.skillEnv.lastCreateObject)
					return true;
				GameObject attachObject = parentSkill.skillEnv.lastCreateObject;
				projectileNoRigid = attachObject.GetComponent<FProjectile_NoRigid>();
				if(null == projectileNoRigid)
					return true;
				// 如果被绑定, 解除绑定到抛体的池上
				if(null != attachObject.transform.parent) {
					// Start position is taken from the former parent before the object is moved
					// under the projectile pool, so the launch begins where the object was
					// attached.
					startPos = attachObject.transform.parent.position;
					attachObject.transform.parent = FPoolUtils.GetPool(EPoolType.Projectile).gameObject.transform;

				} else {
					startPos = attachObject.transform.position;
				}

			}else {
				Transform parentNode = parentSkill.OwnerPawn.GetSocketTransform(unitSocket, socketID);
				if(parentNode == null) {
					return false;
				}
				startPos = parentNode.position;
				FPawn ownerPawn = null;
				// A positive projectNpcResId spawns an NPC in the owner's level, and that NPC's
				// pawn becomes the projectile component's ownerPawn. Otherwise the prefab comes
				// from the projectile pool and the skill owner is used. ProjectileParam.ownerPawn
				// is always the skill owner in both cases.
				if(projectNpcResId > 0) {
					tempProjectileObj = FTaskLevel.Spawn(projectNpcResId, parentNode.position, Quaternion.identity, 0, EPoolType.Projectile, parentSkill.OwnerPawn.level);
					if(tempProjectileObj != null) {
						FController controller = tempProjectileObj.GetComponent<FController>();
						if(controller != null) {
							ownerPawn = controller.MyPawn;
						}
					}
				}else {
					tempProjectileObj = FPoolUtils.Spawn(throwUnitPrefab, parentNode.position, Quaternion.identity, EPoolType.Projectile);
					ownerPawn = parentSkill.OwnerPawn;
				}
                
				if(null == tempProjectileObj)
					return true;
				
				projectileNoRigid = tempProjectileObj.GetComponent<FProjectile_NoRigid>();
				if(null == projectileNoRigid)
					return true;

				projectileNoRigid.ownerPawn = ownerPawn;
			}
			// Pooled or reused objects may be inactive, so the projectile object is activated
			// before its Init.
			projectileNoRigid.gameObject.SetActive (true);
			Vector3 endPos = Vector3.zero;

            if (isServerNotify)
			{
				RaycastHit rayhit;
				// For server-driven casts, a ray is cast upward up to 10 units from
				// skillTargetPoint against the Floor layer. For example, a point at y=0 under a
				// floor surface at y=3 lands at y=3; with no hit, the point is used as is.
				if (Physics.Raycast(new Ray() {origin = parentSkill.skillTargetPoint, direction = Vector3.up}, out rayhit, 10, LayerMask.GetMask(new string[] { "Floor"})))
				{
					endPos = rayhit.point;
				}
				else
				{
					endPos = parentSkill.skillTargetPoint;
				}
			}
			else
			{
				// Target types other than unit and point leave endPos at Vector3.zero.
				switch (parentSkill.skillEnv.SkillTargetType)
				{
					case tdrStruct.SkillTargetType.DR_TARGET_TYPE_UNIT:
						{
							// If the target object is gone, cacheTargetPos is used instead of a
							// live position.
							endPos = (parentSkill.skillTarget == null ? parentSkill.cacheTargetPos : parentSkill.skillTarget.transform.position);
						}
						break;
					case tdrStruct.SkillTargetType.DR_TARGET_TYPE_POINT:
						if(!IsListPoint)
							endPos = parentSkill.skillTargetPoint;
						else {
							// Example: with 3 points and pointIndex 3, the index is out of range,
							// so skillTargetPoint is used.
							if(parentSkill.destPointList.Count <= pointIndex) {
								endPos = parentSkill.skillTargetPoint;
							}else {
								endPos = parentSkill.destPointList[pointIndex];
							}
						}
						break;
				}
			}

			FPawn targetPawn = null;
			// Following needs a live target pawn; without one the effect ends, and a unit spawned
			// for this cast goes back to the pool.
			if(projectileKind == EProjectileFlyKind.FollowTarget) {
				if(parentSkill.skillTarget == null) {
					FPoolUtils.Despawn(tempProjectileObj, EPoolType.Projectile);
					return true;
				}
				FController controller = parentSkill.skillTarget.GetComponent<FController>();
				if(controller == null) {
					FPoolUtils.Despawn(tempProjectileObj, EPoolType.Projectile);
					return true;
				}
				targetPawn = controller.MyPawn;
				if(targetPawn == null || targetPawn.isDead) {
					FPoolUtils.Despawn(tempProjectileObj, EPoolType.Projectile);
					return true;
				}
			}

			// Gravity is fixed at 9.8. The server flag, serial number and step come from the
			// parent skill, not from the isServerNotify argument.
			ProjectileParam projectileParam = new ProjectileParam();
			projectileParam.startPos = startPos;
			projectileParam.endPos = endPos;
			projectileParam.kind = projectileKind;
			projectileParam.flyTimeOrSpeed = flyTimeOrSpeed;
			projectileParam.ownerPawn = parentSkill.OwnerPawn;
			projectileParam.targetPawn = targetPawn;
			projectileParam.gravity = 9.8f;
			projectileParam.serverNotify = parentSkill.isServerNotify;
			projectileParam.serialNumber = parentSkill.SerialNumber;
			projectileParam.step = parentSkill.Step;
			projectileParam.skillId = parentSkill.skillId;
            
			if(projectileNoRigid.Init(projectileParam))
			{
				// Damage is set only after a successful Init and comes from the skill
				// environment's skillValue.
				projectileNoRigid.damage = parentSkill.skillEnv.skillValue;
				projectile = projectileNoRigid;
				
				if(parentSkill.skillTarget != null)
				{
					
					// Warnings go only to targets tagged Player or Bunker; lockWarningType picks
					// the indicator, and any other type shows none.
					if(sendWarningToPlayer && (parentSkill.skillTarget.CompareTag("Player") || parentSkill.skillTarget.CompareTag("Bunker"))) {
							if(FPlayerController.Instance != null) {
								switch(lockWarningType) {
								case LockedWarningType.LOCKED_WARNING_TYPE_Grenade:
									FPlayerController.Instance.SetIsLockedByGrenade(projectileNoRigid);
									break;
								case LockedWarningType.LOCKED_WARNING_TYPE_Missile:
									FPlayerController.Instance.SetIsLockedByMissile(projectileNoRigid);
									break;
								case LockedWarningType.LOCKED_WARNING_TYPE_move:
									FPlayerController.Instance.SetIsLockedByMove(projectileNoRigid);
									break;
								}
							}
					}
				}
			}
            // Runs whether or not Init succeeded. The first ExplodeRangeDrawer under the skill
            // gets endPos by ref and a flag telling whether the owner's team is friendly to the
            // local player.
            if (IsShowRangeDrawer)
            {
                ExplodeRangeDrawer rangeDrawer = base.parentSkill.GetComponentInChildren<ExplodeRangeDrawer>();
                if (null != rangeDrawer)
                {
                    rangeDrawer.DrawRange(projectileNoRigid, ref endPos, FHUD.IsLocalPlayerFriend(base.parentSkill.OwnerPawn.teamNum), 0);
                }
            }
		
			return true;
		}
		/// <summary>
		/// The element is named after the runtime type, and the kind is written as its integer
		/// value. A prefab with a projectile component adds its own attributes; no prefab writes
		/// fixed defaults; a prefab lacking the component adds nothing more. Without a parent, the
		/// element is built but not attached.
		/// </summary>
		public override void SerializeToXml (XmlDocument doc, XmlElement parent) {
			XmlElement ele = doc.CreateElement(GetType().Name);

			ele.SetAttribute("projectileKind", ((int)projectileKind).ToString());
			ele.SetAttribute("flyTimeOrSpeed", flyTimeOrSpeed.ToString());

			if(throwUnitPrefab != null) {
				FProjectile_NoRigid projectileNoRigid = throwUnitPrefab.GetComponent<FProjectile_NoRigid>();
				if(projectileNoRigid != null)
					projectileNoRigid.SerializeToXml(doc, ele);
			}else {
				ele.SetAttribute("explosionRadius", "2.0");
				ele.SetAttribute("explosionForce", "0");
				ele.SetAttribute("damage", "50.0");
				ele.SetAttribute("attenuationRadius", "0");
				ele.SetAttribute("maxAttenuation", "0");
				ele.SetAttribute("collideExplosionDelay", "0");
				ele.SetAttribute("poisonTick", "0");
			}
			if(parent != null)
				parent.AppendChild(ele);
		}

		/// <summary>
		/// The projectile is stepped here only for server-notified skills.
		/// </summary>
		public override void RealUpdate(float dt) {
			if(projectile != null) {
				if(parentSkill.isServerNotify)
					projectile.RealUpdate(dt);
			}
		}
	}
}
