/// <summary>Flags of a PVP match.</summary>
[System.Flags]
public enum EPvpGameFlag
{
    ePvpGameFlag_DisablePvpReconnect = 1,
    ePvpGameFlag_DisableTimedCachedShot = 2,
    ePvpGameFlag_FreeMove = 4,
}
