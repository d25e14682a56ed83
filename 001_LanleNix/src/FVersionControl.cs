/*
 * Drives the startup update screen. It waits in Update for GMSDK to report a CDN config state,
 * then asks FVersionManager to check the version config. Depending on the result it extracts base
 * resources, prompts about a patch or app update, starts the update automatically, or goes
 * straight to the login scene. The check callbacks store patch, hasUpdate and needBaseRes in
 * fields that the button handlers and later callbacks read, so those handlers rely on a successful
 * check having run first. FVersion parses and orders dotted version strings, and FVersionConfig
 * holds the config's patch and base-resource entries.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;


public class FVersionControl : MonoBehaviour
{

	private const float TRY_DOWNLOAD_INTERVAL_TIME = 0.5f;
	public GameObject askDownloadPanel;
	public GameObject askDownloadLable;
	public GameObject curVerLable;
	public GameObject lastVerLable;
	public GameObject downloadPanel;
	public GameObject downloadLable1;
	public GameObject downloadLable2;
	public UILabel laNormalUpdateBtn;
	public UILabel laYybSaveUpdateBtn;
	public GameObject noticeLable;
	public GameObject downloadProgress;
	public GameObject cancelButton1;
	public GameObject cancelButton2;
	public GameObject loginLoading;

	public GameObject normalUpdateBtn;
	public GameObject yybSaveUpdateBtn;

	private UISprite spDownloadProgress;
	/// <summary>
	/// Full width of the progress sprite, recorded in Awake before any progress call shrinks it;
	/// the progress handlers scale this value, e.g. 400 at 0.25 progress gives a width of 100.
	/// </summary>
	private int spDownloadProgressInitWidth;

	private UILabel laAskDownloadLable;
	private UILabel laCurVerLable;
	private UILabel laLastVerLable;
	private UILabel laDownloadLable1;
	private UILabel laDownloadLable2; 
	private UILabel laNotice;

	public GameObject msgBoxDownload;

	/// <summary>
	/// Several paths reach LoadNextScene: check failure, cancel, finished base resources, finished
	/// patch and no update. This flag makes sure the temp cleanup and the scene load run only once.
	/// </summary>
	private bool isLoadingNextScene;

	private string configUrl;

	private bool isBaseResDown;

	/// <summary>
	/// Set as soon as the CDN state becomes non-zero, so Update starts the check, or shows the
	/// failure prompt, only one time.
	/// </summary>
	private bool isCheckingUpdate;

	/// <summary>
	/// hasUpdate and needBaseRes keep the check result, because HandleBaseResDone and
	/// OnClickCancelled run later and need it again.
	/// </summary>
	private bool hasUpdate;
	private bool needBaseRes;

	/// <summary>
	/// Null until HandleGetVersionSucceeded runs; AskUpdate and the click handlers dereference it
	/// whenever an update exists.
	/// </summary>
	private FVersionConfig.Patch patch;
	private FVersionConfig.BaseResInfo baseRes;

	private bool userCanceled;

	private string baseResZipDir;
	private string baseResZipFile;

	private int baseResTask;

	//默认UI显示的时间，防止某些问题导致一直不显示
	private bool cancelYYBTimeoutCount = false;

	//是否检查版本
	public static bool NEED_CHECK_VERSION_UPDATE = true;
	
	/// <summary>
	/// Caches the label and sprite components from the inspector-assigned objects. Any of these
	/// left unassigned makes GetComponent throw here. The alternate update button stays hidden
	/// until OnGetYYBUpdateInfo decides to show it.
	/// </summary>
	void Awake()
	{
		FFileLogger.CheckInit();

		//初始化弹出框资源
		FPopMsgMgr.TryLoadRes();
		
		laAskDownloadLable = askDownloadLable.GetComponent<UILabel>();
		laCurVerLable = curVerLable.GetComponent<UILabel>();
		laLastVerLable = lastVerLable.GetComponent<UILabel>();
		laDownloadLable1 = downloadLable1.GetComponent<UILabel>();
		laDownloadLable2 = downloadLable2.GetComponent<UILabel>();
		spDownloadProgress = downloadProgress.GetComponent<UISprite>();
		spDownloadProgressInitWidth = spDownloadProgress.width;
		laNotice = noticeLable.GetComponent<UILabel>();

		if (yybSaveUpdateBtn != null)
			yybSaveUpdateBtn.SetActive(false);

		FVersionManager temp = FVersionManager.Instance;
	}

	/// <summary>
	/// With no network at all, only a quit-on-OK message is shown and the check is never reached in
	/// practice, because the CDN state is expected to stay pending or fail.
	/// </summary>
	void Start()
	{
		NetworkReachability reach = Application.internetReachability;
		if(reach == NetworkReachability.NotReachable)
		{
			FPopMsgMgr.Instance.Show(LocalizationStrings.GetLocalizeStr("NoNetWork"),
			                         POPMSG_TYPE.OK,null, new POPMSG_CALLBACK(CALLBACK_QUIT));
			return;
		}
		FPopMsgMgr.Instance.Show(0,string.Empty,null,false);
        GMSDKUtility.logLime("分包更新", "FVersionControl", "Start", false);
    }

	/// <summary>
	/// Polls the CDN state every frame. A value of 0 means not ready yet, -1 ends in a quit-only
	/// prompt, and any other value starts the version check. isCheckingUpdate is set before either
	/// branch, so neither one repeats.
	/// </summary>
	void Update()
	{
        if (!isCheckingUpdate)
        {
            if (GMSDK.Instance.cdnConfigState != 0)
            {
                GMSDKUtility.logLime("分包更新", "FVersionControl", "update开始检查更新", false);
                isCheckingUpdate = true;

                if (GMSDK.Instance.cdnConfigState == -1)//if down config failed
                {
                    GMSDKUtility.logLime("分包更新", "FVersionControl", "update cdnConfigState == -1", false);
                    FPopMsgMgr.Instance.Hide(POPMSG_TYPE.WAIT);
                    FPopMsgMgr.Instance.Show(LocalizationStrings.GetLocalizeStr("NoNetWork"), POPMSG_TYPE.OK, null, new POPMSG_CALLBACK(CALLBACK_QUIT));
                    return;
                }
                HandleGetTCLSConfig_Calsaria();
            }
        }
    }

    //Garena版本走这里，另外需要在Update()函数里面处理

    void HandleGetTCLSConfig_Calsaria()
    {
        // Clears the download panel text before the check, then passes the CDN-provided URL to
        // CheckUpdate, which reports back through exactly one of the two handlers below.
        GMSDKUtility.logLime("分包更新", "FVersionControl", "HandleGetTCLSConfig_Calsaria configURL = " + GMSDK.Instance.cdnConfig.versionConfigURL, false);
        downloadPanel.SetActive(false);
        laDownloadLable1.text = string.Empty;
        laDownloadLable2.text = string.Empty;
        configUrl = GMSDK.Instance.cdnConfig.versionConfigURL;
        FVersionManager.Instance.CheckUpdate(configUrl, HandleGetVersionFailed, HandleGetVersionSucceeded);
    }

    void OnDestroy()
	{
		if(MSDK.HasInstance())
		{
			MSDK.Instance.onGetYYBInfo = null;
		}
	}

	/// <summary>
	/// A failed config fetch does not block play: the error is logged and the game continues to the
	/// login scene without updating.
	/// </summary>
	void HandleGetVersionFailed(uint errorCode, string strErrorInfo)
	{
		FFileLogger.LogError("HandleGetVersionFailed "+errorCode.ToString()+"   "+strErrorInfo);
		LoadNextScene();
	}

	/// <summary>
	/// After storing the result, an app update is prompted at once even when base resources are
	/// also needed. Otherwise missing base resources are extracted first and HandleBaseResDone
	/// resumes the prompt. Otherwise AskUpdate runs directly, and it loads the next scene when
	/// there is no update.
	/// </summary>
	void HandleGetVersionSucceeded(bool needUpdate, bool needBaseRes, FVersionConfig.Patch patch, FVersionConfig.BaseResInfo baseRes)
	{
		GMSDKUtility.logLime("FVersionControl", "HandleGetVersionSucceeded", "needUpdate = " + needUpdate.ToString() + ", needBaseRes = " + needBaseRes.ToString(), false);

		FPopMsgMgr.Instance.Hide(POPMSG_TYPE.WAIT);
		hasUpdate = needUpdate;
		this.needBaseRes = needBaseRes;
		this.patch = patch;

		this.baseRes = baseRes;
		if(needUpdate)
		{
			laCurVerLable.text = LocalizationStrings.GetLocalizeStr("CurVersion")+FVersionManager.Instance.LocalVersion.ToString();
			laLastVerLable.text = LocalizationStrings.GetLocalizeStr("UpdateVersion")+patch.TargetVer;
		}

		if (needUpdate && patch.AppUpdate)
		{
			AskUpdate(false);
		}
		//为CG热更做准备
		else if (needBaseRes)
		{
			FVersionManager.Instance.StartExtractAB(HandleUpdateProgress, HandleBaseResDone, true);
		}
		else
		{
			AskUpdate(false);
		}
	}

	/// <summary>
	/// Every call shown passes skipAppAsk as false. Without an update this just loads the next
	/// scene.
	/// </summary>
	private void AskUpdate(bool skipAppAsk=false)
	{
		if(hasUpdate)
		{
			bool needAutoUpdate = patch.AutoUpdate;
			// WifiAutoUpdate only turns into an automatic update on a LAN connection (Wi-Fi or
			// cable), not on a carrier network.
			if(!needAutoUpdate && patch.WifiAutoUpdate)
			{
				if(Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
				{
					needAutoUpdate = true;
				}
			}

			if (needAutoUpdate)
			{
				OnClickConfirmed();
			}
			else
			{
				if(patch.AppUpdate)
				{
					if(skipAppAsk)
					{
						//直接跳装包API
						LoadNextScene();
						return;
					}

					// For this route the method returns early; the prompt is built later by
					// OnGetYYBUpdateInfo, called either by MSDK or by the 10-second timeout with
					// null.
					if(patch.UseYYBUpdate && MSDK.Instance.useYYBUpdate())
					{
						//使用应用宝更新,先获取应用宝的版本，然后判断是否使用应用宝
						MSDK.Instance.onGetYYBInfo = OnGetYYBUpdateInfo;
						MSDK.Instance.checkNeedUpdate();
						Invoke("OnGetYYBUpdateInfoTimeout", 10);
						return;
					}
					else
					{
						if(yybSaveUpdateBtn != null)
							yybSaveUpdateBtn.SetActive(false);
	
						// Google Play builds that are not switched to APK get text without a size,
						// because confirming sends them to the market instead of downloading.
						if(GMSDK.Instance.isGooglePlayVersion() && !GMSDK.Instance.changeGPToAPK)
						{
							laAskDownloadLable.text = string.Format(LocalizationStrings.GetLocalizeStr("FoundNewVersion_DownloadNow_GP"),patch.TargetVer);
						}
						else
						{
							// Size is shown in MiB (1048576 = 1024*1024), e.g. a PatchSize of
							// 5242880 shows as "5.00".
							laAskDownloadLable.text = string.Format(LocalizationStrings.GetLocalizeStr("FoundNewVersion_WithSize"),
							                                        patch.TargetVer,
							                                        (patch.PatchSize / 1048576f).ToString("F2"));
						}
					}
				}
				else
				{
					if(yybSaveUpdateBtn != null)
						yybSaveUpdateBtn.SetActive(false);
					laAskDownloadLable.text = string.Format(LocalizationStrings.GetLocalizeStr("FoundNewVersion_WithSize"),
					                                        patch.TargetVer,
					                                        (patch.PatchSize / 1048576f).ToString("F2"));
				}
				laNotice.text = patch.Notice;

				askDownloadPanel.SetActive(true);

				// Which of the two cancel buttons appears depends on Compatible. OnClickCancelled
				// itself continues to login for compatible patches and quits for incompatible
				// ones.
				if(patch.Compatible)
				{
					cancelButton1.SetActive(true);
					cancelButton2.SetActive(false);
				}
				else
				{
					cancelButton1.SetActive(false);
					cancelButton2.SetActive(true);
				}
			}
		}
		else
		{
			LoadNextScene();
		}
	}


	/// <summary>
	/// Shared progress callback for all extract, download and unzip stages. A totalSize of 0 leaves
	/// progress at 0 instead of dividing by zero. Example: 3145728 of 12582912 gives 0.25, so the
	/// label shows 25 and the size text "3.00/12.00M".
	/// </summary>
	void HandleUpdateProgress(int stage, uint nowSize, uint totalSize)
	{
		float progress = 0;
		if(totalSize != 0)
		{
			progress = nowSize/(float)totalSize;
		}

        downloadPanel.SetActive(true);
        spDownloadProgress.width = (int)(spDownloadProgressInitWidth * progress);
        if(stage == FVersionManager.Stage_FirstExtract)
        {
        	laDownloadLable1.text = string.Format(LocalizationStrings.GetLocalizeStr("PrepareForFirstEnter"),(int)(progress*100));
        	laDownloadLable2.text = string.Empty;
        }
        else if(stage == FVersionManager.Stage_DownloadPatch)
        {
        	laDownloadLable1.text = string.Format(LocalizationStrings.GetLocalizeStr("DownloadProgress"),(int)(progress*100));
        	laDownloadLable2.text = string.Format("{0}/{1}M",(nowSize / 1048576f).ToString("F2")
        	                                      ,(totalSize / 1048576f).ToString("F2"));
        }
        else if(stage == FVersionManager.Stage_ExtractPatch)
        {
        	laDownloadLable1.text = string.Format(LocalizationStrings.GetLocalizeStr("UnZipProgress"),(int)(progress*100));
        	laDownloadLable2.text = string.Empty;
        }
        else if(stage == FVersionManager.Stage_DownloadBaseRes)
        {
        	laDownloadLable1.text = string.Format(LocalizationStrings.GetLocalizeStr("RescourceLoading"),(int)(progress*100));
        	laDownloadLable2.text = string.Format("{0}/{1}M",(nowSize / 1048576f).ToString("F2")
        	                                      ,(totalSize / 1048576f).ToString("F2"));
        }
        else if(stage == FVersionManager.Stage_ExtractBaseRes)
        {
        	laDownloadLable1.text = string.Format(LocalizationStrings.GetLocalizeStr("UnZipProgress"),(int)(progress*100));
        	laDownloadLable2.text = string.Empty;
        }
    }

    void HandleBaseResDone()
    {
        // When there is both a base-resource step and a patch, the patch prompt is deferred until
        // extraction finishes.
        if (hasUpdate)
        {
            //繼續詢問是否更新 如果既有CG的補丁 又有App的更新
            AskUpdate(false);
        }
        else
        {
            LoadNextScene();
        }
    }

	/// <summary>
	/// For app updates nothing follows here, so the screen stays on the update UI after the
	/// download completes.
	/// </summary>
	void HandleUpdateDone()
	{
		if(!patch.AppUpdate)
		{
			LoadNextScene();
		}
	}

	/// <summary>
	/// The PlayerPrefs flag defaults to -1, so the movie plays on the first run and the flag is
	/// then set to 1, skipping it on every later call. CancelOnInput lets a tap end the movie.
	/// </summary>
	void PlayCG()
	{


		string videoFileName = "demo0910_H264_half.mp4";
		FFileLogger.Log("PlayCG");

		/**没有播放过CG，则播放，播放过就不再播放*/
		if(PlayerPrefs.GetInt("OBLERO_OPEN_CG_ISPLAY",-1) <= 0)
		{
            Handheld.PlayFullScreenMovie(videoFileName, Color.black,
				FullScreenMovieControlMode.CancelOnInput);
			PlayerPrefs.SetInt("OBLERO_OPEN_CG_ISPLAY", 1);
			int tempIsPlay = PlayerPrefs.GetInt("OBLERO_OPEN_CG_ISPLAY");
		}
		return;
	}

	/// <summary>
	/// Also reached from AskUpdate for automatic updates, which is why the version labels are
	/// rewritten here. Google Play builds go to the market and quit. Other builds start the update.
	/// A non-app patch also shows the checking-files text with a 1-pixel bar until the first
	/// progress callback resizes it.
	/// </summary>
	public void OnClickConfirmed()
	{
		askDownloadPanel.SetActive(false);
        

		laCurVerLable.text = LocalizationStrings.GetLocalizeStr("CurVersion")+FVersionManager.Instance.LocalVersion.ToString();
		laLastVerLable.text = LocalizationStrings.GetLocalizeStr("UpdateVersion")+patch.TargetVer;

		if(patch.AppUpdate)
		{
            if (GMSDK.Instance.isGooglePlayVersion() && !GMSDK.Instance.changeGPToAPK)
			{
				FVersionManager.Instance.JumpAppMarket();
				Application.Quit();
            }
			else
			{
                FVersionManager.Instance.StartUpdate(HandleUpdateProgress, HandleUpdateDone, true);
            }
		}
		else
		{
            FVersionManager.Instance.StartUpdate(HandleUpdateProgress, HandleUpdateDone, true);
			downloadPanel.SetActive(true);
			spDownloadProgress.width = 1;
			laDownloadLable1.text = LocalizationStrings.GetLocalizeStr("BeCheckingFile");
			laDownloadLable2.text = string.Empty;
		}
	}

	/// <summary>
	/// Only app updates are handled. When isYYBInstanlled returns 0 the update starts directly; any
	/// other value asks the user first.
	/// </summary>
	public void OnClickYYBConfirmed()
	{
		//这里指示是App的更新
		if(patch.AppUpdate)
		{
			if(MSDK.Instance.isYYBInstanlled() == 0)
			{
				MSDK.Instance.startYYBUpdate(this.HandleYYBProgress,this.HandleYYBState);
			}
			else
			{
				askDownloadPanel.SetActive(false);
				FPopMsgMgr.Instance.Show(LocalizationStrings.GetLocalizeStr("YYBNotInstalled"),
				                         POPMSG_TYPE.OK_NO,null, new POPMSG_CALLBACK(CALLBACK_YYBNotInstalled));
			}
		}
	}

	/// <summary>
	/// Confirming starts the same update as the installed case; declining reopens the ask panel
	/// that was hidden before the popup.
	/// </summary>
	void CALLBACK_YYBNotInstalled(bool confirmed)
	{
		if(confirmed)
		{
			laCurVerLable.text = string.Empty;
			laLastVerLable.text = string.Empty;
			MSDK.Instance.startYYBUpdate(this.HandleYYBProgress,this.HandleYYBState);
		}
		else
		{
			askDownloadPanel.SetActive(true);
		}
	}

	/// <summary>
	/// Incompatible patches leave no way forward except quitting. For a compatible app update,
	/// base-resource extraction is started if needed, and LoadNextScene follows immediately without
	/// waiting for HandleBaseResDone.
	/// </summary>
	public void OnClickCancelled()
	{
		askDownloadPanel.SetActive(false);
		if(patch.Compatible)
		{
			if(patch.AppUpdate)
			{
				laCurVerLable.text = string.Empty;
				laLastVerLable.text = string.Empty;
				
				if(needBaseRes)
				{
					FVersionManager.Instance.StartBaseRes(HandleUpdateProgress, HandleBaseResDone, true);
				}
				LoadNextScene();
            }
			else
			{
				LoadNextScene();
			}
		}
		else
		{
			CALLBACK_QUIT(true);
		}
	}

	/// <summary>
	/// PlayCG runs on every call, before the guard. Inside the guard, ResetCallbacks detaches this
	/// object from further manager callbacks. Only files directly in the download temp directory
	/// are deleted, not subdirectories, before Level_Login loads asynchronously.
	/// </summary>
	public void LoadNextScene()
	{
		this.PlayCG();

		downloadPanel.SetActive(false);

		if(!isLoadingNextScene)
		{
			isLoadingNextScene = true;
			
			FPopMsgMgr.Instance.Hide(POPMSG_TYPE.WAIT);
			loginLoading.gameObject.SetActive(true);
			
			FVersionManager.Instance.ResetCallbacks();
			
			baseResZipDir = FGlobalConfig.DownloadTmpDir();
			
			if (Directory.Exists(baseResZipDir))
			{
				DirectoryInfo dir = new DirectoryInfo(baseResZipDir);
				FileInfo[] files = dir.GetFiles();
				foreach(FileInfo ff in files)
				{
					ff.Delete();
				}
			}
			
			FGameRoot _jestRoot = FGameRoot.Instance;
			FFileLogger.Important("VersionControl load Level_Login async");
			Application.LoadLevelAsync("Level_Login");
		}
	}

	private void CALLBACK_QUIT(bool isTrue)
	{
		Application.Quit();
    }

    /// <summary>
    /// Fires 10 seconds after the query. OnGetYYBUpdateInfo sets the flag on its first call, so a
    /// real reply that already arrived suppresses this null fallback.
    /// </summary>
    private void OnGetYYBUpdateInfoTimeout()
    {
        if (!cancelYYBTimeoutCount)
        {
            OnGetYYBUpdateInfo(null);
        }
    }

    /// <summary>
    /// A null or non-OK info hides the extra button, and the normal prompt still appears. On
    /// success both buttons show sizes using integer MiB division, so 5767168 bytes shows as "5".
    /// </summary>
    private void OnGetYYBUpdateInfo(YYBUpdateInfo info)
    {
        cancelYYBTimeoutCount = true;
        if (info != null && info.Result == YYBStatusInfo.STATUS_OK)
        {
            //找到了更新信息，显示下载按钮
            if (yybSaveUpdateBtn != null)
            {
                laNormalUpdateBtn.fontSize = 20;
                laNormalUpdateBtn
                    .text = string.Format(LocalizationStrings.GetLocalizeStr("UpdateNow"), (patch.PatchSize / 1048576u).ToString());

                laYybSaveUpdateBtn.fontSize = 20;
                laYybSaveUpdateBtn
                    .text = string.Format(LocalizationStrings.GetLocalizeStr("UpdateNow"), (info.PathSize / 1048576).ToString());
                yybSaveUpdateBtn.SetActive(true);
            }
        }
        else
        {
            //没有找到更新信息，直接下载
            if (yybSaveUpdateBtn != null)
                yybSaveUpdateBtn.SetActive(false);
        }

        laAskDownloadLable.text = string.Format(LocalizationStrings.GetLocalizeStr("FoundNewVersion_WithSize"),
        patch.TargetVer,
        (patch.PatchSize / 1048576f).ToString("F2"));
        laNotice.text = patch.Notice;

        askDownloadPanel.SetActive(true);

        //兼容补丁提供取消按钮
        cancelButton1.SetActive(patch.Compatible);
        cancelButton2.SetActive(!patch.Compatible);
    }

    /// <summary>
    /// Scales the bar the same way as HandleUpdateProgress, with int sizes, but always shows the
    /// same fixed label.
    /// </summary>
    public void HandleYYBProgress(bool isYYB,int nowSize,int totalSize)
	{
		float progress = 0;
		if(totalSize != 0)
		{
			progress = nowSize/(float)totalSize;
		}
		
		downloadPanel.SetActive(true);
		spDownloadProgress.width = (int)(spDownloadProgressInitWidth * progress);
		//下载过程中显示的是预下载画面
		laDownloadLable1.text = LocalizationStrings.GetLocalizeStr("PrepareForYYB");
		laDownloadLable2.text = string.Empty;
	}
	
	/// <summary>
	/// On failure, OK on the popup reruns AskUpdate, which queries MSDK again for an app patch
	/// using this route. On success the prompt returns after 2 seconds. Other states are ignored.
	/// </summary>
	public void HandleYYBState(bool isYYB,int state,int errorCode)
	{
		if(state == YYBStateInfo.DownloadSDKTaskState_FAILED)
		{
			//下载失败，显示提示
			FPopMsgMgr.Instance.Show(LocalizationStrings.GetLocalizeStr("YYBAPKFailed"),
			                         POPMSG_TYPE.OK, null, new POPMSG_CALLBACK(CALLBACK_YYBFailed));
		}
		else if(state == YYBStateInfo.DownloadSDKTaskState_SUCCEED)
		{
			//只要下载成功，就显示下载按钮
			//安装同样可能是异步的
			Invoke("DelayShowUpdateTips",2);
		}

	}

	/// <summary>
	/// Hides the progress view and reopens the ask panel after a successful download.
	/// </summary>
	void DelayShowUpdateTips()
	{
		downloadPanel.SetActive(false);
		askDownloadPanel.SetActive(true);
	}

	void CALLBACK_YYBFailed(bool confirmed)
	{
		AskUpdate(false);
	}
}



