/// <summary>Match buff types.</summary>
public enum EBuffType
{
    BUFFTYPE_BOSS_SKILL = 1,
}
