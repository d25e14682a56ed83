/*
 * Implements a cannon weapon whose hits spawn a pooled explosion projectile that deals area
 * damage. InitWeaponAttr sets animator speed from fireRate, snapshots baseDamage, and loads
 * explosion factors, crit factors, range and attenuation from the weapon's special-parameter row.
 * Local hits go through OnRaycastHit and remote shots through SimulatedOnRaycastHit. Both call
 * GenerateBulletExplosion, which configures the projectile's radius, attenuation, text scale and
 * capped damage, then detonates it. Hits raise the animator's beginShooting flag and StopFire
 * clears it.
 */
using UnityEngine;
using protocol;
/// <summary>
/// 大炮
/// </summary>
public class FWeaponCST2 : FWeaponCSBase
{

    public Transform tranExplosionBullet;
    /// <summary>
    /// 武器伤害应该自己保存一份，主要用在计算爆炸伤害
    /// </summary>
    protected float baseDamage;                 // 只在初始化的时候记录属性， 被BUFF修改后, 不记录
    /// <summary>
    /// PVP and PVE multipliers apply to current damage for the explosion, and
    /// explodeMaxDamamgeBaseFactor caps the result at a multiple of baseDamage.
    /// </summary>
    public float explodePVPDamageFactor = 0.5f;
    public float explodePVEDamageFactor = 1.2f;
    public float explodeMaxDamamgeBaseFactor = 2.5f;

    //爆炸范围和衰减参数
    protected float bulletExplodeRange = 1f;
    protected float bulletExplodeAttenuation = 0.1f;
    /// <summary>
    /// Radius passed to the projectile for radius-based attenuation. A negative value switches to
    /// damage-based attenuation.
    /// </summary>
    private float bulletExplodeAttenuationRadius;

    public float weaponPveCritDamageFactor = 1f;
    public float weaponPvpCritDamageFactor = 1f;

    // 生效的角色数量
    public int maxeffectUnitNum = -1;

    // 暴击时， 数字的放大倍数
    public float critDamageNumberScale = 1.2f;
    //非暴击时， 数字的大小
    public float commonDamageNumberScale = 0.7f;

    /// <summary>
    /// 武器初始化
    /// </summary>
    /// <param name="weaponOwner">武器持有者</param>
    /// <param name="bBotWeapon">是否BOT武器</param>
    public override void InitWeapon(FPawn weaponOwner, bool bBotWeapon, string attachmentPath, bool bSkillWeapon)
    {
        base.InitWeapon(weaponOwner, bBotWeapon, attachmentPath, bSkillWeapon);

        //只打开主武器配件的渲染组件--------------------
        if (weaponAttachment)
        {
            weaponMeshRenderers = weaponAttachment.gameObject.GetComponentsInChildren<SkinnedMeshRenderer>(true);
        }
    }

    public override void InitWeaponAttr(tdrStruct.ResWeaponType info, int level = 0, WeaponDetail_TssSdt detail = null)
    {
        base.InitWeaponAttr(info,level,detail);

        //设置动画速度
        float animSped = fireRate / 10f;
        // Animator speed is fireRate / 10, so a fireRate of 5 plays the animations at half speed.
        Animator anim = weaponAttachScript.AttachmentAnimator;
        if (anim != null)
        {
            anim.speed = animSped;
        }

        // Snapshot of damage at init; it anchors the explosion damage cap even after buffs change
        // damage.
        baseDamage = damage;

        // Row keyed by the weapon resource ID. Entries 0 to 9 map in order to the fields below,
        // with crit factors, text scale, range and attenuation floored at their minimums and the
        // unit limit rounded down.
        tdrStruct.ResWeaponSpecialParam specialParamsCfg = FTableMgr.Instance.resWeaponSpecialParamCfg.FindRecord(info.iWeaponResId);
        if(specialParamsCfg != null)
        {
            explodePVPDamageFactor = specialParamsCfg.Params[0];
            explodePVEDamageFactor = specialParamsCfg.Params[1];
            explodeMaxDamamgeBaseFactor = specialParamsCfg.Params[2];
            weaponPveCritDamageFactor = Mathf.Max(1f,specialParamsCfg.Params[3]);
            weaponPvpCritDamageFactor = Mathf.Max(1f, specialParamsCfg.Params[4]);
            maxeffectUnitNum = Mathf.FloorToInt(specialParamsCfg.Params[5]);
            critDamageNumberScale = Mathf.Max(0.7f,specialParamsCfg.Params[6]);  
            bulletExplodeRange = Mathf.Max(1f,specialParamsCfg.Params[7]);
            bulletExplodeAttenuation = Mathf.Max(0.1f, specialParamsCfg.Params[8]);
            bulletExplodeAttenuationRadius = specialParamsCfg.Params[9];
        }
    }

    //命中回调------------------------------------------------------------
    protected override void OnRaycastHit(Vector3 origin, Vector3 dir, bool isCrit)
    {
        base.OnRaycastHit(origin, dir, isCrit);
        // The explosion spawns at firstHitPoint from the base raycast.
        OnPlayCommonEffect(true);
        //生成爆炸
        this.GenerateBulletExplosion(firstHitPoint);
    }

