/*
 * Announcement playback order (in turn or random) and account type codes.
 */
namespace protocol
{
    public enum AnnouncementPlayStyleDef : int
    {
        PLAY_IN_TURN=1,
        PLAY_IN_RAND=2,
    }

    public enum AccountType : int
    {
        AccountType_qq=0,
        AccountType_wx=1,
    }
    
}
