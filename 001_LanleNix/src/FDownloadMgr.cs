/*
 * Runs file downloads and zip extraction as tasks that a persistent Unity object drives from its
 * Update. Download queues a task marked Start. On the next Update, the task either skips the
 * transfer because the target already has the expected MD5, or starts an FHttpDownloader.
 * Downloader and unzipper callbacks carry the task ID in their mark; they are matched back to the
 * task and forwarded to the caller's handlers with a Stage, and a successful download may then be
 * unzipped. Finished or cancelled tasks are only marked Remove and are dropped by a later Update,
 * which lets callbacks run safely inside the Update loop.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.IO;

public class FDownloadMgr : MonoBehaviour
{
    public delegate void HandleProgress(uint taskID, Stage stage, uint doneSize, uint totalSize);
    public delegate bool HandleFinish(uint taskID, Stage stage, bool successed, int errorCode, string errorMsg);
    /// <summary>
    /// Error codes passed to the finish handlers, where 0 means success; FHttpDownloader reports
    /// with the same values.
    /// </summary>
    static public int Error_Unknown = 1;
    static public int Error_HttpExp = 2;
    static public int Error_IO = 3;
    static public int Error_Size = 4;
    static public int Error_MD5 = 5;
    static public int Error_Success = 0;

    static FDownloadMgr _instance;
    /// <summary>
    /// Lazily creates a GameObject that carries this component, so the first access has to come
    /// from Unity's main thread; Awake then keeps the object across scene loads.
    /// </summary>
    static public FDownloadMgr Instance
    {
        get
        {
            if(_instance == null){
                GameObject inst = new GameObject("DownloadMgr");
                _instance = inst.AddComponent<FDownloadMgr>();
                _instance.InstanceInit();
            }
            return _instance;
        }
    }  
    public void InstanceInit()
    {

    }

    /// <summary>
    /// One task. It has a downloader or an unzipper running, never both at once, and the caller's
    /// finish handler decides whether a finished download is unzipped.
    /// </summary>
    class Item
    {
        public uint taskID;
        public bool needUnzip;
        public FHttpDownloader downloader;
        public FUnzipUtil unzipper;
        public HandleProgress progressHandler;
        public HandleFinish finishHandler;
        public string downFile;
        public string unzipPath;
        public bool needCheckMD5;
        public string expectedMD5;
		public PendingState pending;
    }
	/// <summary>
	/// None means the task is running normally. Start means Update has yet to launch the download.
	/// Remove means Update drops the task on its next pass.
	/// </summary>
	enum PendingState{
		None,
		Start,
		Remove,
	}
    List<Item> mItems = new List<Item>();
    /// <summary>
    /// Static and pre-incremented, so IDs start at 1 and are shared by all download and unzip
    /// tasks.
    /// </summary>
    static uint msTaskID = 0;
    /// <summary>
    /// Nothing starts here; the task waits for Update. With needUnzip, the file is downloaded to a
    /// temporary name and targetPath becomes the extraction folder. Otherwise targetPath is the
    /// download file itself.
    /// </summary>
    public uint Download(string fileUrl, bool needUnzip, string targetPath, HandleProgress handleProgress, HandleFinish handleFinish, 
        bool enableBreakpointResume = false, string expectedMD5 = null)
    {
        Item item = new Item();
        item.taskID = ++msTaskID;
        item.needUnzip = needUnzip;
        if (needUnzip)
        {
            // 如果需要解压，将下载文件重命名为临时文件
            string downFileName = fileUrl.Substring(fileUrl.LastIndexOf('/') + 1);
            // Example: fileUrl ".../res/pack.zip" gives DownloadTmpDir() + "/pack.zip.tmp".
            item.downFile = FGlobalConfig.DownloadTmpDir() + "/" + downFileName + ".tmp";
            item.unzipPath = targetPath;
        }
        else
        {
            item.downFile = targetPath;
        }
        item.downloader = new FHttpDownloader(fileUrl, item.downFile,
            new FHttpDownloader.HandleProgress(HandleDownloadProgress),
           new FHttpDownloader.HandleFinish(HandleDownloadFinish), enableBreakpointResume);
        // mark carries the task ID back through HandleDownloadProgress and HandleDownloadFinish,
        // which look the task up by it.
        item.downloader.mark = item.taskID;
        item.progressHandler = handleProgress;
        item.finishHandler = handleFinish;
        item.expectedMD5 = expectedMD5;
        // An MD5 check runs only when an expected value was given.
        item.needCheckMD5 = !string.IsNullOrEmpty(item.expectedMD5);
		item.pending = PendingState.Start;
        mItems.Add(item);
        return item.taskID;
    }
    /// <summary>
    /// Unlike Download, extraction starts at once, and Update ticks it from then on.
    /// </summary>
    public uint Unzip(string filePath, string targetPath, HandleProgress handleProgress, HandleFinish handleFinish)
    {
        Item item = new Item();
        item.taskID = ++msTaskID;
        item.needUnzip = true;
        item.downFile = filePath;
        item.unzipPath = targetPath;
        item.unzipper = new FUnzipUtil(item.downFile, item.unzipPath, 
            new HandleExtractProgress(HandleUnzipProgress), new HandleExtractFinish(HandleUnzipFinish));
        item.progressHandler = handleProgress;
        item.finishHandler = handleFinish;
        item.unzipper.mark = item.taskID;
        mItems.Add(item);
        item.unzipper.Start();
        return item.taskID;
    }


    /// <summary>
    /// Same as the file overload but reads from a stream; downFile is empty because there is no
    /// source file.
    /// </summary>
    public uint Unzip(System.IO.Stream stream, string targetPath, HandleProgress handleProgress, HandleFinish handleFinish)
    {
        Item item = new Item();
        item.taskID = ++msTaskID;
        item.needUnzip = true;
        item.downFile = string.Empty;
        item.unzipPath = targetPath;
        item.unzipper = new FUnzipUtil(stream, item.unzipPath,
            new HandleExtractProgress(HandleUnzipProgress), new HandleExtractFinish(HandleUnzipFinish));
        item.progressHandler = handleProgress;
        item.finishHandler = handleFinish;
        item.unzipper.mark = item.taskID;
        mItems.Add(item);
        item.unzipper.Start();
        return item.taskID;
    }

    public void Cancel(uint taskID)
    {
        for (int i = 0; i < mItems.Count; i++)
        {
            if (mItems[i].taskID == taskID)
            {
                if (mItems[i].downloader != null)
                {
                    mItems[i].downloader.OnDestroy();
                    mItems[i].downloader = null;
                }
                if (mItems[i].unzipper != null)
                {
                    mItems[i].unzipper.OnDestroy();
                    mItems[i].unzipper = null;
                }
				mItems[i].pending = PendingState.Remove;
                // Only marked; Update drops it, so calling Cancel from a callback raised during
                // Update leaves the loop's index intact.
                break;
            }
        }
    }

    // Use this for initialization
    void Awake()
    {
        GameObject.DontDestroyOnLoad(this);
    }

    // Update is called once per frame
    void Update()
    {
        // The index is advanced by hand because removing a task shifts later ones down. After
        // RemoveAt, the same index already points to the next task.
        int index = 0;
        while (index < mItems.Count)
        {
			if(mItems[index].pending == PendingState.Remove){
				mItems[index].pending = PendingState.None;
				mItems.RemoveAt(index);
				continue;
			} else if(mItems[index].pending == PendingState.Start){
				mItems[index].pending = PendingState.None;
	            // When the file already exists with the expected MD5, the transfer is skipped and
	            // the finish path runs at once, which may go straight to unzipping. needCheckMD5
	            // is cleared so the same file is not checked twice.
	            if (!String.IsNullOrEmpty(mItems[index].expectedMD5) && Utility.CheckHasFile(mItems[index].downFile, mItems[index].expectedMD5))
	            {
	                mItems[index].needCheckMD5 = false;
	                HandleDownloadFinish(mItems[index].taskID, true, Error_Success, null);
	            }
	            else
	            {
	                if (mItems[index].downloader != null)
	                {
	                    mItems[index].downloader.Start();
	                }
	            }
	            // A task that has just started is not ticked until the next frame.
	            index++;
	            continue;
			}
            if (mItems[index].downloader != null)
            {
                mItems[index].downloader.Update();
            }
            if (mItems[index].unzipper != null)
            {
                mItems[index].unzipper.Update();
            }
            index++;
        }
    }

    void HandleDownloadProgress(uint taskID, uint doneSize, uint totalSize)
    {
        for (int i = 0; i < mItems.Count; i++)
        {
            if (taskID == mItems[i].taskID)
            {
                if (mItems[i].progressHandler != null)
                {
                    mItems[i].progressHandler(taskID, Stage.Download, doneSize, totalSize);
                }
                break;
            }
        }
    }
    /// <summary>
    /// After a reported success, the file's MD5 is checked, and a mismatch turns the result into an
    /// Error_MD5 failure before the caller sees it. The caller's finish handler returns whether to
    /// unzip; with no handler, unzipping goes ahead. Every outcome that does not unzip marks the
    /// task for removal.
    /// </summary>
    void HandleDownloadFinish(uint taskID, bool successed, int errorCode, string errorMsg)
    {
        for (int i = 0; i < mItems.Count; i++)
        {
            if (taskID == mItems[i].taskID)
            {
                mItems[i].downloader.OnDestroy();
                mItems[i].downloader = null;
                if (successed && mItems[i].needCheckMD5 && !string.IsNullOrEmpty(mItems[i].expectedMD5) && !Utility.CheckHasFile(mItems[i].downFile, mItems[i].expectedMD5))
                {
                    successed = false;
                    errorMsg = "MD5 check failed";
                    errorCode = Error_MD5;
                    FFileLogger.LogError("Downloaded File MD5 check failed!  file: " + mItems[i].downFile + "   expectedMD5: " + mItems[i].expectedMD5);

                    
                }
                bool bUnZip = true;
                if (mItems[i].finishHandler != null)
                {
                    bUnZip = mItems[i].finishHandler(taskID, Stage.Download, successed, errorCode, errorMsg);
                }
                // The pending check catches a Cancel made from inside the finish handler.
                if (successed && mItems[i].needUnzip && bUnZip && mItems[i].pending != PendingState.Remove)
                {
                    mItems[i].unzipper = new FUnzipUtil(mItems[i].downFile, mItems[i].unzipPath,
                       new HandleExtractProgress(HandleUnzipProgress), new HandleExtractFinish(HandleUnzipFinish));
                    mItems[i].unzipper.mark = mItems[i].taskID;
                    mItems[i].unzipper.Start();
                }
                else
                { 
					mItems[i].pending = PendingState.Remove;
                }
                break;
            }
        }
    }
    void HandleUnzipProgress(uint taskID, uint doneSize, uint totalSize)
    {
        for (int i = 0; i < mItems.Count; i++)
        {
            if (taskID == mItems[i].taskID)
            {
                if (mItems[i].progressHandler != null)
                {
                    mItems[i].progressHandler(taskID, Stage.Unzip, doneSize, totalSize);
                }
                break;
            }
        }
    }
    /// <summary>
    /// The caller's handler is told first; then the unzipper is released and the task is marked for
    /// removal.
    /// </summary>
    void HandleUnzipFinish(uint taskID, bool successed, string errorMsg)
    {
        for (int i = 0; i < mItems.Count; i++)
        {
            if (taskID == mItems[i].taskID)
            {
                if (mItems[i].finishHandler != null)
                {
                    mItems[i].finishHandler(taskID, Stage.Unzip, successed, Error_Success, errorMsg);
                }
                if (mItems[i].unzipper != null)
                {
                    mItems[i].unzipper.OnDestroy();
                    mItems[i].unzipper = null;
                }
				mItems[i].pending = PendingState.Remove;
                break;
            }
        }
    }

    /// <summary>
    /// Downloading is an alias with the same value as Download.
    /// </summary>
    public enum Stage
    {
        Download,
        Unzip,
        Downloading = Download
    }
	
}
