/// <summary>
/// Where the platform SDK shares to: a BeeTalk chat or the BeeTalk buzz feed.
/// </summary>
public enum ShareTargetScene
{
    BTChat = 0,
    BTBuzz = 1,
}
