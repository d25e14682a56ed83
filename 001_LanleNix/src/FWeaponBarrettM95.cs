/*
 * Sniper weapon whose shots also spawn an exploding projectile at the hit point. InitWeaponAttr
 * records the base damage and loads explosion parameters from a per-weapon table. Both the local
 * raycast hit and the simulated hit from a match shot notification call GenerateBulletExplosion.
 * That method configures a pooled projectile's radius, falloff, damage text and damage from those
 * parameters, then sets it off.
 */
using UnityEngine;

public class FWeaponBarrettM95 : FWeapon_Sniper
{
    public Transform tranExplosionBullet;				//巴雷特爆炸弹头预制
    #region 巴雷特专用策划参数
    protected float baseDamage;												//基础伤害值，用以处理爆炸伤害系数
    protected float explodePVPDamageFactor = 0.5f;							//爆炸伤害比例，爆炸伤害=对应爆点伤害*爆炸伤害比例
    protected float explodePVEDamageFactor = 1.2f;							//爆炸伤害比例，爆炸伤害=对应爆点伤害*爆炸伤害比例
    protected float explodeMaxDamamgeBaseFactor = 2.5f;						//爆炸伤害天花板，基础伤害值*该天花板>=爆炸伤害>=0

    protected float weaponPveCritDamageFactor = 1.0f;						//暴击爆炸伤害系数
    protected float weaponPvpCritDamageFactor = 1.0f;						//暴击爆炸伤害系数
    protected int maxeffectUnitNum = -1;									//巴雷特爆炸伤害作用到的最大人数限制，-1为不限制
    protected float critDamageNumberScale = 1.2f;							//巴雷特爆炸暴击伤害的倍率
    protected float commonDamageNumberScale = 0.7f;							//巴雷特爆炸常规伤害的倍率

    protected float bulletExplodeRange = 1.0f;								//巴雷特爆炸爆炸半径
    protected float bulletExplodeAttenuation = 0.1f;						//巴雷特爆炸衰减参数
    private float bulletExplodeAttenuationRadius;							//巴雷特爆炸爆炸有效半径	
    #endregion
	
	public override void InitWeaponAttr(tdrStruct.ResWeaponType info, int level = 0, WeaponDetail_TssSdt detail = null) {
        base.InitWeaponAttr(info,level,detail);
        // Captured right after base init, so the explosion cap uses this damage even if damage
        // changes later.
        baseDamage = damage;

        var paramCfg = FTableMgr.Instance.resWeaponSpecialParamCfg.FindRecord(info.iWeaponResId);
		// Without a table record the field defaults stay in effect. Enforced minimums are 1.0 for
		// both crit factors, 0.7 for crit text scale, 1.0 for range and 0.1 for attenuation.
		if (paramCfg != null) {
			explodePVPDamageFactor = paramCfg.Params[0];
			explodePVEDamageFactor = paramCfg.Params[1];
			explodeMaxDamamgeBaseFactor = paramCfg.Params[2];
			weaponPveCritDamageFactor = Mathf.Max(1.0f, paramCfg.Params[3]);
			weaponPvpCritDamageFactor = Mathf.Max(1.0f, paramCfg.Params[4]);
			maxeffectUnitNum = Mathf.FloorToInt(paramCfg.Params[5]);
			critDamageNumberScale = Mathf.Max(0.7f, paramCfg.Params[6]);
			bulletExplodeRange = Mathf.Max(1.0f, paramCfg.Params[7]);
			bulletExplodeAttenuation = Mathf.Max(0.1f, paramCfg.Params[8]);
			// A negative value here selects constant damage in GenerateBulletExplosion.
			bulletExplodeAttenuationRadius = paramCfg.Params[9];
        }
    }

	protected override void OnRaycastHit(Vector3 origin, Vector3 dir, bool isCrit) {
        base.OnRaycastHit(origin, dir, isCrit);
        GenerateBulletExplosion(firstHitPoint);
    }

