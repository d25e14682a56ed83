/*
 * Schedules AI events for one unit. Each frame it ticks the event definitions and event creators,
 * and creators call OnTriggerFKEvent to start a matching definition. That call may preempt the
 * running definition, or, if refused and marked must-be-handled, go into a wait queue. Only one
 * definition runs at a time, tracked by CurrentEventIndex and CurrentEventType, and a behavior-end
 * notice defers that definition's OnEnd to the next Update through ShouldStopEventIndex. The queue
 * is served head-first, one attempt per frame. The remaining public methods are target and
 * position lookups that hand their result back through fkEventDef's static shared cached
 * variables. Initialize must run, with OwnerAIController already assigned, before events are
 * raised.
 */
using UnityEngine;
using System.Collections.Generic;

using BehaviorDesigner;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

using tdrStruct;

//该类为事件驱动行为的基本核心管理器
public class fkAIEventManager : MonoBehaviour
{
    //当前触发事件类型，表示该事件已收AIEventManager调度且已激活。
    public fkEventType CurrentEventType = fkEventType.None;

    //触发响应编辑器中各个fkEvent事件定义
    public fkEventDef[] eventDefs;

    //触发响应编辑器中各个fkEvent事件创建器定义
    public fkEventCreator[] eventCreators;

    //依赖关系
    protected FAIController mOwnerAIController;


    #region ------------------
    //注册的所有待响应的事件，AIEventMgr会根据设定的日程表进行调度
    //需要一个等待队列记录当前正在等待执行的事件事件
    public class fkEventElement
    {
        /// <summary>
        /// Event type, target and both parameters are replayed unchanged into OnTriggerFKEvent when
        /// the entry reaches the queue head; for UseSkill, mParam1 carries the skill index as a
        /// boxed int.
        /// </summary>
        public fkEventType mEventType;
        public GameObject mTarget;
        public object mParam1;
        public object mParam2;

        /// <summary>
        /// Time.time when the entry was queued; together with mMaxWaitTime it sets the expiry, e.g.
        /// queued at 5.0 with a limit of 10.0, it becomes invalid once Time.time reaches 15.0.
        /// </summary>
        public float mEnterWaitQueueTime;
        public float mMaxWaitTime = 10.0f;
        /// <summary>
        /// Returns false once the entry has waited mMaxWaitTime seconds or more, or when a UseSkill
        /// or FindSpecialUnit target is missing, has no FController or pawn, or has a dead pawn;
        /// UseSkill also needs the owner's weapon manager to accept the queued skill index.
        /// </summary>
        public bool IsValid(fkAIEventManager aiEventManager)
        {
            if ((Time.time - mEnterWaitQueueTime) >= mMaxWaitTime)
            {
                return false;
            }

            //额外条件检查
            if (mEventType == fkEventType.UseSkill)
            {
                if (null == mTarget)
                {
                    return false;
                }
                FController lTargetController = mTarget.GetComponent<FController>();
                if (null == lTargetController || null == lTargetController.MyPawn || lTargetController.MyPawn.isDead)
                {
                    return false;
                }

                // Unboxing cast: mParam1 must hold an int here, since null or any other boxed type
                // throws.
                int lSkillIndex = (int)mParam1;
                if (!aiEventManager.OwnerAIController.MyWeaponManager.CanUseSkillByIndex(lSkillIndex))
                {
                    return false;
                }
            }
            else if (mEventType == fkEventType.FindSpecialUnit)
            {
                if (null == mTarget)
                {
                    return false;
                }
                FController lTargetController = mTarget.GetComponent<FController>();
                if (null == lTargetController || null == lTargetController.MyPawn || lTargetController.MyPawn.isDead)
                {
                    return false;
                }
            }

            return true;
        }
    }
    #endregion --------------------
    /// <summary>
    /// First-in, first-out list of refused must-be-handled events; only its head is retried, once
    /// per Update, and ProcessEventQueue trims it to fewer than ten entries.
    /// </summary>
    private List<fkEventElement> mEventWaitList = new List<fkEventElement>();


    //是否禁止AI
    protected bool mIsDisableAI = false;

