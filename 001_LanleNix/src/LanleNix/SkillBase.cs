/*
 * Runs one staged skill on a Unity object. Init binds it to an owning pawn, links each assigned
 * stage back to it, and derives damage, range and cooldown from the skill table record. Cast moves
 * it from Ready to Running at stage 0, and Update then drives the current stage each frame through
 * RealUpdate. Stages advance through GotoStep until the last one finishes, then OnSkillFinished
 * enters CoolDown or Ready, and RealUpdate counts any cooldown back down to Ready. Break,
 * ForceBreak and Reset leave a running cast through an optional break or reset stage, and
 * castResult decides whether that exit also starts the cooldown. Server-announced casts skip the
 * local checks and can be replayed faster by DelayCompensation, while locally driven casts report
 * their start, stage changes and end through the controller's action sender.
 */
using protocol;
using System;
using System.Collections.Generic;
using tdrStruct;
using UnityEngine;

namespace LanleNix{
    /// <summary>
    /// Init must run before Cast, because Cast and the end paths dereference the owner pawn and its
    /// controller without a null check.
    /// </summary>
    public class SkillBase : MonoBehaviour
    {
        [Tooltip("是否打开技能调试日志")]
        public bool logSkill = false;

        [Tooltip("技能ID")]
        public int skillId = 0;
        
        /// <summary>
        /// Ordered stages indexed by step. A null entry is skipped by Init, GotoStep and
        /// GetTotalDuringTime, and while it is current RealUpdate neither updates nor advances it.
        /// </summary>
        [Tooltip("技能阶段")]
        public SkillComponent[] skillStages;
        /// <summary>
        /// Index of the current stage; only GotoStep changes it.
        /// </summary>
        int step;
        public int Step{ get{ return step; } }
        /// <summary>
        /// Used as a target step (for example a stage's toStep) to mean the stage after the current
        /// one; on the last stage it finishes the skill instead.
        /// </summary>
        public static int DEFAULT_NEXTSTEP = -1;
        
        /// <summary>
        /// CanUseSkill compares this value squared against the owner-to-target distance; Init
        /// overwrites it when a table record is given.
        /// </summary>
        [Tooltip("技能的范围")]
        public float skillRange = 9999f;

        /// <summary>
        /// When set, Break ignores the current stage's IsCanBreak once the owner is dead.
        /// </summary>
        [Tooltip("死后是否强制打断")]
        public bool ForceBreakWhenDied = false;
        
        /// <summary>
        /// ForceBreak plays this stage in the Breaking state, and RealUpdate calls Stop when it
        /// finishes.
        /// </summary>
        [Tooltip("打断返回阶段")]
        public SkillComponent breakStage;

        /// <summary>
        /// Reset plays this stage in the Reset state, and RealUpdate returns the skill to Ready
        /// when it finishes.
        /// </summary>
        [Tooltip("重置阶段")]
        public SkillComponent ResetStage;

        /// <summary>
        /// An instant skill runs every stage's action inside Cast and finishes in the same call.
        /// </summary>
        [Tooltip("是否是瞬发技能")]
        public bool IsInstant = false;

        /// <summary>
        /// Summon id from the table. A nonzero value keeps Update running after the owner dies and
        /// makes IsinRunning report false while running.
        /// </summary>
        private int iSummonID = 0;

        /// <summary>
        /// Seconds spent in CoolDown, compared with cdTime.
        /// </summary>
        protected float cdPassTime = 0;
        /// <summary>
        /// Seconds since the current cast started running. Feeds GetCoolDownRestTime and is zeroed
        /// on cast, finish, during cooldown and in Reset.
        /// </summary>
        protected float durationPassTime = 0;
        /// <summary>
        /// These defaults hold until Init reads a table record.
        /// </summary>
        protected float cdTime = 10.0f;
        private float duration =5.0f;
        [HideInInspector]
        public int skillIndex = 0;
        [HideInInspector]
        public int botSkillType = 0;

        /// <summary>
        /// Current phase. RealUpdate branches on it, and CheckCanCast allows a cast only in Ready.
        /// </summary>
        public SkillState skillState = SkillState.SkillState_Ready;
        public enum SkillCastResult
        {
            SkillCastResult_Failed,
            SkillCastResult_Success,
            SkillCastResult_Break,
            SkillCastResult_Break_CoolDown,
            /// <summary>
            /// None and Undefined share Failed's value, so any comparison with Failed also matches
            /// them.
            /// </summary>
            SkillCastResult_None = SkillCastResult_Failed,
            SkillCastResult_Undefined = SkillCastResult_Failed,
        };

        public enum SkillState
        {
            SkillState_None,
            SkillState_Ready,
            SkillState_Running,
            SkillState_CoolDown,
            SkillState_Breaking,
            SkillState_Reset,
            /// <summary>
            /// Aliases: NULL equals None and Run equals Running.
            /// </summary>
            SkillState_NULL = SkillState_None,
            SkillState_Run = SkillState_Running,
        };

