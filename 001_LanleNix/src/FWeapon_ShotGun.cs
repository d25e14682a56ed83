/*
 * Shotgun in which one trigger pull fires bulletNumPerShot pellets, each traced separately.
 * ShotTheTarget gates the shot with PreFire, restarts effects and calls CheckRaycastHit per pellet
 * while burestNum counts the pellets. It then applies maximum inaccuracy and kickback.
 * OnRaycastHit spreads each pellet and traces it through up to five pawns (one for bots), stopping
 * at the first non-pawn collider or bunker. Every handled hit is reported to the action sender and
 * DesertStar.
 */
using UnityEngine;
using Object = UnityEngine.Object;

/*
 * 散弹枪处理类
 * */
public class FWeapon_ShotGun : FWeapon_SingleShot
{

    #region 规则数据

    /// <summary>
    /// 每次攻击散弹枪
    /// </summary>
    public int bulletNumPerShot = 1;

    #endregion

    #region 运行数据

    /// <summary>
    /// 是否为触发状态
    /// </summary>
    protected bool isTriggered = false;

    /// <summary>
    /// Set by each trigger pull; PreFire clears it and restores the shot animation once half of
    /// ShootDelay has passed.
    /// </summary>
    private bool bStopFireState = false;

    #endregion


    /// <summary>
    /// Counters used to draw only every other hit graphic in some PVP cases; see
    /// GenerateGraphicStuff.
    /// </summary>
    private int shotGunGenerateHitGraphicIndex;//霰弹枪
    private int botHitGraphicIndex;//机器人攻击
    #region 加载和重置


    /// <summary>
    /// 到载武器配置
    /// </summary>
    public override void InitWeaponAttr(tdrStruct.ResWeaponType info, int level = 0, WeaponDetail_TssSdt detail = null)
    {
        base.InitWeaponAttr(info, 0, detail);
        // 加载配置
        if (info != null)
        {
            // At least one pellet per shot: a configured 0 gives 1, and 8 gives 8.
            bulletNumPerShot = Mathf.Max (1, info.stWeaponBaseAttr.iWeaponBulletNumPerShot);
        }
    }



    #endregion

    #region 攻击行为

    /// <summary>
    /// 射击目标
    /// </summary>
    public override bool ShotTheTarget()
    {

        if (!PreFire())
        {
            return false;
        }
        isPlayedBulletShellSound = false;
        isTriggered = false;

        // 触发霰弹枪效果
        OnTriggerWeaponParallelEffect(2, this, null);

        // 扳机扣动
        bStopFireState = true;

        // No fire-state change is raised for LMG and HMG subtypes.
        if (weaponSubType != (int)RW_SUBTYPE.RWSUB_LMG
            && weaponSubType != (int)RW_SUBTYPE.RWSUB_HMG)
        {
            NotifyFireStateChanged();
        }

        DoFireEffects(false);//关闭发射声和特效
        DoFireEffects(true);//开启发射声

        PlayShootSound();
        // A simulated weapon traces a single ray when shoot optimization is off or in team PVE;
        // every other case traces each pellet.
        if (IsSimpulateWeapon() && (!FGameManager.IsOptimizeShoot() || FGlobalMiscData.Instance.IsTeamPVEMode()))
        {
            CheckRaycastHit(IsCritShot());
        }
        else
        {
            // burestNum numbers the pellets from 1 while they are traced, and OnRaycastHit reports
            // burestNum - 1. With 6 pellets it ends at 7 and is then put back to 1.
            burestNum = 1;
            // 执行每一个枪弹消除
            for (int k = 0; k < bulletNumPerShot; k++)
            {
                CheckRaycastHit(IsCritShot());
                burestNum++;
            }
            burestNum = 1;
        }

        RefreshCurAccuracyByShotsFired(true);
        //==============================         

        // 回弹枪口
        KickBack();
        //==============================  

        PostFire();

        return true;
    }

