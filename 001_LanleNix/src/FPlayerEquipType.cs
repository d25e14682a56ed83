/// <summary>
/// The equipment slots of a team-mate's info.
/// </summary>
public enum FPlayerEquipType
{
    FUIT_PRIVILEGE = 1,
    FUIT_HONOUR = 2,
}