    //适配String表的现有的以AIEvenet传递的GetPathitions, GetMyMeleeAttackPoint相关的行为
    //在当前策略下，需要以一个FControler的指定资源，该指定资源通过一个AIEvenetManager去获取
    //当前AIEvenetManager是自身挂的，所以得一个访问AI Controller的方法
    public FAIController OwnerAIController
    {
        get
        {
            return mOwnerAIController;
        }

        set
        {
            mOwnerAIController = value;
        }
    }

    //当前抢占的事件序号
    int currentEventIndex = -1;
    /// <summary>
    /// Index into eventDefs of the running event, or -1 when none runs; the setter does not touch
    /// CurrentEventType, so any writer has to keep both in step.
    /// </summary>
    public int CurrentEventIndex
    {
        get { return currentEventIndex; }
        set { currentEventIndex = value; }
    }

    [HideInInspector]
    public bool IsDisableAI
    {
        get { return mIsDisableAI; }
    }

    /// <summary>
    /// True when CanRespondEvent accepts a generic newcomer: AI enabled, no deferred stop pending,
    /// and either nothing running or a running event that allows interruption.
    /// </summary>
    public bool IsActionIdle
    {
        get { return CanRespondEvent(-1); }
    }

    void Awake()
    {
        for (int i = 0; i < eventDefs.Length; i++)
        {
            eventDefs[i].OnAwake();
        }
    }

    /// <summary>
    /// Order matters: definitions tick first, then creators, which may start events; then a stop
    /// deferred by OnEventBehaviorEnd gets its OnEnd; only after that is the queue served, so the
    /// frame that clears a deferred stop can already start a queued event.
    /// </summary>
    void Update()
    {
        for (int i = 0; i < eventDefs.Length; i++)
        {
            eventDefs[i].OnTick(Time.deltaTime);
        }

        for (int i = 0; i < eventCreators.Length; i++)
        {
            eventCreators[i].OnTick(this, Time.deltaTime);
        }

        if (ShouldStopEventIndex != -1)
        {
            eventDefs[ShouldStopEventIndex].OnEnd();
            ShouldStopEventIndex = -1;
        }

        //当前有事件在运行，包括队尾事件，忽略事件队列
        if (CurrentEventIndex == -1 || eventDefs[CurrentEventIndex].mCanBreakWhenRunning)
        {
            // The queue is consulted only when nothing runs or the running event is breakable;
            // otherwise queued entries keep aging and may expire before their turn.
            ProcessEventQueue();
        }
    }

    //提供给外部使用的接口
    //事件对象的初始化与释放包括每轮新的Soldier重生，需要重置一次
    public void Initialize()
    {
        // Resets every definition and creator with the owner's aiConfig, or null when no owner is
        // set, then clears the queue and all run state.
        for (int i = 0; i < eventDefs.Length; ++i)
        {
            eventDefs[i].OnInitialize(this, OwnerAIController != null? OwnerAIController.aiConfig : null);
        }
        for (int i = 0; i < eventCreators.Length; ++i)
        {
            eventCreators[i].OnInitialize(OwnerAIController != null ? OwnerAIController.aiConfig : null);
        }
        mEventWaitList.Clear();

        CurrentEventType = fkEventType.None;
        CurrentEventIndex = -1;
        ShouldStopEventIndex = -1;
        mIsDisableAI = false;

        // OwnerAIController must be assigned before Initialize, because this call dereferences it
        // without a null check.
        OwnerAIController.CheckTriggerFirstReachLastLevelAttackPoint(null);
    }

    /// <summary>
    /// Definitions get OnClear rather than OnEnd, and creators are left as they are; run state and
    /// the queue are emptied as in Initialize.
    /// </summary>
    public void DeInitialize()
    {
        for (int i = 0; i < eventDefs.Length; ++i)
        {
            eventDefs[i].OnClear();
        }

        CurrentEventType = fkEventType.None;
        CurrentEventIndex = -1;
        ShouldStopEventIndex = -1;

        mEventWaitList.Clear();
        mIsDisableAI = false;
    }

