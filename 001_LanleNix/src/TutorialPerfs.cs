/// <summary>
/// Keys of the tutorial flags kept in the player's server data.
/// </summary>
public enum TutorialPerfs
{
    TP_LansSkillTuorial = 101,
}
