/*
 * Runs the IIPS version check and first-time resource extraction, and passes the server's custom
 * version info back through delegates. Run resets the global update flags, subscribes to version
 * events and starts a coroutine. The coroutine loads IIPSConfig.json from streaming assets, fills
 * in its placeholders, creates the version manager, then loops until the flags show success or an
 * error. Update polls the manager every frame. OnFireEvent forwards custom info, first-extract
 * progress and failures to the handlers given to Run. OnDestroy unsubscribes and releases the
 * manager.
 */
using System;
using System.Collections;
using System.IO;
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using IIPSMobile;

/// <summary>
/// Filled by LitJson from the custom version string, so JSON keys must match these field names.
/// </summary>
public class TCLSVerCustom
{
	public string configUrlNew;
	public string lastestVer;
	public string appleReview;

}

public class TCLSVersion : MonoBehaviour, IEventListener 
{
    private IIPSMobile.IIPSMobileVersionMgrInterface iipsVerMgr = null;
	private TCLSVerCustom versionCustom = null;
    private IIPSMobile.IIPSMobileVersion factory = new IIPSMobile.IIPSMobileVersion();
    private IIPSMobile.IIPSMobileVersionCallBackInterface myCallbackImp = new VersionUpdateCallBack();
	private TCLSVersion.HandleExtractProgress handleProgress = null;
	private TCLSVersion.HandleGetConfig handleGetConfig = null;

	public delegate void HandleExtractProgress(int stage, uint nowSize, uint totalSize);
	/// <summary>
	/// success is false for any version error; on success reviewVer and configUrl come from
	/// appleReview and configUrlNew.
	/// </summary>
	public delegate void HandleGetConfig(bool success, string reviewVer, string configUrl);
	public void Run(HandleExtractProgress handleProgress, HandleGetConfig handleGetConfig)
    {
        GlobalVariables.ResetState();
		this.handleProgress = handleProgress;
		this.handleGetConfig = handleGetConfig;

        AttachEvent();

        StartCoroutine(this.InitIIPSAndUpdate());
    }

    private IEnumerator InitIIPSAndUpdate()
    {
        //======= 加载Config ====== 
        WWW www = new WWW(Application.streamingAssetsPath + "/IIPSConfig.json");
        yield return www;

        if (!string.IsNullOrEmpty(www.error))
        {
            FFileLogger.LogError("FVersionUpdater www load json error: " + www.error);
            FVersionManager.eventDispatcher.FireAsynchorEvent(DownloadEventDefs.Version_Error, 0, LocalizationStrings.GetLocalizeStr("FileAnalyzeFailed"));
			yield return false;
        }
        
        string config = www.text;

        // When a first extraction is due, the {$IFS_FIRST_EXTRACT_NODE} placeholder takes the text
        // of IIPSConfig_FirstExtract.json; otherwise it is replaced with an empty string.
        if (NeedFirstExtract())
        {
            WWW wwwFirstExtract = new WWW(Application.streamingAssetsPath + "/IIPSConfig_FirstExtract.json");
            yield return wwwFirstExtract;
            
            if (!string.IsNullOrEmpty(wwwFirstExtract.error))
            {
                FFileLogger.LogError("FVersionUpdater wwwFirstExtract load json error: " + wwwFirstExtract.error);
                FVersionManager.eventDispatcher.FireAsynchorEvent(DownloadEventDefs.Version_Error, 0, LocalizationStrings.GetLocalizeStr("FirstFileAnalyzeFailed"));
        		yield return false;
            }

            config = config.Replace("{$IFS_FIRST_EXTRACT_NODE}", wwwFirstExtract.text);
        }
        else
        {
            config = config.Replace("{$IFS_FIRST_EXTRACT_NODE}", string.Empty);
        }
        
		config = config.Replace("{$VER_SVR_URL}", TCLSConfig.VerSvr);
        config = config.Replace("{$VER_SERVICEID}", TCLSConfig.VerSvrID.ToString());
        config = config.Replace("{$APP_PATH}", "apk://" + Application.dataPath + "?assets/common.ifs");
		
		// Both download folders are created if missing before their paths go into the config as
		// the extract and save locations.
		string download_dir = FGlobalConfig.DownloadDir();
        string download_ifs_dir = FGlobalConfig.DownloadDir() + "/IFS";
        if (!Directory.Exists(download_dir))
        {
            Directory.CreateDirectory(download_dir);
        }
        config = config.Replace("{$IFS_EXTRACT_PATH}", download_dir);

        if (!Directory.Exists(download_ifs_dir))
        {
            Directory.CreateDirectory(download_ifs_dir);
        }
		config = config.Replace("{$IFS_SAVE_PATH}", download_ifs_dir);

        FDebug.Log("FVersionUpdater.Init: " + config);

        // A null manager is reported as a Version_Error event; otherwise the app update check
        // starts.
        iipsVerMgr = factory.CreateVersionMgr(myCallbackImp, config);
        if (iipsVerMgr == null)
        {
			FFileLogger.LogError("Init IIPSMobileVersionMgr failed!");
			FVersionManager.eventDispatcher.FireAsynchorEvent(DownloadEventDefs.Version_Error, 0, LocalizationStrings.GetLocalizeStr("VersionDownloadError"));
		}
        else
        {
            iipsVerMgr.MgrCheckAppUpdate();
	    }
	    
        //======= 开始更新 ======
        yield return StartUpdate();
	}
	
