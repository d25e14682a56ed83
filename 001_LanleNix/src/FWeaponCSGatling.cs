/*
 * Drives a gatling weapon that switches into a super-fire mode after enough consecutive shots,
 * with its own looping sound, animator state and self-buff. ShotTheTarget checks
 * IsCanEnterSuperMode on each shot. The first time it passes, the weapon adds the buff through the
 * event dispatcher, reports the state and keeps the looping super sound running. Reload, StopFire,
 * putdown, reload events and game end all go through OnRemoveSuperModeBuff, which starts a sound
 * fade that UpdateWeapon advances each frame until the source stops. Simulated copies do not count
 * shots; they take the mode from OnWeaponStateChange.
 */
using UnityEngine;
using protocol;
/// <summary>
/// CS 加特林.
/// </summary>
public class FWeaponCSGatling : FWeaponCSBase
{
    /// <summary>
    /// 战术武器加特林技能-buffID.
    /// </summary>
    protected const int CATLING_SUPER_BUFF = 5011;

    /// <summary>
    /// 进入加特林技能的命中次数阈值.
    /// </summary>
    public int iSuperThreshold = 6;

    /// <summary>
    /// 停止加特林超级模式时，音效变化过程的持续事件，秒.
    /// </summary>
    protected float stopAdjustDuration = 0.8f;

    /// <summary>
    /// 停止加特林超级模式时，音效变化过程的起始点.
    /// </summary>
    protected float stopSuperModeTime;

    /// <summary>
    /// 停止加特林超级模式时音效变化过程已经启动,标志正在进行过程中 
    /// </summary>
    protected bool bLeavingSuperMode = false;

    /// <summary>
    /// 停止加特林超级模式时是否正在播放音效.
    /// </summary>
    protected bool bPlayingSuperShootSound;

    /// <summary>
    /// Clip played on loop while super mode lasts; Awake assigns it to superShotAudioSource.
    /// </summary>
    public AudioClip superShotSound;
    public string superShotAudioSourcePath;
    /// <summary>
    /// Found or created in Awake. PlaySuperShootSound starts it, UpdateWeapon fades it, and
    /// ResetSuperShootSound cuts it off at once.
    /// </summary>
    protected AudioSource superShotAudioSource;

    protected override void Awake()
    {
        base.Awake();

        //Find Sound Node
        Transform nodeTrasnform = transform.FindChild(superShotAudioSourcePath);
        // If the child path resolves, its AudioSource is reused or one is added. Otherwise a new
        // child GameObject carries the source, so superShotAudioSource is set on both paths.
        if (nodeTrasnform != null)
        {
            superShotAudioSource = nodeTrasnform.gameObject.GetComponent<AudioSource>();
            if (superShotAudioSource == null)
            {
                nodeTrasnform.gameObject.AddComponent<AudioSource>();
                superShotAudioSource = nodeTrasnform.gameObject.GetComponent<AudioSource>();

            }

            // Looping keeps the sound going across shots until the fade in UpdateWeapon or
            // ResetSuperShootSound stops it.
            superShotAudioSource.loop = true;
            superShotAudioSource.clip = superShotSound;

        }
        else
        {
            GameObject NewSoundSource = new GameObject();
            if (NewSoundSource)
            {
                NewSoundSource.AddComponent<AudioSource>();
                NewSoundSource.transform.parent = transform;
                superShotAudioSource = NewSoundSource.GetComponent<AudioSource>();
                superShotAudioSource.loop = true;
                superShotAudioSource.clip = superShotSound;
            }

        }

    }

    /// <summary>
    /// 初始化武器
    /// </summary>
    /// <param name="weaponOwner">武器主人</param>
    /// <param name="bBotWeapon">是否BOT武器</param>
    public override void InitWeapon(FPawn weaponOwner, bool bBotWeapon, string attachmentPath, bool bSkillWeapon)
    {
        //载入武器配件碰撞体
        base.InitWeapon(weaponOwner, bBotWeapon, attachmentPath,bSkillWeapon);

        //只打开主武器配件的渲染组件-------------------
        if ((bool)weaponAttachment)
        {
            // Collects every skinned renderer under the attachment into weaponMeshRenderers,
            // inactive ones included.
            weaponMeshRenderers = weaponAttachment.gameObject.GetComponentsInChildren<SkinnedMeshRenderer>(true);
        }
    }

