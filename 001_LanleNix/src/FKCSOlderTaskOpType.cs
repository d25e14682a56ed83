/// <summary>Operations of the returning-player task messages (protocol.OlderTaskOpType).</summary>
public enum FKCSOlderTaskOpType
{
    CS_TASK_OP_GETALL = protocol.OlderTaskOpType.OLDERTASK_ALL,
    CS_TASK_OP_GETAWARD = protocol.OlderTaskOpType.OLDERTASK_GETAWARD,
    CS_TASK_OP_UPDATE = protocol.OlderTaskOpType.OLDERTASK_UP,
}