    public bool NeedFirstExtract()
    {
        if (AutoBuildConfig.AUTO_BUILD_MODE_EXTRACT)
        {
            // The stored value defaults to -1, so on a first launch any non-negative build number
            // counts as not yet extracted.
            int extractedVer = PlayerPrefs.GetInt("OBLERO_EXTRACTED_VER", -1);

            FFileLogger.Log("[NeedFirstExtract] firstExtracted:" + extractedVer + ", localBuildCode:" + FVersionManager.Instance.LocalVersion.d);

            if (extractedVer < FVersionManager.Instance.LocalVersion.d)
            {
                // Even then, extraction is needed only if the local version is not bigger than the
                // build version; Version_Done later stores LocalBuildVersion.d under the same key.
                return !FVersion.Bigger(FVersionManager.Instance.LocalVersion, FVersionManager.Instance.LocalBuildVersion);
            }
            else
            {
                return false;
            }
        }
        else
        {
            FFileLogger.Log("[NeedFirstExtract] AutoBuildConfig.AUTO_BUILD_MODE_EXTRACT == false");
        }

        return false;
    }

    private IEnumerator StartUpdate()
    {
        FFileLogger.Log("FVersionUpdater.StartUpdate");

        // Each frame, a set bGetVersion flag is cleared and the manager moved to its next stage;
        // the loop ends on bSuccess or when uErr becomes non-zero.
        while (GlobalVariables.uErr == 0)
        {
            if (GlobalVariables.bGetVersion)
            {
                GlobalVariables.bGetVersion = false;
                iipsVerMgr.MgrSetNextStage(true);
            }

            if (GlobalVariables.bSuccess)
            {
                break;
            }

            yield return null;
        }
    }

    private void Update()
	{
        if (iipsVerMgr != null)
        {
            iipsVerMgr.MgrPoll();
        }
	}

    private void OnDestroy()
	{
        // Listeners are detached first, then the manager is shut down and the factory deleted;
        // both fields are nulled so Update stops polling.
        DetachEvent();

        if (iipsVerMgr != null)
        {
            iipsVerMgr.MgrUnitVersionManager();
            factory.DeleteVersionMgr();
            iipsVerMgr = null;
            factory = null;
        }
	}
		
