/// <summary>The studio logo's steps.</summary>
public enum PlayPhase
{
    BEFORE = 0,
    PLAYING = 1,
    OVER = 2,
}
