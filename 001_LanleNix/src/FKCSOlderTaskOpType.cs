/// <summary>Operations of the returning-player task messages.</summary>
public enum FKCSOlderTaskOpType
{
    CS_TASK_OP_GETALL = 1,
    CS_TASK_OP_GETAWARD = 2,
    CS_TASK_OP_UPDATE = 3,
}