        /// <summary>
        /// Cast sets Success and ForceBreak sets a Break value. Stop and OnSkillFinished read it to
        /// choose CoolDown or Ready, and a second local ForceBreak is refused until the next Cast.
        /// </summary>
        protected SkillCastResult castResult = SkillCastResult.SkillCastResult_Success;
        protected FPawn ownerPawn = null;
        public FPawn OwnerPawn { get { return ownerPawn; } set { ownerPawn = value; } }
        [HideInInspector]
        public Animator ownerAnimator = null;
        [HideInInspector]
        public GameObject skillTarget = null;
        protected uint serialNumber = 0;           // 技能标示
        /// <summary>
        /// Set from Cast's argument and reported with every stage change.
        /// </summary>
        public uint SerialNumber { get { return serialNumber; } }
        [HideInInspector]
        public Vector3 skillTargetPoint;
        [HideInInspector]
        public bool isServerNotify = false;

        [HideInInspector]
        public bool isNewSyncSkillNotify;

        /// <summary>
        /// Fraction taken off the table cooldown. It is read only in Init, so it must be set before
        /// Init to have any effect.
        /// </summary>
        public float cdMinusPercent = 0.0f;
        /// <summary>
        /// Speed-play state, written by DelayCompensation and consumed by Update; Cast and
        /// ForceBreak clear it.
        /// </summary>
        protected bool isSpeedPlay = false;
        public bool IsSpeedPlay { get { return isSpeedPlay; } }
        protected float speedPlayFractor = 1.0f;
        public float SpeedPlayFractor { get { return speedPlayFractor; } }
        protected float speedPlayDuration = 0f;
        public float SpeedPlayDuration { get { return speedPlayDuration; } }

        /// <summary>
        /// Real time elapsed in the current speed-play window.
        /// </summary>
        protected float speedPlayTotalDeltaTime = 0f;
        [HideInInspector]
        public Vector3 cacheTargetPos = Vector3.zero;
        private int itemResId;
        public int ItemResId { get { return itemResId; } }

        /// <summary>
        /// 目前只有器械创建子弹时使用了，把确定的子弹落点传进来，进而确定子弹方向
        /// </summary>
        public List<Vector3> destPointList;

        /// <summary>
        /// Per-cast working data that the stages can reach through parentSkill. Init computes
        /// skillValue and skillvalue1, and skillCastTimes counts casts that finished with Success.
        /// </summary>
        public struct SkillEnv
        {
            public EffectProperty sourceEffect;
            public GameObject lastCreateObject;
            public Vector3 VectorParam;
            public Vector3 caseterBeginPos;
            public Vector3 caseterFaceDir;
            public DamageType skillDamageType;
            public int skillValue;
            public int skillPower;
            public float skillvalue1;
            public int skillCastIndex;  
            public int skillCastTimes;
            public SkillTargetType SkillTargetType;
            public ResSkillBase skillBase;
            /// <summary>
            /// Object spawned by the current cast. ClearSkillRunningEnv releases it when the cast
            /// ends, and IsinRunning reports false while it exists.
            /// </summary>
            public GameObject tempCreateObject;
        }
        public SkillEnv skillEnv;

        /// <summary>
        /// Creates destPointList, which Cast clears on every cast.
        /// </summary>
        public virtual void Start()
        {
            destPointList = new List<Vector3>(); destPointList.Clear();
        }

        /// <summary>
        /// Drops the owner reference when the component is destroyed.
        /// </summary>
        private void OnDestroy()
        {
            ownerPawn = null;
        }

