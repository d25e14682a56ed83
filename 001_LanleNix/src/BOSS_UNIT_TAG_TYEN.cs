/// <summary>Boss tags of the soldier table.</summary>
public enum BOSS_UNIT_TAG_TYEN
{
    BUTT_HighDamage = 1,
    BUTT_HighDamageByDelay = 2,
}
