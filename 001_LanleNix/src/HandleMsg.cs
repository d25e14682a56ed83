using protocol;

/// <summary>
/// Handles one message received on a connection: its ID and body.
/// </summary>
public delegate void HandleMsg(ushort msgID, CSMsgBody msgBody);
