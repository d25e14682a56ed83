
/// <summary>
/// Team PVE event keys as uint constants numbered 7000 through 7027 without gaps, twenty-eight in
/// all, in declaration order. The names mix upper-case and camel-case prefixes, yet the values form
/// one contiguous run, so membership can be tested as a range from 7000 to 7027. The block ends
/// well below 7501, where the auto-test keys start, so new keys can continue from 7028.
/// Online_GameUI_StartGame at 7007 sits inside the run even though it lacks the TeamPVE prefix.
/// </summary>
public class TeamPVEDefs
{
    public const uint TEAMPVE_CREATETEAM_SUCCESS = 7000;

    public const uint TEAMPVE_MEMBERLIST_UPDATE = 7001;

    public const uint TeamPVE_LeaveTeam = 7002;

    public const uint TeamPVE_TeamChat = 7003;

    public const uint TeamPVE_StartMatch = 7004;

    public const uint TeamPVE_TeamInfo_Update = 7005;

    public const uint TeamPVE_Cancle_Match = 7006;

    public const uint Online_GameUI_StartGame = 7007;

    public const uint TeamPVE_GameUI_CloseRevive = 7008;

    public const uint TeamPVE_GameUI_OpenRevive = 7009;

    public const uint TeamPVE_GameUI_PlayerDied = 7010;

    public const uint TeamPVE_GameUI_PlayerReborn = 7011;

    public const uint TeamPVE_GameUI_BossBorn = 7012;

    public const uint TeamPVE_GameUI_BossDied = 7013;

    public const uint TeamPVE_Invitee_Update = 7014;

    public const uint TeamPVE_Inviter_Update = 7015;

    public const uint TeamPVE_BeKick = 7016;

    public const uint TeamPVE_GameLevel_PauseLevelEventSound = 7017;

    public const uint TeamPVE_GameUI_EndGame = 7018;

    public const uint TeamPVE_GameUI_ShowKillNumberObj = 7019;

    public const uint TeamPVE_GameUI_ShowShootBossObj = 7020;

    public const uint TeamPVE_GameUI_RefreshTeamateID = 7021;

    public const uint TeamPVE_NetDelayUpdate = 7022;

    public const uint TeamPVE_GameUI_RefreshRebornCoin = 7023;

    public const uint TeamPVE_GameUI_ShowRankUpPanel = 7024;

    public const uint TeamPVE_SingleMatch_Fail = 7025;

    public const uint TeamPVE_CutScene_ShowBossName = 7026;

    public const uint TeamPVE_CutScene_HideBossName = 7027;
}
