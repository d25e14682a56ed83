/// <summary>Message numbers of the activity messages.</summary>
public enum SvrMsg
{
    SVRMSG_ACTIVITYREQ = 36,
    SVRMSG_ACTIVITYRES = 37,
    SVRMSG_ACTIVITYUDREQ = 304,
    SVRMSG_ACTIVITYUDRES = 305,
}