    /// <summary>
    /// 发生Linecast响应
    /// </summary>
    protected override void OnRaycastHit(Vector3 origin, Vector3 dir, bool isCrit)
    {
        float weaponAccuracy = 0.0f;
        if (bulletTrackInfo == null)
        {
            // Default spread when no track info is loaded; otherwise it is 10 / accuracyDivisor,
            // so a divisor of 2000 gives 0.005.
            weaponAccuracy = 0.00475f;
        }
        else
        {
            weaponAccuracy = 10.0f / bulletTrackInfo.accuracyDivisor;
        }
        if (!bBotOwnnedWeapon)
        {
            int valueUseIndex = 2;
            FBuffBase buff = FBuffMgr.Instance.GetBuffBySubType((int)BuffSubType.DuBuffEffect_Accuracy, this, out valueUseIndex);
            // An accuracy buff scales the spread only when its value slot index comes back as 2.
            if (buff != null && valueUseIndex == 2)
            {
                weaponAccuracy *= buff.DeltaValue;
            }
            Vector3 angle = cameraController.EyeAngles();
            angle += cameraController.GetPunchAngle();
            Quaternion rotation = Quaternion.Euler(angle);

            // For a player the passed direction is replaced by the camera eye angles plus the
            // current punch, so recoil moves the pellets.
            dir = rotation * Vector3.forward;

        }
        dir = CacluFinalFireDir(dir.normalized, weaponAccuracy);
        //==============================

        bool bShowHitEffect = false;
        bool bHitPawn = false;//是否打到pawn
        bool bHitPlayer = false;
        RaycastHit[] hitArray = Physics.RaycastAll(origin, dir, 100.0f, hitLayer);
        if (hitArray.Length <= 0)
        {
            // A total miss is reported once per shot, by the first pellet, with every end point
            // 100 units along the ray.
            if (burestNum == 1 && controller != null && controller.actionSender != null)
            {
                Vector3 end = origin + dir * 100;
				if(controller != null && controller.actionSender != null)
				{
					controller.actionSender.SetCurPawnId(controller.CharactorId);
				    controller.actionSender.AddShotData(origin, dir, end, end, end, 0, 0, PawnBodyType.PAWN_BODY_NONE, isCrit, false, false, burestNum - 1, this, false, curAmmoInCharge,GetInAccuracy(),GetShotsFired());
		        }
            }

            return;
        }

        // ========================
        BubbleSort(hitArray);

        int hitNum = hitArray.Length;
        if (bBotOwnnedWeapon)
        {
            // Bots only process the nearest hit; players process up to five sorted hits, so a
            // pellet can pass through several pawns.
            hitNum = 1;
        }
        else
        {
            hitNum = Mathf.Clamp(hitNum, 1, 5);
        }
        //========================
        int num = 1;
        ushort pawnId = 0;
        bool bDied = false;
        int hitValue = 0;
        bool bCritShot = false;
        PawnBodyType bodyType = PawnBodyType.PAWN_BODY_CHEST;
        Vector3 localHitPosition = Vector3.zero;
        Vector3 hitPosition = Vector3.zero;
        bool bHitTarget = false;
        bool isLocalHeadShot = false;
        int i = 0;
        RaycastHit candHit = hitArray[0];
        int candHitPawnId = 0;
        for (i = 0; i < hitNum; ++i)
        {
            pawnId = 0;
            hitValue = 0;
            bDied = false;
            // num starts at 1 and grows with each other pawn hit, so every pawn after the first
            // one penetrated is flagged as a crit shot.
            bCritShot = num > 1 ? true : false;//检查是否暴击
            // Hits within 0.8 units of the last handled hit are skipped, for example colliders at
            // 10.0 and 10.5, so one body is not counted twice.
            if (i > 0 && Mathf.Abs(candHit.distance - hitArray[i].distance) < 0.8f)
            {
                continue;
            }
            candHit = hitArray[i];
            if (weaponAttachScript && weaponAttachScript.BulletflyDelta > 0)
            {
                GenerateBulletFlyEffect(candHit.point);
            }

            FPawn pawn = OnHitPawn(dir, hitArray[i], isCrit, num, out hitValue, out bodyType, out isLocalHeadShot);
            if (pawn)
            {
                if (candHitPawnId == pawn.GetID())
                {
                    continue;
                }
                candHitPawnId = pawn.GetID();
                localHitPosition = pawn.GetHeadPostion();
                if (pawn.controller)
                {
                    hitPosition = pawn.controller.transform.position;
                }
                else
                {
                    hitPosition = pawn.transform.position;
                }
                // The shooter's own pawn is passed over without counting toward num.
                if ((weaponManager && weaponManager.OwnerPawn == pawn))
                    continue;
                num++;
                if (pawn.controller != null)
                {
                    pawnId = pawn.GetID();
                    if (FGlobalMiscData.Instance.IsPVPMode())
                    {
                        // In PVP, death is predicted from this hit's damage against current
                        // health; elsewhere the pawn's own dead flag is used.
                        bDied = hitValue >= pawn.Health;
                    }
                    else
                    {
                        bDied = pawn.isDead;
                    }
                }
                else if (pawn is FBarrelPawn)
                {
                    //特别注意BarrelPawn的这种情况（因此判断以失败告终）
                    if (FGlobalMiscData.Instance.IsTeamGame())
                    {
                        pawnId = FMatchMapMgr.GetWidgetID(pawn);
                    }
                    // A barrel counts as a target and ends the trace; in team games it gets a
                    // widget id instead of a pawn id.
                    bHitTarget = true;
                }

                if (!pawn.CanGenHitPawnEffect())
                {
                    // Set when the pawn cannot create hit effects, which suppresses the hit
                    // graphics below.
                    bShowHitEffect = true;
                }
                if (pawn.bDisplayHitPawnEffect)
                {
                    bHitPawn = true;
                    bHitPlayer = pawn.IsHummanControlled();
                }
                pawn.RefreshGenHitPawnEffectTime();
            }
            else if (bBotOwnnedWeapon && targetPawn != null)
            {
                Vector3 targetPawnHeadPos = targetPawn.GetHeadPostion();

                // The cross product of the unit direction and the offset to the head gives the
                // head's distance from the pellet's line. A near miss under playZipSoundDistance
                // plays the zip sound on the target.
                float mgnitude = Vector3.Cross(dir.normalized, targetPawnHeadPos - fireSocket.position).magnitude;
                if (mgnitude < playZipSoundDistance)
                {
                    targetPawn.PlaySoundBank(ESoundBankItemType.Sound_Bank_Item_Type_Zip);
                }

            }

            if (pawn == null)
            {
                FFracturedChunk bunker = OnHitBunker(dir, hitArray[i], isCrit, i + 1, out hitValue);
                if (bunker != null)
                {
                    if (FGlobalMiscData.Instance.IsTeamGame())
                    {
                        pawnId = FMatchMapMgr.GetWidgetID(bunker);
                    }
                    bHitTarget = true;
                    hitPosition = bunker.transform.position;
                }
                else
                {
                    hitPosition = hitArray[i].point;
                }
                if (bunker == null && bBotOwnnedWeapon && botShotHelper != null)
                {
                    // Both pawn and bunker are null here, so the bot's count is always given
                    // false.
                    botShotHelper.IncreaseShootCount(pawn != null || bunker != null);
                }
            }

            // Impact graphics are drawn only for the first hit of a pellet.
            if (!bShowHitEffect && i == 0)
            {
                GenerateGraphicStuff(hitArray[i], bHitPawn, bHitPlayer, pawn);
            }

            if (controller != null && controller.actionSender != null)
            {
                int usedBurstNum = burestNum - 1;
                if (usedBurstNum <= 0 && !IsFirstBurst())
                {
                    // When burestNum gives no pellet index and this is not the first burst, 255 is
                    // sent instead. For example, a single traced ray with burestNum 1 gives 0,
                    // which becomes 255.
                    usedBurstNum = 255;
                }
                controller.actionSender.SetCurPawnId(controller.CharactorId);
                controller.actionSender.AddShotData(origin, dir, hitArray[i].point, hitPosition, localHitPosition, pawnId, hitValue, bodyType, isCrit, bDied, bCritShot, usedBurstNum, this, isLocalHeadShot, curAmmoInCharge,GetInAccuracy(),GetShotsFired());
                if (playerController != null)
                {
                    FGameManager.Instance.DesertStar.OnPlayerShot(hitValue, pawnId, GetKickback(), IsSniper(), isCrit, bCritShot, bodyType == PawnBodyType.PAWN_BODY_HEAD, usedBurstNum, isPrimaryWeapon, chlgDmgBuffRatio, hitArray[i].distance, weaponResId, isAffectAmmoBuff, GetInAccuracy());
                }
                else
                {
                    // Non-player shooters report through the DesertStar call that matches their
                    // kind: bot or simulated controller, hired friend or transformed turret.
                    if (controller.MyPawn.IsBot() || controller.MyPawn.IsSimController())
                    {
                        FGameManager.Instance.DesertStar.OnMonsterAttack(hitValue, pawnId, controller.MyPawn.IsBoss(), bCritShot, usedBurstNum, false);
                    }
                    else if (controller.MyPawn.IsHireFriendLans())
                    {
                        FGameManager.Instance.DesertStar.OnFriendAttack(hitValue, pawnId);
                    }
                    else if (controller.MyPawn.IsTransformedTurret())
                    {
                        FGameManager.Instance.DesertStar.OnTransformTurretAttack(hitValue, pawnId);
                    }
                }
            }

            if (pawn == null && hitArray[i].collider)
            {
                // Any collider that is not a pawn blocks the pellet and ends the loop.
                bHitTarget = true;
            }

            if (bHitTarget)
            {
                break;
            }
        }        
    }

