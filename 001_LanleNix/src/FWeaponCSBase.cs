/*
 * Gives a gun table-driven spread, camera recoil, crosshair feedback and damage falloff.
 * InitWeaponAttr looks up a bullet-trace row by weapon id and level and loads it into
 * bulletTrackInfo. Each counted shot in OnRaycastHit raises shotsFired, derives accuracy from it,
 * jitters the shot direction and calls KickBack to push the camera punch angle. On each update,
 * UpdateWeapon shrinks the crosshair value inAccuracy and redraws it when it changes; once firing
 * stops, ItemPostFrame steps shotsFired back down after a delay. Damage multiplies a body-part
 * scale, distance attenuation and PVE-only table factors.
 */
using UnityEngine;
using tsf4g_tdr_csharp;

public class FWeaponCSBase : FWeapon 
{
    /// <summary>
    /// Punch-angle writes allowed per second when bulletTrackInfo is null.
    /// </summary>
    public const int DEFAULT_MAX_SETPAUNCH_FIRATE = 13;
    /// <summary>
    /// Floor on that rate: IsCanSetPaunchAngle takes the larger of this and the configured rate, so
    /// writes are never more than 1/8 s apart.
    /// </summary>
    public const int DEFAULT_MIN_SETPAUNCH_FIRATE = 8;
    public bool isDebugCSMode = false;
	/// <summary>
	/// Runtime spread and recoil parameters, re-initialized from csbulletTracecfg whenever the pawn
	/// stands, crouches, moves or jumps.
	/// </summary>
	public FCSBaseGunInfo bulletTrackInfo;
    /// <summary>
    /// Null when no table row exists for this weapon at or below its level.
    /// </summary>
    protected tdrStruct.ResWeaponCSBullet csbulletTracecfg;
    /// <summary>
    /// Stays null in PVP mode, which makes every PVE factor getter below return zero.
    /// </summary>
    protected tdrStruct.ResPVEWeaponAttr pveWeaponAttrCfg;

	protected FCameraController cameraController; //水平相机位置
	/// <summary>
	/// Drives both accuracy and recoil. It is capped at 255 when shots are counted, cut to 15 when
	/// the trigger is released, and decremented while idle.
	/// </summary>
	protected int shotsFired;
	/// <summary>
	/// Starts at -1 because inAccuracy is clamped to [0,1], so the first DrawCrosshair always
	/// draws.
	/// </summary>
	protected float lastInAccuracy = -1;
	/// <summary>
	/// Spread multiplier; OnRaycastHit turns it into a direction offset of 0.0275 * accuracy.
	/// </summary>
	protected float accuracy; //内部真实准度值
	/// <summary>
	/// Punch angle kept for simulated bot weapons, which have no camera to hold it.
	/// </summary>
	protected Vector3 weaponPunchAngle = Vector3.zero;
	/// <summary>
	/// Lateral recoil side: 1 pushes yaw positive, anything else negative. KickBack toggles it with
	/// 1 - direction, so it alternates between 0 and 1.
	/// </summary>
	protected int direction;

	/// <summary>
	/// Crosshair size fraction in [0,1], raised by shots and decayed in
	/// RecalculateCrosshairAccuracy.
	/// </summary>
	protected float inAccuracy; //gun ronghe shot 内部状态记录
	/// <summary>
	/// A Time.time stamp; ItemPostFrame may only decrement shotsFired once this time has passed.
	/// </summary>
	protected float decreaseShotsFired;
	/// <summary>
	/// Pause after release before decay begins; replaced by the config's fCrosshairResetTime when a
	/// row is found.
	/// </summary>
	protected float decreaseShotsFiredDelay = 0.4f;
	bool isLastFiring; //上一帧是否开火

	/// <summary>
	/// Magnitude and shot count of the last recoil, reported through GetKickback and
	/// GetLastCalcuKickBackShotFired.
	/// </summary>
	protected float lastKickBack = 0;
	protected int lastCalcuKickBackShotsFired = 0;
    /// <summary>
    /// When null, GetWeaponHurtInfo defers to the base class and distance attenuation is 1.
    /// </summary>
    private tdrStruct.ResCSDamageFactor csWeaponDamageFactor; 
	protected float lastSetPunchAngleTime = 0;

	/// <summary>
	/// Only player weapons grab the main camera's controller; bots leave it null. Counters are
	/// reset after base init so the base class cannot overwrite them.
	/// </summary>
	public override void InitWeapon( FPawn weaponOwner , bool bBotWeapon , string attachmentPath , bool bSkillWeapon )
    {
		//当前视野
		if (!bBotWeapon)
		{
			cameraController = Camera.main.GetComponent<FCameraController>();
        }
		
        base.InitWeapon(weaponOwner, bBotWeapon, attachmentPath,bSkillWeapon);
		accuracy = 0.2f;
        inAccuracy = 0f;
		shotsFired = 0;
		lastInAccuracy = -1f;
        isDebugCSMode = false;
	}


