/*
 * Runs the app's version check and update flow from one Unity object that persists across scenes.
 * CheckUpdate reloads the local version and downloads a version config. HandleConfigFileResult
 * compares that config with the local versions, decides whether base resources and a patch are
 * needed, and reports the outcome through the caller's delegates. The caller then starts
 * StartExtractAB or StartBaseRes, and StartUpdate. Their progress and results come back through
 * shared handlers, which are routed by task ID. These steps share state in fields, so CheckUpdate
 * must finish before the start methods read mBaseRes or mPatch.
 */
using System;
using UnityEngine;
using LitJson;
using System.IO;

public class FVersionManager : MonoBehaviour
{
	/// <summary>
	/// These stage codes are passed as the first argument to the progress callbacks. They let the
	/// caller tell downloading from extracting, and base resources from patches.
	/// </summary>
	public static int Stage_FirstExtract = 10;	//统计用stage，表明目前状态是在解apk里的baseres
	public static int Stage_DownloadPatch = 9;
	public static int Stage_ExtractPatch = 11;
	public static int Stage_DownloadBaseRes = 1000;
	public static int Stage_ExtractBaseRes = 1001;

	/// <summary>
	/// Update pumps this dispatcher every frame, so queued events are dispatched on the main thread
	/// for as long as this object exists.
	/// </summary>
	public static EventDispatcher eventDispatcher = new EventDispatcher();
	private static FVersionManager _instance = null;

	/// <summary>
	/// Created lazily on first access: a new GameObject gets this component, and the local version
	/// is loaded at once, so LocalVersion is already set for the first caller.
	/// </summary>
	public static FVersionManager Instance {
		get {
			if (_instance == null) {
				GameObject go = new GameObject("VersionManager");
				_instance = go.AddComponent<FVersionManager>();
				_instance.LoadLocalVersion();
			}
			return _instance;
		}
	}

	/// <summary>
	/// localVersion is the effective version, which is the build or the patched version, whichever
	/// is larger; localBuildVersion is always the installed build's own version.
	/// </summary>
	private FVersion localVersion = null;
	private FVersion localBuildVersion = null;	//本地安装的app版本
	private FVersion lastestVersion = new FVersion();

	private uint verConfigTaskID = 0;

	void Awake() {
		// Keeps the manager alive across scene loads, so downloads that are still running can
		// still reach their handlers.
		GameObject.DontDestroyOnLoad(this);
	}

	// Update is called once per frame
	void Update () {
		if (eventDispatcher != null) {
			eventDispatcher.UpdateTree();
			eventDispatcher.DispatchEvent();
		}
	}

	// load local version info
	private void LoadLocalVersion() {
		// load build version
		string versionStr = FGlobalConfig.LocalAppVersion();
		FFileLogger.Log("LoadLocalVersion : " + versionStr);
		localBuildVersion = FVersion.Create(versionStr);

		//maybe new appversion update should update.
		if(System.IO.File.Exists(FGlobalConfig.VersionFile())){
			string localVerInfoContent = System.IO.File.ReadAllText (FGlobalConfig.VersionFile());
			FVersion localVer2= FVersion.Create(localVerInfoContent);

			// Keeps the larger of the recorded patch version and the build version, so a newly
			// installed build that is newer than the last applied patch is not held back by it.
			if(FVersion.Bigger(localBuildVersion, localVer2)){
				localVersion = localBuildVersion;
			}else{
				localVersion = localVer2;
			}
		}else{
			// With no version file, no patch has been recorded, so the build version is used.
			localVersion = localBuildVersion;
		}
	}

	public FVersion LocalVersion {
		get {
			return localVersion;
		}
	}

	public FVersion LocalBuildVersion {
		get {
			return localBuildVersion;
		}
	}

	public FVersion LatestVersion {
		get {
			return lastestVersion;
		}
	}

	

	public void SetLastestVer(string lastVer){
		// Overrides the latest version outside a config check; the next HandleConfigFileResult
		// replaces it again from the config.
		lastestVersion = FVersion.Create (lastVer);
	}

	// 跳转谷歌市场
	public void JumpAppMarket()
	{
		// Does nothing unless HandleConfigFileResult has loaded a config that contains a market
		// URL.
		if(mConfigData!=null && !string.IsNullOrEmpty(mConfigData.MarketUrl))
			Application.OpenURL(mConfigData.MarketUrl);
		else
		{
		}
	}

