/*
 * Runs a timed pooled explosive and carries the shared area-damage routine. OnSpawned resets two
 * countdowns. Update fires Explode when the first runs out and returns the object to the
 * projectile pool when the second does. Explode skips local damage in PVP; otherwise it calls the
 * static ExloreDamageArea, which finds enemy pawns in a sphere, applies damage with optional
 * distance falloff, fills one result record per pawn, reports totals and pushes non-kinematic
 * rigidbodies. The collected results are then sent to the server through the owner's action
 * sender.
 */
using protocol;
using System;
using System.Collections.Generic;
using UnityEngine;

public class FWeaponBigDickBomb : MonoBehaviour
{
    #region debug
    public float explodeTime;
    public float disapearTime;
    /// <summary>
    /// Countdowns reloaded from the public times in OnSpawned; each pooled reuse starts fresh.
    /// </summary>
    private float explodeLeaveTime = 0.0f;
    private float disapearLeaveTime = 0.0f;

    #endregion

    /// <summary>
    /// Ensures Explode runs at most once per spawn, even though Update keeps ticking until despawn.
    /// </summary>
    private bool IsExplode = false;

    // config
    public ExplodeRangeDrawer RangeDrawer;                   //爆炸半径UI效果
    [Tooltip("爆炸半径")]
    public float explodeRadius;        //爆炸半径
    [Tooltip("冲量")]
    public float impulse;                       //冲量有效范围
    [Tooltip("伤害类型")]
    public DamageType damagetype;                     //伤害类型
    public float realdemage;                  //爆炸伤害 = 技能基础伤害*武器加成*技能加成，真正在出手的时候结算
    public FPawn owerpawn;
    /// <summary>
    /// Type 0 disables falloff, type 1 is linear and type 2 is a flat reduction beyond
    /// AttenuationRadius.
    /// </summary>
    public tdrStruct.SkillAttenuationType AttenuationType = tdrStruct.SkillAttenuationType.SkillAttenuationType_0; // 伤害衰减类型
    public float AttenuationRadius = 0; // 衰减半径
    public float MaxAttenuation; // 最大衰减

    // runtime
    [HideInInspector]
    public int skillId = 0;

    // 爆炸范围可视化
    private GameObject _rangeDrawerEffect = null;
    /// <summary>
    /// Holds the pooled range-visual effect.
    /// </summary>
    public GameObject RangeDrawerEffect
    {
        get
        {
            return _rangeDrawerEffect;
        }
        set
        {
            // Assigning a different non-null effect despawns the old one first. Assigning null
            // only drops the reference, which is why OnDespawned despawns before clearing.
            if (null != value && null != _rangeDrawerEffect && _rangeDrawerEffect != value)
            {
                FPoolUtils.Despawn(_rangeDrawerEffect, EPoolType.Effect);
            }
            _rangeDrawerEffect = value;
        }
    }

    /// <summary>
    /// Pool callback: rearms both countdowns and the explode flag so a reused bomb behaves like a
    /// new one.
    /// </summary>
    protected virtual void OnSpawned()
    {
        explodeLeaveTime = explodeTime;
        disapearLeaveTime = disapearTime;

        IsExplode = false;
        gameObject.SetActive(true);
    }

    /// <summary>
    /// Returns the range visual to the effect pool so it does not outlive the bomb.
    /// </summary>
    protected virtual void OnDespawned()
    {
        if (null != RangeDrawerEffect)
        {
            FPoolUtils.Despawn(RangeDrawerEffect, EPoolType.Effect);
            RangeDrawerEffect = null;
        }

        gameObject.SetActive(false);
    }

    /// <summary>
    /// Both countdowns start at spawn and run independently; the disappear timer keeps running
    /// after the explosion.
    /// </summary>
    private void Update()
    {
        if (!IsExplode)
        {
            explodeLeaveTime -= Time.deltaTime;
            if (explodeLeaveTime < 0.0f)
            {
                Explode();
            }
        }

        // When it runs out, the bomb goes back to the projectile pool.
        disapearLeaveTime -= Time.deltaTime;
        if (disapearLeaveTime < 0.0f)
        {
            FPoolUtils.Despawn(this.gameObject, EPoolType.Projectile);
        }
    }

    /// <summary>
    /// Finds the drawer among the children on first use and caches it; the range color depends on
    /// whether the owner's team is friendly to the local player.
    /// </summary>
    public void DrawExplodeRange()
    {
        if (RangeDrawer == null)
        {
            RangeDrawer = this.GetComponentInChildren<ExplodeRangeDrawer>();
        }
        if (RangeDrawer != null)
        {
            RangeDrawerEffect = RangeDrawer.DrawRange(this.transform.position, FHUD.IsLocalPlayerFriend(owerpawn.teamNum), explodeRadius);
        }
    }
    
