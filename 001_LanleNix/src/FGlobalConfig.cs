/*
 * Builds and caches file-system paths under Unity's persistent data and temporary cache folders,
 * and the local app version string. Most accessors fill their static field on the first call and
 * return that cached value afterward, so later changes to the sources are not picked up. The
 * download and log folders can be redirected to a path reported by the SDK wrapper. The version is
 * parsed once from JSON supplied by the current Android activity.
 */
using UnityEngine;
using LitJson;

public class FGlobalConfig
{
    static string _DownloadTmpDir;
    static string _VersionFile;
    static string _HeadIconDir;
    static string _AdvTextureDir;
    static string _LocalFileList;
    static string _LogDir;
    static LocalInfo _LocalInfo;

    private static string _DownloadPersistentDir = null;
    public static string DownloadDir()
    {
        if (null == _DownloadPersistentDir)
        {
            _DownloadPersistentDir = Application.persistentDataPath + "/Download";
            // A non-empty SDK path replaces the default download folder; the SDK is queried a
            // second time to take the value.
            if (GMSDK.Instance.getNewDownloadPathIfNecessary () != string.Empty) {
				_DownloadPersistentDir = GMSDK.Instance.getNewDownloadPathIfNecessary();
				GMSDKUtility.logLime("FGlobalConfig", "DownloadDir", "Android设备的sdk level 为6.0 新的下载路径为 = " + _DownloadPersistentDir, false);
			}
        }

        return _DownloadPersistentDir;
    }

    public static string DownloadTmpDir()
    {
        if (null == _DownloadTmpDir)
        {
            _DownloadTmpDir = Application.temporaryCachePath + "/DownloadTmp";
        }
        return _DownloadTmpDir;
    }

    public static string VersionFile()
    {
        if (null == _VersionFile)
        {
            _VersionFile = Application.persistentDataPath + "/version.txt";
        }
        return _VersionFile;
    }

    public static string HeadIconDir()
    {
        if (null == _HeadIconDir)
        {
            _HeadIconDir = Application.persistentDataPath + "/HeadIcons";
        }
        return _HeadIconDir;
    }

	public static string AdvTextureDir()
	{
		if(null == _AdvTextureDir)
		{
			_AdvTextureDir = Application.persistentDataPath + "/AdvTexture";
		}
		return _AdvTextureDir;
	}
	
    public static string LocalFilelist()
    {
        if (null == _LocalFileList)
        {
            _LocalFileList = Application.persistentDataPath + "/LocalFileLst.json";
        }
        return _LocalFileList;
    }

    public static string LogDir()
    {
        if (null == _LogDir)
        {
            _LogDir = Application.persistentDataPath + "/Logs";
            // Calls the Java wrapper class directly, so this path lookup only works where Android
            // Java interop is available.
            AndroidJavaClass jc = new AndroidJavaClass("com.calsaria.gmsdkwrap.GMSDKWrapper");
            string result = jc.CallStatic<string>("GGetNewDownloadPathIfNecessary");
            if(!string.IsNullOrEmpty(result))
            {
                // Places Logs beside the returned folder, e.g. "/x/Download" gives
                // "/x/Download/../Logs", which resolves to "/x/Logs".
                _LogDir = result + "/../Logs";
                Debug.Log ("Android设备的sdk level 为6.0 新的日志路径为 = " + _LogDir);
            }

        }
        return _LogDir;
    }

    public static string LocalAppVersion()
    {
        if (_LocalInfo == null)
        {
            AndroidJavaObject jo = FAndroidUtil.GetCurrentActivity();
            if (jo == null)
            {
                FFileLogger.LogError("GetLocalVersion jo is null");
                // Nothing is cached here, so the next call tries the activity again.
                return null;
            }
            string jsonStr = jo.Call<string>("GetLocalUtilInfo");
            FFileLogger.Log("GetLocalVersion jsonStr is : " + jsonStr);
            // Only a non-empty string starting with '{' is parsed; on failure _LocalInfo stays
            // null and later calls retry.
            if (!string.IsNullOrEmpty(jsonStr) && jsonStr[0] == '{')
            {
                _LocalInfo = JsonMapper.ToObject<LocalInfo>(jsonStr);
            }
            else
            {
                FFileLogger.LogError("GetLocalVersion jsonStr is invalid");
            }
        }
        if (_LocalInfo != null)
        {
            // For example, VersionName "1.2" and VersionCode 7 give "1.2.7".
            return _LocalInfo.VersionName + "." + _LocalInfo.VersionCode;
        }
        return null;
    }
    
    public static string iOSDeviceIDFA()
    {
        return "none";
    }

    /// <summary>
    /// JsonMapper fills these fields by matching names in the activity's JSON.
    /// </summary>
    private class LocalInfo
    {
        public string VersionName;
        public int VersionCode;
    }
}