	/// <summary>
	/// Clears all six delegates, so callers from an earlier screen are no longer invoked.
	/// </summary>
	public void ResetCallbacks(){
		checkFailedCallBack = null;
		checkSucceededCallBack = null;
		baseResProgressCallBack = null;
		baseResDoneCallBack = null;
		updateProgressCallBack = null;
		updateDoneCallBack = null;
	}

	/// <summary>
	/// Starts an asynchronous check. The config is saved as VersionConfig.json in
	/// persistentDataPath, and HandleConfigFileResult finishes the work. It calls at most one of
	/// the two delegates, or shows a quit popup when the build is too old to patch.
	/// </summary>
	public void CheckUpdate(string configUrl, CheckVersionFailedDelegate checkFailedCallBack = null, CheckVersionSucceededDelegate checkSucceededCallBack = null)
	{
		this.checkFailedCallBack = checkFailedCallBack;
		this.checkSucceededCallBack = checkSucceededCallBack;

		// The local version is reloaded before the request, so a patch written to the version file
		// since the last check is compared against the new config.
		this.recievedFailMsg = false;

		// reload local version
		LoadLocalVersion ();

		// 请求config file
		verConfigTaskID = FDownloadMgr.Instance.Download(configUrl, false, Application.persistentDataPath + "/VersionConfig.json", null, HandleConfigFileResult);
	}

	//比较version config中的默认版本跟本地版本号
	protected bool hasUpdate = false;

	protected bool recievedFailMsg = false;

	public CheckVersionFailedDelegate checkFailedCallBack = null;
	public CheckVersionSucceededDelegate checkSucceededCallBack = null;

	public UpdateProgressDelegate baseResProgressCallBack = null;
	public UpdateDoneDelegate baseResDoneCallBack = null;
	public UpdateProgressDelegate updateProgressCallBack = null;
	public UpdateDoneDelegate updateDoneCallBack = null;

