/*
 * Raises the damage of the owner's first weapon slot by skillValue for a time and swaps that
 * weapon's shooting emitter for an instance of effectPrefab, undoing both when the skill ends.
 * Once the pawn stands, StartSkill calls DoSkillLogic, which applies the bonus at once through
 * HealActionTimer or schedules it. Update fires the scheduled action and ends the skill at
 * skillEndTime. OnSkillEnd reverses the bonus, and bBonusApplied makes sure it is taken back at
 * most once.
 */
using UnityEngine;

public class FMachineCrazyRoutine : FSkillRoutine
{
    #region property
    [Tooltip("技能特效")]
    public GameObject effectPrefab;
    [Tooltip("技能音效")]
    public AudioClip skillSound;

    #endregion

    #region fields
    /// <summary>
    /// The emitter to put back on end, and the one created for the skill.
    /// </summary>
    FWeaponParticles effectOld;
    FWeaponParticles effectNew;
    bool bBonusApplied;
    #endregion


    #region method

    protected override void OnDestroy()
    {
        base.OnDestroy();
        effectPrefab = null;
        effectOld = null;
        effectNew = null;
        Resources.UnloadAsset(skillSound);
        skillSound = null;
    }
    #region derived interface
    /// <summary>
    /// This skill runs alongside normal play: it never reports a skill state and always allows
    /// crouch toggling.
    /// </summary>
    public override bool IsInSkillState() { return false; }

    public override bool IsCanToggleCrouch() { return true; }

    public override bool CanUse()
    {
        if (ownerPawn.IsHummanControlled())
        {
            if (FGlobalPlayerData.Instance.GetCanUseItemCount(itemResId) <= 0)
            {                
                return false;
            }
        }
        if (Time.time < lastUseSkillTime + coolDown)
        {
            return false;
        }
        if (bWaitingStandUp || bRunning)
        {
            return false;
        }
        return true;
    }

    public override float StartSkill(GameObject target, Animator animator, Vector3 destPos)
    {
        if (bRunning) return 0;
        if (!CanUse())
        {
            return 0;
        }
        //需要站立的技能，必须先站立。
        if (isNeedStandUp)
        {
            if (!ownerPawn.controller.StandUp())
            {
                bRunning = false;
                return 0;
            }
        }
        bRunning = true;
        ownerAnimator = animator;
        skillTarget = target;
        base.StartSkill(target, animator, destPos);
        if (isNeedStandUp)
        {
            // If the pawn is not standing yet, the skill stays running with bWaitingStandUp set,
            // and DoSkillLogic is not run here.
            if (!ownerPawn.controller.IsStandState())
            {
                bWaitingStandUp = true;
                return 0;
            }
        }
        DoSkillLogic();
        return 0f;
    }

    protected override void Update()
    {
        base.Update();
        if (!bRunning) return;

        //技能作用时间
        if (doSkillActionTime > 0f && Time.time > doSkillActionTime)
        {
            // A doSkillActionTime of 0 means nothing is pending; HealActionTimer sets it back to
            // 0, so the action runs once.
            HealActionTimer();
        }
        //技能持续时间
        if (skillEndTime > 0 && Time.time > skillEndTime)
        {
            // OnSkillEnd clears bRunning, so Update does nothing from the next frame on.
            OnSkillEnd();
        }
    }
    #endregion
    private void DoSkillLogic()
    {
        // Example: started at Time.time 100 with actionDelayDuration 0.5 and duration 10, the
        // bonus applies at 100.5 and the skill ends at 110. The end time counts from the start,
        // not from the action, and delays under 0.01 apply at once.
        if (actionDelayDuration < 0.01f)
        {
            HealActionTimer();
        }
        else
        {
            doSkillActionTime = Time.time + actionDelayDuration;
        }
        skillEndTime = Time.time + duration;
    }


    protected override void OnSkillEnd()//重写基类方法
    {
        // Takes back the damage bonus added in HealActionTimer. StopSkill also calls this, so
        // nothing is taken back when the bonus was never applied.
        if (bBonusApplied && ownerPawn.weaponManager.guns.GetLength(0)>0)
        {
            FWeapon gun = ownerPawn.weaponManager.guns[0].gun;
            if (gun)
            {
                // Subtracts the same skillValue that HealActionTimer added to guns[0], so that
                // slot must still hold the weapon that got the bonus.
                gun.damage -= skillValue;
                if (effectNew)
                {
                    GameObject.Destroy(effectNew.gameObject);
                }
                gun.weaponAttachScript.shotingEmitter = effectOld;//恢复
                gun.weaponAttachScript.OnFireEffect(false);
            }   
        }
        bBonusApplied = false;
        bRunning = false;
    }

    private void HealActionTimer()
    {
        doSkillActionTime = 0f;

        SendConfirmSkill(Vector3.zero, 0);
        if (skillSound != null && audio != null && FGlobalMiscData.IsPlaySound)
        {
            audio.PlayOneShot(skillSound);
        }

        // Cooldown and item use start when the bonus is applied, not at StartSkill.
        lastUseSkillTime = Time.time;
        if (ownerPawn.IsHummanControlled())
        {
            ownerPawn.controller.OnSkillUseTimeChanged(skillId , coolDown);
            FGlobalPlayerData.Instance.RemoveCarriedItem(itemResId, 1);
        }

        if (ownerPawn.weaponManager.guns.GetLength(0) > 0)
        {
            FWeapon gun = ownerPawn.weaponManager.guns[0].gun;
            if (gun)
            {
                gun.damage += skillValue; //增加伤害更大的子弹数量
                bBonusApplied = true;
                // effectOld is kept when it equals effectNew; otherwise the weapon's current
                // emitter is stored so that OnSkillEnd can put it back.
                if (effectOld != null && effectNew != null && effectNew == effectOld)
                {
					//当前可能存在多个技能同时存在的BUG；
					FFileLogger.LogError("!!!in FMachineCrazyRoutine but called again!!!");
                }
                else
                {
                    effectOld = gun.weaponAttachScript.shotingEmitter;
                }
                //## 加载特效需要时间
                gun.weaponAttachScript.OnFireEffect(false);
                GameObject effect = Instantiate(effectPrefab);
                if (effect)
                {
                    effectNew = effect.GetComponent<FWeaponParticles>();
                }
                if(null != effectNew)
                {
                    effectNew.transform.parent = gun.weaponAttachScript.fireSocket;
                    effectNew.transform.localPosition = Vector3.zero;
                    effectNew.transform.localRotation = gun.weaponAttachScript.fireSocket.localRotation;
                    gun.weaponAttachScript.shotingEmitter = effectNew;// 将子弹发射系统暂时切换为 新的发射系统
                    // The new emitter sits at the fire socket with zero local offset and starts
                    // inactive.
                    effectNew.gameObject.SetActive(false);
                    gun.weaponAttachScript.OnFireEffect(false);
                }
            }
        }
		else
		{		
			FDebug.LogError("FMachineCrazyRoutine machine gun is null");
		}
    }

    public override bool StopSkill()
    {
        // Stopping runs the same reversal as a natural end.
        OnSkillEnd();
        return true;
    }
    #endregion
}
