/*
 * Runs a one-shot rocket skill as a timed phase machine. StartSkill checks CanUse, moves the
 * owner's weapon manager onto the skill weapon loaded with a single round, and enters the equip
 * phase. Update then calls OnPhaseEnd each time the current phase's configured duration runs out.
 * The wait-confirm phase ends through PlayerConfirm or, for a locally controlled pawn, its
 * timeout; both reach DoLaunch through OnPhaseEnd, while SimPlayerConfirm calls DoLaunch directly.
 * Later phases switch back to the remembered weapon, and OnLaunchRocketEnd restores the animator.
 * curPhase, lastWeaponIndex and the phase timing are shared by all these methods.
 */
using UnityEngine;

public class FLaunchRocketRoutine : FSkillRoutine
{
    #region field
    // 炸药
    public FWeapon skillWeaponTemplate;
    public FWeapon skillWeaponTemplate_Festival;
    /// <summary>
    /// Time.time when the current phase began; Update compares it with phaseDuration to decide when
    /// OnPhaseEnd runs.
    /// </summary>
    private float phaseStartTime;
    // 【阶段1】处于状态前奏阶段（在pc中是切换之前，在移动端是切换并举起之后）
    // 【阶段2】已经切换成功
    // 【阶段3】等待玩家点击确定按钮
    // 【阶段4】等待到某个帧发射炸药
    // 【阶段5】准备播收会武器切换动作
    // 【阶段6】播完收回武器动作
    public LaunchRocketPhase curPhase;
    /// <summary>
    /// Length in seconds of the current phase, reloaded from phaseList by SetNextPhaseProperty; 0.5
    /// holds only until the first phase is set.
    /// </summary>
    private float phaseDuration = 0.5f;

    /// <summary>
    /// Per-phase timing and animator parameters, indexed by the LaunchRocketPhase value cast to
    /// int; the seven slots match the case labels [0] to [6] in OnPhaseEnd. An index past the end
    /// makes SetNextPhaseProperty finish the skill.
    /// </summary>
    public PhaseData[] phaseList = new PhaseData[7];
    private FWeapon rocketWeapon = null;
    /// <summary>
    /// Weapon slot to return to after the launch; -1 means none is pending. SwitchToLastWeapon
    /// resets it to -1, so only the first of the several calls that reach it actually switches.
    /// </summary>
    private int lastWeaponIndex = -1;
    private int skillWeaponIndex;
    private FWeaponManager weaponMgr;
    private float standUpStartTime;

    /// <summary>
    /// Set by StartSkill so that the first Update past the stand-up wait sends the missile-lock
    /// notice once.
    /// </summary>
    private bool _showLocked = false;
    #endregion

    protected override void OnDestroy()
    {
        base.OnDestroy();
        skillWeaponTemplate = null;
        rocketWeapon = null;
        weaponMgr = null;
    }

    public override void Init(FPawn owner, FWeaponManager ownerWeaponMgr, 
        tdrStruct.ResSkillBase skillBase, int skillPower)
    {
        // The manager passed to the base here is the parameter; the field is stored further
        // below.
        base.Init(owner, ownerWeaponMgr, skillBase, skillPower);
        // The festival template replaces the normal one only for human, simulated or offline
        // pawns, and it must be chosen before CreateWeapon below for the created weapon to use it.
        if (FGameManager.Instance.IsIDIPFestivalActive && (owner.IsHummanControlled() || owner.IsSimPawn() || owner.IsOfflinePawn()))
        {
            skillWeaponTemplate = skillWeaponTemplate_Festival;
        }
        weaponMgr = ownerWeaponMgr;
        if (skillWeaponTemplate != null)
            weaponMgr.CreateWeapon(skillWeaponTemplate, true);
    }

    #region implements interface

    public override bool IsInSkillState()
    {
        // Mirrors IsCanToggleCrouch: in every phase except PHASE_NONE the skill counts as active
        // and crouch toggling is blocked.
        if (curPhase != LaunchRocketPhase.PHASE_NONE) return true;
        else return false;
    }

