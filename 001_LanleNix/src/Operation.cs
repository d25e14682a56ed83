/// <summary>
/// A call OperationManager runs on the main thread once its time comes, unless cancelled first.
/// </summary>
public class Operation
{
    public VFunc func;
    /// <summary>When it is due, in milliseconds of real time since start.</summary>
    public long dueTime;
    public bool isCancelled;

    public void cancel()
    {
        isCancelled = true;
    }
}
