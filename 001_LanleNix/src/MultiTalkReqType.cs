/// <summary>Voice chat requests.</summary>
public enum MultiTalkReqType
{
    /// <summary>
    /// Zero, so a default-initialised request type reads as Null.
    /// </summary>
    MultiTalkReqType_Null = 0,
    MultiTalkReqType_Auth = 1,
    MultiTalkReqType_QQGetSig = 2,
    /// <summary>
    /// Shares the number 3 with MultiTalkAuthRspType_GetRoomIdCrc32.
    /// </summary>
    MultiTalkReqType_GetRoomIdCrc32 = 3,
}
