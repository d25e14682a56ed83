/// <summary>Activity requests of the login; the activity centre asks for every activity (type 0).</summary>
public static class WorkActivityIDs
{
    public const protocol.WFActivityType HUODONGZHONGXIN = protocol.WFActivityType.ACTIVITY_TYPE_UNVALID;
}
