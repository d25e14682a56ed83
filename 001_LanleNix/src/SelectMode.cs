/// <summary>
/// Which hand a weapon picked in storage goes to: the main weapon or the side weapon.
/// </summary>
public enum SelectMode
{
    SelectModeMajor = 0,
    SelectModeVice = 1,
}
