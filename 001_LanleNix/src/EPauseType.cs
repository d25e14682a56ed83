/// <summary>The pause priorities (see FGameRoot.PauseGame) the tutorial pauses and resumes the game with.</summary>
public static class EPauseType
{
    public const int PAUSE_TUTORIAL = 1;
}
