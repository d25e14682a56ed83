/// <summary>Function lock ids of the new challenge and the in-game time guide.</summary>
public static class FUNC_TYPE
{
    public const int NEW_CHLG = 45;
    public const int GUIDE_IN_GAME_TIME_MOVE = 46;
}
