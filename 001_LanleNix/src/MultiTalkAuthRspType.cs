/// <summary>Voice chat answers.</summary>
public enum MultiTalkAuthRspType
{
    MultiTalkAuthRspType_GetRoomIdCrc32 = 3,
}
