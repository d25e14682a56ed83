/// <summary>
/// Enums for game mode, section type and exit-game type, all numbered from 0, so a default mode or
/// exit type reads as None and a default section as Tutorial.
/// </summary>
public enum JalvoLiaMode
{
    None,
    Level,
    Chlg,
    Pvp,
    TeamPVE,
    Tutorial,
    Festival,
    Replay,
    ChallengeNew,
    Expedition,
}

public enum ESectionType
{
    Tutorial,
    Normal,
    Endless,
}

public enum EExitGameType
{
    /// <summary>
    /// Values run from None 0 to Bounty 33 in declaration order, so an inserted entry renumbers all
    /// that follow.
    /// </summary>
    None,
    EnterMode,
    EnterLevel,
    EnterChlg,
    EnterNewChlg,
    EnterPVP,
    EnterTeamPVE,
    EnterFestival,
    EnterExpedition,
    PlayAgain,
    PlayLevelAgain,
    PlayChlgAgain,
    PlayNewChlgAgain,
    PlayPVPAgain,
    PlayTeamPVEAgain,
    PlayExpeditionAgain,
    PlayerRoomGameAgain,
    ReturnPVPFriendTeamPanel,
    ReturnTeamPVEFriendTeamPanel,
    OpenRanking,
    UpgradeWeapon,
    UpgradeLansquenet,
    UpgradeBazooka,
    UpgradeCarrier,
    ReturnToLogin,
    OpenDailyTask,
    FreeMoveTutorial,
    FestivalUpgradeWeapon,
    FestivalUpgradeLansquenet,
    Competition,
    OpenAchievePanel,
    UpgradeWeaponExpt,
    UpgradeLansquenetExpt,
    Bounty,
}
