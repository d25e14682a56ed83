/// <summary>
/// Priorities of the game pauses (FGameRoot.PauseGame): a pause is only lifted by a resume of at
/// least its priority.
/// </summary>
public static class FPauseType
{
    public const int BOSS_INTRO_WND = 1;
    public const int TEAMPVEOVER = 2;
}
