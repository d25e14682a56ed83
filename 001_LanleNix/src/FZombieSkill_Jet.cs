/*
 * Runs a zombie spit attack that holds a projectile at the mouth socket and then launches it in a
 * computed arc. StartSkill passes CanUse and calls StartThrowLogic, which plays the animation and
 * sound and spawns a pooled ball with physics and collision turned off. It also schedules the
 * release for actionDelayDuration later. Update then calls ThrowJetBall, which hands the ball to
 * physics with a velocity from GetTrajectoryVelocity. It ends the skill once
 * finishThrowJetBallTime passes. tobeThrowedJetBall is non-null exactly while a ball is held,
 * which blocks new uses.
 */
using UnityEngine;

public class FZombieSkill_Jet : FSkillRoutine {
    public GameObject jetBallPrefab;

    public float maxThrowDistance = 100.0f;

    /// <summary>
    /// 喷黏雨所在骨骼挂点高度修正
    /// </summary>
    public float jetBallHightOffset = 0.3f;

    public AudioClip skillSound;
    public float skillSoundVolume = 1.0f;


    private FProjectile tobeThrowedJetBall;
    private float tobeThrowJetBallTime = 0f;
    private float finishThrowJetBallTime = 0f;
    public FParabolaDrawer parabolaDrawer;

    protected override void OnDestroy()
    {
        base.OnDestroy();

        jetBallPrefab = null;
        Resources.UnloadAsset(skillSound);
        skillSound = null;
        tobeThrowedJetBall = null;
    }

    public override void Init(FPawn owner, FWeaponManager weaponMgr, tdrStruct.ResSkillBase skillBase, int skillPower)
    {
        base.Init(owner, weaponMgr, skillBase, skillPower);

        // An FParabolaDrawer assigned in the inspector is kept; otherwise one is looked up under
        // the weapon manager.
        if (parabolaDrawer == null)
            parabolaDrawer = weaponMgr.GetComponentInChildren<FParabolaDrawer>();
    }

    /// <summary>
    /// Reports the skill as active until the animation end time passes, even if bRunning has
    /// already been cleared.
    /// </summary>
    public override bool IsInSkillState()
    {
        if (finishThrowJetBallTime > 0f)
        {
            return true;
        }

        if (bRunning) return true;

        return false;
    }

    public override bool IsCanToggleCrouch()
    {
        return false;
    }

    protected override void Update()
    {
        base.Update();

        if (!bRunning) return;

        // The held ball is released once, after its delay; clearing the time and the reference
        // here also stops a second throw.
        if (tobeThrowedJetBall != null && tobeThrowJetBallTime > 0f && Time.time > tobeThrowJetBallTime)
        {
            ThrowJetBall(skillTarget);
            tobeThrowJetBallTime = 0f;
            tobeThrowedJetBall = null;
        }

        // Clearing finishThrowJetBallTime ends both IsInSkillState and the running flag together.
        if (finishThrowJetBallTime > 0f && Time.time > finishThrowJetBallTime)
        {
            finishThrowJetBallTime = 0f;

            bRunning = false;
            if (ownerAnimator != null)
            {
                ownerAnimator.SetBool("beFighting", false);
            }
        }
    }

    public override bool CanUse()
    {
        if (jetBallPrefab == null)
        {
            FDebug.Log("Throw JetBall fail, jetBallPrefab is null");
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

        // A held, unthrown ball blocks reuse, unlike range and cooldown, which a simulated skill
        // skips.
        if (bWaitingStandUp || tobeThrowedJetBall != null) return false;

        if (!IsInSkillRange()) return false;

        return true;
    }

    public override float StartSkill(GameObject target, Animator animator, Vector3 destPos)
    {
        // Target and position are stored before CanUse, so IsInSkillRange can check them. A held
        // ball or a pending stand-up returns early without storing them.
        if ( bWaitingStandUp || tobeThrowedJetBall != null) return 0;

        this.skillTarget = target;
        this.skillPosition = destPos;

        if (!CanUse()) return 0f;

        base.StartSkill(target, animator, destPos);

        this.bRunning = true;
        this.ownerAnimator = animator;

        StartThrowLogic();
        return animLength;
    }

    private void StartThrowLogic()
    {
        if (ownerAnimator != null)
        {
            ownerAnimator.SetBool("beFighting", true);
        }

        if (null != skillSound)
        {
            if(FGlobalMiscData.IsPlaySound)
                ownerPawn.audio.PlayOneShot(skillSound);
        }

        finishThrowJetBallTime = Time.time + animLength;

        lastUseSkillTime = Time.time;

        // With no mouth socket, the ball is held at the pawn's root transform instead.
        Transform hand = ownerPawn.GetWeponSocketTransform(HoldWeaponType.HOLD_WEAPON_TYPE_MOUTH);
        if (hand == null)
        {
            FDebug.Log("hand is null!");
            hand = ownerPawn.transform;
        }

        // Kinematic, gravity off and collider disabled keep the held ball following the socket
        // without colliding with its own thrower.
        GameObject go = FPoolUtils.Spawn(jetBallPrefab, hand.position, Quaternion.identity, EPoolType.Projectile);
        go.rigidbody.isKinematic = true;
        go.rigidbody.useGravity = false;
        go.collider.enabled = false;
        FAutoRotate autoRot = go.GetComponent<FAutoRotate>();
        if(autoRot != null)
        {
            autoRot.enabled = false;
        }
        go.transform.parent = hand;
        go.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);

        tobeThrowedJetBall = go.GetComponent<FProjectile>();

        // Damage and owner are set on the projectile before release, so they apply to whatever it
        // hits after the throw.
        tobeThrowJetBallTime = Time.time + actionDelayDuration;

        tobeThrowedJetBall.ownerPawn = this.ownerPawn;
        tobeThrowedJetBall.damage = skillValue;
        finishThrowJetBallTime = Time.time + animLength;
    }

