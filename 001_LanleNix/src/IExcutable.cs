/// <summary>A task a run loop calls once it can, unless it is to be cancelled first.</summary>
public interface IExcutable
{
    bool shouldCancel();
    bool canExcute();
    void excute();
}
