/// <summary>
/// What the unlock-code panel unlocks: a weapon or a mercenary.
/// </summary>
public enum UnlockWLCodeType
{
    Weapon = 0,
    Lansquenet = 1,
}