    //专门接受来自FPlayerController的Memo相关事件
    private fkEventType FilterPlayerEvent(EPlayerEvent evtType)
    {
        // Maps player action notices to AI event types; grenade throws and rocket launches both
        // become DangerProjectileComming, and any unlisted notice yields None.
        switch (evtType)
        {
            case EPlayerEvent.EPlayerEvent_StartShooting:
                return fkEventType.BeShootedStart;

            case EPlayerEvent.EPlayerEvent_StopShooting:
                return fkEventType.BeShootedEnd;

            case EPlayerEvent.EPlayerEvent_AimingStart:
                return fkEventType.BeAimedStart;
            case EPlayerEvent.EPlayerEvent_AimingEnd:
                return fkEventType.BeAimedEnd;

            case EPlayerEvent.EPlayerEvent_MoveStart:
                return fkEventType.PlayerMoveStart;

            case EPlayerEvent.EPlayerEvent_MoveEnd:
                return fkEventType.PlayerMoveEnd;

            case EPlayerEvent.EPlayerEvent_ThrowGrenade:
            case EPlayerEvent.EPlayerEvent_LaunchRocket:
                return fkEventType.DangerProjectileComming;

            case EPlayerEvent.EPlayerEvent_Stand:
                return fkEventType.PlayerStand;
            case EPlayerEvent.EPlayerEvent_Crouch:
                return fkEventType.PlayerCrouch;

            case EPlayerEvent.EPlayerEvent_StartChangeWeapon:
                return fkEventType.PlayerSwitchWeaponStart;
            case EPlayerEvent.EPlayerEvent_FinishChangeWeapon:
                return fkEventType.PlayerSwitchWeaponEnd;
        }

        return fkEventType.None;
    }

    /// <summary>
    /// Player notices are never queued because mustBeHandled stays false, and a notice that maps to
    /// None returns false without searching the definitions.
    /// </summary>
    public bool OnTriggerEvent(EPlayerEvent evtType, GameObject target)
    {
        fkEventType fkEvtType = FilterPlayerEvent(evtType);
        if (fkEvtType == fkEventType.None)
        {
            return false;
        }

        return OnTriggerFKEvent(fkEvtType, target, false);
    }

    /// <summary>
    /// Starts the first definition whose mEventType matches, so duplicates later in eventDefs are
    /// never reached; returns true only when that definition's OnStart succeeds.
    /// </summary>
    public bool OnTriggerFKEvent(fkEventType fkEvent, GameObject target, bool ignoreForbidTime = false, bool mustBeHandled = false, float maxWaitTime = 10.0f, object param1 = null, object param2 = null)
    {
        int matchedIndex = -1;
        for (int i = 0; i < eventDefs.Length; i++)
        {
            if (eventDefs[i].mEventType == fkEvent)
            {
                matchedIndex = i;
                break;
            }
        }

        if (matchedIndex == -1)
        {
            return false;
        }

        // CheckCanExecute is evaluated before CanRespondEvent and regardless of it, so it runs
        // even for events that end up refused.
        bool canExec = eventDefs[matchedIndex].CheckCanExecute(ignoreForbidTime);
        if (!CanRespondEvent(matchedIndex) || !canExec)
        {
            // A refused must-be-handled event is queued with its wait limit and parameters, yet
            // the call still returns false.
            if (mustBeHandled)
            {
                mEventWaitList.Add(new fkEventElement() { mEventType = fkEvent, mTarget = target, mEnterWaitQueueTime = Time.time, mMaxWaitTime = maxWaitTime, mParam1 = param1, mParam2 = param2 });
            }
            return false;
        }

        // The running event is ended before the new one starts; if OnStart then fails, index and
        // type are both reset, leaving nothing running.
        if (CurrentEventIndex != -1)
        {
            eventDefs[CurrentEventIndex].OnEnd();
        }

        if (eventDefs[matchedIndex].OnStart(OwnerAIController.gameObject, target, param1, param2))
        {
            CurrentEventIndex = matchedIndex;
            CurrentEventType = eventDefs[CurrentEventIndex].mEventType;
        }
        else
        {
            CurrentEventIndex = -1;
            CurrentEventType = fkEventType.None;
            return false;
        }
        return true;
    }

    //修复了一个策划提出的外部BT中断异常时对AIEvent的通信机制没有正确如常的问题
    private int ShouldStopEventIndex = -1;
    /// <summary>
    /// When the finished behavior matches the running event, the index is cleared at once but OnEnd
    /// is deferred to the next Update via ShouldStopEventIndex, and CanRespondEvent refuses every
    /// event until then; a non-matching type changes nothing.
    /// </summary>
    public bool OnEventBehaviorEnd(fkEventType fkEvent)
    {
        if (CurrentEventIndex == -1)
        {
            return false;
        }
        if (eventDefs[CurrentEventIndex].mEventType == fkEvent)
        {
            if (CurrentEventIndex != -1)
            {
                ShouldStopEventIndex = CurrentEventIndex;
                CurrentEventType = fkEventType.None;
            }
            CurrentEventIndex = -1;
        }
        return false;
    }

