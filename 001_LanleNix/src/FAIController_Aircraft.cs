/// <summary>
/// Drives a flying enemy that aims at the player once initialized. While it is not moving, it turns
/// in place toward that target, and it points its optional weapon transform at the target on every
/// rotation update. Init restarts the seek-bunker event timer with the interval from the AI config
/// and records the spawn time. CheckAlive compares that spawn time against aliveDuration and makes
/// the pawn suicide once; a negative aliveDuration or a non-positive spawn time turns the timeout
/// off. Entering the detecting state picks a shooting pose from the current attack position, and
/// every other state is handled by the base controller.
/// </summary>
public class FAIController_Aircraft : FAIController
{
    /// <summary>
    /// When true, UpdateRotation leaves the body's yaw alone and only the weapon keeps tracking the
    /// target.
    /// </summary>
    public bool isMoving;
    [UnityEngine.TooltipAttribute("是否让无人机移动时倾斜机身")]
    public bool leanBody = true;
    [UnityEngine.TooltipAttribute("无人机旋转迟滞时间，单位秒，这个值越大，旋转迟滞越大")]
    public float rotateDelayTime = 1.7f;
    [UnityEngine.TooltipAttribute("无人机的武器")]
    public UnityEngine.Transform weapon = null;
    /// <summary>
    /// Largest number of degrees turned toward the target per UpdateRotation call; at 0.3, a 90
    /// degree turn takes 300 calls.
    /// </summary>
    private float _rotationToEnemyMaxDegreesDelta = 0.3f;
    /// <summary>
    /// Seconds of life before CheckAlive forces a suicide; any negative value, including the
    /// default -1, means no limit.
    /// </summary>
    public System.Single aliveDuration = -1;
    protected AircraftEnemyType _enemyType;
    /// <summary>
    /// Set from Time.time in Init and 0 until then; CheckAlive treats a non-positive value as not
    /// yet spawned.
    /// </summary>
    private System.Single spawnTime = 0;
    /// <summary>
    /// Latches after the first timed suicide so the suicide is issued only once.
    /// </summary>
    private System.Boolean aliveChecked = false;
    /// <summary>
    /// Virtual so a subclass can report a fixed type instead of the stored field.
    /// </summary>
    [UnityEngine.HideInInspector()]
    public virtual AircraftEnemyType enemyType
    {
        get
        {
            return this._enemyType;
        }
        set
        {
            this._enemyType = value;
        }
    }
    /// <summary>
    /// Runs the base setup first so that aiConfig and eventFlagTimers are in place; the base result
    /// is discarded and true is always returned.
    /// </summary>
    public override System.Boolean Init()
    {
        base.Init();
        if (aiConfig != null)
        {
            this.eventFlagTimers[((System.Int32)EAIResponsePlayer.AIEventFlag_SeekAttackBunker)].Duration = this.aiConfig.fSeekAttackBunkerInterval;
            this.eventFlagTimers[((System.Int32)EAIResponsePlayer.AIEventFlag_SeekAttackBunker)].RestartTimer();
        }
        // Without a player instance, enemyTarget keeps whatever the base left, and UpdateRotation
        // does nothing while it is null.
        if (FPlayerController.Instance != null)
        {
            enemyTarget = FPlayerController.Instance.gameObject;
        }
        this.spawnTime = UnityEngine.Time.time;
        return true;
    }
    /// <summary>
    /// Example: with spawnTime 10 and aliveDuration 5, a Time.time of 14.9 returns early, while
    /// 15.0 sets the latch and kills the pawn.
    /// </summary>
    private void CheckAlive()
    {
        if (this.aliveChecked)
        {
            return;
        }
        if (this.aliveDuration < 0.0f)
        {
            return;
        }
        if (this.spawnTime <= 0)
        {
            return;
        }
        if (UnityEngine.Time.time - this.spawnTime < this.aliveDuration)
        {
            return;
        }
        this.aliveChecked = true;
        this.myPawn.Suicide(protocol.SuicideReason.SuicideReason_Default);
    }
    public override void UpdateRotation()
    {
        if (this.enemyTarget == null)
        {
            return;
        }
        if (!this.isMoving)
        {
            UnityEngine.Vector3 facePos = this.enemyTarget.transform.position;
            // Setting the target height to the aircraft's own keeps the look rotation level, so
            // the body only yaws and never pitches toward the player.
            facePos.y = this.transform.position.y;
            UnityEngine.Quaternion q = UnityEngine.Quaternion.LookRotation(facePos - this.transform.position);
            this.transform.rotation = UnityEngine.Quaternion.RotateTowards(this.transform.rotation, q, this._rotationToEnemyMaxDegreesDelta);
        }
        if (this.weapon != null)
        {
            // The weapon looks at the full 3D position, so it can pitch even though the body stays
            // level.
            this.weapon.LookAt(this.enemyTarget.transform.position);
        }
    }
    public override System.Single SwitchState(FAIController.EAIState newState)
    {
        switch (newState)
        {
            case FAIController.EAIState.AIState_Detecting:
                // Both the attack position and the target are needed to tell which side the target
                // is on; without them no pose is chosen, and the method still returns 1 without
                // calling the base.
                if (currentAttackPosition != null && curAttackTarget != null)
                {
                    System.Boolean isInRight = IsTargetInRight(this.curAttackTarget, this.currentAttackPosition);
                    this.ChooseShootingPose(this.currentAttackPosition.attackPoseType, isInRight, false);
                }
                break;
            default:
                return base.SwitchState(newState);
        }
        return 1.0f;
    }
    /// <summary>
    /// Clears every animator parameter this controller drives; each name must match a parameter in
    /// the animator controller.
    /// </summary>
    public override void ResetAnimParams()
    {
        this.myAnimator.SetFloat("MoveSpeed", 0.0f);
        this.myAnimator.SetBool("beCrouching", false);
        this.myAnimator.SetBool("beFighting", false);
        this.myAnimator.SetBool("beThrowingGrenade", false);
        this.myAnimator.SetBool("bRocketLauch", false);
        this.myAnimator.SetInteger("MoveType", 0);
        this.myAnimator.SetInteger("ShotType", 0);
        this.myAnimator.SetBool("bReload", false);
    }
    /// <summary>
    /// Empty override: this controller makes no response to damage.
    /// </summary>
    public override void OnTakeDamage(System.Int32 damage, FPawn instigatedBy, UnityEngine.Vector3 hitLocation, UnityEngine.Vector3 momentum, DamageType damageType)
    {
        return;
    }
}
