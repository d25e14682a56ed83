/// <summary>The task system an event counts for.</summary>
public enum TASKMODE
{
    DAILY = 0,
    MAIN = 1,
    ACHIEVEMENT = 2,
}
