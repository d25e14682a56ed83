/// <summary>
/// The shared log, as Logger.Log.Error(...); it writes through FFileLogger.
/// </summary>
public class Logger
{
    public static readonly Logger Log = new Logger();

    public void Error(string message)
    {
        FFileLogger.LogError(message);
    }
}
