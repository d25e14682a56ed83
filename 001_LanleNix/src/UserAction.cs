/*
 * Static entry points for reporting user actions and log lines. The dictionary overload of
 * UploadUserAction flattens userInfo with MapSerializer and forwards it, with the other arguments
 * unchanged, to the string overload. Log forwards to dtLog. The Android class proxy is created on
 * first access and reused afterwards.
 */
using UnityEngine;
using System.Collections.Generic;

public class UserAction
{
    private static AndroidJavaClass _dengTaAndroidProxy = null;
    private static AndroidJavaClass dengTaAndroidProxy
    {
        get
        {
            if (null == _dengTaAndroidProxy)
            {
                _dengTaAndroidProxy = new AndroidJavaClass("com.tencent.dengta.DengTaWrapper");
            }
            return _dengTaAndroidProxy;
        }
    }

    public static void dtLog(string message)
    {
    }
    public static bool UploadUserAction(string eventName, bool isSuccess, int elapse,
            int size, string userInfo, bool isRealTime)
    {

        return false;
    }
    public static void Log(string message)
    {
        dtLog(message);
    }
    public static void DoCrash()
    {
    }

    public static bool UploadUserAction(string eventName, bool isSuccess, int elapse, int size, Dictionary<string, string> userInfo, bool isRealTime)
    {
            // A dictionary {"k":"v"} becomes the string "k:v;".
            string extData = MapSerializer.DictionaryToString(userInfo);
            return UploadUserAction(eventName, isSuccess, elapse, size, extData, isRealTime);
    }
}
