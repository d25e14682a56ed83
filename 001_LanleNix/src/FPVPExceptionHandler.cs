/*
 * Base exception handler defining the four callbacks that FPVPExceptionMgr dispatches to. It also
 * serves as the fallback handler outside both PVP game and lobby. Its timeouts are silent, while
 * its disconnect and end-match callbacks only log an error. SendLeaveMatch builds and sends a
 * leave-match request to the match server.
 */
using protocol;
using UnityEngine;

public class FPVPExceptionHandler
{
    public virtual void BackgroundTimeout()
    {
    }

    public virtual void HeartBeatTimeout()
    {
    }

    /// <summary>
    /// Reached directly only through the fallback handler, which logs instead of reacting.
    /// </summary>
    public virtual void OnPVPNetDisconnected(int retError, bool isReconnectError)
    {
        FDebug.LogError("invalid function call, should override by subclass");
    }

    public virtual void OnReceivedEndMatch(CSMatchEndMatchNotify notifyData)
    {
        FDebug.LogError("invalid function call, should override by subclass");
    }

    protected void SendLeaveMatch()
    {
        // The operation must be set before construct so the request data union matches the
        // leave-match type.
        CSMatchReq m2c_msg = new CSMatchReq();
        m2c_msg.chOperation = protocol.MATCH_OP_TYPE.MATCH_OP_LEAVE_MATCH;

        // set the opertype
        m2c_msg.stMatchDataReq.construct(m2c_msg.chOperation);

        // set the data
        CSMatchLeaveMatchReq leave_match_msg = m2c_msg.stMatchDataReq.stLeaveMatchReq;
        leave_match_msg.chReserve = 0;

        // The request is stamped with the match timer's current time and this player's character
        // id. Its sequence is fixed at zero.
        m2c_msg.stMatchCommon.dwCurTime = FMatchTimerMgr.Instance.GetCurrentTime();
        m2c_msg.stMatchCommon.wCharacterId = FPVPManger.Instance.CharactorId;
        m2c_msg.dwSequence = 0;

        FMatchMsgManager.Instance.SendMsgToServer(protocol.ushort_msg_ID.ID_M2C_MATCH_REQ, m2c_msg);
    }
}
