/// <summary>Daily task counters PVP results feed.</summary>
public enum DailyTaskID
{
    PVP_HEAD_SHOOT_ACC = 1,
    PVP_KILLS_ACC = 2,
}
