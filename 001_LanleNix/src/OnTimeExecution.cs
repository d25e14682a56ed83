/// <summary>
/// Base for timed IExcutable items. An item is ready once when(), in milliseconds, is at or before
/// the current time; it never cancels, and excute does nothing.
/// </summary>
public abstract class OnTimeExecution : IExcutable
{
    public  abstract long when();


    bool IExcutable.shouldCancel()
    {
        return false;
    }


    bool IExcutable.canExcute()
    {
        return when() - ApplicationEX.GetCurrnSystemMillisecond() <= 0;
    }


    void IExcutable.excute()
    {

    }

}
