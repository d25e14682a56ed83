/// <summary>
/// Kinds of weapon parallel effect trigger.
/// </summary>
public enum FParallelEffectType
{
    RunWeaponParallelEffect = 1,
}
