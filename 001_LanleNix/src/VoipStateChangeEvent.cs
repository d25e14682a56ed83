/// <summary>
/// VOIP Event
/// 播放workStatus切换为free时抛出对应消息。
/// </summary>
public class VoipStateChangeEvent
{
    public ushort speakerCharID;//玩家角色ID
    public int speakTimeSec;//玩家已说话时间
    /// <summary>
    /// Raised when playback work status switches to free.
    /// </summary>
    public int nextSpeakCD = 0;//玩家可发言时间距离截至
}