    public bool OnFireEvent(uint key, object param1, object param2)
    {
        switch (key)
        {
			case DownloadEventDefs.Version_CustomStr:	//获取拿取自定义版本信息
            {
                // A payload that is not a string becomes null and is only logged; the config
                // handler is called only if parsing produced an object.
                string customStr = param1 as string;
				if(customStr != null)
				{
					ParseCustomInfos(customStr);

					if (handleGetConfig != null && versionCustom != null)
						handleGetConfig(true, versionCustom.appleReview, versionCustom.configUrlNew);
				}
				else
				{
					FFileLogger.LogError("TCLSVersion Version CustomStr is null");
				}
                break;
            }
            case DownloadEventDefs.Version_Done:
            {
                PlayerPrefs.SetInt("OBLERO_EXTRACTED_VER", FVersionManager.Instance.LocalBuildVersion.d);
                break;
            }
            case DownloadEventDefs.Version_Progress:    // << v:进度消息
            {
                VersionUpdateCallBack.ProgressInfo info = (VersionUpdateCallBack.ProgressInfo)param1;
                if (handleProgress != null)
				{
					// Only stage 10 progress is passed on, reported as the first-extract stage.
					if (info.stage == 10)
						handleProgress(FVersionManager.Stage_FirstExtract, (uint)info.nowSize, (uint)info.totalSize);
				}
                break;
            }
            case DownloadEventDefs.Version_Error:
            {
                uint errCode = (uint)param1;
                switch (errCode)
                {
                    case 289407004:    // 空间不足
                        // The wait popup is hidden and a message shown whose OK quits the app;
                        // 154140677 and every other code report failure to the config handler.
                        FPopMsgMgr.Instance.Hide(POPMSG_TYPE.WAIT);
                        FPopMsgMgr.Instance.Show(LocalizationStrings.GetLocalizeStr("LackOfStorage2"), POPMSG_TYPE.OK, null, new POPMSG_CALLBACK(CALLBACK_QUIT), null, null);
                        break;					
					case 154140677:
						if (handleGetConfig != null)
							handleGetConfig(false, null, null);
						break;
                    default:
                        if (handleGetConfig != null)
                            handleGetConfig(false, null, null);
                        break;
                }				
                break;
            }
        }
        // Returns true for every key, handled or not.
        return true;
    }
		
	private void ParseCustomInfos(string customStr)
	{
		if(!string.IsNullOrEmpty(customStr))
		{
			FFileLogger.Log("ParseCustomInfos" + customStr);
			// Empty strings are skipped, leaving any earlier versionCustom in place.
			versionCustom = JsonMapper.ToObject<TCLSVerCustom>(customStr);
			if(versionCustom == null)
				FFileLogger.Log("ParseCustomInfos failed!");
		}
	}
	
    public int GetListenerPriority(uint eventKey)
    {
        // Every event key gets the same priority 0.
        return 0;
    }
    
    public void AttachEvent()
    {
        // Run calls this before starting the coroutine, so the listeners are in place before the
        // manager is created.
        FVersionManager.eventDispatcher.AttachListenerNext(this, DownloadEventDefs.Version_CustomStr);
        FVersionManager.eventDispatcher.AttachListenerNext(this, DownloadEventDefs.Version_Done);
        FVersionManager.eventDispatcher.AttachListenerNext(this, DownloadEventDefs.Version_Progress);
        FVersionManager.eventDispatcher.AttachListenerNext(this, DownloadEventDefs.Version_Error);  
    }
    
    public void DetachEvent()
    {
        FVersionManager.eventDispatcher.DetachListenerNow(this, DownloadEventDefs.Version_CustomStr);
        FVersionManager.eventDispatcher.DetachListenerNow(this, DownloadEventDefs.Version_Done);
        FVersionManager.eventDispatcher.DetachListenerNow(this, DownloadEventDefs.Version_Progress);
        FVersionManager.eventDispatcher.DetachListenerNow(this, DownloadEventDefs.Version_Error);
    }
    
    void CALLBACK_QUIT(bool isTrue)
    {
        // The button result is ignored; callbacks are reset before quitting.
        FVersionManager.Instance.ResetCallbacks();
        Application.Quit();
    }
}
