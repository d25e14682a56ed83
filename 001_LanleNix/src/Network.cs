/*
 * Delegate types for connect results and for connect and disconnect notices, plus heartbeat target
 * types 0 and 1.
 */
using System.Collections.Generic;


#region Delegate


public delegate void ConnectResultCallBack(bool success, int errorID);

public delegate void ConnectedNotify();

public delegate void DisconnectedNotify(int retCode);

#endregion

public enum EHeartBeatType
{
    NET_MAINTAINER_TYPE_GAMESVR,
    NET_MAINTAINER_TYPE_PVPSVR
}
