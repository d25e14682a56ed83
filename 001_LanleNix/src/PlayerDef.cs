/// <summary>
/// Enums for player events, attack poses, comparisons, response counts, team sides, pickup
/// directions, bunker camps and refine attributes, all numbered from 0 in declaration order.
/// </summary>
public enum EPlayerEvent
{
    EPlayerEvent_None,
    EPlayerEvent_StartShooting,
    EPlayerEvent_StopShooting,
    EPlayerEvent_AimingStart,
    EPlayerEvent_AimingEnd,
    EPlayerEvent_MoveStart,
    EPlayerEvent_MoveEnd,
    EPlayerEvent_ThrowGrenade,
    EPlayerEvent_LaunchRocket,
    EPlayerEvent_Stand,
    EPlayerEvent_Crouch,
    EPlayerEvent_StartChangeWeapon,
    EPlayerEvent_FinishChangeWeapon,
    EPlayerEvent_OrderLansquenetAttack,
    EPlayerEvent_EndLansquenetAttack,
    /// <summary>
    /// The InHealth entries are 15 to 18, so level n from 0 to 3 is EPlayerEvent_InHealth0 + n.
    /// </summary>
    EPlayerEvent_InHealth0,
    EPlayerEvent_InHealth1,
    EPlayerEvent_InHealth2,
    EPlayerEvent_InHealth3,
    EPlayerEvent_Max,
}

public enum EAttackPoseType
{
    EAttackPoseType_None,
    EAttackPoseType_Crouch_L,
    EAttackPoseType_Crouch_R,
    EAttackPoseType_Stand_L,
    EAttackPoseType_Stand_R,
    EAttackPoseType_Hijack,
    EAttackPoseType_Stand_Shoot,
    EAttackPoseType_LeftEdge,
    EAttackPoseType_RightEdge,
}

public enum ECheckOperType
{
    ECheckOperType_Great,
    ECheckOperType_Equal,
    ECheckOperType_Less,
}

public enum ERspOrderNumType
{
    ERspOrderNum_None,
    /// <summary>
    /// Each name matches its value, One 1 through Ten 10, so (ERspOrderNumType)n gives the count
    /// name for n from 1 to 10; AllBot is 11.
    /// </summary>
    ERspOrderNum_One,
    ERspOrderNum_Two,
    ERspOrderNum_Three,
    ERspOrderNum_Four,
    ERspOrderNum_Five,
    ERspOrderNum_Six,
    ERspOrderNum_Seven,
    ERspOrderNum_Eight,
    ERspOrderNum_Nine,
    ERspOrderNum_Ten,
    ERspOrderNum_AllBot,
}

public enum ETeamType
{
    ETeamType_Enemy,
    ETeamType_Ally,
}

/// <summary>
/// internal, so this enum and BunkerCampType are visible only inside their own assembly.
/// </summary>
internal enum EPickUpDirection
{
    PICKUP_DIR_LEFT,
    PICKUP_DIR_RIGHT,
}

internal enum BunkerCampType
{
    Team0_Type,
    Team1_type,
}

public enum ERefineAttrType
{
    REFINE_ATTR_NONE,
    REFINE_ATTR_CRITICAL_LEVEL,
    REFINE_ATTR_AGILITY,
    REFINE_ATTR_WEAPON_KNOWLEDGE,
    REFINE_ATTR_TACTICS_KNOWLEDGE,
    REFINE_ATTR_SKILL_POWER,
    /// <summary>
    /// REFINE_ATTR_MAX is 6, one past SKILL_POWER.
    /// </summary>
    REFINE_ATTR_MAX,
}