    /// <summary>
    /// Loads the PVE table row before base init, then uses the detail's level when detail is
    /// present. Camera punch factors are pushed here only if this weapon is already the current
    /// one; otherwise OnEquipWeapon pushes them.
    /// </summary>
    public override void InitWeaponAttr(tdrStruct.ResWeaponType info, int level = 0, WeaponDetail_TssSdt detail = null)
    {
        if (info == null)
        {
            return;
        }
        this.GetGameModeWeaponAttrAddtion(info.iWeaponResId);
		base.InitWeaponAttr(info, level, detail);   
        int realLevel = level; 
		if (detail != null)
		{  
			realLevel = detail.nLevel; 
		} 
 
        csbulletTracecfg = FindCSBulletTraceCfg(info.iWeaponResId, realLevel);
        if( null != csbulletTracecfg )
        {
			// The true argument selects the standing posture, the same one OnPawnStand uses;
			// moving and jumping start off.
			bulletTrackInfo.Init(csbulletTracecfg , true , false , false);
            decreaseShotsFiredDelay  = csbulletTracecfg.fCrosshairResetTime;
            csWeaponDamageFactor = csbulletTracecfg.stWeaponHurtInfo;          
		}

        if ( weaponManager != null && weaponManager.currentWeapon == this )
        {
			InitCameraPunchFactor();
		}

    }

    /// <summary>
    /// PVP与PVE会配置相同的weaponid到不同的表中
    /// </summary>
    protected void GetGameModeWeaponAttrAddtion(int resid)
    {
        this.pveWeaponAttrCfg = null;
        // In PVP the row stays null because the same weapon id also appears in the PVP tables.
        if (FGlobalMiscData.Instance.IsPVPMode())
        {
            return;
        }
        pveWeaponAttrCfg = FTableMgr.Instance.resPveWeaponAttrCfg.FindRecord(resid);
    }




    
    /// <summary>
    /// Builds the key weaponResID * 100 + level and falls back one level at a time down to 1,
    /// returning null if no key matches. Example: weapon 1203 at level 3 tries 120303, then 120302,
    /// then 120301. Levels below 1 are treated as 1. Keys stay distinct only while levels are under
    /// 100. The game mode picks the free-move PVP table, the fixed PVP table or the default table.
    /// </summary>
    protected tdrStruct.ResWeaponCSBullet FindCSBulletTraceCfg(int weaponResID, int level)
    {
        int key = 0;
        level = Mathf.Max(1, level);
        tdrStruct.ResWeaponCSBullet cfg = null;

        //查找对应等级的 武器弹道参数
        for (int i = level; i >= 1; --i)
        {
            key = weaponResID * 100 + i;
            if (FGlobalMiscData.Instance.IsFreeMovePVP())
            {
                if (FTableMgr.Instance.weaponCSFreeMoveBulletTable.ContainsKey(key))
                {
                    cfg = FTableMgr.Instance.weaponCSFreeMoveBulletTable.FindRecord(key);
                    break;
                }
            }
            else if (FGlobalMiscData.Instance.IsFixPVP())
            {
                if (FTableMgr.Instance.weaponCSFixMoveBulletTable.ContainsKey(key))
                {
                    cfg = FTableMgr.Instance.weaponCSFixMoveBulletTable.FindRecord(key);
                    break;
                }
            }
            else
            {
                if (FTableMgr.Instance.weaponCSBulletTable.ContainsKey(key))
                {
                    cfg = FTableMgr.Instance.weaponCSBulletTable.FindRecord(key);
                    break;
                }
            }
        }
        return cfg;
    }


	public override void OnEquipWeapon()
    {
		base.OnEquipWeapon();
		shotsFired = 0;
        // Setting the stamp to now lets shot decay start immediately after equipping.
        decreaseShotsFired = Time.time;
		accuracy = 0.2f;

		InitCameraPunchFactor();
	}

	/// <summary>
	/// Sends the spring, damping and shake settings to the camera. It is skipped for bot weapons or
	/// when there is no camera controller.
	/// </summary>
	protected void InitCameraPunchFactor()
    {
		if( !bBotOwnnedWeapon && cameraController != null )
        {
			cameraController.SetPunchStringFactor( bulletTrackInfo.PUNCH_DAMPING , bulletTrackInfo.PUNCH_SPRING_CONSTANT );
			cameraController.SetCSShakeFactor( bulletTrackInfo.cameraShakeFactor );
		}
	}

	public override void UpdateWeapon()
    {     
	    base.UpdateWeapon();	
		// Decay runs before drawing, so the crosshair shows this update's value.
		RecalculateCrosshairAccuracy(); //计算准确度(位置平衡即时射击变化)		
		DrawCrosshair(); //绘制UI准线	
		
		// Acts only on a change of firing state. On release, shotsFired is clamped to 15 and decay
		// is scheduled decreaseShotsFiredDelay later, so a long burst recovers in bounded time.
		if (this.bFiring != this.isLastFiring)
        {	
			isLastFiring = bFiring;
			if (bFiring == false)
            {
				if (shotsFired > 15)
					shotsFired = 15;
                
				decreaseShotsFired = Time.time + decreaseShotsFiredDelay;
			}
		}
        
		//自动控制视角位置非内部购造
		if (!bBotOwnnedWeapon && cameraController)
			cameraController.DecayPunchAngle();

		// Within shootDelay of the last shot the weapon counts as busy; after that ItemPostFrame
		// handles recovery.
		if (Time.time < (lastShootTime + shootDelay))
        {
			ItemBusyFrame();
		}
        else
        {
			ItemPostFrame();
		}
	}
    protected override void OnDestroy()
    {
        base.OnDestroy();
    }
    protected override void Update()
    {
        base.Update();
    }