	/// <summary>
	/// Error codes passed to checkFailedCallBack are 1001 when the download failed, 1002 when it
	/// reported success but the file is missing, and 1003 when the JSON has no Patchs table.
	/// Returns false for 1002, 1003 and when no patch entry matches; otherwise it returns true.
	/// </summary>
	private bool HandleConfigFileResult(uint taskid, FDownloadMgr.Stage stage, bool successed, int errorCode, string errorMsg)
	{
		if (successed) {

			// load config file and parse json
			if (!System.IO.File.Exists(Application.persistentDataPath + "/VersionConfig.json")) {
				if (checkFailedCallBack != null) {
					checkFailedCallBack(1002, LocalizationStrings.GetLocalizeStr("CheckUpdateFailed_ConnError"));
				}
				return false;
			}
			string json = System.IO.File.ReadAllText(Application.persistentDataPath + "/VersionConfig.json");
			// mConfigData is replaced on every check and is also read by JumpAppMarket.
			mConfigData = JsonMapper.ToObject<FVersionConfig>(json);

			if (mConfigData == null || mConfigData.Patchs == null) {
				if (checkFailedCallBack != null) {
					checkFailedCallBack (1003, LocalizationStrings.GetLocalizeStr("CheckUpdateFailed_VersionConfigError"));
				}
				return false;
			}

			//local ver info
			string localVerString = localVersion.ToString();
			string baseResVerString = localBuildVersion.ToString();

			// dump data
			lastestVersion = FVersion.Create(mConfigData.LatestVer);

			//check if this version contain baseRes
			//find script data by curentver
			mBaseRes = null;
			// mBaseRes stays null when the config has no base-resource entry for this build.
			if(mConfigData.BaseRes!=null && mConfigData.BaseRes.ContainsKey(baseResVerString)){
				mBaseRes = mConfigData.BaseRes[baseResVerString];
			}

			//init some state variable.
			needBaseRes = true;

			if (PlayerPrefs.GetInt ("OBLERO_BASE_RES_VERSION", -1) == localBuildVersion.d || System.IO.File.Exists (Application.persistentDataPath + "/TestJumpBaseResDown") || mBaseRes == null) {
				needBaseRes = false;
			}

			// The PlayerPrefs entry holds the build's d component, recorded after a finished
			// base-resource extraction. A match, or the TestJumpBaseResDown marker file, skips
			// base resources.
			if(PlayerPrefs.GetInt ("OBLERO_BASE_RES_VERSION", -1) == localBuildVersion.d || System.IO.File.Exists (Application.persistentDataPath + "/TestJumpBaseResDown")){
				GMSDKUtility.logLime("FVersionManager", "HandleConfigFileResult", "不需要第一次解压AB", false);
				this.needBaseRes = false;
			}else{
				// Otherwise the download directory is created, or emptied of all its files and
				// subdirectories, so extraction writes into an empty folder.
				needBaseRes = true;

				GMSDKUtility.logLime("FVersionManager", "HandleConfigFileResult", "需要第一次解压AB", false);
				// 确立解apk的savepath存在并且为空
				if(!System.IO.Directory.Exists(FGlobalConfig.DownloadDir()))
				{
					System.IO.Directory.CreateDirectory(FGlobalConfig.DownloadDir());
					GMSDKUtility.logLime("FVersionManager", "HandleConfigFileResult", "Download目录不存在，创建", false);
				}else
				{
					GMSDKUtility.logLime("FVersionManager", "HandleConfigFileResult", "Download目录存在，删除所有文件和目录", false);
					System.IO.DirectoryInfo dir = new System.IO.DirectoryInfo(FGlobalConfig.DownloadDir());
					foreach (System.IO.FileInfo fi in dir.GetFiles())
					{
						fi.Delete();
					}
					foreach (System.IO.DirectoryInfo di in dir.GetDirectories())
					{
						di.Delete(true);
					}
				}
			}



			//check if this version contain patch
			mPatch = null;

			// A patch entry keyed by the local version string means an update may exist. Without
			// one, a newer LatestVer means the build is too old to patch, so the app shows a popup
			// whose button quits it instead of calling either delegate.
			if(mConfigData.Patchs != null && mConfigData.Patchs.ContainsKey(localVerString)){
				mPatch = mConfigData.Patchs[localVerString];
			}else{

				//local version is default. but latest not default. should go google play mark
				if(FVersion.Bigger(lastestVersion, localVersion)){
					FPopMsgMgr.Instance.Hide(POPMSG_TYPE.WAIT);
					FPopMsgMgr.Instance.Show (LocalizationStrings.GetLocalizeStr("OldVersion_GoGooglePlay"), POPMSG_TYPE.OK, null, CALLBACK_QUIT, null, null, 0, false,null,null);
					return false;
				}else{
					if (checkSucceededCallBack != null) {
						checkSucceededCallBack(false, needBaseRes, mPatch, mBaseRes);
					}
					return false;
				}
			}

			//真正有热更
			hasUpdate = FVersion.Bigger(FVersion.Create(mPatch.TargetVer), localVersion);

			// hasUpdate is true only when the patch's TargetVer is bigger than the local version,
			// so an entry that points at the current version reports no update.
			if (checkSucceededCallBack != null) {
				checkSucceededCallBack(hasUpdate, needBaseRes, mPatch, mBaseRes);
			}

		} else {
			FFileLogger.LogError("HandleConfigFileDownloadResult result:false msg:" + errorMsg);
			if (checkFailedCallBack != null) {
				checkFailedCallBack(1001, LocalizationStrings.GetLocalizeStr("CheckUpdateFailed_CheckClientNet"));
			}
		}

		return true;
	}



	private string localDownApkPath;
	private FVersionConfig mConfigData = null;

	private FVersionConfig.BaseResInfo mBaseRes = null;
	// 当前补丁信息
	private FVersionConfig.Patch mPatch = null;
	// 是否需要basres
	private bool needBaseRes = true;
	// 第一次获取basres的taskid
	private uint baseResTaskID = 0;
	// 更新任务ID
	private uint verPatchTaskID = 0;

	private string beginDownDateTime = "";
	private float beginDownTime = 0;

	/// <summary>
	/// Unpacks base resources from common.zip in streamingAssets instead of downloading them. The
	/// file is read with WWW, and the bytes are wrapped in a MemoryStream for FDownloadMgr.Unzip.
	/// Results arrive in HandleExtractionProgress and HandleExtractionResult.
	/// </summary>
	public void StartExtractAB (UpdateProgressDelegate updateProgressCallBack, UpdateDoneDelegate baseResDoneCallBack, bool breakpointResume=true)
	{
		this.baseResProgressCallBack = updateProgressCallBack;
		this.baseResDoneCallBack = baseResDoneCallBack;

		string newsavePath = string.Empty;
		string extractPath = FGlobalConfig.DownloadDir();

		// Android 用jar包解压缩
		newsavePath = "apk://" + Application.dataPath + "?assets/common.zip";

		string filepath2 = Path.Combine(Application.streamingAssetsPath,"common.zip");
		GMSDKUtility.logLime("FVersionManager", "StartExtractAB", "Android下 利用WWW转成stream filepath2 = " + filepath2, false);
		WWW download= new WWW(filepath2);
		// Spins without yielding, so the calling frame waits until the whole archive is in memory.
		while (!download.isDone) {
		}

		Stream s = new MemoryStream(download.bytes);

		extractABTaskID = FDownloadMgr.Instance.Unzip(s, extractPath ,HandleExtractionProgress, HandleExtractionResult);
	}

