/*
 * Downloads one URL to a file on a background thread and can resume a partial download. Start
 * spawns a thread that runs _DownloadFile. That thread writes to targetPath + ".motted" and
 * renames the file to the target only once the expected byte count has arrived. The thread reports
 * through volatile state and size fields. Update, called from the owner's frame loop, turns those
 * fields into a progress call each frame and at most one finish call, then settles in Finish.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Net;
using System.IO;

public class FHttpDownloader
{
    public enum EState
    {
        None,
        Downloading,
        Error,
        Success,
        Finish,
    }

    public delegate void HandleProgress(uint taskID, uint doneSize, uint totalSize);
    public delegate void HandleFinish(uint taskID, bool successed, int errorCode, string errorMsg);

    /// <summary>
    /// Static, so every instance shares it; it holds the resume offset of whichever download
    /// resumed last.
    /// </summary>
    public static uint breakPointStartIndex = 0; // 断点续传起始位置

    public uint mark;
    Thread mThread;

    HandleProgress _HandleProgress;
    HandleFinish _HandleFinish;
    string mServerUrl;
    string mTargetPath;
    bool mEnableBreakPointResume;
    /// <summary>
    /// These fields are written by the download thread and read by Update on the caller's thread,
    /// which is why they are volatile.
    /// </summary>
    volatile EState mState;
    volatile uint doneSize;
    volatile uint totalSize;
    string mError;
    int mErrorCode = FDownloadMgr.Error_Unknown;
    int retryTimes;

    public FHttpDownloader(string serverUrl, string targetPath,
        HandleProgress handleProgress, HandleFinish handleFinish, bool enableBreakpointResume)
    {
        mServerUrl = serverUrl;
        mTargetPath = targetPath;
        _HandleProgress = handleProgress;
        _HandleFinish = handleFinish;
        mEnableBreakPointResume = enableBreakpointResume;
        retryTimes = 0;
    }
    public EState State()
    {
        return mState;
    }
    public uint DoneSize()
    {
        return doneSize;
    }
    public uint TotalSize()
    {
        return totalSize;
    }
    /// <summary>
    /// Returns true once Start has run more than 120 times since the last OnDestroy: each Start
    /// adds one, and OnDestroy resets the count.
    /// </summary>
    public bool timeOut()
    {
        FFileLogger.Log(" ==== timeOut, retryTimes = " + retryTimes);
        if (retryTimes > 120)       // 失败重试次数
        {
            return true;
        }
        return false;
    }
    public void Start()
    {
        // The state is set before the thread starts, so an Update right after Start reports
        // progress instead of an earlier Error or Finish.
        mState = EState.Downloading;
        mThread = new Thread(new ThreadStart(this._DownloadFile));
        mThread.Start();
        retryTimes++;
    }
    public void OnDestroy()
    {
        retryTimes = 0;
        EndThread();
    }

    private void EndThread()
    {
        if (mThread != null && mThread.ThreadState == System.Threading.ThreadState.Running)
        {
            mThread.Interrupt();
        }
    }
    /// <summary>
    /// Success and Error each raise the finish handler once and then move to Finish, after which
    /// Update does nothing. Error also tries to stop the thread.
    /// </summary>
    public void Update()
    {
        if (mState == EState.Finish)
        {
            return;
        }
        if (mState == EState.Downloading)
        {
            if (_HandleProgress != null)
            {
                _HandleProgress(mark, doneSize, totalSize);
            }
        }
        else if (mState == EState.None)
        {

        }
        else if (mState == EState.Success)
        {
            if (_HandleFinish != null)
            {
				
                _HandleFinish(mark, true, FDownloadMgr.Error_Success, null);
            }
            mState = EState.Finish;
        }
        else if (mState == EState.Error)
        {
            if (_HandleFinish != null)
            {
                _HandleFinish(mark, false, mErrorCode, mError);
            }
            mState = EState.Finish;
            EndThread();
        }
    }


    void _DownloadFile()
    {
        if(retryTimes <= 1){
            doneSize = 0;   // 重试的时候不重置doneSize
        }
        FileStream fs = null;
        HttpWebRequest http = null;
        WebResponse response = null;
        Stream responseStream = null;
        try
        {
            string targetDir = System.IO.Path.GetDirectoryName(mTargetPath);
            if (!System.IO.Directory.Exists(targetDir))
            {
                System.IO.Directory.CreateDirectory(targetDir);
            }

            // 下载文件重命名为临时文件，校验成功后重新改名，为了支持断点续传，临时文件名不带时间戳
            string tmpTargetPath = mTargetPath + ".motted";
            uint startPos = 0;
            if (mEnableBreakPointResume)
            {
                if (System.IO.File.Exists(tmpTargetPath))
                {
					fs = System.IO.File.OpenWrite(tmpTargetPath);
                    // startPos is still 0 at this point, so this test is true only for an empty
                    // temp file.
                    if(startPos >= fs.Length){		// 临时文件为空，删除后重新下载
                        fs.Close();
                        fs = null;
                        System.IO.File.Delete(tmpTargetPath);
                    } else {
                        // Example: a 300000-byte temp file gives startPos 300000. The stream is at
                        // position 0, so seeking 300000 from Current lands at the end, and new
                        // data is appended there.
                        startPos = (uint)fs.Length;
	                    breakPointStartIndex = startPos;        // 记录断点的起始位置
	                    fs.Seek(startPos, SeekOrigin.Current);
					}
                }
            }
            else
            {
                if (System.IO.File.Exists(tmpTargetPath))
                {
                    System.IO.File.Delete(tmpTargetPath);
                }
            }
            if(fs == null){
	            // FileMode.Create truncates any existing file.
	            fs = new FileStream(tmpTargetPath, FileMode.Create);
	            if (fs == null)
	            {
	                mError = "Can't Create motted file!";
	                mErrorCode = FDownloadMgr.Error_IO;
	                mState = EState.Error;
	                return;
	            }
	            startPos = 0;
			}
            doneSize = startPos;
            http = (HttpWebRequest)HttpWebRequest.Create(mServerUrl);
            // A range request asks only for the bytes from startPos on, so the response length
            // covers just the remaining part; that is why totalSize adds startPos below.
            if (startPos > 0)
            {
                http.AddRange((int)startPos);
            }
            http.KeepAlive = true;

            response = http.GetResponse();
            // ContentLength is -1 when the server sends none; the stream is then read to its end
            // and totalSize is set from the bytes received.
            long contentLength = response.ContentLength;
            // Example: resuming at 300000 with 700000 bytes remaining gives a totalSize of
            // 1000000.
            totalSize = contentLength >= 0 ? startPos + (uint)contentLength : uint.MaxValue;

            responseStream = response.GetResponseStream();
            int dlBufferSize = 1024 * 100;  // 100KB
            Byte[] downBuffer = new Byte[dlBufferSize];
            int readSize = 0;
            // Reads up to 100KB at a time until the expected total is reached or the stream ends;
            // the final zero-length write adds nothing.
            do
            {
                readSize = responseStream.Read(downBuffer, 0, dlBufferSize);
                fs.Write(downBuffer, 0, readSize);
                doneSize += (uint)readSize;
                if (readSize == 0)
                {
                    break;
                }
            } while (doneSize < totalSize);

            if (fs != null)	
            {
                fs.Close();
                fs = null;
            }
            if (responseStream != null)
            {
                responseStream.Close();
                responseStream = null;
            }

            if (contentLength < 0)
            {
                totalSize = doneSize;
            }
            // A stream that ends before totalSize is a size error. The .motted file is kept, so a
            // retry with resume enabled can continue from it.
            if (readSize == 0 && doneSize < totalSize)
            {
                mError = string.Format("download exception, doneSize = {0}, totalSize = {1}", doneSize, totalSize);
                mErrorCode = FDownloadMgr.Error_Size;
                mState = EState.Error;
            }
            else
            {
                // The old target is deleted first because File.Move fails when the destination
                // already exists.
                if (File.Exists(mTargetPath))
                {
                    File.Delete(mTargetPath);
                }
                File.Move(tmpTargetPath, mTargetPath);
                mState = EState.Success;
            }
        }
        catch (System.IO.IOException e)
        {
            // File and stream I/O failures become Error_IO. Every other exception, including web
            // errors and the ThreadInterruptedException raised by EndThread, becomes Error_HttpExp
            // below.
            mError = "Error " + e.ToString();
            mErrorCode = FDownloadMgr.Error_IO;
            mState = EState.Error;
            return;
        }
        catch (System.Exception e)
        {
            mError = "Error " + e.ToString() + "\n" + e.HelpLink + "\n" + e.InnerException + "\n" + e.Source + "\n" + e.TargetSite;
            mErrorCode = FDownloadMgr.Error_HttpExp;
            mState = EState.Error;
            return;
        }
        finally
        {
            // Cleanup runs on every path, and its own exceptions are swallowed so they cannot
            // replace the state already set.
            try
            {
                if (fs != null)
                {
                    fs.Close();
                    fs = null;
                }
                if (responseStream != null)
                {
                    responseStream.Close();
                    responseStream = null;
                }
                if (response != null)
                {
                    response.Close();
                    response = null;
                }
                if (http != null)
                {
                    http.Abort();
                    http = null;
                }
            }
            catch (System.Exception)
            {
            }
            
        }
        
    }


}
