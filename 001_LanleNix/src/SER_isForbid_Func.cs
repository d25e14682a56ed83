/// <summary>
/// Function ids of the game-centre ban.
/// </summary>
public enum SER_isForbid_Func
{
    Forbid_Func_Cannot_Enter_Gamecenter = 613,
}