	private void HandleExtractionProgress(uint taskid, FDownloadMgr.Stage stage, uint doneSize, uint totalSize){
		// Reports every stage as Stage_ExtractBaseRes; baseResProgressCallBack must already be
		// set, which StartExtractAB does.
		baseResProgressCallBack(Stage_ExtractBaseRes, doneSize, totalSize);
	}

	/// <summary>
	/// Mirrors the base-resource branch of HandlePatchResult. After a successful unzip, the build's
	/// d component is stored under OBLERO_BASE_RES_VERSION, so the next config check skips this
	/// step. A download failure offers a retry through StartBaseRes; an unzip failure only offers
	/// to quit.
	/// </summary>
	private bool HandleExtractionResult(uint taskid, FDownloadMgr.Stage stage, bool successed, int errorCode, string errorMsg){

		if(stage==FDownloadMgr.Stage.Downloading){
			if (!successed) {
				FFileLogger.LogError("HandlePatchResult down error: " + errorMsg);
				FPopMsgMgr.Instance.Hide(POPMSG_TYPE.WAIT);
				FPopMsgMgr.Instance.Show (LocalizationStrings.GetLocalizeStr("DownloadFileFailed"), POPMSG_TYPE.OK_NO, null, CALLBACK_ReDownloadBaseRes, LocalizationStrings.GetLocalizeStr("RetryDownload"), LocalizationStrings.GetLocalizeStr("QuitGame"));
				return false;
			}
		}else{
			if (successed) {
				this.needBaseRes = false;
				PlayerPrefs.SetInt("OBLERO_BASE_RES_VERSION", localBuildVersion.d);
				GMSDK.Instance.sendAppsFlyerRichEvent("extra download completion", "extra download completion", "1");
				if (baseResDoneCallBack != null) {
					baseResDoneCallBack();
				}
			}else{
				FFileLogger.LogError("HandleExtractionResult unzip error: " + errorMsg);
				FPopMsgMgr.Instance.Hide(POPMSG_TYPE.WAIT);
				FPopMsgMgr.Instance.Show (LocalizationStrings.GetLocalizeStr("UpZipFailed"), POPMSG_TYPE.OK, null, CALLBACK_QUIT, null, null, 0, false,null,null);
			}
		}

		return true;
	}

	/// <summary>
	/// Requires mBaseRes from an earlier CheckUpdate. Downloads to the download directory with
	/// unzip requested and the MD5 from the config. Progress and results arrive in
	/// HandlePatchProgress and HandlePatchResult, matched through baseResTaskID.
	/// </summary>
	public void StartBaseRes (UpdateProgressDelegate updateProgressCallBack, UpdateDoneDelegate baseResDoneCallBack, bool breakpointResume=true)
	{
		this.baseResProgressCallBack = updateProgressCallBack;
		this.baseResDoneCallBack = baseResDoneCallBack;

		//get baseres
		//zip file will unzip auto.
		baseResTaskID = FDownloadMgr.Instance.Download(mBaseRes.baseResURL, true, FGlobalConfig.DownloadDir(),
			HandlePatchProgress, HandlePatchResult,breakpointResume,mBaseRes.baseResMD5);

	}


