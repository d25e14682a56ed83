/// <summary>
/// Drives a jet enemy's animator straight from AI state changes, using an idle variant and a move
/// variant that are each picked at random on spawn. SwitchState ignores a switch to the current
/// state, sets beFighting, IdleType and MoveType for each state without calling the base, and
/// records the new state. Damage taken while no hurt animation is playing disables the AI and plays
/// one of four random hurt animations. LeaveHurtState then re-enables the AI after hurtAnimDuration
/// seconds.
/// </summary>
public class FAIController_Jet : FAIController
{
    int moveType = 0;
    /// <summary>
    /// Integer Random.Range excludes its upper bound, so these counts give moveType 0 to 3 and
    /// idleType 0 or 1.
    /// </summary>
    int moveAnimCount = 4;
    int idleType = 0;
    int idleAnimCount = 2;
    public override System.Single SwitchState(FAIController.EAIState newState)
    {

        if (newState == myState)
        {
            return 1.0f;
        }

        switch (newState)
        {
            case FAIController.EAIState.AIState_Idle:
                this.myAnimator.SetBool("beFighting", false);
                this.myAnimator.SetInteger("IdleType", idleType);
                break;
            case FAIController.EAIState.AIState_Moving:
                myAnimator.SetInteger("MoveType", moveType);
                break;
            case FAIController.EAIState.AIState_Detecting:
                break;
            case FAIController.EAIState.AIState_Aiming:
                break;
            case FAIController.EAIState.AIState_Shooting:
                this.myAnimator.SetBool("beFighting", true);
                break;
            case FAIController.EAIState.AIState_DefaultMove:
                this.myAnimator.SetBool("beFighting", false);
                myAnimator.SetInteger("MoveType", moveType);
                break;
        }
        // States not listed in the switch still become myState, but they change no animator
        // parameter.
        this.myState = newState;
        return 1.0f;
    }

    public override void ResetAnimParams()
    {
        this.myAnimator.SetFloat("MoveSpeed", 0.0f);
        this.myAnimator.SetBool("beFighting", false);
        this.myAnimator.SetInteger("MoveType", 0);
    }

    public override System.Boolean IsStandState()
    {
        return true;
    }

    public override void EnterHurtState()
    {

        // When CanInHurtState is false, nothing changes and the AI keeps running.
        if (!this.CanInHurtState)
        {
            return;
        }

        this.DisableAI();
        this.isPlayingHurtAnim = true;
        this.myAnimator.SetBool("IsHurt", true);
        // Integer Random.Range excludes its maximum, so HurtType is 0 to 3.
        myAnimator.SetInteger("HurtType", UnityEngine.Random.Range(0, 4));
        // LeaveHurtState is invoked by name after the hurt duration; it restores the AI and clears
        // the flag.
        this.Invoke("LeaveHurtState", this.hurtAnimDuration);
    }

    public override void LeaveHurtState()
    {
        this.EnableAI();
        this.isPlayingHurtAnim = false;
        this.myAnimator.SetBool("IsHurt", false);
    }

    public override void OnTakeDamage(System.Int32 damage, FPawn instigatedBy, UnityEngine.Vector3 hitLocation, UnityEngine.Vector3 momentum, DamageType damageType)
    {
        if (isPlayingHurtAnim == false)
        {
            this.EnterHurtState();
        }
    }

    protected override void OnSpawned()
    {
        base.OnSpawned();

        // Clearing the flag on spawn lets the first hit after a respawn start a hurt animation.
        isPlayingHurtAnim = false;
        moveType = UnityEngine.Random.Range(0, this.moveAnimCount);
        idleType = UnityEngine.Random.Range(0, this.idleAnimCount);

        setHidingPostureWhenMoveEnd = false;
    }
}
