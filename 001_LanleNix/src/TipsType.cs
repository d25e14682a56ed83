/// <summary>
/// Which set of level loading tips to show: team play or the crusade.
/// </summary>
public enum TipsType
{
    TipsType_Team = 1,
    TipsType_Crom = 2,
}
