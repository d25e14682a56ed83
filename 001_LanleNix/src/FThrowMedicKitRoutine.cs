/*
 * Runs a timed team-heal skill: StartSkill checks CanUse, optionally waits for the owner to stand,
 * and DoSkillLogic then heals at once or schedules it for Update to fire. HealActionTimer does the
 * actual work. It plays the sound, starts the cooldown, confirms the skill and walks every FPawn
 * in the scene. Each living pawn on the owner's team gets skillValue health, raised by a buff when
 * it is low. It also gets a pooled particle effect and an entry in one result list sent to the
 * server. bRunning, bWaitingStandUp, doSkillActionTime and skillEndTime are the state shared
 * between these steps.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

public class FThrowMedicKitRoutine : FSkillRoutine
{
    public AudioClip skillSound;
    public GameObject healEffectTemplate;
    private GameObject healEffect;
    public float skillSoundVolume = 1.0f;

    /// <summary>
    /// Unloads the sound clip asset after the base teardown and clears both asset references.
    /// </summary>
    protected override void OnDestroy()
    {
        base.OnDestroy();

        healEffectTemplate = null;
        Resources.UnloadAsset(skillSound);
        skillSound = null;
    }

    public override void Init(FPawn owner, FWeaponManager weaponMgr, tdrStruct.ResSkillBase skillBase, int skillPower)
    {
        base.Init(owner, weaponMgr, skillBase, skillPower);
    }

    public override bool IsInSkillState()
    {
        return false;
    }

    public override bool IsCanToggleCrouch()
    {
        return true;
    }

    /// <summary>
    /// The template check comes first, so even a simulated use fails without an effect. IsSimSkill
    /// then skips the cooldown and busy checks. Otherwise a skill used at time 10 with coolDown 8
    /// is refused until time 18.
    /// </summary>
    public override bool CanUse()
    {
        if (healEffectTemplate == null)
        {
            FDebug.Log("Throw MedicKit fail, healEffectTemplate is null");
            return false;
        }

        if (IsSimSkill())
        {
            return true;
        }

        if (Time.time < (lastUseSkillTime + coolDown))
        {
            return false;
        }

        if (bWaitingStandUp || bRunning) return false;

        return true;
    }

    /// <summary>
    /// Always returns 0, so callers get no duration from this skill. bRunning is set before
    /// base.StartSkill, which blocks a second start while standing up or waiting for the heal. If
    /// standing is required but not reached yet, DoSkillLogic is deferred to Update.
    /// </summary>
    public override float StartSkill(UnityEngine.GameObject target, Animator animator, Vector3 destPos)
    {
        if (bRunning) return 0f;
        if (!CanUse()) return 0f;
        if (isNeedStandUp && !ownerPawn.controller.StandUp()) { bRunning = false; return 0f; }

        if (ownerPawn.IsHummanControlled())
        {
            FTaskManager.NotifyUseSkillBy(new FTaskTargetUseSkill(){obj = ownerPawn, skillType = ESkillType.ESkillType_Cure});
        }
        bRunning = true;

        this.ownerAnimator = animator;
        this.skillTarget = target;
        base.StartSkill(target, animator, destPos);

        if (isNeedStandUp && !ownerPawn.controller.IsStandState())
        {
            // 等待起立，起立后回来继续
            bWaitingStandUp = true;
            return 0f;
        }

        DoSkillLogic();

        return 0f;
    }

    protected override void Update()
    {
        base.Update();

        // doSkillActionTime above zero marks a pending heal, and HealActionTimer clears it, so the
        // heal fires only once per use.
        if (!bRunning) return;

        // 等待起立过程
        if (bWaitingStandUp)
        {
            if (ownerPawn.controller.IsStandState())
            {
                DoSkillLogic();
                bWaitingStandUp = false;
            }
            return;
        }

        if (doSkillActionTime > 0 && Time.time > doSkillActionTime)
        {
            HealActionTimer();
        }

        if (skillEndTime > 0 && Time.time > skillEndTime)
        {
            OnSkillEnd();
        }
    }

    /// <summary>
    /// Delays under 0.01 s heal in the same call. Otherwise, for example, with actionDelayDuration
    /// 0.5 and animLength 1.2 at time 20, Update heals after 20.5 and ends the skill after 21.2.
    /// </summary>
    private void DoSkillLogic()
    {
        if (actionDelayDuration < 0.01)
        {
            HealActionTimer();
        }
        else
        {
            doSkillActionTime = Time.time + actionDelayDuration;
        }
        skillEndTime = Time.time + animLength;
    }

    protected override void OnSkillEnd()
    {
        base.OnSkillEnd();
    }

    private void HealActionTimer()
    {
        doSkillActionTime = 0;

        if (null != ownerPawn)
        {
            if (null != skillSound)
            {
                if (FGlobalMiscData.IsPlaySound)
                {
                    ownerPawn.audio.PlayOneShot(skillSound);
                }
            }
        }
		
		// 上传技能使用，不需要等待服务器返回，这样坐标值对才是正确的
		lastUseSkillTime = Time.time;

        // Cooldown display and item consumption happen here only outside team games and only for a
        // human-controlled owner.
        if (!FGlobalMiscData.Instance.IsTeamGame() && null != ownerPawn && ownerPawn.IsHummanControlled())
        {
            if (null != ownerPawn.controller)
            {
                ownerPawn.controller.OnSkillUseTimeChanged(skillId, coolDown);
            }
            FGlobalPlayerData.Instance.RemoveCarriedItem(itemResId, 1);
        }

        SendConfirmSkill(Vector3.zero, 0);

        List<protocol.CSMatchSkillResultData> resultData_list = new List<protocol.CSMatchSkillResultData>();

        // Scans every FPawn in the scene, the owner included. Team number 255 is never healed,
        // even when it matches the owner's.
        FPawn[] pawns = FindObjectsOfType<FPawn>();
        for ( int i = 0; i < pawns.Length; i++)
        {
            int wantToAddHealth = skillValue;

            FPawn healTarget = pawns[i];
            if (healTarget != null && healTarget.isDead == false && healTarget.teamNum != 255 && healTarget.teamNum == ownerPawn.teamNum)
            {
                // 判断自身是否增益状态
                // 血量低于30%
                if (healTarget.Health < healTarget.maxHealth * 0.3f)
                {
                    int buffGrade = 2;
                    FBuffBase buffState = FBuffMgr.Instance.GetBuffBySubType(34, healTarget, out buffGrade);
                    if(buffState != null && buffGrade == 1)
                    {
                        if (buffState.DeltaValueType == ValueType.VALUE_TYPE_RATIO)
                        {
                            wantToAddHealth += Mathf.FloorToInt(wantToAddHealth * buffState.DeltaValue);
                        }
                        else
                        {
                            wantToAddHealth += Mathf.FloorToInt(buffState.DeltaValue);
                        }
                    }
                }
                // In team games local health is left unchanged, but the amount is still reported
                // in the result list.
                if (!FGlobalMiscData.Instance.IsTeamGame())
                {
                    healTarget.HealDamage(wantToAddHealth, ownerPawn, true);
                }

                protocol.CSMatchSkillResultData resultData = new protocol.CSMatchSkillResultData();
                resultData.iTargetId = healTarget.GetID();
                resultData.iDamage = wantToAddHealth;
                resultData.bKilled = (healTarget.isDead == true ? (byte)1 : (byte)0);
                Utility.ToProtoPos(resultData.stPosition, healTarget.GetHeadPostion());

                resultData_list.Add(resultData);

                // The result entry is already added, so a failed or null effect spawn skips only
                // the visual for that pawn. Catching the exception keeps the loop going for the
                // remaining teammates.
                try
                {
                    healEffect = FPoolUtils.Spawn(healEffectTemplate, EPoolType.Effect);
                    if (null == healEffect)
                    {
                        FFileLogger.LogError("SkillEffectAddHpPercent::AddHp\tnull == healEffect");
                        continue;
                    }
                    healTarget.AddDespawnEffect(healEffect);
                    healEffect.transform.parent = healTarget.transform;
                    healEffect.transform.localPosition = Vector3.zero;
                    healEffect.transform.localEulerAngles = Vector3.zero;
                    ParticleSystem healSystem = healEffect.GetComponent<ParticleSystem>();
                    if (healSystem != null)
                    {
                        healSystem.Stop();
                        healSystem.Play();
                    }
                }
                catch (Exception ex)
                {
                    FFileLogger.LogError(string.Format("FThrowMedicKitRoutine::HealActionTimer play healEffect error!ex.StackTrace:{0}\r\nex.Message:{1}", ex.StackTrace, ex.Message));
                }
            }
        }

        if (ownerPawn.controller != null && ownerPawn.controller.actionSender != null)
        {
            // One message carries the results for all healed pawns; it is sent only when the
            // controller has an action sender.
            ownerPawn.controller.actionSender.SendSkillResult(skillId, protocol.CSDamageType.SKILL_REMEDY, resultData_list, ownerPawn.transform.position, 1);
        }
    }
}
