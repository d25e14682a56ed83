/*
 * Uses the skill at a shared index and waits for its duration, as a state machine stepped once per
 * update: None, WaitStart, UseSkill, SkillUpdate, Finish. The skill's own return value sets how
 * long SkillUpdate lasts. Interrupt events and pauses stop the skill, and a task resumed after a
 * pause fails instead of carrying on. OnEnd returns the machine to None so every run starts over.
 */
using UnityEngine;

public class UseSkillByIndex : FKAction
{
    /// <summary>
    /// 技能
    /// </summary>
    public enum EUseSkillState
    {
        EUseSkillState_None,
        EUseSkillState_WaitStart,
        EUseSkillState_UseSkill,
        EUseSkillState_SkillUpdate,
        EUseSkillState_Finish
    }

    public BehaviorDesigner.Runtime.SharedInt skillIndex;

    private EUseSkillState curUseSkillState;
    private float curStateStartTime;
    private float curStateDuration;
    private float skillDuration;
    private bool isRunningSkill;

    /// <summary>
    /// Ignores a switch to the current state, so repeated calls never restart its timer; otherwise
    /// records the new state, its duration and the time it began.
    /// </summary>
    private void SwitchNextState(EUseSkillState nextState, float nextDuration)
    {
        if (curUseSkillState == nextState)
        {
            return;
        }
        curUseSkillState = nextState;
        curStateDuration = nextDuration;
        curStateStartTime = Time.time;
    }

    public override void OnAwake()
    {
        base.OnAwake();
    }

    public override void OnStart()
    {
        base.OnStart();
        
        isRunningSkill = false;
        curUseSkillState = EUseSkillState.EUseSkillState_None;
    }

    public override BehaviorDesigner.Runtime.Tasks.TaskStatus OnUpdate()
    {
        base.OnUpdate();

        switch (curUseSkillState)
        {
            case EUseSkillState.EUseSkillState_None:
                {
                    // WaitStart has a zero duration, so the wait ends on the first later tick on
                    // which Time.time has moved past the switch time.
                    SwitchNextState(EUseSkillState.EUseSkillState_WaitStart, 0f);
                    break;
                }
            case EUseSkillState.EUseSkillState_WaitStart:
                {
                    if (Time.time - curStateStartTime > curStateDuration)
                        SwitchNextState(EUseSkillState.EUseSkillState_UseSkill, 0f);
                    break;
                }
            case EUseSkillState.EUseSkillState_UseSkill:
                {
                    if (aiController.CanUseSkillByIndex(skillIndex.Value))
                    {
                        // Falls back to the controller's EnemyTarget when there is no current
                        // attack target; Unity's bool test also treats a destroyed object as
                        // missing.
                        if(!aiController.curAttackTarget)
                        {
                            aiController.curAttackTarget = aiController.EnemyTarget;
                        }
                        skillDuration = aiController.UseSkillByIndex(skillIndex.Value, aiController.curAttackTarget);
                        // A non-positive duration means the skill did not start. Example: 2.5
                        // returned at time 10 leaves SkillUpdate on the first tick after 12.5.
                        if (skillDuration > 0f)
                        {
                            SwitchNextState(EUseSkillState.EUseSkillState_SkillUpdate, skillDuration);
                            isRunningSkill = true;
                        }
                        else
                        {
                            return BehaviorDesigner.Runtime.Tasks.TaskStatus.Failure;
                        }
                    }
                    else
                    {
                        return BehaviorDesigner.Runtime.Tasks.TaskStatus.Failure;
                    }

                    break;
                }
            case EUseSkillState.EUseSkillState_SkillUpdate:
                {
                    // OnPause clears this flag when the task resumes, so a skill stopped by a
                    // pause ends in Failure.
                    if (!isRunningSkill)
                    {
                        return BehaviorDesigner.Runtime.Tasks.TaskStatus.Failure;
                    }

                    if (CheckEventCondition())
                    {
                        // 强制停止技能
                        if (null != myWeaponManager)
                        {
                            myWeaponManager.StopSkillByIndex(skillIndex.Value);
                        }
                        return BehaviorDesigner.Runtime.Tasks.TaskStatus.Failure;
                    }

                    if (Time.time - curStateStartTime > curStateDuration)
                        SwitchNextState(EUseSkillState.EUseSkillState_Finish, 0f);
                    break;
                }
            case EUseSkillState.EUseSkillState_Finish:
                {
                    // Reached one tick after the duration runs out.
                    return BehaviorDesigner.Runtime.Tasks.TaskStatus.Success;
                }
        }
        return BehaviorDesigner.Runtime.Tasks.TaskStatus.Running;
    }

    public override void OnEnd()
    {
        base.OnEnd();

        isRunningSkill = false;
        curUseSkillState = EUseSkillState.EUseSkillState_None;
    }

    public override void OnPause(bool pause)
    {
        base.OnPause(pause);

        // Pausing stops a running skill; resuming only marks it as no longer running, leaving
        // SkillUpdate to fail on the next tick.
        if (isRunningSkill)
        {
            if (pause)
            {
                if (null != myWeaponManager)
                {
                    myWeaponManager.StopSkillByIndex(skillIndex.Value);
                }
            }
            else
            {
                isRunningSkill = false;
            }
        }
    }
}
