/// <summary>
/// In-level event ids the client itself sends to the level script (FTaskLevel.SendInLevelEvent),
/// apart from the ids the level data names and the tutorial waves from 1001.
/// </summary>
public enum TaskEventType
{
    /// <summary>The player opens fire.</summary>
    C_FIREOPEN = 900,
}
