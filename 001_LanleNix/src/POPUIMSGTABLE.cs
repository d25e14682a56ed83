/// <summary>
/// Pop message ids of the tutorial.
/// </summary>
public enum POPUIMSGTABLE
{
    TutorialMessages_CurrentWeaponNotSniper = 800101,
    TutorialMessages_SwitchWeaponFailure = 800102,
}
