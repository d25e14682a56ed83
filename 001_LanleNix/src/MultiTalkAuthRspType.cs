/// <summary>Voice chat answers.</summary>
public enum MultiTalkAuthRspType
{
    MultiTalkAuthRspType_Auth = 1,
    MultiTalkAuthRspType_QQGetSig = 2,
    MultiTalkAuthRspType_GetRoomIdCrc32 = 3,
}
