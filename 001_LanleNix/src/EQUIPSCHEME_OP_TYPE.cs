/// <summary>
/// Operations of the weapon plan (equip scheme) request.
/// </summary>
public enum EQUIPSCHEME_OP_TYPE
{
    EQUIPSCHEME_OP_QUERY = 1,
    EQUIPSCHEME_OP_UPDATE = 2,
    EQUIPSCHEME_OP_SET = 3,
    EQUIPSCHEME_OP_UNLOCK = 4,
}
