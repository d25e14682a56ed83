/// <summary>
/// Declares 53 uint identifiers for tutorial steps, numbered without gaps from 5500 to 5552.
/// Relogin and cutscene markers come first, then lobby clicks, upgrades, matchmaking, PvP room
/// setup and armor choices. Section comments label only the first few groups. Later groups continue
/// the same count in declaration order without labels.
/// </summary>
public class TutorialEventDefs {
    public const uint Tutorial_NET_RELOGIN = 5500u;

    // cutscene event
    public const uint Tutorial_CUTSCENES_START = 5501u;
    /// <summary>
    /// The cutscene pair takes adjacent values, with start at 5501 and end at 5502.
    /// </summary>
    public const uint Tutorial_CUTSCENES_END = 5502u;

    // random event
    public const uint Tutorial_UI_USESKILL = 5503u;

    // trigger event
    public const uint Tutorial_GAME_END = 5504u;

    // lobby event
    public const uint Tutorial_UILOBBY_CLICK = 5505u;
    public const uint Tutorial_ENTER_HIREFRIENDS = 5506u;
    public const uint Tutorial_SELECT_HIREFRIEND = 5507u;
    public const uint Tutorial_CLICK_ENTERGAME = 5508u;
    public const uint Tutorial_SHOW_FIGHTFAIL = 5509u;
	public const uint Tutorial_CLICK_ENTERTEAM = 5510u;
    public const uint Tutorial_CLICK_PLAYERUPGRADE = 5511u;
	public const uint Tutorial_CLICK_PLAYEREQUIPSLOT = 5512u;
	public const uint Tutorial_CLICK_PLAYEREQUIPUPGRADE = 5513u;
	public const uint Tutorial_PLAYEREQUIP_UPGRADEEND = 5514u;
	public const uint Tutorial_PLAYEREQUIP_UPGRADECLOSE = 5515u;
    public const uint Tutorial_PLAYEREQUIP_RETURNTEAM = 5516u;
    public const uint Tutorial_UIOPERATING_ERROR = 5517u;
	public const uint Tutorial_WEAPONUPGRADE_OPERATING = 5518u;
    public const uint Tutorial_WEAPONSELECT_OPERATING = 5519u;
	public const uint Tutorial_UIPAGECHANGE_OPERATING = 5520u;
	public const uint Tutorial_TAKESKILLITEM_CHANGE = 5521u;
	public const uint Tutorial_UILEVELSELECT_CHANGE = 5522u;
    public const uint Tutorial_BUYITEMOP_ERROR = 5523u;
    public const uint Tutorial_UI_BUYBLESSING = 5524u;
    public const uint Tutorial_TaskSystem_Operating = 5525u;
    public const uint Tutorial_ShopSystem_Operating = 5526u;
    public const uint Tutorial_Skill_ThrowGrenade = 5527u;
    public const uint Tutorial_HIREFRIENDS_EnterStorage = 5528u;
    public const uint Tutorial_Challenge_LevelShow = 5529u;
    public const uint Tutorial_Chanllenge_EnterGame = 5530u;
    /// <summary>
    /// The matchmaking, hard-mode and resume-game steps, 5531 to 5533, close the first long
    /// unlabeled run that begins at 5506.
    /// </summary>
    public const uint Tutorial_PK_StartMatch = 5531u;
    public const uint Tutorial_LevelPanel_SelectHardMode = 5532u;
    public const uint Tutorial_LevelSetting_ResumeGame = 5533u;

    /// <summary>
    /// The blank line above does not skip a number; the PvE identifiers continue directly at 5534
    /// to 5537.
    /// </summary>
    public const uint Tutorial_PVELevel_Change = 5534u;
    public const uint Tutorial_PVESystem_Match = 5535u;
    public const uint Tutorial_PVESingle_Match = 5536u;
    public const uint Tutorial_PVEBuy_ReLive = 5537u;
    public const uint Tutorial_Challenge_Normal = 5538u;
    /// <summary>
    /// PvP room setup steps are consecutive, 5539 to 5544, in create, add, choose-type, start,
    /// leave and difficulty order.
    /// </summary>
    public const uint Tutorial_PVPRoom_CreateRoom = 5539u;
    public const uint Tutorial_PVPRoom_AddMachineMan = 5540u;
    public const uint Tutorial_PVPRoom_ChooseRoomType = 5541u;
    public const uint Tutorial_PVPRoom_ClickStartGame = 5542u;
    public const uint Tutorial_PVPRoom_LeavePVPServer = 5543u;
    public const uint Tutorial_PVPRoom_ChooseHardLevel = 5544u;
    public const uint Tutorial_Task_AwardShow = 5545u;
	public const uint Tutorial_ShowLansquent_ClickOK = 5546u;
    /// <summary>
    /// Armor-choice steps fill 5547 to 5551 without interruption.
    /// </summary>
    public const uint Tutorial_Choose_HeadArmor = 5547u;
	public const uint Tutorial_Choose_ArmorDenfense = 5548u;
	public const uint Tutorial_Choose_Armor_item = 5549u;
	public const uint Tutorial_Choose_ChestArmor = 5550u;
	public const uint Tutorial_Choose_ArmorAttack = 5551u;

    /// <summary>
    /// This is the highest tutorial value; a new step appended here would take 5553.
    /// </summary>
    public const uint Tutorial_Click_SpeakBtnIngame = 5552u;
}