    public override bool IsCanToggleCrouch()
    {
        if (curPhase != LaunchRocketPhase.PHASE_NONE) return false;
        else return true;
    }
    #endregion
    protected override void Update()
    {
        base.Update();
        if (!bRunning) return;
        //等玩家站起来了再开始放技能
        if (bWaitingStandUp)
        {
            // The phase timer below is not checked while waiting. StartLaunchLogic has already set
            // phaseStartTime, so time spent standing up counts against the equip phase, and that
            // phase may end on the first frame after the pawn stands.
            if (ownerPawn.controller.IsStandState()) bWaitingStandUp = false;

            // stop gesture if player doesn't got up after a few time
            if (bWaitingStandUp && Time.time > standUpStartTime + 5.0f)
            {
                FDebug.LogError("Player don't stand up after a long time!!");
                // After 5 seconds the wait is dropped and the phases go on even though the pawn is
                // not standing.
                bWaitingStandUp = false;
            }
            return;
        }
        if (_showLocked)
        {
            // Cleared first so the lock notice goes out only once per StartSkill. Team games
            // broadcast it through the PVP notify center with the owner's team and position. Other
            // modes notify only the local player, and only when the target is tagged Player or
            // Bunker.
            _showLocked = false;
            //锁定逻辑
            if (FGlobalMiscData.Instance.IsTeamGame())
            {
                // Facing sent with the lock notice: player and AI controllers use the pawn's
                // forward vector, a simulated controller uses its FaceWishDir, and any other
                // controller sends Vector3.zero.
                Vector3 faceWishDir;
                if (ownerPawn.controller is FPlayerController || ownerPawn.controller is FAIController)
                {
                    faceWishDir = ownerPawn.transform.forward;
                }
                else
                {
                    FSimulateController _customController = ownerPawn.controller as FSimulateController;
                    faceWishDir = (_customController != null)?_customController.FaceWishDir:Vector3.zero;
                }
                FGameManager.Instance.PVPNotifyCenter.NotifILockedByMissile(ownerPawn.teamNum, ownerPawn.transform.position, faceWishDir, 20.0f);
            }
            else{
                if (skillTarget != null)
                {
                    if (skillTarget.CompareTag("Player") || skillTarget.CompareTag("Bunker"))
                    {
                        if (FPlayerController.Instance != null)
                        {
                            FPlayerController.Instance.SetIsLockedByMissile(null);
                        }
                    }
                }
            }
        }

        if (curPhase != LaunchRocketPhase.PHASE_NONE)
        {
            // The comparison is strictly greater than, so a phase lasts at least its duration, and
            // at most one phase advances per frame.
            if (Time.time >  phaseStartTime + phaseDuration)
            {
                OnPhaseEnd();
            }
        }
    }

    private void OnPhaseEnd()
    {
        switch (curPhase)
        {
            //[0]
            case LaunchRocketPhase.PHASE_NONE:
                // PHASE_NONE and PHASE_PRE both go straight to the equip phase.
                curPhase = LaunchRocketPhase.PHASE_EQUIP_WEAPON;
                SetNextPhaseProperty((int)curPhase);
                break;

            //[1]
            case LaunchRocketPhase.PHASE_PRE:
                curPhase = LaunchRocketPhase.PHASE_EQUIP_WEAPON;
                SetNextPhaseProperty((int)curPhase);
                break;

            //[2]
            case LaunchRocketPhase.PHASE_EQUIP_WEAPON:
                curPhase = LaunchRocketPhase.PHASE_WAIT_CONFIRM;
                SetNextPhaseProperty((int)curPhase);

                FPlayerController player = ownerPawn.controller as FPlayerController;
                if (player != null)
                {
                    // Uses the wait-confirm duration that was just loaded, so the countdown shown
                    // matches this phase's timeout.
                    player.ShowFireDeadline(phaseList[(int)curPhase].phaseDuration);
                }
                //ai默认选中敌人
                if (ownerPawn.controller is FAIController)
                {
                    FWeapon gun = weaponMgr.currentWeapon;
                    if (null != gun)
                    {
                        // Outside PVP an AI owner aims its current weapon at skillTarget and, if
                        // that weapon is a rocket launcher, shows its laser.
                        if (!FGlobalMiscData.Instance.IsPVPMode())
                        {
                            gun.SetWeaponTarget(skillTarget);
                            FWeapon_RocketLancher rocketLancher = gun as FWeapon_RocketLancher;
                            if (null != rocketLancher)
                            {
                                rocketLancher.FlashLaser();
                                // The laser aim point is set only when there is a target.
                                if (skillTarget != null)
                                    rocketLancher.SetLaserRayAimPoint(skillTarget.transform.position);
                                rocketLancher.SetLaserRayVisible(true);
                            }
                        }
                    }
                }
                if (ownerPawn.controller is FOfflinePlayerAIController)
                {
                    // Invoke finds the method by its name, so renaming OnAIConfirmLaunch silently
                    // stops the one-second auto-confirm. If the phase has changed by then,
                    // PlayerConfirm ignores the call.
                    Invoke("OnAIConfirmLaunch" , 1.0f);
                }
                break;
            //[3]
            case LaunchRocketPhase.PHASE_WAIT_CONFIRM:
                //只有本地玩家才会发射火箭弹
                if (ownerPawn.IsLocallyControlled())
                {
                    // Non-local pawns stay in this phase after its timeout. Update keeps calling
                    // OnPhaseEnd, but nothing changes until SimPlayerConfirm or StopSkill moves
                    // them on.
                    DoLaunch(skillTarget);
                    curPhase = LaunchRocketPhase.PHASE_LAUNCH_ROCKET;
                    SetNextPhaseProperty((int)curPhase);
                }
                break;
            //[4]
            case LaunchRocketPhase.PHASE_LAUNCH_ROCKET:
                {
                    curPhase = LaunchRocketPhase.PHASE_PUTDOWN_WEAPON;
                    SetNextPhaseProperty((int)curPhase);

                    // Switching back here resets lastWeaponIndex to -1, so OnLaunchRocketEnd later
                    // does not switch again.
                    SwitchToLastWeapon();
                }
                break;

            //[5]
            case LaunchRocketPhase.PHASE_PUTDOWN_WEAPON:
                curPhase = LaunchRocketPhase.PHASE_END;
                SetNextPhaseProperty((int)curPhase);
                break;

            //[6]
            case LaunchRocketPhase.PHASE_END:
                OnLaunchRocketEnd();

                curPhase = LaunchRocketPhase.PHASE_NONE;
                break;
            default:
                break;
        }
    }

