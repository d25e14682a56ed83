/// <summary>
/// Whether the new-player tutorial is running, paused between steps or done; NA until the role's
/// progress has been read.
/// </summary>
public enum TutorialStatus
{
    NA = 0,
    PROCESSING,
    PAUSE,
    DONE,
}
