/*
 * Writes log lines to a per-session file in FGlobalConfig.LogDir, each XOR-encoded by
 * FXOREncrypter and stored as a length-prefixed record. Every public entry point calls CheckInit.
 * On first use it creates the directory, deletes old files, opens a new timestamped file and hooks
 * Unity's log callback so engine errors, asserts and exceptions are written too. Later calls
 * return at once because logfile is already set.
 */
using System;
using System.IO;
using UnityEngine;

public class FFileLogger
{
    static BinaryWriter logfile = null;

    public static void CheckInit()
    {
        if (null != logfile)
        {
            return;
        }

        string logPath = FGlobalConfig.LogDir();
        if (!Directory.Exists(logPath))
        {
            Directory.CreateDirectory(logPath);
        }

        // 只保存两天内的日志
        DirectoryInfo direc = new DirectoryInfo(logPath);
        FileInfo[] files = direc.GetFiles();
        for (int i = 0; i < files.Length; i++)
        {
            // A file is deleted when its last write is two whole days old or more. A file written
            // 47 hours ago has Days 1 and stays; one written 49 hours ago is removed.
            long time_span_ticks = DateTime.Now.Ticks - files[i].LastWriteTime.Ticks;
            TimeSpan time_span = new TimeSpan(time_span_ticks);
            if (time_span.Days >= 2)
            {
                files[i].Delete();
            }
        }

        string fileName = logPath + "/Log_" + DateTime.Now.ToString("yyyy_MM_dd_HH_mm_ss") + ".log";

        logfile = new BinaryWriter(File.Open(fileName, FileMode.Create, FileAccess.Write));

        // The callback is registered only once, because CheckInit returns early once logfile
        // exists.
        Application.RegisterLogCallback(HandleSysLog);
    }

    public static void Log(string str)
    {
        CheckInit();

        WriteToFile("[L " + Time.realtimeSinceStartup + "]" + str + "\r\n");
    }

    public static void LogWarning(string str)
    {
        CheckInit();

        WriteToFile("[W " + Time.realtimeSinceStartup + "]" + str + "\r\n");
    }

    public static void LogError(string str)
    {
        CheckInit();

        WriteToFile("[E " + Time.realtimeSinceStartup + "]" + str + "\r\n");
    }

    public static void Important(string str)
    {   
        CheckInit();

        string log_str = ("[I " + Time.realtimeSinceStartup  + "]" + str + "\r\n");

        WriteToFile(log_str);
    }

    /// <summary>
    /// 系统Log处理
    /// </summary>
    /// <param name="logString">Debug.Log参数 </param>
    static void HandleSysLog(string logString, string stackTrace, LogType type)
    {
        CheckInit();

        string collect_str = null;
        switch (type)
        {
            case LogType.Warning:
                break;
            case LogType.Log:
                break;
            case LogType.Error:


				// Engine errors containing this text are left out of the file; plain logs and
				// warnings are not recorded either.
				if(logString.Contains("Actor must be"))
				{
					return;
				}
                collect_str = "[Sys Error]: " + logString + "\r\n" + stackTrace + "\r\n";
                break;
            case LogType.Assert:
                collect_str = "[Sys Assert]: " + logString + "\r\n" + stackTrace + "\r\n";
                break;
            case LogType.Exception:
                collect_str = "[Sys Exception]: " + logString + "\r\n" + stackTrace + "\r\n";
                break;
        }
        if (!string.IsNullOrEmpty(collect_str))
        {
            WriteToFile(collect_str);
        }
    }

    /// <summary>
    /// 将log信息写入文件
    /// </summary>
    static void WriteToFile(string str)
    {
        if (null != logfile)
        {
            byte[] data = FXOREncrypter.EncryptToBytes(str);
            // BinaryWriter.Write(int) stores the byte count as a four-byte little-endian prefix. A
            // reader takes the length, reads that many bytes and passes them to
            // FXOREncrypter.DecryptToString. Each record is encoded from key position 0.
            logfile.Write(data.Length);
            logfile.Write(data, 0, data.Length);
            logfile.Flush();
        }
    }
}
