/// <summary>A match player's game state.</summary>
public enum EPVPMatchPlayerState
{
    NONE = 0,
    LOADING = 1,
    INGAME = 2,
}
