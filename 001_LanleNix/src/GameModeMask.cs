/// <summary>Game modes a trait works in (bits).</summary>
[System.Flags]
public enum GameModeMask
{
    GAME_MODE_LEVEL = 1,
    GAME_MODE_CHLG = 2,
    GAME_MODE_PVP = 4,
    GAME_MODE_FREEMOVE = 8,
}