    /// <summary>
    /// Ends the running event immediately, unlike OnEventBehaviorEnd, and returns true whether or
    /// not anything was running.
    /// </summary>
    public bool ClearCurrentEvent()
    {
        if (CurrentEventIndex != -1)
        {
            eventDefs[CurrentEventIndex].OnEnd();
            CurrentEventIndex = -1;
            CurrentEventType = fkEventType.None;
        }

        return true;
    }

    /// <summary>
    /// Blocks new events through mIsDisableAI and pauses, without ending, the running event's
    /// behavior tree; OnEnableAI resumes that same tree.
    /// </summary>
    public void OnDisableAI()
    {
        mIsDisableAI = true;
        if (CurrentEventIndex != -1)
        {
            eventDefs[CurrentEventIndex].PauseBehaviorTree(true);
        }
    }

    public void OnEnableAI()
    {
        mIsDisableAI = false;
        if (CurrentEventIndex != -1)
        {
            eventDefs[CurrentEventIndex].PauseBehaviorTree(false);
        }
    }

    // 强制刷新行为禁止时间
    public void SetForbiddenTime(fkEventType fkEvent, float newTime)
    {
        // Values below 0.01 seconds are ignored, so this method cannot clear a forbid time down to
        // zero.
        if (newTime < 0.01f)
        {
            return;
        }
        int matchedIndex = -1;
        for (int i = 0; i < eventDefs.Length; i++)
        {
            if (eventDefs[i].mEventType == fkEvent)
            {
                matchedIndex = i;
                break;
            }
        }

        if (matchedIndex == -1)
        {
            return;
        }

        // Refreshes the first matching definition, then drops every queued entry of that type, so
        // none of them is retried from the queue afterwards.
        eventDefs[matchedIndex].RefreshForbidTime(newTime);

        // 需要的话，在此将遍历mEventWaitList将所有相应的行为从队列中移除
        if (mEventWaitList.Count > 0)
        {
            mEventWaitList.RemoveAll((item) => { return item.mEventType == fkEvent; });
        }
    }
    /// <summary>
    /// Decides whether newEventIndex may start now; -1 asks about any event. It refuses while AI is
    /// disabled or a deferred stop is pending, and when the running event is requested again or has
    /// mCanBreakWhenRunning off. In every other case it returns true.
    /// </summary>
    private bool CanRespondEvent(int newEventIndex)
    {
        if (mIsDisableAI)
        {
            return false;
        }

        if (ShouldStopEventIndex != -1)
        {
            return false;
        }

        if (CurrentEventIndex == -1)
        {
            return true;
        }
        else
        {
            if (newEventIndex != -1 && CurrentEventIndex == newEventIndex)
            {
                return false;
            }

            //优先级更大的可以打断优先级低的
            if (!eventDefs[CurrentEventIndex].mCanBreakWhenRunning)
            {
                return false;
            }

            if (newEventIndex != -1 && eventDefs[CurrentEventIndex].mEventPriority < eventDefs[newEventIndex].mEventPriority)
            {
                return true;
            }

            if (eventDefs[CurrentEventIndex].IsOverMinRunningDuration())
            {
                return true;
            }

            if (eventDefs[CurrentEventIndex].mCanBreakWhenRunning)
            {
                return true;
            }

            return false;
        }
    }

    #region ------------------
    //待响应事件队列,内部定了最大事件数为10条,太早进入的,或者队列太满的,队首的需要移除。
    //每次响应结束释放一个等待队列中的事件
    public class HateWeightItem
    {
        /// <summary>
        /// One weighted candidate in FindPlayerAndMercenaryEnemy's hate draw: a positive weight and
        /// its target object.
        /// </summary>
        public float mWeight;
        public GameObject mTarget;
    }    
    #endregion --------------------

