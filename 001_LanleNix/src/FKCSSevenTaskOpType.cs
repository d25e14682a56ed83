/// <summary>Operations of the seven-day task messages (protocol.SevenTaskOpType).</summary>
public enum FKCSSevenTaskOpType
{
    CS_TASK_OP_GETALL = (int)protocol.SevenTaskOpType.SEVENTASK_ALL,
    CS_TASK_OP_GETAWARD = (int)protocol.SevenTaskOpType.SEVENTASK_GETAWARD,
    CS_TASK_OP_UPDATE = (int)protocol.SevenTaskOpType.SEVENTASK_UP,
}
