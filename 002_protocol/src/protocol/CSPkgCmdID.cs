/*
 * Gives short command names to six MsgID codes: game end, new challenge, and festival activity
 * challenge-end requests and responses.
 */
namespace protocol
{
    public enum CSPkgCmdID
    {
        CMD_GAME_END_REQ = (int)MsgID.MSGID_GAME_END_REQ,
        CMD_GAME_END = (int)MsgID.MSGID_GAME_END_RSP,
        CMD_CHLG = (int)MsgID.MSGID_NEW_CHLG_REQ,
        CMD_CHLG_RES = (int)MsgID.MSGID_NEW_CHLG_RES,
        CMD_FESTIVAL_END = (int)MsgID.MSGID_FESTIVAL_ACTIVITY_CHLG_END_REQ,
        CMD_FESTIVAL_MODE = (int)MsgID.MSGID_FESTIVAL_ACTIVITY_CHLG_END_RSP,
    }
}
