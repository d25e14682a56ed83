/// <summary>Message numbers of the offline PVP messages.</summary>
public enum NetMsgDef
{
    MSG_OFFLINE_PVP_START_REQ = 250,
    MSG_OFFLINE_PVP_START_RSP = 251,
    MSG_OFFLINE_PVP_ENDGAME_REQ = 252,
    MSG_OFFLINE_PVP_ENDGAME_RSP = 253,
}
