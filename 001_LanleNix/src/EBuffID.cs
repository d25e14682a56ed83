/// <summary>
/// Buff table IDs the code checks by name: the ammo buffs of the PVP path and of the challenge.
/// </summary>
public enum EBuffID
{
    BUFF_PVPPATH1 = 8001,
    BUFF_CHLGMAS_VT08 = 7008,
}