    /// <summary>
    /// Sets the flag before the mode check, so in PVP the bomb is marked exploded without dealing
    /// any damage locally.
    /// </summary>
    private void Explode()
    {
        IsExplode = true;
        if (FGlobalMiscData.Instance.IsPVPMode())
        {
            return;
        }

        // Filled by ExloreDamageArea with one record per enemy pawn hit.
        List<CSMatchSkillResultData> resultDatas = new List<CSMatchSkillResultData>();
        ExloreDamageArea(this.transform.position, explodeRadius, owerpawn, resultDatas, impulse, realdemage, damagetype, AttenuationType, AttenuationRadius, MaxAttenuation, skillId);

        // 发射技能后向服务器发送结算消息
        if (resultDatas.Count > 0 && owerpawn.controller != null && owerpawn.controller.actionSender != null)
        {
            // Sent only when at least one pawn was hit and the owner has a controller with an
            // action sender.
            owerpawn.controller.actionSender.SendSkillResult(skillId, CSDamageType.CDT_Explode, resultDatas, this.transform.position);
        }
    }

    /// <summary>
    /// 爆炸伤害范围
    /// </summary>
    /// <param name="position">爆炸点</param>
    /// <param name="radius">影响范围</param>
    public static void ExloreDamageArea(Vector3 position, float radius, FPawn skillCaster, List<CSMatchSkillResultData> skillData, float impulse, float damage, DamageType damageType, tdrStruct.SkillAttenuationType attenuationType, float attenuationRadius, float maxAttenuation, int skillID)
    {
        // Worked example for type 1: radius 10, attenuationRadius 4, maxAttenuation 0.5 gives a
        // divisor of 6 / 0.5 = 12. A target at distance 10 then gets 1 - 6/12 = 0.5 of the damage,
        // equal to maxAttenuation at the sphere's edge.
        bool attenuation = attenuationType != tdrStruct.SkillAttenuationType.SkillAttenuationType_0;
        float attenuationCalcOpt = 0;
        if (attenuationType == tdrStruct.SkillAttenuationType.SkillAttenuationType_1)
        {
            attenuationCalcOpt = (radius - attenuationRadius) / (1 - maxAttenuation);
        }
        List<FPawn> pawns = new List<FPawn>();

        // 获取有效范围可摧毁物体
        Collider[] colliders = Physics.OverlapSphere(position, radius);
        // First pass collects damage targets; the second pass further down applies the physics
        // push to every collider.
        if (colliders != null)
        {
            for (int i = 0; i < colliders.Length; i++)
            {
                // 若命中，处理命中对象伤害事件
                FPawn dhobj = colliders[i].gameObject.GetComponent<FPawn>();
                // Colliders on body parts lead to their owning pawn through FDamagePart, so
                // several colliders can name the same pawn.
                if (dhobj == null)
                {
                    FDamagePart componentModel = colliders[i].gameObject.GetComponent<FDamagePart>();
                    if (componentModel != null)
                    {
                        dhobj = componentModel.GetOwnerPawn();
                    }
                }

                if (null == dhobj)
                {
                    continue;
                }

                // Each pawn is kept once and teammates of the caster are skipped. The hit point
                // comes from the first collider seen for that pawn and is stored on the pawn for
                // the damage pass.
                if (!pawns.Contains(dhobj) && dhobj.teamNum != skillCaster.teamNum)
                {
                    pawns.Add(dhobj);

                    // 计算最短距离的hitpoint位置（由于目标升天，造成子弹加特效缺失）
                    dhobj.exploreDamageHitPosition = colliders[i].ClosestPointOnBounds(position);
                }
            }
        }

        // Second pass: damage, one result record and a running total for each collected pawn.
        if (pawns.Count > 0)
        {
            int totalDmg = 0;
            for (int i = 0; i < pawns.Count; i++)
            {
                FPawn dhobj = pawns[i];
                bool isAlreadyDead = dhobj.isDead; // 之前一直出现双桶，原因在于Grenade中调用爆炸后，被爆炸的某个物体（比如木箱，可能不止一个）内部又调用了爆炸，导致 不停爆炸，状态也不停的更新，发送的协议也不停的改变，覆盖了之前的DIE状态，所以给他记录下之前的状态。这个问题在Concussion等类型的子弹上出现的概率尤其大。
                // 获得传入伤害
                // 计算伤害
                dhobj.isHeadShoot = false;
                dhobj.ExploeDamageTextType = DamageNumberType.TEXT_COMMSHOT;
                float _damage = damage;
                // Falloff applies only when the type is non-zero and the pawn opts in; distance is
                // taken from the stored closest point on bounds, not the pawn's center.
                if (attenuation && dhobj.IsAttenuationExplosionByDistance())
                {
                    switch (attenuationType)
                    {
                        // Linear falloff, rounded to a whole number.
                        case tdrStruct.SkillAttenuationType.SkillAttenuationType_1:
                            _damage = Mathf.RoundToInt(AttenuationDamage_Line(damage,
                              attenuationRadius,
                                attenuationCalcOpt,
                                dhobj.exploreDamageHitPosition, ref position));
                            break;
                        case tdrStruct.SkillAttenuationType.SkillAttenuationType_2:
                            // Example: damage 100, maxAttenuation 0.3 gives 30 beyond
                            // attenuationRadius and 100 inside it.
                            _damage = Mathf.RoundToInt(AttenuationDamage_Percentage(damage,
                                attenuationRadius,
                                maxAttenuation,
                                dhobj.exploreDamageHitPosition, ref position));
                            break;
                    }
                }

                // Health is read before TakeDamage so the kill prediction below compares against
                // the value before the hit.
                int healthBeforeHit = dhobj.Health;
                // The rounded damage is applied locally; finalDMG feeds the enemy total, while the
                // report uses GetFinalDamage.
                int finalDMG = dhobj.TakeDamage((int)_damage, skillCaster, Vector3.zero, Vector3.zero, damageType);

                // 发射技能后向服务器发送结算消息
                CSMatchSkillResultData skillResult = new CSMatchSkillResultData();
                skillResult.iTargetId = dhobj.GetID();
                // A pawn already dead before this blast reports zero damage, so chained explosions
                // do not count the same kill again.
                if (isAlreadyDead)
                {
                    skillResult.iDamage = 0;
                }
                else
                {
                    skillResult.iDamage = dhobj.GetFinalDamage((int)_damage, damageType);
                }
                // 技能评分计算2015-08-13 解决技能造成的伤害MAX问题而设置bKilled = bKilled && pawn.IsDead = 0
                if (FGlobalMiscData.Instance.IsStandalonePVEMode())
                {
                    skillResult.bKilled = dhobj.isDead ? (byte)1 : (byte)0;
                }
                else
                {
                    // Outside standalone PVE, the kill is predicted from the reported damage
                    // against the pawn's Health before the hit.
                    skillResult.bKilled = (!isAlreadyDead && skillResult.iDamage >= healthBeforeHit) ? (byte)1 : (byte)0;
                }
                Utility.ToProtoPos(skillResult.stPosition, dhobj.GetHeadPostion());
                skillData.Add(skillResult);

                // Only targets with IDs above 8000 add to totalDmg.
                if (dhobj.GetID() > 8000)//如果攻击的是敌人
                {
                    totalDmg += finalDMG;

                }
            }
            // Reports the summed damage for this skill when the game manager has a DesertStar.
            if (FGameManager.Instance != null && FGameManager.Instance.DesertStar != null)
            {
                FGameManager.Instance.DesertStar.OnLansMakeSkillDmg(skillID, totalDmg, 0, 0);
            }
        }


        // Push pass over all overlapped colliders, teammates and non-pawns included.
        if (colliders != null)
        {
            for (int i = 0; i < colliders.Length; i++)
            {
                // 若是带有刚体组件的可碰撞物体，则处理撞飞效果
                Rigidbody rigid = colliders[i].gameObject.rigidbody;
                // Kinematic bodies ignore forces, so they are skipped.
                if (rigid != null && !rigid.isKinematic)
                {
                    // Uses the blast radius as falloff range and an upward modifier of 3, which
                    // lifts bodies as well as pushing them outward.
                    rigid.AddExplosionForce(impulse, position, radius, 3);
                }
            }
        }

    }

    /// <summary>
    /// Full damage inside attenuationRadius. Beyond it, the damage scales down linearly and is
    /// clamped to the range 0 to 1 of the base damage.
    /// </summary>
    protected static float AttenuationDamage_Line(float damage, float attenuationRadius, float attenuationCalcOpt, Vector3 targetPosition, ref Vector3 explosionPosition)
    {
        float dis = Vector3.Distance(targetPosition, explosionPosition);
        if (dis < attenuationRadius)
        {
            return damage;
        }

        // attenuationCalcOpt is precomputed by ExloreDamageArea from the blast radius and
        // maxAttenuation.
        return Mathf.Clamp01(1 - (dis - attenuationRadius) / attenuationCalcOpt) * damage;
    }

    /// <summary>
    /// Step falloff: full damage inside attenuationRadius, a fixed fraction maxAttenuation beyond
    /// it.
    /// </summary>
    protected static float AttenuationDamage_Percentage(float damage, float attenuationRadius, float maxAttenuation, Vector3 targetPosition, ref Vector3 explosionPosition)
    {
        float dis = Vector3.Distance(targetPosition, explosionPosition);
        if (dis < attenuationRadius)
        {
            return damage;
        }

        return maxAttenuation * damage;
    }

}
