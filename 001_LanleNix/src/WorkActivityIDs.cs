/// <summary>Activity requests of the login; the activity centre asks for every activity.</summary>
public static class WorkActivityIDs
{
    public const protocol.WFActivityType HUODONGZHONGXIN = protocol.WFActivityType.WF_ACTIVITY_TYPE_INVALID;
}
