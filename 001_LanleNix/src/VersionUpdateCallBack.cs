/*
 * Receives version-update callbacks, records their outcome in GlobalVariables and forwards each
 * one to listeners as an asynchronous event through FVersionManager.eventDispatcher. Errors choose
 * their localized message by error code, and action messages are parsed as JSON before only their
 * custom string is passed on.
 */
using System.Runtime.InteropServices;
using IIPSMobile;

public class VersionAction
{
    public string cmd;
    public string m_custom_str;
    public string m_desc;
    public int m_download_size;
    public string m_download_url;
    public string m_new_version;
}
public class VersionUpdateCallBack : IIPSMobileVersionCallBackInterface
{
	public class ProgressInfo
	{
		public int stage;
		public int totalSize;
		public int nowSize;
		
	}
	/// <summary>
	/// One instance is reused for every progress event, so a listener that keeps it will see later
	/// values.
	/// </summary>
	ProgressInfo curInfo = new ProgressInfo();

	public byte OnGetNewVersionInfo(IIPSMobileVersionCallBack.VERSIONINFO newVersionInfo)
    {
        GlobalVariables.bGetVersion = true;
		FVersionManager.eventDispatcher.FireAsynchorEvent(DownloadEventDefs.Version_GetNewVersion,newVersionInfo , null);
        return 1;
    }

	public void OnProgress(IIPSMobileVersionCallBack.VERSIONSTAGE curVersionStage, ulong totalSize, ulong nowSize)
    {
		// The +1 in the divisor stops a zero total from dividing by zero; for example, 50 of 200
		// gives 5001/201 = 24.
		GlobalVariables.progress = ((nowSize*100)+1)/(totalSize+1);
		FDebug.Log("MYLZK OnProgress:" + curVersionStage + " size: " + totalSize + "  "+ nowSize);    
        curInfo.stage = (int)curVersionStage;
		curInfo.totalSize = (int)totalSize;
		curInfo.nowSize = (int)nowSize;
		FVersionManager.eventDispatcher.FireAsynchorEvent(DownloadEventDefs.Version_Progress,curInfo , null);
	}

	public void OnError(IIPSMobileVersionCallBack.VERSIONSTAGE curVersionStage, System.UInt32 errorCode)
	{
		GlobalVariables.uErr = errorCode;
		UnityEngine.Debug.LogError("MYLZK stage: " + curVersionStage + "     err: " + errorCode);        

		// Only this one code gets the network-check message. Every other code gets the restart
		// message with the code in hex inside bracket markup, so 255 shows as FF.
		if (errorCode == 154140677) {
			FVersionManager.eventDispatcher.FireAsynchorEvent(DownloadEventDefs.Version_Error, errorCode ,LocalizationStrings.GetLocalizeStr("NetWorkError_Checkit"));        
		}else{
			FVersionManager.eventDispatcher.FireAsynchorEvent(DownloadEventDefs.Version_Error, errorCode ,LocalizationStrings.GetLocalizeStr("UpdateErr_RestartGame")+"\n[333333]"+errorCode.ToString("X")+"[-]");        
		}
	}

	public void OnSuccess()
	{
		GlobalVariables.bSuccess = true;
		GlobalVariables.progress = 100;
		FVersionManager.eventDispatcher.FireAsynchorEvent(DownloadEventDefs.Version_Done, null,null);        
	}

	public byte OnActionMsg(string msg)
	{
		FDebug.Log("MYLZK OnActionMsg: " + msg);	
        
        // Only m_custom_str is forwarded, and the method returns 0 whether or not parsing yields
        // an object.
        VersionAction action = LitJson.JsonMapper.ToObject<VersionAction>(msg);
        if (action != null)
        {
            FVersionManager.eventDispatcher.FireAsynchorEvent(DownloadEventDefs.Version_CustomStr, action.m_custom_str, null);
        }
        return 0;
	}

	public void SaveConfig(System.UInt32 bufferSize, System.IntPtr configBuffer)
	{
		UnityEngine.Debug.Log("MYLZK CTestVersionMgrCB::SaveConfig");
		
		// Convert.ToInt32 throws OverflowException for sizes above int.MaxValue.
		int iRealBufferSize = System.Convert.ToInt32(bufferSize);
		
		string strResult = Marshal.PtrToStringAnsi(configBuffer, iRealBufferSize);
		
		UnityEngine.Debug.Log("Config:" + strResult);		
	}

	public byte OnNoticeInstallApk(string url)
	{
		System.Console.WriteLine("MYLZK OnNoticeInstallApk::OnNoticeInstallApk:{0}", url);
		return 1;
	}

}
