/*
 * Downloads a batch of files as one task and reports its progress through the game's event
 * dispatcher. FDownloadTask holds the items with their sizes and states. FTaskDownloader.Download
 * drops duplicate URLs, submits each queued item to the IIPS downloader and keeps the task as
 * current. Dispatcher events then update that task: progress events set the size of the item in
 * flight, and result events mark an item Done or Failed, optionally extracting .fkp archives. Each
 * change fires AllTask_Progress, and AllTask_Done fires once no item is still queued. Init must
 * run first, and Update must be called regularly to poll the downloader.
 */
using System;
using System.Collections.Generic;
using IIPSMobile;
using SevenZip.Compression.LZMA;

public class FDownloadTask
{
    public class Item
    {
        public string url;
        public string path;
        public string md5;
        public uint size;
        public State state = State.InQueue;
        public int taskID = -1;
    }
    /// <summary>
    /// The values are single bits, so states can be combined with | and tested with &amp; in
    /// GetItemsSize and GetItemsCount; for example, Done | Failed is 6 and matches both.
    /// </summary>
    public enum State
    {
        InQueue = 1,
        Done = 2,
        Failed = 4
    }
    public int ID;
    public string name;
    public List<Item> items = new List<Item>();
    public bool autoUnZip;

    /// <summary>
    /// doneSize is the summed size of Done items; curTaskDoneSize is the bytes reported so far for
    /// the item in flight.
    /// </summary>
    public int doneSize;
    public int curTaskDoneSize; 
    public int sumSize;

    /// <summary>
    /// sumSize grows with each added item; Download recomputes it with UpdateSumSize after
    /// duplicates are removed.
    /// </summary>
    public void AddItem(string url, string targetPath, uint filesize = 0, string md5 = null)
    {
        Item item = new Item();
        item.url = url;
        item.path = targetPath;
        item.md5 = md5;
        item.size = filesize;
        items.Add(item);
        sumSize += (int)filesize;
    }

    public void UpdateSumSize()
    {
        sumSize = 0;
        for (int i = 0; i < items.Count; i++)
        {
            sumSize += (int)items[i].size;
        }
    }

    /// <summary>
    /// Returns the first item with the given downloader ID, or null. Items not yet submitted all
    /// share the ID -1.
    /// </summary>
    public Item GetItem(int taskID)
    {
        for (int i = 0; i < items.Count; i++)
        {
            if (items[i].taskID == taskID)
            {
                return items[i];
            }
        }
        return null;
    }
    public void SetItemState(int taskID, State state)
    {
        for (int i = 0; i < items.Count; i++)
        {
            if (items[i].taskID == taskID)
            {
                items[i].state = state;
                break;
            }
        }
    }

    public int GetItemsSize(State states)
    {
        int size = 0;
        for (int i = 0; i < items.Count; i++)
        {
            if ((items[i].state & states) != 0)
            {
                size += (int)items[i].size;
            }
        }
        return size;
    }

    public int GetItemsCount(State states)
    {
        int size = 0;
        for (int i = 0; i < items.Count; i++)
        {
            if ((items[i].state & states) != 0)
            {
                ++size;
            }
        }
        return size;
    }

    /// <summary>
    /// Puts failed items back in the queue so that a later Download call submits them again.
    /// </summary>
    public void FailTaskToInque()
    {
        for (int i = 0; i < items.Count; i++)
        {
            if (items[i].state == State.Failed)
            {
                items[i].state = State.InQueue;
            }
        }
    }

}

