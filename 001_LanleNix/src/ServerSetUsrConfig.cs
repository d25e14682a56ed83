/// <summary>Keys of the settings the server keeps for the player.</summary>
public enum ServerSetUsrConfig
{
    UseLansZhuDongSkillTutorialTime = 1,
    TeamPVEReliveTeammateTutorialTime = 2,
    IsOpenAutoAnim = 3,
    IsGetZhuDongSkillLansTutorialShowed = 4,
    IsSideShowDamageNumber = 5,
}
