/// <summary>A match player's game state.</summary>
public enum EPVPMatchPlayerState
{
    INGAME = 2,
}