    /// <summary>
    /// Empty hook that subclasses override for per-update work between shots.
    /// </summary>
    protected virtual void ItemBusyFrame()
    {
	}

    /// <summary>
    /// Pistols drop shotsFired to 0 at once. Other guns lose one shot every 0.0225 s once the delay
    /// has passed. Example: 15 shots with a 0.4 s delay start dropping 0.4 s after release and
    /// reach 0 about 0.34 s later. The false argument updates accuracy without enlarging the
    /// crosshair.
    /// </summary>
    protected virtual void ItemPostFrame()
    {
        if (!(this.bFiring))
        {
            //pistol check it,because it do not use burst shot
            if (this.IsPistol())
            {
                shotsFired = 0;
            }
            else
            {
                if (shotsFired > 0 && decreaseShotsFired < Time.time) //decrease crosshair size from last time we shot as we wait
                {
                    decreaseShotsFired = Time.time + 0.0225f;
                    shotsFired--;
                    RefreshCurAccuracyByShotsFired(false);
                }
            }
        }
	}  

    /// <summary>
    /// A successful reload zeroes the counters, then recomputes accuracy, which gives
    /// accuracyOffset when a divisor is configured. For players it also clears the camera punch.
    /// </summary>
    public override bool Reload()
    {
        bool ret = base.Reload();
        if (ret == true)
        {
            accuracy = 0f;
            shotsFired = 0;
            RefreshCurAccuracyByShotsFired(false);
            if (!bBotOwnnedWeapon)
            {
                cameraController.SetPunchAngle(Vector3.zero);
            }
        }
        return ret;
    }

    public virtual bool IsPistol()
    {
        return false;
    }

    protected override void OnRaycastHit(Vector3 origin, Vector3 dir, bool isCrict)
    {
        /*
         * 射击点坐标修改
         */
        if (this.IsInThreeBursts() || this.IsInTwoBursts())
        {

        }
        else
        {
            shotsFired++;
            if (shotsFired > 255)
            {
                shotsFired = 255;
            }
        }

        //ai and replay weapon
        if (bBotOwnnedWeapon)
        {

            // Bot weapons that are not simulated, and all bot weapons in team PVE, skip spread and
            // recoil entirely. In PVP their shot count is also reset.
            if ((!this.IsSimpulateWeapon()) || FGlobalMiscData.Instance.IsTeamPVEMode())
            {
                if (FGlobalMiscData.Instance.IsPVPMode())
                {
                    shotsFired = 0;
                }

                base.OnRaycastHit(origin, dir, isCrict);
                return;

            }

        }

        int buffID;
        // While the rocket-fire-mode buff is active, the shot keeps its given direction, but
        // KickBack still runs below.
        FBuffBase buff = FBuffMgr.Instance.GetBuffBySubType((int)BuffSubType.kFPawnBtWeaponRocketFireMode, this, out buffID);
        //有buff时不执行玩家射击点修正
        if (buff == null)
        {
            //calc shot direction
            float vecSpread = 0.0275f * accuracy;
            RefreshCurAccuracyByShotsFired(true);

            if (!bBotOwnnedWeapon)
            {
                // The player's direction is rebuilt from the camera eye angles plus the current
                // punch, so recoil moves where bullets go and the incoming dir is discarded.
                Vector3 shootPoint = cameraController.EyeAngles();
                shootPoint += cameraController.GetPunchAngle();
                Quaternion shootRotation = Quaternion.Euler(shootPoint);
                dir = shootRotation * Vector3.forward;

            }
            dir = CacluFinalFireDir(dir.normalized, vecSpread);
        }
        base.OnRaycastHit(origin, dir, isCrict);
        KickBack();
    }

    public override bool ShotTheTarget()
    {
        if (!PreFire())
        {
            return false;
        }

        this.OnTriggerWeaponParallelEffect((int)FParallelEffectType.RunWeaponParallelEffect, this, null);
        this.NotifyFireStateChanged();
        this.DoFireEffects(true);
        this.PlayShootSound();		
        this.isPlayedBulletShellSound = false;                        
        // Makes fireRateCompensation + 1 raycasts per trigger call, each followed by PostFire, so
        // every extra pass also counts as a shot and adds recoil.
        for (int i = 0; i < (this.fireRateCompensation + 1) ; ++i )
        {
            this.CheckRaycastHit(this.IsCritShot());
            this.PostFire();         
        }

        // Single-shot lock ends firing after one trigger.
        if( this.lockSingleShot )
        {
            StopFire(false);           
        }

        return true;
    }