public class FTaskDownloader : IEventListener
{
    FDownloadTask curTask;
    FDownloaderBase downloader = new FIIPSDownloader();
    /// <summary>
    /// Task IDs start at 1000, so a return value of 0 from Download can only mean nothing was
    /// queued.
    /// </summary>
    int taskSeq = 1000;
    /// <summary>
    /// Keys Local_Error and Local_Success carry single results and Local_Progress carries progress;
    /// the handler switches on the same keys.
    /// </summary>
    uint[] eventKeyArray = new uint[]{
        DownloadEventDefs.Local_Error,
        DownloadEventDefs.Local_Success,
        DownloadEventDefs.Local_Progress,
    };
    int IEventListener.GetListenerPriority(uint eventKey)
    {
        return 0;
    }
    /// <summary>
    /// Results and progress both carry the downloader task ID in param1. param2 is the error code
    /// for results and a DownloadInfo for progress.
    /// </summary>
    bool IEventListener.OnFireEvent(uint key, object param1, object param2)
    {
        int taskID = 0;
        switch (key)
        {
            case DownloadEventDefs.Local_Error:
            case DownloadEventDefs.Local_Success:
                {
                    // 单个下载结果
                    taskID = (int)param1;
                    uint err = (uint)param2;
                    OnLocalTaskResult(taskID, err);
                    break;
                }
            case DownloadEventDefs.Local_Progress:
                {
                    // 单个下载进度
                    taskID = (int)param1;
                    DataDownloader.DownloadInfo taskInfo = (DataDownloader.DownloadInfo)param2;
                    curTask.curTaskDoneSize = (int)taskInfo.downloadSize;
                    FFileLogger.Log("Local_Progress"+taskInfo.downloadSize);
                    OnDownloadProcess();
                    break;
                }

        }

        return false;
    }
    public void Init()
    {
        AttachEvent();

        if (!downloader.Init())
        {
            FDebug.LogWarning("FTaskDownloader Downloader init failed!");
        }
    }
    public void Update()
    {
        if (downloader != null)
        {
            downloader.Update();
        }
    }    
    public virtual void AttachEvent()
    {
        for (int i = 0; i < eventKeyArray.Length; i++)
        {
            FGameRoot.rootEventDispatcher.AttachListenerNext(this, eventKeyArray[i]);
        }
        FGameRoot.rootEventDispatcher.UpdateTree();
    }
    public virtual void DetachEvent()
    {
        for (int i = 0; i < eventKeyArray.Length; i++)
        {
            FGameRoot.rootEventDispatcher.DetachListenerNow(this, eventKeyArray[i]);
        }
    }
    void OnDownloadProcess()
    {
        curTask.doneSize = curTask.GetItemsSize(FDownloadTask.State.Done);
        FGameRoot.rootEventDispatcher.FireSynchorEvent(DownloadEventDefs.AllTask_Progress, curTask, null);
    }

    /// <summary>
    /// Ignored when no task is current; an errorID of 0 means success.
    /// </summary>
    void OnLocalTaskResult(int taskID, uint errorID = 0)
    {
        if(curTask == null){
            return;
        }
        if (errorID == 0)
        {
            if (curTask.autoUnZip)
            {
                FDownloadTask.Item item = curTask.GetItem(taskID);
                if (item == null)
                {
                    return;
                }
                // Example: "res/a.fkp" is extracted to "res/a". A path that starts with ".fkp"
                // (index 0), or does not contain it, is not extracted.
                int index = item.path.LastIndexOf(".fkp");
                if (index > 0)
                {
                    SevenZipHelper.DecompressFile(item.path, item.path.Substring(0, index));
                }
            }
            curTask.SetItemState(taskID, FDownloadTask.State.Done);
        }
        else
        {
            curTask.SetItemState(taskID, FDownloadTask.State.Failed);
        }
        // The finished item's bytes now count through doneSize, so the in-flight size is reset to
        // avoid counting them twice.
        curTask.curTaskDoneSize = 0;
        OnDownloadProcess();
        if (curTask.GetItemsCount(FDownloadTask.State.InQueue) == 0)
        {
            FGameRoot.rootEventDispatcher.FireSynchorEvent(DownloadEventDefs.AllTask_Done, curTask, null);
        }
    }

    /// <summary>
    /// Keeps the first item for each URL and removes later duplicates in place. i is not advanced
    /// after RemoveAt, because the next item has moved into slot i.
    /// </summary>
    public void CheckRepeatItem(FDownloadTask task)
    {
        List<FDownloadTask.Item> items = new List<FDownloadTask.Item>();
        int i = 0;
        while (i < task.items.Count)
        {
            int index = items.FindIndex(
                delegate(FDownloadTask.Item s){ return s.url == task.items[i].url; }
            );
            if (index >= 0)
            {
                task.items.RemoveAt(i);
                continue;
            }
            else
            {
                items.Add(task.items[i]);
            }
            i++;
        }
    }
    

    /// <summary>
    /// Replaces any current task, so later results are looked up in the new task. Items that are
    /// not InQueue, such as Done items from an earlier run, are not submitted again.
    /// </summary>
    public int Download(FDownloadTask task)
    {
        curTask = task;
        curTask.ID = taskSeq++;
        
        CheckRepeatItem(task);
        task.UpdateSumSize();
        for (int i = 0; i < task.items.Count; i++)
        {
            if (task.items[i].state == FDownloadTask.State.InQueue)
            {
                uint taskID = 0;
                bool bRet = downloader.Download(task.items[i].url, task.items[i].path,ref taskID);
                // A failed submission is logged and the item is marked Failed, since no result
                // will arrive for it.
                task.items[i].taskID = (int)taskID;
                if (!bRet)
                {
                    FDebug.LogError("Download Local Data falied!");
                    task.items[i].state = FDownloadTask.State.Failed;
                }
            }
        }
        // When nothing was queued or every submission failed, 0 is returned and no AllTask_Done
        // event is fired for this call.
        if (task.GetItemsCount(FDownloadTask.State.InQueue) == 0)
        {
            return 0;
        }
        OnDownloadProcess();
        return curTask.ID;
    }

}
