/// <summary>Operations of the seven-day task messages.</summary>
public enum FKCSSevenTaskOpType
{
    CS_TASK_OP_GETALL = 1,
    CS_TASK_OP_GETAWARD = 2,
    CS_TASK_OP_UPDATE = 3,
}
