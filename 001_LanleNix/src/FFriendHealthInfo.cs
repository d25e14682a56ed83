/// <summary>
/// Plain data holder with two public integer fields and no logic of its own.
/// </summary>
public class FFriendHealthInfo
{
    public int HealthDeadTime;
    public int HealthDeadTimeCurrent;
}
