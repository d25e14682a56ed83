/*
 * Runs at app start-up. Awake turns on input through the Android activity and loads popup
 * resources. If the SD card is mounted and reports less than 10 free, it shows a popup whose OK
 * callback quits, and start-up stops there. Otherwise it logs device details, sets up system
 * settings and limits the screen to landscape. It then loads the logo level, except in a Google
 * Play build whose main OBB file is missing. In that case it asks for the OBB and hands off to the
 * loadLevel coroutine, which loads the logo level once the file shows up.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class FAppStart : MonoBehaviour
{
    string expPath;

    private bool downloadStarted;

     /// <summary>
     /// Looks up the current activity through UnityPlayer and calls its CSharpEnableInput method.
     /// Any exception is logged and swallowed, so start-up continues even if the Java call fails.
     /// </summary>
     public static void EnableInput() {
        try {
            AndroidJavaClass jclass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jclass.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("CSharpEnableInput");
        }catch(Exception e) {
            FFileLogger.LogError("EnableInput failed: " + e.Message);
        }
    }

    void Awake()
    {
        EnableInput();
        FPopMsgMgr.TryLoadRes();
        // Free space is only compared when a card is mounted. The early return skips logging,
        // settings and level loading, so only the quit popup is left running.
        int freeSDSize = HWInfo.GetFreeSDSize();
        if (HWInfo.IsSDMounted() && freeSDSize < 10)  //requiredCheckSpace10M
        {
            FPopMsgMgr.Instance.Show(LocalizationStrings.GetLocalizeStr("NeedClearSD"), POPMSG_TYPE.OK, null, CALLBACK_QUIT, null, null);
            return;
        }
        Log();
        FSystemSetting.Init();
    
        // -1 is Unity's never-sleep value, so the screen does not dim during play.
        Screen.sleepTimeout = -1;
        // Auto-rotation is allowed, but only between the two landscape orientations.
        Screen.orientation = ScreenOrientation.AutoRotation;
        Screen.autorotateToLandscapeRight = true;
        Screen.autorotateToLandscapeLeft = true;
        Screen.autorotateToPortrait = false;
        Screen.autorotateToPortraitUpsideDown = false;

        if (!GMSDK.Instance.isGooglePlayVersion())
        {
            GMSDKUtility.logLime("FAppStart", "Awake", "apk version", false);
            LoadLevelLogo();
        }else{
            if (GooglePlayDownloader.RunningOnAndroid()) {
                FFileLogger.Log("RunningOnAndroid");
                // A null path means external storage is unavailable. The code still falls through
                // to LoadLevelLogo, without any OBB check.
                expPath = GooglePlayDownloader.GetExpansionFilePath();
                if (expPath == null) {
                    FFileLogger.Log("External storage is not available!");
                }
                else {
                    string mainPath = GooglePlayDownloader.GetMainOBBPath(expPath);

                    FFileLogger.Log("expPath:" + expPath);
                    // The main OBB path is logged relative to the expansion directory by cutting
                    // off the expPath prefix.
                    FFileLogger.Log("Main:" + (mainPath == null ? " NOT AVAILABLE" : mainPath.Substring(expPath.Length)));

                    // The return skips the LoadLevelLogo call below, so the logo level loads only
                    // from the coroutine after the OBB is present.
                    if (mainPath == null) {
                        FFileLogger.Log("FetchOBB");
                        GooglePlayDownloader.FetchOBB();
                        StartCoroutine(loadLevel());
                        return;
                    }
                }
            }
            else FFileLogger.Log("Not RunningOnAndroid");
            LoadLevelLogo();
        }
    }

    void LoadLevelLogo()
    {
        FFileLogger.Log("LoadLevelLogo");
        Application.LoadLevel("Level_Logo");
    }
    
    protected IEnumerator loadLevel() {
        string mainPath = null;
        do {
            yield return new WaitForSeconds(0.5f);
            mainPath = GooglePlayDownloader.GetMainOBBPath(expPath);
            FFileLogger.Log("waiting mainPath " + mainPath);
        }while(mainPath == null);
    
        if (!downloadStarted) {
            downloadStarted = true;
            string uri = "file://" + mainPath;
            FFileLogger.Log("downloading " + uri);
            WWW www = WWW.LoadFromCacheOrDownload(uri, 0);
            yield return www;
            if (www.error != null) {
                FFileLogger.Log("wwww error "+ www.error);
            } else {
                LoadLevelLogo();
            }
        }
    }

    /// <summary>
    /// Writes a one-time snapshot to the file log: engine version, device and GPU names, app
    /// version, paths, free memory and storage, and the performance scores. The device identifier
    /// is written as the literal text none.
    /// </summary>
    void Log()
    {
        FFileLogger.Log("unity version:" + Application.unityVersion);
        FFileLogger.Log("deviceUniqueIdentifier:none");
        FFileLogger.Log("deviceModel:" + SystemInfo.deviceModel);
        FFileLogger.Log("graphicsDeviceName:" + SystemInfo.graphicsDeviceName);
        FFileLogger.Log("LocalAppVersion:" + FGlobalConfig.LocalAppVersion());
        FFileLogger.Log("Application path:" + Application.dataPath); 
        FFileLogger.Log("persistentDataPath:" + Application.persistentDataPath);
        FFileLogger.Log("Free Memory Size:" + HWInfo.GetFreeMemory()); 
        FFileLogger.Log("Rom Avaliable Size:" + HWInfo.GetFreeRomSize()); 
        FFileLogger.Log("Check SDCard Mounted:" + HWInfo.IsSDMounted());
        FFileLogger.Log("SDCard Avaliable Size:" + HWInfo.GetFreeSDSize()); 
        FFileLogger.Log("Rank:" + Performance.defaultPerformance.getRank());
        FFileLogger.Log("CPU Score:" + Performance.defaultPerformance.cpuRank);
        FFileLogger.Log("GPU Score:" + Performance.defaultPerformance.randerRank);
        FFileLogger.Log("RAM Score:" + Performance.defaultPerformance.romRank);
        FFileLogger.Log("GPUMem Score:" + Performance.defaultPerformance.graphicsMemoryRank);
    }

    /// <summary>
    /// The bool from the popup is ignored, so any answer quits the application.
    /// </summary>
    void CALLBACK_QUIT(bool isTrue)
        {
        Application.Quit();
    }
}
