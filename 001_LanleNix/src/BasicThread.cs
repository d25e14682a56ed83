using System.Threading;

/// <summary>
/// A background thread that calls main() over and over, with a short rest between calls.
/// </summary>
public abstract class BasicThread
{
    /// <summary>Milliseconds of rest between two calls of main().</summary>
    protected int interval = 10;

    private Thread thread;
    private volatile bool running;

    protected abstract void main();

    public void Run()
    {
        if (running)
        {
            return;
        }
        running = true;
        thread = new Thread(Loop);
        thread.IsBackground = true;
        thread.Start();
    }

    private void Loop()
    {
        while (running)
        {
            main();
            Thread.Sleep(interval);
        }
    }
}