        /// <summary>
        /// Has an empty body, so messages passed here go nowhere and logSkill is never consulted.
        /// </summary>
        public void Log(string msg)
        {
        }
        /// <summary>
        /// Also points the stages, break stage and reset stage back to this skill through
        /// parentSkill.
        /// </summary>
        public virtual void Init(FPawn pawn, Animator animator, ResSkillBase skillData, int skillPower, int index = 0, int skillType = 0)
        {
            skillEnv.skillCastTimes = 0;
            OwnerPawn = pawn;
            ownerAnimator = animator;
            skillIndex = index;
            botSkillType = skillType;
            isServerNotify = false;
            // Without table data the inspector value is kept.
            skillRange = skillData != null ? skillData.fSkillRange : skillRange;
            for (int i = 0; i < skillStages.Length; i++)
            {
                if (skillStages[i] != null)
                {
                    skillStages[i].parentSkill = this;
                }
            }
            if (breakStage != null)
            {
                breakStage.parentSkill = this;
            }
            if (ResetStage != null)
            {
                ResetStage.parentSkill = this;
            }

            if (skillData != null)
            {
                skillEnv.skillBase = skillData;
                // Mode multiplier from the table, never below 1. Free-move PVP, fixed-move PVP,
                // team PVE, challenge and level play each read their own column.
                float skillrev = 1.0f;
                if (FGlobalMiscData.Instance.IsPVPMode())
                {
                    if (FGlobalMiscData.Instance.isFreeMoveMode)
                    {
                        skillrev = Mathf.Max(1f,skillData.stSkillRev.fPVP_FreeMove);
                    }
                    else
                    {
                        skillrev = Mathf.Max(1f ,skillData.stSkillRev.fPVP_FixMove);    
                    }
                }
                else if (FGlobalMiscData.Instance.IsTeamPVEMode())
                {
                    skillrev = Mathf.Max(1f ,skillData.stSkillRev.fPVE_TeamPVE);
                }
                else if (FGlobalMiscData.Instance.IsChlgMode())
                {
                    skillrev = Mathf.Max(1f ,skillData.stSkillRev.fPVE_Chlg);
                }
                else
                {
                    skillrev = Mathf.Max(1f ,skillData.stSkillRev.fPVE_Level);
                }
                
                
                skillEnv.skillPower = skillPower;
                // Only player pawns get the mode multiplier. Example: base 100, factor 1.5, power
                // 20 and multiplier 1.2 give (100 + 30) * 1.2 = 156, and the int cast truncates.
                if (OwnerPawn is FPlayerPawn)
                {
                    skillEnv.skillValue = (int)((skillData.iPlayerBaseDamage + skillData.fPlayerSkillFactor * skillPower)*skillrev);
                }
                else if (OwnerPawn is FLansquenetPawn)
                {
                    // Lansquenet pawns ignore the multiplier and also store the change factor in
                    // skillvalue1.
                    skillEnv.skillValue = (int)(skillData.iLansquenetBaseDamage + skillData.fLansquenetSkillFactor * skillPower);
                    skillEnv.skillvalue1 = skillData.fLansquenetSkillChangeFactor;
                }
                else if (OwnerPawn is FBotPawn || ownerPawn is FVehicle ||
                         ownerPawn is FPVPBarrelPawn)
                {
                    skillEnv.skillValue = (int)(skillData.iEnemyBaseDamage + skillData.fEnemySkillFactor * skillPower);
                }
                else
                {
                    // Any other pawn type keeps its previous skillValue and is only logged.
                    FDebug.Log("Invalid PawnType=" + OwnerPawn); 
                }
                skillId = skillData.iSkillId;
                // Example: a 10 s table cooldown with cdMinusPercent 0.25 gives 7.5 s.
                cdTime = skillData.fCoolDown * (1 - this.cdMinusPercent);
                itemResId = skillData.iItemResId;
                duration = skillData.fDuration;
                iSummonID = skillData.iSummonID;
                skillEnv.SkillTargetType = (SkillTargetType)skillData.iSkillTargetType;
            }
        }
        /// <summary>
        /// Server-driven casts in a speed-play window run RealUpdate several times per frame; all
        /// other cases run it once.
        /// </summary>
        void Update()
        {
            // Nothing advances while there is no main camera.
            if (Camera.main == null)
            {
                return;
            }
            // A dead owner freezes the skill unless it has a summon id.
            if (OwnerPawn != null && OwnerPawn.isDead && iSummonID == 0)
            {
                return;
            }
            // Only server-driven casts can be sped up.
            if (isServerNotify)
            {
                float frameDeltaTime = Time.deltaTime;
                if(isSpeedPlay)
                {
                    speedPlayTotalDeltaTime += frameDeltaTime;
                    // When the window ends the animator returns to normal speed, but this frame
                    // still runs at the boosted rate.
                    if (speedPlayTotalDeltaTime >= speedPlayDuration)
                    {
                        isSpeedPlay = false;
                        if(null != ownerAnimator)
                        {
                            ownerAnimator.speed = 1;
                        }
                    }
                    // RealUpdate runs once per whole frame of boosted time, and at least once.
                    // Factor 2.5 with a 0.02 s frame gives remaintime 0.05, which falls to 0.03,
                    // 0.01 and -0.01, so RealUpdate runs three times.
                    float remaintime = frameDeltaTime * speedPlayFractor;
                    int count = 0;
                    bool isonce = false;
                    do
                    {
                        RealUpdate(frameDeltaTime);
                        remaintime = remaintime - frameDeltaTime;
                        if(isonce == false)
                        {
                            // count is compared before it increments, so after 102 calls in one
                            // frame speed play is cancelled and the loop exits.
                            if(count++ > 100)
                            {
                                isonce = true;

                                isSpeedPlay = false;
                                FDebug.LogError("Error, Dead Loop in SkillBase::Update()");
                                break;
                            }
                        }
                    } while (remaintime > 0);
                }
                else
                {
                    RealUpdate(frameDeltaTime);
                }
            }
            else
            {
                RealUpdate(Time.deltaTime);
            }
        }

