/*
 * Supplies the current time from DateTime.Now and a process-wide LoopThread that is created and
 * started lazily.
 */
using System;

public class ApplicationEX
{
    public static long GetCurrnSystemMillisecond()
    {
        // DateTime ticks are 100 ns, so dividing by 10000 gives milliseconds since year 1 in local
        // time.
        return DateTime.Now.Ticks / 10000;
    }

    public static long GetCurrntSystemSecond()
    {
        return GetCurrnSystemMillisecond() / 1000;
    }

    private static LoopThread g_backgroundThread = null;

    public static LoopThread BackgroundThread
    {
        get
        {
            if (g_backgroundThread == null)
            {
                g_backgroundThread = new LoopThread();
                g_backgroundThread.Run();
            }

            return g_backgroundThread;
        }
    }
}
