/*
 * Runs a zombie melee slap. StartSkill picks one of three attack animations, plays the sound and
 * starts cooldown and timing. Update deals skillValue melee damage once, hurtOnDelay seconds after
 * the start, and reports it. It ends the skill when skillEndTime passes.
 */
using UnityEngine;

public class FZombieSkill_Slap : FSkillRoutine {

    public AudioClip skillSound;
    public float skillSoundVolume = 1.0f;

    private float actionStartTime;
    private bool hurted;
    public float hurtOnDelay = 0.7f;

    protected override void OnDestroy()
    {
        base.OnDestroy();
        Resources.UnloadAsset(skillSound);
        skillSound = null;
    }

    public override void Init(FPawn owner, FWeaponManager weaponMgr, tdrStruct.ResSkillBase skillBase, int skillPower)
    {
        base.Init(owner, weaponMgr, skillBase, skillPower);
    }

    public override bool IsInSkillState()
    {
        // Active only while running and within animLength of the start; OnSkillEnd clears
        // bRunning, so this turns false then.
        if (bRunning && actionStartTime > float.MinValue && Time.time - actionStartTime <= animLength)
        {
            return true;
        }
        return false;
    }

    public override bool IsCanToggleCrouch()
    {
        return false;
    }

    public override bool CanUse()
    {
        // Cooldown is checked before IsSimSkill here, so a simulated slap still waits for its
        // cooldown.
        if (Time.time < (lastUseSkillTime + coolDown))
        {
            return false;
        }

        if (IsSimSkill())
        {
            return true;
        }

        if (IsInSkillState()) return false;

        if (!IsInSkillRange()) return false;

        return true;
    }

    public override float StartSkill(GameObject target, Animator animator, Vector3 destPos)
    {
        this.skillTarget = target;
        this.skillPosition = destPos;

        if (!CanUse()) return 0f;

        this.ownerAnimator = animator;

        // All of the attack setup depends on an animator. Random.Range with integer bounds yields
        // 0, 1 or 2 for "AttackType". The return value tells the caller how long the attack lasts.
        if (ownerAnimator != null)
        {
            ownerAnimator.SetInteger("AttackType", Random.Range(0, 3));
            ownerAnimator.SetBool("beFighting", true);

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

            bRunning = true;
            actionStartTime = Time.time;
            skillEndTime = actionStartTime + animLength;

            lastUseSkillTime = actionStartTime;
            hurted = false;

            return animLength;
        }

        base.StartSkill(target, animator, destPos);


        return 0f;
    }

    protected override void OnSkillEnd()
    {
        ownerAnimator.SetBool("beFighting", false);
        bRunning = false;
        actionStartTime = 0;
    }

    // Update is called once per frame
    protected override void Update()
    {
        base.Update();

        if (!bRunning) return;

        // A target without an FPawn keeps hurted false, so the check repeats each frame until the
        // skill ends. With hurtOnDelay 0.7 and a start at time 10, the hit lands on the first
        // frame at or after 10.7.
        if (!hurted && skillTarget != null && Time.time - actionStartTime >= hurtOnDelay)
        {
            FPawn targetPawn = skillTarget.GetComponentInChildren<FPawn>();
            if (targetPawn != null)
            {
                targetPawn.TakeDamage(skillValue, ownerPawn, skillTarget.transform.position, Vector3.zero, DamageType.DAMAGETYPE_MELEE, 0.0f);
                LanleNix.SkillEffect.SendSkillResult(ownerPawn, targetPawn, skillId, skillValue, DamageType.DAMAGETYPE_MELEE);
                hurted = true;
            }
        }

        if (skillEndTime > 0 && Time.time > skillEndTime)
        {
            OnSkillEnd();
        }
    }
}