    // 输入 射击次数
    // 计算 子弹散射角度
    protected virtual  void RefreshCurAccuracyByShotsFired( bool bCalcuCrosshairFactor)
    {
        if (bulletTrackInfo == null)
        {
            return;
        }
        // A divisor of -1 turns this off and leaves accuracy unchanged. The cube grows sharply:
        // with divisor 5000 and offset 0.2, 10 shots give 1000/5000 + 0.2 = 0.4, before the cap at
        // maxInaccuracy. The cube is integer math, and at the 255 cap it is about 16.6 million,
        // which fits in an int.
        if (bulletTrackInfo.accuracyDivisor != -1f)
        {
            accuracy = shotsFired * shotsFired * shotsFired / bulletTrackInfo.accuracyDivisor + bulletTrackInfo.accuracyOffset;
            if (accuracy > bulletTrackInfo.maxInaccuracy)
            {
                accuracy = bulletTrackInfo.maxInaccuracy;
            }
            //calc crosshair factor,range [0 , 1]
            if (bCalcuCrosshairFactor)
            {
                // Only real shots enlarge the crosshair, scaled so that maximum inaccuracy gives
                // 1.
                inAccuracy = accuracy / bulletTrackInfo.maxInaccuracy;
            }

        }
    }

    /// <summary>
    /// 暂改随机计算方式
    /// </summary>
    /// <param name="shootDir"></param>
    /// <param name="vecSpread"></param>
    /// <returns></returns>
    public Vector3 CacluFinalFireDir( Vector3 shootDir , float vecSpread)
    {
        float x1;
        float y1;
        float z1;
		if ( !bBotOwnnedWeapon )
        {
            x1 = Random.Range(-0.5f, 0.5f) + Random.Range(-0.5f, 0.5f);
            y1 = Random.Range(-0.5f, 0.5f) + Random.Range(-0.5f, 0.5f);
            // z1 only matters for the bot loop's circle test.
            z1 = x1 * x1 + y1 * y1;
        }
        else
        {
            do
            {
                x1 = Random.Range(-0.5f, 0.5f) + Random.Range(-0.5f, 0.5f);
                y1 = Random.Range(-0.5f, 0.5f) + Random.Range(-0.5f, 0.5f);
                z1 = x1 * x1 + y1 * y1;
            } while ((z1) > 1f);
        }
        
		Vector3 newShootDir = new Vector3( (x1 *vecSpread) , (y1*vecSpread)  , 0);
		Quaternion rotation = Quaternion.FromToRotation( Vector3.forward , shootDir);
		newShootDir = rotation * newShootDir;
        shootDir += newShootDir;
        return shootDir.normalized;
    }

    // 向hit 方向的offset
    protected virtual void KickBack()
    {
        if (bulletTrackInfo == null)
        {
            return;
        }

        float upBase = bulletTrackInfo.upBase;
        float lateralBase = bulletTrackInfo.lateralBase;

        float upModifier = bulletTrackInfo.upModifier;
        float lateralModifier = bulletTrackInfo.lateralModifier;

        float upMax = bulletTrackInfo.upMax;
        float lateralMax = bulletTrackInfo.lateralMax;

        int directionChange = bulletTrackInfo.direction_change;

        float newPunchUpValue;
        float newPunchLateralValue;
        if (shotsFired <= 1)
        {
            newPunchUpValue = upBase;
            newPunchLateralValue = lateralBase;
        }
        else
        {
            newPunchUpValue = upBase + shotsFired * upModifier;
            newPunchLateralValue = lateralBase + shotsFired * lateralModifier;
        }
		
		Vector3 punchAngle;
		if( !bBotOwnnedWeapon )
        {
			punchAngle = cameraController.GetPunchAngle();
        }
        else
        {
			if( this.IsSimpulateWeapon() )
            {
				punchAngle = weaponPunchAngle;
			}
			else
				punchAngle = Vector3.zero;
		}
        
		punchAngle.x -= newPunchUpValue;
        
        //clamp by x
        if (punchAngle.x < -1 * upMax)
        {
            punchAngle.x = -1 * upMax;
        }
        
        if (direction == 1)
        {
            punchAngle.y += newPunchLateralValue;
            if (punchAngle.y > lateralMax)
            {
                punchAngle.y = lateralMax;
            }
        }
        else
        {
            punchAngle.y -= newPunchLateralValue;
            if (punchAngle.y < -1 * lateralMax)
            {
                punchAngle.y = -1 * lateralMax;
            }
        }

        // Random.Range with ints excludes the upper bound, so the side flips with chance
        // 1/directionChange. A value of 1 or less flips it on every shot.
        if (Random.Range(0, directionChange) == 0)
        {
            direction = 1 - direction;
        }
		
		
		// The camera write is throttled; a skipped write drops this shot's punch, but lastKickBack
		// is still updated.
		if(IsCanSetPaunchAngle())
        {
			cameraController.SetPunchAngle(punchAngle);	
        }
        else if(IsSimpulateWeapon())
        {
			weaponPunchAngle = punchAngle;
		}
        
        // The reported magnitude uses kicks clamped to the maxima: up 0.3 and lateral 0.4 give
        // 0.5.
        if (newPunchUpValue > upMax)
        {
            newPunchUpValue = upMax;
        }
        if (newPunchLateralValue > lateralMax)
        {
            newPunchLateralValue = lateralMax;
        }

        // 保存最近一次的量化值的根值， 衡量 枪口的抖动
        this.lastKickBack = Mathf.Sqrt(newPunchUpValue * newPunchUpValue + newPunchLateralValue * newPunchLateralValue);
        this.lastCalcuKickBackShotsFired = this.shotsFired;
    }

