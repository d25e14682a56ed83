/// <summary>
/// Which stand-alone tutorial (room or PK watch) is driving the screen now; NULL when none.
/// </summary>
public enum InTutorialPhase
{
    NULL = 0,
    ROOM,
    PK,
}