    private void OnAIConfirmLaunch()
    {
        if (skillTarget != null)
        {
            PlayerConfirm(skillTarget.transform.position);
        }
        else
        {
            // Without a target the confirm still goes through, with Vector3.zero as the aim point,
            // so the skill still advances.
            FDebug.LogError("skill target IS NULL!");
            PlayerConfirm(Vector3.zero);
        }
    }

    private void OnLaunchRocketEnd()
    {
        // -1 is the usual case, because the launch phase has already switched back. A set index
        // means the skill ended by another path, such as an out-of-range phase in
        // SetNextPhaseProperty.
        if (lastWeaponIndex != -1)
        {
            FFileLogger.LogError("FLaunchRocketRoutine::SetNextPhaseProperty\tlastWeaponIndex != -1, switch to last weapon");
            SwitchToLastWeapon();
        }

        OnSkillEnd();

        // StartLaunchLogic set layer 1 to weight 0; setting it back to 1 here restores it.
        ownerAnimator.SetLayerWeight(1, 1.0f);
        curPhase = LaunchRocketPhase.PHASE_NONE;
        bRunning = false;

        ownerAnimator.SetBool("IsBazookaEquip", false);
        ownerAnimator.SetInteger("SkillID", 0);

        // Crouches again only when StartSkill set this flag, which it does outside free-move mode;
        // finishCrounchTime records when the crouch should be done.
        if (bShouldCrounchWhenSkillEnd)
        {
            ownerPawn.controller.Crouch();
            finishCrounchTime = Time.time + crouchNeedTime;
        }
    }

    private void SetNextPhaseProperty(int phaseIndex)
    {
        // Example: with the default seven-entry list, an index of 7 or more ends the skill at once
        // instead of reading past the array.
        if (phaseIndex >= phaseList.Length)
        {
            OnLaunchRocketEnd();
            FDebug.Log("invalid phaseIndex=" + phaseIndex);
            return;
        }
        // Timing is set before the animator check, so phases still advance when there is no
        // animator.
        phaseDuration = phaseList[phaseIndex].phaseDuration;
        phaseStartTime = Time.time;

        if (ownerAnimator == null) return;
        // Each entry writes one animator parameter as a bool or an int; any other type is logged
        // and skipped.
        for (int i = 0; i < phaseList[phaseIndex].animProperties.Length; i++)
        {
            if (phaseList[phaseIndex].animProperties[i].propertyType == AnimPropertyType.PROPERTY_TYPE_BOOL)
            {
                ownerAnimator.SetBool(phaseList[phaseIndex].animProperties[i].propertyName,
                    phaseList[phaseIndex].animProperties[i].boolValue);
            }
            else if (phaseList[phaseIndex].animProperties[i].propertyType == AnimPropertyType.PROPERTY_TYPE_INT)
            {
                ownerAnimator.SetInteger(phaseList[phaseIndex].animProperties[i].propertyName,
                    phaseList[phaseIndex].animProperties[i].intValue);
            }
            else
            {
                FDebug.Log("===========Unkown propertyType=" + phaseList[phaseIndex].animProperties[i].propertyType);
            }
        }
    }

