/*
 * Orders a focus attack through the owner's player controller and consumes one carried item per
 * human use. StartSkill checks CanUse, can make the pawn stand first, and then either runs
 * DoSkillLogic at once or sets bWaitingStandUp so that Update runs it once the pawn stands.
 * DoSkillLogic schedules SkillActionTimer after actionDelayDuration, or calls it at once for
 * delays under 0.01, and sets skillEndTime from animLength. Update fires each deadline in turn.
 * OnSkillEnd comes at skillEndTime, or at once when the controller refuses the order.
 */
using UnityEngine;

public class FFocusAttackRoutine : FSkillRoutine
{
    public AudioClip  skillSound;
    //skillSoundVolume 设置为1  避免音乐参数修改时导致音效不传派

    public float      skillSoundVolume = 1.0f;
    public ParticleSystem  targetEffectTemplate;

    protected override void OnDestroy()
    {
        base.OnDestroy();

        Resources.UnloadAsset(skillSound);
        skillSound = null; targetEffectTemplate = null;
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

    public override bool CanUse()
    {
        // At least one usable carried item of itemResId is needed; the count is read from global
        // player data on every call.
        if (FGlobalPlayerData.Instance.GetCanUseItemCount(itemResId) <= 0)
        {
            return false;
        }

        if (Time.time < (lastUseSkillTime + coolDown))
        {
            return false;
        }

        // Blocks reuse while an earlier use is still waiting to stand or still running.
        if (bWaitingStandUp || bRunning)
        {
            return false;
        }


        return true;
    }

    public override float StartSkill(GameObject target, Animator animator, Vector3 destPos)
    {
        if (bRunning)
        {
            return 0.0f;
        }

        if (!CanUse())
        {
            return 0.0f;
        }

        if (isNeedStandUp)
        {
            // A refused stand-up aborts before bRunning is set or the base start runs.
            if (!ownerPawn.controller.StandUp())
            {
                bRunning = false;
                return 0.0f;
            }
        }

        bRunning = true;
        ownerAnimator = animator;
        skillTarget = target;

        base.StartSkill(target, animator, destPos);

        if (isNeedStandUp)
        {
            // StandUp can succeed before the pawn is upright; the logic is then deferred to
            // Update.
            if (!ownerPawn.controller.IsStandState())
            {
                bWaitingStandUp = true;
                return 0.0f;
            }
        }

        DoSkillLogic();

        return 0.0f;
    }

    protected override void Update()
    {
        base.Update();
       
        if (!bRunning)
        {
            return;
        }

        if (bWaitingStandUp)
        {
            // DoSkillLogic runs on the frame the pawn is found standing, so the action and end
            // deadlines are measured from then.
            if (ownerPawn.controller.IsStandState())
            {
                DoSkillLogic();
                bWaitingStandUp = false;
            }

            return;
        }

        // A zero deadline means no pending action; SkillActionTimer resets it to zero, so the
        // action fires once.
        if (doSkillActionTime > 0.0f && Time.time > doSkillActionTime)
        {
            SkillActionTimer();
        }

        if (skillEndTime > 0.0f && Time.time > skillEndTime)
        {
            OnSkillEnd();
        }
    }

    void DoSkillLogic()
    {
        // Example: at time 10 with actionDelayDuration 0.5 and animLength 2, the action fires
        // after 10.5 and the skill ends after 12.
        if (actionDelayDuration < 0.01f)
        {
            SkillActionTimer();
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

    void SkillActionTimer()
    {
        doSkillActionTime = 0.0f;

        if (ownerPawn == null)
        {
            FDebug.LogError("SkillActionTimer failed, ownerPawn is null!");
            return;
        }

        if (null == ownerPawn)
        {
            FFileLogger.LogError("FFocusAttackRoutine::SkillActionTimer\tnull ==ownerPawn");
            return;
        }

        if (null == ownerPawn.controller)
        {
            FFileLogger.LogError("FFocusAttackRoutine::SkillActionTimer\tnull ==ownerPawn.controller");
            return;
        }

        // Only a player controller can order the attack. With any other controller nothing
        // happens, and the skill runs on until skillEndTime.
        FPlayerController controller = ownerPawn.controller as FPlayerController;
        if (controller != null)
        {
            //更新技能状态
            if (controller.OrderLansquenetFocusAttack(duration))
            {
                if (ownerPawn != null && skillSound != null)
                {
                    ownerPawn.audio.PlayOneShot(skillSound);
                }

                //切换技能计数
                lastUseSkillTime = Time.time;
                // Cooldown notice and item use apply only to human-controlled pawns, while the use
                // time above is stamped for every successful order.
                if (ownerPawn.IsHummanControlled())
                {
                    ownerPawn.controller.OnSkillUseTimeChanged(skillId, coolDown);
                    FGlobalPlayerData.Instance.RemoveCarriedItem(itemResId, 1);
                }
                SendConfirmSkill(Vector3.zero, 0);
            }
            else 
            {
                // A refused order ends the skill at once instead of waiting for skillEndTime.
                OnSkillEnd();
                FDebug.Log("Use Skill Failed! skillId" + skillId);
            }
        }
    }
}
