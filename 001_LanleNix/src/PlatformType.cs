/// <summary>The platform a player signed in with (MSDK's login result); None when not signed in.</summary>
public enum PlatformType
{
    None = 0,
    Un_Login = None,
    INVALID = None,
    Weixin = 1,
    QQ = 2,
    QQHall = 4,
    Guest = 5,
}
