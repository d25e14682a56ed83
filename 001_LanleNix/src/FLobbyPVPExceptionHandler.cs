/*
 * Lobby handler where every PVP exception callback is an empty no-op, so lobby events trigger no
 * reaction.
 */
using UnityEngine;
using protocol;

public class FLobbyPVPExceptionHandler : FPVPExceptionHandler
{
    public override void BackgroundTimeout()
    {
    }

    public override void HeartBeatTimeout()
    {
    }

    public override void OnPVPNetDisconnected(int retError, bool isReconnectError)
    {
    }

    override public void OnReceivedEndMatch(CSMatchEndMatchNotify notifyData)
    {
    }
}
