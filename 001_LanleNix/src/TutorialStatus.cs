/// <summary>Whether the tutorial step is not started, running, paused or done.</summary>
public enum TutorialStatus
{
    NA = 0,
    PROCESSING = 1,
    PAUSE = 2,
    DONE = 3,
}
