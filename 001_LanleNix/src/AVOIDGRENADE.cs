/*
 * Drives a timed dodge as a behavior-tree action. OnAwake fills a table with a duration for each
 * stage, OnStart enters the first stage, and each OnUpdate checks whether the current stage has
 * run past its duration before stepping to the next one. The transitions turn root motion on,
 * disable the nav mesh agent, raise and then lower the IsDodge flag, and finally turn root motion
 * off, so the animation drives movement while the dodge plays. The task succeeds once the Finish
 * stage's time has passed, and fails at once whenever the event condition check fires.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using TooltipAttribute = BehaviorDesigner.Runtime.Tasks.TooltipAttribute;

public class AvoidGrenade : FKAction
{
    public enum EAvoidGrenadeStage
    {
        EAvoidGrenadeStage_WaitStart = 0, //等待播放动画 点击主界面发射按钮->出现camerabutton->等待0.2 秒 刚好和切换相机时间一致
        EAvoidGrenadeStage_OpenApplyRootMotion,// 开启动力骨骼 等待0.3 秒过度和上半身骨骼动画过度
        EAvoidGrenadeStage_PlayDodgeAnim,//播放7 种闪避动画中比较向左闪避的其中的一个 0.6 秒 刚好跨出上下身动画
        EAvoidGrenadeStage_StopDodgeAnim,//停止动画 0.3 秒 刚好动画过度
        EAvoidGrenadeStage_CloseApplyRootMotion, // 0 秒//关闭动力骨骼 
        EAvoidGrenadeStage_Finish,  // 0 秒// 所有的动画都已经播放完成
        EAvoidGrenadeStage_Max,
    }

    /// <summary>
    /// Indexed by casting an EAvoidGrenadeStage to int and sized by the Max entry, so every real
    /// stage has a slot.
    /// </summary>
    private float[] stageTimes;
    private EAvoidGrenadeStage curState;
    /// <summary>
    /// Time.time when the current stage began; together with curStageTime it decides when OnUpdate
    /// may advance.
    /// </summary>
    private float stageStartTime;
    private float curStageTime;

    [TooltipAttribute("this action duration time")]
    public float duration = 3.0f;

    public override void OnAwake()
    {
        base.OnAwake();
        // The table must be filled before OnStart calls SwitchToNextStage, because that method
        // indexes it with the current stage.
        stageTimes = new float[(int)EAvoidGrenadeStage.EAvoidGrenadeStage_Max];
        
        stageTimes[(int)EAvoidGrenadeStage.EAvoidGrenadeStage_WaitStart] = 0.2f;
        stageTimes[(int)EAvoidGrenadeStage.EAvoidGrenadeStage_OpenApplyRootMotion] = 0.3f;
        stageTimes[(int)EAvoidGrenadeStage.EAvoidGrenadeStage_PlayDodgeAnim] = 0.6f;
        stageTimes[(int)EAvoidGrenadeStage.EAvoidGrenadeStage_StopDodgeAnim] = 0.3f;
        // A zero-length stage still advances only on a later update, because the elapsed time must
        // be strictly greater than the duration.
        stageTimes[(int)EAvoidGrenadeStage.EAvoidGrenadeStage_CloseApplyRootMotion] = 0f;
        stageTimes[(int)EAvoidGrenadeStage.EAvoidGrenadeStage_Finish] = 0f;
    }

    public override void OnStart()
    {
        base.OnStart();

        // Resetting stage and clock here means a re-run of the task always starts again from the
        // wait stage.
        SwitchToNextStage(EAvoidGrenadeStage.EAvoidGrenadeStage_WaitStart);
        myAnimator.SetBool("beFighting", false);
    }

    /// <summary>
    /// Stage, start time and duration are set together, so every transition in OnUpdate starts
    /// timing from the frame it happened in.
    /// </summary>
    private void SwitchToNextStage(EAvoidGrenadeStage nextStage)
    {
        curState = nextStage;
        stageStartTime = Time.time;
        curStageTime = stageTimes[(int)curState];
    }
   
    public override TaskStatus OnUpdate()
    {
        base.OnUpdate();

        // Checked before the stage logic, so an interrupt ends the task whatever stage it is in.
        if(CheckEventCondition())
        {
            return TaskStatus.Failure;
        }

        switch(curState)
        {
            case EAvoidGrenadeStage.EAvoidGrenadeStage_WaitStart:
                {
                    // The durations sum to 0.2 + 0.3 + 0.6 + 0.3 + 0 + 0 = 1.4 seconds at least
                    // from OnStart to Success. Up to one frame is added per transition, because
                    // each step waits for an update after its duration is exceeded.
                    if (Time.time - stageStartTime > curStageTime)
                    {
                        SwitchToNextStage(EAvoidGrenadeStage.EAvoidGrenadeStage_OpenApplyRootMotion);

                         if (myAnimator != null)
                         {
                             // Root motion is switched on a stage before the dodge, so the
                             // animation's own movement can move the character during the
                             // following stages.
                             myAnimator.applyRootMotion = true;
                         }
                    }

                }
                break;
            case EAvoidGrenadeStage.EAvoidGrenadeStage_OpenApplyRootMotion:
                {
                    if (Time.time - stageStartTime > curStageTime)
                    {
                        SwitchToNextStage(EAvoidGrenadeStage.EAvoidGrenadeStage_PlayDodgeAnim);

                        if (myNavMeshAgent != null)
                        {
                            // With the agent disabled here, movement during the dodge is left to
                            // the animation's root motion.
                            myNavMeshAgent.enabled = false;
                        }
                        if (myAnimator != null)
                        {
                            myAnimator.SetBool("IsDodge", true);
                        }
                    }
                }
                break;
            case EAvoidGrenadeStage.EAvoidGrenadeStage_PlayDodgeAnim:
                {
                    if (Time.time - stageStartTime > curStageTime)
                    {
                        SwitchToNextStage(EAvoidGrenadeStage.EAvoidGrenadeStage_StopDodgeAnim);

                        if (myAnimator != null)
                        {
                            // Lowering IsDodge after 0.6 seconds lets the animator leave the
                            // dodge. The next 0.3-second stage gives that transition time before
                            // root motion is switched off.
                            myAnimator.SetBool("IsDodge", false);
                        }
                    }
                }
                break;
            case EAvoidGrenadeStage.EAvoidGrenadeStage_StopDodgeAnim:
                {
                    if (Time.time - stageStartTime > curStageTime)
                    {
             
                        SwitchToNextStage(EAvoidGrenadeStage.EAvoidGrenadeStage_CloseApplyRootMotion);

                        if (myAnimator != null)
                        {
                            myAnimator.applyRootMotion = false;
                        }
                    }
                }
                break;
            case EAvoidGrenadeStage.EAvoidGrenadeStage_CloseApplyRootMotion:
                {
                    if (Time.time - stageStartTime > curStageTime)
                    {
                        SwitchToNextStage(EAvoidGrenadeStage.EAvoidGrenadeStage_Finish);
                        
                    }
                }
                break;
            case EAvoidGrenadeStage.EAvoidGrenadeStage_Finish:
                {
                    if (Time.time - stageStartTime > curStageTime)
                    {
                        // Finish is the only stage that returns Success; every other path returns
                        // Running unless the event check fails first.
                        return TaskStatus.Success;
                    }
                }
                break;
            default:
                {
                    break;
                }
        }

        return TaskStatus.Running;
    }
    public override void OnEnd()
    {
        base.OnEnd();
    }


}
