/// <summary>
/// An achievement's state (protocol ACHIEVEMENT_STATE_*): done, or its reward taken.
/// </summary>
public enum TASK_STATE
{
    COMPLETE = protocol.protocolMacros.ACHIEVEMENT_STATE_FINISH,
    ERECEIVED = protocol.protocolMacros.ACHIEVEMENT_STATE_REWARD,
}
