/*
 * Static delegate fields route logging to UnityEngine.Debug by default; assigning another method
 * to Debug, Error, Warn or Break redirects every call made through Log.
 */
using System.Diagnostics;

/// <summary>
/// 日志类
/// 使用同UnityEngine.Debug
/// </summary>
public class Log
{
	public delegate void LogFunc(string str);

	public delegate void BreakFunc();

	public static LogFunc Debug = UnityEngine.Debug.Log;
	public static LogFunc Error = UnityEngine.Debug.LogError;
	public static LogFunc Warn = UnityEngine.Debug.LogWarning;
	public static BreakFunc Break = UnityEngine.Debug.Break;
}
