/// <summary>
/// Function ids of the game-centre lock.
/// </summary>
public enum POP_FUNC
{
    POP_FUNC_GAMECENTER = 614,
}