    /// <summary>
    /// 枪口回弹
    /// </summary>
    protected override void KickBack()
    {
        if (bulletTrackInfo == null)
        {
            return;
        }

        // 枪口上下抖动变量
        float initialUpBase = bulletTrackInfo.upBase;
        float upModifier = bulletTrackInfo.upModifier;
        float maxUp = bulletTrackInfo.upMax;
        // Recoil grows with shots fired. upBase 1, upModifier 0.5 and 2 shots give 2, so punch.x
        // drops by 2 and is clamped at -upMax, which is -1.5 when upMax is 1.5.
        float upBase = initialUpBase + shotsFired * upModifier;
        Vector3 punch;
        if (!bBotOwnnedWeapon)
        {
            punch = cameraController.GetPunchAngle();
        }
        else
        {
            // Bots start from zero punch and never write it back to the camera.
            punch = Vector3.zero;
        }

        // 枪口上下回弹
        punch.x -= upBase;

        // 上下枪口回弹极值
        if (punch.x < -1 * maxUp)
        {
            punch.x = -1 * maxUp;
        }

        //如果击枪的所有者是玩家本身，则
        if (!bBotOwnnedWeapon)
        {
            // 在凸轮的指针设置玩家本地云台
            cameraController.SetPunchAngle(punch);
        }

        // Stores the absolute size of this kick and the shot count it was computed for.
        lastKickBack = Mathf.Sqrt((upBase) * (upBase));
        lastCalcuKickBackShotsFired = shotsFired;
    }

