/// <summary>
/// Item parts a weapon manager can be using as its current skill.
/// </summary>
public enum EItemPartType
{
    EItemPartType_LansquenetSpecialShoot = 1,
}