    public override bool CanUse()
    {
        // Simulated skills skip every check, including cooldown and item count.
        if (IsSimSkill()) return true;

        if (bRunning) return false;
        if (Time.time < lastUseSkillTime + coolDown) return false;
        if(curPhase != LaunchRocketPhase.PHASE_NONE)
        {
            FDebug.Log("curPhase =" + curPhase);
            return false;
        }
        //功能道具:远程火箭弹
        if (ownerPawn.IsHummanControlled() && !(ownerPawn is FPlayerVehicle))
        {
            // Human-controlled pawns that are not vehicles need at least one usable rocket item.
            if (FGlobalPlayerData.Instance.GetCanUseItemCount(itemResId)<= 0)
            {
                FDebug.Log("rocketCount =" + FGlobalPlayerData.Instance.GetCanUseItemCount(itemResId));
                return false;
            }

            FPlayerController pc = ownerPawn.controller as FPlayerController;
            if (pc != null)
            {
                // Aiming blocks the skill only in free-move PVP.
                if (pc.playerAiming && FGlobalMiscData.Instance.IsFreeMovePVP())
                {
                    return false;
                }

                if (pc.MyWeaponManager.IsSwitchingWeapon())
                {
                    return false;
                }
                //不站立时能换枪
                if (pc.IsMoving())
				{
					// A moving player is refused unless it is moving between bunkers in PVP. In
					// that case the check sets IsStopBetweenBunker on the controller and goes on,
					// so calling CanUse has this side effect.
					if(FGlobalMiscData.Instance.IsPVPMode() && pc.IsBunkerMoving)
					{
						pc.IsStopBetweenBunker = true;
					}
                    else
                    {
					    return false;
                    }
                }

                if (pc.IsCrouching()) return false;
                if (pc.MyWeaponManager.IsInSkillState()) return false;
            }
        }
        if (bWaitingStandUp)
        {
            return false;
        }
        return true;
    }
    /// <summary>
    ///参数1：skillTarget
    /// 参数2：animator
    /// 参数3：destPos
    /// 返回值：返回技能持续时间
    /// </summary>
    /// <param name="target"></param>
    /// <param name="animator"></param>
    /// <param name="destPos"></param>
    public override float StartSkill(GameObject target, Animator animator, Vector3 destPos)
    {
        if (!CanUse())
        {
            return 0f;
        }
        skillPosition = destPos;
        // Set to PRE before the checks below; each failure path puts it back to NONE, so CanUse
        // can pass again.
        curPhase = LaunchRocketPhase.PHASE_PRE;
        if (weaponMgr.SkillWeaponIndex < 0)
        {
            FFileLogger.Log("weaponMgr.SkillWeaponIndex=" + weaponMgr.SkillWeaponIndex + ",can't use skillWeapon!");
            curPhase = LaunchRocketPhase.PHASE_NONE;
            return 0f;
        }
        //如果武器正在reload ，则打断;不然会引起火箭弹的数量错误
        if (weaponMgr.currentWeapon != null && weaponMgr.currentWeapon.Reloading)
        {
            weaponMgr.currentWeapon.SkipReloading();
        }
        //非自由模式下使用火箭弹，如果站不起来，则下次什么也不发生
        if (!ownerPawn.controller.IsStandState() && !FGlobalMiscData.Instance.isFreeMoveMode && !ownerPawn.controller.StandUp())
        {
            // StandUp() is tried only when the pawn is not standing and not in free-move mode. A
            // false result aborts before bRunning is set or the weapon changes.
            curPhase = LaunchRocketPhase.PHASE_NONE;
            return 0f;
        }

        //是人玩家，才会有这方面的剧情通知
        FPlayerController pc = ownerPawn.controller as FPlayerController;
        if (pc != null)
        {
            if (!FGlobalMiscData.Instance.IsTeamGame())
            {
                pc.NotifyLaunchRocket();
            }
            FTaskManager.NotifyUseSkillBy(new FTaskTargetUseSkill() { obj = ownerPawn, skillType = ESkillType.ESkillType_LaunchRocket });
        }

        if (FGlobalMiscData.Instance.isFreeMoveMode)
        {
            // In free-move mode slot 3, the wait-confirm phase, lasts 10 seconds for a player
            // controller and 99999 for any other controller. The value stays in phaseList, so it
            // also applies to later uses of the skill.
            phaseList[3].phaseDuration = pc == null ? 99999 : 10;
        }

        bRunning = true;
        ownerAnimator = animator;
        skillTarget = target;

	    //在选择技能，面对屏幕上方时，自动站起来。
        if (ownerPawn.controller.IsStandState())
        {
            bWaitingStandUp = false;
            // Both branches set the crouch-back flag; only the free-move block below clears it,
            // along with the stand-up wait.
            bShouldCrounchWhenSkillEnd = true;
        }
        else
        {
            bWaitingStandUp = true;
            standUpStartTime = Time.time;
            bShouldCrounchWhenSkillEnd = true;
        }
        if (FGlobalMiscData.Instance.isFreeMoveMode)
        {
            bWaitingStandUp = false;
            bShouldCrounchWhenSkillEnd = false;
        }

        _showLocked = true;
        base.StartSkill(target, animator, destPos);
        StartLaunchLogic();
        if (ownerPawn.controller is FPlayerController)
        {
            FGameRoot.rootEventDispatcher.FireSynchorEvent(GameLogicEventDefs.EVENT_MAINPLAYER_THROWGRENADE_START, 0, 0);
        }
        return animLength;
    }
    /// <summary>
    /// 客户端发射ok
    /// </summary>
    /// <param name="newSkillPoint"></param>
    public override void PlayerConfirm(Vector3 newSkillPoint)
    {
        // Confirms count only during the wait-confirm phase, so repeated or late calls, including
        // the delayed AI confirm, do nothing.
        if (!bRunning || curPhase != LaunchRocketPhase.PHASE_WAIT_CONFIRM)
            return;
        base.PlayerConfirm(newSkillPoint);
        FPlayerController player = ownerPawn.controller as FPlayerController;
        if (player != null)
        {
            if (!FGlobalMiscData.Instance.isFreeMoveMode)
            {
                // Outside free-move mode, cuts at once to the aim pose for the side of the bunker
                // the player is on.
                ownerAnimator.CrossFade(player.CurBunker.BunkerSideType == (int)FBunker.SideType.SideType_Left ? "Bazooka_Aim_L" : "Bazooka_Aim_R", 0);
            }
            player.EndFireDeadline();
        }
        // OnPhaseEnd then launches only for a locally controlled pawn.
        OnPhaseEnd();
    }

