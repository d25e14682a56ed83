/// <summary>
/// Base behavior-tree action that binds each task to its AI controller and reaches the animator,
/// weapon manager and NavMeshAgent through it. InitComponent runs on awake and again on every
/// OnPause call. It prefers the controller owned by an fkAIEventManager on the same object and
/// falls back to an FAIController component. Derived actions call the base hooks first, use
/// CheckEventCondition to abort when a configured response flag fires, and use OnAnimStart and
/// OnAnimEnd to enter and leave their controller state.
/// </summary>
public class FKAction : BehaviorDesigner.Runtime.Tasks.Action
{
    #region 行为函数
    //这个会在编辑器里面Inspector视图中显示，加个描述
    public string actionName;

    //事件响应
    public FAIController.EAIResponsePlayer[] checkRspFlags;
    #endregion

    #region 变量
    private FAIController _aiController;
    protected FWeaponManager _myWeaponManager;
    #endregion

    #region  属性
    protected FAIController aiController
    {
        get { return _aiController; }
        set
        {
            // A null value is logged but still stored, so the accessors below then return null.
            if (value == null)
            {
                FFileLogger.LogError("FKAction::SetAiController\tvalue == null");
                
            }
            _aiController = value;
        }
    }

    /// <summary>
    /// Each accessor yields null instead of throwing while no controller is bound.
    /// </summary>
    protected UnityEngine.Animator myAnimator
    {
        get { return null != aiController ? aiController.MyAnimator : null; }
    }

    protected FWeaponManager myWeaponMgr
    {
        get { return null != aiController ? aiController.MyWeaponManager : null; }
    }
    protected UnityEngine.NavMeshAgent myNavMeshAgent
    {
        get { return null != aiController ? aiController.myNavMeshAgent : null; }
    }

    //非虚属性情况下兼容之前代码
    protected FWeaponManager myWeaponManager
    {
        get { return null != aiController ? aiController.MyWeaponManager : null; }
    }
    #endregion

    public override float GetPriority()
    {
        return 0;
    }

    protected fkAIEventManager myAIEventManager;
    
    /// <summary>
    /// If neither component is found, the previously bound controller is kept.
    /// </summary>
    private void InitComponent()
    {
        //预防重置导致Null
        fkAIEventManager eventManager = transform.GetComponent<fkAIEventManager>();
        if (eventManager != null && eventManager.OwnerAIController != null)
        {
            myAIEventManager = eventManager;
            aiController = eventManager.OwnerAIController;
        }
        else
        {
            var aiController = transform.GetComponent<FAIController>();
            if (aiController != null)
            {
                this.aiController = aiController;
            }
        }
        //动画接收参数的时候Log输出的过滤掉
        if (myAnimator != null)
        {
            myAnimator.logWarnings = false;
        }
    }

    #region 行为虚函数

    public override void OnAwake()
    {
        base.OnAwake();
        InitComponent();
    }

    public override void OnStart()
    {
        base.OnStart();
        // Restores the default 1.0 play time on each run; derived actions may overwrite it with
        // their OnAnimStart result.
        animPlayTime = 1.0f;
    }
    #endregion

    #region 公共接口
    public override BehaviorDesigner.Runtime.Tasks.TaskStatus OnUpdate()
    {
        base.OnUpdate();

        // Default status; every override in these actions that calls base.OnUpdate returns its own
        // status instead.
        return BehaviorDesigner.Runtime.Tasks.TaskStatus.Success;
    }

    public override void OnEnd()
    {
        base.OnEnd();
    }

    public override void OnPause(bool paused)
    {
        base.OnPause(paused);
        InitComponent();
    }

    /// <summary>
    /// 对象中的持续打断检测，如果返回True终止行为
    /// </summary>
    /// <returns></returns>
    public virtual bool CheckEventCondition()
    {
        // Flags are checked in array order, and the first one the controller reports ends the loop
        // with true; a null array or a missing controller means no interruption.
        if (checkRspFlags != null && aiController != null)
        {
            for (int i = 0; i < checkRspFlags.Length; i++)
            {
                if (aiController.CheckEventCondition(checkRspFlags[i]))
                {
                    return true;
                }
            }
        }
        return false;
    }
    #endregion
    
    protected float animPlayTime = 1.0f;
    /// <summary>
    /// 返回动作时间
    /// </summary>
    /// <returns></returns>
    public virtual float OnAnimStart()
    {
        // Default action length in seconds for actions that do not override it.
        return 1.0f;
    }

    public virtual void OnAnimEnd(){}

    public virtual bool OnUpdateBegin()
    {
        return true;
    }

    public virtual bool OnUpdateEnd()
    {
        return true;
    }


}
