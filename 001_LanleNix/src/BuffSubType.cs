/// <summary>
/// What a buff does (ResBuffCfg.iSubType), for the lookups that find a buff by its effect.
/// </summary>
public enum BuffSubType
{
    NONE = 0,
    PASSIVE = 1,
    BST_INVINCIBLE = 2,
    DuBuffEffect_Accuracy = 3,
    kFPawnBtWeaponRocketFireMode = 4,
    BUFF_M88cd_RPG = 21,
    BUFF_APScpit_SpecAmmo = 22,
    BUFF_BULLET_BARBWIRE = 23,
    BUFF_MostImprEXPLO_SpecAmmo = 25,
}
