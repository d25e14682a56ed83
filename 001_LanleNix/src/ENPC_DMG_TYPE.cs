/// <summary>How a unit's health changed in a match.</summary>
public enum ENPC_DMG_TYPE
{
    ENPT_ReceiveDmgRed = 1,
    ENPT_DotDmgLava = 2,
    ENPT_HealInherentCurAdd = 3,
}
