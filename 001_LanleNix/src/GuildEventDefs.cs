/// <summary>
/// Guild event keys as uint constants, numbered consecutively from 5600 to 5620 in declaration
/// order, twenty-one in all. The values sit apart from the PVP keys starting at 6000 and the team
/// keys starting at 7000, so they can share one uint key space with those keys, such as the key
/// GameEvent returns from GetKey. A new key would take 5621 to keep the run unbroken.
/// </summary>
public class GuildEventDefs
{
    public const uint Event_Guild_RefreshRecomList = 5600;

    public const uint Event_Guild_UpdateRecomInfo = 5601;

    public const uint Event_Guild_RefreshDetailInfo = 5602;

    public const uint Event_Guild_CloseCreateDialog = 5603;

    public const uint Event_Guild_OpenMainPanel = 5604;

    public const uint Event_Guild_RefreshRankList = 5605;

    public const uint Event_Guild_RefreshApplyList = 5606;

    public const uint Event_Guild_OpenAdminMember = 5607;

    public const uint Event_Guild_SelectGuildIcon = 5608;

    public const uint Event_Guild_OpenIconView = 5609;

    public const uint Event_Guild_RefreshBaseInfo = 5610;

    public const uint Event_Guild_RefreshMemberInfo = 5611;

    public const uint Event_Guild_RefreshLogView = 5612;

    public const uint Event_Guild_LeaveSuccess = 5613;

    public const uint Event_Guild_UpdateMemberItemInfo = 5614;

    public const uint Event_Guild_GetCfg_Done = 5615;

    public const uint Event_Guild_GetID_Done = 5616;

    public const uint Event_Guild_Dilatation_Done = 5617;

    public const uint Event_Guild_RefreshSelfRankMemberList = 5618;

    public const uint Event_Guild_GetLivenessGift_Done = 5619;

    public const uint Event_Guild_GetLivenessGiftCfg = 5620;
}
