/*
 * Runs a pawn's grenade-throw skill as a timed state machine driven from Update. StartSkill checks
 * CanUse, fixes the pawn's posture, spawns a pooled grenade held in the throwing hand and sets an
 * auto-throw deadline. Once the posture is right and the deadline passes or the player confirms,
 * StartThrowLogic schedules the release, the end of the animation and a short hold. ThrowGrenade
 * picks start and destination points by owner type, and a launch method frees the grenade and
 * gives it a velocity. Each launch sends phase-tagged SendConfirmSkill messages that
 * SimPlayerConfirm replays on simulated copies, and a local player is turned away and back around
 * the throw.
 */
using System;
using UnityEngine;
using protocol;

public class FThrowGrenadeRoutine : FSkillRoutine{
    /// <summary>
    /// Only FPlayerController owners use this window; in free-move mode StartSkill uses 10 seconds
    /// instead, and PlayerConfirm cuts the wait short by zeroing _autoThrowTime.
    /// </summary>
    const float _autoThrowDelta = 1.5f;             //自动投掷延迟时间

    public GameObject grenadePrefab;
    /// <summary>
    /// Swapped in by StartSkill only in PVP when the owner's team is not the local player's friend,
    /// and only if assigned; otherwise grenadePrefab is used.
    /// </summary>
    public GameObject pvpEnemyGrenadePrefab;        //pvp状态下不是锁玩家或掩体时使用的手雷
    
    public float maxThrowDistance = 100;
    
	public float granadeHightOffset = 0.3f;

    public AudioClip skillSound;
	public float skillSoundVolume = 1f;

    /// <summary>
    /// The grenade spawned in the hand, set from StartSkill until a launch method or StopSkill
    /// clears it. While it is non-null, CanUse and StartSkill refuse to begin another throw.
    /// </summary>
    FProjectile tobeThrowedGrenade = null;

    /// <summary>
    /// Time.time deadlines; a value of zero or less means the step is not pending. StartSkill sets
    /// tobeThrowGrenadeTime to -0.1 so the release check in Update stays off until StartThrowLogic
    /// arms it.
    /// </summary>
    float tobeThrowGrenadeTime;
    float finishThrowGrenadeTime;    
    float _takeGrenadeEndTime;      //表示拿出手雷的动作时间
    float _autoThrowTime;           //自动播放设计扔手雷，在这个时间前如按确认则正常扔，否则自动扔

    /// <summary>
    /// Added to the launch height for player throws when the animator's BunkerSideType is 0, so a
    /// crouched pawn throws from above cover.
    /// </summary>
    float PlayerCrouchThrowHightOffset = 0.45f;
    public FParabolaDrawer parabolaDrawer = null;       //画抛物
    public ExplodeRangeDrawer RangeDrawer = null;       //范围绘制

    /// <summary>
    /// Decides which branch Update, StartSkill and ThrowGrenade take: the player path crouches and
    /// rotates, and the other path stands and skips rotation. StartSkill recomputes it from the
    /// current controller.
    /// </summary>
    private bool _isPlayerController;

    private Quaternion startRotation;
    private Quaternion destRotation;
    private float rotateDuration = 0.1f;
    /// <summary>
    /// Three states: true while turning toward the throw direction, null while turning back after
    /// the animation (Update ends the skill when that finishes), false when no turn is active.
    /// </summary>
    private bool? isRotating;
    private float rotateStartTime;

    /// <summary>
    /// Launch position received in the FreeMoveThrowGrenade phase and used by the following
    /// SimThrowGrenade phase, so the two messages must arrive in that order.
    /// </summary>
    private Vector3 _SimFreeMoveStartPos;

    [Tooltip("自由移动模式下扔出手的速度")]
    public float FreeMoveThrowVelocity = 23f ;
    [Tooltip("自由移动模式下扔手雷据Y轴的偏移量")]
    public float FreeMoveThrowYOffset = 0.12f ;


    [Tooltip("主玩家自由移动PVP中在手中的材质")]
    public Material PlayerFreeMovePvpInHandMaterial ;
    [Tooltip("主玩家自由移动PVP下扔出手的材质")]
    public Material PlayerFreeMovePvpThrowMaterial ;

    [Tooltip("AI扔手雷的速度系数")]
    public float aiThrowVelocityFactor = 0.9f;

    #region  三八节使用的皮肤
	public GameObject grenadePrefab_Festival;
	public GameObject pvpEnemyGrenadePrefab_Festival;

    [Tooltip("主玩家自由移动PVP中在手中的材质")]
    public Material PlayerFreeMovePvpInHandMaterial_Festival ;
    [Tooltip("主玩家自由移动PVP下扔出手的材质")]
    public Material PlayerFreeMovePvpThrowMaterial_Festival ;
    #endregion

    /// <summary>
    /// Drops references to the prefab and the held grenade, and unloads the sound clip through
    /// Resources.UnloadAsset before clearing it.
    /// </summary>
    protected override void OnDestroy()
    {
        base.OnDestroy();
        grenadePrefab = null;

        Resources.UnloadAsset(skillSound);
        skillSound = null;

        tobeThrowedGrenade = null;
    }

