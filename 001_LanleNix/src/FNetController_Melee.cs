/*
 * Controls a melee unit by mapping AI states to animator parameters with randomised variants. The
 * idle and move variants are rolled once per spawn, and the attack variant is rerolled each time
 * the unit enters the shooting or skill state. A hurt reaction disables the AI for
 * hurtAnimDuration and then re-enables it through a delayed call by method name.
 */
using System;
using UnityEngine;
using protocol;

public class FNetController_Melee : FNetController
{
    private int moveType;
    private int idleType;

    public float fastAssultDuration = 0.4f;

    /// <summary>
    /// Random.Range with ints excludes the upper bound, so moveAnimCount 6 yields 0 to 5 and
    /// idleAnimCount 4 yields 0 to 3.
    /// </summary>
    private int idleAnimCount = 4;
    private int moveAnimCount = 6;
    private int attackAnimCount = 3;

    public override void Start()
    {
        base.Start();

        if (myAnimator != null)
        {
            // Start writes random variants straight to the animator. moveType and idleType are
            // only rolled in OnSpawned and applied on state changes.
            myAnimator.SetInteger("MoveType", UnityEngine.Random.Range(0, moveAnimCount));
            myAnimator.SetInteger("IdleType", UnityEngine.Random.Range(0, idleAnimCount));
        }
    }

    protected override void Update()
    {
        base.Update();
    }

    public override void OnDied(GameObject sender)
    {
        base.OnDied(sender);

        AudioSource audioSource = GetComponent<AudioSource>();
        if (audioSource != null)
        {
            audioSource.Stop();
        }
    }

    public override float SwitchState(EAIState newState)
    {
        // The early return stops re-entering the same state from rewriting animator values, which
        // would otherwise reroll the attack variant.
        if (newState == myState)
            return 1f;

        switch (newState)
        {
            case EAIState.AIState_Idle:
            case EAIState.AIState_Hiding:
            case EAIState.AIState_Rotate:
                {
                    myAnimator.SetBool("beFighting", false);
                    myAnimator.SetInteger("IdleType", idleType);
                }
                break;

            case EAIState.AIState_Moving:
                {
                    myAnimator.SetInteger("MoveType", moveType);
                }
                break;

            case EAIState.AIState_Detecting:
            case EAIState.AIState_Aiming:
                {
                    // Faces the target fully, pitch included, and only when both an attack
                    // position and a target exist.
                    if (currentAttackPosition != null && curAttackTarget != null && curAttackTarget != null)
                    {
                        transform.LookAt(curAttackTarget.transform.position);
                    }

                    break;
                }

            case EAIState.AIState_Shooting:
            case EAIState.AIState_UseSkill:
                {
                    myAnimator.SetBool("beFighting", true);
                    myAnimator.SetInteger("AttackType", UnityEngine.Random.Range(0, attackAnimCount));
                }
                break;
			case EAIState.AIState_DefaultMove:
			{
				myAnimator.SetBool("beFighting", false);
				myAnimator.SetInteger("MoveType", moveType);
				break;
			}
        }

        myState = newState;

        return 1f;
    }

    public override void ResetAnimParams()
    {
        myAnimator.SetFloat("MoveSpeed", 0);
        myAnimator.SetBool("beFighting", false);        
        myAnimator.SetInteger("MoveType", 0);
    }

    public override bool IsStandState()
    {
        return true;
    }

    public override void EnterHurtState()
    {
        // Disabling the AI also pauses the current ability until LeaveHurtState re-enables it.
        DisableAI();
        isPlayingHurtAnim = true;
        myAnimator.SetBool("IsHurt", true);
        myAnimator.SetInteger("HurtType", UnityEngine.Random.Range(0, 4));

        // The delayed call is bound by method name, so renaming LeaveHurtState breaks it silently.
        Invoke("LeaveHurtState", hurtAnimDuration);
    }

    public override void LeaveHurtState()
    {
        EnableAI();
        isPlayingHurtAnim = false;
        myAnimator.SetBool("IsHurt", false);
    }

    public override void OnTakeDamage(int damage, FPawn instigatedBy, Vector3 hitLocation, Vector3 momentum,
									DamageType damageType)
    {
        // The damage values are ignored. A hit while the hurt animation plays does not restart it,
        // so the AI stays off for one hurtAnimDuration.
        if (CanInHurtState && !isPlayingHurtAnim)
        {
            EnterHurtState();
        }
    }

    protected override void OnSpawned()
    {
        base.OnSpawned();

        isPlayingHurtAnim = false;
        moveType = UnityEngine.Random.Range(0, moveAnimCount);
        idleType = UnityEngine.Random.Range(0, idleAnimCount);
        setHidingPostureWhenMoveEnd = false;
    }
}
