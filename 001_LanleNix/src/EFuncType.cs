/// <summary>
/// Function ids the lock and ban checks take.
/// </summary>
public enum EFuncType
{
    eChallengeV2 = 604,
    EFT_GUILD_GIFT = 605,
    EFT_GUILD_DILATATION = 606,
    EWF_BigHeadPK = 607,
    EWF_GetResources = 608,
    EWF_KingOfFighters4v4 = 609,
}