    //初始化
    public override void Init(FPawn owner, FWeaponManager weaponMgr,
        tdrStruct.ResSkillBase skillBase, int skillPower)
    {
        // The festival swap below replaces the prefabs and free-move materials for this instance
        // only when the festival flag is on and the owner is human-controlled, simulated or
        // offline; every other owner keeps the defaults.
        base.Init(owner, weaponMgr, skillBase, skillPower);

        if(FGameManager.Instance.IsIDIPFestivalActive)
        {
            if(owner.IsHummanControlled() || owner.IsSimPawn() || owner.IsOfflinePawn())
            {
                grenadePrefab = grenadePrefab_Festival;
                pvpEnemyGrenadePrefab = pvpEnemyGrenadePrefab_Festival;
                PlayerFreeMovePvpInHandMaterial = PlayerFreeMovePvpInHandMaterial_Festival;
                PlayerFreeMovePvpThrowMaterial = PlayerFreeMovePvpThrowMaterial_Festival;
            }
            
        }
       

        if(parabolaDrawer == null)
        {
            // The parabola drawer is looked up under the weapon manager, while the range drawer is
            // looked up under this component's own object.
            parabolaDrawer = weaponMgr.GetComponentInChildren<FParabolaDrawer>();
        }

        if(RangeDrawer == null)
        {
            RangeDrawer = GetComponentInChildren<ExplodeRangeDrawer>();
        }

        if (owner != null)
        {
            _isPlayerController = owner.controller is FPlayerController;
        }
        else
        {
            _isPlayerController = owner is FPlayerPawn;
        }
    }

    /// <summary>
    /// Reports the skill as active while the end-of-animation deadline is pending as well as while
    /// bRunning is set.
    /// </summary>
    public override bool IsInSkillState()
    {
        if(finishThrowGrenadeTime > 0)
        {
            return true;
        }

        if(bRunning)
        {
            return true;
        }

        return false;
    }

    public override bool IsCanToggleCrouch()
    {
        return true;
    }

    /// <summary>
    /// Slerps the controller's rotation from startRotation to destRotation over rotateDuration and
    /// snaps to destRotation once time is up. It returns true only on that final frame, e.g. 0.05 s
    /// into a 0.1 s turn it sets the halfway rotation and returns false.
    /// </summary>
    private bool UpdateRotating()
    {
        // A duration at or below 0.01 skips interpolation, which also keeps the division below
        // from using a near-zero divisor.
        if (rotateDuration <= 0.01f || Time.time - rotateStartTime > rotateDuration)
        {
            isRotating = false;
            ownerPawn.controller.transform.rotation = destRotation;
            
            return true;
        }

        ownerPawn.controller.transform.rotation = Quaternion.Slerp(startRotation, destRotation,
            (Time.time - rotateStartTime) / rotateDuration);

        return false;
    }

	protected override void Update()
	{
		base.Update ();

		if(!bRunning) return;
        // Simulated skills are not timed here; their phases are driven by SimPlayerConfirm.
        if (IsSimSkill()) return;

        // First phase after StartSkill: wait until the posture fits the owner type and
        // _autoThrowTime has passed. For AI owners _autoThrowTime is 0, so they throw as soon as
        // they stand.
        if(bWaitingStandUp)
        {
            bool canThrow = false;

            if (_isPlayerController)
            {
                // A player may throw while crouched or at any time in free-move mode; non-player
                // owners must be standing.
                canThrow = FGlobalMiscData.Instance.isFreeMoveMode || ownerPawn.controller.IsCrouchState();
            }
            else
            {
                canThrow = ownerPawn.controller.IsStandState();
            }
            if( canThrow && Time.time > _autoThrowTime)
            {
                StartThrowLogic();
                bWaitingStandUp = false;
            }
            //主玩家自动下蹲
            else if (_isPlayerController && !FGlobalMiscData.Instance.isFreeMoveMode)
            {
                FController controller = ownerPawn.controller;
                if (controller != null)
                {
                    if (!controller.IsCrouchState())
                    {
                        controller.Crouch();
                    }
                }

            }

            return;
        }

        //检查手雷投掷时间
        if (_takeGrenadeEndTime > 0 ||
            (_isPlayerController && !ownerPawn.IsAiPawn() && !ownerPawn.IsSimPawn() && isRotating != null && isRotating.Value))
        {
            if (_isPlayerController && !ownerPawn.IsAiPawn() && !ownerPawn.IsSimPawn() && isRotating != null && isRotating.Value)
            {
                UpdateRotating();
            }
            
            if (Time.time < _takeGrenadeEndTime ||
                (_isPlayerController && !ownerPawn.IsAiPawn() && !ownerPawn.IsSimPawn() && isRotating != null && isRotating.Value))
            {
                return;
            }
            else
            {
                // Clears the hold so this block is skipped on later frames.
                _takeGrenadeEndTime = -1;
            }
        }

        // Third phase: release at tobeThrowGrenadeTime, which StartThrowLogic sets to
        // actionDelayDuration after the throw starts. Both fields are cleared so the release
        // happens only once.
        if (tobeThrowedGrenade != null && tobeThrowGrenadeTime > 0 && Time.time > tobeThrowGrenadeTime)
        {
            this.ThrowGrenade(skillTarget);
            tobeThrowGrenadeTime = -1;
            tobeThrowedGrenade = null;
        }

        // Fourth phase: when the animation time ends, reset the animator parameters, restore
        // crouch if needed and show the weapon again.
        if (finishThrowGrenadeTime > 0 && Time.time > finishThrowGrenadeTime)
        {
            finishThrowGrenadeTime = -1;
            if(ownerAnimator != null)
            {
                ownerAnimator.SetInteger("SkillID", 0);
                ownerAnimator.SetBool("IsGrenadeThrow", false);
            }
            //技能结束后按需恢复下蹲，自由移动模式下不下蹲
            if (bShouldCrounchWhenSkillEnd && !FGlobalMiscData.Instance.isFreeMoveMode)
            {
                ownerPawn.controller.Crouch();
            }
            if (ownerPawn.weaponManager != null && ownerPawn.weaponManager.currentWeapon != null)
            {
                ownerPawn.weaponManager.currentWeapon.SetWeaponVisible(true);
            }

            // Owners without the player rotation end the skill here; a local player instead swaps
            // the start and destination rotations and sets isRotating to null, so the block below
            // turns the pawn back.
            if(!_isPlayerController || ownerPawn.IsAiPawn() || ownerPawn.IsSimPawn())
            {
                OnSkillEnd();
                bRunning = false;
            }
            else
            {
                isRotating = null;
                //恢复设置角色的朝向
                var temp = startRotation;
                startRotation = destRotation;
                destRotation = temp;
                rotateStartTime = Time.time;
            }
        }

        // UpdateRotating runs only while isRotating is null and ends the skill on the frame the
        // return turn completes.
        if (_isPlayerController && !ownerPawn.IsAiPawn() && !ownerPawn.IsSimPawn() && isRotating == null && UpdateRotating())
        {
            FDebug.LogWarning("UpdateRotating end");

            OnSkillEnd();
            bRunning = false;
        }
    }

