/*
 * Declares the numbers for offline events: error codes, the operations on stored events such as
 * get, notify, handle, mark read and delete by type, and the event kinds.
 */
namespace protocol
{
    public enum OflnEvtErrCode
    {
        OFLNEVT_ERR_DBERR = -63001,
        OFLNEVT_ERR_EVTNOTEXIST = -63002,
        OFLNEVT_ERR_FULL = -63003,
        OFLNEVT_ERR_INVALIDEVTTYPE = -63004,
        OFLNEVT_ERR_REPEATEVT = -63005,
        OFLNEVT_ERR_SYSERR = -63006,
        OFLNEVT_ERR_ROLENOTEXIST = -63007,
        OFLNEVT_ERR_NEXTHANDLE = -63008,
    }
    
    public enum OflnEvtOp
    {
        OflnEvtOp_Get = 1,
        OflnEvtOp_Notify = 2,
        OflnEvtOp_Handle = 3,
        OflnEvtOp_SetRead = 4,
        OflnEvtOp_DelTypeEvt = 5,
    }
    
    public enum OflnEvtType
    {
        OflnEvtType_AddFriReq = 0,
        OflnEvtType_AddFriRes = 1,
        OflnEvtType_DelFriReq = 2,
        OflnEvtType_ChangeRes = 3,
        OflnEvtType_ConsumZCItem = 4,
        OflnEvtType_InvOffFriReq = 5,
        OflnEvtType_AcceptInvitation = 6,
        OflnEvtType_BanChatRoleReq = 7,
        OflnEvtType_PlayerSaved = 8,
        OflnEvtType_RankResult = 9,
        OflnEvtType_GunGodRank = 10,
        OflnEvtType_LmGrade = 11,
        /// <summary>
        /// Equals the count of event kinds before it, 0 through 11, so it can size a per-type array
        /// or bound a loop over the types.
        /// </summary>
        OflnEvtType_Num = 12,
    }
}
