/*
 * Asks a game server which zones hold roles for the current login and reports the answer through a
 * callback. StartGetRoleInfo attaches a CheckRoleConnectiion to the same GameObject and arms a
 * 10-second timeout. On a successful connect it sends a login request built from the MSDK login
 * info, and the zone role info response becomes the result. Each outcome shown here (connect
 * failure, invalid or empty response, timeout) goes through FinalResult, which sets hasResult,
 * closes the connection and calls the handler.
 */
using UnityEngine;
using protocol;

/// <summary>
/// success is true only when the server lists at least one zone; num is then that count and
/// chnArray the zone list, otherwise 0 and null.
/// </summary>
public delegate void HandleCheckRoleInfoResult(bool success, int num, int[] chnArray);
public class CheckRole : MonoBehaviour 
{
    private CheckRoleConnectiion mConnection;
    private HandleCheckRoleInfoResult resultHandler;
	private bool hasResult;

    public void StartGetRoleInfo(HandleCheckRoleInfoResult handler, string svrUrls)
	{
		hasResult = false;
        resultHandler = handler;
		FFileLogger.Log("CheckRole StartGetRoleInfo: " + svrUrls);
        mConnection = gameObject.AddComponent<CheckRoleConnectiion>();
        mConnection.SetMsgHandler(HandleRawMsg);
        mConnection.SetServerUrls(svrUrls);
        mConnection.StartConnection(HandleConnectResult);
		// hasResult was reset above, so a result from an earlier run cannot stop this timeout from
		// reporting failure after 10 seconds.
		Invoke("TimeOut", 10.0F);
	}

	void TimeOut()
	{
		if (!hasResult)
		{
			FFileLogger.LogError("CheckRole TimeOut");	
			FinalResult(false, 0, null);
		}
	}

    void HandleConnectResult(bool success, int errorID)
    {
        if (success)
        {
            // 发送登录包
            CSLoginReq req = new CSLoginReq();
            req.iCliProtoVer = MetaLib.getVersion();
			string id = "none";
			
            if (!string.IsNullOrEmpty(id))
            {
                req.szDeviceId = System.Text.Encoding.Default.GetBytes(id);
            }
			// 上报token
			if (!string.IsNullOrEmpty(MSDK.Instance.loginRetInfo.accessToken))
			{
				req.szAccessToken = System.Text.Encoding.Default.GetBytes(MSDK.Instance.loginRetInfo.accessToken);
			}
			if (!string.IsNullOrEmpty(MSDK.Instance.loginRetInfo.payToken))
			{
				req.szPayToken = System.Text.Encoding.Default.GetBytes(MSDK.Instance.loginRetInfo.payToken);
			}
			if (!string.IsNullOrEmpty(MSDK.Instance.loginRetInfo.pf))
			{
				req.szPf = System.Text.Encoding.Default.GetBytes(MSDK.Instance.loginRetInfo.pf);
			}

            req.dwCliVer = FVersionManager.Instance.LocalVersion.ToABC();
			req.iPlatformType = GMSDK_FenbeVo.Instance.clientTypeToServerType(MSDK.Instance.loginRetInfo.platform);
			req.iDeviceType = 2;

            SendInfo reqpkg;
            reqpkg = new SendInfo();
            reqpkg.msgID = (ushort)MsgID.MSGID_LOGIN_REQ;
            reqpkg.pkg = req;
            reqpkg.seq = 2;
            // The send error code is only logged here; the result waits for the zone role info
            // response or the timeout.
            int err = mConnection.SendMsg(reqpkg);
            FFileLogger.Log("CheckRole send login req " + err);
        }
        else
        {
			FFileLogger.LogError("CheckRole HandleConnectResult error: " + errorID);
			FinalResult(false, 0, null);
        }

    }
    void HandleRawMsg(ushort msgID, CSMsgBody pkg)
    {
		FFileLogger.Log("CheckRole [NetMsg Recv] " + (MsgID)msgID);
        if (msgID == (ushort)MsgID._CS_ZONE_ROLE_INFO_RSP)
        {
            if (pkg == null || pkg.stZoneRoleInfoRsp == null)
			{
				FFileLogger.LogError("CheckRole Recieve invalid pkg " + (MsgID)msgID);
				FinalResult(false, 0, null);
                return;
			}
			CSZoneRoleInfoRsp rsp = pkg.stZoneRoleInfoRsp;
			if (rsp.iNum > 0)
			{
				// ZoneList is passed whole together with iNum; the log reads the entry at iNum - 1
				// as the last zone.
				FFileLogger.Log("CheckRole CSZoneRoleInfoRsp iNum: " + rsp.iNum + "    LastZone: " + rsp.ZoneList[rsp.iNum - 1]);
				FinalResult(true, rsp.iNum, rsp.ZoneList);
			}
			else
			{
				FFileLogger.Log("CheckRole CSZoneRoleInfoRsp iNum: " + rsp.iNum);
				FinalResult(false, 0, null);
			}
		}
	}

	void FinalResult(bool success, int num, int[] chnArray)
	{
		this.hasResult = true;
		// Closing is skipped when the connection already reports Disconnected.
		if (mConnection != null && mConnection.GetNetState() != NetState.Disconnected)
		{
			mConnection.CloseConnection();
		}
		if (resultHandler != null)
		{
			resultHandler(success, num, chnArray);
		}
	}

}
