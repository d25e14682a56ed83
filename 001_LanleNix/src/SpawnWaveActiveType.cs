/// <summary>
/// What starts a spawn wave: the level on its own, a timer, an event, or an event then the level.
/// </summary>
public enum SpawnWaveActiveType
{
    SWAT_Auto = 0,
    SWAT_Timer = 1,
    SWAT_Event = 2,
    SWAT_EventAuto = 3,
}
