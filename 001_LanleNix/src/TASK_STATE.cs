/// <summary>
/// An achievement's state (protocol ACHIEVEMENT_STATE_*): its reward taken (a medal), or reached
/// with its reward still to receive.
/// </summary>
public enum TASK_STATE
{
    COMPLETE = protocol.protocolMacros.ACHIEVEMENT_STATE_REWARD,
    ERECEIVED = protocol.protocolMacros.ACHIEVEMENT_STATE_FINISH,
}
