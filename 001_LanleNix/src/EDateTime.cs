/// <summary>Seconds in a minute, an hour and a day.</summary>
public static class EDateTime
{
    public const int MINUTE_SECONDS = 60;
    public const int HOUR_SECONDS = 3600;
    public const int DAY_SECONDS = 86400;
}
