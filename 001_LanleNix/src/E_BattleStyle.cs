/// <summary>
/// The battle styles of the festival battles.
/// </summary>
public enum E_BattleStyle
{
    EBS_SINGLE_NORMAL = 1,
    EBS_SINGLE_CRUSADE,
    EBS_NIGHT_MARE,
    EBS_NEW,
}
