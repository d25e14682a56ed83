/// <summary>
/// Commands of a recorded multi-player frame.
/// </summary>
public enum MultiPlayerControllCommand
{
    SYNC_MOVE = 1,
}
