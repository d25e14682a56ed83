/// <summary>Special drop modes of activities.</summary>
public enum OperateTime
{
    OPERATE_TYPE_OP_CRAZY_MODE = 1,
}
