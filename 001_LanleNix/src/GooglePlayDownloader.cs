using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Google Play expansion files (OBB): where they live on external storage, whether the main one is
/// there yet, and the downloader activity that fetches it. Off Android there is no external
/// storage, so GetExpansionFilePath gives null.
/// </summary>
public static class GooglePlayDownloader
{
    private const string Environment_MEDIA_MOUNTED = "mounted";

    private static string obb_package;
    private static int obb_version = 0;

    public static bool RunningOnAndroid()
    {
        return Application.platform == RuntimePlatform.Android;
    }

    /// <summary>
    /// "&lt;external storage&gt;/Android/obb/&lt;package&gt;", or null when storage is not mounted
    /// or this is not Android.
    /// </summary>
    public static string GetExpansionFilePath()
    {
        if (!RunningOnAndroid())
        {
            return null;
        }
        populateOBBData();
        using (AndroidJavaClass environment = new AndroidJavaClass("android.os.Environment"))
        {
            if (environment.CallStatic<string>("getExternalStorageState") != Environment_MEDIA_MOUNTED)
            {
                return null;
            }
            using (AndroidJavaObject externalStorageDirectory = environment.CallStatic<AndroidJavaObject>("getExternalStorageDirectory"))
            {
                string root = externalStorageDirectory.Call<string>("getPath");
                return string.Format("{0}/Android/obb/{1}", root, obb_package);
            }
        }
    }

    /// <summary>
    /// The path of "main.&lt;version&gt;.&lt;package&gt;.obb" in that folder once the file exists;
    /// null before.
    /// </summary>
    public static string GetMainOBBPath(string expansionFilePath)
    {
        if (expansionFilePath == null)
        {
            return null;
        }
        populateOBBData();
        string main = string.Format("{0}/main.{1}.{2}.obb", expansionFilePath, obb_version, obb_package);
        if (!File.Exists(main))
        {
            return null;
        }
        return main;
    }

    /// <summary>
    /// Starts the plug-in's downloader activity; only on Android.
    /// </summary>
    public static void FetchOBB()
    {
        if (!RunningOnAndroid())
        {
            return;
        }
        AndroidJavaObject currentActivity = FAndroidUtil.GetCurrentActivity();
        AndroidJavaObject intent = new AndroidJavaObject("android.content.Intent", currentActivity, new AndroidJavaClass("com.unity3d.plugin.downloader.UnityDownloaderActivity"));
        currentActivity.Call("startActivity", intent);
    }

    private static void populateOBBData()
    {
        if (obb_version != 0)
        {
            return;
        }
        AndroidJavaObject currentActivity = FAndroidUtil.GetCurrentActivity();
        obb_package = currentActivity.Call<string>("getPackageName");
        AndroidJavaObject packageInfo = currentActivity.Call<AndroidJavaObject>("getPackageManager").Call<AndroidJavaObject>("getPackageInfo", obb_package, 0);
        obb_version = packageInfo.Get<int>("versionCode");
    }
}
