//
// FDebug.cs
//

using System.Diagnostics;
using UnityEngine;
using Debug = UnityEngine.Debug;

public class FDebug
{
    /// <summary>
    /// Log and LogWarning discard their input; only LogError, LogForDebug and the Trace methods
    /// reach FFileLogger.
    /// </summary>
    public static void Log(string log)
    {
    }

    public static void LogWarning(string log)
    {
    }

    public static void LogError(string log)
    {
        FFileLogger.LogError(log);
    }

    public static void LogForDebug(string log)
    {
        FFileLogger.Log(log);
    }
    
    /// <summary>
    /// The color argument is not used. The line written is '[game time][tag]:text', with the time
    /// taken from Time.time.
    /// </summary>
    public static void Trace(string RTXName, Color color, string text)
    {
        FFileLogger.Log(string.Format("[{0}][{1}]:{2}", Time.time, RTXName, text));
    }

    public static void Trace(string RTXName, Color color, string format, params object[] args)
    {
        FFileLogger.Log(string.Format("[{0}][{1}]:{2}", Time.time, RTXName, string.Format(format, args)));
    }

    /// <summary>
    /// These two wrappers call Trace with a fixed tag name.
    /// </summary>
    public static void JohnTrace(string content, Color color1)
    {
        Trace("syveria", color1, content);
    }

    public static void DordevanTrace(string content, Color color1)
    {
        Trace("dordevan", color1, content);
    }
}
