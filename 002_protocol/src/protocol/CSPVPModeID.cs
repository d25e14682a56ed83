/*
 * Maps the PVP mode request code onto MsgID.MSGID_PVP_MODE_REQ.
 */
namespace protocol
{
    public enum CSPVPModeID
    {
        CS_PVP_MODE_REQ = (int)MsgID.MSGID_PVP_MODE_REQ,
    }
}
