/*
 * Implements a charge-and-release weapon on top of the shotgun base. While the charge button is
 * held, Update adds one charge every timePerCharge seconds, up to a cap and never past the loaded
 * ammo. On release it spawns a single explosive projectile whose damage scales with the charge
 * count. weaponStateMask holds the shared state: OnWeaponChargeBegin sets statePreFire,
 * OnWeaponChargeEnd sets statePostFire and launches, and OnWeaponChargeLeave resets to stateNone;
 * every change is sent through the action sender, and remote changes arrive in
 * OnWeaponStateChange. After a launch, a cooldown (isInAfterShaking) ignores button input, and for
 * player weapons the charge button UI is built only once the HUD exists.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FWeaponCSXS : FWeapon_ShotGun
{
    public Transform tranExplosionChargeBullet; //下挂子弹特效 
    public Transform tranExplosionBullet; //下挂子弹特效 

    public string chargeAudioSourcePath; //蓄力的时候需要持续播放的音效
    protected List<FUIWeaponChargeBtn> chargeBtnFreeMoveMode = new List<FUIWeaponChargeBtn>(); //自由走位的充能按钮

    protected FUIWeaponChargeBtn curChargeBtn; //当前的充能按钮                                               
    protected AudioClip chargeSoundClip; //蓄力音效
    protected AudioClip shotChargeSoundClip; //释放子弹音效

    public GameObject chargeEffectObPrefab; //蓄力特效
    float chargeBulletPVPImpactHeadFactor = 0.0f; //pvp狂暴榴弹(爆头的伤害Factor)
    float chargeBulletPVEImpactHeadFactor = 0.0f; //pve狂暴榴弹(爆头的伤害Factor)

    float chargeBulletPVEExplosionDamageFactor = 0.0f; //pve 狂暴榴弹爆炸Factor
    float chargeBulletPVECritFactor = 0.0f; //pve 狂暴榴弹暴击Factor
    float chargeBulletPVPCritFactor = 0.0f; //pvp 狂暴榴弹暴击Factor
    float bulletExplodeAttenuation = 0.0f; //爆炸衰减伤害系数
    float bulletExplodeAttenuationRadius = 0.0f; //爆炸衰减开始半径

    /// <summary>
    /// Defaults only; InitWeaponAttr overwrites this and the related counts, times, speeds and
    /// damages from the special-param table when a record exists.
    /// </summary>
    private int iMaxFixMoveChargrBulletNum = 5; //固定走位方式下的最大充能子弹数量
    private int iMaxFreeMoveChargrBulletNum = 5; //可自由走位方式下的最大充能子弹数量	

    private float timeFixMovePerCharge = 0.25f; //固定走位方式下每颗子弹充能花费时间
    private float timeFreeMovePerCharge = 0.25f; //可自由走位方式下每颗子弹充能花费时间

    float chargeBulletExlosionRadius = 2.5f; //充能子弹的爆炸半径

    /// <summary>
    /// Also reset at every charge increment, so it really marks the start of the current charge
    /// interval rather than the whole hold.
    /// </summary>
    private float chargeStartTime; //充能开始时间
    private float chargeBulletLaunchTime; //充能子弹发射时间

    private float chargeBulletPVPSpeed = 20.0f; //充能子弹pvp飞行速度
    private float chargeBulletPVESpeed = 20.0f; //充能子弹pve飞行速度

    float chargeBullePVPtImpactDamage = 100.0f; //充能子弹pvp碰撞伤害
    float chargeBulletPVPExplosionDamage = 100.0f; //充能子弹pvp爆炸伤害

    /// <summary>
    /// Used as the camera pitch punch when the projectile is launched by a player weapon.
    /// </summary>
    private float launchKickback = -1f; //发射反作用力

    /// <summary>
    /// Number of charges gathered in the current hold; reset to 0 whenever charging is left or the
    /// projectile is launched.
    /// </summary>
    private int iCurChargeBulletNum = 0; //当前充能子弹子弹数量

    /// <summary>
    /// Cooldown length in seconds after a launch, during which OnUIWeaponCallBack returns early.
    /// </summary>
    float afterShakingTime = 2.0f;

    private bool btnChargePressed = false; //充能按钮是否处于按下状态
    private bool canLaunchChargetBullet = false; //是否可以发射充能子弹
    /// <summary>
    /// Copied from the free-move or fixed-move value in InitWeaponAttr, according to the mode
    /// active at that time.
    /// </summary>
    private float timePerCharge = 0.0f; //每颗子弹充能时间
    private int iMaxChargrBulletNum = 0; //最大充能子弹数量

    private AudioSource chargeAudioSource = null; //蓄力持续音效播放组件
    private GameObject chargeEffectOb = null; //充能特效物体

    bool isInAfterShaking = false;
    float beginShakingTime = 0f;

    /// <summary>
    /// Passed to the projectile as MaxEffectPawnNum.
    /// </summary>
    int effectPawnNum = 5;

    float maxPveDamageFactor = 3f; //伤害最大上限系数

    /// <summary>
    /// Local charge state; also compared against statePreFire to decide whether a release launches
    /// or cancels.
    /// </summary>
    protocol.EWeaponStateMask weaponStateMask = protocol.EWeaponStateMask.stateNone;

    //-----------------------------------------------------------------------------------------------
    //初始化
    protected override void Awake()
    {
        base.Awake();

        // FindChild returns null when no child matches, which leads to the fallback branch that
        // builds a new sound object under the weapon.
        Transform tfChargeAudioSourceOb = this.transform.FindChild(chargeAudioSourcePath);
        if(tfChargeAudioSourceOb != null)
        {
            chargeAudioSource = tfChargeAudioSourceOb.gameObject.GetComponent<AudioSource>();
            if (chargeAudioSource == null)
            {
                // The source is fetched again after AddComponent so that chargeAudioSource points
                // at the component just added.
                tfChargeAudioSourceOb.gameObject.AddComponent<AudioSource>();
                chargeAudioSource = tfChargeAudioSourceOb.gameObject.GetComponent<AudioSource>();
            }

            // Looping keeps the charge sound going for the whole hold until StopChargeSound is
            // called.
            chargeAudioSource.loop = true;
            chargeAudioSource.clip = chargeSoundClip;
        } 
        else
        {
            // No clip is set here; InitWeaponSound assigns the charge clip later when it loads.
            GameObject soundObject = new GameObject();
            if (soundObject)
            {
                soundObject.AddComponent<AudioSource>();
                soundObject.transform.parent = this.transform;

                chargeAudioSource = soundObject.GetComponent<AudioSource>();
                chargeAudioSource.loop = true;
            }
        }
    }

    /** 初始化武器属性 */
    public override void InitWeaponAttr(tdrStruct.ResWeaponType info, int level = 0, WeaponDetail_TssSdt detail = null)
    {
        base.InitWeaponAttr(info, level, detail);
        if (info.stBindEquip != null && !string.IsNullOrEmpty(info.stBindEquip.szBindProjectile))
        {
            // When the bind projectile loads, it replaces the serialized tranExplosionChargeBullet
            // used by DoLaunchChargeBullet.
            GameObject projectile = FPoolUtils.LoadPrefab(info.stBindEquip.szBindProjectile, EPoolType.Projectile);
            if (projectile != null)
            {
                tranExplosionChargeBullet = projectile.transform;
            }
        }
        
        if (info.stBindEquip != null && !string.IsNullOrEmpty(info.stBindEquip.szBindEffect))
        {
            GameObject fxObj = FPoolUtils.LoadPrefab(info.stBindEquip.szBindEffect, EPoolType.Projectile);
            if (fxObj != null)
            {
                chargeEffectObPrefab = fxObj;
            }
        }

        // Param slots: 0 and 1 are the fixed and free charge caps, while 2 and 3 are the free and
        // fixed per-charge times, in the opposite order. Slots 4 to 19 hold speeds, damages, crit
        // and head factors, radius, attenuation, kickback, cooldown, the pawn count and the PVE
        // damage cap factor.
        tdrStruct.ResWeaponSpecialParam cfg = FTableMgr.Instance.resWeaponSpecialParamCfg.FindRecord(info.iWeaponResId);
        if (cfg != null)
        {
            iMaxFixMoveChargrBulletNum = Mathf.RoundToInt(cfg.Params[0]);
            iMaxFreeMoveChargrBulletNum = Mathf.RoundToInt(cfg.Params[1]);
            timeFreeMovePerCharge = cfg.Params[2];
            timeFixMovePerCharge = cfg.Params[3];

            chargeBulletPVPSpeed = cfg.Params[4];
            chargeBulletPVESpeed = cfg.Params[5];

            chargeBullePVPtImpactDamage = cfg.Params[6];
            chargeBulletPVPImpactHeadFactor = cfg.Params[7];
            chargeBulletPVEImpactHeadFactor = cfg.Params[8];

            chargeBulletPVEExplosionDamageFactor = cfg.Params[9];
            chargeBulletPVPExplosionDamage = cfg.Params[10];
            chargeBulletPVECritFactor = cfg.Params[11];
            chargeBulletPVPCritFactor = cfg.Params[12];

            chargeBulletExlosionRadius = cfg.Params[13];

            bulletExplodeAttenuation = cfg.Params[14];
            bulletExplodeAttenuationRadius = cfg.Params[15];

            launchKickback = cfg.Params[16];
            afterShakingTime = cfg.Params[17];

            effectPawnNum = Mathf.RoundToInt(cfg.Params[18]);
            maxPveDamageFactor = cfg.Params[19];
        }

        // The mode is read once here, so the cap and interval stay fixed for this weapon until
        // InitWeaponAttr runs again.
        if(FGlobalMiscData.Instance.isFreeMoveMode)
        {
            timePerCharge = timeFreeMovePerCharge;
            iMaxChargrBulletNum = iMaxFreeMoveChargrBulletNum;
        }
        else
        {
            timePerCharge = timeFixMovePerCharge;
            iMaxChargrBulletNum = iMaxFixMoveChargrBulletNum;
        }

        // Only player weapons create the charge button; the coroutine waits for the HUD to exist.
        if (bBotOwnnedWeapon == false)
        {
            StartCoroutine(WaitForLoadChargeBtn());
        }
    }

    /** 初始化武器 */
    public override void InitWeapon(FPawn weaponOwner, bool bBotWeapon, string attachmentPath, bool bSkillWeapon)
    {
        base.InitWeapon(weaponOwner, bBotWeapon, attachmentPath, bSkillWeapon);

        // Bots get no charge effect object unless this is a simulated weapon, so PlayChargeEffect
        // and StopChargeEffect do nothing for them.
        if (bBotOwnnedWeapon == false || IsSimpulateWeapon())
        {
            chargeEffectOb = UnityEngine.Object.Instantiate(chargeEffectObPrefab);
        }
    }
    
    //加载蓄力音效和释放音效
    protected override void InitWeaponSound(tdrStruct.ResWeaponSound soundCfg)
    {
        base.InitWeaponSound(soundCfg);

        if(soundCfg == null)
        {
            return;
        }

        AudioClip audioClip = null;
        // The close-ammo sound becomes the looping charge clip and the open-ammo sound becomes the
        // launch one-shot. Each asset is read right after Load returns, and a failed load leaves
        // the earlier clip in place.
        string closeAmmoSoundPath = soundCfg.szSoundCloseAmming;
        FLoadReq req = FResourceMgr.CreateLoadReq(closeAmmoSoundPath, ELoadResType.Default);
        FResourceMgr.Instance.Load(req);
        if (req != null && req.asset != null)
        {
            audioClip = req.asset as AudioClip;
            if (audioClip != null)
            {
                chargeSoundClip = audioClip;
                chargeAudioSource.clip = chargeSoundClip;
            }
        }

        string openAmmoSoundPath = soundCfg.szSoundOpenAmming;
        req = FResourceMgr.CreateLoadReq(openAmmoSoundPath, ELoadResType.Default);
        FResourceMgr.Instance.Load(req);
        if (req != null && req.asset != null)
        {
            audioClip = req.asset as AudioClip;
            if (audioClip != null)
            {
                shotChargeSoundClip = audioClip;
            }
        }
    }

    public override void AttachEvent()
    {
        base.AttachEvent();
        // Subscribes to PlayerStateChangeCmpOk so that OnFireEvent can start or cancel a
        // fixed-move charge once a stance change completes.
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.PlayerStateChangeCmpOk);
    }

    public override void DetachEvent()
    {
        base.DetachEvent();
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.PlayerStateChangeCmpOk);
    }

    //-----------------------------------------------------------------------------------------------
    public override bool StopFire(bool wantFire = false)
    {
        // Any stop of fire clears the held flag and cancels an ongoing charge before the base
        // handles the stop.
        btnChargePressed = false;
        OnWeaponChargeBreak();

        return base.StopFire(wantFire);
    }

    /** UI按钮事件回调 */
    public override void OnUIWeaponCallBack(bool bPressed)
    {
        // The pressed state is stored before the early returns, so a later stance-change event
        // still sees whether the button is held during cooldown or reload.
        btnChargePressed = bPressed;

        if (isInAfterShaking || reloading)
        {
            return;
        }

        if (weaponManager != null)
        {
            // A dead owner or an active skill cancels the charge instead of starting or launching.
            if ((weaponManager.OwnerPawn && weaponManager.OwnerPawn.isDead) || weaponManager.IsInSkillState())
            {
                OnWeaponChargeBreak();
                return;
            }
        }

        //开火键状态Pressed == false
        if(btnChargePressed == false)
        {
            // Release launches only when charging is active and at least one charge has
            // accumulated. For example, a release 0.1 s into a 0.25 s interval has 0 charges and
            // only cancels.
            if (weaponStateMask == protocol.EWeaponStateMask.statePreFire && iCurChargeBulletNum > 0)
            {
                OnWeaponChargeEnd();
            }
            else
            {
                OnWeaponChargeBreak();
            }

            return;
        }

        // Pressing the charge button stops any bomb operation on the player controller before
        // charging.
        if (playerController)
        {
            playerController.StopBombOpreation();
        }

        if(FGlobalMiscData.Instance.isFreeMoveMode)
        {
            OnFreeMoveOpType();
        }
        else
        {
            OnCommonOpType();
        }
    }

    private void OnCommonOpType()
    {
        if (playerController == null)
        {
            return;
        }

        if (playerController.IsBunkerMoving)
        {
            playerController.CheckWeaponHand(playerController.GetNowBunker());
        }

        bool bMov = false;
        bMov = playerController.IsMoving();
        // Outside PVP, movement is ignored, so only crouching forces the stand request there.
        if (!FGlobalMiscData.Instance.IsPVPMode())
        {
            bMov = false;
        }
        if (playerController.IsCrouchState() || bMov)
        {
            // Instead of charging now, a switch to standing is requested. The charge then starts
            // in OnFixMovePlayerStateChanged when PlayerStateChangeCmpOk arrives and the button is
            // still held.
            FGameRoot.rootEventDispatcher.FireSynchorEvent(GameLogicEventDefs.PLAYER_CHANGE_STATE_EVENT, new PlayerChangeStateEvent(FPlayerController.EPlayerState.PlayerState_Standing), null);
        }
        else if (playerController.IsStand())
        {
            OnWeaponChargeBegin();
        }
    }

    private void OnFreeMoveOpType()
    {
        // In free-move mode, a forward spring-up is ended and the stand animation is replayed
        // before charging, so charging never waits for a stance event.
        if(playerController.InForwardSpringUp())
        {
            playerController.SetForwardSpringUp(false);
            if(playerController.IsStand() || playerController.IsStanding())
            {
                playerController.DoCharacterAnimationStand(playerController.MoveBehavior != MoveState.Non);
            }
        }

        OnWeaponChargeBegin();
    }

    //武器处于充能状态
    private void OnWeaponInCharging()
    {
        if(weaponStateMask != protocol.EWeaponStateMask.statePreFire)
        {
            return;
        }

        // The cap is the smaller of iMaxChargrBulletNum and curAmmoInCharge. With a cap of 5 and 3
        // rounds loaded, charging stops at 3.
        if(iCurChargeBulletNum >= iMaxChargrBulletNum || iCurChargeBulletNum >= curAmmoInCharge)
        {
            return;
        }

        float timeDistance = Time.time - chargeStartTime;
        // The strict comparison and the reset of chargeStartTime on each step mean one charge per
        // interval. With 0.25 s and a start at t = 10.0, a frame at 10.26 gives charge 1 and the
        // next interval counts from 10.26.
        if(timeDistance > timePerCharge)
        {
            chargeStartTime = Time.time;
            iCurChargeBulletNum++;
            OnChargeTimeDesertStarProcess(iCurChargeBulletNum,Time.time);

            UpdateChargeBulletShow();

            // The loop sound stops as soon as the cap is reached, while the state stays
            // statePreFire until release.
            if (iCurChargeBulletNum >= iMaxChargrBulletNum || iCurChargeBulletNum >= curAmmoInCharge)
            {
                StopChargeSound();
            }
        }
    }

    //发射充能状态
    private void OnWeaponChargeBegin()
    {
        weaponStateMask = protocol.EWeaponStateMask.statePreFire;
        // Sends statePreFire with the current aim position; OnWeaponStateChange handles it on the
        // receiving side.
        SendChargeState(weaponStateMask);

        chargeStartTime = Time.time;
        // Reports a count of 0 at the start time so that the external listener can track the new
        // hold.
        OnChargeTimeDesertStarProcess(0, chargeStartTime);

        PlayChargeSound();
        PlayChargeEffect();
    }

    private void OnWeaponChargeEnd()
    {
        weaponStateMask = protocol.EWeaponStateMask.statePostFire;
        // The launch flag is set just before LaunchChargeBullet, which refuses to fire without it.
        canLaunchChargetBullet = true;

        LaunchChargeBullet();

        // The cooldown starts after the launch attempt.
        OnWeaponChargeAfterShaking();
    }

    //充能失败
    private void OnWeaponChargeBreak()
    {      
        OnWeaponChargeLeave();
    }

    //退出充能状态
    private void OnWeaponChargeLeave()
    {
        // The stateNone message is sent only on a real transition, so repeated cancels while idle
        // send nothing.
        if(weaponStateMask != protocol.EWeaponStateMask.stateNone)
        {
            SendChargeState(protocol.EWeaponStateMask.stateNone);
        }

        weaponStateMask = protocol.EWeaponStateMask.stateNone;
        iCurChargeBulletNum = 0;
        canLaunchChargetBullet = false;

        StopChargeSound();
        StopChargeEffect();
        // Runs after iCurChargeBulletNum is reset, so the button shows a count of 0.
        ClearChargeBulletShow();

        // The slider stays visible at value 0 here, because iCurChargeBulletNum is already 0.
        UpdateChargeProgressBarShow(true,iCurChargeBulletNum / (float)iMaxChargrBulletNum);
    }

    private void OnWeaponChargeAfterShaking()
    {
        isInAfterShaking = true;
        beginShakingTime = Time.time;

        if(curChargeBtn)
        {
            // Shows the full cooldown on the button at launch; UpdateAfterShakeTime then counts it
            // down every frame.
            curChargeBtn.UpdateChargeCDShow(afterShakingTime, afterShakingTime);
        }
    }

    /** 更新发射后摇时间 */
    private void UpdateAfterShakeTime()
    {
        if(!isInAfterShaking)
        {
            return;
        }

        // With afterShakingTime 2 and a start at t = 5.0, a frame at 6.5 shows 0.5 s left. After t
        // = 7.0 the flag clears and input is accepted again.
        if (Time.time - beginShakingTime > afterShakingTime)
        {
            isInAfterShaking = false;
            if (curChargeBtn)
            {
                curChargeBtn.UpdateChargeCDShow(afterShakingTime, afterShakingTime);
            }
        }
        else
        {
            if (curChargeBtn)
            {
                curChargeBtn.UpdateChargeCDShow(afterShakingTime, afterShakingTime - (Time.time - beginShakingTime));
            }
        }
    }

    private void SendChargeState(protocol.EWeaponStateMask weaponState)
    {
        // The message carries weaponResId, the state as an int and the aim point, or Vector3.zero
        // when there is no player controller.
        if (controller != null && controller.actionSender != null)
        {
            Vector3 aimPos = Vector3.zero;
            if (playerController)
            {
                aimPos = playerController.GetAimPositon();
            }

            controller.actionSender.SendWeaponStateChange(weaponResId, (int)weaponState, aimPos);
        }
    }

    private void LaunchChargeBullet()
    {
        if (!canLaunchChargetBullet)
        {
            return;
        }    
        
        // Zero charges or an active reload cancel the launch with no ammo spent and no messages
        // sent.
        if(iCurChargeBulletNum <= 0 || reloading)
        {
            return;
        }

        chargeBulletLaunchTime = Time.time;

        // Each charge uses one round from the loaded ammo, so 3 charges take 3 rounds for the
        // single projectile.
        curAmmoInCharge -= iCurChargeBulletNum;
        OnFireAmmo();
        
        Vector3 aimPos = Vector3.zero;
        if (playerController)
        {
            aimPos = playerController.GetAimPositon();
        }
        // Sends statePostFire before the local spawn; OnWeaponChargeLeave then follows with
        // stateNone.
        SendChargeState(protocol.EWeaponStateMask.statePostFire);

        PlayLaunchChargeBulletSound();
        // The launch must come before OnWeaponChargeLeave, which zeroes iCurChargeBulletNum.
        DoLaunchChargeBullet(iCurChargeBulletNum, aimPos);
        OnWeaponChargeLeave();
    }

    private void DoLaunchChargeBullet(int chargeNum, Vector3 landPos)
    {
        OnChargeNumDesertStarProcess(chargeNum);

        // Set the punch angle - this changes the camera's pitch
        if(cameraController && bBotOwnnedWeapon == false)
        {
            Vector3 punchAngle = new Vector3(launchKickback, 0.0f, 0.0f);
            cameraController.SetPunchAngle(punchAngle);

            if(playerController)
            {
                playerController.DoCharacterAnimationShot(false);

                Invoke("DoCloseLaunchAnimation", 0.2f);
            }
        }

        Vector3 gunShotPos = fireSocket.position;
        // fire rocket
        var rocketClone = FPoolUtils.Spawn(tranExplosionChargeBullet.gameObject, gunShotPos, Quaternion.identity, EPoolType.Projectile);
        if (rocketClone == null)
        {
            return;
        }
        rocketClone.transform.LookAt(landPos);

        FProjectile_Arrow rocketExplode = rocketClone.GetComponent<FProjectile_Arrow>();
        if (rocketExplode == null)
        {
            return;
        }
        if (FGlobalMiscData.Instance.IsPVPMode())
        {
            rocketExplode.SetVisionDisorder(true);
        }
        else
        {
            rocketExplode.SetVisionDisorder(false);
        }
        rocketExplode.IsHowitzerProjectile = true;
        rocketExplode.skillId = weaponResId;
        rocketExplode.MaxEffectPawnNum = effectPawnNum;
        rocketExplode.ExploeDamageTextType = DamageNumberType.TEXT_PARALLEL_T2;

        rocketExplode.explosionRadius = chargeBulletExlosionRadius;
        // The external listener receives the radius floored to an int, so 2.5 becomes 2.
        OnChargeExplosionRange(Mathf.FloorToInt(chargeBulletExlosionRadius));

        // The charge count travels to the projectile as RepeatNum as well as scaling the damage
        // below.
        rocketExplode.RepeatNum = chargeNum;
        rocketExplode.impactHeadAddFactor = FGlobalMiscData.Instance.IsPVPMode() ? chargeBulletPVPImpactHeadFactor : chargeBulletPVEImpactHeadFactor;

        bool isCritShoting = IsCritShot();
        rocketExplode.isCritImpact = isCritShoting;

        float damageReferValue = 0.0f;
        if (FGlobalMiscData.Instance.IsPVPMode())
        {
            // PVP uses flat table values. With impact 100 and a crit factor 0.5, a crit gives 150.
            // The explosion is 100 per charge, so 3 charges give 300, or 450 on a crit, floored.
            rocketExplode.impactDamage = isCritShoting ? chargeBullePVPtImpactDamage * (1.0f + chargeBulletPVPCritFactor) : chargeBullePVPtImpactDamage;
            damageReferValue = chargeBulletPVPExplosionDamage * chargeNum;
            rocketExplode.damage = Mathf.FloorToInt(isCritShoting ?  damageReferValue * (1.0f + chargeBulletPVPCritFactor) : damageReferValue);
        }
        else
        {
            // PVE scales from the weapon's damage times bulletNumPerShot. With damage 10, 6
            // pellets, 2 charges and an explosion factor 1.5, the explosion is 180, or 270 on a
            // crit factor 0.5.
            rocketExplode.impactDamage = isCritShoting ? damage * bulletNumPerShot * (1.0f + chargeBulletPVECritFactor) : damage * bulletNumPerShot;
            damageReferValue = damage * bulletNumPerShot * chargeNum * chargeBulletPVEExplosionDamageFactor;
            damageReferValue = Mathf.FloorToInt(isCritShoting ? damageReferValue * (1.0f + chargeBulletPVECritFactor) : damageReferValue);
            // The PVE explosion is capped at damageBaseValue × bulletNumPerShot × chargeNum ×
            // maxPveDamageFactor. With a base of 10 and a factor of 3, the example cap is 360, so
            // 270 stays.
            rocketExplode.damage = Mathf.FloorToInt(Mathf.Min(damageReferValue, damageBaseValue * bulletNumPerShot * chargeNum * maxPveDamageFactor));
        }

        if(isCritShoting)
        {
            rocketExplode.exploeDamageTextScale = 1.2f;
        }
        else
        {
            rocketExplode.exploeDamageTextScale = 1.0f;
        }

        // Position-based falloff applies only in PVE and only for a non-negative attenuation
        // radius; otherwise falloff is turned off.
        if(bulletExplodeAttenuationRadius >= 0.0f && !FGlobalMiscData.Instance.IsPVPMode())
        {
            rocketExplode.AttenuationRadius = bulletExplodeAttenuationRadius;
            rocketExplode.MaxAttenuation = bulletExplodeAttenuation;
            rocketExplode.AttenuationType = tdrStruct.SkillAttenuationType.attenuType_Position;
        }
        else
        {
            rocketExplode.AttenuationType = tdrStruct.SkillAttenuationType.attenuType_None;
        }
        
        if (weaponManager)
        {
            rocketExplode.ownerPawn = weaponManager.OwnerPawn;
        }
        Rigidbody rocketCloneRigidbody = rocketClone.rigidbody;
        if(rocketCloneRigidbody)
        {
            // With gravity off, the projectile flies straight from the socket toward the aim point
            // at the mode's speed.
            rocketCloneRigidbody.useGravity = false;
            if (FGlobalMiscData.Instance.IsPVPMode())
            {
                rocketCloneRigidbody.velocity = chargeBulletPVPSpeed * (landPos - gunShotPos).normalized;
            }
            else
            {
                rocketCloneRigidbody.velocity = chargeBulletPVESpeed * (landPos - gunShotPos).normalized;
            }
        }
    }

    private void DoCloseLaunchAnimation()
    {
        if (playerController)
        {
            playerController.DoCharacterAnimationShot(true);
        }
    }
    
    /** 武器充能状态变更 */
    public override void OnWeaponStateChange(protocol.EWeaponStateMask stateMask,Vector3 targetPos)
    {
        // Handles state received from the network. stateNone is checked first, then statePreFire,
        // which only shows the effect, then statePostFire.
        if ((stateMask & protocol.EWeaponStateMask.stateNone)!= 0)
        {
            weaponStateMask = protocol.EWeaponStateMask.stateNone;
            OnWeaponChargeLeave();
        }
        else if ((stateMask & protocol.EWeaponStateMask.statePreFire) != 0)
        {
            weaponStateMask = protocol.EWeaponStateMask.statePreFire;
            PlayChargeEffect();
        }
        else if ((stateMask & protocol.EWeaponStateMask.statePostFire) != 0)
        {
            // A remote launch spawns the projectile toward the sent target with a fixed charge
            // count of 1.
            DoLaunchChargeBullet(1, targetPos);
        }
    }

    private bool HasChargeBullet()
    {
        if (iCurChargeBulletNum >= 1)
        {
            return true;
        }
        return false;
    }

    public override bool ShotTheTarget()
    {
        if (!base.ShotTheTarget())
        {
            return false;
        }

        return true;
    }

    //固定走位方式下玩家状态改变
    protected void OnFixMovePlayerStateChanged()
    {
        if (playerController == null)
        {
            return;
        }

        // Called when a stance change completes in fixed-move mode. Charging starts only if the
        // player now stands and still holds the button; any other outcome cancels.
        if(playerController.IsStand() && btnChargePressed)
        {
            OnWeaponChargeBegin();
        }
        else
        {
            OnWeaponChargeBreak();
        }   
    }

    protected override void Update()
    {
        // Charging and the cooldown advance before the base update in every frame.
        OnWeaponInCharging();
        UpdateAfterShakeTime();

        base.Update();
    }

    public override bool OnFireEvent(uint key, object param1, object param2)
    {
        base.OnFireEvent(key, param1, param2);

        // The base has already handled the event; a disabled weapon then reports false and ignores
        // the stance change.
        if (!enabled)
        {
            return false;
        }

        switch (key)
        {
            case FEventDefine.PlayerStateChangeCmpOk:
            OnFixMovePlayerStateChanged();
            break;
        }

        return true;
    }    

    /** 装备武器 */
    public override void OnEquipWeapon()
    {
        base.OnEquipWeapon();

        // In free-move mode the active button is picked from the list by operate ID, which is the
        // index of its container in OnLoadFreemoveChargeBtnRes.
        if(FGlobalMiscData.Instance.isFreeMoveMode && FGlobalMiscData.Instance.CurOperateID < chargeBtnFreeMoveMode.Count)
        {
            curChargeBtn = chargeBtnFreeMoveMode[FGlobalMiscData.Instance.CurOperateID];
        }

        if (curChargeBtn)
        {
            curChargeBtn.SetBtnVisible(true);
        }

        UpdateChargeProgressBarShow(true);
        // Runs after the slider is shown and leaves it at 0 with the charge state cleared.
        OnWeaponChargeLeave();
    }

    public override void OnPutdownWeapon()
    {
        base.OnPutdownWeapon();

        if(curChargeBtn)
        {
            curChargeBtn.SetBtnVisible(false);
        }

        // OnWeaponChargeLeave shows the slider at 0, so hiding it has to come after that call.
        OnWeaponChargeLeave();
        UpdateChargeProgressBarShow(false);
    }

    /** 重装 */
    public override bool Reload()
    {
        // Reloading cancels any charge in progress before the base reload starts.
        OnWeaponChargeBreak();
        return base.Reload();
    }

    protected void PlayChargeEffect()
    {
        if(chargeEffectOb == null)
        {
            return;
        }

        // The effect is reparented to the fire socket with zeroed local transform each time, so it
        // follows the socket.
        if(fireSocket)
        {
            chargeEffectOb.transform.parent = fireSocket.transform;
            chargeEffectOb.transform.localPosition = Vector3.zero;
            chargeEffectOb.transform.localEulerAngles = Vector3.zero;
        }
        
        chargeEffectOb.gameObject.SetActive(true);
    }
    
    protected void StopChargeEffect()
    {
        if (chargeEffectOb == null)
        {
            return;
        }

        chargeEffectOb.gameObject.SetActive(false);
    }

    protected void PlayChargeSound()
    {
        // Not restarted when already playing, so a repeated begin keeps the loop running without a
        // jump back to its start.
        if (chargeAudioSource && chargeAudioSource.clip != null && !chargeAudioSource.isPlaying)
        {
            chargeAudioSource.Play();
        }
    }

    protected void StopChargeSound()
    {
        if (chargeAudioSource && chargeAudioSource.clip != null)
        {
            chargeAudioSource.Stop();
        }
    }

    protected void PlayLaunchChargeBulletSound()
    {
        if (shotChargeSoundClip)
        {
            // Stops whatever the weapon's main audio source is playing, then plays the launch clip
            // once.
            audio.Stop();
            audio.PlayOneShot(shotChargeSoundClip);
        }
    }

    IEnumerator WaitForLoadChargeBtn()
    {
        // Polls once per frame end until the whole HUD chain down to GameMainPanel exists.
        while (FPlayerController.Instance == null || FPlayerController.Instance.myHUD == null 
            || FPlayerController.Instance.myHUD.obleRoUIRoot == null || FPlayerController.Instance.myHUD.obleRoUIRoot.GameMainPanel == null)
        {
            yield return new WaitForEndOfFrame();
        }

        OnLoadChargeBtn();
        // Resets the charge state after the button exists, so the button and slider start at 0.
        OnWeaponChargeLeave();

        // The slider stays visible only if this weapon is the one currently held.
        if(weaponManager && weaponManager.currentWeapon && weaponManager.currentWeapon == this)
        {
            UpdateChargeProgressBarShow(true);
        }
        else
        {
            UpdateChargeProgressBarShow(false);
        }
    }

    void OnLoadFreemoveChargeBtnRes()
    {
        if (FPlayerController.Instance == null || FPlayerController.Instance.myHUD == null
            || FPlayerController.Instance.myHUD.obleRoUIRoot == null || FPlayerController.Instance.myHUD.obleRoUIRoot.GameMainPanel == null)
        {
            return;
        }

        // The list is cleared first, so calling this again does not add duplicate entries.
        chargeBtnFreeMoveMode.Clear();

        Transform mainPanel = FPlayerController.Instance.myHUD.obleRoUIRoot.GameMainPanel.transform;
        List<Transform> btnContainers = new List<Transform>();
        if (btnContainers == null)
        {
            return;
        }

        btnContainers.Add(mainPanel.FindChild("BattleCtrlPanel/Operatings/Operating1/BtnContainer"));
        btnContainers.Add(mainPanel.FindChild("BattleCtrlPanel/Operatings/Operating2/BtnContainer"));
        btnContainers.Add(mainPanel.FindChild("BattleCtrlPanel/Operatings/Operating3/BtnContainer"));

        //加载充能按钮
        string chargeBtnPath = FDefaultValues.Instance.GetString("DefaultChargeBtn");

        FLoadReq req = FResourceMgr.CreateLoadReq(chargeBtnPath, ELoadResType.Default);
        FResourceMgr.Instance.Load(req,false);
        if (req == null || req.asset == null || !(req.asset is GameObject))
        {
            return;
        }

        GameObject chargeBtn = req.asset as GameObject;

        GameObject obj = null;
        FUIWeaponChargeBtn reqChargeBtn = null;
        // One button is created per operating container, in order. Each instance is active only
        // when this is the current weapon, and it stays unparented if its container is missing.
        for (int i = 0; i < 3; i++)
        {
            if(i >= btnContainers.Count)
            {
                break;
            }

            obj = UnityEngine.Object.Instantiate(chargeBtn);
            if (obj)
            {
                if(weaponManager && weaponManager.currentWeapon && weaponManager.currentWeapon == this)
                {
                    obj.SetActive(true);
                }
                else
                {
                    obj.SetActive(false);
                }

                if (btnContainers[i] != null)
                {
                    obj.transform.parent = btnContainers[i].transform;
                }
                obj.transform.localPosition = Vector3.zero;
                obj.transform.localScale = new Vector3(1, 1, 1);

                reqChargeBtn = obj.GetComponent<FUIWeaponChargeBtn>();
                chargeBtnFreeMoveMode.Add(reqChargeBtn);

                // The button under the container matching the current operate ID becomes the
                // active one.
                if(FGlobalMiscData.Instance.CurOperateID == i)
                {
                    curChargeBtn = reqChargeBtn;
                }
            }
        }
    }

    void OnLoadFixModeChargeBtnRes()
    {
        if (FPlayerController.Instance == null || FPlayerController.Instance.myHUD == null
            || FPlayerController.Instance.myHUD.obleRoUIRoot == null || FPlayerController.Instance.myHUD.obleRoUIRoot.GameMainPanel == null)
        {
            return;
        }

        Transform mainPanel = FPlayerController.Instance.myHUD.obleRoUIRoot.GameMainPanel.transform;
        // Fixed-move mode uses a single button under this container; if the container is missing,
        // no button is created.
        Transform btnContainer = mainPanel.FindChild("BtnRightDown/BtnContainer");
        if (btnContainer == null)
        {
            return;
        }

        string chargeBtnPath = FDefaultValues.Instance.GetString("DefaultChargeBtn");
        
        FLoadReq req = FResourceMgr.CreateLoadReq(chargeBtnPath, ELoadResType.Default);
        FResourceMgr.Instance.Load(req, false);
        if (req == null || req.asset == null || !(req.asset is GameObject))
        {
            return;
        }

        GameObject chargeBtn = req.asset as GameObject;

        GameObject obj = UnityEngine.Object.Instantiate(chargeBtn);
        if (obj)
        {
            if (weaponManager && weaponManager.currentWeapon && weaponManager.currentWeapon == this)
            {
                obj.SetActive(true);
            }
            else
            {
                obj.SetActive(false);
            }
            obj.transform.parent = btnContainer;
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localScale = new Vector3(1, 1, 1);

            curChargeBtn = obj.GetComponent<FUIWeaponChargeBtn>();
        }
    }

    void OnLoadChargeBtn()
    {
        if(FGlobalMiscData.Instance.isFreeMoveMode)
        {
            OnLoadFreemoveChargeBtnRes();
        }
        else
        {
            OnLoadFixModeChargeBtnRes();
        }
    }

    //更新充能子弹显示
    void UpdateChargeBulletShow()
    {
        // Needs a charge button to exist, even though it updates the HUD slider. For example, 2 of
        // 5 charges shows 0.4.
        if(curChargeBtn == null)
        {
            return;
        }
        
        if(myHUD == null || myHUD.obleRoUIRoot == null)
        {
            return;
        }

        UpdateChargeProgressBarShow(true,iCurChargeBulletNum / (float)iMaxChargrBulletNum);
    }

    void UpdateChargeBulletCDShow(float totalTime,float leftTime)
    {
        if(curChargeBtn == null)
        {
            return;
        }

        curChargeBtn.UpdateChargeCDShow(totalTime, leftTime);
    }

    void ClearChargeBulletShow()
    {
        if (curChargeBtn == null)
        {
            return;
        }
        // Called from OnWeaponChargeLeave after the reset, so it shows 0.
        curChargeBtn.UpdateChargeNumShow(iCurChargeBulletNum);
    }

    /** 更新显示充能条  */
    void UpdateChargeProgressBarShow(bool bShow, float value = 0.0f)
    {
        if (myHUD == null || myHUD.obleRoUIRoot == null)
        {
            return;
        }

        myHUD.obleRoUIRoot.SetChargeSliderShow(bShow);
        myHUD.obleRoUIRoot.SetChargeSliderValue(value);
    }

    void OnChargeNumDesertStarProcess(int chargeNum)
    {
        // The three DesertStar forwarders run only for player weapons and only when the game
        // manager and its DesertStar exist.
        if (FGameManager.Instance && FGameManager.Instance.DesertStar && bBotOwnnedWeapon == false)
        {
            FGameManager.Instance.DesertStar.OnWeaponXSChargeNumChanged(chargeNum);
        }
    }

    void OnChargeTimeDesertStarProcess(int chargeNum,float time)
    {
        if (FGameManager.Instance && FGameManager.Instance.DesertStar && bBotOwnnedWeapon == false)
        {
            FGameManager.Instance.DesertStar.OnWeaponXSChargeTimeChanged(chargeNum,time);
        }
    }

    /** 衰减之星显示爆炸范围 */
    void OnChargeExplosionRange(int radius)
    {
        if (FGameManager.Instance && FGameManager.Instance.DesertStar && bBotOwnnedWeapon == false)
        {
            FGameManager.Instance.DesertStar.OnWeaponXSChargeExplosionRange(radius);
        }
    }

    public override void SetWeaponVisible(bool bVisile)
    {
        base.SetWeaponVisible(bVisile);

        // Any visibility change, shown or hidden, cancels the current charge.
        OnWeaponChargeBreak();
    }

    public override void SetWeaponMeshRenderVisible(bool bVisible)
    {
        base.SetWeaponMeshRenderVisible(bVisible);

        OnWeaponChargeBreak();
    }

    protected override void OnDestroy()
    {        
        curChargeBtn = null;
        // Destroys the effect instance created in InitWeapon along with the weapon.
        UnityEngine.Object.Destroy(chargeEffectOb);

        base.OnDestroy();
    }
}
