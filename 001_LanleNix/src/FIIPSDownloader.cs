/*
 * Implements FDownloaderBase on top of the IIPSMobile data manager. Init creates the manager and
 * its downloader, Download submits a local-data download, and Update polls the manager so its
 * callbacks are delivered.
 */
using System;
using System.IO;
using IIPSMobile;

public class FIIPSDownloader : FDownloaderBase
{
    IIPSMobileDataMgrInterface dataMgrInterface;
    IIPSMobileDownloaderInterface downloader;
    uint curTaskID;

    bool FDownloaderBase.Init()
    {
        // The config JSON names the download directory both as the save path and as the folder for
        // newfilelist.json; doubled braces are literal braces in string.Format.
        string jsonStr = string.Format("{{\"password\":{{\"haspassword\":false,\"value\":\"0123\"}}," +
            "\"path\":{{\"IFSSavePath\":\"{0}\",\"FilelistSavePath\":\"{1}/newfilelist.json\"}}}}", FGlobalConfig.DownloadDir(), FGlobalConfig.DownloadDir());
        IIPSMobileData iipsData = new IIPSMobileData();
        dataMgrInterface = iipsData.CreateDataMgr(jsonStr);
        if (dataMgrInterface == null)
        {
            return false;
        }
        downloader = dataMgrInterface.GetDataDownloader(true);
        if (downloader != null)
        {
            DownloadCallBack dlCB = new DownloadCallBack();
            return downloader.Init(dlCB);
        }
        return false;
    }
    bool FDownloaderBase.Download(string url, string targetPath, ref uint taskID)
    {
        // targetPath has to contain '/': otherwise LastIndexOf returns -1 and Substring throws.
        string path = targetPath.Substring(0, targetPath.LastIndexOf("/"));
        if (!Directory.Exists(path))
        {
            Directory.CreateDirectory(path);
        }
        if (downloader != null)
        {
            uint iipsDLtaskID = 0;
            if (downloader.DownloadLocalData(url, targetPath, 0, ref iipsDLtaskID, true) == false)
            {
                return false;
            }
            // The ID given back to the caller comes from this class's own counter, which starts at
            // 0, not from iipsDLtaskID.
            taskID = curTaskID++;
            return true;
        }
        return false;
    }
    void FDownloaderBase.Update()
    {
        if (dataMgrInterface != null)
        {
            dataMgrInterface.PollCallBack();
        }
    }

}