	/// <summary>
	/// Returns false for bots and always true in burst modes. Otherwise it allows one write per
	/// 1/rate seconds: a rate of 13 gives about 0.077 s, and a rate of 5 is raised to 8, giving
	/// 0.125 s. A true result also stamps the time, so call it only just before writing.
	/// </summary>
	protected bool IsCanSetPaunchAngle()
    {
		if( bBotOwnnedWeapon )
			return false;
		
		if(IsInThreeBursts() || IsInTwoBursts())
			return true;
		int tMAX_SETPAUNCH_FIRATE = 0;
		if( bulletTrackInfo != null )
        {
			tMAX_SETPAUNCH_FIRATE = bulletTrackInfo.MAX_SETPAUNCH_FIRATE;
        }
        else
        {
			tMAX_SETPAUNCH_FIRATE = DEFAULT_MAX_SETPAUNCH_FIRATE;
		}
        
		tMAX_SETPAUNCH_FIRATE = Mathf.Max(DEFAULT_MIN_SETPAUNCH_FIRATE , tMAX_SETPAUNCH_FIRATE);
		
		if( Time.time - lastSetPunchAngleTime < 1f/tMAX_SETPAUNCH_FIRATE ){
			return false;
		}
        
		lastSetPunchAngleTime = Time.time;
		
		return true;
	}

	private Vector3 GetBulletSpread()
    {
        return new Vector3( 0.06976f , 0.06976f , 0.06976f );
    }

    // 计算 准心大小
    // 基于 自然消减
    protected virtual void RecalculateCrosshairAccuracy()
    {		
		inAccuracy -= Time.deltaTime * 2;
		inAccuracy = Mathf.Clamp(inAccuracy , 0f , 1f);
    }

    //渲染 武器准心
    void DrawCrosshair()
    {
        // Exact comparison is enough because the value clamps and settles at exactly 0 or 1.
        if (lastInAccuracy == inAccuracy)
        {
            return;
        }
        lastInAccuracy = inAccuracy;
        if (myHUD != null && myHUD.crosshairMgr != null)
        { 
            myHUD.crosshairMgr.DrawCSCrosshair(inAccuracy); 
        }
  
    }

    protected override bool IsCSRealGun()
    {
        return true;
    }
	/// <summary>
	/// Empty on purpose; recoil for this weapon comes from KickBack.
	/// </summary>
	protected override void SetWeaponKickback (float value){}

    /// <summary>
    /// Picks the body-part scale, using its crit variant when isCrit is set; unlisted parts keep 1.
    /// The scale is then multiplied by distance attenuation and by 1 plus the PVE part factor.
    /// Example: chest 1.0, attenuation 0.8 and part factor 0.25 give 1.0.
    /// </summary>
    protected override float GetWeaponHurtInfo(PawnBodyType pos , bool isCrit , float distance)
    {
        float basisScale = 1f;
        if (csWeaponDamageFactor == null) return base.GetWeaponHurtInfo(pos , isCrit , distance);
        var info = csWeaponDamageFactor;
        switch (pos)
        {
            case PawnBodyType.PAWN_BODY_HEAD:
                {
                    if (isCrit)
                    {
                        basisScale = info.fHeadScaleCrit;
                    }
                    else
                    {
                        basisScale = info.fHeadScale;
                    }
                }
                break;
            case PawnBodyType.PAWN_BODY_CHEST:
                {
                    if (isCrit)
                    {
                        basisScale = info.fChestScaleCrit;
                    }
                    else
                    {
                        basisScale = info.fChesScale;
                    }

                }
                break;
            case PawnBodyType.PAWN_BODY_CHRUNK:
                {
                    if (isCrit)
                    {
                        basisScale = info.fChrunkScaleCrit;
                    }
                    else
                    {
                        basisScale = info.fChrunkScale;
                    }

                }
                break;
            case PawnBodyType.PAWN_BODY_LIMBS:
                {
                    if (isCrit)
                    {
                        basisScale = info.fLimbScaleCrit;
                    }
                    else
                    {
                        basisScale = info.fLimbScale;
                    }
                }
                break;
            case PawnBodyType.PAWN_BODY_WIDGET:
                {
                    if (isCrit)
                    {
                        basisScale = info.fWidgetScaleCrit;
                    }
                    else
                    {
                        basisScale = info.fWidgetScale;
                    }
                }
                break;
            case PawnBodyType.PAWN_BODY_HARD:
                {
                    if (isCrit)
                    {
                        basisScale = info.fHardScaleCrit;
                    }
                    else
                    {
                        basisScale = info.fHardScale;
                    }
                }
                break;
            default:
                break;
        }

        float distanceScale = GetWeaponFireRangeAttenuation(distance);
        basisScale = distanceScale * basisScale;
        basisScale *= (1 + this.GetGameModeWeaponPartDamageFactor(pos));

        return basisScale;
    }

