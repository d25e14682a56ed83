/// <summary>The kind of PVP match being searched.</summary>
public enum MatchType
{
    Normal = 0,
    LM = 1,
    Bounty = 2,
}
