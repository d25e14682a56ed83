/*
 * Drives one automatic event source for fkAIEventManager. Each OnTick adds frame time to a timer.
 * Once the trigger interval has passed, or at once for a UseSkill creator that has not yet
 * triggered, it checks the optional idle requirement and raises the event matching
 * mEventCreatorType through OnTriggerFKEvent. Non-cycle creators stop after their first trigger,
 * while cycle creators keep firing each interval. OnInitialize, called from the manager's
 * Initialize, may take the interval from the AI config.
 */
using UnityEngine;

using BehaviorDesigner.Runtime;

using tdrStruct;

//为了以后的界面编辑设计定义的事件创建器
[System.Serializable]
public class fkEventCreator
{
    //事件创建器的名字
    public string mName;
    //是需要多次的创建(如果先以固定频率检测比如隔3s顺次扫描创建器，遇到这个，则在创建后重置计数器)
    public bool mIsCycle;
    //检测事件类型,当前不支持其他类型，只允许Idle类型共存,默认是Idle类型时检测
    public fkCheckEventType mCheckEventType;

    //创建器类型
    public fkEventCreatorType mEventCreatorType;

    //该事件是否强制等待响应，即以保证队列形式响应
    public bool mMustBeHandled;

    //自我血量监控==mEventCreatorType == fkEvent_SelfHealthPercentInRange

    public float mHpMinPercent;//满足条件下值
    /// <summary>
    /// The health range is half-open, from mHpMinPercent up to but not including mHpMaxPercent;
    /// with the defaults 0 and 1.0, a unit at full health does not match.
    /// </summary>
    public float mHpMaxPercent = 1.0f;//满足条件上限值

    //指定ID事件触发fkEvent_DurationIntervalTrigger
    public int mTagID;

    //调用指定方法
    public fkEventDelegate mMethodCall;

    #region USE_AICONFIG_PARAMS
    //表的时间间隔,是否由AI表初始化(如果是,则不再使用创建器自定义的参数,由AI表读入)

    //如果该值为真，在Initialize()对象时，将会读取AIConfig表中的相关参数配置
    public bool mUseAIConfigParams = true;
    #endregion

    //时间间隔
    public float mTriggerTimeInterval = 1.0f;
    //等待的时间阈值
    public float mMaxWaitTime = 10.0f;

    /// <summary>
    /// Seconds accumulated since the creator was last due; OnInitialize leaves it untouched.
    /// </summary>
    float mTimeDelta = 0.0f;
    /// <summary>
    /// Set once an event has been raised; it silences non-cycle creators and ends the immediate
    /// first firing of UseSkill creators.
    /// </summary>
    bool mHasTriggered = false;

    /// <summary>
    /// Only WhenActionIdle can block, by requiring the manager's IsActionIdle; TimeInterval and
    /// every other kind pass.
    /// </summary>
    bool CheckEventType(fkAIEventManager aiEventMgr)
    {
        switch (mCheckEventType)
        {
            case fkCheckEventType.TimeInterval://有另外的策略决定是否要真的支持
                break;
            case fkCheckEventType.WhenActionIdle:
                if (!aiEventMgr.IsActionIdle)
                {
                    return false;
                }
                break;

            default:
                break;
        }

        return true;
    }