public class FVersion
{
	public byte 	a;
	public byte 	b;
	public byte		c;
	public int		d;
	
	public FVersion(){}

	/// <summary>
	/// A null string gives all fields 0. Missing parts stay 0, e.g. "1.2" gives 1, 2, 0, 0, and
	/// parts beyond the fourth are ignored. byte.Parse throws FormatException on non-numeric text
	/// and OverflowException above 255.
	/// </summary>
	public static FVersion Create(string strVer)
	{
		FVersion v = new FVersion();
		if(strVer == null)
		{
			return v;
		}
		string[] strArr = strVer.Split('.');
		switch(strArr.Length)
		{
		case 0:
			return v;
		case 1:
			v.a = byte.Parse(strArr[0]);
			return v;
		case 2:
			v.a = byte.Parse(strArr[0]);
			v.b = byte.Parse(strArr[1]);
			return v;
		case 3:
			v.a = byte.Parse(strArr[0]);
			v.b = byte.Parse(strArr[1]);
			v.c = byte.Parse(strArr[2]);
			return v;
		default:
			v.a = byte.Parse(strArr[0]);
			v.b = byte.Parse(strArr[1]);
			v.c = byte.Parse(strArr[2]);
			v.d = int.Parse(strArr[3]);
			return v;
		}
	}

