/// <summary>Operations of the seven-day task messages (protocol.SevenTaskOpType).</summary>
public enum FKCSSevenTaskOpType
{
    CS_TASK_OP_GETALL = protocol.SevenTaskOpType.SEVENTASK_ALL,
    CS_TASK_OP_GETAWARD = protocol.SevenTaskOpType.SEVENTASK_GETAWARD,
    CS_TASK_OP_UPDATE = protocol.SevenTaskOpType.SEVENTASK_UP,
}
