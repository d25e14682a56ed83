/*
 * Renames eight MsgID values under new names; each member casts its MsgID counterpart to int, so
 * the two numberings always agree and neither can drift on its own.
 */
namespace protocol
{
    public enum cs_packet_id
    {
        ID_CS_LOGIN_REQ = (int)MsgID.MSGID_LOGIN_REQ,
        ID_CS_LOGIN_RES = (int)MsgID.MSGID_LOGIN_RES,
        ID_CS_HEARTBEAT_REQ = (int)MsgID.MSGID_HEART_BEAT_REQ,
        ID_CS_MATCH_REQ = (int)MsgID.MSGID_MATCH_REQ,
        ID_CS_MATCH_RES = (int)MsgID.MSGID_MATCH_RES,
        ID_CS_MATCH_NOTIFY = (int)MsgID.MSGID_MATCH_NOTIFY,
        ID_CS_PVPSVR_HANDSHAKE_REQ = (int)MsgID.MSGID_PVPSVR_HAND_SHAKE_REQ,
        ID_CS_PVPSVR_HANDSHAKE_RES = (int)MsgID.MSGID_PVPSVR_HAND_SHAKE_RSP,
    }
}