    public override void SimPlayerConfirm(Vector3 newSkillPoint, short skillParse)
    {
        base.SimPlayerConfirm(newSkillPoint, skillParse);
        // Fast-forwards a remote copy: if it has not reached wait-confirm, OnPhaseEnd is called
        // until it does, and only then is the aim pose forced. Example: from PHASE_NONE two calls
        // give EQUIP, then WAIT_CONFIRM; from a later phase the loop does not run.
        bool isNeedAim = curPhase < LaunchRocketPhase.PHASE_WAIT_CONFIRM;

        while (curPhase < LaunchRocketPhase.PHASE_WAIT_CONFIRM)
        {
            OnPhaseEnd();
        }

        if (isNeedAim && !FGlobalMiscData.Instance.isFreeMoveMode)
        {
            FSimulateController player = ownerPawn.controller as FSimulateController;
            if (null != player)
            {
                ownerAnimator.CrossFade(player.CurBunker.BunkerSideType == (int)FBunker.SideType.SideType_Left ? "Bazooka_Aim_L" : "Bazooka_Aim_R", 0);
            }
        }

        if (null != rocketWeapon)
        {
            // Loads exactly one round into the weapon before firing.
            rocketWeapon.SetSimpulateAmmo(1);// 一颗炸药的子弹数量
        }

        // DoLaunch aims a simulated controller's weapon at skillPosition rather than at the target
        // argument.
        DoLaunch(null);
        curPhase = LaunchRocketPhase.PHASE_LAUNCH_ROCKET;
        SetNextPhaseProperty((int)curPhase);
    }

