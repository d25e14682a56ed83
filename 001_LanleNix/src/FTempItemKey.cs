/// <summary>The kinds of answer FTempCache keeps until the game can take them.</summary>
public enum FTempItemKey
{
    NA = 0,
    GAME_END_RSP_DATA = 1,
    GAME_RAND_RSP_DATA = 2,
}
