/// <summary>
/// What a buff does (ResBuffCfg.iSubType), for the lookups that find a buff by its effect. The
/// armour defences (BUFF_SUB_TYPE) take 1 to 6.
/// </summary>
public enum BuffSubType
{
    PASSIVE = 11,
    BST_INVINCIBLE = 12,
    DuBuffEffect_Accuracy = 13,
    kFPawnBtWeaponRocketFireMode = 14,
    BUFF_M88cd_RPG = 21,
    BUFF_APScpit_SpecAmmo = 22,
    BUFF_BULLET_BARBWIRE = 23,
    BUFF_MostImprEXPLO_SpecAmmo = 25,
}