    /// <summary>
    /// Due once the timer reaches the interval; before its first trigger a UseSkill creator is due
    /// on every tick, so it can fire without waiting.
    /// </summary>
    bool CheckCanExecute()
    {
        if (mTimeDelta >= mTriggerTimeInterval)
        {
            return true;
        }
        else if (!mHasTriggered)
        {
            if (mEventCreatorType == fkEventCreatorType.fkEvent_UseSkill)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// With a config and mUseAIConfigParams set, MoveToNextBunker takes the seek interval but never
    /// less than 7 seconds (3 becomes 7, 12 stays 12), and UseSkill and TimeIntervalTrigger take
    /// the cycle-skill interval; other types keep their own value.
    /// </summary>
    public bool OnInitialize(ResSoldierAIConfig aiConfig)
    {
        if (null != aiConfig)
        {
            if (mUseAIConfigParams)
            {
                switch (mEventCreatorType)
                {
                    case fkEventCreatorType.fkEvent_MoveToNextBunker:
                        mTriggerTimeInterval = Mathf.Max(aiConfig.fSeekAttackBunkerInterval, 7.0f);
                        break;
                    case fkEventCreatorType.fkEvent_UseSkill:
                    case fkEventCreatorType.fkEvent_TimeIntervalTrigger:
                        mTriggerTimeInterval = aiConfig.fCycleUseSkillInterval;
                        break;
                }
            }
        }
        mHasTriggered = false;
        return true;
    }

    public bool OnTick(fkAIEventManager aiEventMgr, float dt)
    {
        mTimeDelta += dt;

        // A non-cycle creator stays silent after its first trigger until OnInitialize clears
        // mHasTriggered, though its timer keeps running.
        if (!mIsCycle)//非循环事件需要被检查
        {
            if (mHasTriggered)
            {
                return false;
            }
        }

        if (CheckCanExecute())
        {
            //检查触发事件类型,如果当前不是idle状态,这个事件逻辑将被丢弃
            if (CheckEventType(aiEventMgr))
            {
                switch (mEventCreatorType)
                {
                    case fkEventCreatorType.fkEvent_MoveToNextBunker:
                        aiEventMgr.OnTriggerFKEvent(fkEventType.MoveToNextBunker, aiEventMgr.gameObject , false, mMustBeHandled, mMaxWaitTime);
                        // mHasTriggered is set whatever OnTriggerFKEvent returns, so an event that
                        // was refused and not queued still counts as triggered.
                        mHasTriggered = true;
                        break;

                    case fkEventCreatorType.fkEvent_UseSkill:
                        // Uses the first skill the weapon manager reports as cooled down, and
                        // needs a player target from FindPlayerEnemy before raising UseSkill.
                        if (null != aiEventMgr.OwnerAIController && null != aiEventMgr.OwnerAIController.MyWeaponManager)
                        {
                            int lUsageIndex = -1;//由于是循环UseSkill事件，间隔时间内，有技能CD就可以发动下一次
                            if (aiEventMgr.OwnerAIController.MyWeaponManager.GetFirstCoolDownSkillIndex(out lUsageIndex) && lUsageIndex != -1)
                            {
                                //确保找得到目标
                                GameObject lTargetGameObject = aiEventMgr.FindPlayerEnemy();
                                if (null != lTargetGameObject)
                                {
                                    int mCurSelectSkillID = aiEventMgr.OwnerAIController.MySoldierBase.astSkills[lUsageIndex].iSkillID;
                                    ResSkillBase lSkillBaseStruct = FTableMgr.Instance.skillBaseTable.FindRecord(mCurSelectSkillID);

                                    bool lNeedCure = true;
                                    // For a skill type that can cure, the event is raised only if
                                    // some bot is below 90% health, e.g. 80 of 100 gives 0.8 and
                                    // qualifies; otherwise nothing is raised this interval.
                                    if (FTacticalHelper.CanCure(0, aiEventMgr.OwnerAIController.MySoldierBase.astSkills[lUsageIndex].iSkillType))
                                    {
                                        bool lhasTargetNeedCure = false;
                                        for (int i = 0; i < FBotPawn.BotList.Count; ++i)
                                        {
                                            FPawn pBuff = FBotPawn.BotList[i];
                                            float lhpPercentage = pBuff.Health / (float)pBuff.maxHealth;
                                            if (lhpPercentage < 0.9f)
                                            {
                                                lhasTargetNeedCure = true;
                                                break;
                                            }
                                        }
                                        if (!lhasTargetNeedCure)
                                        {
                                            lNeedCure = false;
                                        }
                                    }
                                    if (lNeedCure)
                                    {
                                        // param1 is the skill index as a boxed int, which
                                        // fkEventElement.IsValid unboxes if the event is queued;
                                        // param2 is true when the skill record's rotate flag is
                                        // nonzero.
                                        aiEventMgr.OnTriggerFKEvent(fkEventType.UseSkill, lTargetGameObject, false, mMustBeHandled, mMaxWaitTime, lUsageIndex, lSkillBaseStruct.iIsRoateToTarget == 0 ? false : true); //触发近战，可能改变状态, 前提是AI得进入AttackIdle态
                                        mHasTriggered = true;
                                    }
                                }
                            }
                        }
                        break;

                    case fkEventCreatorType.fkEvent_FindSpecialUnit:
                        // Only a SharedGameObject result with a non-null value raises
                        // FindSpecialUnit; any other result waits for the next interval.
                        SharedVariable UseVariable = mMethodCall.Execute();
                        if (null != UseVariable)
                        {
                            if (UseVariable is SharedGameObject)
                            {
                                GameObject target = UseVariable.GetValue() as GameObject;
                                if (null != target)
                                {
                                    aiEventMgr.OnTriggerFKEvent(fkEventType.FindSpecialUnit, target, false, mMustBeHandled, mMaxWaitTime);
                                    mHasTriggered = true;
                                }
                            }
                        }
                        break;

                    case fkEventCreatorType.fkEvent_SeekPlayerAndMercenaryEnemy:
                        GameObject lPlayerLansqueentTarget = aiEventMgr.FindPlayerAndMercenaryEnemy();
                        if (null != lPlayerLansqueentTarget)
                        {
                            aiEventMgr.OnTriggerFKEvent(fkEventType.FindEnemy, lPlayerLansqueentTarget, false, mMustBeHandled, mMaxWaitTime);
                            mHasTriggered = true;
                        }
                        break;

                    case fkEventCreatorType.fkEvent_SeekPlayerEnemy:
                        GameObject lPlayerTarget = aiEventMgr.FindPlayerEnemy();
                        if (null != lPlayerTarget)
                        {
                            aiEventMgr.OnTriggerFKEvent(fkEventType.FindEnemy, lPlayerTarget, false, mMustBeHandled, mMaxWaitTime);
                            mHasTriggered = true;
                        }
                        break;

                    case fkEventCreatorType.fkEvent_SelfIdle:
                        // SelfIdle is never queued and carries no wait time.
                        aiEventMgr.OnTriggerFKEvent(fkEventType.SelfIdle, aiEventMgr.gameObject, false, false, 0.0f);
                        mHasTriggered = true;
                        break;

                    case fkEventCreatorType.fkEvent_SelfHealthPercentInRange:
                        FPawn lFPawn = aiEventMgr.OwnerAIController.MyPawn;
                        if (null != lFPawn)
                        {
                            // Health fraction, e.g. 45 of 100 gives 0.45, which matches a range
                            // from 0.3 to 0.5; the bounds are passed on as param1 and param2.
                            float lHpPercentage = lFPawn.Health / (float)lFPawn.maxHealth;
                            if (lHpPercentage >= mHpMinPercent && lHpPercentage < mHpMaxPercent)
                            {
                                aiEventMgr.OnTriggerFKEvent(fkEventType.SelfHealthPercentInRange, aiEventMgr.OwnerAIController.gameObject, false, mMustBeHandled, mMaxWaitTime, mHpMinPercent, mHpMaxPercent);
                                mHasTriggered = true;
                            }
                        }
                        break;

                    case fkEventCreatorType.fkEvent_TimeIntervalTrigger:
                        aiEventMgr.OnTriggerFKEvent(fkEventType.TimeIntervalTrigger, aiEventMgr.gameObject, false, mMustBeHandled, mMaxWaitTime);
                        mHasTriggered = true;
                        break;
                }
            }

            // The timer resets whenever the creator was due, even if the idle check failed or
            // nothing was raised, so the next attempt waits a full interval; an untriggered
            // UseSkill creator is due again next tick.
            mTimeDelta = 0;
        }

        return false;
    }
}