    /// <summary>
    /// Serves only the head entry each frame. An invalid head is removed; a valid one is retried
    /// with mustBeHandled false so it is not queued twice, and it stays at the head until accepted
    /// or expired. Afterwards the oldest entries are dropped while ten or more remain, e.g. 12
    /// entries shrink to 9.
    /// </summary>
    int ProcessEventQueue()
    {
        int ret = 0;
        if (mEventWaitList.Count > 0)
        {
            fkEventElement e = mEventWaitList[0];

            if (!e.IsValid(this))
            {
                mEventWaitList.RemoveAt(0);
            }
            else
            {
                if (OnTriggerFKEvent(e.mEventType, e.mTarget, false, false, 0.0f, e.mParam1, e.mParam2))
                {
                    mEventWaitList.RemoveAt(0);
                }
            }
        }

        while (mEventWaitList.Count >= 10)
        {
            mEventWaitList.RemoveAt(0);
        }

        return ret;
    }
        
    /// <summary>
    /// Writes a fixed value into the shared cached int variable, logs the call, and returns that
    /// same shared instance.
    /// </summary>
    public SharedVariable TestMethod1()
    {
        FDebug.LogError("Call TestMethod1");
        fkEventDef.CacheSharedIntVariable.Value = 1000;
        return fkEventDef.CacheSharedIntVariable;
    }

    public SharedVariable TestMethod2()
    {
        FDebug.LogError("Call TestMethod2");
        fkEventDef.CacheSharedFloatVariable.Value = 12.87f;
        return fkEventDef.CacheSharedFloatVariable;
    }

    //该方法给本类的外部自定义实现使用
    //返回空,表示找不到了
    public SharedVariable FindNextAttackPointFromSpawnPoint()
    {
        // Picks an unoccupied attack position from the owner's spawn point and reserves it through
        // OnWillOccupyBunker; returns null when there is no spawn point, no FSpawnPoint, or no
        // free position on any remaining level.
        GameObject infantryGo = null;

        if (OwnerAIController.spawnPos == null)
        {
            return null;
        }

        FSpawnPoint spawnPos = OwnerAIController.spawnPos.GetComponent<FSpawnPoint>();
        if (null == spawnPos)
        {
            return null;
        }

        #region Last Stand
        int lCurrentLevel = 0;
        int lAttackPosLenght = 0;
        bool lIsLastAttackPosition = false;
        int lNextLevel = 0;
        // Level selection: if the last attacked bunker is not found, the search restarts at level
        // 0; at the last position, the current level is reused; otherwise it starts one level
        // higher, e.g. current level 1 begins at level 2.
        if (!spawnPos.FindAttackPointLevel(OwnerAIController.lastAttackingBunker, out lCurrentLevel, out lAttackPosLenght, out lIsLastAttackPosition))
        {
            lNextLevel = 0;
            lIsLastAttackPosition = false;
        }
        else if (lIsLastAttackPosition)
        {
            lNextLevel = lCurrentLevel;
        }
        else
        {
            lNextLevel = lCurrentLevel + 1;
        }
        #endregion Last Stand

        List<GameObject> lAttackPosList = new List<GameObject>();

        #region LastStandForCloest2Player
        // Running minimum of squared distance; the large start value lets the first free position
        // win.
        float lDistance2Player = 9999999.0f;
        GameObject lCloestAttackPos = null;
        FPlayerController lGamePlayer = FPlayerController.Instance;
        GameObject lPlayer = null;
        // Distances are measured from the player's vehicle while driving, otherwise from the
        // player object.
        if (lGamePlayer.DrivenVehicle == null)
        {
            lPlayer = lGamePlayer.gameObject;
        }
        else
        {
            lPlayer = lGamePlayer.DrivenVehicle.gameObject;
        }
        #endregion LastStandForCloest2Player


        // Levels are scanned upward from lNextLevel, and the first level with any free position
        // decides the result; e.g. if level 2 is fully reserved, level 3 is tried.
        for (int i = lNextLevel; i < spawnPos.attackPosSets.Length; ++i)
        {
            lAttackPosList.Clear();

            for (int j = 0; j < spawnPos.attackPosSets[i].attackPositions.Length; ++j)
            {
                GameObject aap = spawnPos.attackPosSets[i].attackPositions[j];
                if (aap != null)
                {
                    FAIAttackPosition pap = aap.GetComponent<FAIAttackPosition>();
                    // Positions with no FAIAttackPosition, or with WillOccupied set, are skipped.
                    if (pap != null && !pap.WillOccupied)
                    {
                        lAttackPosList.Add(aap);

                        // At the last position with findNearstToPlayerWhenLastLevel set, the free
                        // position nearest the player is kept in place of a random pick.
                        if (lIsLastAttackPosition && findNearstToPlayerWhenLastLevel)
                        {
                            Vector3 lDistanceToPlayer = lPlayer.transform.position - aap.transform.position;
                            if (lDistanceToPlayer.sqrMagnitude < lDistance2Player)
                            {
                                lDistance2Player = lDistanceToPlayer.sqrMagnitude;
                                lCloestAttackPos = aap;
                            }
                        }
                    }
                }
            }

            if (lAttackPosList.Count > 0)
            {
                if (lIsLastAttackPosition && findNearstToPlayerWhenLastLevel)
                {
                    infantryGo = lCloestAttackPos;
                }
                else
                {
                    // Unity's integer Random.Range excludes its maximum, so any index from 0 to
                    // Count-1 can be chosen.
                    int lFreeAttackPosIndex = Random.Range(0, lAttackPosList.Count);
                    infantryGo = lAttackPosList[lFreeAttackPosIndex];
                }

                OwnerAIController.OnWillOccupyBunker(infantryGo);

                // The returned object is the static cache shared by every lookup here; the next
                // lookup overwrites its Value, so callers must read it before calling another.
                fkEventDef.CacheSharedGameObjectVariable.Value = infantryGo;
                return fkEventDef.CacheSharedGameObjectVariable;
            }
        }

        return null;
    }

