/*
 * Adapts the shared GCPConnection base for the role check. It reports the connect or disconnect
 * outcome through the base's result callback, forwards each received message to the handler
 * CheckRole registers, and sends network exceptions to the Unity log by severity.
 */
using UnityEngine;
using protocol;

public class CheckRoleConnectiion : GCPConnection
{
    private HandleMsg msgHandler;

    public CheckRoleConnectiion()
    {}

    public void SetMsgHandler(HandleMsg handler)
    {
        msgHandler = handler;
    }

    override protected void OnConnected()
    {
        FFileLogger.Log(this + " Connected!-------------------------");
        CancelTimeOut();
		// The callback is cleared after use, so only the first connect or disconnect outcome
		// reaches CheckRole.
		if (_resultCallBack != null)
		{
			_resultCallBack(true, 0);
			_resultCallBack = null;
		}
    }

    override protected void OnDisconnected(int retError)
    {
        FFileLogger.Log(this + " Disonnected!-------------------------");
        // Outgoing messages still queued are dropped on disconnect.
        _sendQueue.Clear();
        CancelTimeOut();
        if (_resultCallBack != null)
        {
			_resultCallBack(false, retError);
			_resultCallBack = null;
        }
    }

    override protected void OnRecvMsg(RecvInfo recvInfo)
    {
        if (msgHandler != null)
        {
            msgHandler(recvInfo.msgID, recvInfo.msgBody);
        }
    }

    override protected void OnException(string exception, NetExceptionLvl lvl = NetExceptionLvl.Low)
    {
        switch (lvl)
        {
            case NetExceptionLvl.Low:
                Debug.LogWarning(this + "[CheckRoleConnectiion Net]: " + exception);
                break;
            // Mid and High both log as errors; only Low is a warning.
            case NetExceptionLvl.Mid:
                Debug.LogError(this + "[CheckRoleConnectiion Net]: " + exception);
                break;
            case NetExceptionLvl.High:
                Debug.LogError(this + "[CheckRoleConnectiion Net]: " + exception);
                break;
        }
    }
}
