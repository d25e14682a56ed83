using protocol;


/// <summary>
/// 任务基类    其他任务继承已经实现的方法可加以修改不能完全满足需求
/// 所有任务必须实现 OnDestroy所有通知将由该函数移除
/// </summary>
public abstract class FTaskBase
{
    /// <summary>
    /// Set from the second OnCreate argument. It is null when that argument is not a OneTask.
    /// </summary>
    public OneTask net = null;        // 当前任务   协议结构体
    public bool goFlag = true;        // 可以点击前往
    public bool state = false;        // 任务状态是否完成  true为完成 false未完成

    /// <summary>
    /// The base version ignores the first argument. CheckIsComplete runs right after net is set, so
    /// overrides can read it there.
    /// </summary>
    public virtual void OnCreate(object cf, object ne)
    {
        net = ne as OneTask;
        CheckIsComplete();
    }
    /// <summary>
    /// 监听任务触发 通知任务状态更新 在UI
    /// 如果字典中存在该消息 OnHandleTask触发后不管任务是否已经完成 缓存刷新最新数值
    /// 切换窗口时触发通知  存在则刷新任务面板任务状态和进度
    /// </summary>
    public virtual void OnHandleTask(FTaskSysEvent e)
    {
    }

    /// <summary>
    /// 任务前往 根据任务类型类型做前往处理
    /// 该方法不需要实现 在UI任务面板出发 
    /// 处理方法在FTaskSys
    /// </summary>
    public virtual void OnGoto()
    {
    }
    /// <summary>
    /// 领取任务奖励 
    /// 发送服务器消息 发送给消息监听 
    /// 监听消息 处理后续逻辑
    /// </summary>
    public virtual void OnGetAward()
    {

    }

    /// <summary>
    /// 牢记释放任务并且释放 需要释放的资源
    /// </summary>
    public abstract void OnDestroy();

    public virtual string GetStateDesc()
    {
        // Default status text from the message table. Subclasses override this to show their own
        // progress.
        return FTableMgr.Instance.GetPopMsgStr(207);
    }
    public virtual string GetExDesc()
    {
        return string.Empty;
    }

    public virtual void OnUpdateTask()
    {
    }
    protected virtual void CheckIsComplete()
    {
    }
}