	public static bool Bigger(FVersion v1, FVersion v2)
	{
		return (v1.ToABC() > v2.ToABC());
	}
	
	/// <summary>
	/// Prints only the first three fields, e.g. "1.2.3".
	/// </summary>
	public override string ToString()
	{
		return a.ToString()+"."+b+"."+c;
	}

	/// <summary>
	/// Packs the three byte fields into bits 31-24, 23-16 and 15-8, leaving the low byte 0. For
	/// example, 1.2.3 gives 0x01020300 (16909056). Because each field fits in a byte, numeric order
	/// matches field-by-field order.
	/// </summary>
	public uint ToABC()
	{
		uint value = 0;
		value += ((uint)a) << 24;
		value += ((uint)b) << 16;
		value += ((uint)c) << 8;
		return value;
	}
}

public class FVersionConfig
{
	public class BaseResInfo
	{
		public string baseResName;
		public string baseResURL;
		public int baseResSize;
		public string baseResMD5;
	}
	
	public class Patch
	{
		public string TargetVer;
		public bool Compatible;
		public bool AppUpdate;
		public bool AutoUpdate;
		public bool WifiAutoUpdate;
		public string Notice;
		public bool UseYYBUpdate;//是否使用应用宝更新
		public bool NeedUnzip;
		public string PatchName;
		public string PatchUrl;
		/// <summary>
		/// Byte count; the UI divides it by 1048576 to show MiB.
		/// </summary>
		public uint PatchSize;
		public string PatchMD5;
	}

	public string MarketUrl;
	public string LatestVer;
	/// <summary>
	/// String-keyed tables of base resources and patches.
	/// </summary>
	public Dictionary<string,BaseResInfo> BaseRes;
	public Dictionary<string,Patch> Patchs;
}