    public override void UpdateWeapon()
    {
        base.UpdateWeapon();

        //加特林停止射击后声音和震动逐渐降低
        if (bLeavingSuperMode)
        {
            // The fade runs for stopAdjustDuration seconds from stopSuperModeTime. Mathf.Lerp
            // clamps the ratio, so pitch and volume fall from 1 to 0. With the default 0.8 s,
            // pitch drops below 0.1 after about 0.72 s; the source then stops and the fade flag
            // clears.
            float ratio = (Time.time - stopSuperModeTime) / stopAdjustDuration;
            float pitch = Mathf.Lerp(1f, 0f, ratio);
            if (superShotAudioSource)
            {
                superShotAudioSource.pitch = pitch;
                superShotAudioSource.volume = pitch;
                if (pitch < 0.1f)
                {
                    superShotAudioSource.Stop();
                    bLeavingSuperMode = false;
                }
            }
        }
    }

    /// <summary>
    /// Returns false when PreFire refuses the shot. Otherwise sound and effects play only for
    /// non-simulated or optimized-shoot weapons, rays are cast, and the result is true.
    /// </summary>
    public override bool ShotTheTarget()
    {
        //射击前处理
        if (!this.PreFire())
        {
            return false;
        }
        NotifyFireStateChanged();

        //联网模式不进攻
        if (FGameManager.IsOptimizeShoot() || !IsSimpulateWeapon())
        {
            // The first qualifying shot plays the normal shot sound, adds the super buff and
            // announces the state. Later shots skip this because bHasEnterSuperMode is already
            // set.
            if (this.IsCanEnterSuperMode())
            {
                if (!bHasEnterSuperMode)
                {
                    PlayShootSound();
                    OnAddSuperModeBuff();
                }
                bHasEnterSuperMode = true;
                //射速过快停用开火效果
                if (shotsFired % 2 == 0)
                {
                    // Fire effects run only when shotsFired is even, which is every other shot in
                    // super mode.
                    DoFireEffects(true);
                }
                // Repeat calls return early while bPlayingSuperShootSound is set, so the loop
                // starts once per super phase.
                PlaySuperShootSound();
            }

            /** 播放开火效果（音效和粒子）*/
            else
            {
                DoFireEffects(true);
                PlayShootSound();
            }
        }

        // Runs fireRateCompensation + 1 raycasts, each with its own crit roll and PostFire. With
        // compensation 0 this is a single ray.
        for (int i = 0; i < fireRateCompensation + 1; i++)
        {
            //发射射线
            this.CheckRaycastHit(this.IsCritShot());

            //射击后处理
            this.PostFire();
        }


        return true;
    }

    /// <summary>
    /// Local weapons qualify once shotsFired exceeds the threshold, which is taken as at least 1.
    /// With the default 6, shotsFired must reach 7. StopFire resets shotsFired to 1. Simulated
    /// weapons return bHasEnterSuperMode as set by OnWeaponStateChange.
    /// </summary>
    protected bool IsCanEnterSuperMode()
    {
        if (!IsSimpulateWeapon())
        {
            if (shotsFired > Mathf.Max(1, this.iSuperThreshold))
            {
                return true;
            }
            return false;
        }
        //等待服务器的确认
        return bHasEnterSuperMode;
    }

    /// <summary>
    /// 设置换弹状态
    /// </summary>
    /// <remarks>武器换弹后移除超级状态</remarks> 
    public override bool Reload()
    {
        // A reload already in progress returns false without touching super mode.
        if (reloading)
        {
            return false;
        }
        // Leaves super mode and clears both animator shooting flags before the base reload runs.
        this.OnRemoveSuperModeBuff();
        OnPlayCommonEffect(false);

        return base.Reload();
    }

    public override void OnPutdownWeapon()
    {
        base.OnPutdownWeapon();
        // Removing the buff starts a fade. ResetSuperShootSound then stops the source at once and
        // cancels that fade.
        this.OnRemoveSuperModeBuff();
        this.ResetSuperShootSound();
    }

    /// <summary>
    /// 设置/清除武器开火状态
    /// </summary>
    /// <returns>如果成功，返回true；否则返回false</returns>
    public override bool StopFire(bool wantFire = false)
    {
        // Resetting to 1 means the next burst has to climb past iSuperThreshold again before super
        // mode returns.
        shotsFired = 1;
        this.OnRemoveSuperModeBuff();
        OnPlayCommonEffect(false);
        return base.StopFire(wantFire);
    }

