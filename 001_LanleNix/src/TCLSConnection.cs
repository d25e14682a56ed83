/*
 * Wraps an Apollo TGCP client in a MonoBehaviour polled once per frame. Create builds a GameObject
 * and runs init, which sets _init only if the TGCP Create and Init calls both succeed.
 * startConnection starts the link and arms a connect timeout. Each Update reads one TGCP event
 * set: one flag sends the oldest queued packet, another hands one incoming packet to onRecv, and
 * onConnected and onDisconnected are guarded by state so each fires once per change.
 */
using System.Collections.Generic;
using UnityEngine;
using Apollo;

/// <summary>
/// Pairs a buffer with the number of its bytes to send; the buffer may be longer.
/// </summary>
internal class TDIRPkg
{
	public byte[] buffer;
	public int length;

	public TDIRPkg(byte[] buf, int len)
	{
		buffer = buf;
		length = len;
	}
}

public class TCLSConnectiion : MonoBehaviour{
    public ConnectedNotify onConnected;
    public DisconnectedNotify onDisconnected;
    public RecvNotify onRecv;

	private NetState _netState;
	private TGCPAPI _tgcpApi;
	private TGCPEvent _tgcpEvent;
	private Operation _timeoutOperation;

	private bool _init;
	private List<TDIRPkg> _pkgQueue;

	private string _connectionUrl;

	void Update()
	{
		// Polling is off whenever the state is Disconnected, including before startConnection is
		// called.
		if(_init && _netState != NetState.Disconnected)
		{
			updateState();
		}
	}

	public static TCLSConnectiion Create(string url, int serviceID)
	{
		GameObject obj = new GameObject("TCLS");
		TCLSConnectiion connection = obj.AddComponent<TCLSConnectiion>();
		FFileLogger.Log("TCLSConnectiion Create " + url + "   " + serviceID);
		connection.init(url, serviceID);
		return connection;
	}

	void init(string url, int serviceID)
	{
		_pkgQueue = new List<TDIRPkg>();
		_netState = NetState.Disconnected;

		_connectionUrl = url;

		_tgcpApi = new TGCPAPI();

		_tgcpEvent = default(TGCPEvent);

		int ret = _tgcpApi.Create();
		if (ret != 0)
		{
			return;
		}

		eAuthType authType = eAuthType.TGCP_AUTH_NONE; // 不认证
		eAccountType accountType = eAccountType.TGCP_ACCOUNT_TYPE_NONE;

		ePlatformID platformID = ePlatformID.TGCP_ANDROID;
		ret = _tgcpApi.Init(serviceID, platformID, (ushort)authType, eEncryptMethod.TGCP_ENCRYPT_METHOD_AES, eKeyMaking.TGCP_KEY_MAKING_INSVR, 100 * 1024);
		if (ret != 0)
		{
			return;
		}

		_init = true;
	}

    public void startConnection(string url = null)
    {
        if (url == null)
        {
            url = _connectionUrl;
        }
        // State becomes Connecting before Start, so a failing Start passes the guard in
        // notifyDisconnected and is reported.
        _netState = NetState.Connecting;
		int ret = _tgcpApi.Start(url);
		if (ret != 0)
		{
			FFileLogger.LogError("TCLSConnection startConnection failed, error:" + ret);
			notifyDisconnected(ret);
			return;
		}
		// If still not connected when this runs, onConnectTimeout tears the client down and
		// reports error -1000.
		_timeoutOperation = OperationManager.DoVoidFuncOnMainThread(onConnectTimeout, 5000);
	}

	public void disconnect()
	{
		_tgcpApi.CloseConnection();
		_tgcpApi.Fini();
		_tgcpApi.Destroy();

        if (_timeoutOperation != null)
        {
            _timeoutOperation.cancel();
        }
	}

	public void sendMessage(byte[] message, int len)
	{
		// Packets with no buffer, zero length or a length beyond the buffer are dropped silently;
		// accepted ones wait for a send-ready event.
		if (message == null || message.Length < len || len == 0)
		{
			return;
		}

		TDIRPkg sendPkg = new TDIRPkg(message, len);
		_pkgQueue.Add(sendPkg);
	}

