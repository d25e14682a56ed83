/*
 * Opens a PVP log file in a Logs folder under the app's persistent data path. Init creates the
 * folder if needed and opens the file only once per run.
 */
using System.IO;
using UnityEngine;

public class FPVPFileLogger
{
    static StreamWriter logfile = null;
    public static void Init()
    {
        if (logfile != null)
        {
            return;
        }
        string sDirectoryName = Application.persistentDataPath + "/Logs/";
        if (!Directory.Exists(sDirectoryName))
        {
            Directory.CreateDirectory(sDirectoryName);
        }
        // StreamWriter with a path overwrites any earlier PVPLog.txt, so each run starts a fresh
        // log.
        logfile = new System.IO.StreamWriter(sDirectoryName + "PVPLog.txt");//创建文件
        if (logfile != null)
        {
            logfile.AutoFlush = true;
        }
    }
    public static void Log(string str)
    {
    }

    public static void LogWarning(string str)
    {
    }

    public static void LogError(string str)
    {
    }
}
