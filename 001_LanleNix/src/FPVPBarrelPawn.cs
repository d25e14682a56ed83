/*
 * A PVP barrel pawn that can follow a moving spawn point, swap to a broken model, fire one
 * configured skill and explode with damage limited to a height band. Spawning resets the broken
 * visuals, arms the HUD tip and sets up the skill together with an action sender picked by game
 * mode. Update keeps the barrel on its spawn point and refreshes the friendly tip at a throttled
 * rate. Health changes from the server trigger the broken look when health crosses the threshold
 * downward. Death hides the tip, reports the destroyed widget through the killer's sender and
 * stops following the spawn point. The explosion collects the pawns it hits, applies damage and
 * sends the collected results through the killer's action sender.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using tdrStruct;
using protocol;

public class FPVPBarrelPawn : FBarrelPawn
{
    public AudioClip spawnSound;
    [Tooltip("破损模型")]
    public MeshRenderer brokenModel;
    /// <summary>
    /// A percentage from 0 to 100 of maxHealth, compared against health scaled the same way.
    /// </summary>
    [Tooltip("破损生命值百分比")]
    public float brokenHPPercent = 50;
    [Tooltip("破损粒子效果")]
    public GameObject brokenEffectPrefab;
    GameObject brokenEffect;
    [Tooltip("受爆炸影响的最高高度")]
    public float MaxExplosionHeight = 2.5f;
    [Tooltip("受爆炸影响的最低高度")]
    public float MinExplosionHeight = -2.4f;

    /// <summary>
    /// The least number of seconds between two refreshes of the HUD tip position in Update.
    /// </summary>
    public float displayTipInterval = 0.2f;

    /// <summary>
    /// While set, Update moves the barrel onto this transform whenever it has moved; Died clears
    /// it.
    /// </summary>
    Transform spawnPointTransform;
    Vector3 lastSpawnPointPosition;

    float lastDisplayTime = 0f;
    /// <summary>
    /// -1 means no team has been assigned; SetTeamNum sets it and OnDespawned resets it.
    /// </summary>
    int _widgetTeamNum = -1;
    bool _needShowTip;
    public bool ShowTip = true;

    /// <summary>
    /// A skillId of zero or less means InitSkill sets up no skill.
    /// </summary>
    public int skillId;
    public int skillValue;

    //单独接口，设置当前血桶的出生点
    public void SetSpawnPointTransform(Transform newTransform)
    {
        spawnPointTransform = newTransform;

        if (newTransform != null)
        {
            // The last position is stored so Update only moves the barrel again once the spawn
            // point itself moves.
            this.transform.position = newTransform.position;
            lastSpawnPointPosition = newTransform.position;
        }
    }

    public override int TakeDamage(int damage, FPawn instigatedBy, Vector3 hitLocation, Vector3 momentum, DamageType damageType, float weaponSunder = 0)
    {
        //PVP模式表现层保护期限内，伤害不再扣除
        if (FGlobalMiscData.Instance.IsPVPMode() && FGameManager.Instance != null && FGameManager.Instance.MatchMsgDispatcher != null)
        {
            // The protect seconds are multiplied by 1000 before being added to the match start
            // time. For example, 3 seconds of protection blocks all damage until the timer passes
            // start plus 3000.
            float senceProtectTime = FGameManager.Instance.MatchMsgDispatcher.senceProtectSecond * 1000;
            long currentTick = FMatchTimerMgr.Instance.GetCurrentTime();
            if (currentTick < FMatchTimerMgr.Instance.GetMatchStartTime() + senceProtectTime)
            {
                return 0;
            }
        }

        return base.TakeDamage(damage, instigatedBy, hitLocation, momentum, damageType, weaponSunder);
    }

    public override void InitProperties()
    {
        base.InitProperties();
        // OnSpawned also calls InitSkill, so it can run more than once during the barrel's life.
        InitSkill();
    }

    public void InitSkill()
    {
        if (skillId <= 0 || weaponManager == null)
        {
            return;
        }

        List<SoldierSkill> skillList = new List<SoldierSkill>();
        // The barrel always gets a list of exactly one skill, built from the inspector skillId
        // with type 1.
        SoldierSkill oneSkill = new SoldierSkill();
        oneSkill.iSkillID = skillId;
        oneSkill.iSkillType = 1;
        skillList.Add(oneSkill);
        if (weaponManager != null)
        {
            weaponManager.InitBotSkill(skillList, skillValue);
        }

        InitControllerActionSender();
    }

    /// <summary>
    /// Picks the controller's action sender. Team games use FMatchMsgSender and other non-award
    /// levels use FLevelActionSender. Award levels get no sender from here. An existing component
    /// is reused before a new one is added, so a pooled barrel that spawns again does not pile up
    /// duplicates.
    /// </summary>
    private void InitControllerActionSender()
    {
        //在观战模式下，销毁掉的毒桶的消息会同事接收到，毒桶的actionSender可能会引用到其他的matchMsgSender,导致发送关闭主机请求时报错。
        //因此在观战模式下，不对毒桶构建MatchMsgSender
        if (FPVPManger.Instance.IsObMode())
        {
            return;
        }

        //组队比赛
        if (FGlobalMiscData.Instance.IsTeamGame())
        {
            controller.actionSender = GetComponent<FMatchMsgSender>();
            if (controller.actionSender == null)
            {
                controller.actionSender = gameObject.AddComponent<FMatchMsgSender>();
            }
        }
        //随机  转职
        else if(!FGlobalMiscData.Instance.IsAwardLevel())
        {
            controller.actionSender = GetComponent<FLevelActionSender>();
            if (controller.actionSender == null)
            {
                controller.actionSender = gameObject.AddComponent<FLevelActionSender>();
            }
        }
    }

    //有路线的毒桶
    public void UseSkill(int nowskillId, Vector3 pos, List<Vector3> posList = null)
    {
        // The skill is fired first and then looked up, so the route points are added to the skill
        // instance that has just been used.
        weaponManager.UseSkillById(skillId, null, myAnimator, pos, false);
        LanleNix.SkillBase skill = weaponManager.GetSkillById(skillId);

        if (skill != null && posList != null)
        {
            for(int i = 0; i < posList.Count; i++)
            {
                skill.destPointList.Add(posList[i]);
            }
        }
    }


    public override void ServerTakeDamage(int finalDamage, FPawn instigatedBy)
    {
        // Health is scaled to a percent before and after the hit. With maxHealth 200, going from
        // 120 to 80 moves from 60 to 40, which crosses 50 and shows the broken look. Landing on
        // exactly 50 does not.
        float oldPercent = Health * 100f / maxHealth;
        base.ServerTakeDamage(finalDamage, instigatedBy);
        float percent = Health * 100f / maxHealth;
        if (oldPercent > brokenHPPercent && percent < brokenHPPercent)
        {
            DoBrokenEffect();
        }
    }

	public override void ServerSetHP(int serverHP)
    {
        float oldPercent = Health * 100f / maxHealth;
        // Same crossing test as ServerTakeDamage, but the server value replaces health directly
        // with no damage handling.
        Health = serverHP;
        float percent = Health * 100f / maxHealth;
        if (oldPercent > brokenHPPercent && percent < brokenHPPercent)
        {
            DoBrokenEffect();
        }
	}

    //激活队伍UI显示倒计时占位图标
    public void SetTeamNum(int newTeamNum)
    {
        _widgetTeamNum = newTeamNum;

        if (ShowTip && FGlobalMiscData.Instance.IsFixPVP() && FHUD.IsLocalPlayerFriend(_widgetTeamNum) && FPlayerController.Instance.myHUD.pvpMainPanel != null)
        {
            // Shows the tip right away; the lastDisplayTime reset below makes Update wait a full
            // interval before it refreshes the tip.
            FPlayerController.Instance.myHUD.pvpMainPanel.ShowBarrelTip(GetInstanceID(), transform.position);
        }

        lastDisplayTime = Time.time;
    }

    // Use this for initialization
    protected override void OnSpawned()
    {
        base.OnSpawned();

        // Broken visuals are turned off on every spawn because a pooled barrel may still hold the
        // state from its last life.
        if(brokenEffect != null)
        {
            brokenEffect.SetActive(false); 
        }

        if(brokenModel != null)
        {
            brokenModel.gameObject.SetActive(false);
        }

        //生产成功播放声音
        if(spawnSound != null && FPlayerController.Instance != null)
        {
            FPlayerController.Instance.PlaySound(spawnSound, 1f);
        }

        if (ShowTip)
        {
            // Only arms the refresh in Update; nothing is shown until a friendly team number has
            // been set.
            _needShowTip = true;
        }

        InitSkill();
    }


    public override void OnDespawned()
    {
        base.OnDespawned();
        if (ShowTip && FGlobalMiscData.Instance.IsFixPVP() && FHUD.IsLocalPlayerFriend(_widgetTeamNum) && FPlayerController.Instance.myHUD.pvpMainPanel != null)
        {
            FPlayerController.Instance.myHUD.pvpMainPanel.HideBarrelTip(GetInstanceID());
        }

        // Team and timer are reset so a reused barrel shows no tip until SetTeamNum is called
        // again.
        lastDisplayTime = 0;
        _widgetTeamNum = -1;
        _needShowTip = false;
    }

    void DoBrokenEffect()
    {
        // The effect is created only once per barrel and reactivated on later crossings. It is
        // parented at the barrel's origin, and the barrel's yaw is added to the prefab's own
        // rotation.
        if(brokenEffect == null)
        {
            if(brokenEffectPrefab != null)
            {
                brokenEffect = GameObject.Instantiate(brokenEffectPrefab);
                brokenEffect.transform.parent = transform;
                brokenEffect.transform.localPosition = Vector3.zero;
                Vector3 euler = brokenEffect.transform.eulerAngles;
                euler.y += transform.eulerAngles.y;
                brokenEffect.transform.eulerAngles = euler;
                brokenEffect.SetActive(true);
            }
        }
        else
        {
            brokenEffect.SetActive(true);
        }
        if(brokenModel != null)
        {
            brokenModel.gameObject.SetActive(true);
            // The normal mesh is hidden only when a broken model exists to take its place.
            modelMesh.SetActive(false);
        }
    }

    public override int GetFinalDamage(int damage, DamageType damageType, FPawn attacker = null, float weaponSunder = 0)
    {
        if (damageType == DamageType.DAMAGETYPE_EXPLOSION || damageType == DamageType.DAMAGETYPE_RPG || damageType == DamageType.DAMAGETYPE_GRENADE)
        {
            // Integer halving for explosion, RPG and grenade damage, so 75 becomes 37. The
            // attacker and sunder values are not passed to the base method.
            damage = damage / 2;
        }

        return base.GetFinalDamage(damage, damageType, null, 0f);
    }

    public override bool IsAttenuationExplosionByDistance()
    {
        if (null == _matchWidget)
        {
            return true;
        }
        // False only for the special poison barrel widget type; with no widget the explosion still
        // falls off with distance.
        return !(_matchWidget.WidgetType == EMutiPlayerWidgetType.WIDGET_TYPE_POISION_BARREL_SP);
    }

    public override void Died(DamageType damageType, bool bServerNotifyDied = false)
    {
        // The IsDied guard means the tip hiding and widget report happen only once, even if Died
        // is called again.
        if(IsDied())
        {
            return;
        }
        _needShowTip = false;

        if (ShowTip && FGlobalMiscData.Instance.IsFixPVP() && FHUD.IsLocalPlayerFriend(_widgetTeamNum) && FPlayerController.Instance.myHUD.pvpMainPanel != null)
        {
            FPlayerController.Instance.myHUD.pvpMainPanel.HideBarrelTip(GetInstanceID());
        }

        if (brokenEffect != null)
        {
            brokenEffect.SetActive(false);
        }

        // killer is read after the base call, which is where the report below expects it to be
        // set.
        base.Died(damageType, bServerNotifyDied);

        if (_matchWidget != null)
        {
            //归属击杀者
            if(killer != null && killer.controller != null && killer.controller.actionSender != null)
            {
                killer.controller.actionSender.SendDestroyWidget(_matchWidget.WidgetID);
            }
        }

        spawnPointTransform = null;
    }

    protected override void Update()
    {
        base.Update();

        //有路线毒桶位置发生变化
        if (spawnPointTransform != null)
        {
            if (spawnPointTransform.position != lastSpawnPointPosition)
            {
                this.transform.position = spawnPointTransform.position;
                lastSpawnPointPosition = spawnPointTransform.position;
            }
        }

        if (ShowTip && _needShowTip && Time.time > lastDisplayTime + displayTipInterval)
        {
            lastDisplayTime = Time.time;
            if (FGlobalMiscData.Instance.IsFixPVP() && FHUD.IsLocalPlayerFriend(_widgetTeamNum) && FPlayerController.Instance.myHUD.pvpMainPanel != null)
            {
                FPlayerController.Instance.myHUD.pvpMainPanel.ShowBarrelTip(GetInstanceID(), transform.position);
            }
        }
    }

    //重写毒桶爆炸，爆炸结果对拥有者的伤害减半
    protected override void MakeExplosionDamage(DamageType damageType, float damage, float explosionRadius, float explosionForce,
        float blownUpMoument, float moument, bool hitSameTeam = true, bool onlyHurtPlayer = false)
    {

        //PVP模式非本地角色不扣血
        if (FGlobalMiscData.Instance.IsPVPMode())
        {
            // In PVP the damage is worked out only on the machine whose killer is locally
            // controlled, unless the static flag is set.
            if(null != Killer && !Killer.IsLocallyControlled() && !FPVPManger.DISABLE_TRY_CONNECT_PVPSVR_TWICE)
            {
                return;
            }
        }

        float barrelPosY = this.transform.position.y;
        // With the barrel at y = 10 and the default offsets, the band runs from 7.6 to 12.5.
        float explosionMinHeight = barrelPosY + MinExplosionHeight;
        float explosionMaxHeight = barrelPosY + MaxExplosionHeight;

        List<FPawn> explosionObject = new List<FPawn>();
        Vector3 explosionPos = transform.position;

        if (onlyHurtPlayer)
        {
            if (FPlayerController.Instance != null &&
                FPlayerController.Instance.MyPawn.isDead == false)
            {
                float playerPosY = FPlayerController.Instance.gameObject.transform.position.y;
                if (playerPosY < explosionMaxHeight &&
                    playerPosY > explosionMinHeight)
                {
                    // Squared distance is compared with the squared radius, so no square root is
                    // needed. The height test on this path is strict, while the collider path
                    // below keeps values that lie exactly on a bound.
                    float sqrdist = (explosionPos - FPlayerController.Instance.transform.position).sqrMagnitude;
                    if (sqrdist <= explosionRadius * explosionRadius)
                    {
                        explosionObject.Add(FPlayerController.Instance.MyPawn);
                    }
                }
            }
        }
        else
        {

            Collider[] HitArray = Physics.OverlapSphere(explosionPos, explosionRadius);
            if (HitArray != null)
            {
                for (int i = 0; i < HitArray.Length; i++)
                {

                    float pawnPosY = HitArray[i].gameObject.transform.position.y;
                    if (pawnPosY > explosionMaxHeight ||
                        pawnPosY < explosionMinHeight)
                    {
                        continue;
                    }

                    // A collider may belong to a body part instead of the pawn, so the owner pawn
                    // is taken from FDamagePart.
                    FPawn pwan = HitArray[i].gameObject.GetComponent<FPawn>();
                    if (pwan == null)
                    {
                        FDamagePart part = HitArray[i].gameObject.GetComponent<FDamagePart>();
                        if (part != null)
                        {
                            pwan = part.GetOwnerPawn();
                        }
                    }

                    if (null == pwan)
                    {
                        continue;
                    }

                    //用毒桶killer以外的角色伤害来过滤，和计算爆炸伤害是两个逻辑层面的问题
                    if (pwan == killer)
                    {
                        //pvp模式下毒桶的爆炸，同样会导致自己受到伤害
                        if (FGlobalMiscData.Instance.IsPVPMode() && !explosionObject.Contains(pwan))
                        {
                            explosionObject.Add(pwan);
                            pwan.exploreDamageHitBodyType = PawnBodyType.PAWN_BODY_CHEST;
                            pwan.exploreDamageHitPosition = HitArray[i].ClosestPointOnBounds(explosionPos);
                        }
                    }
                    else if(pwan != null && !pwan.isDead && pwan != this && !FPawn.IsSameTeam(killer, pwan))
                    {
                        //pvp模式下不用考虑同队玩家
                        if(!hitSameTeam && FPawn.IsSameTeam(this, pwan))
                        {
                            continue;
                        }

                        // A pawn with several colliders is added once; the first collider found
                        // supplies its hit position.
                        if (!explosionObject.Contains(pwan))
                        {
                            explosionObject.Add(pwan);
                            pwan.exploreDamageHitBodyType = PawnBodyType.PAWN_BODY_CHEST;
                            pwan.exploreDamageHitPosition = HitArray[i].ClosestPointOnBounds(explosionPos);
                        }
                    }
                }
            }
        }

        FPawn pw = null;
        if (explosionObject.Count > 0)
        {
            List<CSMatchSkillResultData> resultList = new List<CSMatchSkillResultData>();
            for (int i = 0; i < explosionObject.Count; ++i)
            {
                pw = explosionObject[i];

                if (pw != null && pw != this)
                {
                    // Other barrels are never damaged by this explosion.
                    if (pw is FBarrelPawn)
                    {
                        continue;
                    }

                    //先不计算不同部位伤害加成等，毒桶爆炸直接伤害
                    int finalDamage = pw.GetFinalDamage((int)damage, damageType);

                    if (FGlobalMiscData.Instance.IsPVPMode())
                    {
                        if(killer == pw)
                        {
                            finalDamage = finalDamage / 2;
                        }
                        //被威胁的角色同队，不受伤害
                        else if (FPawn.IsSameTeam(killer, pw))
                        {
                            continue;
                        }
                    }
                    else
                    {
                        if (FPawn.IsSameTeam(this.killer, pw))
                        {
                            continue;
                        }
                    }

                    // Upward lift plus the outward direction, scaled. With blownUpMoument 2,
                    // direction (1,0,0) and moument 3, the force is (3,6,0).
                    Vector3 impactForce = (Vector3.up * blownUpMoument + Vector3.Normalize(pw.gameObject.transform.position - transform.position)) * moument;
                    pw.isHeadShoot = false;

                    // Death state and health are read before TakeDamage so the report describes
                    // the target as it was before the blast.
                    bool wasDead = pw.isDead;
                    int healthBeforeHit = pw.Health;
                    pw.ExploeDamageTextType = DamageNumberType.TEXT_COMMSHOT;
                    int REAL_DAMAGE = pw.TakeDamage((int)damage,killer, Vector3.zero,impactForce, damageType);
                    if(this is FBarrelPawn)
                    {
                        if(FGameManager.Instance != null && FGameManager.Instance.DesertStar != null)
                        {
                            if (pw.isDead)
                            {
                                FGameManager.Instance.DesertStar.OnBarrelKillPawn();
                            }
                            FGameManager.Instance.DesertStar.OnBarrelMakeDamage(REAL_DAMAGE);
                        }
                    }

                    // send to skill list
                    CSMatchSkillResultData oneData = new CSMatchSkillResultData();
                    oneData.iTargetId = pw.GetID();
                    // A target that was already dead is reported with zero damage.
                    oneData.iDamage = 0;
                    {
                        if(wasDead)
                        {
                            oneData.iDamage = 0;
                        }
                        else
                        {
                            oneData.iDamage = finalDamage;
                        }
                        if (FGlobalMiscData.Instance.IsStandalonePVEMode())
                        {
                            // With healthBeforeHit 30 and 40 reported damage, the target counts as
                            // killed on the prediction path.
                            oneData.bKilled = pw.isDead ? (byte)1 : (byte)0;
                        }
                        else
                        {
                            // Outside standalone PVE a kill is predicted from damage against
                            // health before the hit.
                            oneData.bKilled = (!wasDead && oneData.iDamage >= healthBeforeHit) ? (byte)1 : (byte)0;
                        }

                        Utility.ToProtoPos(oneData.stPosition, pw.exploreDamageHitPosition);
                        resultList.Add(oneData);
                    }
                }
            }

            if (killer != null && killer.controller != null && killer.controller.actionSender != null)
            {
                // The results go out only when the killer has an action sender, so an award-level
                // barrel with no sender reports nothing here.
                killer.controller.actionSender.SendSkillResult((int)GetPawnExploreSkillResult(),
                            damageType, resultList, transform.position, 1);
            }

            if(killer != null)
            {
                // The same result list goes to one statistics handler, chosen by what kind of pawn
                // the killer is.
                if (killer.IsPlayerControlledPawn())
                {
                    FGameManager.Instance.DesertStar.OnPlayerMakeSkillDmg(false, false, resultList);
                }
                else if (killer.IsBot() || killer.IsSimController())
                {
                    FGameManager.Instance.DesertStar.OnMonsterMakeSkillDmg(resultList, IsBoss());
                }
                else if (killer.IsHireFriendLans())
                {
                    FGameManager.Instance.DesertStar.OnFriendMakeSkillDmg(resultList);
                }
            }

        }
    }
}
