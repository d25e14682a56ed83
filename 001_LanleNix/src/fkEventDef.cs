using UnityEngine;

using BehaviorDesigner.Runtime;

using tdrStruct;

/// <summary>
/// One AI event of the fkAIEventManager, as the AI event editor sets it up: the event type it
/// answers, its priority against the running event, and the behaviour tree that acts it out. On
/// start the tree's variables named in mBehaviorParams are set and the tree runs until the event
/// ends; after that the event may not start again for mForbidTime seconds.
/// </summary>
[System.Serializable]
public class fkEventDef
{
    /// <summary>
    /// The shared variables the manager's lookup methods fill and hand back to a method call
    /// parameter (fkEventDelegate).
    /// </summary>
    public static SharedInt CacheSharedIntVariable = new SharedInt();
    public static SharedFloat CacheSharedFloatVariable = new SharedFloat();
    public static SharedGameObject CacheSharedGameObjectVariable = new SharedGameObject();

    public fkEventType mEventType = fkEventType.None;
    //优先级高的可以打断优先级低的
    public int mEventPriority;
    public bool mCanBreakWhenRunning = true;
    //运行超过这个时间后可被打断
    public float mMinRunningDuration;
    //结束后这段时间内不再响应
    public float mForbidTime;

    //执行该事件的行为树
    public Behavior mBehavior;
    //开始时写入行为树的变量
    public fkBehaviorParamDef[] mBehaviorParams;

    bool mIsRunning = false;
    float mRunningTime = 0.0f;
    float mForbidTimeLeft = 0.0f;

    public void OnAwake()
    {
        // The tree only runs while its event does.
        if (mBehavior != null)
        {
            mBehavior.DisableBehavior(false);
        }
    }

    public void OnInitialize(fkAIEventManager aiEventMgr, ResSoldierAIConfig aiConfig)
    {
        Stop();
        mRunningTime = 0.0f;
        mForbidTimeLeft = 0.0f;
    }

    public void OnClear()
    {
        Stop();
        mRunningTime = 0.0f;
        mForbidTimeLeft = 0.0f;
    }

    public void OnTick(float dt)
    {
        if (mIsRunning)
        {
            mRunningTime += dt;
        }
        else if (mForbidTimeLeft > 0.0f)
        {
            mForbidTimeLeft -= dt;
        }
    }

    public bool CheckCanExecute(bool ignoreForbidTime)
    {
        return ignoreForbidTime || mForbidTimeLeft <= 0.0f;
    }

    public void RefreshForbidTime(float newTime)
    {
        mForbidTimeLeft = newTime;
    }

    public bool IsOverMinRunningDuration()
    {
        return mRunningTime >= mMinRunningDuration;
    }

    /// <summary>
    /// Sets the tree's variables and starts it. Fails, and nothing starts, without a tree or when
    /// a parameter that must be valid has no value (e.g. no target).
    /// </summary>
    public bool OnStart(GameObject owner, GameObject target, object param1, object param2)
    {
        if (mBehavior == null)
        {
            return false;
        }

        if (mBehaviorParams != null)
        {
            for (int i = 0; i < mBehaviorParams.Length; i++)
            {
                fkBehaviorParamDef paramDef = mBehaviorParams[i];
                if (paramDef == null || paramDef.mParamType == fkBehaviorParamType.None)
                {
                    continue;
                }
                object value = GetParamValue(paramDef, owner, target, param1, param2);
                if (value == null && paramDef.mCheckParamValid)
                {
                    return false;
                }
                SharedVariable variable = mBehavior.GetVariable(paramDef.mVariableName);
                if (variable != null)
                {
                    variable.SetValue(value);
                }
            }
        }

        mBehavior.EnableBehavior();
        mIsRunning = true;
        mRunningTime = 0.0f;
        return true;
    }

    public void OnEnd()
    {
        if (!mIsRunning)
        {
            return;
        }
        Stop();
        mForbidTimeLeft = mForbidTime;
    }

    public void PauseBehaviorTree(bool pause)
    {
        if (!mIsRunning || mBehavior == null)
        {
            return;
        }
        if (pause)
        {
            mBehavior.DisableBehavior(true);
        }
        else
        {
            mBehavior.EnableBehavior();
        }
    }

    void Stop()
    {
        if (mIsRunning && mBehavior != null)
        {
            mBehavior.DisableBehavior(false);
        }
        mIsRunning = false;
    }

    object GetParamValue(fkBehaviorParamDef paramDef, GameObject owner, GameObject target, object param1, object param2)
    {
        switch (paramDef.mParamType)
        {
            case fkBehaviorParamType.Int:
                return paramDef.mIntValue;
            case fkBehaviorParamType.Float:
                return paramDef.mFloatValue;
            case fkBehaviorParamType.Vector3:
                return paramDef.mVector3Value;
            case fkBehaviorParamType.SelfUnit:
                return owner;
            case fkBehaviorParamType.TargetUnit:
                return target;
            case fkBehaviorParamType.SelfPosition:
                if (owner == null) return null;
                return owner.transform.position;
            case fkBehaviorParamType.TargetPosition:
                if (target == null) return null;
                return target.transform.position;
            case fkBehaviorParamType.ParamFromMethodCall:
                if (paramDef.mEventMethodCallValue == null) return null;
                SharedVariable result = paramDef.mEventMethodCallValue.Execute();
                return result != null ? result.GetValue() : null;
            case fkBehaviorParamType.FromParam1:
                return param1;
            case fkBehaviorParamType.FromParam2:
                return param2;
        }
        return null;
    }
}
