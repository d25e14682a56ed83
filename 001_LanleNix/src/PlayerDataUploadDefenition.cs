/// <summary>
/// Report ids of the first lesson's mercenary choice.
/// </summary>
public enum PlayerDataUploadDefenition
{
    REPORT_TUTORIAL_NEWBIE_SELECT_LANSQUENET = 20201,
    REPORT_TUTORIAL_NEWBIE_SELECT_LANSQUENET_COMFORM,
    REPORT_TUTORIAL_NEWBIE_INTO_LEVEL,
}
