// Stands in for the Unity engine: UnityEngine.Debug, writing to the console and to the log callback.
using System;

namespace UnityEngine
{
    public sealed class Debug
    {
        public static void Log(object message) { Write(LogType.Log, message); }
        public static void LogWarning(object message) { Write(LogType.Warning, message); }
        public static void LogError(object message) { Write(LogType.Error, message); }

        public static void LogException(Exception exception)
        {
            Application.Report(exception.GetType().Name + ": " + exception.Message, exception.StackTrace ?? string.Empty, LogType.Exception);
        }

        // Nothing is drawn.

        public static void Break() { }

        static void Write(LogType type, object message)
        {
            Application.Report(message == null ? "Null" : message.ToString(), string.Empty, type);
        }
    }
}
