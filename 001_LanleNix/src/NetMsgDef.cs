/// <summary>Message numbers of the offline PVP messages, as the protocol's MsgID gives them.</summary>
public static class NetMsgDef
{
    public const ushort MSG_OFFLINE_PVP_START_RSP = (ushort)protocol.MsgID.MSGID_OFFLINE_PVP_RSP;
    public const ushort MSG_OFFLINE_PVP_ENDGAME_REQ = (ushort)protocol.MsgID.MSGID_OFFLINE_PVP_GAME_END_REQ;
    public const ushort MSG_OFFLINE_PVP_ENDGAME_RSP = (ushort)protocol.MsgID.MSGID_OFFLINE_PVP_GAME_END_RSP;
}
