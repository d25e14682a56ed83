/// <summary>
/// Settings-panel name for the guest transfer lobby message (protocol.MsgID).
/// </summary>
public enum EClientMsgID
{
    E_CS_GUEST_TRANSFER_OUT = protocol.MsgID.MSGID_GUEST_TRANSFER_OUT_REQ,
}
