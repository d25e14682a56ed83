/*
 * Holds the shared connection lifecycle for a network MonoBehaviour, while subclasses supply the
 * transport through _StartConnection, _CloseConnection and UpdateState and report back through the
 * *Wrap methods and OnSingleDisconnected. A caller first sets a semicolon-separated URL list with
 * SetServerUrls. StartConnection then arms a timeout, enters Connecting and tries the first URL,
 * and each failed attempt while Connecting moves on to the next URL until the list runs out.
 * _netState gates every transition, and the optional result callback fires once with success or an
 * error code, then is cleared.
 */
using System;
using System.Net;
using System.Net.Sockets;
using UnityEngine;

public class ConnectionBase : MonoBehaviour
{
	protected string svr_urls;
    protected string[] svr_urlList;
    protected int curTrySvrUrlIndex;

    protected NetState _netState = NetState.Disconnected;
    /// <summary>
    /// SendMsg only queues here. CloseConnection and OnDisconnected clear the queue, so entries
    /// queued before a close or disconnect are dropped.
    /// </summary>
    protected FNetQueue<SendInfo> _sendQueue = new FQueue<SendInfo>();

	//Tcls use this buffer to send request package
	protected byte[] _sendBuffer = new byte[1024 * 4 * 100];
	//Tcls use this buffer to receive service't resp package
	protected byte[] _recvBuffer = new byte[1024 * 4 * 100];

    protected const int receiveTimeout = 0;
    protected const int sendTimeout = 0;
    /// <summary>
    /// Passed as the delay for the scheduled OnConnectTimeout call in StartConnection; the zero
    /// send and receive values are not read in this class.
    /// </summary>
    protected const int connectTimeout = 8000;
    
	protected Operation _timeoutOperation;
    protected ConnectResultCallBack _resultCallBack;
    public static uint MsgSeq = 0;

    public static string ipEndPoint2Url(IPEndPoint ipEndPoint)
    {
        return "tcp://" + ipEndPoint.Address.ToString() + ":" + ipEndPoint.Port + "?reuse=1";
    }

    protected virtual void Awake()
    {
    }

    protected virtual void OnDestroy()
    {
        // Only an established connection is closed when the component is destroyed.
        if (_netState == NetState.Connected)
        {
            CloseConnection();
        }
    }

    protected virtual void Update()
    {
        //Do state update
        if (_netState != NetState.Disconnected)
        {
            // Subclasses poll their transport here every frame while the state is Connecting or
            // Connected.
            UpdateState();
        }
    }

    protected virtual void UpdateState() { }
    protected virtual void _StartConnection(string url) { }
    protected virtual void _CloseConnection() { }
    protected virtual void OnException(string exception, NetExceptionLvl lvl = NetExceptionLvl.Low) { }

    protected void CancelTimeOut()
    {
        if (_timeoutOperation != null)
        {
            _timeoutOperation.cancel();
        }
    }

    protected void OnConnectTimeout()
    {
        // Runs when the scheduled timeout fires. If the connection already succeeded nothing
        // happens; otherwise the attempt is reported as failed with code -1000.
        if (_netState != NetState.Connected)
        {
            OnAllDisconnectedWrap(-1000);
            CloseConnection();
        }
   }

    protected void OnConnectedWrap()
    {
        // The guard makes OnConnected run once per connection even if the transport reports
        // success more than once.
        if (_netState == NetState.Connected)
        {
            return;
        }
        _netState = NetState.Connected;
        OnConnected();
    }

    protected virtual void OnConnected()
    {
        FFileLogger.Log(this + " Connected!-------------------------");
        CancelTimeOut();
        FGameRoot.rootEventDispatcher.FireSynchorEvent(NetEventDefs.Connect_Success, null, this);

        if (_resultCallBack != null)
        {
            // The callback is cleared after use so that a later disconnect cannot invoke it a
            // second time.
            _resultCallBack(true, 0);
            _resultCallBack = null;
        }
    }

