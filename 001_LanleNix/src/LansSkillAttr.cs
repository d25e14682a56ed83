/// <summary>
/// The trigger of a mercenary skill; CAST_ACTIVE_SKILL is an active one.
/// </summary>
public enum LansSkillAttr
{
    CAST_ACTIVE_SKILL = 9,
}
