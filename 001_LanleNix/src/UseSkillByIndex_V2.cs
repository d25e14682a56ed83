/*
 * Uses the skill at a shared index on the current attack target and keeps running until the skill
 * stops being active or its duration passes. It is a state machine stepped once per update: None,
 * WaitStart, UseSkill, SkillUpdate, Finish. In SkillUpdate the weapon manager's skill state is
 * polled each tick and can end the task early with Success. A pause stops the skill, resuming
 * makes the next SkillUpdate tick fail, and OnEnd returns the machine to None.
 */
using UnityEngine;

public class UseSkillByIndex_V2 : FKAction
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
    /// Does nothing when asked for the state already current, so the timer is not restarted;
    /// otherwise records the state, its duration and its start time.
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
                    // The zero-length wait ends on the first later tick on which Time.time has
                    // advanced.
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
                    // Fails at once when there is no attack target; no other target is looked up.
                    if (aiController.curAttackTarget != null && aiController.CanUseSkillByIndex(skillIndex.Value))
                    {
                        skillDuration = aiController.UseSkillByIndex(skillIndex.Value, aiController.curAttackTarget);
                        // The returned duration bounds SkillUpdate; zero or less means the skill
                        // did not start.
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
                    if (!isRunningSkill)
                    {
                        return BehaviorDesigner.Runtime.Tasks.TaskStatus.Failure;
                    }

                    // An interrupt event stops the skill but does not end the task; the state
                    // check below decides the result on this same tick.
                    if (CheckEventCondition())
                    {
                        // 强制停止技能
                        if (null != myWeaponManager)
                        {
                            myWeaponManager.StopSkillByIndex(skillIndex.Value);
                        }
                    }

                    // 由于PVE技能时长特殊性，为了处理技能行为状态和持续时间问题，直接通过判断技能是否处于释放状态来处理技能时长问题。
                    LanleNix.SkillBase.SkillState skillState = null != myWeaponManager ? myWeaponManager.GetSkillStateByIndex(skillIndex.Value) : LanleNix.SkillBase.SkillState.SkillState_NULL;
                    // Ready, CoolDown or NULL all mean the skill is no longer being released, so
                    // the task succeeds. Without a weapon manager this check is skipped, and only
                    // the timer ends the state.
                    if(null != myWeaponManager && (skillState == LanleNix.SkillBase.SkillState.SkillState_Ready || skillState == LanleNix.SkillBase.SkillState.SkillState_CoolDown || skillState == LanleNix.SkillBase.SkillState.SkillState_NULL))
                    {
                        return BehaviorDesigner.Runtime.Tasks.TaskStatus.Success;
                    }

                    // Example: a duration of 3 started at time 20 moves to Finish on the first
                    // tick after 23, and Success follows on the next tick.
                    if (Time.time - curStateStartTime > curStateDuration)
                        SwitchNextState(EUseSkillState.EUseSkillState_Finish, 0f);
                    break;
                }
            case EUseSkillState.EUseSkillState_Finish:
                {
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

        if (isRunningSkill)
        {
            // Pausing stops a running skill; resuming clears the running flag, so the next
            // SkillUpdate tick returns Failure.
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
