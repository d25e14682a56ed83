/*
 * Drives a mercenary's combat AI in one of three modes chosen by mercenaryType, dispatched from
 * Update each frame and from OnTakeDamage on each hit. Assist follows the player's target while
 * its health ratio stays above assist_stopWhenTargetHpRate. Protect locks a random unit from
 * attackPlayerBots for lockTargetTime. Violent copies the player's target. Damage builds up in
 * curTotalHurt until it passes crouchWhenMaxHurt, which drops the target, idles and starts a
 * crouch timer that pauses per-mode damage handling. On challenge award levels OnSpawned disables
 * the behavior tree and Update aims and fires directly.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class FMercenaryController : FLansquenetController
{
    public EMercenaryType mercenaryType;
    [Tooltip("锁定攻击单位的时间")]
    public float lockTargetTime = 3.0f;
    [Tooltip("当目标血量低于这个百分比停止射击")]
    public float assist_stopWhenTargetHpRate = 0.5f;

    public float crouchTime;

    /// <summary>
    /// Shared by Update_Assist and Update_Protect to space out their entry attempts, 1 s and 0.5 s
    /// apart.
    /// </summary>
    private float lastCheckTime = 0.0f;
    /// <summary>
    /// Set when Protect or Assist mode is entered, and read by both to time the target lock.
    /// </summary>
    private float lockStartTime;
    /// <summary>
    /// True between a successful EnterAssistMode and the next LeaveAssistMode; it guards both
    /// against double calls.
    /// </summary>
    private bool assist_isEnter = false;
	/// <summary>
	/// Set in OnSpawned. When true, Update bypasses the mode logic and OnTakeDamage ignores all
	/// damage.
	/// </summary>
	private bool isChlgAwradLevel = false;
    private bool protect_isEnter = false;
    /// <summary>
    /// Target chosen by EnterProtectMode; it is cleared when protect mode is left.
    /// </summary>
    private GameObject attackTarget;
    private tdrStruct.ResLansquenetParam lansquenetParam;


    #region assist
    /// <summary>
    /// Set by SeekEnemy_Assist on each pick: false for vehicles, the player's own target and random
    /// picks, so Update_Assist keeps those targets even when their health ratio falls below the
    /// threshold.
    /// </summary>
    bool assist_IsCheckTargetHp = true;
    /// <summary>
    /// Degrees, compared with Vector2.Angle between the bunker's facing and the direction to the
    /// nearest vehicle in the XZ plane.
    /// </summary>
    public static float MAX_SEEK_VECHILE_ANGLE = 70f;
    // 这里写进攻的Controller
    private void Update_Assist()
    {
        if (assist_isEnter)
        {
            // Retargeting is allowed only after the lock time since entering, and only while the
            // player's target still has a pawn.
            if (Time.time - lockStartTime > lockTargetTime && playerAttackTarget != null && playerAttackTargetPawn != null )
            {
                //如果血量还到一半 切换，否则维持当前就可以
                float hpRate = playerAttackTargetPawn.Health / (float)playerAttackTargetPawn.maxHealth;
                // Example: with a threshold of 0.5, a player target at 60/100 HP gives 0.6, so if
                // it differs from the current target the mercenary leaves and re-enters on it. At
                // 40/100 it keeps its current target.
                if (hpRate > this.assist_stopWhenTargetHpRate && playerAttackTarget != curAttackTarget)
                {
                    LeaveAssistMode();
                    EnterAssistMode(playerAttackTarget);
                }
            }
        }
        else
        {
            // Outside assist mode, tries the player's target at most once per second;
            // EnterAssistMode rejects null, controller-less or low-health targets.
            if (Time.time - lastCheckTime > 1.0f)
            {
                EnterAssistMode(playerAttackTarget);
                lastCheckTime = Time.time;
            }
        }

        // Drops the current target once its ratio falls below the threshold (for example 45/100 =
        // 0.45 < 0.5). Assist mode is left and the unit idles so that a new target can be sought.
        if (assist_IsCheckTargetHp && CurAttackPawn != null)
        {
            float hpRate = CurAttackPawn.Health / (float)CurAttackPawn.maxHealth;
            if (hpRate < this.assist_stopWhenTargetHpRate)
            {
                if (assist_isEnter)
                {
                    LeaveAssistMode();
                }
                IssuseIdle();
                this.CurAttackPawn = null;
            }
        }
    }

    /// <summary>
    /// Returns false and changes nothing if already in assist mode, or if the target is null, has
    /// no FController, or is below the health threshold. On success it issues the attack and starts
    /// the lock timer.
    /// </summary>
    public bool EnterAssistMode(GameObject target)
    {
        if (assist_isEnter)
        {
            FDebug.LogError("call EnterAssistMode, but this.isEnterAssist == true!!!");
            return false;
        }

        if (target == null)
            return false;

        FController controller = target.GetComponent<FController>();
        if (controller == null)
            return false;

        float hpRate = controller.MyPawn.Health /(float) controller.MyPawn.maxHealth;
        if (hpRate < assist_stopWhenTargetHpRate)
        {
            return false;
        }

        IssuseAttackTarget(target);
        assist_isEnter = true;
        lockStartTime = Time.time;
        return true;
    }

    /// <summary>
    /// Logs an error when called outside assist mode, but still clears the issued target and the
    /// flag.
    /// </summary>
    public void LeaveAssistMode()
    {
        if (!assist_isEnter)
        {
            FDebug.LogError("call EnterAssistMode, but this.isEnterAssist == false!!!");
        }
        this.curIssuseAttackTarget = null;
        assist_isEnter = false;
    }

    /// <summary>
    /// Damage adds up across hits. Example: with crouchWhenMaxHurt 20, hits of 8, 8 and 8 reach 24
    /// on the third hit, which resets the total to 0, idles and crouches for fCrouchTimeMax
    /// seconds.
    /// </summary>
    public void OnTakeDamage_Assist(int damage, FPawn instigatedBy, Vector3 hitLocation, Vector3 momentum, DamageType damageType)
    {
        curTotalHurt += damage;

        if (curTotalHurt > crouchWhenMaxHurt)
        {
            if (assist_isEnter)
            {
                LeaveAssistMode();
            }
            this.curIssuseAttackTarget = null;
            IssuseIdle();
            curTotalHurt = 0;
            if (aiConfig != null)
            {
                float duration = aiConfig.fCrouchTimeMax;
                StartCoroutine(StartCrouchingTimer(duration));
            }
        }
    }

    /// <summary>
    /// Picks a target in priority order: the nearest live vehicle if it lies within
    /// MAX_SEEK_VECHILE_ANGLE of the bunker's facing; a random unit kept by unitFilter; the nearest
    /// healthy bot; the player's target; then a random bot. Returns null if none applies.
    /// </summary>
    GameObject SeekEnemy_Assist()
    {
        List<FBotPawn> filterUnits = new List<FBotPawn>();
        Vector3 direction;
        float dis_square;

        // 找最近的机器敌人
        float min_dis_square = 99999;
        int min_bot_index = -1;

        float searchRangeSquare = this.searchRange * this.searchRange;
        // Vehicles are searched without the searchRange limit and without a health check.
        for (int i = 0; i < FVehicle.VehicleList.Count; i++)
        {
            if (FVehicle.VehicleList[i].isDead)
            {
                continue;
            }

            if (FVehicle.VehicleList[i] != null && FVehicle.VehicleList[i].GetController() != null)
            {
                direction = this.gameObject.transform.position - FVehicle.VehicleList[i].GetController().transform.position;
                dis_square = Vector3.SqrMagnitude(direction);
                if (dis_square < min_dis_square)
                {
                    min_dis_square = dis_square;
                    min_bot_index = i;
                }
            }
        }
        // The vehicle choice needs a current bunker; with none, the search falls through to bots.
        if (min_bot_index >= 0 && curAttackingBunker != null)
        {
            Vector2 attackForward = new Vector2(curAttackingBunker.transform.forward.x, curAttackingBunker.transform.forward.z); 
            Vector3 targetVc = FVehicle.VehicleList[min_bot_index].GetController().transform.position - curAttackingBunker.transform.position;
            Vector2 targetVcInXZ = new Vector2(targetVc.x, targetVc.z);//向量在xz平面的投影
            float cosV = Vector2.Angle(targetVcInXZ, attackForward);
            if (cosV < MAX_SEEK_VECHILE_ANGLE)
            {
                assist_IsCheckTargetHp = false;
                return FVehicle.VehicleList[min_bot_index].GetController().gameObject;
            }
        }

        // 找最近的敌人
        min_dis_square = 99999;
        min_bot_index = -1;

        for (int i = 0; i < FBotPawn.BotList.Count; i++)
        {
			if(FBotPawn.BotList[i].isDead)
			{
				continue;
			}

            float hpRate = FBotPawn.BotList[i].Health / (float)FBotPawn.BotList[i].maxHealth;
            // Only bots above the health threshold count as nearest; those also inside searchRange
            // are passed to unitFilter.
            if (hpRate > assist_stopWhenTargetHpRate)
            {
                direction = this.gameObject.transform.position - FBotPawn.BotList[i].GetController().transform.position;
                dis_square = Vector3.SqrMagnitude(direction);
                if (dis_square < min_dis_square)
                {
                    min_dis_square = dis_square;
                    min_bot_index = i;
                }

                if (dis_square < searchRangeSquare)
                {
                    filterUnits.Add(FBotPawn.BotList[i]);
                }
            }
        }
 
        //2.根据玩家策略选择,玩家身上有兵搭的技能是强制给身上的兵指定攻击目标。
        if (unitFilter != null)
        {
            List<GameObject> ass_targets = unitFilter.FilterUnits(filterUnits);
            if (ass_targets.Count > 0)
            {
                int i = UnityEngine.Random.Range(0, ass_targets.Count);
                assist_IsCheckTargetHp = true;
                return ass_targets[i];
            }
        }

        //4. 搜寻最近的怪物
        if (min_bot_index >= 0 && min_bot_index < FBotPawn.BotList.Count)
        {
            assist_IsCheckTargetHp = true;
            return FBotPawn.BotList[min_bot_index].GetController().gameObject;
        }

        //5. 玩家当前的攻击目标
        if (playerAttackTarget != null)
        {
            assist_IsCheckTargetHp = false;
            return playerAttackTarget;
        }

        //5. 随机寻找：目前环境中的怪。
        if (FBotPawn.BotList.Count > 0)
        {
            // This fallback draws from the whole BotList, without the death and health checks used
            // above.
            int randomBotIndex = UnityEngine.Random.Range(0, FBotPawn.BotList.Count);
            if (randomBotIndex >= 0 && randomBotIndex < FBotPawn.BotList.Count)
            {
                assist_IsCheckTargetHp = false;
                return FBotPawn.BotList[randomBotIndex].GetController().gameObject;
            }
        }
        assist_IsCheckTargetHp = true;
        return null;
    }
    #endregion


    #region Update_Protect
    /// <summary>
    /// While locked, leaves protect mode once lockTargetTime has passed; otherwise tries a new
    /// random target every 0.5 s.
    /// </summary>
    private void Update_Protect()
    {
        if (protect_isEnter)
        {
            if (Time.time - lockStartTime > lockTargetTime)
            {
                LeaveProtectMode();
            }
        }
        else
        {
            if (Time.time - lastCheckTime > 0.5f)
            {
                EnterProtectMode();
                lastCheckTime = Time.time;
            }
        }
    }

    /// <summary>
    /// Fails if already in protect mode, if attackPlayerBots is empty or if the drawn entry is
    /// null. On success it raises the EventFlag_Brand5 timer for 10 s, aimed at the chosen unit.
    /// </summary>
    public bool EnterProtectMode()
    {
        if (protect_isEnter)
        {
            FDebug.LogError("call EnterProtectMode, but this.protect_isEnter == true!!!");
            return false;
        }


        if (attackPlayerBots.Count <= 0)
        {
            return false;
        }
        // The integer Random.Range excludes its upper bound, so the index stays within 0 to
        // Count-1.
        int targetIndex = UnityEngine.Random.Range(0, attackPlayerBots.Count);
        attackTarget = attackPlayerBots[targetIndex];
        if (attackTarget == null)
            return false;

        lockStartTime = Time.time;

        EventFlagTimer etimer = eventFlagTimers[(int)EAIResponsePlayer.EventFlag_Brand5];
        etimer.FlagValue = true;
        etimer.Duration = 10f;
        etimer.Target = attackTarget;

        protect_isEnter = true;

        return true;
    }

    public void LeaveProtectMode()
    {
        if (!protect_isEnter)
        {
            FDebug.LogError("call LeaveProtectMode, but this.protect_isEnter == false!!!");
        }
        attackTarget = null;
        protect_isEnter = false;
    }

    /// <summary>
    /// Same damage build-up as the assist handler, but the issued attack target is left in place.
    /// </summary>
    public void OnTakeDamage_Protect(int damage, FPawn instigatedBy, Vector3 hitLocation, Vector3 momentum, DamageType damageType)
    {
        curTotalHurt += damage;

        if (curTotalHurt > crouchWhenMaxHurt)
        {
            if (protect_isEnter)
            {
                LeaveProtectMode();
            }
            IssuseIdle();
            curTotalHurt = 0;
            if (aiConfig != null)
            {
                float duration = aiConfig.fCrouchTimeMax;
                StartCoroutine(StartCrouchingTimer(duration));
            }
        }
    }
    #endregion


    #region Update_Violent
    /// <summary>
    /// Re-issues the attack whenever the player's target differs from the current one; no lock time
    /// applies.
    /// </summary>
    private void Update_Violent()
    {
        if (playerAttackTarget != null && playerAttackTarget != curAttackTarget)
        {
            IssuseAttackTarget(playerAttackTarget);
        }
    }

    public void OnTakeDamage_Violent(int damage, FPawn instigatedBy, Vector3 hitLocation, Vector3 momentum, DamageType damageType)
    {
        curTotalHurt += damage;

        if (curTotalHurt > crouchWhenMaxHurt)
        {
            IssuseIdle();
            this.curIssuseAttackTarget = null;
            curTotalHurt = 0;
            if (aiConfig != null)
            {
                float duration = aiConfig.fCrouchTimeMax;
                StartCoroutine(StartCrouchingTimer(duration));
            }
        }
    }
    #endregion

    /// <summary>
    /// Setting the property stores the value and reapplies InitLansquenetParam. A null value is
    /// stored but leaves the current tuning unchanged.
    /// </summary>
    public tdrStruct.ResLansquenetParam LansquenetParam
    {
        get { return lansquenetParam; }
        set
        {
            lansquenetParam = value;
            InitLansquenetParam(value);
        }
    }

    public void InitLansquenetParam(tdrStruct.ResLansquenetParam p)
    {
        if (p == null)
        {
            return;
        }
        // With no pawn, or at level 0, no growth is added.
        int budgeLevel = 0;
        if (myPawn != null && myPawn.level > 0)
        {
            budgeLevel = myPawn.level;
        }

        // Example: fLockTargetTime 2 and fLockTargetTimeGrow 0.5 at level 3 give 3.5 s. Results at
        // or below 1 are raised to 1.
        lockTargetTime = p.fLockTargetTime + budgeLevel * p.fLockTargetTimeGrow;
        if (lockTargetTime <= 1)
        {
            lockTargetTime = 1;
        }
        assist_stopWhenTargetHpRate = p.fStopFireWhenHpRate + budgeLevel * p.fStopFireWhenHpRateGrow;
        if (assist_stopWhenTargetHpRate < 0)
        {
            assist_stopWhenTargetHpRate = 0;
        }

        // The growth product is truncated to int before it is added; for example, level 3 × 0.4 =
        // 1.2 adds 1 bullet.
        minBulletNum = p.iMinBulletNum + (int)(budgeLevel * p.fMinBulletNumGrow);
        if (minBulletNum < 0)
        {
            minBulletNum = 0;
        }
        crouchWhenMaxHurt = p.fMaxHurtWhenCrouch + budgeLevel * p.fMaxHurtWhenCrouchGrow;
        // With a floor of 5, a crouch can only trigger after more than 5 damage in total.
        if (crouchWhenMaxHurt < 5)
        {
            crouchWhenMaxHurt = 5;
        }

        FLansquenetPawn lansquenetPawn = myPawn as FLansquenetPawn;

        if (lansquenetPawn != null)
        {
            // When the pawn's lansquenet data is found, its attribute values replace the crouch
            // threshold, bypassing the floor of 5, and set both crouch time bounds and crouchTime.
            FTempLansquenetData lansquenet = FLansquenetManager.Instance.FindLansquenetData(lansquenetPawn.lansquenetGID);
            if (lansquenet != null)
            {
                crouchWhenMaxHurt = lansquenet.attrCalculator.AIBeDeamageAvoid;
                aiConfig.fCrouchTimeMin = lansquenet.attrCalculator.AICrouchDuration;
                aiConfig.fCrouchTimeMax = lansquenet.attrCalculator.AICrouchDuration;
                crouchTime = lansquenet.attrCalculator.AICrouchDuration;
            }

        }

    }

    protected override void Update()
    {
        base.Update();
		if(!isChlgAwradLevel)
		{
			switch (mercenaryType)
			{
				case EMercenaryType.Assist:
					Update_Assist();
					break;
				case EMercenaryType.Protect:
					Update_Protect();
					break;
				case EMercenaryType.Violent:
					Update_Violent();
					break;
			}
		}
		else
		{
			// On award levels, a new target is sought only when there is no live pawn target.
			// Firing starts only when the weapon is neither reloading nor already firing, and it
			// stops whenever there is no live target.
			if((CurAttackPawn == null) || (CurAttackPawn != null && CurAttackPawn.isDead))
			{
				curAttackTarget = SeekChlgAwradEnemy();
			}
			if(curAttackTarget != null && CurAttackPawn != null && !CurAttackPawn.isDead)
			{
				if(myWeaponManager != null && myWeaponManager.currentWeapon != null)
				{
					myWeaponManager.currentWeapon.SetWeaponTarget(curAttackTarget);
					if (!myWeaponManager.currentWeapon.Reloading && !myWeaponManager.currentWeapon.IsFiring())
					{
						SwitchState(FAIController.EAIState.AIState_Shooting);
						myWeaponManager.currentWeapon.StartFire();
					}
				}
			}
			else
			{
				if ((null != myWeaponManager) && (null != myWeaponManager.currentWeapon))
				{
					myWeaponManager.currentWeapon.StopFire(false);
				}
			}
		}
    }

    public override void OnTakeDamage(int damage, FPawn instigatedBy, Vector3 hitLocation, Vector3 momentum, DamageType damageType)
    {
        // On award levels the mercenary ignores all damage; in PVP, so does an inactive object.
        if (isChlgAwradLevel) return;
		
		if (FGlobalMiscData.Instance.IsPVPMode() && !gameObject.activeSelf) return;

        base.OnTakeDamage(damage, instigatedBy, hitLocation, momentum, damageType);
        // While the crouch timer runs, hits still reach the base handler but are not added to
        // curTotalHurt here, so no new crouch starts during a crouch.
        if (!isCrouchingByOverMaxHurt)
        {
            switch (mercenaryType)
            {
                case EMercenaryType.Assist:
                    OnTakeDamage_Assist(damage, instigatedBy, hitLocation, momentum, damageType);
                    break;
                case EMercenaryType.Protect:
                    OnTakeDamage_Protect(damage, instigatedBy, hitLocation, momentum, damageType);
                    break;
                case EMercenaryType.Violent:
                    OnTakeDamage_Violent(damage, instigatedBy, hitLocation, momentum, damageType);
                    break;
            }
        }
    }
    public override GameObject SeekEnemy()
    {
        // A blind or invisible mercenary never picks a target; only Assist uses its own search.
        if (IsInBlind)
            return null;

        if (MyPawn && !MyPawn.IsVisible)
            return null;

        switch (mercenaryType)
        {
            case EMercenaryType.Assist:
                return SeekEnemy_Assist();
            default:
                return base.SeekEnemy();
        }
    }

    public override bool NeedReloadWhenAttack()
    {
        // Reloads when the clip holds minBulletNum rounds or fewer; with minBulletNum 0, only an
        // empty clip triggers a reload.
        if (myWeaponManager != null && myWeaponManager.currentWeapon != null
            && myWeaponManager.currentWeapon.curAmmoInCharge <= minBulletNum)
        {
            return true;
        }
        return false;
    }

    protected override void OnSpawned()
    {
        base.OnSpawned();
        this.isCrouchingByOverMaxHurt = false;
        // Checked on each spawn. On an award level the behavior tree is disabled and its component
        // turned off, so Update drives the firing.
        isChlgAwradLevel = FChallengeManager.IsCurAwardLevel() || FChallengeNewManager.Instance.IsCurrentAwardLevel();
        if (isChlgAwradLevel && curBt != null)
        {//关闭行为树
            curBt.DisableBehavior(true);
            curBt.enabled =false;
        }
    }

    public override bool IsStandState()
    {
        bool IsStand = false;
        // Returns false without a bunker or FAIAttackPosition. Stand poses always count as
        // standing; None and crouch poses count as standing only while the animator's beFighting
        // flag is set.
        if (curAttackingBunker != null)
        {
            FAIAttackPosition attackPos = curAttackingBunker.GetComponent<FAIAttackPosition>();
            if (attackPos != null)
            {
                switch (attackPos.attackPoseType)
                {
                    case EAttackPoseType.EAttackPoseType_None:
                        if (MyAnimator != null)
                        {
                            IsStand = MyAnimator.GetBool("beFighting"); //开火为站立姿势
                        }
                        break;
                    case EAttackPoseType.EAttackPoseType_Crouch_L:
                    case EAttackPoseType.EAttackPoseType_Crouch_R:
                        if (MyAnimator != null)
                        {
                            IsStand = MyAnimator.GetBool("beFighting"); //开火为站立姿势
                        }
                        break;
                    case EAttackPoseType.EAttackPoseType_Stand_L:
                    case EAttackPoseType.EAttackPoseType_Stand_R:
                    case EAttackPoseType.EAttackPoseType_Stand_Shoot:
                        IsStand = true;
                        break;
                }
            }
        }
        return IsStand;
    }

    public override void NotifyStartReload(FWeapon weapon)
    {
        base.NotifyStartReload(weapon);
        if (actionSender != null)
        {
            int type = 0;
            // GetWeaponInstId returns the instance id and fills type through the ref argument.
            int weaponId = GetWeaponInstId(ref type);
            actionSender.SendReloadWeapon(type, weaponId, false);
        }
    }

    /// <summary>
    /// Keeps isCrouchingByOverMaxHurt true for the given number of seconds; OnSpawned also clears
    /// it.
    /// </summary>
    IEnumerator StartCrouchingTimer(float time)
    {
        isCrouchingByOverMaxHurt = true;
        yield return new WaitForSeconds(time);
        isCrouchingByOverMaxHurt = false;
        yield return null;
    }
};
