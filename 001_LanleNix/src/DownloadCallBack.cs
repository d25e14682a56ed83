/*
 * Receives the IIPSMobile downloader's error, success and progress callbacks and forwards each
 * through FireAsynchorEvent with the task id cast to int. Every event goes to FVersionManager's
 * dispatcher, and also to FGameRoot's root dispatcher when an instance exists. Error and success
 * are also recorded in GlobalVariables.
 */
using UnityEngine;
using IIPSMobile;

class DownloadCallBack : IIPSMobileDownloadCallbackInterface
{

    public DownloadCallBack()
    {

    }
    public void OnDownloadError(uint taskId, uint errorCode)
    {
        // Set before dispatching, so the error code is already stored when the events are fired.
        GlobalVariables.uErr = errorCode;
        Debug.Log("MYDBG DOWNLOAD OnDownloadError, task:" + taskId + "   err:" + errorCode);
        if (FGameRoot.HasInstance())
        {
            
            FGameRoot.rootEventDispatcher.FireAsynchorEvent(DownloadEventDefs.Local_Error, (int)taskId, errorCode);
            
        }
        FVersionManager.eventDispatcher.FireAsynchorEvent(DownloadEventDefs.Local_Error, (int)taskId, errorCode);

    }

    public void OnDownloadSuccess(uint taskId)
    {
        {
            Debug.Log("MYDBG DOWNLOAD OnDownloadSuccess");
            GlobalVariables.bSuccess = true;
        }
        if (FGameRoot.HasInstance())
        {
            
            // Passes 0 as the error code, so success events take the same arguments as error
            // events.
            FGameRoot.rootEventDispatcher.FireAsynchorEvent(DownloadEventDefs.Local_Success, (int)taskId, (uint)0);
            
        }
        FVersionManager.eventDispatcher.FireAsynchorEvent(DownloadEventDefs.Local_Success, (int)taskId, (uint)0);
    }

    public void OnDownloadProgress(uint taskId, DataDownloader.DownloadInfo info)
    {
        if (FGameRoot.HasInstance())
        {
            
            FGameRoot.rootEventDispatcher.FireAsynchorEvent(DownloadEventDefs.Local_Progress, (int)taskId, info);
            
        }
        FVersionManager.eventDispatcher.FireAsynchorEvent(DownloadEventDefs.Local_Progress, (int)taskId, info);
    }
}
