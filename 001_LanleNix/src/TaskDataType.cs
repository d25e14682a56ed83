/// <summary>Level ids the task list can be rebuilt for; NULL rebuilds it for no level.</summary>
public static class TaskDataType
{
    public const int NULL = 0;
}