    // 查找LanSequentMgr管理的兵种和主角载具作为锁定目标，不找其他队伍人
    public GameObject FindPlayerAndMercenaryEnemy()
    {
        // Collects visible, living mercenaries and the player with positive hate, then draws one
        // target with probability proportional to hate; returns null when no weight is positive.
        List<HateWeightItem> lHateList = new List<HateWeightItem>();
        float lTotalHateWeight = 0f;

        List<FAIController> mercenaries = FPlayerController.Instance.LansqunetMgr.LansquenetList;
        if (null == mercenaries)
        {
            FFileLogger.Log("SeekEnemy,FindMercenaryAndPlayer, mercenaries == null");
            return null;
        }
        for (int i = 0; i < mercenaries.Count; i++)
        {
            if (mercenaries[i] != null)
            {
                GameObject go = mercenaries[i].gameObject;
                if(OwnerAIController.IsTargetVisible(go))
                {
                    FLansquenetController lmercenaryController = mercenaries[i].GetComponent<FLansquenetController>();

                    if (null != lmercenaryController)
                    {
                        if (null != lmercenaryController.MyPawn
                            && false == lmercenaryController.MyPawn.isDead)
                        {
                            // A mercenary's hate is its taunt value times the owner's mercenary
                            // hate factor times its battle power, e.g. 2 × 1.5 × 10 = 30; zero or
                            // negative products are left out.
                            float lHate = lmercenaryController.GetTauntValue()
                                * OwnerAIController.GetHateValue4Mercenary()
                                * lmercenaryController.GetBattlePower();
                            if (lHate > 0)
                            {
                                lHateList.Add(new HateWeightItem() { mWeight = lHate, mTarget = go });
                                lTotalHateWeight += lHate;
                            }
                        }
                    }
                }
            }
        }

        //player use tank/plane while bot use soldier.
        //sometimes bot use soldier find player in vehile, can add all of his tank's go.
        GameObject playerObj = null;
        FPlayerController player = FPlayerController.Instance;
        if (player != null)
        {
            if (player.DrivenVehicle != null)
            {
                // A driven vehicle without a controller ends the search with null, dropping any
                // mercenaries already collected.
                if (player.DrivenVehicle.GetController() == null)
                {
                    return null;
                }

                playerObj = player.DrivenVehicle.GetController().gameObject;
                FPlayerVehicleController drivenVehicleController = player.DrivenVehicle.GetController() as FPlayerVehicleController;
                if (playerObj != null && drivenVehicleController != null)
                {
                    // While driving, the player's weight uses the vehicle controller's taunt, bot
                    // hate factor and battle power; otherwise it uses the player's own values.
                    float lHate = drivenVehicleController.tauntValue * drivenVehicleController.hateFractor4Bot * drivenVehicleController.GetBattlePower();
                    if (lHate > 0)
                    {
                        lHateList.Add(new HateWeightItem() { mWeight = lHate, mTarget = playerObj });
                        lTotalHateWeight += lHate;
                    }
                }
            }
            else
            {
                playerObj = player.gameObject;
                if (playerObj != null)
                {
                    float lHate = player.tauntValue * player.hateFractor4Bot * player.GetBattlePower();
                    if (lHate > 0)
                    {
                        lHateList.Add(new HateWeightItem() { mWeight = lHate, mTarget = playerObj });
                        lTotalHateWeight += lHate;
                    }
                }
            }
        }

        if (lTotalHateWeight > 0.0f)
        {
            // Fisher–Yates shuffle: each slot swaps with a random slot at or after it, which
            // randomizes candidate order before the draw.
            for (int i = 0, iLoop = lHateList.Count; i < iLoop; ++i)
            {
                int j = Random.Range(0, (iLoop - i)) + i;
                if (j != i)
                {
                    HateWeightItem t = lHateList[i];
                    lHateList[i] = lHateList[j];
                    lHateList[j] = t;
                }
            }
            // Weighted draw: with weights 2, 3 and 5 (total 10) and a roll of 4.2, subtracting
            // gives 2.2 and then -0.8, so the second candidate is returned.
            float randHate = Random.Range(0.0f, lTotalHateWeight);
            for (int i = 0; i < lHateList.Count; ++i)
            {
                randHate -= lHateList[i].mWeight;
                if (randHate <= 0.0f)
                {
                    return lHateList[i].mTarget;
                }
            }
        }
        return null;
    }


