/// <summary>
/// Pop message ids of the league broadcasts and marquee.
/// </summary>
public enum EPopType
{
    LmMarqueePromoteMessage = 800401,
    LmMarqueePlaceMessage,
    LmBroadcastKillGod,
    LmBroadcastGodFirstChange,
    LmBroadcastBeGod,
    LmBroadcastKillBestGod,
}