    /// <summary>
    /// A confirm before the auto-throw deadline is forwarded to the base class; a confirm after it
    /// is ignored. Either way _autoThrowTime becomes 0, so the next Update whose posture check
    /// passes starts the throw.
    /// </summary>
    public override void PlayerConfirm(Vector3 newSkillPoint)
    {
        bool bThrownAuto = Time.time >= _autoThrowTime;
        if (!bThrownAuto)
        {
            base.PlayerConfirm(newSkillPoint);
        }
        _autoThrowTime = 0;
    }

    public override void SimPlayerConfirm(Vector3 newSkillPoint, short skillParse)
    {
        base.SimPlayerConfirm(newSkillPoint, skillParse);
        _autoThrowTime = 0; //玩家按下了确认，不用自动扔了
        // skillParse is the phase number sent by SendConfirmSkill, converted back to the enum so
        // one message type can drive every phase.
        EThrowGrenadeSkillPhase enumParse = (EThrowGrenadeSkillPhase)Enum.ToObject(typeof(EThrowGrenadeSkillPhase), skillParse);
        switch (enumParse)
        {
            case EThrowGrenadeSkillPhase.EThrowGrenadeSkillPhase_TakeGrenade://扔手雷1：播放拿出手雷的动作
				{
					if(ownerAnimator != null)
					{
						ownerAnimator.SetBool("IsGrenadeThrow", true);
					}
					//环境音播放投掷手雷打开的声响
					if(ownerPawn != null && skillSound != null && FGlobalMiscData.IsPlaySound)
					{
						ownerPawn.audio.PlayOneShot(skillSound);
                    }
				}
                break;
            // In free-move PVP this phase always comes before SimThrowGrenade (see
            // FreeMoveThrowGrenade), so its point is stored for that next phase.
            case EThrowGrenadeSkillPhase.EThrowGrenadeSkillPhase_FreeMoveThrowGrenade ://解析自由移动模式下的扔手雷启始点
                _SimFreeMoveStartPos = newSkillPoint;               
                break;
            case EThrowGrenadeSkillPhase.EThrowGrenadeSkillPhase_SimThrowGrenade://扔手雷2：扔出去手雷
                Vector3 startPosition;
                // In free-move PVP the launch starts from the stored point and newSkillPoint is a
                // velocity rather than a position. Otherwise the launch starts from the held
                // grenade, raised for a crouched player.
                if (FGlobalMiscData.Instance.IsFreeMovePVP())
                {
                    startPosition = _SimFreeMoveStartPos;
                }
                else
                {
                    startPosition = tobeThrowedGrenade.transform.position;
                    if (_isPlayerController && ownerPawn.controller.MyAnimator.GetInteger("BunkerSideType")==0)
                    {
                        startPosition.y += PlayerCrouchThrowHightOffset;
                    }
                }                

                // Any skillPosition within 0.1 of the origin is treated as exactly zero.
                Vector3 temp = skillPosition.magnitude > 0.1f ? skillPosition : Vector3.zero;
                if (FGlobalMiscData.Instance.IsTeamGame())
                {
                    // The destination is passed by ref, so the notify call can replace it before
                    // the launch uses it.
                    FGameManager.Instance.PVPNotifyCenter.NotifyLockedByGrenade(ownerPawn.teamNum, ref temp,
                        tobeThrowedGrenade.explosionRadius, tobeThrowedGrenade);
                }

                if (FGlobalMiscData.Instance.IsFreeMovePVP())
                {
                    SimFreeMoveThrowGrenade(startPosition, newSkillPoint);
                }
                else
                {
                    ThrowGrenade(startPosition, temp);
                }
                
                

                // After the launch this copy cleans up at once, with the same animator, crouch and
                // weapon steps that Update runs at the end of the animation, and then ends the
                // skill.
                bWaitingStandUp = false;
                bRunning = false;

                finishThrowGrenadeTime = -1;
                if (ownerAnimator != null)
                {
                    ownerAnimator.SetInteger("SkillID", 0);
                    ownerAnimator.SetBool("IsGrenadeThrow", false);
                }

                //技能结束后按需恢复下蹲，自由移动模式下不下蹲
                if (bShouldCrounchWhenSkillEnd && !FGlobalMiscData.Instance.isFreeMoveMode)
                {
                    ownerPawn.controller.Crouch();
                }
                if (ownerPawn.weaponManager != null && ownerPawn.weaponManager.currentWeapon != null)
                {
                    ownerPawn.weaponManager.currentWeapon.SetWeaponVisible(true);
                }

                OnSkillEnd();
                bRunning = false;
                break;
        }
    }