    ///<summary>
    ///添加超级射击Buff
    ///</summary>
    protected void OnAddSuperModeBuff()
    {
        // compensationIndex restarts from 0 whenever super mode is entered.
        compensationIndex = 0;
        BuffDataMsg buffMsgData = new BuffDataMsg();
        if (null != buffMsgData)
        {
            buffMsgData.source = this;
            buffMsgData.buffID = CATLING_SUPER_BUFF;
            buffMsgData.buffTargetType = (int)EBuffTargetType.EBTargetType_Self;
            buffMsgData.targetList.Add(this);
            // The buff is applied through the synchronous dispatcher. The SuperMode mask is then
            // sent through the controller's action sender when one exists.
            FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.EVENT_PLAYER_WEAPON_SKILL, buffMsgData, new FBuffSrcInfo(BuffSrcType.BUFF_SRC_PARALLEL_ATTR, 0, this.GetOwnerId()));
            if (controller != null && controller.actionSender != null)
            {
                controller.actionSender.SendWeaponStateChange(weaponResId, (int)EWeaponStateMask.EWSMask_SuperMode, Vector3.zero);
            }
        }
    }

    ///<summary>
    ///移除超级射击Buff
    ///</summary>
    protected void OnRemoveSuperModeBuff()
    {
        compensationIndex = 0;
        // Acts only when super mode was entered, so the many callers may invoke it repeatedly. A
        // repeat call just zeroes compensationIndex.
        if (bHasEnterSuperMode)
        {
            bHasEnterSuperMode = false;
            // Starts the fade that UpdateWeapon carries out instead of cutting the sound.
            this.StopSuperShootSound();
            BuffDataMsg removeMsgData = new BuffDataMsg();
            if (null != removeMsgData)
            {
                removeMsgData.buffID = CATLING_SUPER_BUFF;
                removeMsgData.buffTargetType = (int)EBuffTargetType.EBTargetType_Self;
                removeMsgData.targetList.Add(this);
                FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.EVENT_PLAYER_WEAPON_SKILL_END, removeMsgData);
                if (controller != null && controller.actionSender != null)
                {
                    // Reports EWSMask_SkillNormal as the weapon's new state.
                    controller.actionSender.SendWeaponStateChange(weaponResId, (int)EWeaponStateMask.EWSMask_SkillNormal, Vector3.zero);
                }
            }
        }
    }

    protected override void PlaySuperShootSound()
    {
        // Guards against restarting the loop on every shot; StopSuperShootSound clears this flag.
        if (bPlayingSuperShootSound)
        {
            return;
        }
        bPlayingSuperShootSound = true;
        // Clearing bLeavingSuperMode cancels a fade still in progress, so UpdateWeapon stops
        // lowering the restarted sound.
        bLeavingSuperMode = false;
        if (superShotAudioSource)
        {
            // Restores full pitch and the weapon's shoot volume, which an earlier fade may have
            // lowered.
            superShotAudioSource.volume = shootVolume;
            superShotAudioSource.pitch = 1f;
            superShotAudioSource.Play();
        }
        OnPlayerSuperEffect();
    }

    protected void StopSuperShootSound()
    {
        // Leaves the source playing. UpdateWeapon lowers its pitch and volume from this timestamp
        // and stops it.
        bPlayingSuperShootSound = false;
        bLeavingSuperMode = true;
        stopSuperModeTime = Time.time;
    }

    /// <summary>
    /// Stops the super sound immediately and cancels any fade. bPlayingSuperShootSound is left as
    /// it is.
    /// </summary>
    protected void ResetSuperShootSound()
    {
        bLeavingSuperMode = false;
        if (superShotAudioSource)
        {
            superShotAudioSource.Stop();
        }
    }

    protected override void PlayShootSound()
    {
        // While the super sound is fading out, the normal shot sound and animator change are
        // skipped, so ResetSuperShootSound does not cut the fade short.
        if (bLeavingSuperMode)
        {
            return;
        }
        ResetSuperShootSound();
        OnPlayCommonEffect(true);
        base.PlayShootSound();
    }

    /// <summary>
    /// Sets beginShooting to the argument and always clears superShooting. OnPlayerSuperEffect sets
    /// the opposite pair.
    /// </summary>
    protected void OnPlayCommonEffect(bool play)
    {
        if (this.weaponAttachScript == null) return;
        Animator anim = this.weaponAttachScript.AttachmentAnimator;
        if (anim == null) return;
        anim.SetBool("beginShooting", play);//开始射击
        anim.SetBool("superShooting", false);
    }

    protected void OnPlayerSuperEffect()
    {
        if (this.weaponAttachScript == null) return;
        Animator anim = this.weaponAttachScript.AttachmentAnimator;
        if (anim == null) return;
        anim.SetBool("beginShooting", false);
        anim.SetBool("superShooting", true);
    }

    /// <summary>
    /// 根据武器开火次数刷新射击精度
    /// </summary>
    protected override void RefreshCurAccuracyByShotsFired(bool bCalcuCrosshairFactor)
    {
        if (bulletTrackInfo == null)
        {
            return;
        }

        // A divisor of -1 leaves accuracy untouched. Below iSuperThreshold, accuracy grows
        // linearly; from the threshold on, it grows with the square of shotsFired. For example,
        // with divisor 10 and offset 0.1, 5 shots give 0.6 and 6 shots give 36/10 + 0.1 = 3.7,
        // which is then clamped to maxInaccuracy.
        if (bulletTrackInfo.accuracyDivisor != -1f)
        {
            if (shotsFired < this.iSuperThreshold)
            {
                accuracy = shotsFired / (bulletTrackInfo.accuracyDivisor) + bulletTrackInfo.accuracyOffset;
            }
            else
            {
                //CDR平方
                accuracy = shotsFired * shotsFired / (bulletTrackInfo.accuracyDivisor) + bulletTrackInfo.accuracyOffset;
            }

            if (accuracy > bulletTrackInfo.maxInaccuracy)
            {
                accuracy = bulletTrackInfo.maxInaccuracy;
            }

            if (bCalcuCrosshairFactor)
            {
                // Ratio of accuracy to maxInaccuracy; it is at most 1 after the clamp when
                // maxInaccuracy is positive.
                inAccuracy = accuracy / bulletTrackInfo.maxInaccuracy;
            }
        }
    }

    public override bool StartFire()
    {
        // Only a local weapon cuts the super sound when firing starts.
        if (!IsSimpulateWeapon())
        {
            this.ResetSuperShootSound();

        }
        return base.StartFire();
    }

    /// <summary>
    /// 武器状态改变
    /// </summary>
    /// <param name="stateMask">武器状态</param>
    /// <param name="targetPos">目标位置</param>
    public override void OnWeaponStateChange(EWeaponStateMask stateMask, Vector3 targetPos)
    {
        // Super mode is on whenever the stateMask bits masked by EWSMask_SuperMode differ from
        // EWSMask_SkillNormal. This flag is what IsCanEnterSuperMode returns for simulated copies.
        if ((stateMask & EWeaponStateMask.EWSMask_SuperMode) != EWeaponStateMask.EWSMask_SkillNormal)
        {
            bHasEnterSuperMode = true;
        }
        else
        {
            bHasEnterSuperMode = false;
        }
        // Leaving super mode stops the sound with no fade and clears the playing flag, so the next
        // PlaySuperShootSound starts it again.
        if (!bHasEnterSuperMode)
        {
            this.bLeavingSuperMode = false;
            this.ResetSuperShootSound();
            this.bPlayingSuperShootSound = false;
        }
    }

    public override bool OnFireEvent(uint key, object param1, object param2)
    {
        // The base result is ignored, and true is returned for every key.
        base.OnFireEvent(key, param1, param2);

        switch (key)
        {
            // Any of these reload events ends super mode and stops its sound immediately.
            case FEventDefine.PLAYER_WEAPON_RELOAD_BEGIN:         //武器换弹
            case FEventDefine.BOT_WEAPON_RELOAD_BEGIN:
            case FEventDefine.PLAYER_WEAPON_STARTRELOAD:
            case FEventDefine.EVENT_PLAYER_WEAPON_BEGIN_LOADING:
                this.OnRemoveSuperModeBuff();
                this.ResetSuperShootSound();
                break;
            default:
                break;
        }

        return true;
    }

    public override void OnGameEnd()
    {
        base.OnGameEnd();
        // Game end drops the buff and then stops the sound at once, overriding the fade that
        // removal starts.
        this.OnRemoveSuperModeBuff();
        this.ResetSuperShootSound();
    }
}
