/// <summary>Long spans of time in seconds.</summary>
public enum FKCommonHugeTime
{
    FKCHT_7DAY = 604800,
}
