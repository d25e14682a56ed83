/// <summary>
/// Runs an OntimeRunLoop on a BasicThread. Each main call performs one oneLoop pass, and added or
/// removed executions are forwarded to the loop, whether it was supplied or created by default.
/// </summary>
public class LoopThread : BasicThread
{
    public LoopThread(OntimeRunLoop loop)
    {
        this._Loop = loop;
    }

    public LoopThread()
    {
        this._Loop = new OntimeRunLoop();
    }

    protected override void main()
    {
        this._Loop.oneLoop();
    }

    public OntimeRunLoop mainLoop()
    {
        return this._Loop;
    }

    public void addExecution(OnTimeExecution execution)
    {
        this._Loop.addExcutable(execution);
    }

    public void removeExecution(OnTimeExecution execution)
    {
        this._Loop.removeExcutable(execution);
    }

    private OntimeRunLoop _Loop;
}
