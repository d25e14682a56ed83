/// <summary>Where an MSDK share goes: a QQ chat or space, a WeChat chat or timeline.</summary>
public enum ShareTargetType
{
    QQSession = 0,
    QQZone = 1,
    WXSession = 2,
    WXTimeline = 3,
}
