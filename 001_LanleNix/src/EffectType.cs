/// <summary>
/// Kinds of effect record (iEffectType): weapon effects are the ones a weapon plays.
/// </summary>
public enum EffectType
{
    EFFECT_TYPE_WEAPON = 1,
}
