/// <summary>
/// Role-manager names for the lobby messages (protocol.MsgID) the server sends about the role.
/// </summary>
public enum tag_sc_Code
{
    SC_RSP_STOCK = protocol.MsgID.MSGID_STRENGTHEN_ROLE_RSP,
    SC_UPDATEROLEDATA = protocol.MsgID.MSGID_UPDATE_ROLE_DATA,
    SC_ADD_PLAYLIST = protocol.MsgID.MSGID_ADD_PLAY_LIST_RSP,
    SC_RSP_WARBLESSING = protocol.MsgID.MSGID_WAR_BLESSING_CHANGE_NOTIFY,
    SC_NOTIFY_ATTRPOINTCHANGE = protocol.MsgID.MSGID_ATTR_POINT_CHANGE,
    SC_NOTIFY_VIGORCHANGE = protocol.MsgID.MSGID_VIGOR_CHANGE,
    SC_RSP_GAMECONSUME = protocol.MsgID.MSGID_GAME_CONSUME_RES,
    SC_DESTROY_ITEM = protocol.MsgID.MSGID_DESTROY_NOTIFY,
    SC_RSP_SKINTASKINFORENEW = protocol.MsgID.MSGID_SKIN_RES,
    SC_NOTIFY_SKIPCHLG_INFO_RENEW = protocol.MsgID.MSGID_SKIPCHLG_CHANGE_NOTIFY,
}