	// 开始执行更新
	public void StartUpdate (UpdateProgressDelegate updateProgressCallBack, UpdateDoneDelegate updateDoneCallBack, bool breakpointResume=true)
	{
		this.updateProgressCallBack = updateProgressCallBack;
		this.updateDoneCallBack = updateDoneCallBack;
		// 如果需要安装，这里的目标目录是download目录，后续再和download目录内的做对比
		// 如果不需要安装，这里的目标目录是persistent目录，patch zip内的目录是PersistantDataPath下目录格式
		string fileSavePath = null;
		// Patches that need unzipping go to the download directory; any other patch is saved as
		// one file named PatchName in the temp directory.
		if (mPatch.NeedUnzip) {
			fileSavePath = FGlobalConfig.DownloadDir();
		} else {
			fileSavePath = FGlobalConfig.DownloadTmpDir() + "/" + mPatch.PatchName;
		}

		// For an app update, the downloaded file is the package that HandleUpdateDone later passes
		// to InstallApk.
		if (mPatch.AppUpdate) {
			localDownApkPath = fileSavePath;
		}

		// The start time is kept both as text and as realtime seconds; the download beacon in
		// HandlePatchResult uses both.
		beginDownDateTime = String.Format ("{0:yyyy-MM-dd HH:mm:ss}", DateTime.Now);
		beginDownTime = Time.realtimeSinceStartup;
		verPatchTaskID = FDownloadMgr.Instance.Download(mPatch.PatchUrl, mPatch.NeedUnzip, fileSavePath,
			HandlePatchProgress, HandlePatchResult,breakpointResume,mPatch.PatchMD5);
	}

	/// <summary>
	/// Shared by the base-resource and patch downloads: the task ID picks the callback and the
	/// stage picks the stage code. IDs that match neither task are ignored.
	/// </summary>
	private void HandlePatchProgress(uint taskid, FDownloadMgr.Stage stage, uint doneSize, uint totalSize)
	{
		//这次是基础资源的
		if(taskid==baseResTaskID){
			if (stage == FDownloadMgr.Stage.Downloading) {
				baseResProgressCallBack(Stage_DownloadBaseRes, doneSize, totalSize);
			} else{
				baseResProgressCallBack(Stage_ExtractBaseRes, doneSize, totalSize);
			}
		}else if(taskid==verPatchTaskID){
			if (stage == FDownloadMgr.Stage.Downloading) {
				updateProgressCallBack(Stage_DownloadPatch, doneSize, totalSize);
			} else{
				updateProgressCallBack(Stage_ExtractPatch, doneSize, totalSize);
			}

		}
	}

	// 补丁下载结果
	private bool HandlePatchResult(uint taskid, FDownloadMgr.Stage stage, bool successed, int errorCode, string errorMsg)
	{
		// For base resources, a download failure offers a retry without breakpoint resume. A
		// successful unzip records the build in PlayerPrefs and calls baseResDoneCallBack.
		if(taskid==baseResTaskID){
			if(stage == FDownloadMgr.Stage.Downloading){
				if (!successed) {
					FFileLogger.LogError("HandlePatchResult down error: " + errorMsg);
					FPopMsgMgr.Instance.Hide(POPMSG_TYPE.WAIT);
					FPopMsgMgr.Instance.Show (LocalizationStrings.GetLocalizeStr("DownloadFileFailed"), POPMSG_TYPE.OK_NO, null, CALLBACK_ReDownloadBaseRes, LocalizationStrings.GetLocalizeStr("RetryDownload"), LocalizationStrings.GetLocalizeStr("QuitGame"));
					return false;
				}
			}else{
				if (successed) {
					this.needBaseRes = false;
					PlayerPrefs.SetInt("OBLERO_BASE_RES_VERSION", localBuildVersion.d);
					GMSDK.Instance.sendAppsFlyerRichEvent("extra download completion", "extra download completion", "1");
					if (baseResDoneCallBack != null) {
						baseResDoneCallBack();
					}
				}else{
					FFileLogger.LogError("HandlePatchResult unzip error: " + errorMsg);
					FPopMsgMgr.Instance.Hide(POPMSG_TYPE.WAIT);
					FPopMsgMgr.Instance.Show (LocalizationStrings.GetLocalizeStr("UpZipFailed"), POPMSG_TYPE.OK, null, CALLBACK_QUIT, null, null, 0, false,null,null);
				}
			}

		}else if(taskid==verPatchTaskID){
			if(stage == FDownloadMgr.Stage.Downloading){
				// The beacon report is wrapped, so any exception it throws is only logged and does
				// not stop the result handling below.
				try{
					string desc = errorMsg;
					// Messages longer than 50 characters are cut to 50 and have their newlines
					// replaced by spaces.
					if (errorMsg != null && desc.Length > 50) {
						desc = desc.Substring (0, 50).Replace ('\n', ' ');
					}
					// Duration is sent in milliseconds, so 2.5 s elapsed gives 2500. Size is sent
					// as PatchSize minus FHttpDownloader.breakPointStartIndex.
					FGlobalMiscData.Instance.BeaconUploadDownload(beginDownDateTime, localVersion.ToString(), mPatch.TargetVer,
						successed ? 0 : 1, errorCode, desc, (int)((Time.realtimeSinceStartup - beginDownTime)*1000), mPatch.PatchSize-FHttpDownloader.breakPointStartIndex, mPatch.PatchUrl);
				}catch(Exception e) {
					FFileLogger.Log(e.ToString());
				}
				// A download that needs no unzip is finished here. One that does returns true and
				// completes in the extraction branch below.
				if (successed) {
					//unzip不等于extract
					if(!mPatch.NeedUnzip){
						HandleUpdateDone();
					}
					return mPatch.NeedUnzip;
				} else {
					FFileLogger.LogError("HandlePatchResult down error: " + errorMsg);
					FPopMsgMgr.Instance.Hide(POPMSG_TYPE.WAIT);
					FPopMsgMgr.Instance.Show (LocalizationStrings.GetLocalizeStr("DownloadFileFailed"), POPMSG_TYPE.OK_NO, null, CALLBACK_ReDownloadPatch, LocalizationStrings.GetLocalizeStr("RetryDownload"), LocalizationStrings.GetLocalizeStr("QuitGame"));
					return false;
				}
			}else{
				if (successed) {
					HandleUpdateDone();
				} else {
					FFileLogger.LogError("HandlePatchResult unzip error: " + errorMsg);
					FPopMsgMgr.Instance.Hide(POPMSG_TYPE.WAIT);
					FPopMsgMgr.Instance.Show (LocalizationStrings.GetLocalizeStr("UpZipFailed"), POPMSG_TYPE.OK, null, CALLBACK_QUIT, null, null, 0, false,null,null);
				}
			}
		}


		return true;
	}

