/// <summary>Team numbers of a match.</summary>
public static class MatchTeamDef
{
    public const int E_KT_RED = 0;
}