    public override bool StopSkill()
    {
        if (!bRunning) return true;
        // Running state is cleared first so Update stops advancing phases. The steps after it undo
        // what the phases set: the AI laser, the weapon, the countdown UI and the animator
        // parameters.
        bWaitingStandUp = false;
        bRunning = false;
        curPhase = LaunchRocketPhase.PHASE_NONE;
        if (ownerPawn.controller is FAIController)//是ai,则将红色的激光线关闭
        {
            FWeapon gun = weaponMgr.currentWeapon;
            FWeapon_RocketLancher rocketLancher = gun as FWeapon_RocketLancher;
            if (rocketLancher != null)
            {
                rocketLancher.SetLaserRayVisible(false);
            }
        }
        SwitchToLastWeapon();
        FPlayerController player = ownerPawn.controller as FPlayerController;
        if (player != null)
        {
            player.EndFireDeadline(); // 隐藏时间、按钮等设计
        }
        ownerAnimator.SetLayerWeight(1, 1.0f);
        ownerAnimator.SetBool("IsBazookaFire", false);
        ownerAnimator.SetBool("IsBazookaEquip", false);
        ownerAnimator.SetInteger("SkillID", 0);
        OnSkillEnd();
        return true;
    }

    private void StartLaunchLogic()
    {
        // If lastWeaponIndex already equals the skill slot, the slot to return to is left as it
        // is. Saving the current slot instead would make SwitchToLastWeapon return to the rocket
        // weapon itself.
        if (lastWeaponIndex != weaponMgr.SkillWeaponIndex)
            lastWeaponIndex = weaponMgr.currentWeaponIndex;
        else
        {
            FFileLogger.LogError("FLaunchRocketRoutine::StartLaunchLogic\tlastWeaponIndex == weaponMgr.SkillWeaponIndex,end skill " +
                "but not switch weapon!");
        }
        skillWeaponIndex = weaponMgr.SkillWeaponIndex;

        //切换到炸药枪
        weaponMgr.SwitchWeapon(skillWeaponIndex, false, false, false);
        rocketWeapon = weaponMgr.guns[skillWeaponIndex].gun;//取出炸药武器
        rocketWeapon.weaponAutoUseDisabled = true;
        // One round in the charge, nothing in reserve, and auto-reload and unlimited off, so
        // exactly one rocket can be fired. weaponAutoUseDisabled holds the weapon until DoLaunch
        // clears it.
        rocketWeapon.curAmmoInCharge = 1;
        rocketWeapon.ammoPerCharge = 1;
        rocketWeapon.curTotalAmmo = 0;//只发射一枚
        rocketWeapon.totalAmmo = 0;
        rocketWeapon.autoReload = false;
        rocketWeapon.unlimited = false;
        //对炸药武器进行特殊处理
        rocketWeapon.SetSkillId(skillId , skillPower);

        // Layer 1 stays muted for the whole skill; OnLaunchRocketEnd and StopSkill set it back to
        // 1.
        ownerAnimator.SetLayerWeight(1, 0f);
        curPhase = LaunchRocketPhase.PHASE_EQUIP_WEAPON;
        // The literal 2 must stay equal to the value of PHASE_EQUIP_WEAPON, as the [2] case label
        // marks.
        SetNextPhaseProperty(2);

        FWeapon_RocketLancher rocketLancher = rocketWeapon as FWeapon_RocketLancher;

        RecordTable<tdrStruct.ResSkillRange> skillRangeTable = FTableMgr.Instance.SkillRangeTable;
        // Range values apply only if the skill has a row in the skill range table and the weapon
        // is a rocket launcher. projectilePrefab takes precedence over pvpEnemyProjectilePrefab
        // when both exist. The values are written to the prefab's component, not to a spawned
        // projectile.
        if (skillRangeTable.ContainsKey(skillId) && rocketWeapon != null && rocketLancher != null)
        {
            bool isPVPMode = FGlobalMiscData.Instance.IsPVPMode();
            bool isFreeMovePVP = FGlobalMiscData.Instance.IsFreeMovePVP();
            tdrStruct.ResSkillRange resSkillRange = skillRangeTable.FindRecord(skillId);
            if (rocketLancher.projectilePrefab != null)
            {
                FProjectile projectile = rocketLancher.projectilePrefab.GetComponent<FProjectile>();
                SetProjectileProperty(projectile, resSkillRange, isPVPMode, isFreeMovePVP);
            }
            else if (rocketLancher.pvpEnemyProjectilePrefab != null)
            {
                FProjectile projectile = rocketLancher.pvpEnemyProjectilePrefab.GetComponent<FProjectile>();
                SetProjectileProperty(projectile, resSkillRange, isPVPMode, isFreeMovePVP);
            }
        }
    }