    /// <summary>
    /// Checks run in order: prefab present, simulated skills allowed outright, player-only posture
    /// and state gates, cooldown, no throw already pending, target in range.
    /// </summary>
    public override bool CanUse()
    {
        if (grenadePrefab == null)
        {
            FDebug.Log("ThrowGrenade fail, grenadePrefab is null");
            return false;
        }

        if (IsSimSkill())
        {
            return true;
        }

        FPlayerController pc = ownerPawn.controller as FPlayerController;

        if (pc != null)
        {
            if (pc.playerAiming && FGlobalMiscData.Instance.IsFreeMovePVP())
            {

                return false;
            }

            if (pc.IsMoving())
            {
                // Moving normally blocks the throw, but in PVP a pawn moving between bunkers may
                // throw; CanUse then sets IsStopBetweenBunker on the controller as a side effect.
                if (FGlobalMiscData.Instance.IsPVPMode() && pc.IsBunkerMoving)
                {
                    pc.IsStopBetweenBunker = true;
                }
                else
                {
                    return false;
                }
            }  

            if (pc.IsStanding())
            {
                return false;
            }

            if (pc.MyWeaponManager.IsInSkillState())
            {
                return false;
            }
        }

        //cooldown
        if (Time.time < lastUseSkillTime + coolDown)
        {
            return false;
        }

        if (bWaitingStandUp || tobeThrowedGrenade != null)
        {
            return false;
        }

        //check distance to target
        if (!IsInSkillRange())
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// 锁定目标，角色开始施放技能
    /// </summary>
    /// <returns>施放技能的实际消耗时间</returns>
    /// <param name="target">攻击目标，可能为null</param>
    /// <param name="destPos">攻击目标位置</param>
    /// <param name="animator">动画控制器</param>
    public override float StartSkill(GameObject target, Animator animator, Vector3 destPos)
    {      
        // Repeats the pending-throw check before CanUse so a second start during a throw returns 0
        // right away.
        if (bWaitingStandUp || tobeThrowedGrenade != null)
        {
            //发射前一次没有完成丢掷手雷操作
            return 0.0f;
        }

        if (!CanUse())
        {
            return 0.0f;
        }

        if (ownerPawn != null)
        {
            _isPlayerController = ownerPawn.controller is FPlayerController;
        }

        bool isCrouchState = false;

        if (_isPlayerController)
        {
            //自由移动模式下，不需要站起来
            if(!FGlobalMiscData.Instance.isFreeMoveMode)
            {
                FController ownerController = ownerPawn.controller;
                isCrouchState = ownerController.IsCrouchState();

                //如果不是处于下蹲状态则进行下蹲操作
                if (!isCrouchState && !ownerController.Crouch())
                {
                    bRunning = false;
                    return 0.0f;
                }
            }            
        }
        else
        {
            // For non-player owners isCrouchState actually holds whether the pawn is already
            // standing, and the return value below uses it the same way.
            isCrouchState = ownerPawn.controller.IsStandState();

            //如果不是站起来状态则进行站起来操作
            if (!isCrouchState && !(ownerPawn.controller.StandUp()))
            {
                bRunning = false;
                return 0.0f;
            }
        }

        skillPosition = destPos;

        bRunning = true;
        ownerAnimator = animator;
        skillTarget = target;

        // A negative value keeps the release step in Update disabled until StartThrowLogic sets a
        // real time.
        tobeThrowGrenadeTime = -0.1f;
        
        //手雷发射等待时间
		FPlayerController pc = ownerPawn.controller as FPlayerController;
		if(pc != null)
		{
			//发送手雷使用记录
			pc.NotifyThrowGrenade();

			FTaskManager.NotifyUseSkillBy(new FTaskTargetUseSkill(){obj = ownerPawn, skillType = ESkillType.ESkillType_Grenade});

            // Player deadline: 10 s in free-move mode, 1.5 s otherwise, also shown on the HUD.
            // Simulated controllers get a deadline that is far in the future, and AI owners get 0,
            // so they throw as soon as they stand.
            float autoThrowDelta = FGlobalMiscData.Instance.isFreeMoveMode ? 10f : _autoThrowDelta ;
            //启动自动投掷
            _autoThrowTime = Time.time + autoThrowDelta;
            pc.ShowFireDeadline(autoThrowDelta);
		}
        else if(ownerPawn.controller is FSimulateController)
        {
            float time = 99999f;
            _autoThrowTime = Time.time + time;
        }
        else
        {
            _autoThrowTime = 0;
        }
		
        //生成手雷
        Transform hand = ownerPawn.GetThrowGrenadeHand();
        if(hand == null)
        {
            FDebug.Log("hand is null!");
            // Falls back to the pawn's root so a missing hand bone still gives the grenade a
            // parent.
            hand = ownerPawn.transform;
        }

        //将手的武器都隐藏
        if (ownerPawn.weaponManager != null && ownerPawn.weaponManager.currentWeapon != null)
        {
            ownerPawn.weaponManager.currentWeapon.SetWeaponVisible(false);
        }

        //生成手雷prefab并绑定到右手上
        GameObject grenadeObj_Prefab = grenadePrefab;
        if (FGlobalMiscData.Instance.IsPVPMode() && !FHUD.IsLocalPlayerFriend(ownerPawn.teamNum))
        {
            if (pvpEnemyGrenadePrefab != null)
            {
                grenadeObj_Prefab = pvpEnemyGrenadePrefab;
            }
        }
        // The grenade rides in the hand as a kinematic, gravity-free object with its collider and
        // FAutoRotate off; each launch method turns these back on.
        GameObject grenadeObj = FPoolUtils.Spawn(grenadeObj_Prefab, hand.position, Quaternion.identity, EPoolType.Projectile);
        grenadeObj.rigidbody.isKinematic = true;
        grenadeObj.rigidbody.useGravity = false;
        grenadeObj.collider.enabled = false;
        FAutoRotate fAutoRotate = grenadeObj.GetComponent<FAutoRotate>();
        if (fAutoRotate != null)
        {
            //暂时禁用
            fAutoRotate.enabled = false;
        }
        grenadeObj.transform.parent = hand;
        grenadeObj.transform.localPosition = new Vector3(0, 0, 0);
        tobeThrowedGrenade = grenadeObj.GetComponent<FProjectile>();
        tobeThrowedGrenade.ownerPawn = ownerPawn;
        tobeThrowedGrenade.damage = skillValue;
        tobeThrowedGrenade.skillId = skillId;
        tobeThrowedGrenade.skillPower = skillPower;

        if (FGlobalMiscData.Instance.IsFreeMovePVP())
        {
            // In free-move PVP the grenade's lifespan is set very long, since it may stay in hand
            // for up to the 10 s deadline.
            tobeThrowedGrenade.SetProjectileLifeSpan(99999);
            //主玩家手中的手雷使用专用材质
            if (_isPlayerController && null != PlayerFreeMovePvpInHandMaterial)
            {
                tobeThrowedGrenade.SetMaterial(PlayerFreeMovePvpInHandMaterial);
            }
        }
        //播放丢手雷动作
        ownerAnimator.SetInteger("SkillID", 1);
                
        //等待表演
        bWaitingStandUp = true;
        bShouldCrounchWhenSkillEnd = true;

        //获取技能范围，需将范围考虑到炸弹实体中
        RecordTable<tdrStruct.ResSkillRange> skillRangeTable = FTableMgr.Instance.SkillRangeTable;
        // When the skill has a range record, the explosion radius and attenuation values are
        // chosen by mode: free-move PVP fields, then PVP fields, then the default fields. Without
        // a record, the prefab's own values stay.
        if (skillRangeTable.ContainsKey(skillId))
        {
            bool isPvP = FGlobalMiscData.Instance.IsPVPMode();
            bool isFreePVP = FGlobalMiscData.Instance.IsFreeMovePVP();

            tdrStruct.ResSkillRange recSkillRange = skillRangeTable.FindRecord(skillId);
            tobeThrowedGrenade.explosionRadius = isPvP ? (isFreePVP?recSkillRange.fFreeMovePVPMaxRadius:recSkillRange.fPVPMaxRadius) : recSkillRange.fMaxRadius;
            tobeThrowedGrenade.AttenuationType = (tdrStruct.SkillAttenuationType)(isPvP ? (isFreePVP?recSkillRange.iFreeMovePVPAttenuationType:recSkillRange.iPVPAttenuationType) : recSkillRange.iAttenuationType);
            tobeThrowedGrenade.AttenuationRadius = isPvP ? (isFreePVP?recSkillRange.fFreeMovePVPAttenuationRadius:recSkillRange.fPVPAttenuationRadius) : recSkillRange.fAttenuationRadius;
            tobeThrowedGrenade.MaxAttenuation = isPvP ? (isFreePVP?recSkillRange.fFreeMovePVPMaxAttenuation:recSkillRange.fPVPMaxAttenuation) : recSkillRange.fMaxAttenuation;
        }

        base.StartSkill(target, animator, destPos);        
        
		if(ownerPawn.controller is FPlayerController)
		{
			FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.EventType_StartThrowGrenade, 0, 0);
		}

        // Adds 0.5 s to the reported time when the pawn first had to change posture. For example,
        // with animLength 1.2, a player who had to crouch gets 1.7.
        return isCrouchState ? animLength : animLength + 0.5f;
    }

