/// <summary>
/// The hints a pointing finger can show.
/// </summary>
public enum FingerAndDescType
{
    TeamPveReliveTeammate = 1,
}
