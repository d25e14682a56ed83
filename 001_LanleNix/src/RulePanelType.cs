/// <summary>
/// The rule pages of the rule panel; each shows the rule table rows whose iType equals it.
/// </summary>
public enum RulePanelType
{
    MAIN_ROLE = 1,
    LANS,
    PVP,
    PASS,
    CHLG,
    CHLG_VS,
    TEAM_PVE,
    PVE_STRATEGY,
    AlarmTask,
    HaulBack,
    PULLNEW,
    Competition,
    Bounty,
    Expedition,
    OLDER_MODE,
}