    private void ThrowJetBall(GameObject targetObj)
    {
        if (tobeThrowedJetBall == null)
        {
            FDebug.LogWarning("ThrowGrenade, but tobeThrowedGrenade is null!");
            return;
        }

        Vector3 startPosition = tobeThrowedJetBall.transform.position;
        Vector3 destPosition = Vector3.zero;
        if (targetObj != null)
        {
            // Aims at a "GrenadeTarget" child when one exists, else at the target root, lifted by
            // jetBallHightOffset. With no target, the destination equals the start, so the ball
            // goes straight up and falls back.
            Transform grenadeTargetTrans = targetObj.transform.FindChild("GrenadeTarget");
            if (grenadeTargetTrans != null)
            {
                destPosition = grenadeTargetTrans.transform.position + new Vector3(0, jetBallHightOffset, 0);
            }
            else
            {
                destPosition = targetObj.transform.position + new Vector3(0, jetBallHightOffset, 0);
            }
        }
        else
        {
            destPosition = startPosition;
        }

        ThrowJetBall(startPosition, destPosition);
    }

    // 已知物理加速度情况下，获取抛射物的发射速度，startingPosition为初始位置，targetPosition为目标点，lob为参数，gravity为物理加速度
    public static Vector3 GetTrajectoryVelocity(Vector3 startingPosition, Vector3 targetPosition, float lob, Vector3 gravity) 
    {
        float deltaTime = Time.fixedDeltaTime;
        float f1 = (Mathf.Ceil(1f / deltaTime));
        float steps = lob * f1;
        Vector3 d1 = (deltaTime * deltaTime) * gravity;
        Vector3 d2 = (targetPosition);
        Vector3 d3 = (startingPosition);
        Vector3 trajectory = (d3 + (((steps * steps) + steps) * d1 / 2f) - d2) * -1f / steps;
        trajectory /= deltaTime;
        return trajectory;
    }

    private void ThrowJetBall(Vector3 startPosition, Vector3 destPosition)
    {
        Vector3 p = startPosition;

        Vector3 trajectory = GetTrajectoryVelocity(startPosition, destPosition, 1.3f, Physics.gravity);
        tobeThrowedJetBall.transform.position = startPosition;


        // Reparenting to the projectile pool detaches the ball from the mouth before physics takes
        // over. The collider waits 0.1 s so it does not hit the thrower at once.
        tobeThrowedJetBall.transform.parent = FPoolUtils.GetPool(EPoolType.Projectile).gameObject.transform;
        tobeThrowedJetBall.gameObject.rigidbody.isKinematic = false;
        tobeThrowedJetBall.gameObject.rigidbody.useGravity = true;
        tobeThrowedJetBall.DelayEnableCollider(0.1f);
        FAutoRotate autoRot = tobeThrowedJetBall.GetComponent<FAutoRotate>();
        if (autoRot != null)
        {
            autoRot.enabled = true;
            tobeThrowedJetBall.ownerPawn = ownerPawn;
        }

        Rigidbody rb = tobeThrowedJetBall.rigidbody;
        rb.velocity = trajectory;

        DrawThrowParabola(p, destPosition, rb.velocity);

        tobeThrowedJetBall = null;
    }

    void DrawThrowParabola(Vector3 startPoint, Vector3 endPoint, Vector3 velocity)
    {
        if(parabolaDrawer != null)
        {
            parabolaDrawer.StartDraw(startPoint, endPoint, velocity, true);
        }
    }
}