	protected void GenerateBulletExplosion(Vector3 pos)
	{
        // A zero position is treated as no hit, and no explosion is spawned.
        if (pos == Vector3.zero)
            return;
        //生成爆炸弹头
        GameObject bulletObj = FPoolUtils.Spawn(tranExplosionBullet.gameObject, pos, Quaternion.identity, EPoolType.Projectile);
        if (bulletObj == null)
            return;
        bulletObj.SetActive(true);
        // A pooled object without a Rigidbody gets one with gravity turned off.
        if (bulletObj.rigidbody == null)
        {
            Rigidbody rigid = bulletObj.AddComponent<Rigidbody>();
            if (rigid)
                rigid.useGravity = false;
        }

        var projectile = bulletObj.GetComponent<FProjectile>();
        if (!projectile)
            return;
        projectile.SetVisionDisorder(true);
        projectile.IsHowitzerProjectile = true;
        projectile.skillId = weaponResId;
        projectile.ExploeDamageTextType = DamageNumberType.TEXT_PARALLEL_T2;
        //----------------爆炸策划参数部分
        projectile.MaxEffectPawnNum = maxeffectUnitNum;
        //---爆炸范围，伤害衰减有关
        projectile.explosionRadius = bulletExplodeRange;
        // A zero or positive radius gives linear falloff using AttenuationRadius and
        // MaxAttenuation; a negative one gives constant damage across the radius.
        if (bulletExplodeAttenuationRadius >= 0)
        {
            projectile.AttenuationRadius = bulletExplodeAttenuationRadius;
            projectile.MaxAttenuation = bulletExplodeAttenuation;
            projectile.AttenuationType = tdrStruct.SkillAttenuationType.ESAT_LINIER;
        }
        else
        {
            projectile.AttenuationType = tdrStruct.SkillAttenuationType.ESAT_CONST;
        }
        //----------------伤害和伤害数字
        float critFactor = 1.0f;
        // A crit raises the damage text scale and multiplies damage by the current mode's crit
        // factor, which is never below 1.
        if (IsCritShot())
        {
            projectile.exploeDamageTextScale = critDamageNumberScale;
            if (FGlobalMiscData.Instance.IsPVPMode())
            {
                critFactor = Mathf.Max(1.0f, weaponPvpCritDamageFactor);
            }
            else
            {
                critFactor = Mathf.Max(1.0f, weaponPveCritDamageFactor);
            }
        }
        else
        {
            projectile.exploeDamageTextScale = commonDamageNumberScale;
            critFactor = 1.0f;
        }
        //爆炸伤害=对应爆点伤害*爆炸伤害比例
        if (FGlobalMiscData.Instance.IsPVPMode())
        {
            // Example, PVP non-crit with damage and baseDamage both 100: min(100 × 0.5 × 1, 100 ×
            // 2.5) = 50. PVE crit with a crit factor of 2.5: min(100 × 1.2 × 2.5, 250) = 250, so
            // the cap applies.
            projectile.damage = Mathf.FloorToInt(Mathf.Min(damage * explodePVPDamageFactor * critFactor, baseDamage * explodeMaxDamamgeBaseFactor));
        }
        else
        {
            projectile.damage = Mathf.FloorToInt(Mathf.Min(damage * explodePVEDamageFactor * critFactor, baseDamage * explodeMaxDamamgeBaseFactor));
        }

        if (weaponManager)
            projectile.ownerPawn = weaponManager.OwnerPawn;
        // The explosion is triggered right after setup.
        projectile.AutoExplode();
    }

    /// <summary>
    /// Null notification data returns before the base call. Otherwise the base hit is replayed and
    /// an explosion is spawned at the notified hit position, converted with Utility.ToNormalPos.
    /// </summary>
    protected override void SimulatedOnRaycastHit(protocol.CSMatchOneShootNotifyData matchShootData) {
        if (matchShootData == null)
            return;
        base.SimulatedOnRaycastHit(matchShootData);

        Vector3 origin = Utility.ToNormalPos(matchShootData.stHitPos);
		GenerateBulletExplosion(origin);
    }
	
}
