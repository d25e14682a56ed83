/// <summary>
/// The kinds of WeChat share button, written into the share JSON by number.
/// </summary>
public enum WXButtonType
{
    WXButtonType_App = 0,
    App = WXButtonType_App,
    WXButtonType_Rank,
    WXButtonType_Url,
}
