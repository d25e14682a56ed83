/// <summary>The pause priorities (see FGameRoot.PauseGame) of the challenge mode's own pauses.</summary>
public static class EPauseSource
{
    public const int CHLG_REVIVE = 1;
}
