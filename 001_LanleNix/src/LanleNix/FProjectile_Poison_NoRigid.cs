using UnityEngine;
using System.Collections.Generic;
using System.Xml;

namespace LanleNix
{
	/// <summary>
	/// Projectile that can cast area poison, works during anytime that projectile is alive.
	/// </summary>
	public class FProjectile_Poison_NoRigid : FProjectile_NoRigid
	{
		/// <summary>
		/// The poison effect that displays as long as the poison damage is casting.
		/// </summary>
		[Tooltip("毒特效，持续的")]
		public GameObject poisonEffect;

		/// <summary>
		/// The poison stay time on the ground.
		/// </summary>
		[Tooltip("毒效果持续时长")]
		public float poisonStayTime = 5f;

		/// <summary>
		/// The poison radius of the explosion.
		/// </summary>
		[Tooltip("毒伤害半径")]
		public float poisonRadius = 2f;

		/// <summary>
		/// The poison cast time interval (tick).
		/// </summary>
		[Tooltip("每次伤害的间隔时间")]
		public float poisonTick = 1f;

		/// <summary>
		/// The poison damage per tick.
		/// </summary>
		[Tooltip("每次造成的伤害值")]
		public int poisonDamage = 5;

		/// <summary>
		/// The poison damage type.
		/// </summary>
		[Tooltip("伤害类型")]
		public DamageType poisonDamageType = DamageType.DAMAGETYPE_POISON;

		public override void Explode ()
		{
			base.Explode ();

			// Poison effect
			if (poisonEffect != null && poisonStayTime > float.MinValue) {
				// The pool effect is given a fixed rotation so it does not follow the projectile's
				// flight angle.
				poisonEffect.transform.eulerAngles = new Vector3 (0, 1, 0);
				poisonEffect.SetActive (true);
				var ps = poisonEffect.GetComponent<ParticleSystem> ();
				if (ps != null) {
					ps.loop = true;
					ps.Play ();
				}
			}

			// Poison toxic-pool cast
			if (poisonTick > float.MinValue) {
				// The first tick is at once, then one tick every poisonTick seconds.
				InvokeRepeating ("OnPoisonDamage", 0, poisonTick);
			}

			// The explosion lifetime is replaced by poisonStayTime, so the projectile stays until
			// the poison ends.
			destroyTimer = poisonStayTime;
		}
		#region Serialized

		public override void SerializeToXml (XmlDocument doc, XmlElement parent)
		{
			base.SerializeToXml (doc, parent);
			// The poison stay time is stored under the collideExplosionDelay attribute,
			// overwriting the value written by the base.
			parent.SetAttribute ("collideExplosionDelay", this.poisonStayTime.ToString ());
			parent.SetAttribute ("poisonTick", this.poisonTick.ToString ());
		}
		#endregion

		void OnPoisonDamage ()
		{
			// 如果是在服务端，则只发送通知，让客户端进行相关的计算
			if (serverNotify) {
				if (FGameManager.Instance.EffectManager != null) {
					FGameManager.Instance.EffectManager.ExecuteProjectileEffect (serialNumber, step, damageTimeCount);
					// Each server tick gets its own count so the client can tell ticks apart.
					damageTimeCount++;
				}
			} else {
				// 抛物体当前位置
				UnityEngine.Vector3 position = transform.position;
				List<FPawn> explosionPawns = new List<FPawn> ();

				Collider[] colliders = Physics.OverlapSphere (position, poisonRadius);
				// 进行碰撞检测，得到在爆炸范围内的所有小怪,碰到的生物，开始计算伤害
				if (colliders != null) {
					CollectPawnsAndDoDamage (ref colliders, UnityEngine.Vector3.zero, UnityEngine.Vector3.zero, ref position);
				}

				// The timer is counted down in Update, so ticks stop once the poison time has run
				// out.
				if (destroyTimer <= 0) {
					CancelInvoke ("OnPoisonDamage");
				}
			}
		}
	}
}
