/// <summary>
/// Role-manager names for the lobby messages (protocol.MsgID) the client sends about the role.
/// </summary>
public enum tag_cs_Code
{
    CS_REQ_GAMECONSUME = protocol.MsgID.MSGID_GAME_CONSUME_REQ,
    CS_DESTROY_ITEM = protocol.MsgID.MSGID_DESTROY_NOTIFY,
}