    // 根据设计数值 设置 伤害衰减
    protected override float GetWeaponFireRangeAttenuation(float distance)
    {
        var info = csWeaponDamageFactor;
        if (info == null)
        { 
            return 1;
        }
        float ret = 1.0f;
       
        if (info.fMaxHurtRange < 0.1)
        {
           
            // 范围衰减 
            float curRange = 1.0f;
            float midRange = 1.0f;
            float farRange = 1.0f;
            int curRangeP = 100;
            int midRangeP = 100;
            int farRangeP = 100;
            float midBasis = 1.0f;

            // 近距离 
            if (distance < info.stRangeNewHurtFactor.fCRangeStart)
            {   
                curRange = 1.0f;
                midRangeP = 0;
                farRangeP = 0;

            }
            else if (distance < info.stRangeNewHurtFactor.fCRangeEnd && distance >= info.stRangeNewHurtFactor.fCRangeStart)
            {
                
                if (Mathf.Abs(info.stRangeNewHurtFactor.fCRangeEnd - info.stRangeNewHurtFactor.fCRangeStart) <= 0.001)
                    curRange = info.stRangeNewHurtFactor.fMRangeAttenuateFactor ;
                else
                {
                    midBasis = (info.stRangeNewHurtFactor.fCRangeAttenuateFactor - 1) / (info.stRangeNewHurtFactor.fCRangeEnd - info.stRangeNewHurtFactor.fCRangeStart);
                    curRange = midBasis * (distance - info.stRangeNewHurtFactor.fCRangeStart) + 1;
                }
                
                midRangeP = 0;
                farRangeP = 0;
            }
            else
            {
                curRangeP = 0;
            }

            // 中距离
            if (midRangeP != 0)
            {
                if (info.stRangeNewHurtFactor.fMRangeStart < 0.1)
                {
                    midRange = info.stRangeNewHurtFactor.fCRangeAttenuateFactor;
                    farRangeP = 0;
                }
                else if (distance < info.stRangeNewHurtFactor.fMRangeStart)
                {
                    midRange = info.stRangeNewHurtFactor.fCRangeAttenuateFactor;
                    farRangeP = 0;
                }
                else if (distance < info.stRangeNewHurtFactor.fMRangeEnd)
                {
                    if (Mathf.Abs(info.stRangeNewHurtFactor.fMRangeEnd - info.stRangeNewHurtFactor.fMRangeStart) < 0.001)
                        midRange = info.stRangeNewHurtFactor.fFRangeAttenuateFactor;
                    else
                    {
                        midBasis = (info.stRangeNewHurtFactor.fMRangeAttenuateFactor - info.stRangeNewHurtFactor.fCRangeAttenuateFactor) / (info.stRangeNewHurtFactor.fMRangeEnd - info.stRangeNewHurtFactor.fMRangeStart);
                        midRange = midBasis * (distance - info.stRangeNewHurtFactor.fMRangeStart) + info.stRangeNewHurtFactor.fCRangeAttenuateFactor;
                    }
                    farRangeP = 0;
                }
                else
                {
                    midRangeP = 0;
                }
            }
            
            // 远距离
            if (farRangeP != 0)
            {
                if (info.stRangeNewHurtFactor.fFRangeStart < 0.1)
                {
                    farRange = info.stRangeNewHurtFactor.fMRangeAttenuateFactor;

                }
                else if(distance < info.stRangeNewHurtFactor.fFRangeStart)
                {
                    farRange = info.stRangeNewHurtFactor.fMRangeAttenuateFactor;
                }
                else if (distance < info.stRangeNewHurtFactor.fFRangeEnd)
                {
                    if (Mathf.Abs(info.stRangeNewHurtFactor.fFRangeEnd - info.stRangeNewHurtFactor.fFRangeStart) < 0.001)
                        farRange = info.stRangeNewHurtFactor.fFRangeAttenuateFactor;
                    else
                    {
                        midBasis = (info.stRangeNewHurtFactor.fFRangeAttenuateFactor - info.stRangeNewHurtFactor.fMRangeAttenuateFactor) / (info.stRangeNewHurtFactor.fFRangeEnd - info.stRangeNewHurtFactor.fFRangeStart);
                        farRange = midBasis * (distance - info.stRangeNewHurtFactor.fFRangeStart) + info.stRangeNewHurtFactor.fMRangeAttenuateFactor;
                    }
                }
                else
                {
                    farRange = info.stRangeNewHurtFactor.fFRangeAttenuateFactor;
                }
            }
            // Exactly one weight is still 100, so the sum just picks that band's value.
            ret = curRangeP / 100f * curRange + midRangeP / 100f * midRange + farRangeP / 100f * farRange;

        }
        else if (distance < info.fMaxHurtRange)
        {      
                ret = 1.0f;
        }
        else if (distance < info.fMinHurtRange)
        {
            ret = (info.fRangeAttenuateFactor - 1) / (info.fMinHurtRange - info.fMaxHurtRange) * (distance - info.fMaxHurtRange) + 1.0f;
        }
        else
        {
            ret = info.fRangeAttenuateFactor;
        }

        return ret;
    }

