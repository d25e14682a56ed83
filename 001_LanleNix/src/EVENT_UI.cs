/// <summary>
/// What the invitation page refresh (FEventDefine.JalvoLiaEvent_InvitationPageRefresh) reports in
/// param1: the GiftInvitationOpType whose reply arrived.
/// </summary>
public enum EVENT_UI
{
    FREFRESH_FINVITE_VIEW = 1,              // GiftInvitationOpType_GetInvitationInfo
    FREFRESH_FINVITE_SEND_MSG_FRIEND = 5,   // GiftInvitationOpType_SetInvitationTime
}
