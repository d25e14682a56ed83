/// <summary>
/// What a buff acts on (ResBuffCfg.iTargetType): the pawn itself, or each of its weapons. The
/// buff manager makes an FBuffPawn or an FBuffWeapon from it.
/// </summary>
public enum BuffTargetType
{
    E_BuffTarget_Player = 1,
    E_BuffTarget_Weapon = 2,
    BUFF_TARGET_PAWN = E_BuffTarget_Player,
    BUFF_TARGET_WEAPON = E_BuffTarget_Weapon,
    BTT_SINGEL = E_BuffTarget_Player,
}
