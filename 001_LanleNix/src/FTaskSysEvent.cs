/// <summary>
/// Carries a task mode, a task type ID and up to three optional untyped parameters, which handlers
/// such as OnHandleTask test for null.
/// </summary>
public class FTaskSysEvent
{
    public TASKMODE mode;
    public int taskTypeId;
    public object param1;
    public object param2;
    public object param3;

    public FTaskSysEvent(TASKMODE mode, int type, object p1 = null, object p2 = null, object p3 = null)
    {
        this.mode = mode;
        this.taskTypeId = type;
        this.param1 = p1;
        this.param2 = p2;
        this.param3 = p3;
    }
}
