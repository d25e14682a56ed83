/// <summary>
/// The free move PVP settings; the damage number style is the default read.
/// </summary>
public enum EFreeMovePVPSettingType
{
    DAMAGE_NUMBER_TYPE = 0,
}