    private void SetProjectileProperty(FProjectile projectile , tdrStruct.ResSkillRange resSkillRange , bool isPVPMode , bool isFreeMovePVP)
    {
        if (projectile == null)
        {
            FDebug.LogForDebug("SetProjectileProperty failed! projectile is null!");
            return;
        }
        // The mode picks the column. Outside PVP the base values are used whatever isFreeMovePVP
        // is. In PVP the free-move PVP columns are used when isFreeMovePVP is true, and the PVP
        // columns otherwise. Example: isPVPMode true and isFreeMovePVP false give fPVPMaxRadius,
        // iPVPAttenuationType, fPVPAttenuationRadius and fPVPMaxAttenuation.
        projectile.explosionRadius = isPVPMode ? (isFreeMovePVP ? resSkillRange.fFreeMovePVPMaxRadius : resSkillRange.fPVPMaxRadius) : resSkillRange.fMaxRadius;
        projectile.AttenuationType = (tdrStruct.SkillAttenuationType)(isPVPMode ? (isFreeMovePVP ? resSkillRange.iFreeMovePVPAttenuationType : resSkillRange.iPVPAttenuationType) : resSkillRange.iAttenuationType);
        projectile.AttenuationRadius = isPVPMode ? (isFreeMovePVP ? resSkillRange.fFreeMovePVPAttenuationRadius : resSkillRange.fPVPAttenuationRadius) : resSkillRange.fAttenuationRadius;
        projectile.MaxAttenuation = isPVPMode ? (isFreeMovePVP ? resSkillRange.fFreeMovePVPMaxAttenuation : resSkillRange.fPVPMaxAttenuation) : resSkillRange.fMaxAttenuation;
    }

    private void DoLaunch(GameObject targetObj)
    {
        // Without a rocket weapon nothing fires, no item is used and the cooldown does not start.
        if (rocketWeapon == null) return;

        if (ownerPawn.controller is FSimulateController)
        {
            rocketWeapon.SetBotAimPoint(skillPosition);
        }
        else
        {
            rocketWeapon.SetWeaponTarget(targetObj);
        }
        // Turns the weapon back on after StartLaunchLogic disabled it and sets its damage to
        // skillValue before StartFire.
        rocketWeapon.weaponAutoUseDisabled = false;
        rocketWeapon.SetWeaponDamage(skillValue);
        rocketWeapon.StartFire();

        // Only the acting side sends the confirm: a human sends the aim point from
        // GetPlayerAimPostion(50f), a bot sends the weapon's own bot aim position.
        if (!IsSimSkill())
        {
            if (ownerPawn.IsHummanControlled())
            {
                SendConfirmSkill(GetPlayerAimPostion(50f), 0);
            }
            else
            {
                SendConfirmSkill(rocketWeapon.GetBotAimPosition(), 0);
            }
        }

        // The cooldown starts when the rocket fires, not at StartSkill. Human pawns that are not
        // vehicles also lose one carried item here, the same item count that CanUse checks.
        lastUseSkillTime = Time.time;
        if (ownerPawn.IsHummanControlled() && !(ownerPawn is FPlayerVehicle))
        {
            ownerPawn.controller.OnSkillUseTimeChanged(skillId , coolDown);
            FGlobalPlayerData.Instance.RemoveCarriedItem(itemResId, 1);
        }

        if (ownerPawn.controller is FPlayerController)
        {
            FGameRoot.rootEventDispatcher.FireSynchorEvent(GameLogicEventDefs.EVENT_MAINPLAYER_THROWGRENADE_END, 0, 0);
        }
    }

    private void SwitchToLastWeapon()
    {
        // lastWeaponIndex is reset to -1 whichever branch runs, so later calls from
        // OnLaunchRocketEnd or StopSkill do nothing.
        if (lastWeaponIndex >= 0)
        {
            weaponMgr.SwitchWeapon(lastWeaponIndex, false, true, true);
        }
        else
        {
            FFileLogger.Log("FLaunchRocketRoutine::SwitchToLastWeapon\tlastWeaponIndex < 0, not switch weapon");
        }
        lastWeaponIndex = -1;
    }
}
