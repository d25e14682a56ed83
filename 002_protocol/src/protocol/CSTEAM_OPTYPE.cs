/*
 * Gives numeric codes 1 to 27 to team operations, each marked as a request or a notification.
 */
namespace protocol
{
    public enum CSTEAM_OPTYPE
    {
        /// <summary>
        /// Numbering starts at 1, so a value of 0 cast to this enum names no member.
        /// OP_CREATETEAM_REQ, OP_SYNC_DATA_NOTIFY, OP_SINGLEMATCH_REQ, OP_BREATH_REQ and
        /// OP_REMOVERINVITER_NOTIFY have no counterpart of the other kind. Every other REQ is
        /// followed directly by its NOTIFY.
        /// </summary>
        OP_CREATETEAM_REQ = 1,
        OP_JOINTEAM_REQ = 2,
        OP_JOINTEAM_NOTIFY = 3,
        OP_QUITTEAM_REQ = 4,
        OP_QUITTEAM_NOTIFY = 5,
        OP_KICK_REQ = 6,
        OP_KICK_NOTIFY = 7,
        OP_READY_REQ = 8,
        OP_READY_NOTIFY = 9,
        OP_START_REQ = 10,
        OP_START_NOTIFY = 11,
        OP_TEAM_CHAT_REQ = 12,
        OP_TEAM_CHAT_NOTIFY = 13,
        OP_INVITE_REQ = 14,
        OP_INVITE_NOTIFY = 15,
        OP_BEINVITE_REQ = 16,
        OP_BEINVITE_NOTIFY = 17,
        OP_SYNC_DATA_NOTIFY = 18,
        OP_SINGLEMATCH_REQ = 19,
        OP_CANCEL_REQ = 20,
        OP_CANCEL_NOTIFY = 21,
        OP_BREATH_REQ = 22,
        OP_REMOVERINVITER_NOTIFY = 23,
        OP_MEMBERREFRESH_REQ = 24,
        OP_MEMBERREFRESH_NOTIFY = 25,
        OP_CHANGETEAM_REQ = 26,
        OP_CHANGETEAM_NOTIFY = 27,
    }
}
