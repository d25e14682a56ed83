/// <summary>
/// UI enums for pop-up, red-point, left-button and storage types. Only EPopUIType is numbered
/// implicitly from None 0; storage types use -1 for ERROR and jump from VEHICLE 6 to GIFT 11.
/// </summary>
public enum EPopUIType
{
    None,
    WeaponFlaunt,
    LansquenetFlaunt,
    DiamondFlaunt,
    TaskAward,
    LevelUp,
    VIPLevelUp,
    DuwanWeiUp,
    AchieveAward,
    SpecialAward,
    Wish,
}

public enum ERedPointType
{
    Lansquenet = 1,
    Vehicle = 2,
    UnFinishTask = 3,
    ShakeGem = 4,
}

public enum ENM_LEFTBUTTON_TYPE
{
    LEFTBUTTON_TYPE_TEAM = 1,
    LEFTBUTTON_TYPE_STORAGE = 2,
    LEFTBUTTON_TYPE_CARD = 3,
}

public enum ENM_STORAGE_TYPE
{
    STORAGE_TYPE_ERROR = -1,
    STORAGE_TYPE_WEAPON = 0,
    STORAGE_TYPE_MAINROLE = 1,
    STORAGE_TYPE_LANSQUENET = 2,
    STORAGE_TYPE_FRAGILE = 3,
    STORAGE_TYPE_CONSUME = 4,
    STORAGE_TYPE_MATERIAL = 5,
    STORAGE_TYPE_VEHICLE = 6,
    STORAGE_TYPE_GIFT = 11,
}
