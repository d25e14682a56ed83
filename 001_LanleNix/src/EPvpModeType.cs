/// <summary>PVP match sub types.</summary>
public enum EPvpModeType
{
    MODE_POINTCOMPETE = 1,
    MODE_BOUNTY = 2,
}