    /// <summary>
    /// Starts the visible throw: it sends the TakeGrenade phase to sims, plays the take-out
    /// animation and sound, and arms the release, the end and the 0.35 s hold deadlines that Update
    /// checks.
    /// </summary>
    private void StartThrowLogic()
    {
        SendConfirmSkill(Vector3.zero, (short)EThrowGrenadeSkillPhase.EThrowGrenadeSkillPhase_TakeGrenade);
        //播放拿出手雷动作
        var pawn = ownerPawn.controller as FPlayerController;
        if (pawn != null && !pawn.IsStanding())
        {
            pawn.EndFireDeadline(); 
        }
        if (ownerAnimator != null)
        {
            ownerAnimator.SetBool("IsGrenadeThrow", true);
        }
        //环境音播放投掷手雷打开的声响
        if (ownerPawn != null && skillSound != null && FGlobalMiscData.IsPlaySound)
        {
            ownerPawn.audio.PlayOneShot(skillSound);
        }
        //actionDelayDuration后生成手雷
        tobeThrowGrenadeTime = Time.time + actionDelayDuration;
        //animLength后结束
        finishThrowGrenadeTime = Time.time + animLength;
        //0.35s后允许玩家操控自己的角色
        _takeGrenadeEndTime = Time.time + 0.35f;

        //引导录制协议
        if (FGlobalMiscData.TutorialPhase > TutorialPhase.Confirm && FGlobalMiscData.TutorialPhase < TutorialPhase.EnhanceHit)
        {
            FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.EventType_SessionEndThrowGrenadeSkill, null, null);
        }
        if (_isPlayerController && !ownerPawn.IsAiPawn() && !ownerPawn.IsSimPawn() && Camera.main != null)
        {
            //自动转身，使镜头朝向战场
            var dir = Camera.main.transform.forward;
            // Rotating the camera's forward vector 180 degrees about the up axis gives a direction
            // facing back toward the camera, which becomes the turn target; startRotation keeps
            // the current facing for the return turn.
            var rotation = Quaternion.AngleAxis(180, Vector3.up);
            var endDir = rotation * dir;

            startRotation = Quaternion.LookRotation(ownerPawn.controller.transform.forward);
            destRotation = Quaternion.LookRotation(endDir);
            rotateStartTime = Time.time;
            isRotating = true;
        }