        /// <summary>
        /// Stages receive dt, but the duration and cooldown timers add Time.deltaTime. In the
        /// speed-play loop each call therefore advances both timers by a full frame.
        /// </summary>
        void RealUpdate(float dt)
        {
            if (skillState == SkillState.SkillState_Running)
            {
                durationPassTime += Time.deltaTime;
                if (skillStages.Length > step && skillStages[step] != null)
                {
                    skillStages[step].UpdateStage(dt);

                    //! 服务器同步时要使用时间，不能直接根据阶段完成度判断
                    bool waitForServer = OwnerPawn.IsSimPawn() && !IsLastStage() && !FPVPManger.Instance.IsFreeMoveMode();

                    // For a simulated pawn, a finished stage other than the last advances here
                    // only in free-move mode.
                    if (!waitForServer && skillStages[step].isFinished)
                    {
                        // toStep is either an index or DEFAULT_NEXTSTEP; stepping past the last
                        // stage ends the skill through OnSkillFinished.
                        GotoStep(skillStages[step].toStep);
                    }
                }
            }
            else if (skillState == SkillState.SkillState_CoolDown)
            {
                cdPassTime += Time.deltaTime;
                durationPassTime = 0;
                // Example: with cdTime 8 the skill is Ready after about 8 s of frames. Any
                // overshoot is dropped because cdPassTime resets to 0.
                if (cdPassTime >= cdTime)
                {
                    skillState = SkillState.SkillState_Ready;
                    cdPassTime = 0;
                }
            }
            else if (skillState == SkillState.SkillState_Breaking)
            {
                // Breaking ends through Stop, which chooses CoolDown or Ready from castResult.
                breakStage.UpdateStage(dt);
                if (breakStage.isFinished)
                {
                    Stop();
                }
            }
            else if (skillState == SkillState.SkillState_Reset)
            {
                // Reset ends in Ready with no cooldown.
                ResetStage.UpdateStage(dt);
                if (ResetStage.isFinished)
                {
                    skillState = SkillState.SkillState_Ready;
                }
            }
        }
        