    public override float GetKickback()
    {
        return lastKickBack;
    }

    public override int GetLastCalcuKickBackShotFired()
    {
        return lastCalcuKickBackShotsFired;
    }
    

    public override int GetShotsFired()
    {
        return shotsFired;
    }

    /// <summary>
    /// Returns the spread value, not the crosshair fraction inAccuracy.
    /// </summary>
    protected override float GetInAccuracy()
    {
        return this.accuracy;
    }

    /// <summary>
    /// Crouching reloads bulletTrackInfo with the crouch posture flag, so spread and recoil
    /// parameters change as the posture changes.
    /// </summary>
    public override void OnPawnCrouched(bool isMove=false , bool isJump = false)
    {
		if( bulletTrackInfo == null )
			return;
		
		bulletTrackInfo.Init(csbulletTracecfg , false , isMove , isJump);
	}


	public override void OnPawnStand(bool isMove = false, bool isJump = false)
    {
		if( bulletTrackInfo == null )
			return;  
		 		
		bulletTrackInfo.Init(csbulletTracecfg , true , isMove , isJump);
	} 

    public override float GetWeaponCrosshairStandScale()
    {
        if (bulletTrackInfo == null)
            return 1.0f;

		return bulletTrackInfo.standBulletTrackScaleFactor;
	}
	
    public override float GetWeaponCrosshairCrouchScale()
    {
		if( bulletTrackInfo == null )
			return 1.0f;
		
		return bulletTrackInfo.crouchBulletTrackScaleFactor;
	}

	public override float GetWeaponCrosshairMoveScale()
    {
		if( bulletTrackInfo == null )
			return 1.0f;
		
        return bulletTrackInfo.moveBulletTrackScaleFactor;
	}

	public override float GetWeaponCrosshairJumpScale()
    {
		if( bulletTrackInfo == null )
			return 1.0f;
		
		// The jump scale never goes below 1, so jumping cannot tighten the crosshair.
		return Mathf.Max(1f , bulletTrackInfo.jumpBulletTrackScaleFactor);
	}
    
	public override float GetWeaponCrosshairMaxScale()
    {
		if( bulletTrackInfo == null )
			return 1.0f;
		
		return bulletTrackInfo.maxCrosshairScaleFactor;
	}
    
	public tdrStruct.ResWeaponCSBullet GetWeaponCsBullet(){
		return this.csbulletTracecfg;
	}

    protected override void GenerateGraphicStuff(RaycastHit hit, bool bHitPawn, bool bHitPlayer, FPawn pawn)
    {
        base.GenerateGraphicStuff(hit, bHitPawn, bHitPlayer, pawn);
        if (targetBulletTraceTest)
        {
            // Records each hit with its shot count when a trace test recorder is attached.
            targetBulletTraceTest.AddShotData(shotsFired, hit);
        }
    }

    /// <summary>
    /// Unlike Reload, this leaves accuracy at 0 without recomputing it and does not touch the
    /// camera.
    /// </summary>
    public override void ResetWeapon()
    {
        shotsFired = 0;
        accuracy = 0f;
    }

    protected override float GetGameModeWeaponBaseDamageFactor()
    {
        float out_pervalue = 0.0f;
        if (FGlobalMiscData.Instance.IsTeamPVEMode() && this.pveWeaponAttrCfg != null)
        {
            // Only applies in team PVE; configured values of 0.01 or less count as 0.
            out_pervalue = this.pveWeaponAttrCfg.fPVEWeaponBaseDamageFactor > 0.01f ? this.pveWeaponAttrCfg.fPVEWeaponBaseDamageFactor : 0;
        }
        return out_pervalue;
    }

    protected override float GetGameModeWeaponBossDamageFactor()
    {
        float out_pervalue = 0.0f;
        if (FGlobalMiscData.Instance.IsTeamPVEMode() && this.pveWeaponAttrCfg != null)
        {
            out_pervalue = this.pveWeaponAttrCfg.fPVEBossDamageFactor > 0.01f ? this.pveWeaponAttrCfg.fPVEBossDamageFactor : 0;
        }
        return out_pervalue;
    }

