/// <summary>
/// Role-manager names for the lobby messages (protocol.MsgID) the server sends about the role.
/// </summary>
public enum tag_sc_Code
{
    SC_RSP_STOCK = (int)protocol.MsgID.MSGID_STRENGTHEN_ROLE_RSP,
    SC_UPDATEROLEDATA = (int)protocol.MsgID.MSGID_UPDATE_ROLE_DATA,
    SC_ADD_PLAYLIST = (int)protocol.MsgID.MSGID_ADD_PLAY_LIST_RSP,
    SC_RSP_WARBLESSING = (int)protocol.MsgID.MSGID_WAR_BLESSING_CHANGE_NOTIFY,
    SC_NOTIFY_ATTRPOINTCHANGE = (int)protocol.MsgID.MSGID_ATTR_POINT_CHANGE,
    SC_NOTIFY_VIGORCHANGE = (int)protocol.MsgID.MSGID_VIGOR_CHANGE,
    SC_RSP_GAMECONSUME = (int)protocol.MsgID.MSGID_GAME_CONSUME_RES,
    SC_DESTROY_ITEM = (int)protocol.MsgID.MSGID_DESTROY_NOTIFY,
    SC_RSP_SKINTASKINFORENEW = (int)protocol.MsgID.MSGID_SKIN_RES,
    SC_NOTIFY_SKIPCHLG_INFO_RENEW = (int)protocol.MsgID.MSGID_SKIPCHLG_CHANGE_NOTIFY,
}