        /// <summary>
        /// Server-notified requests always pass. Otherwise the skill must be Ready, and a table
        /// record with iUnlimitedCase above 0 then passes at once, skipping the owner, range and
        /// stage checks. Failing that, the owner must exist, any target must be in range, and every
        /// stage must agree.
        /// </summary>
        public virtual bool CanUseSkill(GameObject target, Vector3 destPos, bool serverNotify = false)
        {
            if (serverNotify == false)
            {
                SkillCastResult ret = CheckCanCast();
                Log(" function CanUseSkill: " + ret + ",skillState=" + skillState); 
                if (ret == SkillCastResult.SkillCastResult_Failed)
                {
                    return false;
                }
                
                ResSkillBase data = FTableMgr.Instance.skillBaseTable.FindRecord(this.skillId);
                if (data != null && data.iUnlimitedCase > 0)
                {
                    return true;
                }
                
                if (ownerPawn == null)
                {
                    return false;
                }
                
                if (target != null)
                {
                    Vector3 dis = ownerPawn.GetController().gameObject.transform.position - target.transform.position;
                    float sqrDis = Vector3.SqrMagnitude(dis);

                    // Comparing squares avoids a square root: range 5 allows up to 25, so a target
                    // 6 away (36) is rejected. With no target the range is not checked.
                    if (sqrDis > skillRange * skillRange)
                    {
                        Log(" function CanUseSkill, out of range: " + sqrDis);
                        return false;
                    }
                }
                if (skillStages != null && skillStages.Length > 0)
                {
                    int length = skillStages.Length;
                    for (int i = 0;i < length; i++)
                    {
                        if (skillStages[i].CanUseSkill() == false)
                        {
                            return false;   
                        }
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// 调用技能
        /// </summary>
        /// <param name="destPos">如果是子弹类技能，传递方向</param>
        /// <param name="serverNotify">是否由服务器通知，服务器通知时不做释放检查</param>
        /// <param name="serialNumber">技能唯一标识</param>
		public virtual float Cast(GameObject target, Vector3 destPos, bool serverNotify = false, uint serialNumber = 0 ,uint serverTime = 0,bool isNewSyncSkillNty = false)
        {
            // Returns the summed stage durations, or 0 when the checks fail or the skill is
            // instant. Checks run only for casts that are neither server-notified nor new-sync
            // notices.
            if (serverNotify == false && isNewSyncSkillNty == false)
            {
                if (CanUseSkill(target, destPos) == false)
                {
                    // Failed casts are logged to file only for player-controlled owners.
                    if (ownerPawn.controller is FPlayerController)
                    {
                        FFileLogger.LogError(string.Concat("Cast failed, skillId=", skillId, ", skillState=", skillState)); 
                    }   
                    return 0;
                }
            }

            // Everything left from the previous cast, including speed play, is cleared before the
            // new one starts.
            destPointList.Clear();
            durationPassTime = 0;
            isSpeedPlay = false;
            speedPlayFractor = 1.0f;
            speedPlayDuration = 0;
            speedPlayTotalDeltaTime = 0f;
            isServerNotify = serverNotify;
            isNewSyncSkillNotify = isNewSyncSkillNty;
            skillTarget = target;
            if (target != null)
            {
                cacheTargetPos = target.transform.position;
            }
            skillTargetPoint = destPos;
            skillEnv.skillCastIndex = 0;
            // Caster position and facing are frozen here for the stages to read through skillEnv.
            skillEnv.caseterBeginPos = ownerPawn.controller.transform.position;
            skillEnv.caseterFaceDir = ownerPawn.controller.transform.forward;
            
            // The state must be Running before GotoStep(0), because the new-sync stage message is
            // sent only while running.
            skillState = SkillState.SkillState_Running;
            Log(" function Cast: skill start success!");
            castResult = SkillCastResult.SkillCastResult_Success;
            this.serialNumber = serialNumber;
            GotoStep(0, serverNotify);
            if (serverNotify)
            {
                // Delay compensation comes after stage 0 is set up, so a late server notice speeds
                // up the playback that has just started.
                DelayCompensation(serverTime);
            }
            // The old start message goes out only for locally driven casts of skills not on the
            // new sync.
            if (!isServerNotify && !FPVPSkillManager.IsUseNewSkillSync(this.skillId) && OwnerPawn && OwnerPawn.controller && OwnerPawn.controller.actionSender)
            {
                OwnerPawn.controller.actionSender.SendUseSkillStart(skillId, skillTargetPoint);
            }
            
            if (ownerPawn != null)
            {
                FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.eSHOW_SKILLNAME_DISPLAY, ownerPawn.PawnID, null);
            }
            if (IsInstant)
            {
                // Every stage acts immediately in order, and OnSkillFinished runs inside this
                // call.
                if (skillStages != null && skillStages.Length > 0)
                {
                    int length = skillStages.Length;
                    for (int i = 0; i < length; i++)
                    {
                        skillStages[i].DoActionAtOnce();
                    }
                    OnSkillFinished();
                }
                return 0f;
            }
            return GetTotalDuringTime();
        }

        /// <summary>
        /// Only Ready allows a cast; overrides may change this.
        /// </summary>
        public virtual SkillCastResult CheckCanCast()
        {
            if (skillState == SkillState.SkillState_Ready)
            {
                return SkillCastResult.SkillCastResult_Success;
            }
            return SkillCastResult.SkillCastResult_Failed;
        }
        
        /// <summary>
        /// Ends a cast after a break. A Break_CoolDown result starts a fresh cooldown, and anything
        /// else returns to Ready. The state is set first, so GotoStep(0) sends no new-sync stage
        /// message.
        /// </summary>
        public void Stop(bool serverNotify = false)
        {
            if (castResult == SkillCastResult.SkillCastResult_Break_CoolDown)
            {
                cdPassTime = 0;
                skillState = SkillState.SkillState_CoolDown;
            }
            else 
            {
                skillState = SkillState.SkillState_Ready;
            }
            GotoStep(0);
            
            if (ownerPawn != null)
            {
                // The owner's controller and pawn are told the skill has ended.
                ownerPawn.controller.OnNewSkillBreak(skillId);
                OwnerPawn.OnNewSkillEnd(skillId);
            }
        }

        /// <summary>
        /// A dead owner with ForceBreakWhenDied bypasses IsCanBreak. Otherwise the current stage
        /// must allow breaking, and ForceBreak runs only then because &amp;&amp; short-circuits.
        /// </summary>
        public virtual bool Break(bool serverNotify = false, bool inCoolDown = false)
        {
            if (ForceBreakWhenDied && ownerPawn.isDead)
            {
                return ForceBreak(serverNotify, 0, inCoolDown);
            }
            return (skillStages[step].IsCanBreak && ForceBreak(serverNotify, 0, inCoolDown));
        }

        /// <summary>
        /// Returns false only for a local break when the cast has already failed or been broken, or
        /// when there is no current stage. Server-driven breaks skip these checks and compensate
        /// for delay first.
        /// </summary>
        public bool ForceBreak(bool serverNotify = false, uint serverTime = 0, bool inCoolDown = false)
        {
            isSpeedPlay = false;
            speedPlayFractor = 1.0f;
            speedPlayDuration = 0;
            speedPlayTotalDeltaTime = 0f;

            if (serverNotify)
            {
                DelayCompensation(serverTime);
            }
            if (!serverNotify)
            {
                if (castResult == SkillCastResult.SkillCastResult_Failed || castResult == SkillCastResult.SkillCastResult_Break || castResult == SkillCastResult.SkillCastResult_Break_CoolDown)
                {
                    return false;
                }
                if (skillStages.Length < step || skillStages[step] == null)
                {
                    return false;
                }
            }
            // inCoolDown decides whether Stop later starts the cooldown.
            castResult = inCoolDown ? SkillCastResult.SkillCastResult_Break_CoolDown : SkillCastResult.SkillCastResult_Break;
            // Marks the current stage finished only if it allows breaking.
            FinishCurrentStep();
            
            // With no break stage, or when the owner can be reborn, the skill returns straight to
            // Ready at step 0.
            if (breakStage == null || ownerPawn.CanReborn)
            {
                //死亡如果不完成阶段，会影响复活后移动
                Log("function Break: enter null");
                if (breakStage != null && ownerPawn.isDead)
                {
                    breakStage.DoActionAtOnce();
                }
                skillState = SkillState.SkillState_Ready;
                GotoStep(0);
            }
            else
            {
                Log("function Break: enter " + breakStage.GetType().Name);
                //死亡如果不完成阶段，会影响复活后移动
                if (ownerPawn.isDead)
                {
                    breakStage.DoActionAtOnce();
                }
                // Only a running skill enters Breaking, where RealUpdate plays the break stage
                // until it calls Stop.
                if (skillState == SkillState.SkillState_Running)
                {
                    breakStage.Reset();
                    skillState = SkillState.SkillState_Breaking;
                }
                
                if (FGlobalMiscData.Instance.IsPVPMode())//PVP模式下打断时立即完成打断阶段
                {
                    breakStage.DoActionAtOnce();
                }
            }
            if (ownerPawn != null)
            {
                FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.eHIDE_SKILLNAME_DISPLAY, ownerPawn.PawnID, null);
            }
            // Spawned objects are released and the player's camera control is restored.
            ClearSkillRunningEnv();
            
            // Locally driven new-sync skills report the finish with the flag set to true.
            if (!isNewSyncSkillNotify && FPVPSkillManager.IsUseNewSkillSync(skillId) && OwnerPawn.controller.actionSender != null)
            {
                OwnerPawn.controller.actionSender.SendSyncNewSkillFinish(OwnerPawn, skillId, true);
            }
            
            return true;
        }

        public SkillState GetState()
        {
            return skillState;
        }

        /// <summary>
        /// Sum of the stage durations; stages of 0.5 s and 1.2 s give 1.7 s, and null stages count
        /// as 0.
        /// </summary>
        float GetTotalDuringTime()
        {
            float dt = 0;
            for (int i = 0; i < skillStages.Length; i++)
            {
                if (skillStages[i] != null)
                {
                    dt += skillStages[i].durationTime;
                }
            }
            return dt;
        }

		public void GotoStep(int stepIndex, bool pveMsgNoity = false)
        {
            // An index at or beyond the array length is ignored.
            if (stepIndex >= skillStages.Length)
            {
                return;
            }
            if (stepIndex != DEFAULT_NEXTSTEP)
            {
                step = stepIndex;
            }
            else
            {
                // From the last stage, DEFAULT_NEXTSTEP finishes the skill without resetting any
                // stage.
                if ((step + 1) >= skillStages.Length)
                {
                    OnSkillFinished();
                    return;
                }
                step += 1;
            }
            
            if (FGlobalMiscData.Instance.IsPVPMode() && FPVPSkillManager.IsUseNewSkillSync(skillId))
            {
                // Only locally driven, running casts with a sender emit the new stage's effect
                // data.
                if (!isNewSyncSkillNotify && skillState == SkillState.SkillState_Running && OwnerPawn.controller.actionSender != null)
                {
                    NewSkillSynType skillSynType = NewSkillSynType.SyncEffect;
                    CSNewSkillSyncData skillSyncData = new CSNewSkillSyncData();
                    SkillEffect skillEffect = skillStages[step].effectProperty.effect;
                    SkillEffectSet setEffect = skillEffect as SkillEffectSet;
                    if (setEffect != null)
                    {
                        Int16 effectcount = 0;
                        // A three-entry array is handed to the effect set, which fills it and sets
                        // effectcount.
                        CSNewSkillEffectSetData[] effectArray = new CSNewSkillEffectSetData[3];
                        setEffect.BuillNewSkillEffectSetSyncData(ref effectcount, ref effectArray);
                        OwnerPawn.controller.actionSender.SendSyncNewSkillEffectSet(OwnerPawn, skillId, step, effectcount, effectArray);
                    }
                    else
                    {
                        if (skillEffect != null)
                        {
                            skillEffect.BuillNewSkillSyncData(ref skillSynType, ref skillSyncData);
                        }
                        else
                        {
                            // With no effect, the default SyncEffect type is sent with freshly
                            // constructed data.
                            skillSyncData.construct((Int16) skillSynType);
                        }
                        OwnerPawn.controller.actionSender.SendSyncNewSkill(OwnerPawn, skillId, step, skillSynType, skillSyncData);
                    }
                }
            }
            
            // Observers hear about the change before the stage is reset for its new run.
            if (skillStages[step] != null)
            {
                OnStepChange(step);
                skillStages[step].Reset();
            }
        }

        public float GetCoolDownTime()
        {
            return cdTime;
        }

        public float GetDurationTime()
        {
            return duration;
        }

        /// <summary>
        /// Time until the skill can be cast again. While Running it is the remaining duration plus
        /// the full cooldown: cooldown 8, duration 5 and 2 s in gives 11. In CoolDown it is the
        /// cooldown left. In Breaking, durationPassTime stays frozen, so the Running formula is
        /// used while it is nonzero, then the cooldown formula, else 0.
        /// </summary>
        public virtual float GetCoolDownRestTime()
        {
            if (skillState == SkillState.SkillState_Running)
            {
                return cdTime + duration - durationPassTime;
            }
            else if (skillState == SkillState.SkillState_CoolDown)
            {
                return cdTime - cdPassTime;
            }
            else if (skillState == SkillState.SkillState_Breaking)
            {
                if (durationPassTime > 0)
                {
                    return (cdTime + duration - durationPassTime);
                }
                else if(cdPassTime > 0)
                {
                    return (cdTime - cdPassTime);
                }
                else
                {
                    return 0;
                }
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Reports the new step to the owner's controller, with the serial number and the
        /// server-notify flag.
        /// </summary>
        protected virtual void OnStepChange(int step)
        {
            if (OwnerPawn != null && OwnerPawn.GetController() != null)
            {
                OwnerPawn.GetController().OnSkillStepChange(skillId, serialNumber, step, isServerNotify);
            }
        }

        /// <summary>
        /// A Success result counts the cast and starts the cooldown, and a broken cast returns to
        /// Ready. Two overrides then run in order: PVP forces CoolDown, and a SnowFox AI controller
        /// then forces Ready, which wins.
        /// </summary>
        public virtual void OnSkillFinished()
        {
            durationPassTime = 0;
            if (castResult == SkillCastResult.SkillCastResult_Success)
            {
                skillEnv.skillCastTimes++;
                skillState = SkillState.SkillState_CoolDown;
                cdPassTime = 0;
            }
            else
            {
                skillState = SkillState.SkillState_Ready;
                cdPassTime = 0;
            }

            if (null != ownerAnimator)
            {
                // Undoes any speed set by DelayCompensation.
                ownerAnimator.speed = 1;
            }
            
            if (ownerPawn != null)
            {
                FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.eHIDE_SKILLNAME_DISPLAY, ownerPawn.PawnID, null);
                ownerPawn.controller.OnNewSkillEnd(skillId);
                OwnerPawn.OnNewSkillEnd(skillId);
            }
            
            // This one skill id on a lansquenet owner also notifies the game manager's DesertStar.
            if (skillId == 7007 // 理查德法术结束的时候调用
                && ownerPawn != null
                && ownerPawn.IsLansquenet()
                && FGameManager.Instance != null
                && FGameManager.Instance.DesertStar!=null)
            {
                FGameManager.Instance.DesertStar.OnLansSkillEnd(skillId);
            }
           
            ClearSkillRunningEnv();

            // Same message ForceBreak sends, here with the flag false.
            if (!isNewSyncSkillNotify && OwnerPawn.controller.actionSender != null && FPVPSkillManager.IsUseNewSkillSync(this.skillId))
            {
                OwnerPawn.controller.actionSender.SendSyncNewSkillFinish(OwnerPawn, skillId, false);
            }

            if(FGlobalMiscData.Instance.IsPVPMode())
            {
                skillState = SkillState.SkillState_CoolDown;
            }

            // 完全释放技能之后将SkillState_CoolDown状态归然来保证用户可以释放下一个技能，原因是服务器端协议#30166的特殊处理
            // 针对role_snowfox的模式是当技能释放打断之后立刻切换回RW，因此我们需要相应的处理
            if(ownerPawn.controller is FAIController_SnowFox)
            {
                skillState = SkillState.SkillState_Ready;
            }
        }

        /// <summary>
        /// Releases what the cast spawned. For player owners, camera control is switched back on if
        /// it was left off.
        /// </summary>
        private void ClearSkillRunningEnv()
        {
            if (skillEnv.tempCreateObject != null)
            {
                // With pooling disabled the object is destroyed. Otherwise objects carrying an
                // FController go through the deform-turret despawn, and anything else goes back to
                // the unit pool with a limit argument of 2.
                if (FPVPManger.DISABLE_PVP_SUMMON_UNIT_POOL)
                {
                    GameObject.Destroy(skillEnv.tempCreateObject);
                }
                else
                {
                    FController turretController = skillEnv.tempCreateObject.GetComponent<FController>();
                    if (turretController != null)
                    {
                        // 临时修复炮台炮手Despawn两次的情况
                        FPVPUtil.DespawnDeformTurret(turretController);
                    }
                    else
                    {
                        FPoolUtils.LimitMaxInactiveDespawn(skillEnv.tempCreateObject, EPoolType.Unit, 2);
                    }
                }
                
                // Cleared so IsinRunning and the next cleanup see no spawned object.
                skillEnv.tempCreateObject = null;
            }

            if (ownerPawn.controller is FPlayerController)
            {
                FPlayerController tempCtrl = ownerPawn.controller as FPlayerController;
                FCameraController playerCameraController = tempCtrl.CameraController;
                if (playerCameraController.IsControlling == false)
                {
                    FDebug.LogForDebug("skillId=" + skillId + ", may make cameraController.IsControlling == false, recover it to true!");
                    playerCameraController.IsControlling = true;
                }
            }
        }

        /// <summary>
        /// Pushes cooldown numbers to the HUD's teammate menu, and silently does nothing if the
        /// owner, controller, HUD or menu is missing.
        /// </summary>
        public virtual void UpdateSkillCD(float resttime, float totalTime)
        {
            if (OwnerPawn == null)
            {
                return;
            }
            FController playerController = OwnerPawn.GetController();
            if (playerController == null || playerController.MyHUD == null)
            {
                return;
            }
            if (playerController.MyHUD.teamateMenu != null)
            {
                playerController.MyHUD.teamateMenu.SetSkillCD(this.skillId, resttime, totalTime);
            }
        }

        /// <summary>
        /// 完成当前阶段是手动释放技能时使用的，如果没有手动释放技能，模型自然是会跑完动作的
        /// </summary>
        public virtual bool FinishCurrentStep()
        {
            // Affects only a running skill whose current stage exists and allows breaking, and
            // returns whether it did.
            if (skillState == SkillState.SkillState_Running && skillStages.Length > step && skillStages[step] != null && skillStages[step].IsCanBreak)
            {
                skillStages[step].isFinished = true;
                skillStages[step].OnFinished();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Summon skills, and casts with a live spawned object, report false even while Running.
        /// </summary>
        public virtual bool IsinRunning()
        {
            if (skillEnv.tempCreateObject != null)
            {
                return false;
            }
            if (iSummonID != 0 && skillState == SkillState.SkillState_Running)
            {
                return false;
            }
            return (skillState == SkillState.SkillState_Running);
        }


        /// <summary>
        /// When already Ready nothing happens. Otherwise the cast ends at once or through the reset
        /// stage, without starting a cooldown and leaving castResult as it is; the method always
        /// returns true.
        /// </summary>
        public virtual bool Reset()
        {
            if (skillState == SkillState.SkillState_Ready)
            {
                return true;
            }

            durationPassTime = 0;
            //快速断招的，SkillState_Ready 会导致客户端在新技能表现开场时引擎中获取的技能状态为 SkillState_Ready，导致时序混乱【21598】
            if (ResetStage == null)
            {
                Log("function Break: enter null");
                skillState = SkillState.SkillState_Ready;
                GotoStep(0);
            }
            else
            {
                Log("function Break: enter " + ResetStage.GetType().Name);
                ResetStage.Reset();
                skillState = SkillState.SkillState_Reset;
            }

            // Skills not on the new sync announce the end with the old message.
            if (!FPVPSkillManager.IsUseNewSkillSync(this.skillId)
                && ownerPawn.controller != null 
                && ownerPawn.controller.actionSender != null)
            {
                ownerPawn.controller.actionSender.SendUseSkillEnd(skillId);
            }
            return true;
        }

        public virtual void UpdateSkillInfo(Vector3 desPos)
        { }

        /// <summary>
        /// Speeds up a late server-notified cast so it catches up within at most one second. Server
        /// times are in milliseconds, and the int cast of the uint difference keeps a server time
        /// ahead of the clock negative.
        /// </summary>
        private void DelayCompensation(uint serverTime)
        {
            float animSpeed = 1f;

            float delaytime = 1f;

            uint currentServerTime = FMatchTimerMgr.Instance.GetCurrentTime();
            float serverdelaytime = ((int)(currentServerTime - serverTime)) /1000f;
            // When the times are more than 5 s apart either way, nothing changes, not even the
            // animator speed.
            if (Mathf.Abs(serverdelaytime) > 5f) {
                return;
            }
            ResSkillBase skillinfo = FTableMgr.Instance.skillBaseTable.FindRecord(skillId);
            // A delay of 0.1 s or less, or a missing record, leaves speed 1 and resets the
            // animator to it.
            if (skillinfo != null && serverdelaytime > 0.10f)
            {
                // 技能cd是不是与技能动作持续事件相同，如果不同，技能cd与动作持续时间这样计算是不对。
                float durationleft = 1f;
                // Duration left after the delay, floored at 0.5 s once the delay reaches into the
                // last half second.
                if(serverdelaytime < skillinfo.fDuration - 0.5f)
                {
                    durationleft = skillinfo.fDuration - serverdelaytime;
                }
                else
                {
                    durationleft = 0.5f;// 0.1s太短了防止动作卡住
                }

                float durationreduce = durationleft / skillinfo.fDuration;
                durationreduce = Mathf.Clamp(durationreduce, 0f, 1f);

                // Example: duration 2 s and delay 0.4 s give 1.6 s left, ratio 0.8, a 0.8 s window
                // and rate (0.4 + 0.8) / 0.8 = 1.5, so 1.2 s of skill plays in 0.8 s. Duration 1 s
                // with delay 0.8 s hits the floor, giving a 0.5 s window and rate 2.6.
                float playtime = delaytime * durationreduce;
                if (playtime > 0)
                {
                    float playrate = (serverdelaytime + playtime) / playtime;
                    isSpeedPlay = true;
                    speedPlayFractor = playrate;
                    speedPlayDuration = playtime;
                    speedPlayTotalDeltaTime = 0f;

                    animSpeed = playrate;
                }
            }

            if (null != ownerAnimator)
            {
                ownerAnimator.speed = animSpeed;
                // Rates above 5 are logged to file.
                if(speedPlayFractor > 5f) {// 这里检查一下是否有情况会速度特别快
                    FFileLogger.Log(
                        "ownerAnimator.speed=" + ownerAnimator.speed +
                        " speedPlayDuration=" + speedPlayDuration + 
                        " isSpeedPlay="+ isSpeedPlay + 
                        " speedPlayFractor=" + speedPlayFractor);
                }
            }
        }

        public SkillEffect GetCurStageSkillEffect()
        {
            // Returns null when step is outside the array.
            if (step >= 0 && step < skillStages.Length)
            {
                return skillStages[step].effectProperty.effect;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 结束当前阶段
        /// </summary>
        public void FinishCurStage()
        {
            // Unlike FinishCurrentStep, this checks neither the state nor IsCanBreak and leaves
            // isFinished unset.
            if (step >= 0 && step < skillStages.Length)
            {
                skillStages[step].OnFinished();
            }
        }

        public bool IsLastStage()
        {
            // True on the last stage, and always true with no stages because the bound becomes -1.
            return step >= skillStages.Length-1;
        }
    }
}
