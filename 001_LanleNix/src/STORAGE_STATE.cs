/// <summary>
/// The sub-screen the storage state opens on: the plain storage, the mercenaries, or the weapon comparison.
/// </summary>
public enum STORAGE_STATE
{
    STATE_NORMAL = 0,
    STATE_LANSQUENET,
    STATE_WEAPON_COMPARE,
}