    protected void GenerateBulletExplosion(Vector3 pos)
    {
        // A zero vector is treated as no hit point, so no explosion is made.
        if (pos == Vector3.zero)
        {
            return;
        }
        GameObject explosionObj = FPoolUtils.Spawn(tranExplosionBullet.gameObject, pos, Quaternion.identity, EPoolType.Projectile);
        if (explosionObj == null)
        {
            return;
        }
        explosionObj.SetActive(true);

        // Gives the explosion a gravity-free Rigidbody if the pooled object lacks one.
        if (explosionObj.rigidbody == null)
        {
            Rigidbody tmpRigidBody = explosionObj.AddComponent<Rigidbody>();
            if (tmpRigidBody)
            {
                tmpRigidBody.useGravity = false;
            }
        }

        FProjectile comp = explosionObj.GetComponent<FProjectile>();
        if (!comp)
        {
            return;
        }

        comp.SetVisionDisorder(true);                   //暴击Icon和伤害数值动态大小
        comp.IsHowitzerProjectile = true;              //标记为大炮炮弹
        comp.skillId = this.weaponResId;

        comp.ExploeDamageTextType = DamageNumberType.TEXT_PARALLEL_T2;
        comp.MaxEffectPawnNum = maxeffectUnitNum;
        comp.explosionRadius = bulletExplodeRange;
        // A non-negative radius selects attenuation by radius, with bulletExplodeAttenuation as
        // the maximum. Otherwise attenuation is by damage.
        if (this.bulletExplodeAttenuationRadius >= 0f)
        {
            comp.AttenuationRadius = bulletExplodeAttenuationRadius;
            comp.MaxAttenuation = bulletExplodeAttenuation;
            comp.AttenuationType = tdrStruct.SkillAttenuationType.SKILL_ATTENUATION_WITH_RADIUS;
        }
        else
        {
            comp.AttenuationType = tdrStruct.SkillAttenuationType.SKILL_ATTENUATION_WITH_DAMAGE;
        }
        //设置伤害系数
        float critiFactor = 1f;
        // A crit enlarges the damage text and applies the current mode's crit factor, never below
        // 1. A normal hit uses the smaller text and a factor of 1.
        if (IsCritShot())
        {
            comp.exploeDamageTextScale = critDamageNumberScale;
            if (FGlobalMiscData.Instance.IsPVPMode())
            {
                critiFactor = Mathf.Max(1f, this.weaponPvpCritDamageFactor);
            }
            else
            {
                critiFactor = Mathf.Max(1f, this.weaponPveCritDamageFactor);
            }
        }
        else
        {
            comp.exploeDamageTextScale = commonDamageNumberScale;
            critiFactor = 1f;
        }
        // Damage is floor(min(damage × mode factor × crit factor, baseDamage ×
        // explodeMaxDamamgeBaseFactor)). For example, damage 100 with PVP factor 0.5 and crit 1.5
        // gives 75, under the cap of 250. Buffed damage of 400 in PVE at 1.2 gives 480, which is
        // capped to 250.
        if (FGlobalMiscData.Instance.IsPVPMode())
        {
            comp.damage = Mathf.FloorToInt(Mathf.Min(this.damage * explodePVPDamageFactor * critiFactor, baseDamage * explodeMaxDamamgeBaseFactor));
        }
        else
        {
            comp.damage = Mathf.FloorToInt(Mathf.Min(this.damage * explodePVEDamageFactor * critiFactor, baseDamage * explodeMaxDamamgeBaseFactor));
        }

        if (this.weaponManager)
        {
            comp.ownerPawn = this.weaponManager.OwnerPawn;
        }

        //JD-DragonCannonTOne，为了获取炸地的数量
        FProjectile_Bullet bulletComp = comp as FProjectile_Bullet;
        if (bulletComp != null)
        {
            int buffPos = 0;
            // The bullet is flagged when this weapon holds the buff with ID 7421.
            var buff = FBuffMgr.Instance.GetBuffByID(7421, this, out buffPos);
            bulletComp.hasWeaponT2DamageBuff = (buff != null);
        }

        // 伤害计算    只要该武器所有弹药都必须为炸弹武器 
        comp.AutoExplode();
    }


    /// <summary>
    /// 设置/清除武器开火状态
    /// </summary>
    /// <returns>如果成功，返回true；否则返回false</returns>
    public override bool StopFire(bool wantFire = false)
    {
        // Clears beginShooting before the base stop runs.
        OnPlayCommonEffect(false);
        return base.StopFire(wantFire);
    }

    protected override void SimulatedOnRaycastHit(CSMatchOneShootNotifyData matchShootData)
    {
        if (matchShootData == null)
        {
            return;
        }

        base.SimulatedOnRaycastHit(matchShootData);

        // 校准hitPoint，生成爆炸
        Vector3 hitPoint = Utility.ToNormalPos(matchShootData.stHitPos);
        // Remote shots explode at the reported hit position, converted with Utility.ToNormalPos.
        this.GenerateBulletExplosion(hitPoint);
        OnPlayCommonEffect(true);
    }

    /// <summary>
    /// beginShooting follows the argument, and superShooting is always cleared.
    /// </summary>
    protected void OnPlayCommonEffect(bool play)
    {
        if (this.weaponAttachScript == null) return;
        Animator anim = this.weaponAttachScript.AttachmentAnimator;
        if (anim == null) return;
        anim.SetBool("beginShooting", play);//开始射击
        anim.SetBool("superShooting", false);
    }

}