	/// <summary>
	/// On confirmation, restarts the base-resource download with breakpointResume false; declining
	/// quits the app.
	/// </summary>
	void CALLBACK_ReDownloadBaseRes(bool confirmed)
	{
		if (confirmed) {
			StartBaseRes(baseResProgressCallBack, baseResDoneCallBack, false);
		} else {
			Application.Quit();
		}
	}

	/// <summary>
	/// On confirmation, restarts the patch download with breakpointResume false; declining quits
	/// the app.
	/// </summary>
	void CALLBACK_ReDownloadPatch(bool confirmed)
	{
		if (confirmed) {
			StartUpdate (updateProgressCallBack, updateDoneCallBack, false);
		} else {
			Application.Quit ();
		}
	}


	private uint extractABTaskID = 0;


	/// <summary>
	/// For an app update, the downloaded package is installed. Otherwise the patch's TargetVer
	/// becomes the local version and is written to the version file, which LoadLocalVersion reads
	/// on the next check.
	/// </summary>
	private void HandleUpdateDone()
	{
		if (mPatch.AppUpdate) {
			// app升级的话，直接启动下载的安装包安装
			InstallApk (localDownApkPath);
		} else {
			//等于patchpatch版本是最终有效的
			localVersion = FVersion.Create(mPatch.TargetVer);
			//生成localversion文件
			System.IO.File.WriteAllText (FGlobalConfig.VersionFile(), localVersion.ToString ());

			if (updateDoneCallBack != null) {
				this.updateDoneCallBack ();
			}
		}
	}

	//return 0 means apk goes well.
	private int InstallApk(string path)
	{
		// Passes the path to the current activity's Java installAPK method and returns its result.
		// It returns -1 when there is no activity, or when the file is missing, in which case a
		// popup that quits the app is shown.
		if (File.Exists (path)) {
			AndroidJavaObject activity = FAndroidUtil.GetCurrentActivity ();
			if (activity == null) {
				FFileLogger.LogError ("InstallApk m_jo is null");
				return -1;
			}
			return activity.Call<int> ("installAPK", path);
		} else {
			FPopMsgMgr.Instance.Show (LocalizationStrings.GetLocalizeStr("PackageNotExist"), POPMSG_TYPE.OK, LocalizationStrings.GetLocalizeStr("Error"), CALLBACK_QUIT, null, null, 0, false,null,null);
			return -1;
		}
	}

	//退出button的时间处理
	private void CALLBACK_QUIT(bool isTrue)
	{
		Application.Quit();
	}


	//跳转谷歌商店的处理
	private void CALLBACK_JUMP(bool isTrue)
	{
		// Opens the store page if one is configured, then quits either way.
		JumpAppMarket();
		Application.Quit();
	}
}