    protected override float GetGameModeWeaponPartDamageFactor(PawnBodyType type)
    {
        float out_pervalue = 0.0f;
        if (FGlobalMiscData.Instance.IsTeamPVEMode() && this.pveWeaponAttrCfg != null)
        {
            // PVEPartFactor is indexed in the order head, chest, chrunk, limbs, widget, hard, from
            // 0 to 5.
            switch (type)
            {
                case PawnBodyType.PAWN_BODY_HEAD:
                    out_pervalue = this.pveWeaponAttrCfg.PVEPartFactor[0] > 0.01f ? this.pveWeaponAttrCfg.PVEPartFactor[0] : 0;

                    break;
                case PawnBodyType.PAWN_BODY_CHEST:
                    out_pervalue = this.pveWeaponAttrCfg.PVEPartFactor[1] > 0.01f ? this.pveWeaponAttrCfg.PVEPartFactor[1] : 0;

                    break;
                case PawnBodyType.PAWN_BODY_CHRUNK:
                    out_pervalue = this.pveWeaponAttrCfg.PVEPartFactor[2] > 0.01f ? this.pveWeaponAttrCfg.PVEPartFactor[2] : 0;

                    break;
                case PawnBodyType.PAWN_BODY_LIMBS:
                    out_pervalue = this.pveWeaponAttrCfg.PVEPartFactor[3] > 0.01f ? this.pveWeaponAttrCfg.PVEPartFactor[3] : 0;

                    break;
                case PawnBodyType.PAWN_BODY_WIDGET:
                    out_pervalue = this.pveWeaponAttrCfg.PVEPartFactor[4] > 0.01f ? this.pveWeaponAttrCfg.PVEPartFactor[4] : 0;

                    break;
                case PawnBodyType.PAWN_BODY_HARD:
                    out_pervalue = this.pveWeaponAttrCfg.PVEPartFactor[5] > 0.01f ? this.pveWeaponAttrCfg.PVEPartFactor[5] : 0;

                    break;
                default:
                    break;
            }
        }

        return out_pervalue;
    }

    /// <summary>
    /// Linear search for the entry whose iValueID equals ID, skipping null entries and ids of 0 or
    /// below. With no match, in PVP, or without a PVE row, the result is VALUE_TYPE_INT with 0.
    /// </summary>
    protected override void GetUnitTypeDamageFactor(int ID, out ValueType valueType, out float value)//Get Unit Type Damage
    {
        valueType = ValueType.VALUE_TYPE_INT;
        value = 0.0f;
        if (FGlobalMiscData.Instance.IsPVPMode())
        {
            return;
        }
        if (this.pveWeaponAttrCfg == null)
        {
            return;
        }
        int ArrayLen = this.pveWeaponAttrCfg.astPVEUnitTypeFactor.Length;
        tdrStruct.BuffModification curUnitTypeInfo = null;
        for (int i = 0; i < ArrayLen; ++i)
        {
            curUnitTypeInfo = this.pveWeaponAttrCfg.astPVEUnitTypeFactor[i];
            if (curUnitTypeInfo == null)
            {
                continue;
            }
            if (curUnitTypeInfo.iValueID <= 0)//empty data
            {
                continue;
            }
            if (curUnitTypeInfo.iValueID == ID)
            {
                valueType = (ValueType)curUnitTypeInfo.iValueType;
                value = curUnitTypeInfo.fValue;
                break;
            }
        }
    }

    /// <summary>
    /// Same search over astWeaponAttrFactor, with the same defaults.
    /// </summary>
    protected override void GetWeaponAttrFactor(int ID, out ValueType valueType, out float value)//Get Weapon Attr Damage
    {
        valueType = ValueType.VALUE_TYPE_INT;
        value = 0.0f;
        if (FGlobalMiscData.Instance.IsPVPMode())
        {
            return;
        }
        if (this.pveWeaponAttrCfg == null)
        {
            return;
        }
        int ArrayLen = this.pveWeaponAttrCfg.astWeaponAttrFactor.Length;
        tdrStruct.BuffModification curUnitTypeInfo = null;
        for (int i = 0; i < ArrayLen; ++i)
        {
            curUnitTypeInfo = this.pveWeaponAttrCfg.astWeaponAttrFactor[i];
            if (curUnitTypeInfo == null)
            {
                continue;
            }
            if (curUnitTypeInfo.iValueID <= 0)//empty data
            {
                continue;
            }
            if (curUnitTypeInfo.iValueID == ID)
            {
                valueType = (ValueType)curUnitTypeInfo.iValueType;
                value = curUnitTypeInfo.fValue;
                break;
            }
        }
    }

    //设置Bot武器
    public override void SetBotWeapon(bool bBotOwned)
    {
        base.SetBotWeapon(bBotOwned);
        if (bBotOwned == true)
            this.cameraController = null;
        else
        {
            var curCamera = Camera.main;
            if (curCamera != null)
            {
                this.cameraController = curCamera.GetComponent<FCameraController>();
            }
            else
            {
                FFileLogger.LogError("SetBotWeapon failed, mainCamera is null! weaponResId=" + this.weaponResId);
            }
        }
    }

    //limit weapon fire spreed(used for dll test mode)
	public override void TestIgnoreGunShake()
	{
		// A huge divisor flattens the cubic growth: 10 shots add 1000/200000 = 0.005 to
		// accuracyOffset.
		bulletTrackInfo.accuracyDivisor = 200000f;
	}

	//limit weapon kickback(used for dll test mode)
	public override void TestIgnoreKickback()
	{
		// Zero maxima clamp both pitch and yaw punch to zero in KickBack.
		bulletTrackInfo.lateralMax = 0f;
		bulletTrackInfo.upMax = 0f;
	}

}