	private void updateState()
	{
		for (int i = 0; i < 1; ++i )
		{
			int ret = _tgcpApi.Update(ref _tgcpEvent);
            if (ret != 0)
            {
                FFileLogger.LogError("TGCP error:" + ret);
				notifyDisconnected(ret);
                return;
            }
			if(_tgcpEvent.event_num > 0)
			{
				// Flags 32 and 1 end this tick before any other flag is handled.
				if ((_tgcpEvent.events & 32) > 0)
				{
					break;
				}
				if ((_tgcpEvent.events & 1) > 0)
				{
					break;
				}

				if((_tgcpEvent.events & 2) > 0)
				{
					QueueNotify queueNotify = _tgcpApi.GetQueue();
				}
				
                // 读取 AccessToken
				if((_tgcpEvent.events & 16) >0)
				{
					byte[] accessToken = new byte[512];
					int accessTokenLen = accessToken.Length;
					// A failed token read returns early, skipping sending and receiving for this
					// tick.
					if (_tgcpApi.GetAccessToken(accessToken, ref accessTokenLen) != 0)
					{
						return;
					}
                }

                // 可以通讯
				if ((_tgcpEvent.events & 8) > 0)
				{
                    notifyConnected();
					if (sendAMsg() != 0)
					{
						return;
					}
				}

				if ((_tgcpEvent.events & 4) > 0)
				{
				    notifyConnected();
					if(recvAMsg() != 0)
					{
						return;
					}
				}
			}
		}
	}


	int sendAMsg()
	{
		if (_pkgQueue.Count > 0)
		{
			TDIRPkg pkg = _pkgQueue[0];

			// SEND_UNCOMPLETED is flushed and counted as sent; any other error keeps the packet at
			// the head for the next send event, and its code ends the tick.
			int ret = _tgcpApi.Send(pkg.buffer, pkg.length, 5);
			if (ret != 0)
			{
				switch ((TGCP_ERROR)ret)	//移到外部做下一步处理
				{
					case TGCP_ERROR.TGCP_ERR_SEND_FAILTURE:
						{
							break;
						}
					case TGCP_ERROR.TGCP_ERR_SEND_UNCOMPLETED:
						{
							_tgcpApi.Flush();
                            ret = 0;
							break;
						}
					default:break;
				}
			}
			if (ret == 0)
			{
				_pkgQueue.RemoveAt(0);
			}

			return ret;
		}
		return 0;
	}

	int recvAMsg()
	{
        const int BUFF_COUNT = 20 * 1024;
        byte[] recvBuffer = new byte[BUFF_COUNT];
		int recvBufferLen = recvBuffer.Length;
		// The buffer capacity goes in by ref, and onRecv gets whatever length Recv leaves there,
		// before ret is handed back to updateState.
		int ret = _tgcpApi.Recv(recvBuffer, ref recvBufferLen, 10);

		if (onRecv != null)
		{
			onRecv(recvBuffer, recvBufferLen);
		}

		return ret;
	}

	void notifyConnected()
	{
		// Several events per connection call this, so the state check lets onConnected fire once;
		// it also cancels the connect timeout.
		if(_netState == NetState.Connected)
		{
			return;
		}
		_netState = NetState.Connected;
		if (onConnected != null)
		{
			onConnected();
		}

        if (_timeoutOperation != null)
        {
            _timeoutOperation.cancel();
        }
	}

	void notifyDisconnected(int errorCode)
	{
        if (_netState == NetState.Disconnected)
        {
            return;
        }

		FFileLogger.LogError("TCLSConnection notifyDisconnected: " + errorCode);
		_netState = NetState.Disconnected;
		if (onDisconnected != null)
		{
			onDisconnected(errorCode);
		}

        if (_timeoutOperation != null)
        {
            _timeoutOperation.cancel();
        }
	}

	void onConnectTimeout()
	{
		if (_netState != NetState.Connected)
		{
			disconnect();
			notifyDisconnected(-1000);
		}
	}
}