    // 查找player
    public GameObject FindPlayerEnemy()
    {
        // Returns the driven vehicle's controller object while driving, otherwise the player
        // object; returns null when there is no player instance or the vehicle has no controller.
        GameObject playerObj = null;
        FPlayerController player = FPlayerController.Instance;
        if (player != null)
        {
            if (player.DrivenVehicle != null)
            {
                if (player.DrivenVehicle.GetController() == null)
                {
                    FFileLogger.Log("FindPlayerEnemy, playerController.DrivenVehicle.GetController() == null");
                    return null;
                }
                playerObj = player.DrivenVehicle.GetController().gameObject;
            }
            else
            {
                playerObj = player.gameObject;
            }
        }

        return playerObj;
    }

    /// <summary>
    /// Wraps FindPlayerAndMercenaryEnemy in the shared cached GameObject variable; the cache is
    /// returned even when its value is null.
    /// </summary>
    public SharedVariable FindPlayerAndMercenaryEnemyAPI()
    {
        fkEventDef.CacheSharedGameObjectVariable.Value = FindPlayerAndMercenaryEnemy();
        return fkEventDef.CacheSharedGameObjectVariable;
    }

    public SharedVariable FindPlayerEnemyAPI()
    {
        fkEventDef.CacheSharedGameObjectVariable.Value = FindPlayerEnemy();
        return fkEventDef.CacheSharedGameObjectVariable;
    }

    /// <summary>
    /// Reserves an unoccupied melee attack point at the player's current bunker, with the same
    /// query whether or not the player drives; the cache is returned holding null when nothing is
    /// found.
    /// </summary>
    public SharedVariable FindAttackPointFromPlayerBunkerAPI()
    {
        GameObject go = null;
        FPlayerController player = FPlayerController.Instance;
        if (player != null && player.CurBunker != null)
        {
            if (player.DrivenVehicle == null)
            {
                FMeleeAttackPoint mp = player.CurBunker.GetUnoccupiedMeleeAttackPoint(this.OwnerAIController.gameObject, null, 9999f);
                if (mp != null)
                {
                    OwnerAIController.OnWillOccupyBunker(mp.gameObject);
                    go = mp.gameObject;
                }
            }
            else  //玩家可能坐在车里暂时找不到射击位置
            {
                FMeleeAttackPoint mp = player.CurBunker.GetUnoccupiedMeleeAttackPoint(this.OwnerAIController.gameObject, null, 9999f);
                if (mp != null)
                {
                    OwnerAIController.OnWillOccupyBunker(mp.gameObject);
                    go = mp.gameObject;
                }
            }
        }
        fkEventDef.CacheSharedGameObjectVariable.Value = go;
        return fkEventDef.CacheSharedGameObjectVariable;
    }