		if(ownerPawn.controller is FPlayerController)
		{
			FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.EventType_TakeGrenade, 0, 0);
		}
    }

    /// <summary>
    /// Releases the held grenade: it starts the cooldown, updates the HUD and carried item count
    /// for a human owner, and picks start and destination points by owner type. It then applies
    /// grenade lock notifications and the crouch height before picking the free-move or ballistic
    /// launch.
    /// </summary>
    private void ThrowGrenade(GameObject targetObj)
    {
        if (null == tobeThrowedGrenade)
        {
            return;
        }

        lastUseSkillTime = Time.time;

        //通知HUD显示技能冷却时间
        if (ownerPawn.IsHummanControlled())
        {
            ownerPawn.controller.OnSkillUseTimeChanged(skillId, coolDown);
        }

        //手雷发射前，减少数据库中道具手雷的数量
        if (ownerPawn.IsHummanControlled())
        {
            FGlobalPlayerData.Instance.RemoveCarriedItem(itemResId, 1);
        }

        //开始飞行
        Vector3 destPosition;
        Vector3 startPosition;

        if (ownerPawn.IsHummanControlled())
        {
            if (tobeThrowedGrenade == null)
            {
                startPosition = ownerPawn.transform.position;
            }
            else
            {
                startPosition = tobeThrowedGrenade.transform.position;
            }

            // A human player's destination comes from the aim point, looked up with a distance of
            // 200.
            destPosition = GetPlayerAimPostion(200f);
        }
        else if(IsSimSkill())
        {
            startPosition = tobeThrowedGrenade.transform.position;
            if (skillPosition.magnitude > 0.1f)
            {
                destPosition = skillPosition;
            }
            else
            {
                destPosition = Vector3.zero;
            }
        }
        else
        {
            startPosition = tobeThrowedGrenade.transform.position;

            //目标位置位于目标物体正上方的一点
            startPosition.y += 0.5f;

            if (targetObj != null)
            {
                // AI owners aim at a child named GrenadeTarget if the target has one, else at the
                // target's origin, raised by granadeHightOffset in both cases.
                Transform grenadeTransform = targetObj.transform.FindChild("GrenadeTarget");
                if (grenadeTransform != null)
                {
                    destPosition = grenadeTransform.transform.position + new Vector3(0, granadeHightOffset, 0);
                }
                else
                {
                    destPosition = targetObj.transform.position + new Vector3(0, granadeHightOffset, 0);
                }
            }
            else
            {
                FDebug.LogError("targetObj is null, destPosition default Vector3.zero");
                destPosition = Vector3.zero;
            }
        }
        if (FGlobalMiscData.Instance.IsTeamGame())
        {
            FGameManager.Instance.PVPNotifyCenter.NotifyLockedByGrenade(ownerPawn.teamNum, ref destPosition,
                tobeThrowedGrenade.explosionRadius, tobeThrowedGrenade);
        }
        else if(targetObj != null)
        {
            if(targetObj.CompareTag("Player") || targetObj.CompareTag("Bunker"))
            {
                if(FPlayerController.Instance != null)
                {
                    FPlayerController.Instance.SetIsLockedByGrenade(tobeThrowedGrenade);
                }
            }
        }

        if(_isPlayerController)
        {
            if(ownerPawn.controller.MyAnimator.GetInteger("BunkerSideType")==0)
            {
                startPosition.y += PlayerCrouchThrowHightOffset;
            }
        }

        if (FGlobalMiscData.Instance.IsFreeMovePVP())
        {
            FreeMoveThrowGrenade(startPosition);
        }
        else
        {
            this.ThrowGrenade(startPosition, destPosition);
        }
        
    }

    /// <summary>
    /// Solves the launch velocity that reaches targetPosition after lob seconds of fixed steps.
    /// hangTime T = lob × steps counts steps, and the gravity term uses T(T+1)/2 = 1+2+…+T, the
    /// drop after T steps when velocity gains gravity before each move. For example, with 50 steps
    /// and lob 1.3, T is 65, and a target 13 units away horizontally needs 13/(65 × 0.02) = 10
    /// units per second.
    /// </summary>
    public static Vector3 GetTrajectoryVelocity(Vector3 startingPosition, Vector3 targetPosition, float lob, Vector3 gravity)
    {
        #region Time in Secs
        float delta = Time.fixedDeltaTime; //If deltatime is slow, then frame rate issue is identified
        float steps = Mathf.Ceil(1.0f / delta);
        float hangTime = lob * steps;

        Vector3 gravityPerUnitTime2 = delta * delta * gravity; // a = a * t^(2)

        Vector3 startingPositionGround = targetPosition;
        Vector3 startingPositionAir = startingPosition;

        const float PreciseFactor = 2.0f; // S = (U + V) x T / 2

        //Velocity Trajectory
        //Vy = (Yf - (Yi + 1/2 x a x T^2)) / T

        Vector3 velocityAir = (startingPositionAir + (hangTime * hangTime + hangTime) * gravityPerUnitTime2 / PreciseFactor - startingPositionGround) * -1.0f / hangTime;

        // The solved value is a displacement per step, and dividing by the step length turns it
        // into units per second for Rigidbody.velocity.
        velocityAir /= delta;
        return velocityAir;

        #endregion
    }

    /// <summary>
    /// Launch used on simulated copies in free-move PVP: it applies the velocity sent by the owning
    /// client directly instead of solving one, so the copy follows the same path.
    /// </summary>
    private void SimFreeMoveThrowGrenade(Vector3 startPosition, Vector3 velocity)
    {
        tobeThrowedGrenade.transform.position = startPosition;
        //设置手雷父物体为Pool中的主物体用于管理所有的手雷
        tobeThrowedGrenade.transform.parent = FPoolUtils.GetPool(EPoolType.Projectile).gameObject.transform;
        tobeThrowedGrenade.gameObject.rigidbody.isKinematic = false;
        tobeThrowedGrenade.gameObject.rigidbody.useGravity = true;
        //手雷的碰撞体延迟打开
        tobeThrowedGrenade.DelayEnableCollider(tobeThrowedGrenade.checkCollisionDelay);

        FAutoRotate fAutoRotate = tobeThrowedGrenade.GetComponent<FAutoRotate>();
        if (fAutoRotate != null)
        {
            fAutoRotate.enabled = true;
        }

        tobeThrowedGrenade.ownerPawn = ownerPawn;
        Rigidbody tobeThrowedGrenadeRigidbody = tobeThrowedGrenade.gameObject.rigidbody;
        tobeThrowedGrenadeRigidbody.velocity = velocity;

        tobeThrowedGrenade = null;        
    }

    /// <summary>
    /// Launches along the camera's screen-centre ray, lifted by FreeMoveThrowYOffset and scaled by
    /// FreeMoveThrowVelocity. For example, a level forward ray (0,0,1) gives (0,0.12,1)×23 =
    /// (0,2.76,23).
    /// </summary>
    private void FreeMoveThrowGrenade(Vector3 startPosition)
    {
        if (_isPlayerController && FGlobalMiscData.Instance.IsFreeMovePVP() && null != PlayerFreeMovePvpThrowMaterial)
        {
            tobeThrowedGrenade.SetMaterial(PlayerFreeMovePvpThrowMaterial);
        }

        tobeThrowedGrenade.transform.position = startPosition;
        //设置手雷父物体为Pool中的主物体用于管理所有的手雷
        tobeThrowedGrenade.transform.parent = FPoolUtils.GetPool(EPoolType.Projectile).gameObject.transform;
        tobeThrowedGrenade.gameObject.rigidbody.isKinematic = false;
        tobeThrowedGrenade.gameObject.rigidbody.useGravity = true;
        //手雷的碰撞体延迟打开
        tobeThrowedGrenade.DelayEnableCollider(tobeThrowedGrenade.checkCollisionDelay);

        FAutoRotate fAutoRotate = tobeThrowedGrenade.GetComponent<FAutoRotate>();
        if (fAutoRotate != null)
        {
            fAutoRotate.enabled = true;
        }

        tobeThrowedGrenade.ownerPawn = ownerPawn;
        Rigidbody tobeThrowedGrenadeRigidbody = tobeThrowedGrenade.gameObject.rigidbody;

        Camera main = Camera.main;

        Vector3 forceDirection = main.ScreenPointToRay(new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, 0)).direction;

        forceDirection.y += FreeMoveThrowYOffset;

        tobeThrowedGrenadeRigidbody.velocity = forceDirection * FreeMoveThrowVelocity;

        tobeThrowedGrenade = null;

        // Start position is sent before the velocity because SimPlayerConfirm stores the first for
        // use when the second arrives. The local rigidbody reference is still valid after
        // tobeThrowedGrenade is cleared.
        SendConfirmSkill(startPosition, (short)EThrowGrenadeSkillPhase.EThrowGrenadeSkillPhase_FreeMoveThrowGrenade);
        SendConfirmSkill(tobeThrowedGrenadeRigidbody.velocity, (short)EThrowGrenadeSkillPhase.EThrowGrenadeSkillPhase_SimThrowGrenade);
    }

    /// <summary>
    /// Ballistic launch used outside free-move PVP: it sends the destination to sims, solves a 1.3
    /// s trajectory and detaches the grenade into the projectile pool with physics enabled.
    /// </summary>
    private void ThrowGrenade(Vector3 startPosition, Vector3 destPosition)
    {
        //记录协议给模拟玩家
        SendConfirmSkill(destPosition, (short)EThrowGrenadeSkillPhase.EThrowGrenadeSkillPhase_SimThrowGrenade);
		
        //位置应用为抛物线轨迹保持一致
        Vector3 originPos = startPosition;

        Vector3 velocity = GetTrajectoryVelocity(startPosition, destPosition, 1.3f, Physics.gravity);

        tobeThrowedGrenade.transform.position = originPos;
        //设置手雷父物体为Pool中的主物体用于管理所有的手雷
        tobeThrowedGrenade.transform.parent = FPoolUtils.GetPool(EPoolType.Projectile).gameObject.transform;
        tobeThrowedGrenade.gameObject.rigidbody.isKinematic = false;
        tobeThrowedGrenade.gameObject.rigidbody.useGravity = true;
        //手雷的碰撞体延迟打开
        tobeThrowedGrenade.DelayEnableCollider(tobeThrowedGrenade.checkCollisionDelay);

        FAutoRotate fAutoRotate = tobeThrowedGrenade.GetComponent<FAutoRotate>();
        if (fAutoRotate != null)
        {
            fAutoRotate.enabled = true;
        }

        tobeThrowedGrenade.ownerPawn = ownerPawn;
        Rigidbody tobeThrowedGrenadeRigidbody = tobeThrowedGrenade.gameObject.rigidbody;
        tobeThrowedGrenadeRigidbody.velocity = velocity;

        if (ownerPawn.controller is FAIController)
        {
            // AI throws are scaled by aiThrowVelocityFactor, so with 0.9 they land short of the
            // solved point; the parabola below is drawn from the scaled velocity.
            tobeThrowedGrenadeRigidbody.velocity *= aiThrowVelocityFactor;
        }

        DrawThrowParabola(originPos, destPosition, tobeThrowedGrenadeRigidbody.velocity);
        if (null != RangeDrawer)
        {
            // The range marker is drawn at destPosition with a flag for whether the thrower is on
            // the local player's side.
            RangeDrawer.DrawRange(tobeThrowedGrenade, ref destPosition, FHUD.IsLocalPlayerFriend(ownerPawn.teamNum), 0);
        }

        tobeThrowedGrenade = null;
    }

    private void DrawThrowParabola(Vector3 startPoint, Vector3 endPoint, Vector3 velocity)
    {
        if (parabolaDrawer != null)
        {
            parabolaDrawer.StartDraw(startPoint, endPoint, velocity, true);
        }
    }

	/// <summary>
	/// Cancels the skill at any phase and returns true even when nothing is running. A grenade
	/// still in hand is stopped and released, and the animator, weapon visibility and the player's
	/// fire deadline are restored.
	/// </summary>
	public override bool StopSkill()
	{
        if (bRunning == false) return true;

		OnSkillEnd();
		bWaitingStandUp = false;
		
		bRunning = false;
		finishThrowGrenadeTime = -1;
		
		if(tobeThrowedGrenade != null)
		{
			tobeThrowedGrenade.Stop();
			tobeThrowedGrenade = null;
		}
		ownerAnimator.SetInteger("SkillID", 0);
		ownerAnimator.SetBool("IsGrenadeThrow", false);
        if (ownerPawn.weaponManager != null && ownerPawn.weaponManager.currentWeapon != null)
        {
            ownerPawn.weaponManager.currentWeapon.SetWeaponVisible(true);
        }

        var pawn = ownerPawn.controller as FPlayerController;
        if (pawn != null && !pawn.IsStanding())
        {
            pawn.EndFireDeadline();
        }

		return true;
	}
}
