/// <summary>What starts a spawn wave: a level event, an event then itself, itself, or a timer.</summary>
public enum SpawnWaveActiveType
{
    SWAT_Auto = 0,
    SWAT_Timer = 1,
    SWAT_Event = 2,
    SWAT_EventAuto = 3,
}