    protected void OnSingleDisconnected(int retError)
    {
        if(_netState == NetState.Disconnected)
        {
            return;
        }

        // Failover happens only while Connecting. With "a;b;c", a failure on a tries b, a failure
        // on b tries c, and a failure on c (index 2 = Length - 1) reports retError.
        if (_netState == NetState.Connecting)
        {
            if (curTrySvrUrlIndex < svr_urlList.Length - 1)
            {
                curTrySvrUrlIndex++;
                _StartConnection(svr_urlList[curTrySvrUrlIndex]);
            }
            else
            {
                OnAllDisconnectedWrap(retError);
            }
        }
        else
        {
            // A drop after the connection was established is reported at once, with no failover.
            OnAllDisconnectedWrap(retError);
        }
    }

    protected void OnAllDisconnectedWrap(int retError)
    {
        _netState = NetState.Disconnected;
        OnDisconnected(retError);
    }

    protected virtual void OnDisconnected(int retError)
    {
        FFileLogger.Log(this + " Disonnected!-------------------------, error= " + 
            retError.ToString() + ",lastErrorstring=" + GetLastError());

        _sendQueue.Clear();
        CancelTimeOut();

        // The Connect_Failed event is skipped when no game root instance exists, but the result
        // callback still runs.
        if (FGameRoot.Instance != null)
        {
            FGameRoot.rootEventDispatcher.FireSynchorEvent(NetEventDefs.Connect_Failed, retError, this);
        }

        if (_resultCallBack != null)
        {
            _resultCallBack(false, retError);
            _resultCallBack = null;
        }
	}

    protected void OnRecvMsgWrap(RecvInfo recvInfo)
    {
        OnRecvMsg(recvInfo);
    }

    protected virtual void OnRecvMsg(RecvInfo recvInfo) { }

	//------------------以下为外部调用函数-------------------
	public virtual void SetServerUrls(string url)
	{
		svr_urls = url;
        // Split keeps empty entries, so a trailing ';' adds an empty URL to the list that is tried
        // in order.
        svr_urlList = svr_urls.Split(';');
	}

	public virtual string GetServerUrls()
	{
		return svr_urls;
	}

	public void StartConnection(ConnectResultCallBack callback = null)
	{
        if(_netState == NetState.Connected)
        {
            // Restarting from Connected reports the old connection as lost with code 1001, so the
            // previous callback receives (false, 1001) before the new one is stored.
            CloseConnection();
        }

        _resultCallBack = callback;
        // SetServerUrls must have been called first, because svr_urlList is indexed below. The
        // timeout is armed once, before the first attempt, so it covers every URL tried during
        // failover.
        _timeoutOperation = OperationManager.DoVoidFuncOnMainThread(OnConnectTimeout, connectTimeout);
        curTrySvrUrlIndex = 0;
        _netState = NetState.Connecting;
        _StartConnection(svr_urlList[curTrySvrUrlIndex]);
	}

	public void CloseConnection()
	{
        if (_netState == NetState.Disconnected)
        {
            return;
        }
        // The transport is closed first and OnSingleDisconnected runs with code 1001. In the
        // Connecting state this moves on to the next URL instead of stopping.
        _CloseConnection();
		_sendQueue.Clear();
        OnSingleDisconnected(1001);
	}

	public virtual int SendMsg(SendInfo info)
	{
		// Returns 0 when the message is queued and -1 when not Connected, in which case the
		// message is not kept.
		if (_netState == NetState.Connected)
		{
			_sendQueue.Enqueue(info);
			return 0;
		}
		return -1;
	}
	
	public NetState GetNetState()
	{
		return _netState;
	}

    public string GetCurrentConnectionURL()
    {
        // Falls back to the literal "unknow" when the index is past the list.
        if(curTrySvrUrlIndex < svr_urlList.Length)
        {
            return svr_urlList[curTrySvrUrlIndex];
        }

        return "unknow";
    }

	public virtual string GetLastError()
	{
		return string.Empty;
	}
}
