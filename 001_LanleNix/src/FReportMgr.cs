/*
 * Sends report requests to the server for chat, PVP and team PVE incidents and turns the report
 * response into a floating tip. Instance is set only by InstanceInit and stays null until
 * something calls it; OnDestroy clears it. The response handler is registered in Start and removed
 * in OnDestroy. Every request shares GetCSReportReq to set the type and initialise the report
 * data. Each public method then fills its own branch and sends the request.
 */
using protocol;
using System;
using System.Text;
using UnityEngine;

public class FReportMgr : MonoBehaviour
{
    /// <summary>
    /// Set by InstanceInit, not in Awake, and cleared in OnDestroy.
    /// </summary>
    private static FReportMgr mInstance;
    public static FReportMgr Instance
    {
        get { return mInstance;}
    }
    const int REPORT_CONTENT_SUCCESS_TIPS_ID = 700152;
    const int REPORT_TIMES_OUT_TIPS_ID = 700252;			/*例如：反馈次数已用完，您每天只可反馈X次，请明天再试*/
    //-------------------------------------------------------------------------------------------------------
    void Start()
    {
        RegisterMsgHandle();
    }

    void OnDestroy()
    {
        mInstance = null;

        UnRegisterMsgHandle();
    }

    public void InstanceInit()
    {
        mInstance = this;
    }

    void RegisterMsgHandle()
    {
        FNetMsgManager.Instance.RegisterMsgHandler((ushort)MsgID.MsgIDCsReportRes, HandleReportResRsp);
    }

    void UnRegisterMsgHandle()
    {
        FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)MsgID.MsgIDCsReportRes, HandleReportResRsp);
    }

    /// <summary>
    /// Handles the report response: success shows the remaining daily count and fires a reset
    /// event, the times-out code shows the daily limit, and any other code shows the error number's
    /// own message.
    /// </summary>
    bool HandleReportResRsp(ushort msgId, ref CSMsgBody pkg)
    {
        // Only the report response id is processed.
        if ((int)MsgID.MsgIDCsReportRes != msgId)
        {
            return false;
        }

        CSReportRes msg = pkg.stReportRes;
        if (null == msg)
        {
            FFileLogger.LogError("FReportMgr::HandleReportResRsp() stReportRes is NUll");
            return false;
        }

        string tipsStr = String.Empty;
        if ((int)ProtocalErrorCode.PTERR_SUCCESS == msg.iEno)
        {
            try
            {
                // Remaining reports are the daily maximum minus today's count, so a maximum of 5
                // with 2 used shows 3. If formatting throws, the unformatted message is used
                // instead.
                tipsStr = string.Format(FTableMgr.Instance.GetPopMsgStr(REPORT_CONTENT_SUCCESS_TIPS_ID), msg.iDailyReportMaxTimes - msg.iTodayReportTimes);
            }
            catch (Exception e)
            {
                tipsStr = FTableMgr.Instance.GetPopMsgStr(REPORT_CONTENT_SUCCESS_TIPS_ID);
                FFileLogger.Log("FReportMgr error 1, e=" + e.ToString());
            }


            //飘字提示
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, tipsStr, 2.0f, 0, 0);

            //重置可反馈次数
            FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.KG_REPORT_TIMES_RESET, null, null);
        }
        else
        {
            if ((int)ProtocalErrorCode.PTERR_REPORT_TIMES_OUT == msg.iEno)
            {
                try
                {
                    // The times-out message is formatted with the daily maximum, falling back to
                    // the raw text if formatting throws.
                    tipsStr = string.Format(FTableMgr.Instance.GetPopMsgStr(REPORT_TIMES_OUT_TIPS_ID), msg.iDailyReportMaxTimes);
                }
                catch (Exception e)
                {
                    tipsStr = FTableMgr.Instance.GetPopMsgStr(REPORT_TIMES_OUT_TIPS_ID);
                    FFileLogger.Log("FReportMgr error 2, e=" + e.ToString());
                }
            }
            else
            {
                // Other error codes are used directly as message table keys.
                tipsStr = FTableMgr.Instance.GetPopMsgStr(msg.iEno);
            }

            //飘字提示
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, tipsStr, 2.0f, 0, 0);
        }
        // Every path returns false, whether or not the response was handled.
        return false;
    }

    protected CSReportReq GetCSReportReq(CSReportType oprType)
    {
        CSReportReq req = new CSReportReq();
       
        req.bReportType = (byte)oprType;
        // The report data is initialised from the type byte before each caller fills in its
        // type-specific fields.
        req.stReportData.construct(req.bReportType);
        
        return req;
    }

    public void HandleChatReportReq(ulong roleId, string reportContent, byte[] reasonList, ChatBody chatBody)
    {
        CSReportReq req = GetCSReportReq(CSReportType.CSREPORT_TYPE_CHAT);
        req.ullReportedId = roleId;
        // Encoding.Default uses the platform's default code page, so the description bytes depend
        // on the system the client runs on.
        req.szReportDescription = System.Text.Encoding.Default.GetBytes(reportContent);
        req.stReportData.stReportChat.szReasonList = reasonList;
        // The count is the array's length, not the number of reasons chosen; FReportPanel passes a
        // six-slot flag array, so this is 6.
        req.stReportData.stReportChat.chReasonNum = (sbyte)reasonList.Length;
        req.stReportData.stReportChat.stChatBody = chatBody;
        FNetMsgManager.Instance.SendMsgToServer((ushort)MsgID.MsgIDCsReportReq, req);
        FFileLogger.Log("FReportMgr::HandleChatReportReq()");
    }

    public void HandlePVPReportReq(ulong roleId, string reportContent, byte[] reasonList, int battleId)
    {
        CSReportReq req = GetCSReportReq(CSReportType.CSREPORT_TYPE_PVP);
        req.ullReportedId = roleId;
        req.szReportDescription = System.Text.Encoding.Default.GetBytes(reportContent);
        req.stReportData.stReportPvp.szReasonList = reasonList;
        // As for chat, the count is the flag array's length.
        req.stReportData.stReportPvp.chReasonNum = (sbyte)reasonList.Length;
        req.stReportData.stReportPvp.iBattleId = battleId;
        FNetMsgManager.Instance.SendMsgToServer((ushort)MsgID.MsgIDCsReportReq, req);
        FFileLogger.Log("FReportMgr::HandlePVPReportReq()");
    }

    public void HandleTeamPveReportReq(ulong roleId, string reportContent, byte[] reasonList, int battleId)
    {
        CSReportReq req = GetCSReportReq(CSReportType.CSREPORT_TYPE_MULPVE);
        req.ullReportedId = roleId;
        req.szReportDescription = System.Text.Encoding.Default.GetBytes(reportContent);
        req.stReportData.stReportMultPve.szReasonList = reasonList;
        // Same layout as PVP, written into the multi-player PVE branch.
        req.stReportData.stReportMultPve.chReasonNum = (sbyte)reasonList.Length;
        req.stReportData.stReportMultPve.iBattleId = battleId;
        FNetMsgManager.Instance.SendMsgToServer((ushort)MsgID.MsgIDCsReportReq, req);
        FFileLogger.Log("FReportMgr::HandleTeamPveReportReq()");
    }
}
