/// <summary>
/// Which button a player pressed, sent with the tutorial click events (param1, read back as an
/// int). The tutorial steps wait for these numbers: 0 the level page, 6 the task list, 7 back from
/// it, 8 the shop, 11 the PK page, 13 its 1v1 button, 14 back from armour. The PVE button sends the
/// number of TutorialPhase.TUTORIAL_PVE, the step it opens.
/// </summary>
public enum TutorialClick
{
    BUTTON_MAIN_LEVEL = 0,
    BUTTON_LEVEL_START = 1,
    BUTTON_MAIN_CHALLENG = 2,
    BUTTON_Chalg_Level_Start = 3,
    BUTTON_TEAM_RETURN = 4,
    BUTTON_CLOSE_ACTORPAGE = 5,
    BUTTON_MAIN_TASK = 6,
    BUTTON_TASK_RETURN = 7,
    BUTTON_MAIN_SHOP = 8,
    BUTTON_MAIN_PK = 11,
    BUTTON_PK_OneToOne = 13,
    BUTTON_AROMR_RETURN = 14,
    BUTTON_MAIN_PVE = TutorialPhase.TUTORIAL_PVE,
}
