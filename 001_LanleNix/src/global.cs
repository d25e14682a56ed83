/// <summary>Ids of the global config table the activities read.</summary>
public static class global
{
    public const int MULTI_EXP_LEVEL_LIMIT_ID = 50090;
}
