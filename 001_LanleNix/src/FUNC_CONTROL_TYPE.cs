/// <summary>
/// Function ids of the weapon try-out ban.
/// </summary>
public enum FUNC_CONTROL_TYPE
{
    FUNC_CONTROL_WEAPON_TRYOUT = 610,
}
