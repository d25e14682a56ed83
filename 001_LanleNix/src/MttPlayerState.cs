/// <summary>A tournament player's state.</summary>
public enum MttPlayerState
{
    STATE_SIGNED = 0,
    STATE_PLAYING = 1,
    STATE_HAS_RANK = 2,
}
