/*
 * Opcodes for heartbeat request and response, equal to their MsgID values.
 */
namespace protocol
{
    public enum OpCode
    {
        OPCODE_CS_HEART_BEAT_REQ = (int)MsgID.MSGID_HEART_BEAT_REQ,
        OPCODE_CS_HEART_BEAT_RES = (int)MsgID.MSGID_HEART_BEAT_RES,
    }
}
