/// <summary>The task system an event counts for: daily tasks (1) or main tasks (2).</summary>
public enum TASKMODE
{
    DAILY = 1,
}
