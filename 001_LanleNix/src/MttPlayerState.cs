/// <summary>A tournament player's state.</summary>
public enum MttPlayerState
{
    STATE_HAS_RANK = 2,
}