    /// <summary>
    /// 重新表计射击次数
    /// </summary>
    protected override void RefreshCurAccuracyByShotsFired(bool bCalcuCrosshairFactor)
    {
        // Without track info, inaccuracy is left as it is; otherwise it is always set to the
        // maximum.
        if (bulletTrackInfo == null)
        {
            return;
        }

        // 校正“准度”算法

        // 由于这种武器（喷子），将直接给予最大的不准确来回扣动。册计算
        inAccuracy = bulletTrackInfo.maxInaccuracy;
    }

    /// <summary>
    /// 重载
    /// </summary>
    public override bool Reload()
    {
        bool bResult = base.Reload();

        if (bResult)
        {
            // A successful reload resets the shot count and, for players, the camera punch, so
            // recoil starts again from its base.
            shotsFired = 0;

            if (!bBotOwnnedWeapon)
            {
                cameraController.SetPunchAngle(Vector3.zero);
            }
        }

        return bResult;
    }

    #endregion

    /// <summary>
    /// 用于捕获武器领取
    /// </summary>
    protected override void OnTriggerWeaponParallelEffect(int eventID, object data = null, object hitdata = null)
    {
        base.OnTriggerWeaponParallelEffect(eventID, data, hitdata);
    }

    protected override bool PreFire()
    {
        // Restores the shot animation once half of ShootDelay has passed since the last shot, for
        // example 0.5 s for a 1 s delay, and only once per trigger pull.
        if (bStopFireState && Time.time > lastShootTime + ShootDelay / 2.0f)
        {
            bStopFireState = false;
            if (playerController)
            {
                playerController.DoCharacterAnimationShot(true, false);
            }
        }
        return base.PreFire();


    }

    public override bool IsSlowWeapon()
    {
        // Every shotgun counts as slow except the one with this resource id.
        return !(this.weaponResId == 103015);
    }

    protected override void GenerateGraphicStuff(RaycastHit hit, bool bHitPawn, bool bHitPlayer, FPawn pawn)
    {
        if (FGlobalMiscData.Instance.IsPVPMode())
        {
            if (FPVPManger.Instance.IsMassPlayerTeam())
            {
                // Parity counters let only every other call draw: count 0 draws, 1 skips, 2 draws.
                // When both checks apply, both must pass.
                if (shotGunGenerateHitGraphicIndex++ % 2 != 0)
                {
                    return;
                }
            }
            if (playerController == null)
            {
                if (botHitGraphicIndex++ % 2 != 0)
                {
                    return;
                }
            }
        }
        base.GenerateGraphicStuff(hit, bHitPawn, bHitPlayer, pawn);
    }
}
