/*
 * Gives game-logic names to five MsgID values, so each member equals its MsgID counterpart as an
 * int.
 */
namespace protocol
{
    public enum CSMsgGameLogic
    {
        msgIDFriendsLevelListReq = (int)MsgID.MSGID_FRIENDS_LEVEL_REQ,
        msgIDFriendsLevelListRsp = (int)MsgID.MSGID_FRIENDS_LEVEL_RSP,
        msgIDClientSweepReq = (int)MsgID.MSGID_RAIDS_REQ,
        msgIDClientSweepRsp = (int)MsgID.MSGID_RAIDS_RES,
        msgIDUpdateRoleData = (int)MsgID.MSGID_UPDATE_ROLE_DATA,
    }
}