    /// <summary>
    /// Randomly chooses one other bot whose controller accepts break behavior and allows nursing,
    /// whose height differs from the owner's by less than 2 units, and that lacks the fixed buff
    /// ID; the cache holds null if none qualifies.
    /// </summary>
    public SharedVariable FindTargetForAddBuffNurse()
    {
        GameObject go = null;
        float limitH = 2f;
        int limitBuffId = 4101;
        List<GameObject> candidates = new List<GameObject>();
        for (int i = 0; i < FBotPawn.BotList.Count; i++)
        {
            if (FBotPawn.BotList[i] == OwnerAIController.MyPawn)
            {
                continue;
            }
            GameObject target = FBotPawn.BotList[i].GetController() != null ? FBotPawn.BotList[i].GetController().gameObject : null;

            FController fController = FBotPawn.BotList[i].GetController();
            if (null != fController && fController.CanResponseBreakBehavior() && !fController.IsForbidNurse())
            {
                // Only the vertical offset is compared, so horizontal distance does not limit the
                // choice.
                if (Mathf.Abs(OwnerAIController.transform.position.y - target.transform.position.y) < limitH)
                {
                    int leftTime = 0;
                    if (FBuffMgr.Instance.GetBuffByID(limitBuffId, FBotPawn.BotList[i], out leftTime) == null)
                    {
                        candidates.Add(target);
                    }
                }
            }
        }

        if (candidates.Count > 0)
        {
            int randIndex = Random.Range(0, candidates.Count);
            go = candidates[randIndex];
        }

        fkEventDef.CacheSharedGameObjectVariable.Value = go;
        return fkEventDef.CacheSharedGameObjectVariable;
    }

    /// <summary>
    /// Returns the spawn point's path object in the shared cache, or the cache holding null when
    /// the owner has no spawn point, FSpawnPoint or path.
    /// </summary>
    public SharedVariable FindPathFromSpawnPoint()
    {
        GameObject pathInfo = null;

        if (OwnerAIController.spawnPos != null)
        {
            FSpawnPoint spawnPosCpt = OwnerAIController.spawnPos.GetComponent<FSpawnPoint>();
            if (null != spawnPosCpt && spawnPosCpt.path != null)
            {
                pathInfo = spawnPosCpt.path.gameObject;
            }
        }

        fkEventDef.CacheSharedGameObjectVariable.Value = pathInfo;
        return fkEventDef.CacheSharedGameObjectVariable;
    }
    
    //处于最后一级攻击点时，选取离玩家最近的空闲攻击点
    public bool findNearstToPlayerWhenLastLevel = true;

    /// <summary>
    /// Unlike most lookups here, this returns null itself, not the cache, when there is no player
    /// or current bunker.
    /// </summary>
    public SharedVariable GetPlayerCurrentBunkerPosition()
    {
        if (FPlayerController.Instance != null && FPlayerController.Instance.CurBunker != null)
        {
            fkEventDef.CacheSharedGameObjectVariable.Value = FPlayerController.Instance.CurBunker.gameObject;
            return fkEventDef.CacheSharedGameObjectVariable;
        }
        return null;
    }

    /// <summary>
    /// Prefers the left neighbor of the player's bunker, falls back to the right one, and returns
    /// null if neither exists.
    /// </summary>
    public SharedVariable GetPlayerNeighborBunkerPosition()
    {
        if (FPlayerController.Instance != null && FPlayerController.Instance.CurBunker != null)
        {
            FBunker playerBunker = FPlayerController.Instance.CurBunker;
            if (playerBunker.LeftBunker != null)
            {
                fkEventDef.CacheSharedGameObjectVariable.Value = playerBunker.LeftBunker.gameObject;
                return fkEventDef.CacheSharedGameObjectVariable;
            }
            else if (playerBunker.RightBunker != null)
            {
                fkEventDef.CacheSharedGameObjectVariable.Value = playerBunker.RightBunker.gameObject;
                return fkEventDef.CacheSharedGameObjectVariable;
            }
        }
        return null;
    }
}
