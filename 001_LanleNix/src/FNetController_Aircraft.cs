/*
 * Controls an aircraft unit. It builds the same ability set as its base, but without applying
 * moveHeight to the move abilities. The body faces the enemy only while stationary, while the
 * weapon part always aims at the target in 3D. The Detecting state is handled by choosing a
 * shooting pose, and every other state is left to the base.
 */
using UnityEngine;
using protocol;

public class FNetController_Aircraft : FNetController
{
    [Tooltip("无人机炮塔部件")]
    public Transform weapon;

    [Tooltip("是否启用无人机移动时的斜飞效果")]
    public bool leanBody = true;

    [Tooltip("")]
    public float rotateDelayTime = 1.7f;

    /// <summary>
    /// UpdateRotation reads this: while it is true, the body keeps its heading and only the weapon
    /// tracks the target.
    /// </summary>
    public bool isMoving;

    public override void InitAbilityList()
    {
        abilityTable.Clear();

        FAttackUnitAbility attackAbility = new FAttackUnitAbility(this);
        abilityTable.Add((int)EAbilityType.AttackUnit, attackAbility);
        
        FMovePathByLineAbility movePathAbility = new FMovePathByLineAbility(this);
        abilityTable.Add((int)EAbilityType.MovePath, movePathAbility);
        
        FMovePosByLineAbility movePosAbility = new FMovePosByLineAbility(this);
		abilityTable.Add((int)EAbilityType.MovePos, movePosAbility);

		FUseSkillAbility useSkillAbility = new FUseSkillAbility(this);
		abilityTable.Add((int)EAbilityType.UseSkill, useSkillAbility);

		FIdleAbility idleAbility = new FIdleAbility(this);
		abilityTable.Add((int)EAbilityType.Idle, idleAbility);

        FRotateToTargetAbility rotateAbility = new FRotateToTargetAbility(this);
        abilityTable.Add((int)EAbilityType.RotateToTarget, rotateAbility);
    }

    //跟随目标看
    public override void UpdateRotation()
    {
        // Without an enemy target, neither the body nor the weapon turns.
        if (enemyTarget == null)
            return;

        Vector3 lookAtPos = enemyTarget.transform.position;

        if (!isMoving)
        {
            // Flattening the height keeps the body level, while the weapon below aims at the true
            // position, including height.
            lookAtPos.y = transform.position.y;
            transform.LookAt(lookAtPos);
        }

        if (weapon != null)
        {
            weapon.LookAt(enemyTarget.transform.position);
        }
    }


    public override float SwitchState(EAIState newState)
    {
        switch (newState)
        {
            case EAIState.AIState_Detecting:
                // The shooting pose is chosen from the attack position's pose type and the
                // target's side. Afterwards the state is recorded and 1 is returned. Every other
                // state defers to the base, and its return value passes through.
                if (currentAttackPosition != null && curAttackTarget != null)
                {
                    bool isLeft = IsTargetInRight(curAttackTarget, currentAttackPosition);
                    ChooseShootingPose(currentAttackPosition.attackPoseType, isLeft, false);
                }
                break;
            default:
                return base.SwitchState(newState);
        }

        myState = newState;
        return 1f;
    }


    public override void ResetAnimParams()
    {
        // Returns every listed animator parameter to zero or false. myAnimator must be non-null.
        myAnimator.SetFloat("MoveSpeed", 0);
        myAnimator.SetBool("beCrouching", false);
        myAnimator.SetBool("beFighting", false);        
        myAnimator.SetBool("beThrowingGrenade", false);
        myAnimator.SetBool("bRocketLauch", false);
        myAnimator.SetInteger("MoveType", 0);
        myAnimator.SetInteger("ShotType", 0);
        myAnimator.SetBool("bReload", false);
    }
}
