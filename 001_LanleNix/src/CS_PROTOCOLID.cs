/// <summary>Message numbers of the end-of-game draw.</summary>
public enum CS_PROTOCOLID
{
    CS_PROTOCOLID_GAME_END_RAND_REQ = protocol.MsgID.MSGID_GAME_RAND_REQ,
    CS_PROTOCOLID_GAME_END_RAND = protocol.MsgID.MSGID_GAME_RAND_RSP,
}
