namespace LanleNix
{
    /// <summary>
    /// Skill IDs reported for damage that no table skill made. Negative, beside the -999 that
    /// SkillEffectDamage sends for damage set on the effect itself.
    /// </summary>
    public enum SkillEffectType
    {
        SET_BLOCK = -998,
    }
}
