/*
 * Gives the in-game reconnect request MsgID a name under GCPWrapPkg.Fields.
 */
namespace protocol
{
    public class GCPWrapPkg
    {
        public enum Fields
        {
            stCSPvpInGameReconnectReq = (int)MsgID.MSGID_PVP_INGAME_RECONNECT_REQ,
        }
    }
}
