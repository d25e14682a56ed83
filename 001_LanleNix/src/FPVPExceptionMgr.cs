/*
 * Routes PVP exception events to a handler chosen by the player's current state. The constructor
 * subscribes to root GCP_CONN_CLOSE events and registers HandlePVPMatchNotify for match
 * notifications; OnDestroy detaches both. Each public entry point picks a handler at call time:
 * in-game first, then lobby, otherwise the base handler. So the same event gets different
 * reactions depending on where the player is. Connection-close events are acted on only during a
 * PVP game. Negative errors in PVP mode with a live match dispatcher go to the in-game reconnect
 * manager; all other closes go to the chosen handler as non-reconnect errors.
 */
using UnityEngine;

public class FPVPExceptionMgr : IEventListener
{
    public const float MAX_BACKGROUND_RUN_TIME = 10.0f;         // In 10 seconds the game is not run to foreground, it will be considered background timeout!
    public const float PVP_MAX_HEART_BEAT_TIME_OUT = 20.0f;     // No heart-beat ACK received in 20 seconds, then it will be treated as an exception!
    public const float TEAM_PVE_MAX_HEART_BEAT_TIME_OUT = 10.0f; // No heart-beat ACK received in 10 seconds, then it will be treated as an exception!

    /// <summary>
    /// Each handler is created once here and reused on every dispatch.
    /// </summary>
    FPVPExceptionHandler inGameHandler = new FInGamePVPExceptionHandler();
    FPVPExceptionHandler lobbyHandler = new FLobbyPVPExceptionHandler();
    FPVPExceptionHandler defaultHandler = new FPVPExceptionHandler();

    public FPVPExceptionMgr()
    {
        // Subscription happens in the constructor, not in AttachEvent, which is empty.
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.GCP_CONN_CLOSE);
        FMatchMsgManager.Instance.RegisterMsgHandler(protocol.ushort_msg_ID.ID_C2M_MATCH_NOTIFY, HandlePVPMatchNotify);
    }

    /// <summary>
    /// Returns false on every path.
    /// </summary>
    bool IEventListener.OnFireEvent(uint key, object param1, object param2)
    {
        // Outside a PVP game all events are dropped. Because of this check, a disconnect forwarded
        // below reaches the in-game handler.
        if (false == FPVPManger.Instance.IsInPVPGame())
        {
            return false;
        }

        switch (key)
        {
            case FEventDefine.GCP_CONN_CLOSE:
                // Only closes of a match GCP connection are handled. A close of any other
                // connection is just logged.
                if (param2 is FMatchGCPConnection)
                {
                    // param1 must be a boxed int, or the unboxing cast throws.
                    int retError = (int)param1;
                    // Example: retError -3 in PVP mode with a dispatcher goes to
                    // InGameReconnectMgr. The same code in team PVE mode goes to the handler,
                    // which shows a popup. A retError of 0 goes to the handler, which shows
                    // nothing.
                    if (retError < 0 &&
                        FGlobalMiscData.Instance.IsPVPMode() &&
                        FGameManager.Instance != null &&
                        FGameManager.Instance.MatchMsgDispatcher != null)
                    {
                        FGameManager.Instance.MatchMsgDispatcher.InGameReconnectMgr.OnPVPNetDisconnected(retError);
                    }
                    else
                    {
                        OnPVPNetDisconnected(retError, false);
                    }
                }
                else
                {
                    FPVPFileLogger.LogError("Gamesvr connection disconnected!");
                }
                break;
            default:
                FDebug.Log("Unsolved key=" + key);
                break;
        }

        return false;
    }

    protected void OnDestroy()
    {
        this.DetachEvent();
        FMatchMsgManager.Instance.UnRegisterMsgHandler(protocol.ushort_msg_ID.ID_C2M_MATCH_NOTIFY, HandlePVPMatchNotify);
    }

    /// <summary>
    /// The state is checked at every call, so handler choice follows state changes. In-game takes
    /// precedence over lobby.
    /// </summary>
    private FPVPExceptionHandler GetExceptionHandler()
    {
        if (FPVPManger.Instance.IsInPVPGame())
        {
            return inGameHandler;
        }
        else if (FPVPManger.Instance.IsInPVPLobby())
        {
            return lobbyHandler;
        }
        else
        {
            return defaultHandler;
        }
    }

    public virtual void AttachEvent()
    {
    }

    public virtual void DetachEvent()
    {
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.GCP_CONN_CLOSE);
    }

    /// <summary>
    /// Every event key gets the same priority, 0.
    /// </summary>
    public int GetListenerPriority(uint eventKey)
    {
        return 0;
    }

    /// <summary>
    /// Returns false on every path, including notifications it handled.
    /// </summary>
    private bool HandlePVPMatchNotify(ushort msgID, ref protocol.CSMsgBody pkg)
    {
        if (msgID != protocol.ushort_msg_ID.ID_C2M_MATCH_NOTIFY)
        {
            FDebug.LogError("invalid msgId=" + msgID);
            return false;
        }

        protocol.CSMatchNotify matchNotify = pkg.stMatchNotify;
        if (matchNotify == null)
        {
            FDebug.LogError(matchNotify + " is not an valid CSMatchNotify");
            return false;
        }

        bool resolved = false;

        switch ((protocol.MatchOpType)(matchNotify.chOperation))
        {
            // A leave-match notice needs no action here. An end-match notice is forwarded to the
            // current handler.
            case protocol.MatchOpType.MATCH_OP_LEAVE_MATCH:
                resolved = true;
                break;
            case protocol.MatchOpType.MATCH_OP_NOTIFY_END_MATCH:
                OnReceivedEndMatch(matchNotify.stMatchDataNotify.stEndMatchNotify);
                resolved = true;
                break;
            default:
                resolved = true;
                break;
        }

        if (!resolved)
        {
            FDebug.LogError("solve " + (protocol.MatchOpType)(matchNotify.chOperation) + " failed!");
        }

        return false;
    }

    public void BackgroundTimeout()
    {
        GetExceptionHandler().BackgroundTimeout();
    }

    public void HeartBeatTimeout()
    {
        GetExceptionHandler().HeartBeatTimeout();
    }

    /// <summary>
    /// With the defaults, retError 0 and isReconnectError false, the in-game handler shows no
    /// popup.
    /// </summary>
    public void OnPVPNetDisconnected(int retError = 0, bool isReconnectError = false)
    {
        GetExceptionHandler().OnPVPNetDisconnected(retError, isReconnectError);
    }

    public void OnReceivedEndMatch(protocol.CSMatchEndMatchNotify notifyData)
    {
        GetExceptionHandler().OnReceivedEndMatch(notifyData);
    }
}
